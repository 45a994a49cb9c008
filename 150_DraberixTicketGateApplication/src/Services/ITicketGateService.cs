/*
 * Sends an order check event asynchronously from the model alone; no configuration parameter is
 * taken.
 */
using System.Threading.Tasks;
using Draberix.TicketGate.Application.Models;

namespace Draberix.TicketGate.Application.Services
{
    public interface ITicketGateService
    {
        Task<TicketGateResults> TicketGateSendEvent(TicketGateModel orderCheckData);
    }
}
