/*
 * Declares the order-check workflow for the point of sale. It pairs remote reads and saves, each
 * taking an apiAddress and a localService flag, with builders that turn a check and cart data into
 * request models. The types link the steps: FillOrderCheckNewItems yields the item list that
 * FillOrderCheckRequest takes as newItems. Its OrderCheckRequestModel feeds SaveOrderCheck.
 * FillOrderCheckStatusRequest feeds SaveOrderCheckStatus, and FillOrderCheckListRequest feeds
 * SaveOrderCheckHistoric and SaveOrderCheckPaymentList.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IOrderCheckService
    {
        Task<OrderCheckModel> GetOrderCheckMovement(int orderCheckCode, string apiAddress, bool localService);

        Task<IEnumerable<OrderCheckModel>> GetOrderCheckMovements(string apiAddress, bool localService, int companyId, bool isEasyChoppEnabled);

        Task<IEnumerable<OrderCheckRegisterModel>> GetOrderCheckRegister(int companyId, string apiAddress, bool localService, bool isEasyChoppEnabled);

        /// <summary>
        /// isTransfer defaults to false, so plain saves need not pass it.
        /// </summary>
        Task<bool> SaveOrderCheck(OrderCheckRequestModel orderCheckRequest, string apiAddress, bool localService, bool isTransfer = false);

        /// <summary>
        /// Takes the same request model as SaveOrderCheck, plus the table number the check is
        /// moving from.
        /// </summary>
        Task<bool> SaveTransferOrderCheckTable(OrderCheckRequestModel orderCheckRequest, int tableOld, string apiAddress, bool localService);

        Task<bool> SaveOrderCheckHistoric(OrderCheckListRequestModel orderCheckListRequest, string apiAddress, bool localService);

        Task<bool> SaveOrderCheckStatus(OrderCheckStatusRequestModel orderCheckStatusRequest, string apiAddress, bool localService);
        /// <summary>
        /// Locks or unlocks the given checks on the order-check server; false when it can't be reached.
        /// </summary>
        Task<bool> LockOrUnlockOrderChecks(List<int> orderCheckCodes, string apiAddress);
        /// <summary>
        /// Order checks linked to the customer's cards.
        /// </summary>
        Task<List<OrderCheckModel>> FillOrderCheckMapConsumer(CustomerModel customer, string apiAddress, bool localService);

        Task<bool> SaveOrderCheckPaymentList(OrderCheckListRequestModel orderCheckListRequest, string apiAddress, bool localService);

        /// <summary>
        /// The password is a plain string, the type GenerateOrderCheckPassword returns. This save
        /// also needs the company id and point-of-sale id, which the other saves do not take.
        /// </summary>
        Task<bool> SaveOrderCheckOpen(OrderCheckRequestModel orderCheckRequest, int companyId, Guid pointOfSaleId, string apiAddress, string password, bool localService);

        /// <summary>
        /// Returns a CartFillModel built from the checks, the products and the seller login.
        /// isMultiple and the optional orderChecksSelected collection, which defaults to null,
        /// cover filling from more than one check.
        /// </summary>
        Task<CartFillModel> FillCurrentOrderCheckItems(List<OrderCheckModel> currentOrderChecks, OrderCheckModel currentOrderCheck, string sellerLogin, List<ProductModel> currentProducts, bool isMultiple, string apiAddress, bool localService, bool isEasyChoppEnabled, CustomObservableCollection<OrderCheckModel> orderChecksSelected = null);

        /// <summary>
        /// Synchronous inputs only: the check, products and cart items come in, and an updated
        /// OrderCheckModel comes back. The cancel and close flags default to false.
        /// </summary>
        Task<OrderCheckModel> FillCurrentOrderCheck(OrderCheckModel orderCheck, List<ProductModel> products, IEnumerable<CartModel> cartItems, int companyId, Guid pointOfSaleId, string sellerLogin, bool fillOrderCheck, bool cancel = false, bool close = false);

        /// <summary>
        /// Synchronous, and printOut defaults to true. Passing false is the only way to build the
        /// request without the print setting on.
        /// </summary>
        OrderCheckRequestModel FillOrderCheckRequest(OrderCheckModel orderCheck, IEnumerable<OrderCheckItemModel> newItems, PrinterModel printer, string originPrinterName, string tradingName, string posCode, string sellerLogin, bool useTicketGate, bool isEasyChoppEnabled, bool isPosPaidEasyChoppEnabled, bool printOut = true);

        /// <summary>
        /// Builds the status request from just a check code, status, block flag and ticket-gate
        /// flag, without a full OrderCheckModel.
        /// </summary>
        OrderCheckStatusRequestModel FillOrderCheckStatusRequest(int orderCheckCode, Status status, bool isBlocked, bool useTicketGate);

        Task<string> GenerateOrderCheckPassword();

        /// <summary>
        /// Unlike FillOrderCheckRequest, this builder has no default for printOut. It also takes
        /// linked check codes and service charges.
        /// </summary>
        OrderCheckListRequestModel FillOrderCheckListRequest(OrderCheckModel orderCheck, List<int> orderChecksCodeLinked, PrinterModel printer, string tradingName, string companyDocument, string posCode, string sellerLogin, string sellerName, List<ServiceChargeModel> serviceCharges, bool printOut, bool useTicketGate, bool isEasyChoppEnabled, bool isPosPaidEasyChoppEnabled);

        Task<IEnumerable<OrderCheckItemModel>> FillOrderCheckNewItems(IEnumerable<CartModel> cartItems, List<ProductModel> products, string sellerLogin, Guid orderCheckId);

        /// <summary>
        /// Returns nothing and is synchronous. Its only declared outputs are the products list and
        /// the cart collection it is given.
        /// </summary>
        void FillClosedOrderCheckItems(List<ProductModel> products, CustomObservableCollection<CartModel> items);

        /// <summary>
        /// Takes only plain numbers and a release flag, with no apiAddress, and answers with a
        /// bool.
        /// </summary>
        bool CheckLimit(double value, bool limitReleased, double totalValue, double limitValue);
    }
}
