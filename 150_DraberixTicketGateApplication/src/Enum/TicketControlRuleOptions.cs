/*
 * Ticket control rules; OrderCheckAlwaysFree is 0, the default for unset values.
 */
namespace Draberix.TicketGate.Application.Enum
{
    public enum TicketControlRuleOptions
    {
        OrderCheckAlwaysFree,
        OrderCheckAlwaysBlocked,
        NotUsed,
    }
}
