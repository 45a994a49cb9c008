/*
 * Gate manufacturers; SolidTicketGate, being 0, is also the default value.
 */
namespace Draberix.TicketGate.Application.Enum
{
    public enum TicketGateManufacturer
    {
        SolidTicketGate,
    }
}
