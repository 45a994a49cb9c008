/*
 * Checks, per company id, whether the API is reachable and, separately, whether access is
 * authorized.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IApiConnectService
    {
        Task<ApiConnectReturnModel> ApiIsConnectedAndAuthorized(Guid companyId);
        Task<bool> ApiIsConnected(Guid companyId);
    }
}
