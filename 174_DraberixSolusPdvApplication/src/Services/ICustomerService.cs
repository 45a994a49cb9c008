/*
 * Handles customer lookup, credit and local sync. Lookups take either a simplified int company id
 * or a Guid company id together with a card id. CheckCustomerCredit works synchronously on a
 * double value and a customer, while PostCustomerCredit sends the value as a string. The sync
 * members pass a nullable Guid lastId between GetCustomerByCompanyId and SaveLastIdUpdate, and
 * CheckLastIdUpdate and VerifyUpdate work on customer models.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface ICustomerService
    {
        Task<IEnumerable<CustomerModel>> GetCustomers(int companyId);
        Task<CustomerModel> GetCustomerCredit(int companyId, string cardId);
        Task<bool> PostCustomerCredit(int companyId, string cardId, string creditValue, System.Guid customerId);
        Task PostLinkOrderCheck(int companyId, string cardId, int OrderCheckCode);
        bool CheckCustomerCredit(double value, CustomerModel customer);
        Task<CustomerModel> GetCustomer(string cardId, string bindedPosId, System.Guid companyId, string cacheKey);
        Task<IEnumerable<CustomerModel>> GetLocalCustomers();
        Task<IEnumerable<CustomerModel>> CheckLastIdUpdate(System.Guid companyId);
        Task<bool> VerifyUpdate(CustomerModel lastUpdate);
        Task<IEnumerable<CustomerModel>> GetCustomerByCompanyId(System.Guid companyId, int simplifiedId, System.Guid? lastId);
        Task SaveCustomers(IEnumerable<CustomerModel> customers);
        Task SaveLastIdUpdate(System.Guid companyId, System.Guid? lastId);
    }
}
