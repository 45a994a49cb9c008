/*
 * Forwards a ticket gate event to a service built from the configuration supplied with each call.
 */
using System.Threading.Tasks;
using Draberix.TicketGate.Application.Contracts;
using Draberix.TicketGate.Application.Models;
using Draberix.TicketGate.Application.Services;

namespace Draberix.TicketGate.Infrastructure.Services
{
    public class TicketGateApplicationService : ITicketGateApplicationService
    {
        private ITicketGateService _ticketGateService;

        public Task<TicketGateResults> TicketGateSendEvent(TicketGateModel orderCheckData, TicketGateConfiguration ticketGateConfiguration)
        {
            // Rebuilt on every call, overwriting the field, so each call's configuration picks the
            // implementation.
            _ticketGateService = TicketGateInjectionService.ConfigureTicketGateService(ticketGateConfiguration);
            return _ticketGateService.TicketGateSendEvent(orderCheckData);
        }
    }
}
