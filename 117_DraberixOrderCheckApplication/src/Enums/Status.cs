/*
 * Seven status values; Avaiable, declared first, is the zero default.
 */
namespace Draberix.OrderCheck.Application.Enums
{
    public enum Status
    {
        Avaiable,
        Busy,
        InPayment,
        Idle,
        Closed,
        Canceled,
        Transferred
    }
}
