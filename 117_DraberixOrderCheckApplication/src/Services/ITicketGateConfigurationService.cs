/*
 * Fills the ticket gate configuration from the given path, synchronously.
 */
namespace Draberix.OrderCheck.Application.Services
{
    public interface ITicketGateConfigurationService
    {
        void FillConfiguration(string ticketGatePath);
    }
}
