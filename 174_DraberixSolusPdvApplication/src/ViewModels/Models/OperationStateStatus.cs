/*
 * Lists the states of a point-of-sale operation. These cover the cart, the order check map, digit,
 * close and mode states, the order center, password generation, cashiers, the closed day, supply,
 * client authentication and finishing.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public enum OperationStateStatus
    {
        Cart,
        CartOrder,
        OrderCheckMap,
        OrderCheckDigit,
        OrderCheckClose,
        OrderCenter,
        PasswordGenerator,
        OrderCheckAlphaDigit,
        OrderCheckMode,
        SellingMode,
        OrderCheckMapFilter,
        Cashiers,
        ClosedDay,
        Supply,
        CloseOrder,
        AuthenticatedClient,
        SelectedOrderCheck,
        Finish,
        FinishOrderMode
    }
}
