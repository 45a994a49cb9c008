/*
 * Lists the screens that can be set as the default, with None meaning no default screen.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Enums
{
    public enum DefaultScreenOptions
    {
        CartView,
        OrderCenter,
        OrderCheckDigit,
        CloseOrderCheck,
        None
    }
}
