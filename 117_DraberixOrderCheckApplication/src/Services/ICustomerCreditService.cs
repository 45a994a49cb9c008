/*
 * Customer credit operations: look up a customer by company and card id, post a credit, and list a
 * company's customers. SaveCustomerCreditMovement and GetCustomerCreditList are synchronous,
 * unlike the rest, while SendCustomerCreditList is asynchronous and takes no arguments.
 */
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Application.RequestModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.OrderCheck.Application.Services
{
    public interface ICustomerCreditService
    {
        Task<CustomerCreditValueRequestModel> GetCustomer(int companyId, string cardId);
        Task<CustomerCreditRequestModel> PostCustomerCredit(CustomerCreditModel customerCredit);
        Task<IEnumerable<CustomerModel>> GetCustomers(int companyId);
        void SaveCustomerCreditMovement(CustomerCreditModel customerCredit);
        Task SendCustomerCreditList();
        IEnumerable<CustomerCreditModel> GetCustomerCreditList();
    }
}
