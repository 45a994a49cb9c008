/*
 * Carries an order check code with its new status, blocked flag and ticket-gate flag.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels
{
    public class OrderCheckStatusRequestModel
    {
        public int OrderCheckCode { get; set; }
        public Status Status { get; set; }
        public bool IsBlocked { get; set; }
        public bool UseTicketGate { get; set; }
    }
}
