/*
 * Handles keypad edits and item confirmation on the point-of-sale cart screen. The backspace
 * handler uses the visibility flags, checked in a fixed order, to pick which typed field to
 * shorten, then re-evaluates the command guards that field affects. The clear and cancel handlers
 * reset typed values, consumer document entry or combo-building state. Confirming an add or remove
 * parses the typed quantity, then updates, splits, adds or removes the selected cart line. Each
 * changed line is copied into its matching CartItems entry through
 * UpdatePropertiesFromSelectedItemToCart before totals are refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Payment.Application.Enums;
using Draberix.Payment.Application.Services;
using Draberix.Printer.Application.Services;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Microsoft.AspNetCore.SignalR.Client;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Logging;
using Newtonsoft.Json;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>
        , IObserver<IEnumerable<ProductComboModel>>
        , IObserver<IEnumerable<MarketingClassificationModel>>
        , IObserver<IEnumerable<ProductModel>>
        , IObserver<IEnumerable<PromotionModel>>
        , IObserver<IEnumerable<PrinterModel>>
        , IObserver<IEnumerable<ServiceChargeModel>>
        , INotificationScreen<string>
    {
        #region Backspace Logic
        /// <summary>
        /// Removes the last typed character or digit from whichever input is active; when several
        /// flags are set at once, the order of the checks below decides which input is edited.
        /// </summary>
        private void ExecuteBackspaceCommand()
        {
            // Alphanumeric entry and multiple-order selection share AlphaTypedValue; an empty
            // value is left unchanged, and any "order check does not exist" message is hidden.
            if (AlphaDigitVisible || MultipleOrdersSelectIsVisible)
            {
                if (string.IsNullOrEmpty(AlphaTypedValue) is false)
                {
                    AlphaTypedValue = AlphaTypedValue.Substring(0, AlphaTypedValue.Length - 1);
                    MessageOrderCheckNotExists = false;
                }

            }
            else
            {
                // Credit screen without the value entry: the card-link input and the RFID input
                // are separate fields, each followed by its own confirm guard, and the early
                // return leaves every other field untouched.
                if (CreditViewIsVisible && !CreditValueIsVisible)
                {
                    if (LinkCardIsVisible)
                    {
                        // Like the other branches, this one checks for an empty
                        // TypedValue before calling Substring.
                        if (string.IsNullOrEmpty(TypedValue) is false)
                            TypedValue = TypedValue.Substring(0, TypedValue.Length - 1);
                        CanExecuteConfirmOperationCommand();
                        return;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(RfIdValue) is false)
                        {
                            RfIdValue = RfIdValue.Substring(0, RfIdValue.Length - 1);
                        }
                        CanExecuteConfirmRfIdCommand();
                        return;
                    }
                }
                else
                {
                    // The seller code is held in four one-digit slots and backspace empties the
                    // highest filled slot; with three digits typed, ThirdTypedNumber is cleared
                    // and the first two stay. With all slots empty nothing happens.
                    if (SellerIsVisible)
                    {
                        if (string.IsNullOrEmpty(ForthTypedNumber) is false)
                        {
                            ForthTypedNumber = null;
                            return;
                        }
                        else if (string.IsNullOrEmpty(ThirdTypedNumber) is false)
                        {
                            ThirdTypedNumber = null;
                            return;
                        }
                        else if (string.IsNullOrEmpty(SecondTypedNumber) is false)
                        {
                            SecondTypedNumber = null;
                            return;
                        }
                        else if (string.IsNullOrEmpty(FirstTypedNumber) is false)
                        {
                            FirstTypedNumber = null;
                            return;
                        }
                    }
                    else
                    {
                        // Amount screens behave like a register keypad: backspace shifts the whole
                        // amount one digit to the right instead of deleting a character.
                        if (PaymentIsVisible || PaymentConfirmedIsVisible || SupplyIsVisible || WithdrawalIsVisible || ApplyDiscount || CashierOpeningIsVisible || CashierClosureIsVisible || CreditValueIsVisible || AddSellPriceItemCart || ApplyDiscountItem)
                        {
                            if (PaymentConfirmedIsVisible || PaymentChosen || PaymentChoice || PaymentTermChosen || PaymentEditIsVisible || PaymentTermEditIsVisible || ApplyDiscount || ApplyDiscountItem)
                            {
                                // Trace: 1234.56 formats with N2 as 1,234.56, separators are
                                // stripped to 123456, the last digit is dropped to 12345, the
                                // result is padded to at least three digits and a comma is put
                                // before the last two, giving 123,45. A small value such as 0.05
                                // goes 005, 00, padded to 000, then 0,00.
                                var paymentValue = Convert.ToDouble(PaymentTypedValue);
                                var valueFormatted = $"{paymentValue:N2}".Replace(",", "").Replace(".", "");
                                var endValue = valueFormatted.Substring(0, valueFormatted.Length - 1).PadLeft(3, '0');
                                endValue = endValue.Insert(endValue.Length - 2, ",");
                                PaymentTypedValue = endValue;
                                // The numeric copy is kept in step with the text so later payment
                                // calculations see the shifted amount.
                                PaymentTypValue = Convert.ToDouble(PaymentTypedValue);
                            }
                            else
                            {
                                // Same digit shift, applied to TypedValue for the amount screens
                                // not listed in the condition above, such as supply, withdrawal or
                                // cashier opening.
                                var paymentValue = Convert.ToDouble(TypedValue);
                                var valueFormatted = $"{paymentValue:N2}".Replace(",", "").Replace(".", "");
                                var endValue = valueFormatted.Substring(0, valueFormatted.Length - 1).PadLeft(3, '0');
                                endValue = endValue.Insert(endValue.Length - 2, ",");

                                TypedValue = endValue;
                            }

                            // During cashier closure, the selected balancing payment form's
                            // reported value follows the new typed amount, and the treatment
                            // command receives the same text.
                            if (CashierClosureIsVisible)
                            {
                                SelectBalancingPaymentForm.ReportedValue = Convert.ToDouble(TypedValue);

                                ExecuteTreatmentValueCommand(TypedValue);
                            }

                            // Both guards are re-evaluated, because the amount may have fallen
                            // below what confirming or adding an item needs.
                            CanExecuteConfirmOperationCommand();
                            CanExecuteAddOrRemoveItemCommand();
                        }
                        else
                        {
                            // Plain numeric entry: one character is trimmed and an emptied field
                            // becomes "0", so "7" turns into "0" and the field never goes blank.
                            if (string.IsNullOrEmpty(TypedValue) is false)
                            {
                                TypedValue = TypedValue.Substring(0, TypedValue.Length - 1);
                                TypedValue = string.IsNullOrEmpty(TypedValue) ? "0" : TypedValue;
                            }

                            IsBackspaceCommand = false;
                            MessageOrderCheckNotExists = false;
                        }

                    }


                }
            }
        }

        /// <summary>
        /// Backspace for the consumer CPF/CNPJ field; a null or empty value returns at once.
        /// </summary>
        private void ExecuteBackspaceConsumerCommand()
        {
            if (string.IsNullOrEmpty(CpfCnPjValue))
                return;

            // At length 15 one character is removed and CpfMasked is run on the shorter value; at
            // lengths 5, 9 and 13 two characters are removed at once (9 becomes 7); any other
            // length loses a single character.
            if (CpfCnPjValue.Length == 15)
            {
                CpfCnPjValue = CpfCnPjValue.Substring(0, CpfCnPjValue.Length - 1);
                CpfMasked();
            }
            else if (CpfCnPjValue.Length == 5 || CpfCnPjValue.Length == 9 || CpfCnPjValue.Length == 13)
                CpfCnPjValue = CpfCnPjValue.Substring(0, CpfCnPjValue.Length - 2);
            else
                CpfCnPjValue = CpfCnPjValue.Substring(0, CpfCnPjValue.Length - 1);

        }

        #endregion

        #region Commands Methods
        /// <summary>
        /// Abandons the combo being built: every combo step, selection and grid flag is reset, and
        /// the collections are cleared when they exist.
        /// </summary>
        private void ExecuteCancelCommand()
        {
            CartComboItems?.Clear();
            ComboGrid = false;
            NoCombo = true;
            ComboSelected = null;
            ComboIsSelected = false;
            QuantityItemStepCombo = false;
            ComboOk = false;
            StepComboGrid = false;
            TotalItemSelectedCurrentStep = 0;
            CurrentProductComboStep = null;
            ComboStepEditIsVisible = false;
            ProductsComboStepItemList?.Clear();
            ComboSteps?.Clear();
            // The guards are re-evaluated after the reset so the next-step and add-combo commands
            // reflect that no combo is selected.
            CanExecuteGoNextStep();
            CanExecuteAddComboToCart();
        }

        /// <summary>
        /// Resets the typed value to "0", zeros all three numeric mirrors (payment, general and
        /// sell price) and hides the order-check message.
        /// </summary>
        private void ExecuteClearCommand()
        {
            IsBackspaceCommand = false;
            TypedValue = "0";
            PaymentTypValue = 0;
            TypValue = 0;
            AddSellPriceTypValue = 0;
            MessageOrderCheckNotExists = false;
        }

        /// <summary>
        /// Hides consumer entry and empties the document, resetting _maskedCnPj together with it so
        /// the mask flag matches the empty value.
        /// </summary>
        private void ExecuteClearConsumerCommand()
        {
            ConsumerVisible = false;
            CpfCnPjValue = "";
            _maskedCnPj = false;
        }

        /// <summary>
        /// Applies the typed quantity or price to ItemCartModelSelected. The line is kept, split or
        /// added when the result is worth at least 0.01, and removed otherwise; totals, guards and
        /// product-note state are then refreshed.
        /// </summary>
        private async Task ExecuteConfirmAddOrRemoveItemCommand()
        {
            // The entry panels are hidden and loading is shown before any work, including on the
            // early return for the composition limit.
            AddRemoveItemCart = false;
            DigitQuantityItemCart = false;
            IsLoading = true;

            // Text that cannot be parsed counts as 0, which removes the line below unless a price
            // is being entered or the item is a composition member.
            double value = double.TryParse(TypedValue, out double remainder) ? Convert.ToDouble(TypedValue) : 0;

            // For combo or composition lines, the typed observation is stored on the first cart
            // entry with the same ItemId.
            if (ItemCartModelSelected.IsCombo || ItemCartModelSelected.IsComposition)
            {
                if (CartItems != null && CartItems.Any() && CartItems.FirstOrDefault(n => n.ItemId == ItemCartModelSelected.ItemId) != null)
                {
                    CartItems.FirstOrDefault(n => n.ItemId == ItemCartModelSelected.ItemId).Observation = ItemObservation;
                }

                // A line whose product name equals its combo name is treated as the combo's own
                // line, and its observation is copied to every line sharing that ComboId.
                if (ItemCartModelSelected.ProductName == ItemCartModelSelected.ComboName)
                {
                    foreach (var item in CartItems.Where(n => n.ComboId == ItemCartModelSelected.ComboId))
                    {
                        item.ComboObservation = ItemObservation;
                    }

                }
            }

            // Example: quantity 0.001 at a sell value of 5 gives 0.005, below 0.01, so the line is
            // removed; entering a sell price or editing a composition member always keeps it.
            if (value * ItemCartModelSelected.SellValue >= 0.01 || AddSellPriceItemCart || ItemCartModelSelected.ProductIsCompositionMember)
            {
                if (AddSellPriceItemCart)
                {
                    // A typed sell price below 0.01 falls back to the raw TypedValue.
                    ItemCartModelSelected.SellValue = AddSellPriceTypValue < .01 ? Convert.ToDouble(TypedValue) : AddSellPriceTypValue;
                    AddSellPriceItemCart = false;
                }
                else
                {
                    if (ItemCartModelSelected.ProductIsCompositionMember && OrderCheckIsVisible)
                    {
                        // In order-check mode a composition member may not exceed its allowed
                        // quantity; the alert stays up for about two seconds, and the method then
                        // returns with the cart unchanged.
                        if (!_productService.CheckQuantityProductComposition(CartItems?.ToList(), ItemCartModelSelected, value))
                        {
                            AlertMessage = "Quantidade maximo do item atingido! ";
                            await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);

                            for (int i = 0; i < 2; i++)
                                System.Threading.Thread.Sleep(1000);

                            IsLoading = false;
                            TemporaryAlert = false;
                            return;
                        }
                    }

                    // Split-on-sale items are stored one unit per line, so the selected line keeps
                    // quantity 1 and any extra units are added as clones below.
                    if (!ItemCartModelSelected.IsSplitOnSale)
                        ItemCartModelSelected.Quantity = value;
                    else
                        ItemCartModelSelected.Quantity = 1;

                }

                // Membership is captured before the main-thread dispatch, which adds the line only
                // when it is not already there.
                var hasInCart = CartItems.Any(n => n.ItemId == ItemCartModelSelected.ItemId);

                if (!ItemCartModelSelected.IsSplitOnSale)
                {
                    // CartItems is changed on the main thread through the MvvmCross dispatcher;
                    // the dispatch is not awaited here.
                    Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                    {
                        if (!hasInCart)
                            CartItems.Add(ItemCartModelSelected);

                        UpdatePropertiesFromSelectedItemToCart(ItemCartModelSelected);
                    });
                }
                else if (Math.Abs(value - 1) < 0.01)
                {
                    // A quantity within 0.01 of 1 needs no clones, so only the existing line is
                    // updated.
                    UpdatePropertiesFromSelectedItemToCart(ItemCartModelSelected);
                }
                else
                {
                    // Example: a quantity of 3 runs i = 1 and 2, adding two clones of quantity 1
                    // alongside the selected line; 2.5 also adds two.
                    for (int i = 1; i < value; i++)
                    {
                        var item = (CartModel)ItemCartModelSelected.Clone();

                        if (OrderCheckIsVisible)
                            item.OrderCheckItemId = Guid.NewGuid();

                        // Lookups by ItemId take the first match, so each clone needs a free id;
                        // with ids numbered 1..n, count plus one is the next free one.
                        item.ItemId = CartItems.Count() + 1;
                        CartItems.Add(item);
                        UpdatePropertiesFromSelectedItemToCart(item);
                    }
                }

                // The operation state receives a list copy of the cart at this point.
                OperationState.CartItems = CartItems.ToList();
            }
            else
            {
                // A quantity worth less than 0.01 removes the selected line from the cart.
                CartItems.Remove(ItemCartModelSelected);
            }

            // Totals are recomputed only after the cart has been changed.
            await RefreshValues().ConfigureAwait(false);

            ItemObservation = "";

            // Marks the order as changed and unblocked so the print, block and transfer guards
            // below see the edit.
            ItemsChange = true;
            ChangeBlock = false;
            ChangeExists = true;
            ChangeNotExists = false;

            IsLoading = false;

            CanExecutePrintListCommand();
            CanExecuteBlockOrderCheckCommand();
            CanExecuteTransferOrderCheckCommand();
            ItemObservation = "";
            ProductNoteGridIsVisible = false;
            ProductNoteTypeIsSelected = false;

            // The product-note observations are filled again on a background task, and the current
            // note type is reset to COM.
            await Task.Run(() => FillProductNoteObservation().ConfigureAwait(false)).ConfigureAwait(false);
            ProductNoteTypeCurrent = ProductNoteType.COM;
        }
        #endregion Commands Methods

        /// <summary>
        /// Renumbers ItemId as 1, 2, 3… in list order, which keeps ids contiguous; a null list is
        /// ignored.
        /// </summary>
        private void ReindexCartItemsStepIds(System.Collections.Generic.List<CartModel> cartItems)
        {
            var iterator = 1;
            if (cartItems != null)
            {
                // The loop walks a copy of the list and only updates ItemId on items already in
                // it.
                foreach (var item in cartItems?.ToList())
                {
                    item.ItemId = iterator;
                    iterator++;
                }
            }
        }

        /// <summary>
        /// Copies values from the given line into the first CartItems entry with the same ItemId;
        /// when no entry matches, nothing is copied.
        /// </summary>
        private void UpdatePropertiesFromSelectedItemToCart(CartModel itemCartModelSelected)
        {
            // Order-check mode stamps the line as an active, printable order item with a new
            // OrderCheckItemId, the current time, the current seller and a fixed status colour.
            if (OrderCheckIsVisible)
            {
                if (CartItems != null &&
                    CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId) is not null)
                {
                    CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId).Observation =
                        ItemObservation;
                    CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId).IsActive = true;
                    CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId).PrintOut = true;
                    CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId).OrderCheckItemId =
                        Guid.NewGuid();
                    CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId).OrderCheckItemTime =
                        DateTime.Now;
                    // A seller without an Id is recorded as Guid.Empty.
                    CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId).SellerCode =
                        OperationState.CurrentSeller.Id ?? Guid.Empty;
                    CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId).SellerLogin =
                        OperationState.CurrentSeller.Name;
                    CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId).StatusColor =
                        "#070673";
                    // HasObservation is set only when the line has product notes: it is true when
                    // an observation was typed or any note is required or has a type.
                    if (itemCartModelSelected.ProductNotes != null)
                    {
                        CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId).HasObservation = 
                            !string.IsNullOrEmpty(ItemObservation)
                            || itemCartModelSelected.ProductNotes.Any(n => 
                                n.IsRequired == true
                                    || string.IsNullOrEmpty(n.ProductNoteType) is false);
                    }   
                        
            
                }
                
                // FillCompletedObservation(false) runs in order-check mode even when no matching
                // line was found.
                FillCompletedObservation(false);
            }

            // Quantity, price, discount fields and observation are copied in every mode.
            if (CartItems != null 
                && CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId) is not null)
            {
                CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId).Quantity =
                    itemCartModelSelected.Quantity;
                // TotalValue is |quantity × sell value − discount| rounded to 2 places with
                // banker's rounding: quantity 2 at 4.5 with discount 1 gives 8, and 1 at 0.125
                // gives 0.12. A discount larger than the gross amount still yields a positive
                // total.
                CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId).TotalValue = Math.Abs(
                    Math.Round(itemCartModelSelected.Quantity * itemCartModelSelected.SellValue -
                               itemCartModelSelected.Discount, 2, MidpointRounding.ToEven));
                CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId).Observation =
                    ItemObservation;
                CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId).SellValue =
                    itemCartModelSelected.SellValue;
                CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId).ApplyDiscount =
                    itemCartModelSelected.ApplyDiscount;
                CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId).PercentDiscount =
                    itemCartModelSelected.PercentDiscount;
                CartItems.FirstOrDefault(n => n.ItemId == itemCartModelSelected.ItemId).IsPercentageDiscount =
                    itemCartModelSelected.IsPercentageDiscount;
            }
        }
    }
}
