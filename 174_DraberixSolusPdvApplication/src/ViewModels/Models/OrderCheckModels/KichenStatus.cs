/*
 * Lists kitchen states: preparing, ready and not sent.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels
{
    public enum KichenStatus
    {
        Preparing,
        Ready,
        NotSent
    }
}
