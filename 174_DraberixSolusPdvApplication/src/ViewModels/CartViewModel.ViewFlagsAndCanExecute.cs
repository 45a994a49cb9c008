/*
 * Exposes the cart screen's bindable visibility and mode flags, and recomputes the enable state of
 * its keypad, payment, combo and cart commands from the screen state and the text typed so far.
 * Each flag setter stores its value with SetProperty and raises PropertyChanged. A few setters
 * also start recalculations: the order-check map, the two payment-edit panels and the temporary
 * alert. Apart from CanExecuteOpenDrawerCommand, the CanExecute methods return nothing. They write
 * their result into properties such as AddNumberEnabled, BackspaceEnabled or
 * ConfirmOperationEnabled, so those values only change when a method is called again after the
 * state it reads has changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Timers;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using Akavache;
using Punchclock;
using Draberix.Balance.Application;
using Draberix.Balance.Application.Models;
using Draberix.Erp.Hub.Model;
using Draberix.Fiscal.Application;
using Draberix.OrderCheck.Application;
using Draberix.Payment.Application;
using Draberix.Payment.Application.Services;
using Draberix.Printer.Application;
using Draberix.Printer.Application.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Core;
using Refit;
using ServiceChargeModel = Draberix.Solus.Pdv.Application.ViewModels.Models.ServiceChargeModel;
using PrinterModel = Draberix.Solus.Pdv.Application.ViewModels.Models.PrinterModel;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>,
        IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>,
        IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>,
        IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {

        #region properties

        /// <summary>
        /// Like every flag in this region, the setter stores the value through SetProperty and then
        /// raises PropertyChanged again explicitly. Bindings are therefore notified even when the
        /// assigned value equals the current one.
        /// </summary>
        public bool NextStepAlterComboOk
        {
            get => _nextStepAlterComboOk;
            set
            {
                SetProperty(ref _nextStepAlterComboOk, value);
                RaisePropertyChanged(() => NextStepAlterComboOk);
            }
        }

        public bool ConfirmAlterStepComboIsEnable
        {
            get => _confirmAlterStepComboIsEnable;
            set
            {
                SetProperty(ref _confirmAlterStepComboIsEnable, value);
                RaisePropertyChanged(() => ConfirmAlterStepComboIsEnable);
            }
        }

        public bool NoCombo
        {
            get => _noCombo;
            set
            {
                SetProperty(ref _noCombo, value);
                RaisePropertyChanged(() => NoCombo);
            }
        }

        public bool NoProducts
        {
            get => _noProducts;
            set
            {
                SetProperty(ref _noProducts, value);
                RaisePropertyChanged(() => NoProducts);
            }
        }

        public bool ObservationScreen
        {
            get => _observationScreen;
            set
            {
                SetProperty(ref _observationScreen, value);
                RaisePropertyChanged(() => ObservationScreen);
            }
        }

        public bool OrderCheckMapIsVisible
        {
            get => _orderCheckMapIsVisible;
            set
            {
                SetProperty(ref _orderCheckMapIsVisible, value);
                RaisePropertyChanged(() => OrderCheckMapIsVisible);
                // The confirm button label follows the map mode: "Adicionar" while the order-check
                // map is shown, "Confirmar" otherwise.
                ConfirmButtonText = value ? "Adicionar" : "Confirmar";
                // This must run after the field is stored. CanExecuteAddNumberCommand reads
                // OrderCheckMapIsVisible to pick a maximum typed length of 30 instead of 10, and
                // to enable every digit.
                CanExecuteAddNumberCommand();
                UpdatesMenu();
                MenuMapOrderCheckIsVisible = value;
            }
        }

        public bool OperatorLoginEnabled
        {
            get => _operatorLoginEnabled;
            set
            {
                SetProperty(ref _operatorLoginEnabled, value);
                RaisePropertyChanged(() => OperatorLoginEnabled);
            }
        }

        public bool OptionScreenIsVisible
        {
            get => _optionScreenIsVisible;
            set
            {
                SetProperty(ref _optionScreenIsVisible, value);
                RaisePropertyChanged(() => OptionScreenIsVisible);
            }
        }

        public bool OrderCheckTitleIsVisible
        {
            get => _orderCheckTitleIsVisible;
            set
            {
                SetProperty(ref _orderCheckTitleIsVisible, value);
                RaisePropertyChanged(() => OrderCheckTitleIsVisible);
            }
        }

        public bool PaymentChoice
        {
            get { return _paymentChoice; }
            set
            {
                SetProperty(ref _paymentChoice, value);
                RaisePropertyChanged(() => PaymentChoice);
            }
        }

        public bool PaymentChosen
        {
            get { return _paymentChosen; }
            set
            {
                SetProperty(ref _paymentChosen, value);
                RaisePropertyChanged(() => PaymentChosen);
            }
        }

        public bool PaymentChooseOrConfirmed
        {
            get => _paymentChooseOrConfirmed;
            set
            {
                SetProperty(ref _paymentChooseOrConfirmed, value);
                RaisePropertyChanged(() => PaymentChooseOrConfirmed);
            }
        }

        public bool PaymentTermChoice
        {
            get { return _paymentTermChoice; }
            set
            {
                SetProperty(ref _paymentTermChoice, value);
                RaisePropertyChanged(() => PaymentTermChoice);
            }
        }

        public bool PaymentTermChosen
        {
            get { return _paymentTermChosen; }
            set
            {
                SetProperty(ref _paymentTermChosen, value);
                RaisePropertyChanged(() => PaymentTermChosen);
            }
        }

        public bool PaymentTermEditIsVisible
        {
            get => _paymentTermEditIsVisible;
            set
            {
                SetProperty(ref _paymentTermEditIsVisible, value);
                RaisePropertyChanged(() => PaymentTermEditIsVisible);

                // Confirmation is recomputed only when the panel opens. Hiding it leaves
                // ConfirmOperationEnabled at whatever value it last had.
                if (value)
                    CanExecuteConfirmOperationCommand();
            }
        }

        public bool PaymentEditIsVisible
        {
            get => _paymentEditIsVisible;
            set
            {
                SetProperty(ref _paymentEditIsVisible, value);
                RaisePropertyChanged(() => PaymentEditIsVisible);

                // Same rule as PaymentTermEditIsVisible: only opening the panel re-evaluates
                // ConfirmOperationEnabled.
                if (value)
                    CanExecuteConfirmOperationCommand();
            }
        }

        public bool QuantityItemStepCombo
        {
            get => _quantityItemStepCombo;
            set
            {
                SetProperty(ref _quantityItemStepCombo, value);
                RaisePropertyChanged(() => QuantityItemStepCombo);
            }
        }

        public bool RemoveQuantityFromCartEnabled
        {
            get => _removeQuantityFromCartEnabled;
            set
            {
                SetProperty(ref _removeQuantityFromCartEnabled, value);
                RaisePropertyChanged(() => RemoveQuantityFromCartEnabled);
            }
        }

        public bool RemoveQuantityFromComboEnabled
        {
            get => _removeQuantityFromComboEnabled;
            set
            {
                SetProperty(ref _removeQuantityFromComboEnabled, value);
                RaisePropertyChanged(() => RemoveQuantityFromComboEnabled);
            }
        }

        public bool ShowCleanSearch
        {
            get => _showCleanSearch;
            set
            {
                SetProperty(ref _showCleanSearch, value);
                RaisePropertyChanged(() => ShowCleanSearch);
            }
        }

        public bool ShowMobileCart
        {
            get => _showMobileCart;
            set
            {
                SetProperty(ref _showMobileCart, value);
                RaisePropertyChanged(() => ShowMobileCart);
            }
        }

        public bool ShowOrderCheckMobileCart
        {
            get => _showOrderCheckMobileCart;
            set
            {
                SetProperty(ref _showOrderCheckMobileCart, value);
                RaisePropertyChanged(() => ShowOrderCheckMobileCart);
            }
        }

        public bool StepComboGrid
        {
            get => _stepComboGrid;
            set
            {
                SetProperty(ref _stepComboGrid, value);
                RaisePropertyChanged(() => StepComboGrid);
            }
        }

        public bool ShowNotificationError
        {
            get => _showNotificationError;
            set
            {
                SetProperty(ref _showNotificationError, value);
                RaisePropertyChanged(() => ShowNotificationError);
            }
        }

        public bool ShowNotificationOrderCenter
        {
            get => _showNotificationOrderCenter;
            set
            {
                SetProperty(ref _showNotificationOrderCenter, value);
                RaisePropertyChanged(() => ShowNotificationOrderCenter);
            }
        }

        public bool SupplyIsVisible
        {
            get => _supplyIsVisible;
            set
            {
                SetProperty(ref _supplyIsVisible, value);
                RaisePropertyChanged(() => SupplyIsVisible);
            }
        }

        public bool TemporaryAlert
        {
            get => _temporaryAlert;
            set
            {
                SetProperty(ref _temporaryAlert, value);
                RaisePropertyChanged(() => TemporaryAlert);
                // Showing a temporary alert also clears the loading state. Clearing the alert does
                // not touch IsLoading.
                if (value) IsLoading = false;
            }
        }

        public bool WithdrawalIsVisible
        {
            get => _withdrawalIsVisible;
            set
            {
                SetProperty(ref _withdrawalIsVisible, value);
                RaisePropertyChanged(() => WithdrawalIsVisible);
            }
        }

        public bool ProductNoteGridIsVisible
        {
            get => _productNoteGridIsVisible;
            set
            {
                SetProperty(ref _productNoteGridIsVisible, value);
                RaisePropertyChanged(() => ProductNoteGridIsVisible);
            }
        }

        public bool OrderCenterDeliveryImportIsVisible
        {
            // This property is backed by _orderCenterImportIsVisible, whose name differs from the
            // property's.
            get => _orderCenterImportIsVisible;
            set
            {
                SetProperty(ref _orderCenterImportIsVisible, value);
                RaisePropertyChanged(() => OrderCenterDeliveryImportIsVisible);
            }
        }

       

        public bool ServiceChargeIsVisible
        {
            get => _serviceChargeIsVisible;
            set
            {
                SetProperty(ref _serviceChargeIsVisible, value);
                RaisePropertyChanged(() => ServiceChargeIsVisible);
            }
        }

        public bool NonStopPaymentIsVisible
        {
            get => _nonStopPaymentIsVisible;
            set
            {
                SetProperty(ref _nonStopPaymentIsVisible, value);
                RaisePropertyChanged(() => NonStopPaymentIsVisible);
            }
        }

        #endregion

        #region command

        /// <summary>
        /// The combo can be added only in the combo grid, on the step whose Position equals the
        /// number of steps in ComboSelected, once that step holds at least MinQuantity items.
        /// Example: 3 steps, current Position 3, MinQuantity 2, two cart combo items with that
        /// step's Id gives ComboOk and AddComboToCartEnabled both true. This method sets ComboOk
        /// only to true, never back to false.
        /// </summary>
        private void CanExecuteAddComboToCart()
        {
            if (ComboGrid)
            {
                // MinQuantity is nullable (other methods use ?? 0 on it). The lifted >= comparison
                // is false when it is null, so a step with no minimum never enables adding here.
                if (CurrentProductComboStep.Position == ComboSelected.Steps.Count() &&
                    CartComboItems.Where(n => n.StepId == CurrentProductComboStep.Id).ToList().Count >=
                    CurrentProductComboStep.MinQuantity)
                {
                    ComboOk = true;
                    AddComboToCartEnabled = true;
                    return;
                }
            }

            AddComboToCartEnabled = false;
        }

        /// <summary>
        /// Decides whether the comma key is active. It is blocked when the current product is not
        /// marked as fractionable (null counts as not) or when any cash, cashier, order-check-map
        /// or card-link panel is open.
        /// </summary>
        public void CanExecuteAddCommaCommand()
        {
            if (_canBeFractionated == null || _canBeFractionated == false ||
                OrderCheckMapIsVisible || PaymentConfirmedIsVisible || SupplyIsVisible ||
                WithdrawalIsVisible || CashierOpeningIsVisible || CashierClosureIsVisible || LinkCardIsVisible)
            {
                AddCommaEnabled = false;
                return;
            }

            // In payment and discount contexts the comma applies to PaymentTypedValue rather than
            // TypedValue.
            if (PaymentEditIsVisible || PaymentTermEditIsVisible || PaymentConfirmedIsVisible || PaymentChosen ||
                          PaymentChoice || PaymentTermChosen || ApplyDiscount)
            {
                // Only one comma is allowed, and none while the typed value is selected. For
                // example "12" enables the key and "12,5" disables it. A null value also disables
                // it.
                AddCommaEnabled = PaymentTypedValue != null && (!PaymentTypedValue.Contains(',') && !TypedValueSelected);
                return ;
            }
            // Outside payment contexts, TypedValue follows the same single-comma rule.
            AddCommaEnabled = TypedValue != null && (!TypedValue.Contains(',') && !TypedValueSelected);

        }

        /// <summary>
        /// Decides whether digit keys are active. It also sets MaxTypeValueSize, 30 in order-check
        /// map mode and 10 otherwise.
        /// </summary>
        private void CanExecuteAddNumberCommand()
        {

                MaxTypeValueSize = OrderCheckMapIsVisible ? 30 : 10;

                // Cash supply, withdrawal, cashier and confirmed-payment panels limit the typed
                // text to fewer than 10 characters.
                if (PaymentConfirmedIsVisible || SupplyIsVisible || WithdrawalIsVisible || CashierOpeningIsVisible || CashierClosureIsVisible || CreditValueIsVisible)
                {
                    AddNumberEnabled = TypedValue.Length < 10;
                    return;
                }

                // Order-check, multiple-order and digit entry accept any number of digits here.
                if (OrderCheckMapIsVisible || MultipleOrdersSelectIsVisible || DigitVisible || CreditValueIsVisible)
                {
                    AddNumberEnabled = true;
                    return;
                }

                if (PaymentIsVisible)
                {
                    // An unparsable or null payment value counts as 0.
                    var digitConversion = double.TryParse(PaymentTypedValue, out var convertedValue) ? Convert.ToDouble(PaymentTypedValue) : 0.00;

                    // While _initializeOk is set, the payment amount is not limited.
                    if (_initializeOk)
                    {
                        AddNumberEnabled = true;
                    }
                    else if (PaymentTypedValue != null)
                    {
                        var indexOf = PaymentTypedValue.IndexOf(",", StringComparison.Ordinal);
                        // Finds where the decimal part of the cart total starts, formatted with
                        // pt-BR so the separator is a comma.
                        var indexOfTotalCartValue = TotalCartValue.ToString(new CultureInfo("pt-BR")).IndexOf(",", StringComparison.Ordinal);

                        if (indexOf != -1)
                        {
                            // A percentage discount allows at most two digits before the comma.
                            if (PercentageDiscount)
                            {
                                AddNumberEnabled = PaymentTypedValue.Substring(0, indexOf).Length <= 2;
                                return;
                            }

                            // With a comma typed, the integer part may not have more digits than
                            // the cart total's integer part, and the whole value must stay below
                            // the total. Example: total 125.5 has a 3-digit integer part; "99,5"
                            // has 2 integer digits and is below 125.5, so digits stay enabled.
                            AddNumberEnabled = (PaymentTypedValue.Substring(0, indexOf).Length <= (indexOfTotalCartValue > -1 ?
                            TotalCartValue.ToString().Substring(0, indexOfTotalCartValue).Length : TotalCartValue.ToString().Length)) && digitConversion < TotalCartValue;
                            return;
                        }

                        if (PercentageDiscount)
                        {
                            // Without a comma, a percentage stops accepting digits once two
                            // characters are typed, since the check is for fewer than 2.
                            AddNumberEnabled = PaymentTypedValue.Length < 2;
                            return;
                        }

                        // Without a comma, a currency payment stays enabled while its value is
                        // below the cart total.
                        AddNumberEnabled = digitConversion < TotalCartValue;

                    }

                    return;
                }

                // For ordinary entry, only the count of digits after the comma is limited.
                // Example: "10,25" has comma index 2 and length 5, giving 5 - 3 = 2 decimals,
                // which still passes the ≤ 2 check.
                if (TypedValue != null)
                {
                    var indexOf = Convert.ToInt16(TypedValue.IndexOf(','));

                    var userDecimalSpace = indexOf >= 0 ? TypedValue.Length - (indexOf + 1) : 0;
                    AddNumberEnabled = userDecimalSpace <= 2;
                }
                else
                {
                    AddNumberEnabled = (TypedValue?.ToString(CultureInfo.InvariantCulture).Length) < MaxTypeValueSize;
                }
        }

        public void CanExecuteAddConsumerNumberCommand()
        {
            // The consumer document field accepts digits while it is null or shorter than 18
            // characters.
            AddNumberConsumerEnabled = CpfCnPjValue == null || CpfCnPjValue.ToString(CultureInfo.InvariantCulture).Length < 18;
        }

        /// <summary>
        /// Decides whether backspace is active. The checks run in priority order: credit panel,
        /// seller panel, payment contexts, then ordinary entry.
        /// </summary>
        private void CanExecuteBackspaceCommand()
        {
            // When the credit panel has no typed value, backspace erases the RF id instead, so it
            // depends on RfIdValue being non-empty.
            if (CreditValueIsVisible && string.IsNullOrEmpty(TypedValue))
            {
                BackspaceEnabled = !string.IsNullOrEmpty(RfIdValue);
                return;
            }

            var convertedValue = double.TryParse(TypedValue, out var convertedValueStr) ? Convert.ToDouble(TypedValue) : 0.00;

            if (SellerIsVisible)
            {
                // The seller panel always allows backspace, whatever was typed.
                BackspaceEnabled = true;

            }
            else if (PaymentEditIsVisible || PaymentTermEditIsVisible || PaymentConfirmedIsVisible || PaymentChosen ||
                PaymentChoice || PaymentTermChosen || ApplyDiscount)
            {
                var paymentConvertedValue = double.TryParse(PaymentTypedValue, out var paymentConvertedValueStr) ? Convert.ToDouble(PaymentTypedValue) : 0.00;
                // Backspace needs non-empty payment text that is either positive or contains a
                // comma. "0," enables it; "0" alone does not.
                BackspaceEnabled = !string.IsNullOrEmpty(PaymentTypedValue) && (paymentConvertedValue > 0 ||
                                                                                PaymentTypedValue.Contains(","));
            }
            else
            {
                // Ordinary entry uses the same rule on TypedValue.
                BackspaceEnabled = !string.IsNullOrEmpty(TypedValue) && (convertedValue > 0 || TypedValue.Contains(","));
            }
        }

        public void CanExecuteBackspaceConsumerCommand()
        {
            // Enabled only when there is at least one character of the consumer document to erase.
            BackspaceConsumerEnabled = CpfCnPjValue != null && CpfCnPjValue.ToString(CultureInfo.InvariantCulture).Length > 0;
        }

        private void CanExecuteConfirmCpf()
        {
            // Confirmation is allowed for an empty or null value, or for exactly 14 or 18
            // characters. Any other length blocks it.
            ConfirmOperationConsumerEnabled =
                CpfCnPjValue?.Length == 14 || CpfCnPjValue?.Length == 18 || CpfCnPjValue == null ||
                CpfCnPjValue.Length == 0;
        }

        private void CanExecuteGoNextStep()
        {

            // The step passes when its combo items reach MinQuantity, or when MinQuantity is null
            // or has an absolute value below 1, which means no minimum.
            if (CurrentProductComboStep != null && (CartComboItems.Where(n => n.StepId == CurrentProductComboStep.Id).ToList().Count >= CurrentProductComboStep.MinQuantity ||
                                                    Math.Abs(CurrentProductComboStep.MinQuantity ?? 0) < 1))
            {
                NextStepComboOk = true;
                // The minimum-quantity label is colored "#4267B2" when the step is satisfied and
                // "DarkRed" when it is not.
                ForegroundMinQuantityStepCombo = "#4267B2";
            }
            else
            {
                ForegroundMinQuantityStepCombo = "DarkRed";
                NextStepComboOk = false;
            }
        }

        private void CanExecuteGoToPaymentCommand()
        {
            // Going to payment needs at least one cart item.
            GoToPaymentEnabled = CartItems.Count > 0;
        }

        public bool CanExecuteOpenDrawerCommand()
        {
            // Unlike the other CanExecute methods, this one returns its result instead of setting
            // a property. It depends only on whether the POS has a printer installed.
            return OperationState.Pos.IsPrinterInstalled;
        }

        /// <summary>
        /// Starts from enabled, and only the first matching branch below may lower it, so branch
        /// order sets priority. Remote printer selection wins over everything else. If no branch
        /// matches, confirmation stays enabled.
        /// </summary>
        public void CanExecuteConfirmOperationCommand()
        {
            var convertedValue = double.TryParse(TypedValue, out var convertedValueStr) ? Convert.ToDouble(TypedValue) : 0.00;
            ConfirmOperationEnabled = true;
            if (RemotePrintersIsVisible)
            {
                ConfirmOperationEnabled = RemotePrinterSelected != null;
            }
            else if (WithdrawalIsVisible)
            {
                // A withdrawal must be positive and no larger than the cash on hand. With
                // TotalValueMoney 50, typing 20 enables it (50 - 20 = 30 ≥ 0); typing 60 disables
                // it.
                ConfirmOperationEnabled = TotalValueMoney - convertedValue >= 0 && TotalValueMoney > 0 &&
                                          convertedValue > 0;
            }
            else if (SupplyIsVisible || CreditViewIsVisible)
            {
                // Supply and credit need at least 0.01.
                if (convertedValue < 0.01)
                    ConfirmOperationEnabled = false;
            }
            else if (OperationState.Status == OperationStateStatus.OrderCheckAlphaDigit || MultipleOrdersSelectIsVisible)
            {
                // Alphanumeric order-check entry and multiple-order selection need some text in
                // AlphaTypedValue.
                if (string.IsNullOrEmpty(AlphaTypedValue))
                    ConfirmOperationEnabled = false;
            }
            else
            if (OrderCheckMapIsVisible)
            {
                // The order-check map needs a number of at least 1, except while the
                // cashier-opening panel is visible.
                if (convertedValue < 1 && CashierOpeningIsVisible.Equals(false))
                    ConfirmOperationEnabled = false;
            }
            else if (OperationState.Status == OperationStateStatus.OrderCheckDigit)
            {
                if (convertedValue < 1)
                    ConfirmOperationEnabled = false;
            }
            else if (PaymentEditIsVisible || PaymentTermEditIsVisible)
            {

                // The sum of payments already registered, with null values counted as 0, rounded
                // to 2 decimals.
                var registeredPaymentsValue = Math.Round(OperationState.CurrentPayments.Sum(n => n.Value ?? 0), 2);

                // A tip applies unless the selected payment form's name, lowercased and trimmed,
                // equals "dinheiro".
                var applyTip = !(SelectPaymentForm?.Name.ToLower().Trim() == "dinheiro");
                // When waiter tips are allowed but not yet applied, and the payment group is not
                // IsSemParar, the tip decision instead depends on an order check being open (code
                // above 0) or selected.
                if (OperationState.Pos.AllowTipToWaiter && !ApplyTipToWaiter && !CurrentSelectedPaymentFormGroup.IsSemParar)
                {
                    applyTip = OperationState.CurrentOrderCheck?.OrderCheckCode > 0 || OperationState.CurrentOrderChecksSelected?.Count > 0;
                }

                var typedValue = double.TryParse(PaymentTypedValue, out var convertedPaymentValue) ? Convert.ToDouble(PaymentTypedValue) : 0.00;
                // Confirmation passes if an amount is typed with a tip allowed and no payment in
                // process, or if the typed amount does not exceed what remains. Example: TotalCart
                // 100 with 30 registered leaves 70. Typing 50 passes through the second clause; 80
                // passes only through the first.
                ConfirmOperationEnabled = (PaymentTypValue > 0 && typedValue > 0 && !ConfirmOperationPaymentinProcess && applyTip) ||
                                          typedValue <= Math.Abs(Math.Round(TotalCart - registeredPaymentsValue, 2));
            }
            else if (TipToWaiterIsVisible)
            {
                var registeredPaymentsValue = Math.Round(OperationState.CurrentPayments.Sum(n => n.Value ?? 0), 2);
                // The tip amount may not exceed the remaining balance, TotalCart minus registered
                // payments, in absolute value.
                ConfirmOperationEnabled = PaymentTypValue <= Math.Abs(Math.Round(TotalCart - registeredPaymentsValue, 2));
            }
            else
            if (PaymentConfirmedIsVisible || PaymentChosen || PaymentChoice || PaymentTermChosen)
            {
                var registeredPaymentsValue = Math.Round(OperationState.CurrentPayments.Sum(n => n.Value ?? 0), 2);

                var applyTip = !(SelectPaymentForm?.Name.ToLower().Trim() == "dinheiro");
                if (OperationState.Pos.AllowTipToWaiter && !ApplyTipToWaiter && !CurrentSelectedPaymentFormGroup.IsSemParar)
                {
                    applyTip = OperationState.CurrentOrderCheck?.OrderCheckCode > 0 || OperationState.CurrentOrderChecksSelected?.Count > 0;
                }

                var typedValue = double.TryParse(PaymentTypedValue, out var convertedPaymentValue) ? Convert.ToDouble(PaymentTypedValue) : 0.00;
                // Same rule as the edit branch, except that PaymentTypValue is not required to be
                // positive.
                ConfirmOperationEnabled = (typedValue > 0 && !ConfirmOperationPaymentinProcess  && applyTip) ||
                                          typedValue <= Math.Abs(Math.Round(TotalCart - registeredPaymentsValue, 2));
            }
            else
            if (ApplyDiscount)
            {
                if (!PercentageDiscount)
                {
                    // A currency discount must stay below the cart total minus the payments
                    // already made.
                    ConfirmOperationEnabled = PaymentTypValue < (TotalCartValue - TotalPayments);
                }
                else
                    ConfirmOperationEnabled = PaymentTypValue < 100;
            }
            else
            if (ApplyDiscountItem)
            {
                if (!PercentageDiscount)
                {
                    // A currency item discount must stay below the selected item's TotalValue. As
                    // a percentage it must be below 100.
                    ConfirmOperationEnabled = PaymentTypValue < ItemCartModelSelected.TotalValue;
                }
                else
                    ConfirmOperationEnabled = PaymentTypValue < 100;
            }
        }

        private void CanExecuteOperatorLoginCommand()
        {
            // Login needs both a user name and a password.
            OperatorLoginEnabled = !string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Password);
        }

        public void CanExecuteConfirmAlterStepCombo()
        {
            // Same minimum rule as CanExecuteGoNextStep, but counted over CartComboStepItems for
            // the step being altered. It drives both the confirm flag and the next-step flag.
            if (CurrentAlterComboStep != null && (CartComboStepItems.Count >= CurrentAlterComboStep.MinQuantity || Math.Abs(CurrentAlterComboStep.MinQuantity ?? 0) < 1))
            {
                ConfirmAlterStepComboIsEnable = true;
                NextStepAlterComboOk = true;
                ForegroundMinQuantityStepCombo = "#4267B2";
            }
            else
            {
                ForegroundMinQuantityStepCombo = "DarkRed";
                ConfirmAlterStepComboIsEnable = false;
                NextStepAlterComboOk = false;
            }
        }

        /// <summary>
        /// Checks each mode in turn. A mode that fails falls through to the next check instead of
        /// returning, and if nothing enables the item the result is false.
        /// </summary>
        public void CanExecuteAddOrRemoveItemCommand()
        {

            if (AddRemoveItemCart)
            {
                // A cart item with notes is accepted only if none of its notes has a "Red" border.
                // An item without a note list is accepted outright.
                if (ItemCartModelSelected.ProductNotes != null) { 

                    if (ItemCartModelSelected.ProductNotes.All(n => n.BorderColor != "Red"))
                    {
                        AddOrRemoveItemOk = true;
                        return;
                    }

                }
                else
                {
                    AddOrRemoveItemOk = true;
                    return;
                }
            }

            if (AddSellPriceItemCart)
            {
                // Setting a sell price needs a typed value greater than 0.
                AddOrRemoveItemOk = !string.IsNullOrEmpty(TypedValue) && Convert.ToDouble(TypedValue) > 0;
                return;
            }

            if (AddObservationItemComboCart)
            {
                // Combo item observations follow the same "Red" border rule on ProductNoteList.
                if (ItemCartComboModelSelected.ProductNoteList != null)
                {
                    if (ItemCartComboModelSelected.ProductNoteList.All(n => n.BorderColor != "Red"))
                    {
                        AddOrRemoveItemOk = true;
                        return;
                    }
                }
                else
                {
                    AddOrRemoveItemOk = true;
                    return;
                }
            }

            AddOrRemoveItemOk = false;
        }

        public void CanExecuteRemoveQuantityFromCartCommand()
        {
            var convertedValue = double.TryParse(TypedValue, out var convertedValueStr) ? Convert.ToDouble(TypedValue) : 0.00;
            // Removal needs a selected item, a typed quantity above 1, and an item that is not a
            // combo or composition. Typing "1" disables it and "2" enables it.
            RemoveQuantityFromCartEnabled = ItemCartModelSelected != null && convertedValue > 1 && ItemIsNotComboOrComposition;
        }

        public void CanExecuteRemoveQuantityFromComboCommand()
        {
            // Combo removal is enabled while the selected quantity is above 1.
            RemoveQuantityFromComboEnabled = QuantityItemSelected > 1;
        }

        #endregion
    }
}
