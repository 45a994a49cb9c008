/*
 * Contract for changing an order's integration status from an OrderCenterIntegrationRequest.
 */
using Draberix.Delivery.Ifood.Application.Model;
using System.Threading.Tasks;

namespace Draberix.Delivery.Ifood.Application.Contracts
{
    public interface IOrderCenterIntegrationApplication
    {
        Task ChangeOrderIntegrationStatus(OrderCenterIntegrationRequest orderCenterIntegration);
    }
}
