/*
 * Holds the payment, discount, observation and confirmation-alert state of the point-of-sale cart
 * screen as bindable properties. Each property stores a backing field and raises change
 * notification. Several setters also update other flags. Choosing a payment form decides whether a
 * term picker opens or the confirmation view is filled directly, and the three payment visibility
 * setters keep PaymentChooseOrConfirmed updated. The ShowAlert methods only load TypedMessage and
 * QuestionMessage and raise ApplicationError; they do not act on the answer themselves. Applying a
 * discount to an existing order check checks operator permission first and, when it is missing,
 * opens the credential prompt and stops there.
 */
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross.Commands;
using System;
using OrderCheckModels = Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Unit = System.Reactive.Unit;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>,
        IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>,
        IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        #region fields

        /// <summary>
        /// Used only to persist OperationState after the order check view is reset in
        /// ShowAlertCancelCurrentOrder.
        /// </summary>
        private readonly IOperationStateService _operationStateService;
        /// <summary>
        /// Each backing field below belongs to the property of the same name. Write through the
        /// property so bindings are notified, because some setters also update other flags.
        /// </summary>
        private bool _additionApplied;
        private double _missingValue;
        private double _totalPayments;
        private double _promotionDiscount;
        private bool _showObservation;
        private string _observation;
        private bool _applyDiscount;
        private bool _applyDiscountItem;
        private bool _applyTipToWaiter;
        private bool _discountErrorIsVisible;
        private string _discountErrorMessage;
        private double _discount;
        private double _subtotalValue;
        private bool _promotionsExists;
        private bool _percentageDiscount;
        private string _discountTypeText;
        private bool _discountApplied;
        private bool _consumerVisible;

        /// <summary>
        /// Backing list for CurrentPromotions. It is replaced as a whole; replacing it is what gets
        /// announced to bindings.
        /// </summary>
        private List<CartItemPromotion> _currentPromotions;

        private bool _paymentIsVisible;

        /// <summary>
        /// Payment selection state. The form and term setters read the chooser visibility flags
        /// below to decide what to show next.
        /// </summary>
        private PaymentFormModel _selectPaymentForm;
        private PaymentFormTermModel _selectPaymentTerm;
        private bool _choosePaymentIsVisible;
        private bool _choosePaymentTermIsVisible;
        private PaymentFormGroupModel _currentSelectedPaymentFormGroup;

        private double _totalCart;

        private bool _paymentConfirmedIsVisible;
        private bool _tipToWaiterIsVisible;
        private bool _messageBoxError;
        private double _change;
        private bool _tefMessage;
        private bool _applicationTefError;
        private bool _paymentFinishedIsVisible;
        /// <summary>
        /// Backing fields for Payments and PaymentForms. Assigning through the properties notifies
        /// even when the same collection instance is set again.
        /// </summary>
        private CustomObservableCollection<PaymentModel> _payments;
        private CustomObservableCollection<PaymentFormModel> _paymentForms;
        private string _toggleButtonIcon;

        #endregion fields

        #region ViewModel Commands

        /// <summary>
        /// Ação que será executada, quando o usuario desejar digitar ou aplicar um desconto no pedido atual
        /// </summary>
        public MvxCommand AddDiscountCommand { get; }
        public MvxCommand AddDiscountItemCommand { get; }

        /// <summary>
        /// Ação que será executada, quando o usuario desejar adicionar uma observação no pedido atual
        /// </summary>
        public MvxCommand AddObservationCommand { get; }

        /// <summary>
        /// Ação que será executada, quando o usuario desejar confirmar a observação que está atualmente digitada
        /// </summary>
        public MvxCommand ConfirmObservationCommand { get; }

        /// <summary>
        /// Ação que será executada, quando o usuario desejar confirmar o pedido atual
        /// </summary>
        public MvxCommand ConfirmCommand { get; set; }

        /// <summary>
        /// Ação que será executado, quando o usuario quiser sair da tela de observação (sem salvar as alterações)
        /// </summary>
        public MvxCommand GoBackObservationCommand { get; }

        /// <summary>
        /// Ação que será executado, quando o usuario desejar sair da tela de desconto (descartar as alterações)
        /// </summary>
        public MvxCommand GoBackDiscountCommand { get; }

        /// <summary>
        /// Ação que será executado, quando o usuario desejar sair da tela de pagamentos (descartar as alterações)
        /// </summary>
        public MvxCommand GoBackPaymentsCommand { get; }

        /// <summary>
        /// Ação que será executado, quando o usuario desejar remover um pagamento do carrinho atual
        /// </summary>
        public MvxAsyncCommand<PaymentModel> RemovePaymentCommand { get; }

        /// <summary>
        /// Ação que será executada, quando o usuario desejar adicionar to pagamento ao carrinho atual
        /// </summary>
        public MvxAsyncCommand<PaymentFormGroupModel> AddPaymentCommand { get; }

        /// <summary>
        /// Ação que será executada, quando o usuário desejar começar o pedido atual do zero (remover todos os itens)
        /// </summary>
        public MvxAsyncCommand StartOverCommand { get; }

        /// <summary>
        /// Ação que será executado, quando o usuario desejar confirmar a ação pendente para o pedido atual
        /// </summary>
        public MvxAsyncCommand ConfirmMessageBoxCommand { get; }

        /// <summary>
        /// Ação que será executado, quando o usuario desejar cancelar a ação pendente para o pedido atual
        /// </summary>
        public MvxAsyncCommand CancelMessageBoxCommand { get; }
        /// <summary>
        /// Has a public setter, unlike most commands here, so it can be replaced after
        /// construction.
        /// </summary>
        public MvxAsyncCommand ToggleButtonStateCommand { get; set; }

        #endregion ViewModel Commands

        #region ViewModel properties


        public CustomObservableCollection<PaymentModel> Payments
        {
            get => _payments;
            set
            {
                // MvvmCross SetProperty raises PropertyChanged only when the reference changes.
                // The extra RaisePropertyChanged below always fires, so reassigning the same
                // collection still makes views rebind.
                SetProperty(ref _payments, value);
                RaisePropertyChanged(() => Payments);
            }
        }

        public CustomObservableCollection<PaymentFormModel> PaymentForms
        {
            get => _paymentForms;
            set
            {
                SetProperty(ref _paymentForms, value);
                RaisePropertyChanged(() => PaymentForms);
            }
        }

        /// <summary>
        /// These two are auto-properties without notification, so assigning a new collection is not
        /// announced to bindings.
        /// </summary>
        public CustomObservableCollection<PaymentTermModel> PaymentTerms { get; set; }
        public CustomObservableCollection<PaymentFormGroupModel> PaymentGroups { get; set; }

        /// <summary>
        /// Aplica um desconto basico para o usuario quando um comanda/mesa ja existe e o fiscal esta ativo
        /// </summary>
        private void ExecuteAddDiscountOrderCheckCommand()
        {
            // Copies the discount mode from the current order check. The text shown is the percent
            // when the mode is percentage, otherwise the money amount.
            PercentageDiscount = OperationState.CurrentOrderCheck.DiscountTypePercent;
            PaymentTypedValue = PercentageDiscount ?
                OperationState.CurrentOrderCheck.PercentDiscountValue.ToString() :
                OperationState.CurrentOrderCheck.DiscountValue.ToString();
            PaymentTypValue = Convert.ToDouble(PaymentTypedValue);
            // A discount already released through the permission prompt skips the check and moves
            // to CanApplyDiscount. An operator without permission gets a cleared credential prompt
            // and an early return, so ApplyDiscount stays false.
            if (TypePermissionSelected == CollaboratorPermissionType.CanReleaseDiscount)
            {
                TypePermissionSelected = CollaboratorPermissionType.CanApplyDiscount;
            }
            else if (!CheckTheOperatorPermission(OperationState.CurrentCollaborator))
            {
                TypePermissionSelected = CollaboratorPermissionType.CanApplyDiscount;
                Password = "";
                UserName = "";
                CurrentOperatorPermission = new CollaboratorModel();
                Title = "Aplicar desconto.";
                OperatorPermissionIsVisible = true;
                IsLoading = false;
                return;
            }
            else
            {
                // Only reached when the logged-in collaborator already holds the permission, so
                // that use is logged against the POS code and operator login.
                _logService.LogOperatorPermission(TypePermissionSelected.ToString(), OperationState.Pos.Code, OperationState.CurrentCollaborator.OperatorLogin);
            }
            // Opens the discount panel and marks the order check as changed. ItemsChange being
            // true later makes ShowAlertCancelCurrentOrder ask for confirmation instead of leaving
            // silently.
            ApplyDiscount = true;
            ItemsChange = true;
            ChangeBlock = false;
            ChangeExists = true;
            ChangeNotExists = false;
            // These re-evaluate command availability now that the change flags differ.
            CanExecutePartialPaymentOrderCheckCommand();
            CanExecutePrintListCommand();
            CanExecuteBlockOrderCheckCommand();
            CanExecuteTransferOrderCheckCommand();
            // Linking is switched off for group checks.
            OrderCheckLinkIsEnable = !OperationState.CurrentOrderCheck.IsGroupCheck;
        }

        /// <summary>
        /// With unsent changes outside the linked-checks screen, shows a cancel confirmation whose
        /// wording depends on whether the cart still has items. Otherwise it resets the order
        /// check, recalculates, saves the state and returns to the order check map.
        /// </summary>
        private async Task ShowAlertCancelCurrentOrder()
        {
            if (ItemsChange && !OrderChecksLinkedIsVisible)
            {
                if (CartItems.Count > 0)
                {
                    TypedMessage = "O pedido atual não será enviado.";
                    QuestionMessage = "Cancelar o envio do pedido?";
                }
                else
                {
                    TypedMessage = "As alterações na Comanda/Mesa não serão enviadas.";
                    QuestionMessage = "Cancelar as alterações?";
                }
                OperatorPermissionIsVisible = false;
                IsLoading = false;
                ApplicationError = true;
            }
            else
            {
                FilterIndex = 0;
                RefreshOrderCheckView();
                await RefreshValues().ConfigureAwait(false);
                // The synchronous save runs on the thread pool. With ConfigureAwait(false), the
                // property assignments after it continue on whichever thread completes the save.
                await Task.Run(() => _operationStateService.SaveOperationState(OperationState)).ConfigureAwait(false);
                OrderCheckIsVisible = false;
                // ARGB string for the dark background used on the map screen.
                CartViewBackColor = "#FF303030";
                DigitVisible = OperationState.Status == OperationStateStatus.OrderCheckDigit;
                CanExecuteConfirmOperationCommand();
                OrderCheckMapIsVisible = true;
                IsLoading = false;

                // Fiscal mode is offered unless the POS works only with order checks. Order mode
                // also needs the POS flag. Order center needs the company config enabled, with a
                // null config counting as disabled, plus the POS flag.
                MenuToFiscalModeIsEnable = !OperationState.PosOnlyOrderCheck;
                MenuToOrderModeIsEnable = !OperationState.PosOnlyOrderCheck && OperationState.Pos.IsOrderModeEnabled;
                MenuToOrderCenterIsEnable = (OperationState.Company.OrderCenterConfig?.IsEnabled ?? false) && OperationState.Pos.IsOrderCenterEnabled && !OperationState.PosOnlyOrderCheck;

                // On a non-Nano POS the alphanumeric keypad follows the operation status; on Nano
                // the default screen is restored instead.
                if(!IsPosNano())
                {
                    AlphaDigitVisible = OperationState.Status == OperationStateStatus.OrderCheckAlphaDigit;
                }
                else
                {
                    SetDefaultScreen();
                }
            }
        }

        /// <summary>
        /// Loads the reopen question for an order check that is already in payment.
        /// </summary>
        private async Task ShowAlertReopenOrderCheckInPayment()
        {
            IsLoading = false;
            TypedMessage = "Comanda/Mesa em pagamento.";
            QuestionMessage = "Deseja reabrir o Comanda/Mesa ?";
            ApplicationError = true;
            // The one-millisecond delay gives the method a real await; nothing else here is
            // asynchronous.
            await Task.Delay(1);
        }

        /// <summary>
        /// Adds a warning that the discount will also be cancelled when the order check has a
        /// discount and ShowAlertCancelDiscountOrder says the remaining total would not cover it.
        /// </summary>
        private void ShowAlertCancelItemCurrentOrder(CartModel obj)
        {
            OperatorPermissionIsVisible = false;
            IsLoading = false;
            if (OperationState.CurrentOrderCheck?.DiscountValue > 0 && ShowAlertCancelDiscountOrder(obj))
            {
                TypedMessage = $"Cancelamento de item. \n {obj.Quantity} x {obj.ProductName}\n Confirmando o cancelamento do item o desconto também será cancelado";
                QuestionMessage = "Confirma o cancelamento do item ?";
            }
            else
            {
                TypedMessage = $"Cancelamento de item. \n {obj.Quantity} x {obj.ProductName}";
                QuestionMessage = "Confirma o cancelamento do item ?";
            }
            ApplicationError = true;
        }

        private bool ShowAlertCancelDiscountOrder(CartModel obj)
        {
            // Sums TotalValue of items above 0.01, subtracts the item being cancelled, and
            // compares the result with the discount. With items 30 and 20 and a discount of 25,
            // cancelling the 20 leaves 30, and 25 >= 30 is false. Cancelling the 30 leaves 20, and
            // 25 >= 20 is true. A null CurrentOrderCheck makes the lifted comparison false. A null
            // CartItems counts as 0.
            return OperationState.CurrentOrderCheck?.DiscountValue >= ((CartItems?.Where(n => n.TotalValue > 0.01).Sum(n => n.TotalValue) ?? 0d) - obj.TotalValue);
        }

        /// <summary>
        /// Same pattern as the other alerts: hides the permission prompt, stops loading and raises
        /// the message pair.
        /// </summary>
        private void ShowAlertCancelAllItems()
        {
            OperatorPermissionIsVisible = false;
            IsLoading = false;
            TypedMessage = "Todos os itens serão cancelados.";
            QuestionMessage = "Confirma o cancelamento dos itens ?";
            ApplicationError = true;
        }

        /// <summary>
        /// Sets only the loading flag and the message pair before raising the alert.
        /// </summary>
        private void ShowAlertCheckLimit()
        {
            IsLoading = false;
            TypedMessage = "Limite ultrapassado!";
            QuestionMessage = "Deseja liberar?";
            ApplicationError = true;
        }

        #endregion ViewModel properties

        /// <summary>
        /// Returns the screen to a blank order check. CurrentOrderCheck is replaced by an empty
        /// model rather than null, so later reads of its members still find an object. It ends by
        /// navigating back to the root classification.
        /// </summary>
        public void RefreshOrderCheckView()
        {
            // Clearing Observation below also re-evaluates the confirm-observation command through
            // its setter.
            ResetCurrentSale();
            Observation = "";
            OrderChecksSelected?.Clear();
            OrderChecksLinkedIsVisible = false;
            ApplicationError = false;
            MenuToFiscalModeIsEnable = !OperationState.PosOnlyOrderCheck;
            TableNumber = 0;
            TableIslLinked = false;
            OperationState.CurrentOrderCheck = new OrderCheckModels.OrderCheckModel();
            OrderCheckTitleIsVisible = false;
            OrderChecksTitle = "";
            NavigationStack?.Clear();
            FilterAllClassificationsIcon = false;
            FilterAllClassifications = true;
            CurrentOrderTablePasswordIsVisible = false;
            OrderCheckAction = OrderCheckAction.None;
            MessageOrderCheckNotExists = false;
            ExecuteGoBackMarketingClassificationCommand();
        }

        public List<CartItemPromotion> CurrentPromotions
        {
            get => _currentPromotions;
            set
            {
                SetProperty(ref _currentPromotions, value);
                RaisePropertyChanged(() => CurrentPromotions);
            }
        }

        public PaymentFormGroupModel CurrentSelectedPaymentFormGroup
        {
            get => _currentSelectedPaymentFormGroup;
            set
            {
                SetProperty(ref _currentSelectedPaymentFormGroup, value);
                RaisePropertyChanged(() => CurrentSelectedPaymentFormGroup);
            }
        }

        /// <summary>
        /// Acts only for a non-null form while the chooser is visible, so ChoosePaymentIsVisible
        /// must be set first. The base value is stored before branching, so anything called below
        /// reads the new form.
        /// </summary>
        public PaymentFormModel SelectPaymentForm
        {
            get => _selectPaymentForm;
            set
            {
                SetProperty(ref _selectPaymentForm, value);
                RaisePropertyChanged(() => SelectPaymentForm);

                if (value != null && ChoosePaymentIsVisible)
                {
                    if (SelectPaymentForm.Terms != null)
                    {
                        // More than one term opens the term picker. Otherwise the single term is
                        // selected directly, which fills the confirmed view through the term
                        // setter.
                        if (SelectPaymentForm.Terms.Count() > 1)
                        {
                            ChoosePaymentTermIsVisible = true;
                            PaymentTermChoice = true;
                            PaymentTermChosen = false;
                        }
                        else
                        {
                            // An empty term list yields null here, which the term setter ignores.
                            // In that case the chosen flags still flip but
                            // FillPaymentConfirmedView is not called.
                            SelectPaymentTerm = SelectPaymentForm.Terms.FirstOrDefault();
                            PaymentChoice = false;
                            PaymentChosen = true;
                        }
                    }
                    else
                    {
                        // A form with no term list skips term selection and fills the confirmed
                        // view right away.
                        FillPaymentConfirmedView();
                        PaymentChoice = false;
                        PaymentChosen = true;
                    }
                }
            }
        }

        /// <summary>
        /// Any non-null term fills the confirmed view. The term choice flags change only when the
        /// term picker was open; the single-term path leaves those to the form setter.
        /// </summary>
        public PaymentFormTermModel SelectPaymentTerm
        {
            get => _selectPaymentTerm;
            set
            {
                SetProperty(ref _selectPaymentTerm, value);
                RaisePropertyChanged(() => SelectPaymentTerm);

                if (value != null)
                {
                    FillPaymentConfirmedView();
                    if (ChoosePaymentTermIsVisible)
                    {
                        PaymentTermChoice = false;
                        PaymentTermChosen = true;
                    }
                }
            }
        }

        public double Change
        {
            get => _change;
            set
            {
                SetProperty(ref _change, value);
                RaisePropertyChanged(() => Change);
            }
        }

        /// <summary>
        /// Money totals are stored exactly as given. None of these setters recompute MissingValue,
        /// Change or TotalPayments from each other, so each caller keeps them consistent.
        /// </summary>
        public double TotalCart
        {
            get => _totalCart;
            set
            {
                SetProperty(ref _totalCart, value);
                RaisePropertyChanged(() => TotalCart);
            }
        }

        public double MissingValue
        {
            get => _missingValue;
            set
            {
                SetProperty(ref _missingValue, value);
                RaisePropertyChanged(() => MissingValue);
            }
        }

        public double TotalPayments
        {
            get => _totalPayments;
            set
            {
                SetProperty(ref _totalPayments, value);
                RaisePropertyChanged(() => TotalPayments);
            }
        }

        public double SubtotalValue
        {
            get => _subtotalValue;
            set
            {
                SetProperty(ref _subtotalValue, value);
                RaisePropertyChanged(() => SubtotalValue);
            }
        }

        public double PromotionDiscount
        {
            get => _promotionDiscount;
            set
            {
                SetProperty(ref _promotionDiscount, value);
                RaisePropertyChanged(() => PromotionDiscount);
            }
        }

        public double Discount
        {
            get => _discount;
            set
            {
                SetProperty(ref _discount, value);
                RaisePropertyChanged(() => Discount);
            }
        }

        public string DiscountTypeText
        {
            get => _discountTypeText;
            set
            {
                SetProperty(ref _discountTypeText, value);
                RaisePropertyChanged(() => DiscountTypeText);
            }
        }

        /// <summary>
        /// Re-evaluating the confirm command on every change enables or disables the confirm button
        /// as the user types.
        /// </summary>
        public string Observation
        {
            get => _observation;
            set
            {
                SetProperty(ref _observation, value);
                RaisePropertyChanged(() => Observation);
                CanExecuteConfirmObservation();
            }
        }

        public string ToggleButtonIcon
        {
            get => _toggleButtonIcon;
            set
            {
                SetProperty(ref _toggleButtonIcon, value);
                RaisePropertyChanged(() => ToggleButtonIcon);
            }
        }

        public bool ShowObservation
        {
            get => _showObservation;
            set
            {
                SetProperty(ref _showObservation, value);
                RaisePropertyChanged(() => ShowObservation);
            }
        }

        public string DiscountErrorMessage
        {
            get => _discountErrorMessage;
            set
            {
                SetProperty(ref _discountErrorMessage, value);
                RaisePropertyChanged(() => DiscountErrorMessage);
            }
        }

        public bool DiscountErrorIsVisible
        {
            get => _discountErrorIsVisible;
            set
            {
                SetProperty(ref _discountErrorIsVisible, value);
                RaisePropertyChanged(() => DiscountErrorIsVisible);
            }
        }

        public bool ApplyDiscount
        {
            get => _applyDiscount;
            set
            {
                SetProperty(ref _applyDiscount, value);
                RaisePropertyChanged(() => ApplyDiscount);
            }
        }

        public bool ApplyDiscountItem
        {
            get => _applyDiscountItem;
            set
            {
                SetProperty(ref _applyDiscountItem, value);
                RaisePropertyChanged(() => ApplyDiscountItem);
            }
        }

        public bool ApplyTipToWaiter
        {
            get => _applyTipToWaiter;
            set
            {
                SetProperty(ref _applyTipToWaiter, value);
                RaisePropertyChanged(() => ApplyTipToWaiter);
            }
        }

        public bool ConsumerVisible
        {
            get => _consumerVisible;
            set
            {
                SetProperty(ref _consumerVisible, value);
                RaisePropertyChanged(() => ConsumerVisible);
            }
        }

        /// <summary>
        /// The label and icon are derived from the backing field after it is stored, so
        /// ExecuteAddDiscountOrderCheckCommand setting the mode also updates both. The icon is one
        /// of two icon characters chosen by mode.
        /// </summary>
        public bool PercentageDiscount
        {
            get => _percentageDiscount;
            set
            {
                SetProperty(ref _percentageDiscount, value);
                RaisePropertyChanged(() => PercentageDiscount);
                DiscountTypeText = _percentageDiscount ? "Por percentual %" : "Por valor R$";
                ToggleButtonIcon = _percentageDiscount ? "\uF205" : "\uF204";
            }
        }

        public bool PromotionsExists
        {
            get => _promotionsExists;
            set
            {
                SetProperty(ref _promotionsExists, value);
                RaisePropertyChanged(() => PromotionsExists);
            }
        }

        public bool AdditionApplied
        {
            get => _additionApplied;
            set
            {
                SetProperty(ref _additionApplied, value);
                RaisePropertyChanged(() => AdditionApplied);
            }
        }

        public bool DiscountApplied
        {
            get => _discountApplied;
            set
            {
                SetProperty(ref _discountApplied, value);
                RaisePropertyChanged(() => DiscountApplied);
            }
        }

        /// <summary>
        /// Hiding payment refreshes the menus. Showing it forces CartViewIsVisible to false, while
        /// hiding leaves CartViewIsVisible as it was, so the cart view is not turned back on here.
        /// </summary>
        public bool PaymentIsVisible
        {
            get => _paymentIsVisible;
            set
            {
                SetProperty(ref _paymentIsVisible, value);
                RaisePropertyChanged(() => PaymentIsVisible);

                if (!value)
                    UpdatesMenu();

                CartViewIsVisible = !value && CartViewIsVisible;
            }
        }

        /// <summary>
        /// PaymentChooseOrConfirmed is true while either the chooser or the confirmation is
        /// visible. Hiding the chooser clears both choice flags so a reopened chooser starts
        /// unselected.
        /// </summary>
        public bool ChoosePaymentIsVisible
        {
            get => _choosePaymentIsVisible;
            set
            {
                SetProperty(ref _choosePaymentIsVisible, value);
                RaisePropertyChanged(() => ChoosePaymentIsVisible);

                PaymentChooseOrConfirmed = PaymentConfirmedIsVisible | value;

                if (!value)
                {
                    PaymentChoice = false;
                    PaymentChosen = false;
                }
            }
        }

        /// <summary>
        /// Same rule as ChoosePaymentIsVisible, applied to the term picker and its flags.
        /// </summary>
        public bool ChoosePaymentTermIsVisible
        {
            get => _choosePaymentTermIsVisible;
            set
            {
                SetProperty(ref _choosePaymentTermIsVisible, value);
                RaisePropertyChanged(() => ChoosePaymentTermIsVisible);

                PaymentChooseOrConfirmed = PaymentConfirmedIsVisible | value;

                if (!value)
                {
                    PaymentTermChoice = false;
                    PaymentTermChosen = false;
                }
            }
        }

        /// <summary>
        /// This overwrites PaymentChooseOrConfirmed with its own value alone, so the order of
        /// assignment matters. Showing the chooser and then hiding the confirmation leaves
        /// PaymentChooseOrConfirmed false.
        /// </summary>
        public bool PaymentConfirmedIsVisible
        {
            get => _paymentConfirmedIsVisible;
            set
            {
                SetProperty(ref _paymentConfirmedIsVisible, value);
                RaisePropertyChanged(() => PaymentConfirmedIsVisible);

                PaymentChooseOrConfirmed = value;
            }
        }

        public bool TipToWaiterIsVisible
        {
            get => _tipToWaiterIsVisible;
            set
            {
                SetProperty(ref _tipToWaiterIsVisible, value);
                RaisePropertyChanged(() => TipToWaiterIsVisible);
            }
        }

        public bool PaymentFinishedIsVisible
        {
            get => _paymentFinishedIsVisible;
            set
            {
                SetProperty(ref _paymentFinishedIsVisible, value);
                RaisePropertyChanged(() => PaymentFinishedIsVisible);
            }
        }

        public bool MessageBoxError
        {
            get => _messageBoxError;
            set
            {
                SetProperty(ref _messageBoxError, value);
                RaisePropertyChanged(() => MessageBoxError);
            }
        }

        public bool TefMessage
        {
            get => _tefMessage;
            set
            {
                SetProperty(ref _tefMessage, value);
                RaisePropertyChanged(() => TefMessage);
            }
        }

        /// <summary>
        /// Raised by its string name, so renaming the property requires updating this literal by
        /// hand.
        /// </summary>
        public bool ApplicationTefError
        {
            get => _applicationTefError;
            set
            {
                SetProperty(ref _applicationTefError, value);
                RaisePropertyChanged("ApplicationTefError");
            }
        }
    }
}
