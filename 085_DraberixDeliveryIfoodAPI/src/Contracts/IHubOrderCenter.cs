/*
 * Declares one argument-less, task-returning initialization method for implementers.
 */
using System.Threading.Tasks;

namespace Draberix.Delivery.Ifood.API.Contracts
{
    interface IHubOrderCenter
    {
        Task InitializeHubAsync();
    }
}
