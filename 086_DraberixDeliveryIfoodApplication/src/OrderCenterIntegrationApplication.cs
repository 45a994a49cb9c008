/*
 * Passes each integration-status change straight to the injected integration service and awaits
 * it. It adds no checks, so a null request or a service exception reaches the caller unchanged.
 */
using Draberix.Delivery.Ifood.Application.Contracts;
using Draberix.Delivery.Ifood.Application.Model;
using Draberix.Delivery.Ifood.Application.Services;
using System;
using System.Threading.Tasks;

namespace Draberix.Delivery.Ifood.Application
{
    public class OrderCenterIntegrationApplication : IOrderCenterIntegrationApplication
    {
        private readonly IOrderCenterIntegrationService _orderCenterIntegrationService;

        /// <summary>
        /// Supplied by Autofac, which ApplicationModule lets resolve this class through
        /// IOrderCenterIntegrationApplication.
        /// </summary>
        public OrderCenterIntegrationApplication(IOrderCenterIntegrationService orderCenterIntegrationService)
        {
            _orderCenterIntegrationService = orderCenterIntegrationService;
        }

        public async Task ChangeOrderIntegrationStatus(OrderCenterIntegrationRequest orderCenterIntegration)
        {
            await _orderCenterIntegrationService.ChangeOrderIntegrationStatus(orderCenterIntegration);
        }
    }
}
