/*
 * Lists origin kinds: coupon, table, order check, POS order, iFood order and TEF.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public enum OriginType
    {
        Coupon,
        Table,
        OrderCheck,
        PosOrder,
        IfoodOrder,
        TEF
    }
}
