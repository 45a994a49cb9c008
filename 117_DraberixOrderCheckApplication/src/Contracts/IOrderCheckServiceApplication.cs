/*
 * Declares the application-level contract for order checks: reading check movements, their items
 * and registers, company, customer and service charge data, posting movements, statuses, payment
 * lists, history and table links, deleting checks, printing remote packs and pulling transactions
 * not yet integrated. Several reads take an optional companyId that defaults to 0 and an
 * isEasyChoppEnabled flag that defaults to false, so callers may omit both. The Local variants
 * (GetOrderCheckLocalRegister, GetLocalCompany, GetLocalServiceCharges) have the same parameters
 * as their non-local counterparts.
 */
using Draberix.OrderCheck.Application.Enums;
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Application.RequestModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.OrderCheck.Application.Contracts
{
    public interface IOrderCheckServiceApplication
    {
        Task<OrderCheckModel> GetOrderCheckMovement(int orderCheckCode);
        Task<IEnumerable<OrderCheckDto>> GetOrdersMovements(int companyId = 0, bool isEasyChoppEnabled = false);
        Task<IEnumerable<OrderCheckModel>> GetOrderCheckMovements(int companyId = 0, bool isEasyChoppEnabled = false);
        /// <summary>
        /// compositionMembers is required and comes before the optional companyId and
        /// isEasyChoppEnabled, so positional callers must pass it first.
        /// </summary>
        Task<IEnumerable<OrderCheckItemModel>> GetOrderCheckMovementItems(int orderCheckCode, bool compositionMembers, int companyId = 0, bool isEasyChoppEnabled = false);
        Task<IEnumerable<OrderCheckItemModel>> GetOrderCheckCompositionItems(int orderCheckCode);
        Task<IEnumerable<OrderCheckRegisterModel>> GetOrderCheckRegister(int companyId, bool isEasyChoppEnabled = false);
        Task<IEnumerable<OrderCheckRegisterModel>> GetOrderCheckLocalRegister(int companyId);
        Task<CompanyModel> GetCompany(int companyId);
        Task<CompanyModel> GetLocalCompany(int companyId);
        Task<IEnumerable<CompanyModel>> GetCompanies();
        Task<CustomerCreditValueRequestModel> GetCustomer(int companyId, string cardId);
        Task<CustomerCreditRequestModel> PostCustomerCredit(CustomerCreditModel customerCredit);
        Task<ReturnRequestModel> PostOrderCheckMovement(OrderCheckRequestModel orderCheckRequest);
        /// <summary>
        /// isMenuService defaults to false when omitted.
        /// </summary>
        Task<bool> PostOrderCheckStatus(OrderCheckStatusRequestModel checkStatusRequest, bool isMenuService = false);
        Task<bool> PostOrderCheckPaymentList(OrderCheckListRequestModel orderCheckPaymentListRequest);
        Task<bool> PostHistoryOfOrderCheckMovement(OrderCheckListRequestModel orderCheckListRequest);
        /// <summary>
        /// adding and cancel are independent flags, so any of the four combinations can be passed.
        /// </summary>
        Task<bool> PostTableLinked(OrderCheckModel orderCheck, bool adding, bool cancel);
        /// <summary>
        /// Overloaded to take either a list of checks or a single check; both report the outcome as
        /// a bool.
        /// </summary>
        Task<bool> DeleteOrderCheckMovement(List<OrderCheckModel> orderChecks);
        Task<bool> DeleteOrderCheckMovement(OrderCheckModel orderCheck);
        Task SendOrderCheckMovement(OrderCheckModel orderCheckMovement);
        Task PrintRemotePacks();
        /// <summary>
        /// The two CheckCustomerLimit overloads differ in result: this one returns a
        /// CustomerCreditModel for a check, and the next returns only a bool for a transaction,
        /// card id and company.
        /// </summary>
        Task<CustomerCreditModel> CheckCustomerLimit(OrderCheckModel orderCheck, bool isEasyChoppTransaction);
        Task<bool> CheckCustomerLimit(OrderTransactionRequestModel orderCheckRequest, string cardId, int companyId);
        Task<CustomerModel> CheckCustomerLinkedToOrderCheck(int companyId, int orderCheckCode);
        Task<OrderCheckExistsModel> OrderCheckExists(int companyId, int orderCheckCode);
        Task<IEnumerable<ServiceChargeModel>> GetServiceCharges(int companyId);
        Task<IEnumerable<ServiceChargeModel>> GetLocalServiceCharges(int companyId);
        Task<System.Guid> GenerateOrderCheckId();
        Task<string> CheckTable(int companyId, int tableNumber);
        /// <summary>
        /// productCouvertId is nullable, and the result is a single item model.
        /// </summary>
        Task<OrderCheckItemModel> FillCouvert(int companyId, System.Guid? productCouvertId);
        Task GetNotIntegratedTransactions(int companyId);
        Task SaveTransactions(IEnumerable<OrderCheckIntegrationModel> orders);
    }
}
