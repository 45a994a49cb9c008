/*
 * Describes the settings a ticket gate integration reads: gate manufacturer, control rule, file
 * formats, transfer path and field terminator, each settable through a property.
 */
using Draberix.TicketGate.Application.Enum;

namespace Draberix.TicketGate.Application.Contracts
{
    public interface ITicketGateConfiguration
    {
        TicketGateManufacturer TicketGateManufacturer { get; set; }
        
        TicketGateFileFormat Type { get; set; }

        TicketControlRuleOptions TicketControlRule { get; set; }

        TicketGateFileFormat FileFormat { get; set; }

        string FileTransferPath { get; set; }

        string EndOfField { get; set; }
    }
}
