/*
 * Concrete, mutable configuration passed with each call to the application service; it mirrors
 * ITicketGateConfiguration but does not implement it, and names its manufacturer property
 * Manufacturer.
 */
using Draberix.TicketGate.Application.Enum;

namespace Draberix.TicketGate.Application.Models
{
    public class TicketGateConfiguration
    {
        public TicketGateManufacturer Manufacturer { get;  set; }
        
        public TicketGateFileFormat Type { get; set; }

        public TicketControlRuleOptions TicketControlRule { get; set; }

        public TicketGateFileFormat FileFormat { get; set; }

        public string FileTransferPath { get; set; }

        public string EndOfField { get; set; }
    }
}
