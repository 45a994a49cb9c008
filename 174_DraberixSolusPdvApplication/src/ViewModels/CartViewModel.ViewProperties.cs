/*
 * Holds the bindable view state of the cart screen as string and bool properties. Each setter
 * stores its backing field with SetProperty and then raises a change notification for the bound
 * view. A few setters do more. The search setters reset classification browsing to its root and
 * start a product filter, or run GoBackMarketingClassificationCommand when the text is cleared.
 * The typed-value setters re-check a group of CanExecute methods. The menu and mode setters derive
 * other menu flags and colors from OperationState, which must be populated before they are
 * assigned.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross;
using MvvmCross.Base;
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>,
        IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>
        , INotificationScreen<string>
    {
        /// <summary>
        /// Non-empty text starts a name search across all classifications: the root label is
        /// restored, the navigation stack is emptied, the all-classifications flags are set and
        /// ExecuteFilterProducts runs. Empty or null text goes back through
        /// GoBackMarketingClassificationCommand, but only if a search was showing. For example,
        /// "abc" then "" runs the go-back command once, and a second "" does nothing because
        /// ShowCleanSearch is already false.
        /// </summary>
        public string NameFilteredProduct
        {
            get => _nameFilteredProduct;
            set
            {
                // The filter below runs on every non-empty assignment, even when SetProperty finds
                // the value unchanged, so assigning the same text again repeats the search.
                SetProperty(ref _nameFilteredProduct, value);
                RaisePropertyChanged(() => NameFilteredProduct);

                if (!string.IsNullOrEmpty(value))
                {
                    RootClassificationText = "Categorias";
                    // The null-conditional call lets a search start before any classification
                    // navigation has created the stack.
                    NavigationStack?.Clear();
                    FilterAllClassificationsIcon = false;
                    FilterAllClassifications = true;
                    ExecuteFilterProducts();
                }
                else if (ShowCleanSearch)
                    GoBackMarketingClassificationCommand.Execute();

                // ShowCleanSearch is updated last on purpose, so the else branch above tests the
                // state from before this assignment rather than the new text.
                ShowCleanSearch = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// Follows the same reset and go-back rules as NameFilteredProduct but starts no filter
        /// itself; non-empty text only makes ConfirmProductNameToFilterIsVisible true, and empty
        /// text hides it again.
        /// </summary>
        public string ProductNameToFilter
        {
            get => _productNameToFilter;
            set
            {
                SetProperty(ref _productNameToFilter, value);
                RaisePropertyChanged(() => ProductNameToFilter);

                // Set before the branch, so the confirm control's visibility follows the text
                // whether or not a go-back happens.
                ConfirmProductNameToFilterIsVisible = !string.IsNullOrEmpty(value);
                
                if (!string.IsNullOrEmpty(value))
                {
                    RootClassificationText = "Categorias";
                    NavigationStack?.Clear();
                    FilterAllClassificationsIcon = false;
                    FilterAllClassifications = true;
                }
                else if (ShowCleanSearch)
                    GoBackMarketingClassificationCommand.Execute();

                ShowCleanSearch = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// Barcode counterpart of NameFilteredProduct: non-empty text resets classification
        /// browsing to the root and runs ExecuteFilterBarcodeProduct, while clearing it after a
        /// search goes back through the command.
        /// </summary>
        public string BarcodeFilterProduct
        {
            get => _barcodeFilterProduct;
            set
            {
                SetProperty(ref _barcodeFilterProduct, value);
                RaisePropertyChanged(() => BarcodeFilterProduct);

                if (!string.IsNullOrEmpty(value))
                {
                    RootClassificationText = "Categorias";
                    NavigationStack?.Clear();
                    FilterAllClassificationsIcon = false;
                    FilterAllClassifications = true;
                    ExecuteFilterBarcodeProduct();
                }
                else if (ShowCleanSearch)
                    GoBackMarketingClassificationCommand.Execute();

                ShowCleanSearch = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// Performs no reset or filtering. Any assignment made while ShowCleanSearch is true runs
        /// the go-back command, including a non-empty one, so "1" followed by "12" triggers a
        /// go-back on the second assignment as well.
        /// </summary>
        public string BarcodeFilterText
        {
            get => _barcodeFilterText;
            set
            {
                SetProperty(ref _barcodeFilterText, value);
                RaisePropertyChanged(() => BarcodeFilterText);

                if (ShowCleanSearch)
                    GoBackMarketingClassificationCommand.Execute();

                ShowCleanSearch = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// The properties from here on use the plain pattern: SetProperty stores the value and
        /// notifies only when it changed, then RaisePropertyChanged notifies again unconditionally,
        /// so bindings refresh even on an unchanged assignment.
        /// </summary>
        public string NotificationErrorMessage
        {
            get => _notificationErrorMessage;
            set
            {
                SetProperty(ref _notificationErrorMessage, value);
                RaisePropertyChanged(() => NotificationErrorMessage);
            }
        }

        public string OpenOrCloseCash
        {
            get => _openOrCloseCash;
            set
            {
                SetProperty(ref _openOrCloseCash, value);
                RaisePropertyChanged(() => OpenOrCloseCash);
            }
        }

        public string OperatorFirstName
        {
            get => _operatorFirstName;
            set
            {
                SetProperty(ref _operatorFirstName, value);
                RaisePropertyChanged(() => OperatorFirstName);
            }
        }

        public string OrderCenterColor
        {
            get => _orderCenterColor;
            set
            {
                SetProperty(ref _orderCenterColor, value);
                RaisePropertyChanged(() => OrderCenterColor);
            }
        }

        public string OrderCheckColor
        {
            get => _orderCheckColor;
            set
            {
                SetProperty(ref _orderCheckColor, value);
                RaisePropertyChanged(() => OrderCheckColor);
            }
        }

        /// <summary>
        /// Overwritten by the MenuToFiscalModeIsEnable setter whenever that flag is assigned, so a
        /// value set here lasts only until the next such assignment.
        /// </summary>
        public string OrderColor
        {
            get => _orderColor;
            set
            {
                SetProperty(ref _orderColor, value);
                RaisePropertyChanged(() => OrderColor);
            }
        }

        public string MenuBottomColor
        {
            get => _menuBottomColor;
            set
            {
                SetProperty(ref _menuBottomColor, value);
                RaisePropertyChanged(() => MenuBottomColor);
            }
        }

        public string OrderModeColor
        {
            get => _orderModeColor;
            set
            {
                SetProperty(ref _orderModeColor, value);
                RaisePropertyChanged(() => OrderModeColor);
            }
        }

        public string OrderChecksTitle
        {
            get => _orderChecksTitle;
            set
            {
                SetProperty(ref _orderChecksTitle, value);
                RaisePropertyChanged(() => OrderChecksTitle);
            }
        }

        public string PosNumber
        {
            get => _posNumber;
            set
            {
                SetProperty(ref _posNumber, value);
                RaisePropertyChanged(() => PosNumber);
            }
        }

        public string QuestionMessage
        {
            get => _questionMessage;
            set
            {
                SetProperty(ref _questionMessage, value);
                RaisePropertyChanged(() => QuestionMessage);
            }
        }

        /// <summary>
        /// The three search setters above assign "Categorias" here when a search starts.
        /// </summary>
        public string RootClassificationText
        {
            get => _rootClassificationText;
            set
            {
                SetProperty(ref _rootClassificationText, value);
                RaisePropertyChanged(() => RootClassificationText);
            }
        }

        public string TextSelectColor
        {
            get => _textSelectColor;
            set
            {
                SetProperty(ref _textSelectColor, value);
                RaisePropertyChanged(() => TextSelectColor);
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                SetProperty(ref _title, value);
                RaisePropertyChanged(() => Title);
            }
        }

        public string TypedMessage
        {
            get => _typedMessage;
            set
            {
                SetProperty(ref _typedMessage, value);
                RaisePropertyChanged(() => TypedMessage);
            }
        }

        public string ConsumerNameTypedValue
        {
            get => _consumerNameTypedValue;
            set
            {
                SetProperty(ref _consumerNameTypedValue, value);
                RaisePropertyChanged(() => ConsumerNameTypedValue);
            }
        }

        /// <summary>
        /// Guard flag read by the TypedValue setter; that setter sets it to true while it refreshes
        /// command states and back to false afterwards, and other code may also set it because it
        /// is public.
        /// </summary>
        public bool IsBackspaceCommand { get; set; }
        /// <summary>
        /// A changed value is accepted unless the current text is non-null, the new text is
        /// shorter, and IsBackspaceCommand is true; that combination returns without storing
        /// anything. For example, with "123" stored and the flag true, assigning "12" is ignored,
        /// while with the flag false it is stored. A longer or equal-length value is always
        /// accepted.
        /// </summary>
        public string TypedValue
        {
            get => _typedValue;
            set
            {


                if (value != TypedValue)
                {
                    if ((TypedValue != null && TypedValue.Length > value.Length && IsBackspaceCommand))
                        return;

                    // Raising the flag before the CanExecute calls means that any shortening
                    // assignment made to TypedValue while they run is rejected by the check above.
                    IsBackspaceCommand = true;
                    SetProperty(ref _typedValue, value);
                    RaisePropertyChanged(() => TypedValue);
                    // Refreshes the CanExecute state of the keypad, quantity, order-check and
                    // confirm commands after every accepted change to the typed text.
                    CanExecuteBackspaceCommand();
                    CanExecuteAddNumberCommand();
                    CanExecuteRemoveQuantityFromCartCommand();
                    CanExecuteAddCommaCommand();
                    CanExecuteConfirmOrderCheckSourceCommand();
                    CanExecuteConfirmOrderCheckDestinationCommand();
                    CanExecuteConfirmOperationCommand();
                    // Lowered again so that the next assignment from outside is judged by the
                    // guard normally.
                    IsBackspaceCommand = false;
                }
            }
        }

        /// <summary>
        /// Refreshes the same command group as TypedValue except the confirm-operation check, and
        /// has no backspace guard, so shorter values are always stored. An unchanged value skips
        /// both the store and the refresh.
        /// </summary>
        public string PaymentTypedValue
        {
            get => _paymentTypedValue;
            set
            {
                if (value != PaymentTypedValue)
                {
                    SetProperty(ref _paymentTypedValue, value);
                    RaisePropertyChanged(() => PaymentTypedValue);
                    CanExecuteBackspaceCommand();
                    CanExecuteAddNumberCommand();
                    CanExecuteRemoveQuantityFromCartCommand();
                    CanExecuteAddCommaCommand();
                    CanExecuteConfirmOrderCheckSourceCommand();
                    CanExecuteConfirmOrderCheckDestinationCommand();
                }
            }
        }

        /// <summary>
        /// Mirrors every assignment into TypedValue, which applies its own guard and command
        /// refresh; a shorter value is therefore dropped there while IsBackspaceCommand is true,
        /// even though TypedIntValue itself keeps it. The confirm-operation check then runs once
        /// more.
        /// </summary>
        public string TypedIntValue
        {
            get => _typedIntValue;
            set
            {
                SetProperty(ref _typedIntValue, value);
                RaisePropertyChanged(() => TypedIntValue);
                TypedValue = TypedIntValue;
                CanExecuteConfirmOperationCommand();
            }
        }

        /// <summary>
        /// The login command check is queued on the main thread through the dispatcher resolved
        /// from the MvvmCross IoC container, and the returned task is not awaited, so the check may
        /// finish after this setter returns.
        /// </summary>
        public string UserName
        {
            get => _userName;
            set
            {
                SetProperty(ref _userName, value);
                RaisePropertyChanged(() => UserName);
                Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => CanExecuteOperatorLoginCommand());
            }
        }

        /// <summary>
        /// Uses the same main-thread login check as UserName, so changing either field re-evaluates
        /// the login command.
        /// </summary>
        public string Password
        {
            get => _password;
            set
            {
                SetProperty(ref _password, value);
                RaisePropertyChanged(() => Password);
                Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => CanExecuteOperatorLoginCommand());
            }
        }

        /// <summary>
        /// The assigned value is discarded and the text is rebuilt from OperationState.IsOrderMode
        /// and TotalCartValue, so any assignment, including null, just refreshes the label. With
        /// order mode off and a total of 1234.5, the "N" format gives "Pagar   1,234.50" under
        /// en-US or "Pagar   1.234,50" under pt-BR, because the current culture decides the
        /// separators.
        /// </summary>
        public string PaymentConfirmText
        {
            get => _paymentConfirmText;
            set
            {
                value = (OperationState.IsOrderMode ? "Fechar   " : "Pagar   ") + string.Format("{0:N}", TotalCartValue);
                SetProperty(ref _paymentConfirmText, value);
                RaisePropertyChanged(() => PaymentConfirmText);
            }
        }

        /// <summary>
        /// Like PaymentConfirmText, this ignores the assigned value, but it holds only the word
        /// chosen by order mode and no total.
        /// </summary>
        public string PaymentConfirmTextWpf
        {
            get => _paymentConfirmTextWpf;
            set
            {
                value = OperationState.IsOrderMode ? "Fechar" : "Pagar";
                SetProperty(ref _paymentConfirmTextWpf, value);
                RaisePropertyChanged(() => PaymentConfirmTextWpf);
            }
        }

        public bool AddCommaEnabled
        {
            get => _addCommaEnabled;
            set
            {
                SetProperty(ref _addCommaEnabled, value);
                RaisePropertyChanged(() => AddCommaEnabled);
            }
        }

        public bool AddComboToCartEnabled
        {
            get => _addComboToCartEnabled;
            set
            {
                SetProperty(ref _addComboToCartEnabled, value);
                RaisePropertyChanged(() => AddComboToCartEnabled);
            }
        }

        public bool AddNumberConsumerEnabled
        {
            get => _addNumberConsumerEnabled;
            set
            {
                SetProperty(ref _addNumberConsumerEnabled, value);
                RaisePropertyChanged(() => AddNumberConsumerEnabled);
            }
        }

        public bool AddNumberEnabled
        {
            get => _addNumberEnabled;
            set
            {
                SetProperty(ref _addNumberEnabled, value);
                RaisePropertyChanged(() => AddNumberEnabled);
            }
        }

        public bool AddObservationItemComboCart
        {
            get => _addObservationItemComboCart;
            set
            {
                SetProperty(ref _addObservationItemComboCart, value);
                RaisePropertyChanged(() => AddObservationItemComboCart);
            }
        }

        public bool AddOrRemoveItemOk
        {
            get => _addOrRemoveItemOk;
            set
            {
                SetProperty(ref _addOrRemoveItemOk, value);
                RaisePropertyChanged(() => AddOrRemoveItemOk);
            }
        }

        public bool AddRemoveItemCart
        {
            get => _addRemoveItemCart;
            set
            {
                SetProperty(ref _addRemoveItemCart, value);
                RaisePropertyChanged(() => AddRemoveItemCart);
            }
        }

        public bool AddSellPriceItemCart
        {
            get => _addSellPriceItemCart;
            set
            {
                SetProperty(ref _addSellPriceItemCart, value);
                RaisePropertyChanged(() => AddSellPriceItemCart);
            }
        }

        public bool ApplicationError
        {
            get => _applicationError;
            set
            {
                SetProperty(ref _applicationError, value);
                RaisePropertyChanged(() => ApplicationError);
            }
        }

        public bool BackspaceConsumerEnabled
        {
            get => _backspaceConsumerEnabled;
            set
            {
                SetProperty(ref _backspaceConsumerEnabled, value);
                RaisePropertyChanged(() => BackspaceConsumerEnabled);
            }
        }

        public bool BackspaceEnabled
        {
            get => _backspaceEnabled;
            set
            {
                SetProperty(ref _backspaceEnabled, value);
                RaisePropertyChanged(() => BackspaceEnabled);
            }
        }

        public bool CancelSaleIsVisible
        {
            get => _cancelSaleIsVisible;
            set
            {
                SetProperty(ref _cancelSaleIsVisible, value);
                RaisePropertyChanged(() => CancelSaleIsVisible);
            }
        }

        public bool CartViewIsVisible
        {
            get => _cartViewIsVisible;
            set
            {
                SetProperty(ref _cartViewIsVisible, value);
                RaisePropertyChanged(() => CartViewIsVisible);
            }
        }

        public bool CashierOpeningIsVisible
        {
            get => _cashierOpeningIsVisible;
            set
            {
                SetProperty(ref _cashierOpeningIsVisible, value);
                RaisePropertyChanged(() => CashierOpeningIsVisible);
            }
        }

        public bool CashierClosureIsVisible
        {
            get => _cashierClosureIsVisible;
            set
            {
                SetProperty(ref _cashierClosureIsVisible, value);
                RaisePropertyChanged(() => CashierClosureIsVisible);
            }
        }

        public bool ComboGrid
        {
            get => _comboGrid;
            set
            {
                SetProperty(ref _comboGrid, value);
                RaisePropertyChanged(() => ComboGrid);
            }
        }

        public bool ComboStepEditIsVisible
        {
            get => _comboStepEditIsVisible;
            set
            {
                SetProperty(ref _comboStepEditIsVisible, value);
                RaisePropertyChanged(() => ComboStepEditIsVisible);
            }
        }

        public bool ComboIsSelected
        {
            get => _comboIsSelected;
            set
            {
                SetProperty(ref _comboIsSelected, value);
                RaisePropertyChanged(() => ComboIsSelected);
            }
        }

        public bool ComboOk
        {
            get => _comboOk;
            set
            {
                SetProperty(ref _comboOk, value);
                RaisePropertyChanged(() => ComboOk);
            }
        }

        public bool ConfirmOperationConsumerEnabled
        {
            get => _confirmOperationConsumerEnabled;
            set
            {
                SetProperty(ref _confirmOperationConsumerEnabled, value);
                RaisePropertyChanged(() => ConfirmOperationConsumerEnabled);
            }
        }

        public bool ConfirmOperationEnabled
        {
            get => _confirmOperationEnabled;
            set
            {
                SetProperty(ref _confirmOperationEnabled, value);
                RaisePropertyChanged(() => ConfirmOperationEnabled);
            }
        }

        public bool ConfirmOperationPaymentinProcess
        {
            get => _confirmOperationPaymentinProcess;
            set
            {
                SetProperty(ref _confirmOperationPaymentinProcess, value);
                RaisePropertyChanged(() => ConfirmOperationPaymentinProcess);
            }
        }

        public bool ConfirmOrderChecksCommandIsEnable
        {
            get => _confirmOrderChecksCommandIsEnable;
            set
            {
                SetProperty(ref _confirmOrderChecksCommandIsEnable, value);
                RaisePropertyChanged(() => ConfirmOrderChecksCommandIsEnable);
            }
        }

        public bool DestinationAdded
        {
            get => _destinationAdded;
            set
            {
                SetProperty(ref _destinationAdded, value);
                RaisePropertyChanged(() => DestinationAdded);
            }
        }

        public bool DigitQuantityItemCart
        {
            get => _digitQuantityItemCart;
            set
            {
                SetProperty(ref _digitQuantityItemCart, value);
                RaisePropertyChanged(() => DigitQuantityItemCart);
            }
        }

        /// <summary>
        /// The search setters set this to true and FilterAllClassificationsIcon to false whenever a
        /// non-empty search starts.
        /// </summary>
        public bool FilterAllClassifications
        {
            get => _filterAllClassifications;
            set
            {
                SetProperty(ref _filterAllClassifications, value);
                RaisePropertyChanged(() => FilterAllClassifications);
            }
        }

        public bool FilterAllClassificationsIcon
        {
            get => _filterAllClassificationsIcon;
            set
            {
                SetProperty(ref _filterAllClassificationsIcon, value);
                RaisePropertyChanged(() => FilterAllClassificationsIcon);
            }
        }
        public bool FilterAvailable
        {
            get => _filterAvailable;
            set
            {
                SetProperty(ref _filterAvailable, value);
                RaisePropertyChanged(() => FilterAvailable);
            }
        }

        public bool NameFilteredProductIsVisible
        {
            get => _nameFilteredProductIsVisible;
            set
            {
                SetProperty(ref _nameFilteredProductIsVisible, value);
                RaisePropertyChanged(() => NameFilteredProductIsVisible);
            }
        }

        public bool ProductNameToFilterIsVisible
        {
            get => _productNameToFilterIsVisible;
            set
            {
                SetProperty(ref _productNameToFilterIsVisible, value);
                RaisePropertyChanged(() => ProductNameToFilterIsVisible);
            }
        }

        /// <summary>
        /// Driven by ProductNameToFilter: true while that text is non-empty.
        /// </summary>
        public bool ConfirmProductNameToFilterIsVisible
        {
            get => _confirmProductNameToFilterIsVisible;
            set
            {
                SetProperty(ref _confirmProductNameToFilterIsVisible, value);
                RaisePropertyChanged(() => ConfirmProductNameToFilterIsVisible);
            }
        }

        public bool FinishedCombo
        {
            get => _finishedCombo;
            set
            {
                SetProperty(ref _finishedCombo, value);
                RaisePropertyChanged(() => FinishedCombo);
            }
        }

        public bool IsPopupOpen
        {
            get => _isPopupOpen;
            set
            {
                SetProperty(ref _isPopupOpen, value);
                RaisePropertyChanged(() => IsPopupOpen);
            }
        }

        public bool IsOrderCheckPopupOpen
        {
            get => _isOrderCheckPopupOpen;
            set
            {
                SetProperty(ref _isOrderCheckPopupOpen, value);
                RaisePropertyChanged(() => IsOrderCheckPopupOpen);
            }
        }

        public bool GoBackMarketingClassificationEnabled
        {
            get => _goBackMarketingClassificationEnabled;
            set
            {
                SetProperty(ref _goBackMarketingClassificationEnabled, value);
                RaisePropertyChanged(() => GoBackMarketingClassificationEnabled);
            }
        }

        public bool GoToPaymentEnabled
        {
            get => _goToPaymentEnabled;
            set
            {
                SetProperty(ref _goToPaymentEnabled, value);
                RaisePropertyChanged(() => GoToPaymentEnabled);
            }
        }

        public bool ItemIsNotComboOrComposition
        {
            get => _itemIsNotComboOrComposition;
            set
            {
                SetProperty(ref _itemIsNotComboOrComposition, value);
                RaisePropertyChanged(() => ItemIsNotComboOrComposition);
            }
        }

        public bool InvalidDocument
        {
            get => _invalidDocument;
            set
            {
                SetProperty(ref _invalidDocument, value);
                RaisePropertyChanged(() => InvalidDocument);
            }
        }

        /// <summary>
        /// MenuToOrderModeIsEnable is recomputed from the new value. It is true only when the POS
        /// is not limited to order checks, order mode is not being selected, and the POS allows
        /// order mode; a waiter POS forces it to true in that property's setter.
        /// OperationState.IsOrderMode is then updated, which PaymentConfirmText and
        /// PaymentConfirmTextWpf read the next time they are assigned.
        /// </summary>
        public bool IsOrderModeSelected
        {
            get => _isOrderModeSelected;
            set
            {
                SetProperty(ref _isOrderModeSelected, value);
                MenuToOrderModeIsEnable = !OperationState.PosOnlyOrderCheck && !value && OperationState.Pos.IsOrderModeEnabled;
                OperationState.IsOrderMode = value;
                RaisePropertyChanged(() => IsOrderModeSelected);
            }
        }

        /// <summary>
        /// In C# the | operator binds tighter than &amp;&amp;, so the fiscal flag is computed as
        /// not order-check-only &amp;&amp; (OrderCheckMapIsVisible | value). For example, with an
        /// ordinary POS, the map hidden and value true, fiscal mode is enabled. The order-mode flag
        /// adds the POS's order-mode permission as a third condition.
        /// </summary>
        public bool IsNotReadOnly
        {
            get => _isNotReadOnly;
            set
            {
                SetProperty(ref _isNotReadOnly, value);
                MenuToFiscalModeIsEnable = !OperationState.PosOnlyOrderCheck && OrderCheckMapIsVisible | value;
                MenuToOrderModeIsEnable = !OperationState.PosOnlyOrderCheck && OrderCheckMapIsVisible | value && OperationState.Pos.IsOrderModeEnabled;
                // The order-center menu flag does not use the new value; it needs the company's
                // order-center config to exist and be enabled, the POS to allow order center, and
                // a POS that is not limited to order checks. A null config counts as disabled.
                MenuToOrderCenterIsEnable = (OperationState.Company.OrderCenterConfig?.IsEnabled ?? false) && OperationState.Pos.IsOrderCenterEnabled && !OperationState.PosOnlyOrderCheck;
                RaisePropertyChanged(() => IsNotReadOnly);
            }
        }

        /// <summary>
        /// The color is picked from the incoming value before it is stored, using one of two fixed
        /// color strings.
        /// </summary>
        public bool IsNotReprocessingSales
        {
            get => _isNotReprocessingSales;
            set
            {
                ReprocessingSalesColor = value ? "#4267B2" : "#FFCDCDCD";
                SetProperty(ref _isNotReprocessingSales, value);
                RaisePropertyChanged(() => IsNotReprocessingSales);
            }
        }

        public bool LogOutRequested
        {
            get => _logOutRequested;
            set
            {
                SetProperty(ref _logOutRequested, value);
                RaisePropertyChanged(() => LogOutRequested);
            }
        }

        public bool MenuIsOpen
        {
            get => _menuIsOpen;
            set
            {
                SetProperty(ref _menuIsOpen, value);
                RaisePropertyChanged(() => MenuIsOpen);
            }
        }

        /// <summary>
        /// On a waiter POS the value is forced to false whatever the caller passed, so reading the
        /// property back can differ from what was assigned. The two colors are then derived from
        /// that effective value, which means a waiter POS always gets the disabled pair.
        /// </summary>
        public bool MenuToFiscalModeIsEnable
        {
            get => _menuToFiscalModeIsEnable;
            set
            {
                value = OperationState.Pos.IsPosWaiter ? false : value;

                SetProperty(ref _menuToFiscalModeIsEnable, value);
                RaisePropertyChanged(() => MenuToFiscalModeIsEnable);

                // These color writes come after the notification, so bindings on
                // MenuOrderCheckMapColor and OrderColor update after the flag itself.
                MenuOrderCheckMapColor = value ? "#FF373737" : "#E2E2E2";
                OrderColor = value ? "#FF777777" : "#FFCDCDCD";
            }
        }

        public string MenuOrderCheckMapColor
        {
            get => _menuOrderCheckMapColor;
            set
            {
                SetProperty(ref _menuOrderCheckMapColor, value);
                RaisePropertyChanged(() => MenuOrderCheckMapColor);
            }
        }

        public string ReprocessingSalesColor
        {
            get => _reprocessingSalesColor;
            set
            {
                SetProperty(ref _reprocessingSalesColor, value);
                RaisePropertyChanged(() => ReprocessingSalesColor);
            }
        }

        /// <summary>
        /// The opposite of the fiscal-mode rule: a waiter POS forces this flag to true, even when
        /// IsOrderModeSelected or IsNotReadOnly computed false. OperationState.Pos must be set
        /// before any assignment.
        /// </summary>
        public bool MenuToOrderModeIsEnable
        {
            get => _menuToOrderModeIsEnable;
            set
            {
                value = OperationState.Pos.IsPosWaiter ? true : value;

                SetProperty(ref _menuToOrderModeIsEnable, value);
                RaisePropertyChanged(() => MenuToOrderModeIsEnable);
            }
        }

        /// <summary>
        /// Unlike the fiscal and order-mode menu flags, this one has no waiter coercion and is not
        /// recomputed by IsNotReadOnly or IsOrderModeSelected.
        /// </summary>
        public bool MenuToOrderCheckMapIsEnable
        {
            get => _menuToOrderCheckMapIsEnable;
            set
            {
                SetProperty(ref _menuToOrderCheckMapIsEnable, value);
                RaisePropertyChanged(() => MenuToOrderCheckMapIsEnable);
            }
        }



        /// <summary>
        /// Stored as assigned, with no effect on any other property.
        /// </summary>
        public bool NextStepComboOk
        {
            get => _nextStepComboOk;
            set
            {
                SetProperty(ref _nextStepComboOk, value);
                RaisePropertyChanged(() => NextStepComboOk);
            }
        }
    }
}
