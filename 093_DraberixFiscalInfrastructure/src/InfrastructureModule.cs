/*
 * Registers this assembly's concrete types with Autofac under every interface each implements,
 * then adds explicit registrations for the fiscal services. The scan runs first, so the explicit
 * registrations come later and, for an interface registered more than once, are the ones Autofac
 * resolves by default.
 */
using Autofac;
using System.Linq;
using System.Reflection;

namespace Draberix.Fiscal.Infrastructure
{
    public class InfrastructureModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Sorting by full name keeps the scan's registration order the same from run to run,
            // which decides which implementation wins when two scanned types share an interface.
            var infrastructureInterfaces = Assembly
                .GetAssembly(typeof(InfrastructureModule))
                .GetTypes()
                .Where(n => n.FullName != null && n.FullName.StartsWith("Draberix.Fiscal.Infrastructure") && !n.IsInterface)
                .OrderBy(n => n.FullName)
                .Distinct()
                .ToList();

            infrastructureInterfaces.ForEach(n => builder.RegisterType(n)
                .AsImplementedInterfaces());

            ConfigureRegistrations(builder);
            base.Load(builder);
        }

        private void ConfigureRegistrations(ContainerBuilder builder)
        {
            builder.RegisterType(typeof(Services.FiscalBaseService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(Services.DiscountAdditionSplitResource)).AsImplementedInterfaces();
            builder.RegisterType(typeof(NFCe.Infrastructure.Services.NfceService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(NetworkService.Infrastructure.NetworkServiceFiscalService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(None.Infrastructure.NoneFiscalService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(Sat.Infrastructure.Services.SatFiscalService)).AsImplementedInterfaces();
        }
    }
}
