/*
 * Autofac module that maps the sale order application, the sale order database service and the
 * data repository to their interfaces. The one configuration instance passed to the constructor
 * backs every registration that needs it.
 */
using Autofac;
using Draberix.Kds.Application;
using Draberix.Kds.Application.Services;
using Draberix.Kds.Infrastructure.Contracts;
using Draberix.Kds.Infrastructure.Services;
using Draberix.Kds.Sat.Application.Contracts;

namespace Draberix.Kds.Infrastructure
{
    public class InfrastructureModule : Module
    {
        private readonly InfrastructureConfiguration _configuration;
        
        public InfrastructureModule(InfrastructureConfiguration configuration)
        {
            _configuration = configuration;
        }
        
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<SaleOrderApplication>().As<ISaleOrderApplication>();
            // Every resolve returns the same configuration instance held by the module.
            builder.Register(c => _configuration).As<IInfrastructureConfiguration>();
            builder.RegisterType<DbSolusSaleOrderService>().As<IDbSolusSaleOrderService>();
            // Built by a lambda so the repository gets the module's configuration; under Autofac's
            // default per-dependency scope, each consumer gets its own repository and connections.
            builder.Register(c => new DataRepositoryService(_configuration)).As<IDataRepositoryService>();
            base.Load(builder);
        }
    }
}
