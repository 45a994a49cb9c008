/*
 * Six package kinds, from Delivery to Pos; Delivery is the zero default.
 */
namespace Draberix.OrderCheck.Application.RequestModels
{
    public enum PackageTypes
    {
        Delivery,
        Garcom,
        Goomer,
        Menu,
        OrderCheck,
        Pos
    }
}
