/*
 * Handles the end of a sale in the cart view model: it filters and orders the payment groups on
 * offer, fills the payment screen with totals, prints TEF receipts, and resets the shared
 * OperationState for the next sale. It also builds the observation text for cart, combo and order
 * check items from each item's observation and its product notes. The command handlers for the
 * supply, withdrawal, cashier opening and closure screens retry a failed print, abort, or save the
 * pending entry. Which screen is open is read from visibility flags such as SupplyIsVisible, and
 * those flags pick the branch in each handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Akavache;
using Draberix.Balance.Application.Services;
using Draberix.Erp.Hub.Model;
using Draberix.OrderCheck.Application;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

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
        #region Payments

        /// <summary>
        /// Keeps only the groups of paymentGroups that at least one payment form in
        /// OperationState.PaymentForms belongs to. These are sorted by name and cash ("DINHEIRO",
        /// any case) goes first. The SemParar group is moved to the front in non-stop mode, or
        /// dropped from the list otherwise. For example, Pix, Dinheiro and Cartão, all in use,
        /// become Dinheiro, Cartão, Pix.
        /// </summary>
        public void CheckPaymentGroups(List<PaymentFormGroupModel> paymentGroups, bool isNonStop, bool isInitialize)
        {
            var listRemove = new List<PaymentFormGroupModel>();
            var listGroups = new List<PaymentFormGroupModel>();
            
            // Runs only while initializing with the SemParar integration switched off; a null
            // Parameterization gives null, which is not equal to false, so it skips this block.
            if (isInitialize && OperationState.Company.Parameterization?.IsSemPararIntegrationEnabled == false)
            {
                var paymentGroupsNonStop = OperationState.PaymentGroups.FirstOrDefault(n => n.IsSemParar);
                if (paymentGroupsNonStop != null)
                {
                    var groups = OperationState.PaymentGroups.OrderBy(n => n.Name).ToList();
                    groups.Remove(paymentGroupsNonStop);
                    OperationState.PaymentGroups?.Clear();
                    groups.ForEach(OperationState.PaymentGroups.Add);
                    // The caller's paymentGroups list is refilled with the same groups through a
                    // main thread dispatch. That dispatch is queued without being awaited.
                    Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                    {
                        if (paymentGroups != null)
                        {
                            paymentGroups?.Clear();
                            groups.ForEach(paymentGroups.Add);
                        }
                    });
                }
            }
               
            
            // Despite its name, listRemove collects the groups to keep: those linked to a payment
            // form through PaymentFormGroupId.
            foreach (var paymentGroup in paymentGroups)
            {
                if (OperationState.PaymentForms != null &&
                    OperationState.PaymentForms?.Count > 0 &&  
                    OperationState.PaymentForms.Exists(n => n.Groups.Any(x => x.PaymentFormGroupId == paymentGroup.Id)))
                {
                    listRemove.Add(paymentGroup);
                }
            }

            var listRemoved = listRemove.OrderBy(n => n.Name).ToList();
            if (listRemoved.Any())
            {
                var cashPayment = listRemoved.FirstOrDefault(n => n.Name.ToUpper() == "DINHEIRO");
                if (cashPayment != null)
                {
                    listRemoved.Remove(cashPayment);
                    listRemoved.Insert(0, cashPayment);
                }
            }

            // Only the first SemParar group found is moved or removed; with none, the non-stop
            // branch leaves PaymentGroups as it was.
            var paymentGroupsSemParar = listRemoved.FirstOrDefault(n => n.IsSemParar);
            // Non-stop mode applies only after initialization; during initialization the else
            // branch runs even when isNonStop is true.
            if (isNonStop && !isInitialize)
            {
                if (paymentGroupsSemParar != null)
                {
                    listRemoved.Remove(paymentGroupsSemParar);
                    listRemoved.Insert(0, paymentGroupsSemParar);
                    PaymentGroups?.Clear();
                    listRemoved.ForEach(PaymentGroups.Add);
                    NonStopPaymentIsVisible = true;
                }
            }
            else
            {
                // Outside non-stop mode the SemParar group is hidden and its button turned off.
                // Only when no such group exists does the list pass to the TEF option filter.
                if (paymentGroupsSemParar != null)
                {
                    listRemoved.Remove(paymentGroupsSemParar);
                    PaymentGroups?.Clear();
                    listRemoved.ForEach(PaymentGroups.Add);
                    NonStopPaymentIsVisible = false;
                }
                else
                {
                    FilterPaymentsTefOptions(listRemoved);
                }
            }
        }

        /// <summary>
        /// Always raises the error dialog. The cancellation warning text is set only when going
        /// back; otherwise whatever message was already in TypedMessage is shown.
        /// </summary>
        private void ShowTefAlert(bool goBack)
        {
            ApplicationError = true;
            
            if (goBack)
            {
                TypedMessage = "Todos os pagamentos realizados, inclusive com o serviço TEF, serão cancelados.";
                QuestionMessage = "Deseja continuar?";
            }
        }

        /// <summary>
        /// Stops the loading indicator and shows the fiscal error message under the "Venda" title
        /// so the operator can retry finishing the sale.
        /// </summary>
        private void TryAgainSaleComplete(FiscalResult fiscalResult)
        {
            IsLoading = false;
            Title = "Venda";
            TypedMessage = fiscalResult.ErrorMessage;
            MessageBoxError = true;
        }
        
        /// <summary>
        /// Recomputes what is still owed and refreshes the payment keypad, defaulting to the first
        /// payment form when none is selected.
        /// </summary>
        private void FillPaymentConfirmedView()
        {
            if (SelectPaymentForm == null)
            {
                SelectPaymentForm = PaymentForms.FirstOrDefault();
            }
            // A payment with a null Value counts as zero.
            TotalPayments =  OperationState.CurrentPayments.Sum(n => n.Value ?? 0);
            TypedValueSelected = true;
            // The cart total is items plus addition minus promotion and coupon discounts, rounded
            // to 2 places with banker's rounding, then made positive. For example, 50 + 5 - 3 - 2
            // gives 50.
            TotalCart = Math.Abs(Math.Round(OperationState.CartItems.Sum(n => n.TotalValue) + OperationState.CurrentAddition -
                                            OperationState.PromotionsDiscount - OperationState.CurrentDiscountCoupon,
                2, MidpointRounding.ToEven));
            // MissingValue keeps its sign: with 50 due and 60 paid it is -10, PaymentTypedValue is
            // "-10", and PaymentTypValue is 10.
            MissingValue = TotalCart - TotalPayments;
            PaymentTypedValue = (TotalCart - TotalPayments).ToString();
            PaymentTypValue = Math.Abs(Math.Round((TotalCart - TotalPayments), 2, MidpointRounding.ToEven));
            
            if (SelectPaymentForm != null && SelectPaymentForm.Name.ToUpper() == "DINHEIRO")
            {
                MoneyChangeButtonList?.Clear();
                // PaymentTypedValue was written by ToString and is read back by double.Parse, both
                // with the current culture. It is not rounded, so the change suggestions are built
                // from the exact remaining amount.
                _saleService.GenerateCacheExchangeList(double.Parse(PaymentTypedValue)).ToList().ForEach(
                    MoneyChangeButtonList.Add);
                MoneyChangeSuggestionsIsVisible = true;
            }
            
            // Called last so the keypad and confirm buttons see the new values.
            CanExecuteAddNumberCommand();
            CanExecuteBackspaceCommand();
            CanExecuteConfirmOperationCommand();
        }

        #endregion

        /// <summary>
        /// Starts a fresh sale: new sale models, zeroed change and discounts, remote printer and
        /// package errors reported again, and the TEF transaction flag cleared, before the cart
        /// itself is cleared.
        /// </summary>
        public async Task ResetOperationState()
        {
            OperationState.CurrentSale = new SaleModel();
            OperationState.CurrentSales = new List<SaleModel>();
            OperationState.CurrentChange = 0;
            OperationState.CurrentObservationSale = "";
            OperationState.CurrentDiscountCoupon = 0;
            OperationState.CurrentPercentDiscountCoupon = 0;
            OperationState.CurrentDiscountOrderChecks = 0;
            OperationState.ShowRemotePrinterError = true;
            OperationState.ShowOrderPackageError = true;
            OperationState.IsCompleteTefTransaction = false;
            // ResetCurrentSale keeps CurrentOrderCheck and CustomerCardId while a customer credit
            // is in progress, so they are still set when ExecuteLinkOrderCheck runs below.
            ResetCurrentSale();
            // With ConfigureAwait(false), the code after this await may run off the UI thread.
            await RefreshValues().ConfigureAwait(false);
            
            if (OperationState.CustomerCreditInProgress) 
            {
                await ExecuteLinkOrderCheck();
            }
        }
        
        /// <summary>
        /// Clears the cart, payments, consumer, discounts, addition, service charge, seller,
        /// observation and typed values. Collections are cleared in place, not replaced, so
        /// bindings to them remain.
        /// </summary>
        public void ResetCurrentSale()
        {
            CartItemsCopy?.Clear();
            CartItemsOrderCheckMap?.Clear();
            CartItemsCurrentOrderCheck?.Clear();
            OperationState.CurrentPayments?.Clear();
            
            OperationState.CartItems?.Clear();
            Payments?.Clear();
            CartItems?.Clear();
            TotalCartValueCurrent = 0;
            TotalCartValue = 0;
            TotalCartItems = 0;
            CpfCnPjValue = "";
            ConsumerVisible = false;
            ConsumerNameTypedValue = "";
            OperationState.CurrentConsumer = new ConsumerModel();
            SetConsumerCpfCnPj();
            SetConsumerName();
            Discount = 0;
            DiscountApplied = false;
            PromotionDiscount = 0;
            OperationState.CurrentPayments?.Clear();
            OperationState.CurrentChange = 0;
            OperationState.CurrentObservationSale = "";
            OperationState.CurrentDiscountCoupon = 0;
            OperationState.CurrentPercentDiscountCoupon = 0;
            OperationState.CurrentDiscountOrderChecks = 0;
            OperationState.CurrentOrderChecksSelected?.Clear();
            // An order check and card id tied to a customer credit in progress survive the reset;
            // otherwise they are replaced with empty values.
            OperationState.CurrentOrderCheck =
                OperationState.CustomerCreditInProgress ? OperationState.CurrentOrderCheck : new OrderCheckModel();
            OperationState.CurrentOrderCheckItens?.Clear();
            OperationState.CurrentSeller = null;
            OperationState.CustomerCardId = OperationState.CustomerCreditInProgress ? OperationState.CustomerCardId : "";
            OperationState.PromotionsDiscount = 0;
            Discount = 0;
            OrderCheckTitleIsVisible = false;
            OrderChecksTitle = "";
            SelectServiceCharge = null;
            AdditionApplied = false;
            OperationState.CurrentAddition = 0;
            // Re-evaluated after the cart is emptied so the go-to-payment command reflects the
            // empty cart.
            CanExecuteGoToPaymentCommand();
            Observation = "";
            OperationState.CurrentObservationSale = "";
            TypedValue = "";
            PaymentTypedValue = "0";
            PaymentTypValue = 0;
            _paymentTransactionCloudId = "";
            TipToWaiterValue = 0;
        }
        
        /// <summary>
        /// Prints the TEF receipt at _invoiceCount, moves the index on, and asks whether to print
        /// the customer copy. _invoiceCount must be below TefInvoices.Count, or the indexer throws.
        /// </summary>
        public void PrintInvoices()
        {
            _posPrinterService.PrintInvoice(OperationState.TefInvoices[_invoiceCount]);
            _invoiceCount++;
            IsLoading = false;
            TefMessage = false;
            ApplicationTefError = true;
            TypedMessage = "COMPROVANTE TEF";
            QuestionMessage = "IMPRIMIR VIA CLIENTE?";
            Task.Delay(200).ConfigureAwait(false);
        }

        /// <summary>
        /// Prints the receipt at the current index. With two receipts, PrintInvoices prints index 0
        /// and this prints index 1, which is the last, so the TEF dialogs close.
        /// </summary>
        public void PrintInvoiceClient()
        {
            _posPrinterService.PrintInvoice(OperationState.TefInvoices[_invoiceCount]);

            if (OperationState.TefInvoices.Count - 1 == _invoiceCount)
            {
                IsLoading = false;
                TefMessage = false;
                ApplicationTefError = false;
                Task.Delay(200).ConfigureAwait(false);
            }
            else
            {
                // With more receipts left, the index advances and the TEF message asks for OK to
                // print the establishment copy.
                IsLoading = false;
                _invoiceCount++;
                ApplicationTefError = false;
                TefMessage = true;
                TypedMessage = "COMPROVANTE TEF";
                QuestionMessage = "PRESSIONE 'OK' PARA IMPRIMIR VIA ESTABELECIMENTO!";
                Task.Delay(200).ConfigureAwait(false);
            }
        }

        #region Observation
        
        /// <summary>
        /// Builds CompletedObservation as the observation followed by "type name" for each note
        /// with a type, joined by "; ". For example, an empty observation with notes Extra Cheese
        /// and No Onion gives "Extra Cheese; No Onion". StepComboGrid wins over isCombo.
        /// </summary>
        public void FillCompletedObservation(bool isCombo)
        {
            if (StepComboGrid)
            {
                ItemCartComboModelSelected.CompletedObservation = ItemCartComboModelSelected.Observation;
                if (ItemCartComboModelSelected.ProductNoteList != null)
                {
                    foreach (var productNote in ItemCartComboModelSelected.ProductNoteList)
                    {
                        if (!string.IsNullOrEmpty(productNote.ProductNoteType))
                        {
                            // The separator is added only once the text is non-empty. A null
                            // Observation therefore gets no leading "; ", and concatenating onto
                            // null yields just the note.
                            ItemCartComboModelSelected.CompletedObservation += (!string.IsNullOrEmpty(ItemCartComboModelSelected.CompletedObservation) ? "; " : "") +
                                productNote.ProductNoteType +
                                " " + productNote.ProductNoteName;
                        }
                    }
                }

                // The combo step item with the same Index receives the built text, so the grid row
                // shows it.
                if (CartComboStepItems != null && CartComboStepItems.FirstOrDefault(x => x.Index == ItemCartComboModelSelected.Index) != null)
                {
                    CartComboStepItems.FirstOrDefault(x => x.Index == ItemCartComboModelSelected.Index).CompletedObservation =
                        ItemCartComboModelSelected.CompletedObservation;

                    return;
                }
            }
            else if (isCombo)
            {
                // Same building as the step grid, copied into the CartComboItems entry with the
                // same Index.
                ItemCartComboModelSelected.CompletedObservation = ItemCartComboModelSelected.Observation;
                if (ItemCartComboModelSelected.ProductNoteList != null)
                {
                    foreach (var productNote in ItemCartComboModelSelected.ProductNoteList)
                    {
                        if (!string.IsNullOrEmpty(productNote.ProductNoteType))
                        {
                            ItemCartComboModelSelected.CompletedObservation += (!string.IsNullOrEmpty(ItemCartComboModelSelected.CompletedObservation) ? "; " : "") +
                                                                               productNote.ProductNoteType +
                                                                               " " + productNote.ProductNoteName;
                        }
                    }
                }
                
                if (CartComboItems != null && CartComboItems.FirstOrDefault(x => x.Index == ItemCartComboModelSelected.Index) != null)
                {
                    CartComboItems.FirstOrDefault(x => x.Index == ItemCartComboModelSelected.Index).CompletedObservation =
                        ItemCartComboModelSelected.CompletedObservation;
        
                    return;
                }
            }
            else
            {
                // Plain cart items use ProductNotes and are matched in CartItems by ItemId rather
                // than by Index.
                ItemCartModelSelected.CompletedObservation = ItemCartModelSelected.Observation;
                if (ItemCartModelSelected.ProductNotes != null)
                {
                    foreach (var productNote in ItemCartModelSelected.ProductNotes)
                    {
                        if (!string.IsNullOrEmpty(productNote.ProductNoteType))
                        {
                            ItemCartModelSelected.CompletedObservation += (!string.IsNullOrEmpty(ItemCartModelSelected.CompletedObservation) ? "; " : "") +
                                                                               productNote.ProductNoteType +
                                                                               " " + productNote.ProductNoteName;
                        }
                    }
                }

                if (CartItems != null && CartItems.FirstOrDefault(n => n.ItemId == ItemCartModelSelected.ItemId) != null)
                {
                    CartItems.FirstOrDefault(n => n.ItemId == ItemCartModelSelected.ItemId).CompletedObservation =
                        ItemCartModelSelected.CompletedObservation;
                }
            }
        }

        /// <summary>
        /// Fills CompletedObservation for each item of the order check map or of the current order
        /// check. The chosen collection must not be null, or the foreach throws.
        /// </summary>
        public void FillCompletedObservationItemsOrderCheck(bool isOrderCheckMap)
        {
            foreach (var item in isOrderCheckMap ? CartItemsOrderCheckMap : CartItemsCurrentOrderCheck)
            {
                // A null observation becomes "", so the first note is appended without a
                // separator.
                item.CompletedObservation = !string.IsNullOrEmpty(item.Observation) ? item.Observation : "";
                if (item.ProductNotes != null)
                {
                    foreach (var productNote in item.ProductNotes)
                    {
                        if (!string.IsNullOrEmpty(productNote.ProductNoteType))
                        {
                            item.CompletedObservation += (!string.IsNullOrEmpty(item.CompletedObservation) ? "; " : "") +
                                                               productNote.ProductNoteType +
                                                               " " + productNote.ProductNoteName;
                        }
                    }
                }
                
                // Only items of the current order check are mirrored into CartItemsCopy, matched
                // by OrderCheckItemId; map items are not.
                if (!isOrderCheckMap && CartItemsCopy != null && CartItemsCopy.Any() && CartItemsCopy.FirstOrDefault(n => n.OrderCheckItemId == item.OrderCheckItemId) != null)
                {
                    CartItemsCopy.FirstOrDefault(n => n.OrderCheckItemId == item.OrderCheckItemId).CompletedObservation =
                        item.CompletedObservation;
                }
            }
        }
        #endregion


        #region Commands

        public MvxAsyncCommand TryAgainCommand { get; }
        public MvxAsyncCommand CancellationCommand { get; }
        public MvxAsyncCommand AbortOperationCommand { get; }

        /// <summary>
        /// A typed value that cannot be parsed, or one that is zero or below, does nothing apart
        /// from briefly showing the loading indicator.
        /// </summary>
        private async Task ExecuteConfirmSupplier()
        {
            double dTypedValue;

            // Text that does not parse gives 0, which the check below treats like a non-positive
            // value.
            dTypedValue = double.TryParse(TypedValue, out dTypedValue) ? Convert.ToDouble(TypedValue) : 0;

            IsLoading = true;
            // Yields briefly after IsLoading is set, before the supply work goes on.
            await Task.Delay(5);

            if (dTypedValue > 0)
            {
                // Missing company or point of sale ids fall back to 0 and Guid.Empty; the supply
                // is stamped with the opening's movement date and the current UTC time.
                var supplyModel = new SupplyModel()
                {
                    Id = Guid.NewGuid(),
                    CashierOpeningId = OperationState.CurrentCashierOpening.Id,
                    Value = dTypedValue,
                    CompanyId = OperationState.Company.SimplifiedId ?? 0,
                    MovementDate = OperationState.CurrentCashierOpening.MovementDate,
                    EmissionDate = DateTime.UtcNow,
                    PointOfSaleId = OperationState.Pos.Id ?? Guid.Empty,
                    OperatorId = OperationState.CurrentCollaborator.Id ?? Guid.Empty
                };

                // The supply is added before printing, so the count passed to the printer includes
                // it; after two earlier supplies it is 3.
                if (OperationState.CurrentSupplies != null)
                {
                    OperationState.CurrentSupplies.Add(supplyModel);
                }
                else
                {
                    OperationState.CurrentSupplies = new List<SupplyModel> { supplyModel };
                }

                var printSuccess = await _posPrinterService.PrintSupply(supplyModel, OperationState.Company,
                    OperationState.Pos,
                    OperationState.CurrentCollaborator,
                    OperationState.CurrentSupplies.Count,
                    OperationState.CurrentCashierOpening);
                
                // On a failed print the supply stays in the list and the entry is not saved. The
                // try-again and abort handlers then remove it with Last().
                if(!printSuccess)
                {
                    IsLoading = false;
                    ShowPrintError();
                    return;
                }
                // Saving happens only after a successful print, then the default screen is
                // restored.
                await Task.Run(() => SaveSupplier().ConfigureAwait(false)).ConfigureAwait(false);
                SetDefaultScreen();
            }
            else
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Retries the failed print on whichever screen is open. Supply and withdrawal drop the
        /// unsaved entry, so confirming again adds it once, and clear the loading state. The
        /// opening and closure screens save only after the print succeeds.
        /// </summary>
        private async Task ExecuteTryAgainCommand()
        {
            IsLoading = true;
            await Task.Delay(5);

            // The work runs on a pool thread, so the view model properties set here change off the
            // UI thread.
            await Task.Run(async() => 
            {
                if (SupplyIsVisible)
                {
                    // Last() needs the entry added by the failed confirm; an empty list would
                    // throw.
                    OperationState.CurrentSupplies.Remove(OperationState.CurrentSupplies.Last());
                    OptionScreenIsVisible = false;
                    IsLoading = false;
                }
                else if (WithdrawalIsVisible)
                {
                    OperationState.CurrentWithdrawals.Remove(OperationState.CurrentWithdrawals.Last());
                    OptionScreenIsVisible = false;
                    IsLoading = false;
                }
                else if (CashierOpeningIsVisible)
                {
                    var printSuccess = await _posPrinterService.PrintCashierOpening(OperationState.CurrentCashierOpening,
                        OperationState.Company,
                        OperationState.Pos,
                        OperationState.CurrentCollaborator);

                    if (printSuccess)
                    {
                        await SaveCashierOpening();
                    }
                    else
                    {
                        IsLoading = false;
                    }
                }
                else if (CashierClosureIsVisible)
                {
                    // The closure reprint reads _oldOperationState rather than OperationState.
                    var printSuccess = await _posPrinterService.PrintCashierClosure(_oldOperationState.Company,
                        _oldOperationState.Pos,
                        _oldOperationState.CurrentCollaborator,
                        _oldOperationState.CurrentCashierOpening,
                        _oldOperationState.CurrentCashierClosure,
                        _oldOperationState.CurrentCashierClosureCustomerCredit);

                    if (printSuccess)
                    {
                        await SaveCashierBalancing();
                    }
                    else
                    {
                        IsLoading = false;
                    }
                }
            });
        }

        /// <summary>
        /// Drops the pending entry of the open screen without saving it, closes that screen, and
        /// returns to the default screen.
        /// </summary>
        private async Task ExecuteAbortOperationCommand()
        {
            if (SupplyIsVisible)
            {
                OperationState.CurrentSupplies.Remove(OperationState.CurrentSupplies.Last());
                SupplyIsVisible = false;
            }
            else if (WithdrawalIsVisible)
            {
                OperationState.CurrentWithdrawals.Remove(OperationState.CurrentWithdrawals.Last());
                ObservationScreen = false;
                WithdrawalIsVisible = false;
            }
            else if (CashierOpeningIsVisible)
            {
                // The abandoned opening is replaced by an empty one marked closed.
                OperationState.CurrentCashierOpening = new CashierOpeningModel()
                    {Status = CashierOpeningModel.CashierStatus.Close};
                CashierOpeningIsVisible = false;
            }
            else if (CashierClosureIsVisible)
            {
                // Both closure models are emptied before going back, so nothing from the abandoned
                // closure is kept.
                OperationState.CurrentCashierClosure = new CashierClosureModel();
                OperationState.CurrentCashierClosureCustomerCredit = new CashierClosureModel();
                GoBackCommand.Execute();
            }

            // Runs for every screen, including when none of the flags is set.
            OptionScreenIsVisible = false;
            IsLoading = false;
            
            await Task.Delay(1);
            SetDefaultScreen();
        }

        /// <summary>
        /// Saves the pending entry of whichever screen is open without trying the print again, then
        /// returns to the default screen.
        /// </summary>
        private async Task ExecuteCancellationCommand()
        {
            if (SupplyIsVisible)
            {
                await SaveSupplier();
            }
            else if (WithdrawalIsVisible)
            {
                await SaveWithdrawal();
            }
            else if (CashierOpeningIsVisible)
            {
                await SaveCashierOpening();
            }
            else if (CashierClosureIsVisible)
            {
                await SaveCashierBalancing();
            }

            SetDefaultScreen();
        }

        #endregion
    }
}
