/*
 * Asynchronously fetches, for one company id, the cloud OrderCheckIntegrationModel records that
 * are not yet integrated.
 */
using Draberix.OrderCheck.Application.RequestModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.OrderCheck.Application.Services
{
    public interface ICloudOrderIntegrationService
    {
        Task<IEnumerable<OrderCheckIntegrationModel>> GetCloudNotIntegratedTransactions(int companyId);
    }
}
