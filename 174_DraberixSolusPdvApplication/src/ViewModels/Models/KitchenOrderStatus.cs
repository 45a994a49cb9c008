/*
 * Lists kitchen order states: open, released and waiting for print.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public enum KitchenOrderStatus
    {
        Open,
        Released,
        WaitingPrint
    }
}
