/*
 * Operation reason kinds covering cancellations, discounts and Transfer; CancelOrder is the zero
 * default.
 */
namespace Draberix.OrderCheck.Application.Enums
{
    public enum OperationReasonType
    {
        CancelOrder,
        CancelItem,
        CancelSale,
        DiscontSale,
        DiscountOrder,
        DiscountItem,
        Transfer
    }
}
