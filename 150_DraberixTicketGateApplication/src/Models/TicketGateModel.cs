/*
 * Order check to report to a gate; an unset Status is 0, which matches no named status.
 */
using Draberix.TicketGate.Application.Enum;

namespace Draberix.TicketGate.Application.Models
{
    public class TicketGateModel
    {
        public int OrderCheckId { get; set; }

        public TicketGateStatus Status { get; set; }
    }
}
