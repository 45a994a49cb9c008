/*
 * Declares sale handling for the POS. It reads the current sale and the saved sales, and builds
 * sale records for cashier opening, withdrawal and supply movements. It saves sales to files and
 * to the operation state, spreads discounts and additions over items, and fills sales from
 * order-center orders. It also handles NFC-e receipt numbering.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface ISaleService
    {
        Task<SaleModel> GetSale(OperationStateModel operationState);

        Task<IEnumerable<SaleModel>> GetSales();

        Task<IEnumerable<SaleModel>> GetOperationStateSales();

        Task ResetOperationStateSales();

        /// <summary>
        /// The last two flags default to false, so a call that passes only the order-mode and NFC-e
        /// flags leaves reprocessing and credit off.
        /// </summary>
        Task<List<SaleModel>> GetLastSales(bool isOrderMode, bool isNfce, bool isReprocessingNfCe = false, bool isCredit = false);

        Task<SaleModel> GetCashierOpening(CashierOpeningModel currentCashierOpening, CompanyModel company, List<MovementTypeModel> movements);

        Task<SaleModel> GetWithdrawal(WithdrawalModel currentWithdrawal, CashierOpeningModel cashierOpening, CompanyModel company, List<MovementTypeModel> movements);

        Task<SaleModel> GetSupply(SupplyModel currentSupply, CompanyModel company, CashierOpeningModel cashierOpening, List<MovementTypeModel> movements);

        /// <summary>
        /// movement defaults to an empty string here, while SaveSaleFile requires a movement and
        /// reports success as a bool.
        /// </summary>
        Task SaveSale(SaleModel sale, string movement = "");

        Task SaveOperationStateSales(List<SaleModel> sales);

        void DeleteSaleFiles();

        /// <summary>
        /// DiscountsDivision and AdditionDivision share one shape: the items, the amount and the
        /// cart total in, and a Task of the item list out.
        /// </summary>
        Task<List<SaleItemModel>> DiscountsDivision(List<SaleItemModel> saleItems, double discountValue, double totalCartItems);

        Task<List<SaleItemModel>> AdditionDivision(List<SaleItemModel> saleItems, double additionValue, double totalCartItems);

        Task<List<SaleItemModel>> TotalValueItemCalculate(List<SaleItemModel> saleItems);

        Task<bool> SaveSaleFile(SaleModel sale, string movement);

        Task<SaleModel> OrderCenterFillSale(OrderCenterModel deliveryOrderModel, OperationStateModel operationState);

        Task<SaleModel> OrderCenterCalculateTotalItemsValue(SaleModel sale, bool isOmieIntegrationEnabled, double totalItemsValue);

        Task<List<SaleItemModel>> OrderCenterFillProducts(IEnumerable<OrderCenterItemModel> orderItems, List<ProductModel> products, System.DateTime movementDate, double discountValue, double additionValue, double totalValue, bool isNfce);

        /// <summary>
        /// Returns a string rather than a bool, so the validation result reaches the caller as
        /// text.
        /// </summary>
        Task<string> OrderItemsValidation(IEnumerable<OrderCenterItemModel> orderItems, List<ProductModel> products);

        /// <summary>
        /// Synchronous, unlike the other order-center fill methods, and receives the platform name
        /// as a plain string.
        /// </summary>
        List<SalePaymentFormModel> OrderCenterFillPaymentForms(IEnumerable<OrderCenterPaymentModel> payments, List<PaymentFormModel> paymentForms, List<PaymentTermModel> paymentTerms, string platformName);

        List<string> GenerateCacheExchangeList(double purchaseValue);
        
        int FillNfCeReceiptNumber(OperationStateModel operationState);

        /// <summary>
        /// Takes and returns a plain int and, unlike FillNfCeReceiptNumber, needs no operation
        /// state.
        /// </summary>
        int GoBackNfCeReceiptNumber(int nfCeReceiptNumber);

        Task<SaleModel> FillCompleteFiscalSale(FiscalResult fiscalResult, SaleModel currentSale);
    }
}
