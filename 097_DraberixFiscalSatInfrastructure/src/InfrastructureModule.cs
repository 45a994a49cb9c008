/*
 * Wires the SAT infrastructure into Autofac. Load reflects over its own assembly and registers
 * each matching type under its interfaces. It then registers a fixed list of device driver
 * services, the SAT application and the file job service the same way. These explicit
 * registrations come after the scanned ones.
 */
using Autofac;
using Draberix.Fiscal.Sat.Application;
using Draberix.Fiscal.Sat.Infrastructure.Services;
using System.Linq;
using System.Reflection;

namespace Draberix.Fiscal.Sat.Infrastructure
{
    /// <summary>
    /// Registers every concrete, non-generic type under the Draberix.Fiscal.Sat.Infrastructure
    /// namespace against the interfaces it implements, then adds the fiscal device drivers and
    /// application services explicitly.
    /// </summary>
    public class InfrastructureModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Keeps types whose full name starts with the infrastructure prefix, including nested
            // types, since their full names share it. Interfaces and generic types are dropped,
            // and sorting by name fixes the registration order.
            var allTypes = Assembly.GetAssembly(typeof(InfrastructureModule)).GetTypes()
            .Where(n => n.FullName != null && n.FullName.StartsWith("Draberix.Fiscal.Sat.Infrastructure")
            && !n.IsInterface && !n.IsGenericType)
            .OrderBy(n => n.FullName)
            .Distinct()
            .ToList();

            allTypes.ForEach(n =>
            {
                // AsImplementedInterfaces exposes each type only through its interfaces, so asking
                // the container for the concrete class itself fails.
                builder.RegisterType(n)
                    .AsImplementedInterfaces();
            });

            // Runs after the scan. Where several components provide one interface, Autofac hands
            // out the last one registered for a single instance and all of them for IEnumerable.
            ConfigureRegistrations(builder);

            base.Load(builder);
            base.Load(builder);
        }

        private void ConfigureRegistrations(ContainerBuilder builder)
        {
            builder.RegisterType(typeof(Bematech.BematechSatService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(BematechGo.BematechGoSatService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(Bematechll.BematechllSatService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(ControliD.ControliDSatService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(Custom.CustomSatService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(Daruma.DarumaSatService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(Dimep.DimepSatService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(Elgin.ElginSatService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(ElginSmart.ElginSmartSatService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(Epson.EpsonSatService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(Gertec.GertecSatService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(Kriptus.KriptusSatService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(Sweda.SwedaSatService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(Tanca.TancaSatService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(Nitere.NitereSatService)).AsImplementedInterfaces();
            builder.RegisterType(typeof(InMemory.InMemorySatService)).AsImplementedInterfaces();

            builder.RegisterType(typeof(SatApplication)).AsImplementedInterfaces();

            builder.RegisterType(typeof(FilesJobService)).AsImplementedInterfaces();
        }
    }
}
