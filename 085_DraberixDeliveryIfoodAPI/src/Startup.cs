/*
 * Builds the OWIN Web API pipeline. It registers infrastructure, application, hub and controller
 * types in an Autofac container and stores the container in the static Container. It then
 * configures Web API with that resolver, open CORS, OData injection, attribute and convention
 * routes and Swagger before mounting it. Last, it resolves the order hub and blocks until its
 * initialization finishes.
 */
using System.Diagnostics;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.ExceptionHandling;

using Draberix.Delivery.Ifood.Infrastructure;
using Draberix.Delivery.Ifood.Application;
using Autofac;
using Autofac.Integration.WebApi;
using Microsoft.AspNet.OData.Extensions;
using Owin;
using System.Configuration;
using Draberix.Delivery.Ifood.API.Contracts;
using Draberix.Delivery.Ifood.API.Hubs;
namespace Draberix.Delivery.Ifood.API
{
    public class Startup
    {
        /// <summary>
        /// Null until Configuration builds it, so anything resolving from it must run after
        /// startup.
        /// </summary>
        public static IContainer Container;

        public void Configuration(IAppBuilder appBuilder)
        {
            // With a debugger attached this reads SqlServerConnectionStringDev, otherwise
            // SqlServerConnectionString. A missing key yields a null connection string.
            string connectionStringKey = "SqlServerConnectionString" + (Debugger.IsAttached ? "Dev" : string.Empty);

            // Configure Autofac
            var builder = new ContainerBuilder();
            builder.RegisterModule(
                new InfrastructureModule(
                    new InfrastructureConfiguration
                    {
                        Data = new DataConfiguration
                        {
                            DefaultConnectionString = ConfigurationManager.AppSettings[connectionStringKey],
                        },
                    }));

            builder.RegisterModule(new ApplicationModule());
            builder.RegisterType<HubOrderCenter>().As<IHubOrderCenter>();

            // Make your other registrations you normally do (types, etc.)...
            builder.RegisterApiControllers(System.Reflection.Assembly.GetExecutingAssembly());

            // Build the container.
            Container = builder.Build();

            // Get your HttpConfiguration. In OWIN, you'll create one
            // rather than using GlobalConfiguration.
            var config = new HttpConfiguration();

            // Create the depenedency resolver.
            config.DependencyResolver = new AutofacWebApiDependencyResolver(Container);

            //CORS
            config.EnableCors(
                new System.Web.Http.Cors.EnableCorsAttribute(origins: "*",
                                                              headers: "*",
                                                              methods: "*"));

            // Configure OData dependency injection.
            config.EnableDependencyInjection();

            config.MapHttpAttributeRoutes();

            // The template has no id segment, so the optional id default is never filled from the
            // path.
            config.Routes.MapHttpRoute(
                    name: "default",
                    routeTemplate: "api/{controller}/{action}",
                    defaults: new { id = RouteParameter.Optional }
            );


            SwaggerConfig.Register(config);

            // START OWIN:

            appBuilder.UseWebApi(config);

            var hubOrderCenter = Container.Resolve<IHubOrderCenter>();
            // Blocks on the async hub start; an exception there propagates out of Configuration.
            hubOrderCenter.InitializeHubAsync().GetAwaiter().GetResult();
        }
    }
}
