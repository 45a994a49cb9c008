/*
 * File formats for gate exchange; Pak is 0, so unset values read as Pak.
 */
namespace Draberix.TicketGate.Application.Enum
{
    public enum TicketGateFileFormat
    {
        Pak,
        Xml,
    }

}
