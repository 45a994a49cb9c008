using System.Reflection;
using System.Web.Http;
using Autofac;
using Autofac.Integration.WebApi;
using Draberix.OrderCheck.Application;
using Draberix.OrderCheck.Infrastructure;
using Owin;

namespace Draberix.OrderCheck.API
{
    /// <summary>
    /// The order-check service's Web API (the mobile POS reaches it at http://host:5005):
    /// WebApp.Start&lt;Startup&gt;(url) serves the OrderCheck routes over the application and infrastructure modules.
    /// </summary>
    public class Startup
    {
        /// <summary>The service's container; when none is set before start, one is built from the modules.</summary>
        public static IContainer Container;

        public void Configuration(IAppBuilder appBuilder)
        {
            if (Container == null)
            {
                var builder = new ContainerBuilder();
                builder.RegisterModule(new ApplicationModule());
                builder.RegisterModule(new InfrastructureModule());
                builder.RegisterApiControllers(Assembly.GetExecutingAssembly());
                Container = builder.Build();
            }

            var config = new HttpConfiguration();
            config.DependencyResolver = new AutofacWebApiDependencyResolver(Container);
            // The controllers are this assembly's: the host's other assemblies are not searched for them.
            config.Services.Replace(typeof(System.Web.Http.Dispatcher.IAssembliesResolver), new ControllerAssemblies());
            config.MapHttpAttributeRoutes();
            appBuilder.UseWebApi(config);
        }

        private class ControllerAssemblies : System.Web.Http.Dispatcher.DefaultAssembliesResolver
        {
            public override System.Collections.Generic.ICollection<Assembly> GetAssemblies()
            {
                return new[] { typeof(Startup).Assembly };
            }
        }
    }
}
