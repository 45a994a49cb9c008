/*
 * Autofac module that registers the ticket gate service implementation, choosing it from the
 * manufacturer in the configuration passed to the constructor.
 */
using Draberix.TicketGate.Application.Contracts;
using Draberix.TicketGate.Infrastructure.SolidTicketGate;
using Autofac;
using Draberix.TicketGate.Application.Services;

namespace Draberix.TicketGate.Infrastructure
{
    public class InfrastructureModule : Module
    {
        private readonly ITicketGateConfiguration _ticketGateConfiguration;

        public InfrastructureModule(ITicketGateConfiguration ticketGateConfiguration)
        {
            _ticketGateConfiguration = ticketGateConfiguration;
        }
        protected override void Load(ContainerBuilder builder)
        {
            switch (_ticketGateConfiguration.TicketGateManufacturer)
            {
                // The switch has only a default branch, so every manufacturer value maps to
                // SolidTicketGateService, shared within each lifetime scope.
                default:
                    builder.RegisterType<SolidTicketGateService>().As<ITicketGateService>().InstancePerLifetimeScope();
                    break;
            }
            
        }
    }
}
