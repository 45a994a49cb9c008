/*
 * Gives an order check result a settable ResultOk success flag.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels
{
    public interface IOrderCheckResult
    {
        bool ResultOk { get; set; }
    }
}
