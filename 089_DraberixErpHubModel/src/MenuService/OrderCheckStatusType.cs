/*
 * Lists order check states with explicit values zero through five.
 */
namespace Draberix.Erp.Hub.Model.MenuService
{
    public enum OrderCheckStatusType
    {
        Avaiable = 0,
        Busy = 1,
        InPayment = 2,
        Idle = 3,
        Closed = 4,
        Canceled = 5
    }
}
