/*
 * Sends an order check event to a gate asynchronously, taking the configuration with each call
 * rather than holding it.
 */
using System.Threading.Tasks;
using Draberix.TicketGate.Application.Models;

namespace Draberix.TicketGate.Application.Services
{
    public interface ITicketGateApplicationService
    {
        Task<TicketGateResults> TicketGateSendEvent(TicketGateModel orderCheckData,TicketGateConfiguration ticketGateConfiguration);
    }
}
