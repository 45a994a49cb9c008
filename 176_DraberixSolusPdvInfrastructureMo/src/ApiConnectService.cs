/*
 * Reports API reachability and authorization in one result. Without a network it returns a fresh
 * result without calling the API; otherwise it requests the company. A non-null company sets
 * Connected, a 401 or 403 ApiException counts as connected but unauthorized, and any other
 * exception as disconnected. ApiIsConnected reduces the result to its Connected flag.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    /// <summary>
    /// Asks the API for the bound company: a 401/403 answer means the POS is no longer authorized.
    /// </summary>
    public class ApiConnectService : IApiConnectService
    {
        private readonly IApiService _apiService;
        private readonly IConnectivityService _connectivityService;

        public ApiConnectService(IApiService apiService, IConnectivityService connectivityService)
        {
            _apiService = apiService;
            _connectivityService = connectivityService;
        }

        public async Task<ApiConnectReturnModel> ApiIsConnectedAndAuthorized(Guid companyId)
        {
            var result = new ApiConnectReturnModel();
            if (!await _connectivityService.IsConnected())
                return result;
            try
            {
                result.CompanyData = await _apiService.UserInitiated.GetCompany(companyId);
                result.Connected = result.CompanyData != null;
            }
            catch (Refit.ApiException ex) when (ex.StatusCode == HttpStatusCode.Unauthorized || ex.StatusCode == HttpStatusCode.Forbidden)
            {
                // A 401 or 403 shows the server answered, so the call counts as connected while
                // Unauthorized is raised; this filtered clause has to stay before the general
                // catch.
                result.Connected = true;
                result.Unauthorized = true;
            }
            catch (Exception)
            {
                result.Connected = false;
            }
            return result;
        }

        public async Task<bool> ApiIsConnected(Guid companyId) => (await ApiIsConnectedAndAuthorized(companyId)).Connected;
    }
}
