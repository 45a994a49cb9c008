/*
 * Fetches a company's not-yet-integrated order-check history from the remote API through its
 * user-initiated client, after first checking for a connection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Draberix.OrderCheck.Application.RequestModels;
using Draberix.OrderCheck.Application.Services;

namespace Draberix.OrderCheck.Infrastructure.Services
{
    public class CloudOrderIntegrationService : ICloudOrderIntegrationService
    {
        private readonly IConnectivityService _connectivityService;
        private readonly IApiService _apiService;

        public CloudOrderIntegrationService(IConnectivityService connectivityService, IApiService apiService)
        {
            _connectivityService = connectivityService;
            _apiService = apiService;
        }

        /// <summary>
        /// Returns null when there is no connection and also when the call throws. A caller can't
        /// tell those cases apart from a null reply, and the exception is swallowed.
        /// </summary>
        public async Task<IEnumerable<OrderCheckIntegrationModel>> GetCloudNotIntegratedTransactions(int companyId)
        {
            try
            {
                if (!await _connectivityService.IsConnected())
                {
                    return null;
                }

                return await _apiService.UserInitiated.GetNotIntegratedOrderCheckHistory(companyId);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
