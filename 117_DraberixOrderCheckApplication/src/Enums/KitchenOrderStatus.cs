/*
 * Kitchen order state, Open or Released; Open is the zero default.
 */
namespace Draberix.OrderCheck.Application.Enums
{
    public enum KitchenOrderStatus
    {
        Open,
        Released
    }
}
