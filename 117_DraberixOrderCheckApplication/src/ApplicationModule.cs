/*
 * Registers application services with Autofac in two passes. First, every non-interface type in
 * this assembly whose full name starts with the application namespace is exposed under its
 * implemented interfaces. Then four named types are registered as single instances. Load runs the
 * scan before the explicit registrations, so where both supply the same interface, Autofac
 * resolves the later singleton by default.
 */
using Autofac;
using Draberix.OrderCheck.Application.Services;
using Draberix.OrderCheck.Core.Helper;
using Draberix.Solus.Pdv.Core.Validators;
using Draberix.TicketGate.Application.Services;
using Draberix.TicketGate.Infrastructure.Services;
using System.Linq;
using System.Reflection;

namespace Draberix.OrderCheck.Application
{
    /// <summary>
    /// Module for registration.
    /// </summary>
    public class ApplicationModule : Autofac.Module
    {
        /// <summary>
        /// Load and register depdenency injection
        /// </summary>
        /// <param name="builder"></param>
        protected override void Load(ContainerBuilder builder)
        {
            ConfigureTypes(builder);
            // This must follow ConfigureTypes, because Autofac uses the last registration for a
            // service; swapping the calls would let scanned registrations override these
            // singletons.
            ConfigureRegistrations(builder);
            base.Load(builder);
        }

        /// <summary>
        /// Auto register .
        /// </summary>
        /// <param name="builder"></param>
        private static void ConfigureTypes(ContainerBuilder builder)
        {
            // The filter matches on full type name, so types in sub-namespaces and nested types
            // are also picked up.
            var types = Assembly.GetAssembly(typeof(ApplicationModule))
                             .GetTypes()
                             .Where(n => n.FullName != null
                                            && n.FullName.StartsWith("Draberix.OrderCheck.Application")
                                            && !n.IsInterface)
                             .OrderBy(n => n.FullName)
                             .Distinct()
                             .ToList();

            types.ForEach(n =>
            {
                // With no lifetime specified, Autofac creates a new instance for each resolution.
                builder.RegisterType(n).AsImplementedInterfaces();
            });
        }
        /// <summary>
        /// Singleton register .
        /// </summary>
        /// <param name="builder"></param>
        private static void ConfigureRegistrations(ContainerBuilder builder)
        {
            builder.RegisterType(typeof(Utility)).AsImplementedInterfaces().SingleInstance();

            builder.RegisterType(typeof(ApiService)).AsImplementedInterfaces().SingleInstance();

            builder.RegisterType(typeof(EncryptionValidator)).AsImplementedInterfaces().SingleInstance();

            builder.RegisterType(typeof(TicketGateInjectionService)).AsImplementedInterfaces().SingleInstance();
        }
    }
}
