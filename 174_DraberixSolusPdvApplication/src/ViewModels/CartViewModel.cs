/*
 * Holds the state of a cart view model: injected services in readonly fields, plus flags, texts,
 * totals, counters, selections and collections for the cart, combos, order checks, cashier
 * balancing, transfers, customers, payments and operation reasons. The class derives from
 * BaseViewModel with OperationStateModel as its type argument. It implements INotificationScreen
 * of string and System.IObserver for six model sequences: combos, marketing classifications,
 * products, promotions, printers and service charges. It must therefore provide OnNext, OnError
 * and OnCompleted for each element type. No field is initialized at its declaration, so every bool
 * starts false, every number zero and every reference null until assigned, and code reading these
 * fields must allow for those starting values.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Navigation;
using Draberix.Solus.Pdv.Core.Helpers;
using Draberix.Solus.Pdv.Core.Validators;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using PaymentType = Draberix.Payment.Application.Enums.PaymentType;
using PaymentResult = Draberix.Payment.Application.Models.PaymentResult;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>,
        IObserver<IEnumerable<ProductComboModel>>,
        IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>,
        IObserver<IEnumerable<PromotionModel>>,
        IObserver<IEnumerable<PrinterModel>>,
        IObserver<IEnumerable<ServiceChargeModel>>,
        INotificationScreen<string>
    {
        /// <summary>
        /// Injected collaborators are readonly, so each can be assigned only in a field initializer
        /// or a constructor and never replaced afterwards. Whatever reference the constructor
        /// stores, including null, stays for the object's lifetime.
        /// </summary>
        private readonly ILogService _logService;
        private readonly IOperatorPermissionService _operatorPermissionService;
        private readonly IPrinterModelService _printerModelService;
        private readonly IProductComboService _productComboService;
        private readonly IOrderKdsLegacyService _orderKdsLegacyService;
        private readonly IEncryptionValidator _encryptionValidator;
        private readonly IProductService _productService;
        private readonly IPromotionService _promotionService;
        private readonly IMvxNavigationService _navigationService;
        private readonly ICpfValidator _cpfValidator;
        private readonly ICnpjValidator _cnPjValidator;
        private readonly IBalanceBaseService _balanceService;
        private readonly IOrderKitchenService _orderKitchenService;
        private readonly IOrderCenterHubService _orderCenterHubService;
        private readonly ICustomerService _customerService;
        private readonly ICustomerHubService _customerHubService;
        private readonly IServiceChargeService _serviceChargeService;
        private readonly INonStopPaymentService _nonStopPaymentService;
        private readonly IOrderCheckMenuService _orderCheckMenuService;
        /// <summary>
        /// Value and quantity checks go through these two validator instances, held next to the
        /// document validators above. Like the rest of this block they are fixed once construction
        /// ends.
        /// </summary>
        private readonly IValueValidator _valueValidator;
        private readonly IQuantityValidator _quantityValidator;

        /// <summary>
        /// Each of these enable flags starts false and stays false until code sets it to true.
        /// </summary>
        private bool _addComboToCartEnabled;
        private bool _addCommaEnabled;
        private bool _addNumberEnabled;
        private bool _addRemoveItemCart;
        /// <summary>
        /// List fields default to null. Any member access on one of them before it is assigned
        /// throws NullReferenceException, and so does a foreach over it. A null check or the ?.
        /// operator avoids that.
        /// </summary>
        private List<MarketingClassificationModel> _allMarketingClassifications;
        private List<MarketingClassificationModel> _allComboMarketingClassifications;
        private List<ProductModel> _allProducts;
        private List<ProductModel> _allProductsComboExclusiveValidated;
        private List<ProductModel> _allProductsValidated;
        private bool _applicationError;
        private bool _backspaceEnabled;
        /// <summary>
        /// This is a nullable bool with three states: null, true and false. A test written as
        /// _canBeFractionated == true treats null as false, whereas reading .Value while it is null
        /// throws InvalidOperationException, so the unset state needs its own branch.
        /// </summary>
        private bool? _canBeFractionated;
        private bool _comboGrid;
        private bool _comboIsSelected;
        private bool _comboOk;
        private bool _digitQuantityItemCart;
        private bool _filterAllClassifications;
        private bool _filterAllClassificationsIcon;
        private bool _filterAvailable;
        private bool _nameFilteredProductIsVisible;
        private bool _productNameToFilterIsVisible;
        private bool _confirmProductNameToFilterIsVisible;
        private bool _goBackMarketingClassificationEnabled;
        private bool _goToPaymentEnabled;
        private bool _itemIsNotComboOrComposition;
        /// <summary>
        /// Text fields such as this one start null, not empty. string.IsNullOrEmpty covers both
        /// cases, while calling Length or Trim on an unassigned one throws NullReferenceException.
        /// </summary>
        private string _nameFilteredProduct;
        private string _productNameToFilter;
        private string _barcodeFilterProduct;
        private string _barcodeFilterText;
        private bool _nextStepComboOk;
        private bool _nextStepAlterComboOk;
        private bool _confirmAlterStepComboIsEnable;
        private bool _noCombo;
        private bool _noProducts;
        private string _openOrCloseCash;
        private string _operatorFirstName;
        private string _posNumber;
        /// <summary>
        /// _promotions is a List of PromotionModel, while the matching IObserver interface receives
        /// an IEnumerable of PromotionModel. If a pushed sequence is stored here, it needs a
        /// conversion such as ToList or a cast.
        /// </summary>
        private List<PromotionModel> _promotions;
        private bool _quantityItemStepCombo;
        private string _questionMessage;
        /// <summary>
        /// These three readonly services sit among mutable fields but follow the same rule: they
        /// are set once during construction.
        /// </summary>
        private readonly IRemotePrintingService _remotePrintingService;
        private readonly IPosPrinterService _posPrinterService;
        private readonly IConnectivityService _connectivityService;

        private bool _removeCombo;
        private bool _transferCombo;
        private bool _destinationAdded;
        private bool _removeQuantityFromCartEnabled;
        private bool _removeQuantityFromComboEnabled;
        private string _rootClassificationText;
        private bool _showCleanSearch;

        private bool _stepComboGrid;

        private bool _showMobileCart;
        private bool _showOrderCheckMobileCart;
        private bool _showNotificationError;
        private bool _temporaryAlert;

        private string _notificationErrorMessage;
        private string _typedValue;
        private string _paymentTypedValue;
        private string _typedMessage;
        private bool _finishedCombo;
        private bool _addObservationItemComboCart;
        private bool _logOutRequested;
        private string _title;

        private string _userName;
        private string _password;
        private bool _operatorLoginEnabled;
        private bool _maskedCnPj;
        private bool _addNumberConsumerEnabled;
        private bool _backspaceConsumerEnabled;
        private bool _confirmOperationConsumerEnabled;
        private bool _invalidDocument;
        private bool _isNotReadOnly;
        private bool _isNotReprocessingSales;
        private bool _isOrderModeSelected;
        private bool _menuIsOpen;
        private string _orderChecksTitle;
        private bool _orderCheckTitleIsVisible;
        private string _orderCenterColor;
        private string _orderCheckColor;
        private string _orderColor;
        private bool _isPopupOpen;
        private bool _isOrderCheckPopupOpen;
        private string _orderModeColor;
        private CustomObservableCollection<ProductNoteTypeObject> _productNoteTypeObserver;
        private bool _productNoteGridIsVisible;
        /// <summary>
        /// These are public fields, not properties, so any holder of the view model can read or
        /// write them directly. A write runs no setter code, so nothing is notified when they
        /// change. All five start false.
        /// </summary>
        public bool StopProcessFromContingencyNfCeSales;
        public bool FillSellAndImageProducts;
        public bool FirstInitiationAlReadPerformed;
        public bool FillOrderCheckMapInitialize;
        public bool IsFirstLoading;

        #region ViewProperties

        private bool _confirmServiceChargeEnabled;
        private bool _serviceChargeIsVisible;

        private CustomerModel _customer;
        private CustomObservableCollection<ServiceChargeModel> _serviceCharges;
        private ServiceChargeModel _selectServiceCharge;
        private double _tipToWaiterValue;
        private bool _addSellPriceItemCart;
        private readonly IPaymentBaseService _paymentTefService;
        /// <summary>
        /// Unlike the services around it, this timer field is not readonly, so it may be replaced
        /// after construction. The same holds for _timer, _timerBeepOrderCenter and
        /// _timerUnprintedSales below, so a stored timer reference can change between reads.
        /// </summary>
        private ITimerService _timerService;
        private readonly IOrderCheckService _orderCheckService;
        private readonly IPosFiscalService _posFiscalService;
        private readonly IStringHelper _stringHelper;
        private readonly IIbptCalculationService _calculationService;
        private readonly ISaleService _saleService;
        private readonly IPasswordService _passwordService;
        private readonly ISyncManagerService _syncManagerService;
        private readonly ICashierBalanceService _cashierBalanceService;

        #endregion ViewProperties
        private OrderCheckModel _orderStatusSelected;
        private ITimerService _timer;
        private ITimerService _timerBeepOrderCenter;
        private List<OrderCheckModel> _orderCheckModelList;
        private PrinterModel _remotePrinterSelected;
        private bool _noOrderCheck;
        private bool _digitVisible;
        private bool _filterVisible;
        private bool _filterNotVisible;
        private bool _consultOrderVisible;
        private bool _isRightMenuOpen;
        
        private bool _remotePrintersIsVisible;
        
        private bool _orderChecksLinkedIsVisible;
        private bool _multipleOrdersSelectIsVisible;
        
        private bool _warningAlert;
        private bool _hyperlinkMessageAlert;

        private bool _orderCheckMapIsVisible;
        private bool _menuToFiscalModeIsEnable;
        private bool _menuToOrderCheckMapIsEnable;
        private bool _menuToOrderModeIsEnable;
        private bool _cartViewIsVisible;
        private bool _sellerIsVisible;
        private bool _nonStopPaymentIsVisible;
        /// <summary>
        /// Order-check totals are double and start at 0. Binary floating point cannot hold most
        /// decimal fractions exactly: 0.1 + 0.2 evaluates to 0.30000000000000004, so equality tests
        /// between totals should allow for that.
        /// </summary>
        private double _totalCurrentOrderCheck;
        private double _totalQuantityItems;
        private double _totalOrdersValue;
        /// <summary>
        /// The status counters are int and start at 0. They are separate fields, so nothing in
        /// their declarations keeps _allCount equal to the sum of the others.
        /// </summary>
        private int _availableCount;
        private int _inPaymentCount;
        private int _idleCount;
        private int _allCount;
        private int _consumingCount;
        private int _filterIndex;
        /// <summary>
        /// _filter holds one OrderCheckFilterModel, apart from the _orderCheckFilter collection
        /// declared further down. The two are not linked by their declarations.
        /// </summary>
        private OrderCheckFilterModel _filter;
        private string _orderCheckLabel;
        private string _orderCheckTitle;
        private string _digitTitle;
        private string _warningMessage;

        /// <summary>
        /// The ten keyboard text strings and the typed and internal number strings are independent
        /// fields, declared in alphabetical rather than numeric order. Each starts null, and
        /// keeping related ones in step is up to the code that writes them.
        /// </summary>
        private string _fifthKeyboardText;
        private string _firstKeyboardText;
        private string _firstTypedNumber;
        private string _forthTypedNumber;
        private string _fourthKeyboardText;
        private string _internalFirstNumber;
        private string _internalFourthNumber;
        private string _internalSecondNumber;
        private string _internalThirdNumber;
        private string _secondKeyboardText;
        private string _secondTypedNumber;
        private string _sixthKeyboardText;
        private string _seventhKeyboardText;
        private string _eightKeyboardText;
        private string _ninthKeyboardText;
        private string _tenthKeyboardText;
        private string _thirdKeyboardText;
        private string _thirdTypedNumber;

        private bool _confirmOperationEnabled;
        private bool _confirmOperationPaymentinProcess;

        private bool _confirmOrderChecksCommandIsEnable;
        private bool _confirmRemotePrinterIsEnable;

        private ProductModel _productSelected;
        private double _totalCartValueCurrent;

        private int _currentComboId;
        private int _tableNumber;
        /// <summary>
        /// _headCount is a string while _tableNumber is an int, so a head count must be parsed
        /// before any arithmetic. int.TryParse("4", out n) gives true and 4, whereas int.Parse
        /// throws ArgumentNullException on the null starting value and FormatException on an empty
        /// string.
        /// </summary>
        private string _headCount;
        private bool _changeBlock;
        private bool _changeExists;
        private bool _changeNotExists;
        private string _changeNotExistsColor;

        private bool _discountMenuIsEnabled;
        private bool _itemsChange;
        private bool _digitQuantityHead;
        private bool _headAdd;
        private bool _menuOptionsEnable;
        private string _menuOptionsEnableColor;
        private bool _typedValueSelected;

        private bool _changeConsult;
        private bool _showGroupOrderCheck;
        private bool _linkOrderCheckIsVisible;
        private bool _transferTableIsVisible;
        private bool _orderCheckLinkIsEnable;
        private bool _addTableError;
        private bool _tableIslLinked;
        private bool _orderCheckIsVisible;
        private bool _menuOrderCheckIsVisible;
        private bool _menuMapOrderCheckIsVisible;
        private bool _initializeOk;
        private bool _paymentFailure;
        private bool _paymentFailureContainsTef;
        private bool _orderCenterSaleFailure;
        private bool _orderCenterPrintFailure;
        private int _invoiceCount;
        /// <summary>
        /// Observable collection fields also start null and must be created before items are added
        /// to them.
        /// </summary>
        private CustomObservableCollection<OrderCheckModel> _currentOrderChecks;
        private CustomObservableCollection<OrderCheckMapModel> _currentOrderChecksMap;
        private CustomObservableCollection<CartModel> _cartItems;

        private bool _supplyIsVisible;
        private bool _optionScreenIsVisible;
        private bool _observationScreen;
        private bool _withdrawalIsVisible;
        private bool _confirmObservationEnabled;
        private string _confirmButtonText;

        private bool _cashierOpeningIsVisible;
        private bool _cashierClosureIsVisible;
        private string _textPaymentFormsExists;
        private bool _showKeyBoardBalancingPayments;
        private bool _confirmationReportedValue;
        private CashierClosureModel _cashierClosure;
        private CashierClosureModel _cashierClosureCustomerCredit;
        private CashierBalancePaymentFormModel _cashierBalancingPayment;
        /// <summary>
        /// _oldOperationState has the same type as the base class's type argument,
        /// OperationStateModel. It can therefore keep an earlier state instance next to a newer
        /// one, and it is null until assigned.
        /// </summary>
        private OperationStateModel _oldOperationState;
        private CustomObservableCollection<CashierBalancePaymentFormModel> _cashierBalancingPayments;
        private CustomObservableCollection<CashierBalancePaymentFormModel> _cashierBalancingCustomerCreditPayments;
        /// <summary>
        /// Three of these four combo collections hold ProductComboStepItem and one holds
        /// ProductComboModel. An item from any of the first three can be added to another of them
        /// without conversion, but not to the fourth.
        /// </summary>
        private CustomObservableCollection<ProductComboStepItem> _cartComboItems;
        private CustomObservableCollection<ProductComboStepItem> _productsComboStepItemList;
        private CustomObservableCollection<ProductComboStepItem> _productsAlterComboStepItemList;
        private CustomObservableCollection<ProductComboModel> _productsComboList;
        private bool _cancelSaleIsVisible;
        private SaleModel _selectSale;
        private string _parameterId;
        private bool _isNotForSale;
        private bool _confirmSaleEnabled;
        private bool _errorSaleComplete;
        private CustomObservableCollection<SaleModel> _lastSales;
        private CustomObservableCollection<OrderCheckFilterModel> _orderCheckFilter;
        private string _messageNotForSale;
        private string _messageTableError;
        private string _messageSatCancel;
        private ITimerService _timerUnprintedSales;
        /// <summary>
        /// _orderChecksSelected holds OrderCheckModel items, while _orderCheckSelected below holds
        /// a single OrderCheckMapModel, a different type. Despite the near-identical names, the two
        /// refer to separate values.
        /// </summary>
        private CustomObservableCollection<OrderCheckModel> _orderChecksSelected;
        private CustomObservableCollection<CartModel> _cartItemsOrderCheckMap;
        private OrderCheckMapModel _orderCheckSelected;
        private string _textSelectColor;
        private bool _messageOrderCheckNotExists;
        private bool _paymentChoice;
        private bool _paymentChosen;
        private bool _paymentTermChoice;
        private bool _paymentTermChosen;
        private bool _paymentTermEditIsVisible;
        private bool _paymentEditIsVisible;
        private string _typedIntValue;
        private bool _paymentChooseOrConfirmed;
        private string _menuOrderCheckMapColor;
        private string _reprocessingSalesColor;
        private string _menuBottomColor;
        private string _consumerNameTypedValue;

        private bool _sellerPinErrorVisible;
        private bool _addOrRemoveItemOk;
        private string _paymentConfirmText;
        private string _paymentConfirmTextWpf;
        /// <summary>
        /// _navigationStack is a collection of MarketingClassificationModel, not a Stack, so
        /// last-in-first-out order holds only if the writing code adds and removes at the same end.
        /// </summary>
        private CustomObservableCollection<MarketingClassificationModel> _navigationStack;
        private CustomObservableCollection<ProductComboStep> _comboSteps;
        private bool _comboStepEditIsVisible;
        private CustomObservableCollection<ProductComboStepItem> _cartComboStepItems;
        private string _currentOpenOrderTablePassword;
        private bool _currentOrderTablePasswordIsVisible;
        private bool _currentOrderTablePasswordMobileIsVisible;
        private string _tablePasswordConsult;
        /// <summary>
        /// Enum fields start at the enum's zero value, which is the member declared with value 0 if
        /// one exists, or simply 0 otherwise. The same applies to _currentPaymentType and
        /// _currentOperationReasonType.
        /// </summary>
        private OrderCheckAction _orderCheckAction;

        private bool _orderCenterIsVisible;
        private bool _menuToOrderCenterIsEnable;
        private bool _orderCenterImportIsVisible;
        private bool _showNotificationOrderCenter;

        private string _orderCheckLink;

        private bool _isEnableOrderCenterImport;

        private bool _creditViewIsVisible;
        private string _rfIdValue;
        private bool _customerViewIsVisible;
        private bool _linkCardIsVisible;
        private bool _creditValueIsVisible;
        private bool _consultCreditViewIsVisible;
        private bool _rfIdConfirmIsEnable;
        private bool _customerCreditMenuIsEnable;
        private bool _consultCreditCustomerIsEnable;
        /// <summary>
        /// Source and destination order checks start null and are independent references, so
        /// nothing in their declarations stops both from holding the same instance.
        /// </summary>
        private OrderCheckModel _orderCheckSource;
        private OrderCheckModel _orderCheckDestination;
        private bool _confirmTransferIsEnabled;
        private bool _confirmOrderCheckDestinationIsEnabled;
        private bool _confirmOrderCheckSourceIsEnabled;
        private bool _orderCheckSourceItemsIsVisible;
        private bool _orderCheckDestinationItemsIsVisible;
        private bool _orderCheckSourceIsVisible;
        private bool _orderCheckDestinationIsVisible;
        private bool _transferOrderChecksIsVisible;
        private bool _transferOrderCheckViewIsVisible;
        private bool _thereIsNoItemTransfer;
        private bool _thereIsItemTransfer;
        /// <summary>
        /// Transfer totals are double and start at 0, with the same floating point rounding as the
        /// order-check totals above.
        /// </summary>
        private double _totalOrderCheckDestination;
        private double _totalOrderCheckSource;
        private string _orderCheckSourceTitle;
        private string _orderCheckDestinationTitle;
        private string _transferOrderCheckTitle;
        private string _transferMenuText;
        private string _transferTitle;
        private string _digitViewMessage;
        private bool _transferDestinationIsVisible;
        private bool _orderChecksSourceIsVisible;
        private bool _orderChecksDestinationIsVisible;
        private string _orderChecksDestinationTitle;
        private CustomObservableCollection<OrderCheckMapModel> _observableOrderChecksSource;
        private CustomObservableCollection<OrderCheckMapModel> _observableOrderChecksDestination;
        private bool _transferMenuIsEnabled;
        private CustomObservableCollection<OrderCheckItemModel> _observableOrderCheckItemsSource;
        private CustomObservableCollection<OrderCheckItemModel> _observableOrderCheckItemsDestination;
        private bool _moveAllOrderCheckSourceIsEnabled;
        private bool _moveAllOrderCheckDestinationIsEnabled;
        private bool _processPaymentCloudFailed;
        private string _paymentTransactionCloudId;
        /// <summary>
        /// The cloud payment API services are readonly like the other injected services. The flag
        /// and transaction id next to them are mutable, and the id starts null.
        /// </summary>
        private readonly IPaymentTransactionApiHubService _paymentTransactionApiHubService;
        private bool _nfceContingencySalesIsEnable;
        private readonly IPaymentTransactionCloudApiService _paymentTransactionCloudApiService;
        private readonly ITimeZoneConverter _timeZoneConverter;
        private readonly INfCeContingencyService _nfCeContingencyService;
        private readonly IOperationEventService _operationEventService;

        /// <summary>
        /// Consummation and couvert products start null and _couvertValue starts at 0. A couvert
        /// amount read before assignment is therefore zero rather than missing.
        /// </summary>
        private ProductModel _productConsummation;
        private ProductModel _productCouvert;
        private double _couvertValue;
        private bool _isCouvertOnConsummationEnabled;
        private string _selectedOrderCheckCustomerName;
        private readonly IDoubleHelper _doubleHelper;
        private bool _alphaDigitVisible;
        private string _alphaDigitTitle;
        private string _alphaTypedValue;
        private string _alphaDigitViewMessage;
        /// <summary>
        /// ChangeCustomerName is public like the fields above, so other classes can toggle it
        /// directly, and the write runs no code in this type.
        /// </summary>
        public bool ChangeCustomerName;
        private bool _orderCheckCustomerNameListIsVisible;
        private bool _changeCustomerNameIsEnable;
        private bool _closeOrderCheckByNameIsEnable;
        private bool _removeItemIsEnable;
        private bool _customerSelectIsVisible;
        private bool _customerBalanceIsVisible;
        private bool _confirmCustomerIsEnabled;
        private bool _isNotForCustomer;
        private string _nameFilteredCustomer;
        private CustomerModel _customerSelect;
        /// <summary>
        /// _customers is a List and null until assigned. _customerSelect is a single reference, and
        /// nothing in the declarations requires it to be an element of that list.
        /// </summary>
        private List<CustomerModel> _customers;

        private readonly IBeepSoundService _beepSoundService;
        /// <summary>
        /// The default-screen and feature flags all start false, so none counts as selected until
        /// one is set. Nothing in the declarations keeps the default-screen flags mutually
        /// exclusive.
        /// </summary>
        private bool _isDefaultScreenCartView;
        private bool _isDefaultScreenOrderCenter;
        private bool _isDefaultScreenOrderCheckDigit;
        private bool _isDefaultScreenCloseOrderCheck;
        private bool _isOrderCenterEnabled;
        private bool _isOperatorSellEnabled;
        private bool _isOrderMapEnabled;
        private bool _showTefPrintError;
        private bool _temporaryAlertIconIsVisible;

        /// <summary>
        /// These fields use PaymentType and PaymentResult from Draberix.Payment.Application through
        /// the using aliases at the top of the file. They are not the PDV's own types with the same
        /// names.
        /// </summary>
        private PaymentType _currentPaymentType;
        private bool _yesOrNoQuestionIsVisible;
        private bool _tefIsEnabled;
        private bool _tefTestIsEnable;
        private bool _confirmTefCommandIsEnabled;
        private bool _tefMenuIsVisible;
        private bool _tefQuestionIsVisible;
        private bool _tefInteractionIsVisible;
        private bool _tefInteractionBaseIsVisible;
        private bool _tefMessageWithAcnowledgeIsVisible;
        private PaymentResult _currentPaymentResult;
        private bool _cancelTransactionProcessOn;
        /// <summary>
        /// _currentCancelTransaction starts null, so there is no log record in it until one is
        /// assigned. _cancelTransactionProcessOn is a separate bool that its declaration does not
        /// tie to that record.
        /// </summary>
        private LogTefTransactionModel _currentCancelTransaction;
        private string _tefCurrentQuestion;
        private string _tefCurrentSpecificQuestion;
        private string _alphaTypedTefValue;
        private string _selectedItemTefMenu;
        private bool _goBackMenu;
        private bool _operationReasonIsVisible;
        private bool _confirmOperationReasonIsEnabled;
        private bool _selectOperationReasonIsEnabled;
        private bool _isNotForOperationReason;
        private OperationReasonModel _operationReasonSelect;
        /// <summary>
        /// Operation reasons come in two element types, OperationReasonModel and
        /// OperationReasonPos, so one list cannot be assigned to the other without converting each
        /// item.
        /// </summary>
        private List<OperationReasonModel> _currentOperationReasons;
        private List<OperationReasonPos> _currentOperationReasonsPosSale;
        private string _operationReasonText;
        private string _operationReasonTypeText;
        private OperationReasonType _currentOperationReasonType;
        private bool _needToFillOrdercheckMovimentData;
        private bool _needToShowOrdercheckMovimentData;
        /// <summary>
        /// Color values are strings and stay null until assigned.
        /// </summary>
        private string _waitingColor;
        private string _changeBlockColor;

        /// <summary>
        /// _loginService is readonly and set during construction, like the other injected services.
        /// </summary>
        private readonly ILoginService _loginService;
    }
}
