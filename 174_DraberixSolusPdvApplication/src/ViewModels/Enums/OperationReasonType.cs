/*
 * Lists the operations that take an operation reason: cancelling an order, item or sale,
 * discounting a sale, order or item, transferring, and blocking an order check.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;

namespace Draberix.Solus.Pdv.Application.ViewModels.Enums
{
    public enum OperationReasonType
    {
        CancelOrder,
        CancelItem,
        CancelSale,
        DiscontSale,
        DiscountOrder,
        DiscountItem,
        Transfer,
        BlockOrderCheck
    }
}
