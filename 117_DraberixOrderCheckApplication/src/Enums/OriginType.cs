/*
 * Origin kinds Coupon, Table, OrderCheck and PosOrder; Coupon is the zero default.
 */
namespace Draberix.OrderCheck.Application.Enums
{
    public enum OriginType
    {
        Coupon,
        Table,
        OrderCheck,
        PosOrder
    }
}
