/*
 * Gate statuses with explicit values, so (int)TicketGateStatus.Free yields 76, not 0.
 */
namespace Draberix.TicketGate.Application.Enum
{
    public enum TicketGateStatus
    {
        Free = 76,
        Consuming = 67,
        Blocked = 66,
        Paid = 80,
    }
}
