// Stands in for Autofac.WebApi2: RegisterApiControllers(assembly) and AutofacWebApiDependencyResolver(container).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Dependencies;

namespace Autofac.Integration.WebApi
{
    public static class RegistrationExtensions
    {
        /// <summary>
        /// Returns nothing, while Autofac's version returns the registration builder for chaining.
        /// Here controllers are matched on ApiController rather than IHttpController.
        /// </summary>
        public static void RegisterApiControllers(this ContainerBuilder builder, params Assembly[] assemblies)
        {
            builder.RegisterAssemblyTypes(assemblies)
                .Where(t => typeof(ApiController).IsAssignableFrom(t) && !t.IsAbstract && t.Name.EndsWith("Controller"))
                .InstancePerDependency();
        }
    }

    public class AutofacWebApiDependencyResolver : IDependencyResolver
    {
        private readonly ILifetimeScope _scope;

        public AutofacWebApiDependencyResolver(ILifetimeScope scope) { _scope = scope; }

        /// <summary>
        /// Opens an untagged scope, whereas Autofac opens the request-tagged scope that
        /// InstancePerRequest registrations need.
        /// </summary>
        public IDependencyScope BeginScope() { return new AutofacWebApiDependencyResolver(_scope.BeginLifetimeScope()); }

        public object GetService(Type serviceType) { return _scope.ResolveOptional(serviceType); }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return (IEnumerable<object>)_scope.Resolve(typeof(IEnumerable<>).MakeGenericType(serviceType));
        }

        public void Dispose() { _scope.Dispose(); }
    }
}
