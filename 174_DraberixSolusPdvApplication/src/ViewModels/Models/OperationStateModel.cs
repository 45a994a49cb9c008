/*
 * Gathers in one object the working state of the application: company and terminal setup, cashier,
 * sale and order-check progress, payments, catalogue, service URLs and status flags. It derives
 * from MvvmCross MvxNotifyPropertyChanged, but only a few properties raise PropertyChanged; the
 * rest are plain auto-properties whose changes bound views never see. No collection is initialized
 * here, so each list starts null until other code assigns it.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class OperationStateModel : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields exist only for the properties that raise change notifications.
        /// </summary>
        private bool _reprocessingSales;
        private bool _isOrderMode;
        private bool _customerCreditInProgress;
        private OrderCheckModel _currentOrderCheck;
        private double _currentAddition;
        private int _nfCeContingencySalesCount;
        private PosModel _pos;
        private CashierOpeningModel _currentCashierOpening;
        private DefaultScreenOptions _defaultScreen;
        private ObservableCollection<CustomerModel> _customers;

        public OperationStateStatus Status { get; set; }
        /// <summary>
        /// Like every list here, these start null, so callers must assign them before adding items.
        /// </summary>
        public List<CartModel> CartItems { get; set; }
        public List<PaymentModel> CurrentPayments { get; set; }
        public CompanyModel Company { get; set; }
        public List<CompanyModelView> Companies { get; set; }


        public PosModel Pos
        {
            get => _pos;
            set
            {
                SetProperty(ref _pos, value);
                // SetProperty stores the value and notifies only if it differs from the old one;
                // this extra call fires on every assignment, so a real change yields two
                // notifications and reassigning the same value still yields one.
                RaisePropertyChanged(() => Pos);
            }
        }

        public List<PaymentFormModel> PaymentForms { get; set; }
        public List<PaymentFormGroupModel> PaymentGroups { get; set; }
        public List<PaymentTermModel> PaymentTerms { get; set; }
        public List<MovementTypeModel> MovementTypes { get; set; }
        public List<CollaboratorModel> Collaborators { get; set; }
        public List<PrinterModel> PrinterModels { get; set; }
        public List<PrinterModel> RemotePrinters { get; set; }
        public CollaboratorModel CurrentCollaborator { get; set; }
        public CollaboratorModel CurrentSeller { get; set; }

        public CashierOpeningModel CurrentCashierOpening
        {
            get => _currentCashierOpening;
            set
            {
                SetProperty(ref _currentCashierOpening, value);
                // Same double-notification pattern as Pos.
                RaisePropertyChanged(() => CurrentCashierOpening);
            }
        }
        /// <summary>
        /// The customer-credit closure and CurrentSalesCustomerCredit below are separate objects
        /// from their plain counterparts; updating one leaves the other untouched.
        /// </summary>
        public CashierClosureModel CurrentCashierClosure { get; set; }
        public CashierClosureModel CurrentCashierClosureCustomerCredit { get; set; }
        public List<WithdrawalModel> CurrentWithdrawals { get; set; }
        public List<SaleModel> CurrentSales { get; set; }
        public List<SaleModel> CurrentSalesCustomerCredit { get; set; }
        public List<SupplyModel> CurrentSupplies { get; set; }
        public SaleModel CurrentSale { get; set; }
        /// <summary>
        /// These int fields read zero until assigned.
        /// </summary>
        public int LastCooSale { get; set; }
        public int LastCooOrder { get; set; }
        public int CurrentSaleId { get; set; }
        /// <summary>
        /// bool? gives a third state, null, distinct from false.
        /// </summary>
        public bool? IsCurrentSaleInContingency { get; set; }
        public int CurrentSaleCustomerCreditId { get; set; }
        public double CurrentChange { get; set; }
        public ConsumerModel CurrentConsumer { get; set; }
        public List<ProductModel> CurrentProducts { get; set; }
        /// <summary>
        /// CurrentProducts and AllProducts are separate lists; nothing here keeps one a subset of
        /// the other.
        /// </summary>
        public List<ProductModel> AllProducts { get; set; }
        public List<ProductComboModel> CurrentComboProducts { get; set; }
        public List<MarketingClassificationModel> CurrentMarketingClassifications { get; set; }
        public List<MarketingClassificationModel> CurrentComboMarketingClassifications { get; set; }
        public List<PromotionModel> CurrentPromotions { get; set; }
        public List<CartItemPromotion> CurrentItensOnPromotion { get; set; }
        public double PromotionsDiscount { get; set; }

        public bool IsOrderMode
        {
            get => _isOrderMode;
            set
            {
                SetProperty(ref _isOrderMode, value);
                // The name is a string literal, so renaming IsOrderMode without updating it sends
                // a stale name; the lambda form used for Pos follows renames.
                RaisePropertyChanged("IsOrderMode");
            }
        }
        public double CurrentAddition
        {
            get => _currentAddition;
            set
            {
                SetProperty(ref _currentAddition, value);
                // String literal again; keep it matching the property name.
                RaisePropertyChanged("CurrentAddition");
            }
        }
        public string CurrentObservationSale { get; set; }
        /// <summary>
        /// The coupon discount values and CurrentTypeDiscountApplied are independent fields;
        /// nothing here derives one from another.
        /// </summary>
        public double CurrentDiscountCoupon { get; set; }
        public double CurrentPercentDiscountCoupon { get; set; }
        public bool CurrentTypeDiscountApplied { get; set; }
        public bool ShowRemotePrinterError { get; set; }
        public bool ShowOrderPackageError { get; set; }
        public int CurrentNfceReceiptNumber { get; set; }
        public string CurrentNfceReceiptSeries { get; set; }
        /// <summary>
        /// Receipt number, series and initial number are stored only; no code here advances them.
        /// </summary>
        public int NfceReceiptNumberInitial { get; set; }
        /// <summary>
        /// Non-nullable, so before any assignment it reads DateTime.MinValue.
        /// </summary>
        public DateTime LastConnectionDateTime { get; set; }
        public List<int> PasswordsUsed { get; set; }

        public bool ReprocessingSales
        {
            get => _reprocessingSales;
            // Only SetProperty is called, so a notification fires only when the value actually
            // changes.
            set => SetProperty(ref _reprocessingSales, value);

        }
        public bool IsCompleteTefTransaction { get; set; }
        public List<string> TefInvoices { get; set; }
        public List<CartModel> CurrentOrderCheckItens { get; set; }

        public OrderCheckModel CurrentOrderCheck
        {
            get => _currentOrderCheck;
            set
            {
                SetProperty(ref _currentOrderCheck, value);
                // Same double-notification pattern as Pos.
                RaisePropertyChanged(()=> CurrentOrderCheck);
            }
        }

        public string UrlOrderCheckApi { get; set; }

        /// <summary>
        /// Replacing this collection instance raises no PropertyChanged from this class.
        /// </summary>
        public CustomObservableCollection<OrderCheckModel> CurrentOrderChecksSelected { get; set; }
        public List<OrderCheckRegisterModel> CurrentOrderCheckRegisters { get; set; }
        public List<OrderCheckModel> CurrentOrderChecks { get; set; }



        /// <summary>
        /// These flags are plain bools that default to false and notify nothing when toggled.
        /// </summary>
        public bool CompanyChange { get; set; }

        public bool ApiDisconnected { get; set; }
        public bool PosInitialized { get; set; }
        public bool PosIsBackground { get; set; }
        public bool PosOnlyOrderCheck { get; set; }
        public string UrlHubOrderCenter { get; set; }
        public string UrlOrderCenter { get; set; }

        public bool OrderCheckInClosing { get; set; }
        public bool OrderCheckInUse { get; set; }
        public string UrlCustomerRegistration { get; set; }

        public ObservableCollection<CustomerModel> Customers
        {
            get => _customers;
            set
            {
                SetProperty(ref _customers, value);
                // SetProperty compares by reference here, so assigning the same collection
                // triggers only the extra call; adding items raises the collection's
                // CollectionChanged, not PropertyChanged.
                RaisePropertyChanged(() => Customers);
            }
        }

        public bool CustomerCreditInProgress
        {
            get => _customerCreditInProgress;
            set
            {
                SetProperty(ref _customerCreditInProgress, value);
                RaisePropertyChanged(() => CustomerCreditInProgress);
            }
        }

        public string CustomerCardId { get; set; }
        public string UrlHubCustomer { get; set; }
        public List<ServiceChargeModel> ServiceCharges { get; set; }
        public bool IsLocalOrderCheckService { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue until set.
        /// </summary>
        public DateTime NonStopEntryDate { get; set; }

        /// <summary>
        /// Both responses are kept as whole objects and are null until stored.
        /// </summary>
        public NonStopPrePaymentResponseModel NonStopPrePaymentResponse { get; set; }

        public NonStopConfirmPaymentResponseModel NonStopConfirmPaymentResponse { get; set; }
        public string UrlHubPaymentCloud { get; set; }
        public int NfCeContingencySalesCount
        {
            get => _nfCeContingencySalesCount;
            // Notifies only on an actual change, like ReprocessingSales.
            set => SetProperty(ref _nfCeContingencySalesCount, value);

        }

        public string CurrentNfceQrCodeAddressForInquiry { get; set; }
        public bool PosMode { get; set; }
        public bool SinglePosEnabled { get; set; }
        public double CurrentDiscountOrderChecks { get; set; }

        public DefaultScreenOptions DefaultScreen
        {
            get => _defaultScreen;
            set
            {
                SetProperty(ref _defaultScreen, value);
                // Same double-notification pattern as Pos.
                RaisePropertyChanged(()=>DefaultScreen);
            }
        }
        /// <summary>
        /// Kept apart from CurrentPayments; nothing here links entries between the two lists.
        /// </summary>
        public List<LogTefTransactionModel> CurrentPaymentsTefTransactions { get; set; }
        public bool TefIsEnabled { get; set; }
        public bool TefServiceError { get; set; }
        public string TefServerErrorMessage { get; set; }
        public List<OperationReasonModel> OperationReasons { get; set; }
        public OperationReasonPos CurrentOperationReasonPos { get; set; }
        public string PlatformName { get; set; }

        public List<int> ClosingOrderCheckByNameList { get; set; }
        public ConsumerModel Consumer { get; set; }
        /// <summary>
        /// CurrentCustomerCardId is a Guid? while CustomerCardId above is a string; each is set
        /// independently.
        /// </summary>
        public Guid? CurrentCustomerCardId { get; set; }
        public List<PrinterModel> CurrentInternetConnectionPrinters { get; set; }
        public bool IsTableOrder { get; set; }
        public PrinterModel RemotePrinterSelected { get; set; }
        public ProductBalanceResultModel ResultProductBalance { get; set; }
        public bool ShowUnprintedSalesError { get; set; }
    }
}
