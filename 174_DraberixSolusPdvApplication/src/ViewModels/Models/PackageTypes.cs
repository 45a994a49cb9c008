/*
 * Lists package kinds: delivery, Garcom, Goomer, menu, order check, POS, kitchen and platform
 * order.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public enum PackageTypes
    {
        Delivery,
        Garcom,
        Goomer,
        Menu,
        OrderCheck,
        Pos,
        Kitchen,
        PlatformOrder
    }
}
