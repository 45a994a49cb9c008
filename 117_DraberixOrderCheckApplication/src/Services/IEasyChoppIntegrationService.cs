/*
 * EasyChopp transaction integration for a company: fetch the cloud transactions that are not yet
 * integrated, run GetNotIntegratedTransactions, which returns only a Task, and save a batch of
 * OrderTransactionRequestModel orders.
 */
using Draberix.OrderCheck.Application.RequestModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.OrderCheck.Application.Services
{
    public interface IEasyChoppIntegrationService
    {
        Task<IEnumerable<OrderTransactionRequestModel>> GetCloudNotIntegratedTransactions(int companyId);
        Task GetNotIntegratedTransactions(int companyId);
        Task SaveTransactions(IEnumerable<OrderTransactionRequestModel> orders);
    }
}
