/*
 * Builds the cart and point-of-sale view model in a single constructor that runs in a fixed order.
 * It stores roughly forty injected services in fields and sets the starting flags. It then
 * attaches handlers to hub events, creates every bindable MvvmCross command over its Execute
 * method, and finally creates the empty collections the view binds to. The order matters.
 * InitializeObjects runs while the timer, login and TEF payment fields are still unassigned and
 * before the collections created at the end exist. Hub handlers are attached before any command or
 * collection exists.
 */
using System;
using System.Collections.Generic;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;
using Draberix.Solus.Pdv.Core.Helpers;
using Draberix.Solus.Pdv.Core.Validators;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, 
        IObserver<IEnumerable<ProductComboModel>>, 
        IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>, 
        IObserver<IEnumerable<PromotionModel>>, 
        IObserver<IEnumerable<PrinterModel>>, 
        IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        /// <summary>
        /// Snapshot of cart items used by the choose-by-name flow; it is readonly, so the instance
        /// is fixed and only its contents can change, and the field initializer runs before the
        /// constructor body.
        /// </summary>
        private readonly CustomObservableCollection<CartModel> _cartItemsCopyForChooseByName = new CustomObservableCollection<CartModel>();
        /// <summary>
        /// Customer names start as an empty list instead of null, so code that enumerates it works
        /// before any name is loaded; the field is not readonly and can be replaced with a new
        /// list.
        /// </summary>
        private List<string> _customerNameList = new List<string>();
        /// <summary>
        /// Menu options for the TEF manager start empty; like the customer name list the reference
        /// can be swapped later.
        /// </summary>
        private List<string> _tefManagerMenuOptionList = new List<string>();

        /// <summary>
        /// Each parameter is copied into a field used by the other parts of this partial class. No
        /// argument is checked for null, so a missing service is stored as-is and only fails where
        /// it is first used. Some fields differ from their parameter names: encryptionValidation
        /// goes to _encryptionValidator, and paymentTefService, typed IPaymentBaseService, goes to
        /// _paymentTefService.
        /// </summary>
        public CartViewModel(IOperationStateService operationStateService,
            IProductService productService,
            ILogService logService,
            IPromotionService promotionService,
            IMvxNavigationService navigationService, ICpfValidator cpfValidator,
            ICnpjValidator cnPjValidator,
            IProductComboService productComboService,
            IOrderKdsLegacyService orderKdsLegacyService,
            IEncryptionValidator encryptionValidation,
            IPrinterModelService printerModelService, IRemotePrintingService remotePrintingService,
            IPosPrinterService posPrinterService,
            IConnectivityService connectivityService,
            IOperatorPermissionService operatorPermissionService,
            ILoginService loginService,
            IOrderCheckService orderCheckService,
            ITimerService timerService,
            IPosFiscalService posFiscalService, IStringHelper stringHelper, IIbptCalculationService calculationService,
            ISaleService saleService, IPasswordService passwordService,
            ISyncManagerService syncManagerService, ICashierBalanceService cashierBalanceService,
            IBalanceBaseService balanceService, IOrderKitchenService orderKitchenService,
            IOrderCenterHubService orderCenterHubService,
            ICustomerService customerService,
            ICustomerHubService customerHubService,
            IServiceChargeService serviceChargeService,
            INonStopPaymentService nonStopPaymentService,
            IOrderCheckMenuService orderCheckMenuService,
            IValueValidator valueValidator,
            IQuantityValidator quantityValidator,
            IPaymentTransactionApiHubService paymentTransactionApiHubService,
            IPaymentTransactionCloudApiService paymentTransactionCloudApiService,
            ITimeZoneConverter timeZoneConverter,
            INfCeContingencyService nfCeContingencyService,
            IOperationEventService operationEventService,
            IDoubleHelper doubleHelper, IBeepSoundService beepSoundService,
            IPaymentBaseService paymentTefService
        
        )
        {
            // Local wall-clock time at construction, taken once here and not refreshed by this
            // constructor.
            CurrentTime = DateTime.Now;
            StopProcessFromContingencyNfCeSales = false;
            FillSellAndImageProducts = false;
            // OrderCheckMapIsVisible is read before any other setup, so it has whatever value the
            // property holds at this moment: true gives 30, false gives 10. The result is computed
            // once, and a later change to OrderCheckMapIsVisible does not update it here.
            MaxTypeValueSize = OrderCheckMapIsVisible ? 30 : 10;

            // From here to the call to InitializeObjects, services are stored first so that
            // InitializeObjects can use them.
            _logService = logService;
            _operatorPermissionService = operatorPermissionService;
            _orderCheckService = orderCheckService;
            _posFiscalService = posFiscalService;
            _stringHelper = stringHelper;
            _calculationService = calculationService;
            _saleService = saleService;
            _passwordService = passwordService;
            _syncManagerService = syncManagerService;
            _cashierBalanceService = cashierBalanceService;
            _operationStateService = operationStateService;
            _printerModelService = printerModelService;
            _promotionService = promotionService;
            _navigationService = navigationService;
            _cpfValidator = cpfValidator;
            _cnPjValidator = cnPjValidator;
            _productComboService = productComboService;
            _productService = productService;
            _remotePrintingService = remotePrintingService;
            _posPrinterService = posPrinterService;
            _connectivityService = connectivityService;
            _orderKdsLegacyService = orderKdsLegacyService;
            _encryptionValidator = encryptionValidation;
            _balanceService = balanceService;
            _orderKitchenService = orderKitchenService;
            _orderCenterHubService = orderCenterHubService;
            _customerService = customerService;
            _customerHubService = customerHubService;
            _serviceChargeService = serviceChargeService;
            _nonStopPaymentService = nonStopPaymentService;
            _orderCheckMenuService = orderCheckMenuService;
            _valueValidator = valueValidator;
            _quantityValidator = quantityValidator;
            _paymentTransactionApiHubService = paymentTransactionApiHubService;
            _paymentTransactionCloudApiService = paymentTransactionCloudApiService;
            _timeZoneConverter = timeZoneConverter;
            _nfCeContingencyService = nfCeContingencyService;
            _operationEventService = operationEventService;
            _doubleHelper = doubleHelper;
            _beepSoundService = beepSoundService;
            // Created before InitializeObjects runs, so that call can already add to or bind this
            // collection.
            ProductNoteTypeObserver = new CustomObservableCollection<ProductNoteTypeObject>();
            // At this point _timerService, _loginService and _paymentTefService have not yet been
            // assigned by this constructor, and none of the collections created at the end of it
            // exist. Code reached from InitializeObjects that touches them sees whatever those
            // members held before the constructor body ran.
            InitializeObjects();

            

            // The timer service is stored only after InitializeObjects has returned.
            _timerService = timerService;
            // The same timer instance is given to Timer, TimerBeepOrderCenter and
            // TimerUnprintedSales. All three names refer to one object, so whatever is configured
            // through one of them is seen through the other two.
            Timer = _timerService;
            TimerBeepOrderCenter = timerService;
            TimerUnprintedSales = timerService;
            _loginService = loginService;

            #region [ HUBS ]

            // Each subscription stores a delegate that points at this instance inside the order
            // center hub service. Its events can then call into this view model for as long as the
            // hub keeps the delegates. They may fire before the commands and collections further
            // down have been created.
            _orderCenterHubService.CompleteSaleEvent += ExecuteOrderCenterServiceImportCommand;
            _orderCenterHubService.PrintOrderEvent += ExecuteOrderCenterServicePrintCommand;
            _orderCenterHubService.OrderActionEvent += ExecuteOrderCenterServiceActionsCommand;
            _orderCenterHubService.NewOrderEvent += ExecuteOrderCenterNewOrderCommand;
            // Customer lookups pushed by the customer hub are routed to
            // ExecuteGetCustomerActionCommand.
            _customerHubService.GetCustomerAction += ExecuteGetCustomerActionCommand;
            
            #endregion
            
            #region [ Events ]

            // Payment notifications from the payment transaction API hub go to
            // ExecutePaymentCommand, wired in the same way as the order center events above.
            _paymentTransactionApiHubService.PaymentEvent += ExecutePaymentCommand;

            #endregion

            // A single private-use code point; how it appears depends on the font the bound view
            // applies.
            ShowHideIcon = "\uF0D7";
            
            // These three flags start true to mark the first pass of initialization and of loading
            // the order check map; nothing in this constructor sets them back.
            FillOrderCheckMapInitialize = true;
            ViewModelInitialize = true;
            // The backspace, discount error, item discount and waiter tip flags all start false,
            // so none of those modes is active when the screen opens.
            IsBackspaceCommand = false;
            DiscountErrorIsVisible = false;
            ApplyDiscountItem = false;
            IsFirstLoading = true;
            ApplyTipToWaiter = false;
            TipToWaiterIsVisible = false;
            // The TEF payment service is assigned only here, after the state flags, and so it is
            // also unavailable while InitializeObjects runs.
            _paymentTefService = paymentTefService;

            // The view model starts in the loading state, and this constructor never clears it.
            SetIsLoadingBackGround(true);

            #region [ Command ]

            // Each command wraps one Execute method of the partial class. MvxAsyncCommand takes a
            // method that returns a Task, and MvxCommand takes a synchronous one. Under the
            // library's default, an async command does not start a second run while the first is
            // still pending.
            AddComboToCart = new MvxAsyncCommand(ExecuteAddComboToCart);
            AddCommaCommand = new MvxCommand(ExecuteAddCommaCommand);
            AddConsumerCommand = new MvxCommand(ExecuteAddCpfCommand);
            AddConsumerNameCommand = new MvxCommand(ExecuteAddConsumerNameCommand);
            AddItemToCart = new MvxAsyncCommand<ProductModel>(ExecuteAddItemToCart);
            AddItemToComboCart = new MvxAsyncCommand<ProductComboStepItem>(ExecuteAddItemToComboCart);
            AddItemToAlterComboCart = new MvxAsyncCommand<ProductComboStepItem>(ExecuteAddItemToAlterComboCart);
            ConfirmAlterStepCombo = new MvxAsyncCommand(ExecuteConfirmAlterStepCombo);
            // The generic argument is the type the bound command parameter must have, here an int
            // digit from the keypad.
            AddNumberCommand = new MvxCommand<int>(ExecuteAddNumberCommand);
            AddNumberConsumerCommand = new MvxCommand<int>(ExecuteAddConsumerNumberCommand);
            AddQuantityFromCartCommand = new MvxCommand(ExecuteAddQuantityFromCartCommand);
            AddQuantityFromComboCommand = new MvxCommand(ExecuteAddQuantityFromComboCommand);
            BackspaceCommand = new MvxCommand(ExecuteBackspaceCommand);
            BackspaceConsumerCommand = new MvxCommand(ExecuteBackspaceConsumerCommand);
            FilterProductNameCommand = new MvxAsyncCommand(ExecuteProductNameFilter);
            CancelCommand = new MvxCommand(ExecuteCancelCommand);
            CancelNotificationCommand = new MvxAsyncCommand(ExecuteCancelNotificationCommand);
            ChangeFiscalModeCommand = new MvxAsyncCommand<bool>(ExecuteChangeFiscalModeCommand);
            CleanCartCommand = new MvxAsyncCommand(ExecuteCleanCartCommand);
            ClearCommand = new MvxCommand(ExecuteClearCommand);
            ClearConsumerCommand = new MvxCommand(ExecuteClearConsumerCommand);
            CleanSearchFilter = new MvxCommand(ExecuteCleanSearchFilter);
            ConfirmOperationConsumerCommand = new MvxAsyncCommand(ExecuteConfirmCpf);
            ConfirmConsumerNameCommand = new MvxAsyncCommand(ExecuteConfirmConsumerNameCommand);
            GoToOrderCheckMapCommand = new MvxAsyncCommand(ExecuteGoToOrderCheckMapCommand);
            ConfirmNotificationCommand = new MvxAsyncCommand(ExecuteConfirmNotificationCommand);
            ConfirmOpenOrderCheckCommand = new MvxAsyncCommand(ExecuteConfirmOpenOrderCheckCommand);
            ConfirmAddOrRemoveItemCommand = new MvxAsyncCommand(ExecuteConfirmAddOrRemoveItemCommand);
            ControlVisibleCartItems = new MvxCommand(ExecuteControlVisibleCartItems);
            ControlVisibleOrderCheckCartItems = new MvxCommand(ExecuteControlVisibleOrderCheckCartItems);
            ConfirmObservationItemComboCommand = new MvxAsyncCommand(ExecuteConfirmAddObservationItemComboCommand);
            EnterQuantityItemCart = new MvxCommand(ExecuteEnterQuantityItemToCart);
            GoBackCommand = new MvxAsyncCommand(ExecuteGoBackCommand);
            GoBackMarketingClassificationCommand = new MvxCommand(ExecuteGoBackMarketingClassificationCommand);
            GoBackOperatorCommand = new MvxCommand(ExecuteGoBackOperatorCommand);
            GoNextStep = new MvxAsyncCommand(ExecuteGoNextStep);
            GoToCashierOpenOrCloseCommand = new MvxAsyncCommand(ExecuteGoToCashierOpenOrCloseCommand);
            GoToChooseSaleToCancelCommand = new MvxAsyncCommand(ExecuteChooseSaleToCancelCommand);
            GoToPaymentCommand = new MvxAsyncCommand(ExecuteGoToPaymentCommand);
            GoToMarketingClassificationCommand = new MvxCommand<MarketingClassificationModel>(ExecuteGoToMarketingClassificationCommand);
            GoToComboStepCommand = new MvxCommand<ProductComboStep>(ExecuteGoToComboStepCommand);
            GoToSupplierCommand = new MvxAsyncCommand(ExecuteGoToSupplierCommand);
            GoToWithdrawalCommand = new MvxAsyncCommand(ExecuteGoToWithdrawalCommand);
            LogOutCommand = new MvxAsyncCommand(ExecuteLogOutCommand);
            // Commands that have a CanExecute method report it to bound controls. A button stays
            // disabled while that method returns false, until the command raises CanExecuteChanged
            // and the binding checks again.
            OpenDrawerCommand = new MvxAsyncCommand(ExecuteOpenDrawerCommand, CanExecuteOpenDrawerCommand);
            OpenHelpBrowser = new MvxAsyncCommand(ExecuteOpenHelpBrowser);
            OperatorLoginCommand = new MvxAsyncCommand(ExecuteOperatorLoginCommand);
            RemoveFromCartCommand = new MvxAsyncCommand<CartModel>(ExecuteRemoveFromCartCommand);
            RemoveFromAlterStepComboCartCommand = new MvxCommand<ProductComboStepItem>(ExecuteRemoveFromAlterStepComboCartCommand);
            RemoveFromStepComboCartCommand = new MvxAsyncCommand<ProductComboStepItem>(ExecuteRemoveFromStepComboCartCommand);
            RemoveItemFromCartCommand = new MvxAsyncCommand(ExecuteRemoveItemFromCartCommand);
            RemoveQuantityFromCartCommand = new MvxCommand(ExecuteRemoveQuantityFromCartCommand);
            RemoveQuantityFromComboCommand = new MvxCommand(ExecuteRemoveQuantityFromComboCommand);
            SelectItemCommand = new MvxAsyncCommand<CartItemModel>(ExecuteSelectItemCommand);
            // Selecting a cart line is gated by CanExecuteSelectItemToCartCommand, so a bound item
            // cannot be selected while that method returns false.
            SelectItemToCart = new MvxAsyncCommand<CartModel>(ExecuteSelectItemToCart, CanExecuteSelectItemToCartCommand);
            SelectNote = new MvxAsyncCommand<ProductNote>(ExecuteSelectNote);
            SelectNoteType = new MvxCommand<ProductNoteType>(ExecuteSelectNoteType);
            // This command and the next one run the same ExecuteSelectItemToComboCart but are
            // gated by different CanExecute methods. The combo cart list and the combo step list
            // can therefore allow or block the same action under separate conditions.
            SelectItemToComboCart = new MvxAsyncCommand<ProductComboStepItem>(ExecuteSelectItemToComboCart, CanExecuteSelectItemToComboCartCommand);
            SelectItemToComboStepCart = new MvxAsyncCommand<ProductComboStepItem>(ExecuteSelectItemToComboCart, CanExecuteSelectItemToComboStepCartCommand);
            ReprocessNfFCeContingencySalesCommand = new MvxAsyncCommand(ExecuteReprocessNfCeContingencySalesCommand);
            ReprintSalesCommand = new MvxAsyncCommand(ExecuteReprintSalesCommand);
            // Unlike AddNumberCommand, which takes an int, this one takes a string parameter and
            // has its own CanExecuteAddNumber check.
            AddNumber = new MvxCommand<string>(ExecuteAddNumber, CanExecuteAddNumber);
            CheckPinCommand = new MvxAsyncCommand(ExecuteCheckPinCommand);
            GoBackRemotePrintersCommand = new MvxAsyncCommand(ExecuteGoBackRemotePrintersCommand);
            GoToEnterCodeCommand = new MvxCommand(ExecuteGoToEnterCodeCommand);

            #endregion

            #region [ Command | OrderCheckMap ]

            // Commands for the order check map; the five filter commands each run their own filter
            // method.
            FilterAllCommand = new MvxAsyncCommand(ExecuteFilterAllCommand);
            FilterConsumingCommand = new MvxAsyncCommand(ExecuteFilterConsumingCommand);
            FilterIdleCommand = new MvxAsyncCommand(ExecuteFilterIdleCommand);
            FilterInPaymentStatusCommand = new MvxAsyncCommand(ExecuteFilterInPaymentStatusCommand);
            FilterAvailableCommand = new MvxAsyncCommand(ExecuteFilterAvailableCommand);
            ConfirmOperationCommand = new MvxAsyncCommand(ExecuteConfirmOperationCommand);
            SelectOrderCheckCommand = new MvxAsyncCommand<OrderCheckMapModel>(ExecuteSelectOrderCheckCommand);
            // Commands typed with bool take a true or false flag from the bound command parameter
            // and pass it to their Execute method.
            CancelOrderCheckCommand = new MvxAsyncCommand<bool>(ExecuteCancelOrderCheckCommand);
            ConsultOrderCheckCommand = new MvxAsyncCommand<bool>(ExecuteConsultOrderCheckCommand);
            CloseOrderCheckCommand = new MvxAsyncCommand<bool>(ExecuteCloseOrderCheckCommand);
            PartialPaymentOrderCheckCommand = new MvxCommand<bool>(ExecutePartialPaymentOrderCheckCommand);
            PrintListCommand = new MvxCommand<bool>(ExecutePrintListCommand);
            BlockOrderCheckCommand = new MvxAsyncCommand<bool>(ExecuteBlockOrderCheckCommand);
            TransferOrderCheckCommand = new MvxAsyncCommand(ExecuteTransferOrderCheckCommand);  
            DigitCodeCommand = new MvxAsyncCommand(ExecuteDigitCodeCommand);
            CloseConsultCommand = new MvxCommand(ExecuteCloseConsultCommand);
            // Confirming a remote printer is gated by CanExecuteConfirmRemotePrinter, in the same
            // way as the other guarded commands.
            ConfirmRemotePrinter = new MvxAsyncCommand(ExecuteConfirmRemotePrinter, CanExecuteConfirmRemotePrinter);
            ConfirmOrderChecksCommand = new MvxAsyncCommand(ExecuteConfirmOrderChecksCommand);
            RemoveFromOrderCheckSelectedCommand = new MvxCommand<OrderCheckModel>(ExecuteRemoveFromOrderCheckSelectedCommand);
            ConfirmWarningCommand = new MvxAsyncCommand(ExecuteConfirmWarningCommand);
            RefreshMapCommand = new MvxAsyncCommand(ExecuteRefreshMapCommand);
            AddHeadToOrderCheckCommand = new MvxCommand(ExecuteAddHeadToOrderCheckCommand);
            CleanCurrentCartCommand = new MvxAsyncCommand<bool>(ExecuteCleanCurrentCartCommand);
            ConfirmOrderCheckCommand = new MvxAsyncCommand<bool>(ExecuteConfirmOrderCheckCommand);
            GoBackOrderCheckMapCommand = new MvxAsyncCommand(ExecuteGoBackOrderCheckMapCommand);
            TableChangeCommand = new MvxCommand(ExecuteTableChangeCommand);
            ConfirmAlterOrderCheckCommand = new MvxAsyncCommand(ExecuteConfirmAlterOrderCheckCommand);
            AddDiscountOrderCheckCommand = new MvxCommand(ExecuteAddDiscountOrderCheckCommand);
            // Adding and removing payments receive the group or payment model bound to the tapped
            // element.
            RemovePaymentCommand = new MvxAsyncCommand<PaymentModel>(ExecuteRemovePaymentCommand);
            AddPaymentCommand = new MvxAsyncCommand<PaymentFormGroupModel>(ExecuteAddPaymentCommand);

            #endregion

            #region [ Command | Tef ]

            // The TEF region also holds the observation, discount and message box commands, along
            // with the TEF menu, yes-or-no, cancel, retry and abort flows.
            AddObservationCommand = new MvxCommand(ExecuteAddObservationCommand);
            AddDiscountCommand = new MvxCommand(ExecuteAddDiscountCommand);
            AddDiscountItemCommand = new MvxCommand(ExecuteAddDiscountItemCommand);
            ConfirmObservationCommand = new MvxCommand(ExecuteConfirmObservationCommand);
            GoBackObservationCommand = new MvxCommand(ExecuteGoBackObservationCommand);
            GoBackDiscountCommand = new MvxCommand(ExecuteGoBackDiscountCommand);
            GoBackPaymentsCommand = new MvxCommand(ExecuteGoBackPaymentsCommand);
            // The promotion list starts empty, so code reading the current promotions before any
            // are applied finds no entries instead of null.
            CurrentPromotions = new List<CartItemPromotion>();
            StartOverCommand = new MvxAsyncCommand(ExecuteStartOverCommand);
            ConfirmCommand = new MvxCommand(ExecuteConfirmCommand);
            ConfirmMessageBoxCommand = new MvxAsyncCommand(ExecuteConfirmMessageBoxCommand);
            CancelMessageBoxCommand = new MvxAsyncCommand(ExecuteCancelMessageBoxCommand);
            ToggleButtonStateCommand = new MvxAsyncCommand(ExecuteToggleButtonStateCommand);
            ConfirmTefDataCommand = new MvxAsyncCommand(ExecuteConfirmTefDataCommand);
            GoBackTefCommand = new MvxAsyncCommand(ExecuteGoBackTefCommand);
            TefMenuCommand = new MvxAsyncCommand(ExecuteTefMenuCommand);
            // The TEF yes-or-no answer comes in as a string parameter from the bound button.
            TefYesOrNoCommand = new MvxCommand<string>(ExecuteTefYesOrNoCommand);
            CancellationCommand = new MvxAsyncCommand(ExecuteCancellationCommand);
            TryAgainCommand = new MvxAsyncCommand(ExecuteTryAgainCommand);
            AbortOperationCommand = new MvxAsyncCommand(ExecuteAbortOperationCommand);

            #endregion

            // The remaining commands cover payment forms, cashier balancing, sale confirmation,
            // service charge, order center, RFID and text entry.
            ConfirmObservation = new MvxAsyncCommand(ExecuteConfirmObservation);
            ConfirmTotalPaymentForm = new MvxAsyncCommand(ExecuteConfirmTotalPaymentForm);
            TreatmentValueCommand = new MvxCommand<string>(ExecuteTreatmentValueCommand);
            TreatmentValuesCommand = new MvxCommand(ExecuteTreatmentValuesCommand);
            AddBalancingPayment = new MvxCommand(ExecuteAddBalancingPayment);
            SelectPayment = new MvxCommand<CashierBalancePaymentFormModel>(ExecuteSelectPayment);
            ConfirmSale = new MvxAsyncCommand<bool>(ExecuteConfirmSale);
            ConfirmServiceCharge = new MvxAsyncCommand(ExecuteConfirmServiceCharge);
            GoToOrderCenterViewCommand = new MvxAsyncCommand(ExecuteGoToOrderCenterViewCommand);
            ConfirmRfIdCommand = new MvxAsyncCommand(ExecuteConfirmRfIdCommand);
            AddCharCommand = new MvxCommand<string>(ExecuteAddCharCommand);
            // From here to SelectOrderCheckItem the commands drive moving items and order checks
            // between a source and a destination. They include per-item and per-order-check
            // updates and move-all shortcuts in both directions.
            ConfirmTransferItemsCommand = new MvxAsyncCommand<bool>(ExecuteConfirmTransferOrderItemsCommand);
            ConfirmOrderCheckSourceCommand = new MvxAsyncCommand(ExecuteConfirmOrderCheckSourceCommand);
            ConfirmOrderCheckDestinationCommand = new MvxAsyncCommand(ExecuteConfirmOrderCheckDestinationCommand);
            AlterOrderCheckSourceCommand = new MvxAsyncCommand(ExecuteAlterOrderCheckSourceCommand);
            AlterOrderCheckItemsDestinationCommand = new MvxAsyncCommand(ExecuteAlterOrderCheckDestinationItemsCommand);
            AlterOrderCheckDestinationCommand = new MvxAsyncCommand(ExecuteAlterOrderCheckDestinationCommand);
            ConfirmTransferDestinationCommand = new MvxAsyncCommand(ExecuteConfirmTransferDestinationCommand);
            ConfirmTransferCommand = new MvxAsyncCommand(ExecuteConfirmTransferCommand);
            MoveAllOrderCheckSourceItems = new MvxAsyncCommand(ExecuteMoveAllOrderCheckSourceItems);
            MoveAllOrderCheckDestinationItems = new MvxAsyncCommand(ExecuteMoveAllOrderCheckDestinationItems);
            MoveAllOrderCheckSource = new MvxAsyncCommand(ExecuteMoveAllOrderCheckSource);
            MoveAllOrderCheckDestination = new MvxAsyncCommand(ExecuteMoveAllOrderCheckDestination);
            UpdateOrderCheckItemsTransfer = new MvxAsyncCommand<OrderCheckItemModel>(ExecuteUpdateOrderCheckItemsTransfer);
            UpdateOrderCheckTransfer = new MvxAsyncCommand<OrderCheckMapModel>(ExecuteUpdateOrderCheckTransfer);
            SelectOrderCheck = new MvxAsyncCommand<OrderCheckMapModel>(ExecuteSelectOrderCheck);
            SelectOrderCheckItem = new MvxAsyncCommand<OrderCheckItemModel>(ExecuteSelectOrderCheckItem);
            CancelWarningPrePaymentCommand = new MvxAsyncCommand(ExecuteCancelWarningPrePaymentCommand);
            // The typed payment value arrives as a string from the bound input and is left to
            // ExecuteChangePaymentTypedValueCommand to read.
            ChangePaymentTypedValueCommand = new MvxCommand<string>(ExecuteChangePaymentTypedValueCommand);
            ShowHideItemsAlreadyAddedToCartCommand = new MvxAsyncCommand(ExecuteShowHideItemsAlreadyAddedToCartCommand);
            ConfirmReprintSale = new MvxAsyncCommand(ExecuteConfirmReprintSale);
            ChangePdvModeCommand = new MvxCommand(ExecuteChangePdvModeCommand);
            AddAlphaNumericCommand = new MvxCommand<string>(ExecuteAddAlphaNumericCommand);
            ConfirmCustomerCommand = new MvxCommand(ExecuteConfirmCustomerCommand);
            CleanCustomerCommand = new MvxCommand(ExecuteCleanCustomerFilter);
            CleanOperationReasonTextCommand = new MvxCommand(ExecuteCleanOperationReasonTextCommand);
            ConfirmOperationReasonCommand = new MvxAsyncCommand(ExecuteConfirmOperationReasonCommand);

            // The bound collections are created only here, at the end. Hub events raised earlier,
            // and anything InitializeObjects did, ran before these instances were assigned by this
            // constructor.
            NavigationStack = new CustomObservableCollection<MarketingClassificationModel>();
            CartItems = new CustomObservableCollection<CartModel>();
            CartComboItems = new CustomObservableCollection<ProductComboStepItem>();
            CurrentItems = new CustomObservableCollection<CartItemModel>();
            // Unsold and unprinted sales use a plain List, which raises no change notifications,
            // so a view bound to it is not told when entries are added or removed.
            UnprintedSales = new List<SaleModel>();
            // Combo
            ProductsComboStepItemList = new CustomObservableCollection<ProductComboStepItem>();
            // Combo steps and their selectable items start empty and are filled when a combo is
            // opened.
            ComboSteps = new CustomObservableCollection<ProductComboStep>();
            // Order Check Map
            OrderStatusSelected = new OrderCheckModel();
            // The selected order checks, the current order checks and their linked map entries
            // start empty. The three CartModel collections do too: the map cart, the current order
            // check cart and a copy of the cart.
            OrderChecksSelected = new CustomObservableCollection<OrderCheckModel>();
            CurrentOrderChecks = new CustomObservableCollection<OrderCheckModel>();
            CurrentOrderChecksLinked = new CustomObservableCollection<OrderCheckMapModel>();
            CartItemsOrderCheckMap = new CustomObservableCollection<CartModel>();
            CartItemsCurrentOrderCheck = new CustomObservableCollection<CartModel>();
            CartItemsCopy = new CustomObservableCollection<CartModel>();
            // END Order Check Map
            Payments = new CustomObservableCollection<PaymentModel>();
            // Payment forms, terms, groups, cashier balancing entries, service charges and the
            // change-money buttons all start empty.
            PaymentForms = new CustomObservableCollection<PaymentFormModel>();
            PaymentTerms = new CustomObservableCollection<PaymentTermModel>();
            PaymentGroups = new CustomObservableCollection<PaymentFormGroupModel>();
            CashierBalancingPayments = new CustomObservableCollection<CashierBalancePaymentFormModel>();
            CashierBalancingCustomerCreditPayments = new CustomObservableCollection<CashierBalancePaymentFormModel>();
            ServiceCharges = new CustomObservableCollection<ServiceChargeModel>();
            MoneyChangeButtonList = new CustomObservableCollection<string>();
            // This command is created after the collections, unlike the other commands, so it does
            // not exist while the hub handlers above are first attached.
            ChangeCustomerNameCommand = new MvxCommand(ExecuteChangeCustomerNameCommand);
            // The customer list starts empty as a plain List, so, like UnprintedSales, changes to
            // its contents are not reported to bound views.
            Customers = new List<CustomerModel>();
        }
    }
}
