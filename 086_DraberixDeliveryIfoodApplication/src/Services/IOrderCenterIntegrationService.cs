/*
 * Service contract that OrderCenterIntegrationApplication awaits for each integration status
 * change.
 */
using Draberix.Delivery.Ifood.Application.Model;
using System.Threading.Tasks;

namespace Draberix.Delivery.Ifood.Application.Services
{
    public interface IOrderCenterIntegrationService
    {
        Task ChangeOrderIntegrationStatus(OrderCenterIntegrationRequest orderCenterIntegration);
    }
}
