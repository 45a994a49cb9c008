/*
 * Sends an order check code and its Status to the ticket gate and returns TicketGateResults;
 * SetConfiguration takes the integration path synchronously.
 */
using Draberix.OrderCheck.Application.Enums;
using Draberix.TicketGate.Application.Models;
using System.Threading.Tasks;

namespace Draberix.OrderCheck.Application.Services
{
    public interface ITicketGateIntegrationService
    {
        Task<TicketGateResults> SendEventToTicketGate(int orderCheckCode, Status status);
        void SetConfiguration(string ticketGateIntegrationPath);
    }
}
