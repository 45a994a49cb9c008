/*
 * Kitchen state, Preparing or Ready; Preparing is the zero default.
 */
namespace Draberix.OrderCheck.Application.Enums
{
    public enum KitchenStatus
    {
        Preparing,
        Ready
    }
}
