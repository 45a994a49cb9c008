using System;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    using System;
    using System.Threading.Tasks;
    using Draberix.Solus.Pdv.Application.ViewModels.Models;

    /// <summary>
    /// Manager for singalR service.
    /// </summary>
    public interface IOrderCenterHubService
    {
        /// <summary>
        /// Method used to call the SignalR service,
        /// generate and receive the token for authentication
        /// and subscribe to the event that got"punchItem".
        /// The Run gets receives "companyId" and "posId"
        /// to form the code of the machine that is
        /// registered in the Hathor Client.
        /// </summary>
        /// <param name="companyId">Company id.</param>
        /// <param name="bindedPosId">Point of Sale id.</param>
        /// <param name="hubUrl">Urlo to connect on hub.</param>
        /// <returns></returns>
        Task Run(string companyId, string bindedPosId, string hubUrl);

        /// <summary>
        /// Raised when the order hub reports a sale to complete.
        /// </summary>
        event Action<OrderCenterModel> CompleteSaleEvent;

        /// <summary>
        /// Raised when an order must be printed.
        /// </summary>
        event Action<OrderCenterModel> PrintOrderEvent;
        /// <summary>
        /// Raised for actions on an order that already exists.
        /// </summary>
        event Action<OrderCenterModel> OrderActionEvent;
        /// <summary>
        /// Carries no order; only signals that a new order has arrived.
        /// </summary>
        event Action NewOrderEvent;
    }
}
