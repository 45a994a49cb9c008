/*
 * Posts an order status change to the order center API. It takes an admin token from
 * IRestRequestService and retries when the call fails.
 */
using Draberix.Delivery.Ifood.Application.Model;
using Draberix.Delivery.Ifood.Application.Services;
using System.Threading.Tasks;

namespace Draberix.Delivery.Ifood.Infrastructure.Services
{
    public class OrderCenterIntegrationService : IOrderCenterIntegrationService
    {
        private readonly IRestRequestService _restRequestService;
        /// <summary>
        /// The base URL comes from the OrderCenterApiUrl app setting and falls back to a fixed
        /// default when the key is absent.
        /// </summary>
        private readonly string _domain = System.Configuration.ConfigurationManager.AppSettings["OrderCenterApiUrl"] ?? "https://ordercenter-api.example/api/";

        public OrderCenterIntegrationService(IRestRequestService restRequestService)
        {
            _restRequestService = restRequestService;
        }

        public async Task ChangeOrderIntegrationStatus(OrderCenterIntegrationRequest orderCenterIntegration)
        {
            int attempts = 0;
            // Up to three attempts are made. Each failure, from the token call or the request,
            // counts as one, and after the third the method returns without throwing.
            while (attempts < 3)
            {
                try
                {
                    string controller = $"Integration/{orderCenterIntegration.Id}/status";
					string token = await _restRequestService.GetDraberixAdminToken();
					await _restRequestService.Request(RestSharp.Method.POST, _domain, controller, orderCenterIntegration, token: token);
					break;
                }
                catch
                {
                    attempts++;
                }
            }
        }
    }
}
