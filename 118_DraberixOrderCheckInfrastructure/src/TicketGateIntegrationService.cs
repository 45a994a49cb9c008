using System.Threading.Tasks;
using Draberix.OrderCheck.Application.Enums;
using Draberix.OrderCheck.Application.Services;
using Draberix.TicketGate.Application.Enum;
using Draberix.TicketGate.Application.Models;
using Draberix.TicketGate.Infrastructure.Services;
using Draberix.TicketGate.Infrastructure.SolidTicketGate;

namespace Draberix.OrderCheck.Infrastructure.Services
{
    /// <summary>
    /// Tells the turnstile (ticket gate) about an order check: its status becomes a gate event file
    /// written to the folder set with SetConfiguration, in the Solid gate's default format.
    /// </summary>
    public class TicketGateIntegrationService : ITicketGateIntegrationService
    {
        private readonly TicketGateConfiguration _configuration;

        public TicketGateIntegrationService()
        {
            var solid = new SolidTicketGateConfiguration();
            _configuration = new TicketGateConfiguration
            {
                Manufacturer = solid.TicketGateManufacturer,
                Type = solid.Type,
                FileFormat = solid.FileFormat,
                TicketControlRule = solid.TicketControlRule,
                FileTransferPath = solid.FileTransferPath,
                EndOfField = solid.EndOfField
            };
        }

        public void SetConfiguration(string ticketGateIntegrationPath)
        {
            _configuration.FileTransferPath = ticketGateIntegrationPath;
        }

        public Task<TicketGateResults> SendEventToTicketGate(int orderCheckCode, Status status)
        {
            // A closed check is paid; a free or cancelled one lets the card through; any other
            // status means the card is still consuming.
            var gateStatus = status == Status.Closed ? TicketGateStatus.Paid
                : status == Status.Avaiable || status == Status.Canceled ? TicketGateStatus.Free
                : TicketGateStatus.Consuming;

            return new TicketGateApplicationService().TicketGateSendEvent(new TicketGateModel { OrderCheckId = orderCheckCode, Status = gateStatus }, _configuration);
        }
    }
}
