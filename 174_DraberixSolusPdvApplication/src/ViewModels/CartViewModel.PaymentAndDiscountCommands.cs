/*
 * Drives the cart screen's payment and discount flow: the shared message box's confirm and cancel
 * actions, starting a sale over, removing a payment, applying sale, order-check and item
 * discounts, observations and promotion checks. Each handler reads and writes the shared
 * OperationState and flips visibility flags that decide which panel shows. Several private fields
 * (_paymentFailure, _processPaymentCloudFailed, _orderCenterSaleFailure, _orderCenterPrintFailure)
 * record which failure the message box is showing, and the confirm and cancel handlers branch on
 * them in a fixed order. Many paths end by saving OperationState through _operationStateService
 * and running _syncManagerService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        #region Private Methods

        /// <summary>
        /// Handles the shared message box's confirm button. Only the first matching condition runs,
        /// checked in this order: sale-cancel dialog, cloud payment failure, payment failure,
        /// order-center sale failure, and otherwise printing and finishing the sale. So a visible
        /// cancel dialog takes precedence even when a failure flag is also set.
        /// </summary>
        private async Task ExecuteConfirmMessageBoxCommand()
        {

            IsLoading = true;
            // Raises IsLoading and yields briefly before any branch work starts.
            await Task.Delay(5);

            if (CancelSaleIsVisible)
            {
                // When the sale already failed to complete, confirming the cancel dialog goes to
                // ExecuteConfirmSale(false) instead of printing a cancellation.
                if (ErrorSaleComplete)
                {
                    await ExecuteConfirmSale(false);
                    return;
                }

                // The cancel dialog closes only when the cancellation prints. On a print failure
                // only IsLoading is cleared, so the dialog stays open.
                if (await _posPrinterService.PrintCancelSale(_selectSale, OperationState.Company, OperationState.Pos, OperationState.CurrentCollaborator, OperationState.CurrentCashierOpening))
                {
                    this.MessageBoxError = false;
                    this.CancelSaleIsVisible = false;
                    IsLoading = false;
                }
                else
                {
                    IsLoading = false;
                }
            }
            else if (_processPaymentCloudFailed)
            {
                // Clears the flag before re-running ConfirmOperationCommand, so a new failure
                // during that run can set it again.
                _processPaymentCloudFailed = false;
                this.MessageBoxError = false;
                ConfirmOperationCommand.Execute();
            }
            else if (_paymentFailure)
            {
                // Retry path. The last payment is dropped only when no waiter tip is applied and
                // the failure did not involve TEF. The NFC-e receipt number is rolled back through
                // _saleService before ConfirmOperationCommand runs again.
                if (!ApplyTipToWaiter && !_paymentFailureContainsTef)
                    OperationState.CurrentPayments.Remove(OperationState.CurrentPayments?.Last());

                OperationState.CurrentNfceReceiptNumber = _saleService.GoBackNfCeReceiptNumber(OperationState.CurrentNfceReceiptNumber);

                ConfirmOperationCommand.Execute();
            }
            else if (_orderCenterSaleFailure)
            {
                this.ApplicationTefError = false;
                this.MessageBoxError = false;
                IsLoading = false;
                // Finishes the order-center sale, then replaces the consumer with an empty
                // ConsumerModel so the next sale starts without one.
                await OrderCenterCompleteSale();
                OperationState.CurrentConsumer = new ConsumerModel();
            }
            else
            {
                // A failed print returns here, before change is computed or the operation state is
                // reset.
                if (!await _posPrinterService.PrintSale(OperationState.CurrentSale, OperationState.Company, OperationState.Pos, OperationState.CurrentCollaborator, OperationState.CurrentConsumer, OperationState.CurrentCashierOpening))
                {
                    ShowPrintError(false);
                    return;
                }

                // After an order-center print failure the stored change is left as it was.
                // Otherwise change is the absolute rounded gap between cart total and payments,
                // e.g. total 47.30 paid with 50.00 gives |round(-2.70, 2)| = 2.70.
                if (!_orderCenterPrintFailure)
                {
                    Change = Math.Abs(Math.Round(TotalCart - OperationState.CurrentPayments.Sum(n => n.Value ?? 0), 2));
                    OperationState.CurrentChange = Change;
                }

                // The reset runs before the save, so the persisted OperationState is the post-sale
                // state with CurrentChange already set.
                await ResetOperationState();



                await Task.Run(() => { return _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false); }).ConfigureAwait(false);

                TipToWaiterIsVisible = false;
                PaymentEditIsVisible = false;
                PaymentTermEditIsVisible = false;
                this.TemporaryAlert = false;
                this.TemporaryAlertIconIsVisible = true;
                PaymentConfirmedIsVisible = false;
                MoneyChangeSuggestionsIsVisible = false;
                IsLoading = true;

                // Passes the company id (Guid.Empty when null), simplified id, NFC-e flag and POS
                // code, with 0 or false standing in for any null value.
                await Task.Run(() => { return _syncManagerService.RunSyncManager(OperationState.Company.Id ?? Guid.Empty, OperationState.Company.SimplifiedId ?? 0, false, true, OperationState.Pos.IsNfceInstalled ?? false, OperationState.Pos.IntCode ?? 0).ConfigureAwait(false); }).ConfigureAwait(false);

                this.MessageBoxError = false;
                // The finished panel is shown only after the sync call has been awaited.
                PaymentFinishedIsVisible = true;
                IsLoading = false;
                ApplicationTefError = false;
                IsLoading = false;
                _orderCenterPrintFailure = false;
            }
        }

        /// <summary>
        /// Handles the shared message box's cancel button, using the same branch order as the
        /// confirm handler plus an extra order-center print-failure branch before the default.
        /// </summary>
        private async Task ExecuteCancelMessageBoxCommand()
        {
            if (CancelSaleIsVisible)
            {
                CancelSaleIsVisible = false;
                this.MessageBoxError = false;
                IsLoading = false;
            }
            else if (_processPaymentCloudFailed)
            {
                // Declining the cloud failure returns the operator to the payment entry panel with
                // TypedValue reset to "0".
                _processPaymentCloudFailed = false;

                this.MessageBoxError = false;
                PaymentConfirmedIsVisible = false;
                MoneyChangeSuggestionsIsVisible = false;
                ChoosePaymentTermIsVisible = false;
                ChoosePaymentIsVisible = false;
                PaymentIsVisible = true;
                TypedValue = "0";
                CanExecuteGoToPaymentCommand();
            }
            else if (_paymentFailure)
            {
                // Giving up after a payment failure discards every collected payment and any
                // waiter tip, and clears the operation reasons chosen for the sale.
                OperationState.CurrentPayments?.Clear();

                TipToWaiterIsVisible = false;
                TipToWaiterValue = 0;
                ApplyTipToWaiter = false;

                RefreshOrderCheckView();
                this.MessageBoxError = false;
                PaymentConfirmedIsVisible = false;
                MoneyChangeSuggestionsIsVisible = false;
                ChoosePaymentIsVisible = false;
                ChoosePaymentTermIsVisible = false;
                PaymentIsVisible = false;
                _paymentFailure = false;
                _paymentFailureContainsTef = false;
                OperationState.CurrentOperationReasonPos = null;
                CurrentOperationReasonsPosSale = new List<OperationReasonPos>();
                CanExecuteGoToPaymentCommand();
                var dispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
                // LoadData is started on the main thread without being awaited, while
                // RefreshValues is awaited.
                _ = Task.Run(() => dispatcher.ExecuteOnMainThreadAsync(LoadData)).ConfigureAwait(false);
                await RefreshValues().ConfigureAwait(false);

                // With NFC-e installed and the contingency flag null or true, asks whether to
                // issue the note in contingency and returns. That skips the receipt-number
                // rollback and the TEF coupon cancellation below.
                if (OperationState.Pos.IsNfceInstalled == true && OperationState.IsCurrentSaleInContingency != false)
                {
                    TypedMessage = "Deseja Emitir esta nota em Contingência?";
                    QuestionMessage = "";
                    ApplicationError = true;
                    return;
                }

                OperationState.CurrentNfceReceiptNumber = _saleService.GoBackNfCeReceiptNumber(OperationState.CurrentNfceReceiptNumber);

                CancelCouponsTef(true);
            }
            else if (_orderCenterSaleFailure)
            {
                PaymentFinishedIsVisible = false;
                _orderCenterSaleFailure = false;
                OrderCenterDeliveryImportIsVisible = false;
                // Switches fiscal mode by passing the inverse of the current order mode.
                await ExecuteChangeFiscalModeCommand(!OperationState.IsOrderMode);
                OrderCenterIsVisible = false;
                await RefreshValues().ConfigureAwait(false);
                this.MessageBoxError = false;
                this.ApplicationTefError = false;
                IsLoading = false;
            }
            else if (_orderCenterPrintFailure)
            {
                // Declining after an order-center print failure still resets and saves the
                // operation state, so the sale is treated as done without a printed receipt.
                await ResetOperationState();


                OrderCenterDeliveryImportIsVisible = false;
                await ExecuteChangeFiscalModeCommand(!OperationState.IsOrderMode);
                await Task.Run(() => { return _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false); }).ConfigureAwait(false);
                this.MessageBoxError = false;
                this.ApplicationTefError = false;
                IsLoading = false;
            }
            else
            {
                ApplicationTefError = false;

                // Default cancel path: same change formula and finish sequence as the confirm
                // path, but with no print attempt.
                Change = Math.Abs(Math.Round(TotalCart - OperationState.CurrentPayments.Sum(n => n.Value ?? 0), 2));
                OperationState.CurrentChange = Change;

                await ResetOperationState();



                await Task.Run(() => { return _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false); }).ConfigureAwait(false);
                TipToWaiterIsVisible = false;

                PaymentEditIsVisible = false;
                PaymentTermEditIsVisible = false;
                this.TemporaryAlert = false;
                this.TemporaryAlertIconIsVisible = true;
                PaymentConfirmedIsVisible = false;
                MoneyChangeSuggestionsIsVisible = false;

                await Task.Run(() => { return _syncManagerService.RunSyncManager(OperationState.Company.Id ?? Guid.Empty, OperationState.Company.SimplifiedId ?? 0, false, true, OperationState.Pos.IsNfceInstalled ?? false, OperationState.Pos.IntCode ?? 0).ConfigureAwait(false); }).ConfigureAwait(false);

                this.MessageBoxError = false;
                PaymentFinishedIsVisible = true;
                ApplicationTefError = false;
                IsLoading = false;
            }
        }

        /// <summary>
        /// Starts a new operation. TEF invoices are cleared first on every path, including when the
        /// connection limit sends the operator back to the main screen.
        /// </summary>
        private async Task ExecuteStartOverCommand()
        {
            OperationState.TefInvoices?.Clear();

            if (await CheckConnectionLimit())
            {

                // From any order-check status, the state goes back to the order-check map and is
                // saved before the map is shown.
                if (OperationState.Status == OperationStateStatus.OrderCheckClose ||
                    OperationState.Status == OperationStateStatus.OrderCheckDigit ||
                    OperationState.Status == OperationStateStatus.OrderCheckMap)
                {
                    CartViewBackColor = "#FF303030";
                    RefreshOrderCheckView();
                    OperationState.Status = OperationStateStatus.OrderCheckMap;

                    await Task.Run(() => { return _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false); }).ConfigureAwait(false);

                    OrderCheckMapIsVisible = true;

                    IsOrderModeSelected = false;

                    IsNotReadOnly = false;

                    CartViewBackColor = "#FF303030";
                }

                ConfirmOperationPaymentinProcess = false;
                ChoosePaymentIsVisible = false;
                ChoosePaymentTermIsVisible = false;
                PaymentIsVisible = false;
                PaymentConfirmedIsVisible = false;
                MoneyChangeSuggestionsIsVisible = false;
                PaymentFinishedIsVisible = false;
                CanExecuteGoToPaymentCommand();
                // Started on the main thread and not awaited, so SetDefaultScreen can run before
                // the notification check finishes.
                Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(async () =>
                {
                    CheckNotificationError();
                });


                SetDefaultScreen();
            }
            else
            {
                await _navigationService.Navigate<MainViewModel>();
            }
        }

        /// <summary>
        /// Switches between percent and fixed-value discount entry; the delay only makes the method
        /// awaitable.
        /// </summary>
        private async Task ExecuteToggleButtonStateCommand()
        {
            PercentageDiscount = !PercentageDiscount;
            await Task.Delay(1);
        }

        /// <summary>
        /// Removes a payment and returns it, whether or not it was removed. A TEF payment is
        /// cancelled with the terminal first; if the current transaction is not approved, a warning
        /// with the value in currency format is shown and the method returns before the payment
        /// lists or saved state change.
        /// </summary>
        private async Task<PaymentModel> ExecuteRemovePaymentCommand(PaymentModel obj)
        {
            if (IsTefPaymentForm(obj.AllowTef, obj.PaymentTypeName))
            {
                await CancelCouponsTef(true, obj);

                if (!_paymentTefService.GetCurrentTransaction().Approved)
                {
                    WarningMessage = "Erro Tef Service\n";
                    WarningMessage += "Não foi possível cancelar o pagamento do " + obj.PaymentGroupName;
                    WarningMessage += ",\nno valor de " + obj.Value.Value.ToString("C2");
                    WarningAlert = true;
                    ShowTefInteractionGrid(-2);
                    return obj;
                }
            }


            // Only a payment without a TefOrderCode is removed. Totals are recomputed, e.g. items
            // 100.00 + addition 5.00 - coupon 10.00 = subtotal 95.00, and with 40.00 still paid
            // MissingValue is 55.00. Midpoints round to even.
            if (string.IsNullOrEmpty(obj.TefOrderCode))
            {
                Payments.Remove(obj);
                OperationState.CurrentPayments.Remove(obj);
                TotalCartValue = CartItems.Sum(n => n.TotalValue);
                SubtotalValue = Math.Abs(Math.Round(OperationState.CurrentAddition + TotalCartValue - OperationState.CurrentDiscountCoupon, 2, MidpointRounding.ToEven));
                TotalPayments = Payments.Sum(n => n.Value ?? 0);
                MissingValue = SubtotalValue - TotalPayments;
            }
            else
            {
                // A payment that has a TEF order code stays in both lists and only raises the TEF
                // alert; the state is saved in either case.
                ShowTefAlert(false);
            }

            _operationStateService.SaveOperationState(OperationState);
            return obj;
        }

        /// <summary>
        /// Opens the sale discount panel. A CanReleaseDiscount selection becomes CanApplyDiscount
        /// without checking the current operator.
        /// </summary>
        private void ExecuteAddDiscountCommand()
        {
            if (TypePermissionSelected == CollaboratorPermissionType.CanReleaseDiscount)
            {
                TypePermissionSelected = CollaboratorPermissionType.CanApplyDiscount;
            }
            else
            {
                // Without permission, shows the operator-permission prompt with cleared
                // credentials and CanApplyDiscount selected, and the panel does not open.
                if (!CheckTheOperatorPermission(OperationState.CurrentCollaborator!))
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

                _logService.LogOperatorPermission(TypePermissionSelected.ToString(), OperationState.Pos.Code, OperationState.CurrentCollaborator.OperatorLogin);
            }
            // Preloads the entry with the sale's current discount in whichever mode is selected.
            PaymentTypValue = PercentageDiscount ? OperationState.CurrentPercentDiscountCoupon : OperationState.CurrentDiscountCoupon;
            ApplyDiscount = true;
        }

        /// <summary>
        /// Item-level version of the sale discount command, using the item permission types. The
        /// operator check still reads CanApplyDiscount.
        /// </summary>
        private void ExecuteAddDiscountItemCommand()
        {


            if (TypePermissionSelected == CollaboratorPermissionType.CanReleaseDiscountItem)
            {
                TypePermissionSelected = CollaboratorPermissionType.CanApplyDiscountItem;

            }
            else
            {
                if (!CheckTheOperatorPermission(OperationState.CurrentCollaborator!))
                {
                    TypePermissionSelected = CollaboratorPermissionType.CanApplyDiscountItem;
                    Password = "";
                    UserName = "";
                    CurrentOperatorPermission = new CollaboratorModel();
                    Title = "Aplicar desconto item.";
                    OperatorPermissionIsVisible = true;
                    IsLoading = false;
                    return;
                }

                _logService.LogOperatorPermission(TypePermissionSelected.ToString(), OperationState.Pos.Code, OperationState.CurrentCollaborator.OperatorLogin);
            }


            // An item with no discount yet opens in percent mode; an existing value discount keeps
            // value mode, e.g. Discount 5 with IsPercentageDiscount false stays in value mode.
            ItemCartModelSelected.IsPercentageDiscount = ItemCartModelSelected.Discount <= 0 || ItemCartModelSelected.IsPercentageDiscount;
            PercentageDiscount = ItemCartModelSelected.Discount <= 0 || ItemCartModelSelected.IsPercentageDiscount;
            PaymentTypValue = PercentageDiscount ? ItemCartModelSelected.PercentDiscount : ItemCartModelSelected.Discount;
            ApplyDiscountItem = true;
        }

        /// <summary>
        /// Applies the typed item discount. Text that does not parse counts as 0.
        /// </summary>
        private void ExecuteReleasedDiscountItem()
        {
            var discountAmount = double.TryParse(PaymentTypedValue, out double result) ? Convert.ToDouble(PaymentTypedValue) : 0;

            // Works out the other representation from the typed one, e.g. item total 80 with 10
            // percent gives 80*10/100 = 8, and a value of 6 gives 6*100/80 = 7.5, each passed
            // through SignificantTruncate with 2.
            var percentDiscount = PercentageDiscount ? discountAmount : _doubleHelper.SignificantTruncate(discountAmount * 100 / ItemCartModelSelected.TotalValue, 2);
            var discount = PercentageDiscount ? _doubleHelper.SignificantTruncate(ItemCartModelSelected.TotalValue * discountAmount / 100, 2) : discountAmount;

            // The discount must stay below the item total, so 100 percent or more is rejected and
            // nothing on the item changes.
            if (discount >= ItemCartModelSelected.TotalValue)
            {
                DiscountErrorIsVisible = true;
                DiscountErrorMessage = "Ops!!! Desconto deve ser menor que o valor total do item!";
                return;
            }

            DiscountErrorIsVisible = false;
            ItemCartModelSelected.PercentDiscount = percentDiscount;
            ItemCartModelSelected.Discount = discount;
            ItemCartModelSelected.IsPercentageDiscount = PercentageDiscount;
            ItemCartModelSelected.ApplyDiscount = true;
            ApplyDiscountItem = false;
            this.MessageBoxError = false;
            IsLoading = false;
            PaymentTypValue = 0;
            PaymentTypedValue = "";
            TypedValue = ItemCartModelSelected.Quantity.ToString();
            // An operation reason is requested only for a positive discount; a zero discount is
            // stored without one.
            if (discount > 0)
                PrepareOperationReasonSelect(OperationReasonType.DiscountItem);

        }

        /// <summary>
        /// Applies the typed discount to the open order check, or otherwise to the sale coupon.
        /// </summary>
        private void ExecuteReleasedDiscount()
        {

            double totalCartValue = 0;

            // The base includes only items whose TotalValue is above 0.01 and is rounded to two
            // places.
            totalCartValue = CartItems?.Where(n => n.TotalValue > 0.01).Sum(n => n.TotalValue) ?? 0;
            totalCartValue = Math.Round(totalCartValue, 2);




            var discountAmount = double.TryParse(PaymentTypedValue, out double result) ? Convert.ToDouble(PaymentTypedValue) : 0;

            // E.g. base 120.00 with 15 percent gives (120/100)*15 = 18.00, and a typed value of 18
            // gives 18*100/120 = 15 percent.
            var percentDiscount = PercentageDiscount ? discountAmount : Math.Round(discountAmount * 100 / totalCartValue, 2);
            var discount = PercentageDiscount ? Math.Round((totalCartValue / 100) * discountAmount, 2) : discountAmount;

            // A discount equal to or above the base (e.g. 100 percent) is rejected with the error
            // shown, and no state changes.
            if (discount >= totalCartValue)
            {
                DiscountErrorIsVisible = true;
                DiscountErrorMessage = "Ops!!! Desconto deve ser menor que o valor total dos itens!\n( considerando apenas itens com valor maior que 0,01)!";
                return;
            }


            percentDiscount = PercentageDiscount ? discountAmount : Math.Round(discountAmount * 100 / totalCartValue, 2);
            discount = PercentageDiscount ? Math.Round((totalCartValue / 100) * discountAmount, 2) : discountAmount;


            if (OrderCheckIsVisible)
            {
                OperationState.CurrentOrderCheck.DiscountValue = discount;
                OperationState.CurrentOrderCheck.PercentDiscountValue = percentDiscount;
                OperationState.CurrentOrderCheck.DiscountTypePercent = PercentageDiscount;
                // The order-check total counts only active, non-cancelled items that are not
                // composition members, minus the discount, and is stored as its rounded absolute
                // value.
                TotalCartValue = CartItems.Where(x => x.IsActive && x.IsCanceled == false && x.ProductIsCompositionMember != true).ToList().Sum(n => n.TotalValue) - OperationState.CurrentOrderCheck.DiscountValue;
                OperationState.CurrentOrderCheck.TotalValue = Math.Abs(Math.Round(TotalCartValue, 2));
                if (discount > 0)
                    PrepareOperationReasonSelect(OperationReasonType.DiscountOrder);
            }
            else
            {
                OperationState.CurrentPercentDiscountCoupon = percentDiscount;
                Discount = discount;
                DiscountApplied = Discount > 0;
                OperationState.CurrentDiscountCoupon = Discount;
                // The sale subtotal is addition plus cart total minus the coupon discount, and
                // MissingValue is that subtotal minus what has been paid.
                SubtotalValue = Math.Abs(Math.Round(OperationState.CurrentAddition + TotalCartValue - OperationState.CurrentDiscountCoupon, 2, MidpointRounding.ToEven));
                MissingValue = SubtotalValue - TotalPayments;
                if (discount > 0)
                    PrepareOperationReasonSelect(OperationReasonType.DiscontSale);
            }

            // The chosen mode is stored whichever target received the discount.
            OperationState.CurrentTypeDiscountApplied = PercentageDiscount;
            DiscountErrorIsVisible = false;
            ApplyDiscount = false;
            MessageBoxError = false;
            IsLoading = false;
            PaymentTypValue = 0;
            PaymentTypedValue = "";


        }

        /// <summary>
        /// Opens the observation editor, prefilled with the order check's note when one is visible.
        /// </summary>
        private void ExecuteAddObservationCommand()
        {
            if (OrderCheckIsVisible)
                Observation = OperationState.CurrentOrderCheck.Observation;

            ShowObservation = true;
        }

        private void ExecuteConfirmObservationCommand()
        {
            if (OrderCheckIsVisible)
            {
                // Marks the order check as changed and re-evaluates the order-check commands so
                // the edited note can be saved. Linking stays disabled for group checks.
                OperationState.CurrentOrderCheck.Observation = Observation;
                ItemsChange = true;
                ChangeBlock = false;
                ChangeExists = true;
                ChangeNotExists = false;
                CloseOrderCheckCommand.CanExecute();
                CloseOrderCheckCommand.RaiseCanExecuteChanged();


                CanExecutePartialPaymentOrderCheckCommand();
                CanExecutePrintListCommand();
                CanExecuteBlockOrderCheckCommand();
                CanExecuteTransferOrderCheckCommand();
                OrderCheckLinkIsEnable = OperationState.CurrentOrderCheck.IsGroupCheck != true;
            }
            else
            {
                // For a sale, the note is stored from the _observation backing field.
                OperationState.CurrentObservationSale = _observation;
            }


            ShowObservation = false;
        }

        private void ExecuteGoBackObservationCommand()
        {
            // For a sale, backing out restores the saved note. On an order check the typed text is
            // left as is.
            if (!OrderCheckIsVisible)
                Observation = OperationState.CurrentObservationSale;

            ShowObservation = false;
        }

        private void ExecuteGoBackDiscountCommand()
        {
            // On an order check the entry fields are cleared; for a sale they are restored to the
            // stored discount in the current mode and the selected item's quantity.
            if (OrderCheckIsVisible)
            {
                PaymentTypedValue = "";
                TypedValue = "";
            }
            else
            {
                PaymentTypedValue = (PercentageDiscount ? OperationState.CurrentPercentDiscountCoupon : OperationState.CurrentDiscountCoupon).ToString();
                TypedValue = ItemCartModelSelected?.Quantity.ToString() ?? "";
            }

            ApplyDiscount = false;
            ApplyDiscountItem = false;
            DiscountErrorIsVisible = false;
        }

        private void ExecuteGoBackPaymentsCommand()
        {
            ConsumerIsVisible = false;
            ConsumerNameIsVisible = false;
        }

        /// <summary>
        /// Raises IsLoading, then hands off to PrintInvoices.
        /// </summary>
        private void ExecuteConfirmCommand()
        {
            IsLoading = true;
            PrintInvoices();
        }


        /// <summary>
        /// Rebuilds the promotions for the current cart. A fresh empty list is placed in
        /// OperationState first, so earlier matches never carry over.
        /// </summary>
        private async Task CheckPromotions()
        {
            OperationState.CurrentItensOnPromotion = new List<CartItemPromotion>();
            CurrentPromotions = OperationState.CurrentItensOnPromotion;
            CurrentPromotions = await _promotionService.CheckPromotions(OperationState.CurrentPromotions, OperationState.CartItems);
            if (CurrentPromotions.Count > 0)
            {
                // Computes the promotion discount over _currentPromotions by reference, then
                // copies the matches into the OperationState list created above.
                PromotionDiscount = await _promotionService.CalculatePromotions(ref _currentPromotions);
                CurrentPromotions.ForEach(OperationState.CurrentItensOnPromotion.Add);
                PromotionsExists = PromotionDiscount > 0;
                PromotionsExists = true;
            }
            else
            {
                // With no matches, both the view list and the OperationState list are replaced
                // with empty ones.
                PromotionsExists = false;
                CurrentPromotions = new List<CartItemPromotion>();
                OperationState.CurrentItensOnPromotion = new List<CartItemPromotion>();
            }
        }

        /// <summary>
        /// Returns false once the last recorded connection is more than 10 days old, e.g. 11 days
        /// ago.
        /// </summary>
        private async Task<bool> CheckConnectionLimit()
        {
            // A timestamp more than two years old, such as an unset default, is first moved to
            // now, so it passes the 10-day check.
            if (OperationState.LastConnectionDateTime < DateTime.Now.AddYears(-2))
                OperationState.LastConnectionDateTime = DateTime.Now;

            if (OperationState.LastConnectionDateTime.AddDays(10) < DateTime.Now)
                return false;

            await Task.Delay(1);
            return true;
        }

        /// <summary>
        /// Allows the discount only when CanApplyDiscount is exactly true; null counts as denied.
        /// </summary>
        private bool CheckTheOperatorPermission(CollaboratorModel currentOperator)
        {
            return currentOperator.CanApplyDiscount == true;
        }
        #endregion


    }
}
