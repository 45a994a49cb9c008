/*
 * Passes ticket gate configuration to the integration service, which it receives through its
 * constructor and keeps for every call.
 */
namespace Draberix.OrderCheck.Application.Services
{
    public class TicketGateConfigurationService : ITicketGateConfigurationService
    {
        private readonly ITicketGateIntegrationService _ticketGateIntegrationService;

        public TicketGateConfigurationService(
                ITicketGateIntegrationService ticketGateIntegrationService
            )
        {
            _ticketGateIntegrationService = ticketGateIntegrationService;
        }

        /// <summary>
        /// Forwards the path unchanged, so any check or failure on a bad path comes from
        /// SetConfiguration.
        /// </summary>
        public void FillConfiguration(string ticketGatePath)
        {
            _ticketGateIntegrationService.SetConfiguration(ticketGatePath);
        }
    }
}
