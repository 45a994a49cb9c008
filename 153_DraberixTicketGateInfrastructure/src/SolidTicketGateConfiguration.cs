using Draberix.TicketGate.Application.Contracts;
using Draberix.TicketGate.Application.Enum;

namespace Draberix.TicketGate.Infrastructure.SolidTicketGate
{
    /// <summary>
    /// Defaults select the XML packet format, so a new instance writes data packets until Type is
    /// changed to PAK.
    /// </summary>
    public class SolidTicketGateConfiguration : ITicketGateConfiguration
    {
        public SolidTicketGateConfiguration()
        {
            TicketGateManufacturer = TicketGateManufacturer.SolidTicketGate;
            Type = TicketGateFileFormat.Xml;
            TicketControlRule = TicketControlRuleOptions.NotUsed;
            FileFormat = TicketGateFileFormat.Xml;
            FileTransferPath = "";
            // Appended after every field of a PAK record, including the last one.
            EndOfField = "]";
        }

        public TicketGateManufacturer TicketGateManufacturer { get; set; }
        public TicketGateFileFormat Type { get; set; }
        public TicketControlRuleOptions TicketControlRule { get; set; }
        public TicketGateFileFormat FileFormat { get; set; }
        public string FileTransferPath { get; set; }
        public string EndOfField { get; set; }
    }
}
