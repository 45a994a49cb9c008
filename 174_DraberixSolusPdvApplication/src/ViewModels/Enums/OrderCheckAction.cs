/*
 * Lists the actions on an order check, from closing, transferring and payment to blocking,
 * cancelling and password handling, with None for no action.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Enums
{
    public enum OrderCheckAction
    {
        Close,
        Transfer,
        Consult,
        ListEmission,
        Block,
        Unlock,
        Payment,
        MultipleListEmission,
        MultipleClose,
        Cancel,
        Reconnect,
        Password,
        None,
        ClosingByName
    }
}
