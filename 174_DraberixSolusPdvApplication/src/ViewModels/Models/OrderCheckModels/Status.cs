/*
 * Lists order check states, from available and busy through payment, closing, cancelling, transfer
 * and blocking, plus NotFound.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels
{
    public enum Status
    {
        Available,
        Busy,
        InPayment,
        Idle,
        Closed,
        Canceled,
        Transferred,
        New,
        Open,
        InputPos,
        Blocked,
        NotClosed,
        NotFound
    }
}
