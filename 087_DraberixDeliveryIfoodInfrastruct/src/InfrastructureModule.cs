/*
 * Autofac module that wires up the infrastructure layer. Load registers each non-interface,
 * non-generic type in this namespace under its interfaces. It then fills the integration settings
 * from an embedded JSON resource and registers the configuration object. That instance
 * registration comes after the scan, so it is what services receive for
 * IInfrastructureConfiguration.
 */
using Autofac;
using Draberix.Delivery.Ifood.Application.Services;
using Draberix.Delivery.Ifood.Infrastructure.Services;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using Draberix.Delivery.Ifood.Infrastructure.Models;

namespace Draberix.Delivery.Ifood.Infrastructure
{
    public class InfrastructureModule : Autofac.Module
    {
        private readonly InfrastructureConfiguration _configuration;
        public static void Main(string[] args)
        {
        }

        public InfrastructureModule(InfrastructureConfiguration configuration)
        {
            _configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Sorting by full name fixes the registration order. Autofac resolves a service's last
            // registration, so when two scanned types share an interface, the later name wins.
            var services = Assembly.GetAssembly(typeof(InfrastructureModule)).GetTypes()
                .Where(n => n.FullName != null && n.FullName.StartsWith("Draberix.Delivery.Ifood.Infrastructure") && !n.IsInterface && !n.IsGenericType)
                .OrderBy(n => n.FullName)
                .Distinct()
                .ToList();
            services
                .ForEach(n =>
                {
                    builder.RegisterType(n).AsImplementedInterfaces();
                });
            ConfigureRegistrations(builder);
            base.Load(builder);
        }

        private void ConfigureRegistrations(ContainerBuilder builder)
        {
            // The bytes are decoded as UTF-8 and deserialized onto the same object passed to the
            // constructor, so the caller's instance sees the settings too.
            var bytes = Properties.Resources.IfoodSolusIntegration;
            var json = Encoding.UTF8.GetString(bytes);
            _configuration.IfoodSolusIntegration = JsonConvert.DeserializeObject<IfoodSolusIntegration>(json);
            builder.RegisterType<ExceptionHandlerExtensions>()
                .As<IExceptionHandlerExtensions>()
                .SingleInstance();
            
            builder.RegisterInstance(_configuration)
                .As<IInfrastructureConfiguration>()
                .SingleInstance();
        }
    }
}
