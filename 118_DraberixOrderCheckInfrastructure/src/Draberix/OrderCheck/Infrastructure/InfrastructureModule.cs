/*
 * Autofac module that registers this assembly's services. Load first uses reflection to register
 * every non-interface, non-generic type whose full name starts with the
 * Draberix.OrderCheck.Infrastructure prefix as all of its implemented interfaces. It then adds
 * explicit registrations. The generic repositories, which the scan leaves out, are registered here
 * as open generics with one instance per lifetime scope.
 */
using Autofac;
using Draberix.OrderCheck.Core.Infrastructure;
using Draberix.OrderCheck.Infrastructure.Services;
using System;
using System.Linq;
using System.Reflection;
using Module = Autofac.Module;

namespace Draberix.OrderCheck.Infrastructure
{
    public class InfrastructureModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            var asm = Assembly.GetAssembly(typeof(InfrastructureModule));
            // Sorting by full name fixes the registration order so it doesn't depend on the order
            // GetTypes returns.
            var types = asm.GetTypes()
                .Where(n => n.FullName?.StartsWith("Draberix.OrderCheck.Infrastructure") == true && !n.IsInterface && !n.IsGenericType).OrderBy(n => n.FullName).Distinct().ToList();
            types.ForEach(n => builder.RegisterType(n).AsImplementedInterfaces());

            // Runs after the scan, so these registrations come later. Autofac resolves a single
            // service from the last registration, so the lifetimes set below, such as
            // SingleInstance, win over the scan's per-dependency default.
            ConfigureRegistrations(builder);

            base.Load(builder);
        }

        private void ConfigureRegistrations(ContainerBuilder builder)
        {
            builder.RegisterGeneric(typeof(QueryRepositoryService<>))
                .As(typeof(IQueryRepository<>))
                .InstancePerLifetimeScope();

            builder.RegisterGeneric(typeof(DataRepositoryService<>))
                .As(typeof(IPersistRepository<>))
                .InstancePerLifetimeScope();

            builder.RegisterType<OrderCheckService>()
                .AsImplementedInterfaces();

            builder.RegisterType<CustomerCreditService>()
                .AsImplementedInterfaces();

            builder.RegisterType<RemotePrintingService>()
                .AsImplementedInterfaces();

            builder.RegisterType<OrderKitchenService>()
                .AsImplementedInterfaces();

            builder.RegisterType<OrderKdsLegacyService>()
                .AsImplementedInterfaces();

            builder.RegisterType<ServiceChargeService>()
                .AsImplementedInterfaces();

            builder.RegisterType<EasyChoppIntegrationService>()
                .AsImplementedInterfaces();

            builder.RegisterType<CloudOrderIntegrationService>()
                .AsImplementedInterfaces();

            // One shared LoginService per container, so the AccessToken set by DoLogin is seen by
            // everything that resolves it.
            builder.RegisterType<LoginService>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<TicketGateIntegrationService>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<LogService>()
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<LogRemotePackageService>()
                .AsImplementedInterfaces()
                .SingleInstance();
        }
    }
}
