/*
 * Command handlers for the point-of-sale cart screen: confirming notes on combo items, editing
 * quantities, going back through marketing classifications, advancing combo steps, dismissing
 * notification dialogs, switching to fiscal (cart) mode and filtering products by barcode or name.
 * The handlers share the view model's state: visibility flags such as OrderCheckIsVisible,
 * OrderCheckMapIsVisible and PaymentConfirmedIsVisible, the dialog texts in TypedMessage and
 * QuestionMessage, and the CurrentItems collection bound to the product grid. Which path a handler
 * takes often depends on which of these flags is set or on the exact dialog text. Changes to
 * CurrentItems are made through the MvvmCross main-thread dispatcher. Afterwards the handlers call
 * the related CanExecute or RaiseCanExecuteChanged methods so that bound buttons update.
 */
using Akavache;
using Draberix.Balance.Application;
using Draberix.Erp.Hub.Model;
using Draberix.Fiscal.Application;
using Draberix.OrderCheck.Application;
using Draberix.Payment.Application;
using Draberix.Printer.Application;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        /// <summary>
        /// Closes the note panels and copies the selected combo item's note list and observation
        /// onto the entry with the same Index. The target is CartComboStepItems while the step grid
        /// is shown and CartComboItems otherwise. HasObservation is true when an observation was
        /// typed, or else when any note is required or has a type. For example, an empty
        /// observation and one optional note whose type is "X" still give true.
        /// </summary>
        private async Task ExecuteConfirmAddObservationItemComboCommand()
        {
            AddObservationItemComboCart = false;

            ProductNoteGridIsVisible = false;
            ProductNoteTypeIsSelected = false;

            await Task.Run(() => FillProductNoteObservation().ConfigureAwait(false)).ConfigureAwait(false);

            ProductNoteTypeCurrent = ProductNoteType.COM;

            if (StepComboGrid)
            {
                if (CartComboStepItems != null)
                {
                    CartComboStepItems.FirstOrDefault(n => n.Index == ItemCartComboModelSelected.Index)
                        .ProductNoteList = ItemCartComboModelSelected.ProductNoteList;
                    CartComboStepItems.FirstOrDefault(n => n.Index == ItemCartComboModelSelected.Index)
                        .Observation = ItemObservation;

                    // HasObservation is recomputed only when a note list exists, so with a null
                    // list the item keeps its earlier flag.
                    if (ItemCartComboModelSelected.ProductNoteList != null)
                    {
                        CartComboStepItems.FirstOrDefault(n => n.Index == ItemCartComboModelSelected.Index)
                            .HasObservation = 
                                !string.IsNullOrEmpty(ItemObservation) ? true
                                : ItemCartComboModelSelected.ProductNoteList.Any(n => n.IsRequired 
                                                    || !string.IsNullOrEmpty(n.ProductNoteType));
                    }
                }
            }
            else
            {
                // Unlike the step branch, this branch first checks that an entry with the selected
                // Index exists, so a missing entry is skipped.
                if (CartComboItems != null && CartComboItems.FirstOrDefault(n => n.Index == ItemCartComboModelSelected.Index) != null)
                {
                    CartComboItems.FirstOrDefault(n => n.Index == ItemCartComboModelSelected.Index)
                        .ProductNoteList = ItemCartComboModelSelected.ProductNoteList;
                    CartComboItems.FirstOrDefault(n => n.Index == ItemCartComboModelSelected.Index)
                        .Observation = ItemObservation;

                    if (ItemCartComboModelSelected.ProductNoteList != null)
                    {
                        CartComboItems.FirstOrDefault(n => n.Index == ItemCartComboModelSelected.Index)
                            .HasObservation =
                                !string.IsNullOrEmpty(ItemObservation) ? true
                                : ItemCartComboModelSelected.ProductNoteList.Any(n => n.IsRequired
                                                    || !string.IsNullOrEmpty(n.ProductNoteType));
                    }
                }
            }

            // While an order check is open, its completed-observation data is refilled as well.
            if (OrderCheckIsVisible)
                FillCompletedObservation(true);

            // Both combo selection commands are re-evaluated because the item's note state has
            // just changed.
            SelectItemToComboStepCart.RaiseCanExecuteChanged();
            SelectItemToComboCart.RaiseCanExecuteChanged();
        }

        private void ExecuteEnterQuantityItemToCart()
        {
            // Opens the numeric entry for the item quantity and marks the typed value as selected,
            // so the next digits go to TypedValue.
            DigitQuantityItemCart = true;

            TypedValueSelected = true;
        }

        private void ExecuteGoBackMarketingClassificationCommand()
        {
            // Returns the product grid to the top-level categories by clearing the navigation
            // stack and restoring the saved list.
            RootClassificationText = "Categorias";

            NavigationStack?.Clear();

            Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>()
                .ExecuteOnMainThreadAsync(() =>
                {
                    CurrentItems?.Clear();
                    // ToList takes a snapshot of the backup before its items are added to
                    // CurrentItems. A null backup leaves the grid empty.
                    CurrentItemsBkp?.ToList().ForEach(CurrentItems.Add);
                }, true);

            // Shows the "all classifications" filter as selected and hides its icon.
            FilterAllClassificationsIcon = false;
            FilterAllClassifications = true;
        }

        private void ExecuteGoBackOperatorCommand()
        {
            InitializeProperty();
        }

        private async Task ExecuteGoNextStep()
        {
            // IsLoading stays set while the step is confirmed or advanced.
            IsLoading = true;

            Task.Delay(5);

            // In step-edit mode the edited step is confirmed. Otherwise the item counter for the
            // current step is reset and GoLastComboStep(false, true) moves to the next step.
            if (ComboStepEditIsVisible)
            {
                await ExecuteConfirmAlterStepCombo();
            }
            else
            {
                TotalItemSelectedCurrentStep = 0;
                await GoLastComboStep(false, true);
            }

            // Re-evaluates the next-step and add-combo commands against the new step state.
            CanExecuteGoNextStep();
            CanExecuteAddComboToCart();

            IsLoading = false;

            Task.Delay(5);
        }

        private void ExecuteRemoveQuantityFromCartCommand()
        {
            // An unparsable TypedValue counts as 0, so the result becomes "-1". The value is
            // rounded to a whole number and written with pt-BR formatting. For example, "3"
            // becomes "2".
            var quantity = double.TryParse(TypedValue, out _) ? Convert.ToDouble(TypedValue) : 0;
            TypedValue = Math.Round(quantity - 1, 0).ToString(new CultureInfo("pt-BR"));

            CanExecuteRemoveQuantityFromCartCommand();
        }

        private async void ExecuteRemoveQuantityFromComboCommand()
        {
            // Lowers the selected combo quantity by one, then re-checks whether another decrement
            // is allowed.
            QuantityItemSelected -= 1;

            CanExecuteRemoveQuantityFromComboCommand();

            await Task.Delay(5);
        }

        /// <summary>
        /// Dismisses the current dialog and undoes or completes whatever it was asking about. The
        /// checks run in order and the first match wins: payment/NSU message text, then the
        /// retry-print and close-cashier questions, then the screen flags (cashier closure, payment
        /// confirmed, payment finished, order check, order check map), then a general fallback.
        /// </summary>
        private async Task ExecuteCancelNotificationCommand()
        {
            if (!string.IsNullOrEmpty(TypedMessage))
            {
                // Texts mentioning "pagamentos" or "nsu" only clear the dialog and return before
                // any screen-specific handling. The match is case-sensitive.
                if (TypedMessage.Contains("pagamentos") || TypedMessage.Contains("nsu"))
                {
                    TypedMessage = "";
                    QuestionMessage = "";
                    ApplicationError = false;
                    return;
                }
            }

            // Declining the reprint question drops the pending unprinted sales by replacing the
            // list with an empty one.
            if (QuestionMessage == "Tentar imprimir cupons novamente?")
            {
                ApplicationError = false;
                UnprintedSales = new List<SaleModel>();
            }
            else if (QuestionMessage == "Deseja fechar o caixa mesmo assim?")
            {
                TypedMessage = "";
                QuestionMessage = "";
                ApplicationError = false;
            }
            else if (CashierClosureIsVisible)
            {
                // On the cashier closure screen, cancelling only withdraws the confirmation of the
                // reported value.
                ConfirmationReportedValue = false;
            }
            else if (PaymentConfirmedIsVisible)
            {
                // After a failed payment, the operation state is reset and every payment panel and
                // TEF failure flag is cleared before CancelCouponsTef(false, null) runs. Without a
                // failure, cancelling hides the tip screen and still confirms the operation.
                if (_paymentFailure)
                {
                    await ResetOperationState();

                    PaymentConfirmedIsVisible = false;

                    MoneyChangeSuggestionsIsVisible = false;

                    PaymentIsVisible = false;
                    ChoosePaymentIsVisible = false;
                    ChoosePaymentTermIsVisible = false;
                    MessageBoxError = false;
                    _paymentFailure = false;
                    _paymentFailureContainsTef = false;
                    CancelCouponsTef(false, null);
                }
                else
                {
                    TipToWaiterIsVisible = false;

                    await ExecuteConfirmOperationCommand();
                }
            }
            else if (PaymentFinishedIsVisible)
            {
                // TEF invoices are stepped through one at a time with _invoiceCount. At the last
                // index the TEF message closes; otherwise the counter advances and the message
                // stays up. For example, with 3 invoices a count of 0 becomes 1 and the message is
                // kept, while a count of 2 closes it.
                if (OperationState.TefInvoices.Count - 1 == _invoiceCount)
                {
                    TefMessage = false;
                    ApplicationTefError = false;
                    await Task.Delay(200).ConfigureAwait(false);
                }
                else
                {
                    _invoiceCount++;
                    TefMessage = true;
                    ApplicationTefError = false;
                    await Task.Delay(200).ConfigureAwait(false);
                }
            }
            else if (OrderCheckIsVisible)
            {
                ApplicationError = false;
                IsLoading = false;

                SelectServiceCharge = null;

                // In an open order check, a pending combo removal is abandoned by clearing the
                // flag and the selected item.
                if (_removeCombo)
                {
                    _removeCombo = false;
                    ItemCartModelSelected = null;
                }
                else if (TypedMessage.Contains("Erro ao imprimir a conta!") ||
                    TypedMessage.Contains("Erro ao imprimir o cancelamento!"))
                {
                    // After a bill or cancellation print error, the values are refreshed and the
                    // operation state saved, then the screen returns to the order check map.
                    OrderChecksLinkedIsVisible = false;

                    CartViewBackColor = "#FF303030";
                    RefreshOrderCheckView();

                    await RefreshValues().ConfigureAwait(false);

                    await Task.Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false)).ConfigureAwait(false);

                    OrderCheckIsVisible = false;
                    OrderCheckMapIsVisible = true;

                    IsLoading = false;
                }
            }
            else if (OrderCheckMapIsVisible)
            {
                // Cancelling a digit pad whose title contains "Fechar" refreshes the map and
                // returns to the default screen. The order center is the exception: it is left in
                // place.
                if (!string.IsNullOrEmpty(DigitTitle) && DigitTitle.Contains("Fechar"))
                {
                    CartViewBackColor = "#FF303030";
                    RefreshOrderCheckView();

                    await RefreshValues().ConfigureAwait(false);

                    DigitVisible = false;
                    AlphaDigitVisible = false;
                    ApplicationError = false;
                    IsLoading = false;

                    if (OperationState.DefaultScreen != DefaultScreenOptions.OrderCenter)
                        SetDefaultScreen();

                    return;
                }

                // When the order check server cannot be reached, the screen falls back to local
                // sale. Ordercheck movement data is flagged for refilling unless the POS is a
                // Nano. The default screen becomes CartView and fiscal mode is entered, except on
                // order-check-only POS units.
                if (TypedMessage == "Sem conexão com o servidor de comandas/mesas!")
                {
                    OrderChecksLinkedIsVisible = false;
                    ApplicationError = false;
                    IsLoading = true;
                    DigitVisible = false;
                    AlphaDigitVisible = false;

                    NeedToFillOrdercheckMovimentData = !IsPosNano() ? true : false;

                    if (!OperationState.PosOnlyOrderCheck)
                    {
                        OperationState.DefaultScreen = DefaultScreenOptions.CartView;

                        await ExecuteGoToFiscalModeCommand();
                    }

                    if (OperationState.DefaultScreen != DefaultScreenOptions.OrderCheckDigit ||
                        OperationState.DefaultScreen != DefaultScreenOptions.CloseOrderCheck)
                        SetDefaultScreen();

                    IsLoading = false;
                    return;
                }

                // The reprocessing notice clears the reprocessing flag and, with no return,
                // continues into the shared cleanup below.
                if (TypedMessage == "Reprocessamento de vendas \nVocê será redirecionado para o login de colaborador")
                {
                    OperationState.ReprocessingSales = false;
                    IsNotReprocessingSales = true;
                }
                else if (TypedMessage.Contains("Cartão/Mesa em pagamento."))
                {
                    ApplicationError = false;
                    IsLoading = false;
                    DigitVisible = false;
                    AlphaDigitVisible = false;

                    SetDefaultScreen();
                    return;
                }
                else if (_transferCombo)
                {
                    _transferCombo = false;

                    ApplicationError = false;

                    return;
                }

                // Shared cleanup: hides the linked checks, zeroes their total, clears the
                // selection and resets the transfer objects.
                OrderChecksLinkedIsVisible = false;

                TotalOrdersValue = 0;
                OrderChecksSelected?.Clear();

                ApplicationError = false;

                await Task.Run(() => ResetObjectsTransfer().ConfigureAwait(false)).ConfigureAwait(false);
            }
            else
            {
                // With no special screen shown, certain message texts only close the dialog and
                // return.
                if (TypedMessage.Contains("reimprimir"))
                {
                    TypedMessage = "";
                    QuestionMessage = "";
                    ApplicationError = false;
                    ReprintSalesVisible = false;

                    return;
                }
                else if (TypedMessage == "Não foi possível confirmar as alterações na comanda/mesa!")
                {
                    TypedMessage = "";
                    QuestionMessage = "";
                    ApplicationError = false;
                    return;
                }
                else if (TypedMessage == "Deseja Emitir esta nota em Contingência?")
                {
                    // Declining contingency passes the current NFC-e receipt number to
                    // GoBackNfCeReceiptNumber and stores the number it returns as the current one.
                    var invoice = _saleService.GoBackNfCeReceiptNumber(OperationState.CurrentNfceReceiptNumber);
                    OperationState.CurrentNfceReceiptNumber = invoice;
                    TypedMessage = "";
                    QuestionMessage = "";
                    ApplicationError = false;
                    return;
                }

                // The general dismissal clears the logout, error, drawer and loading flags before
                // the combo and reprocessing cases below.
                LogOutRequested = false;
                ApplicationError = false;
                OpenDrawerError = false;
                IsLoading = false;

                if (_removeCombo)
                {
                    _removeCombo = false;
                    ItemCartModelSelected = null;
                }
                else if (TypedMessage == "Reprocessamento de vendas \nVocê será redirecionado para o login de colaborador")
                {
                    OperationState.ReprocessingSales = false;
                    IsNotReprocessingSales = true;
                }
            }
        }

        private async Task ExecuteGoToFiscalModeCommand()
        {
            // Leaving the order check map switches the background to the default blue and
            // refreshes the view and values before entering cart status.
            if (OrderCheckMapIsVisible)
            {
                OrderCheckMapIsVisible = false;

                CartViewBackColor = "#4267B2"; ///Azul Padrão

                RefreshOrderCheckView();

                await RefreshValues().ConfigureAwait(false);
            }

            IsLoading = true;

            OperationState.Status = OperationStateStatus.Cart;

            IsOrderModeSelected = false;

            // The order check map menu is enabled only when the company parameterization enables
            // order checks; a null parameterization gives false.
            MenuToOrderCheckMapIsEnable = OperationState.Company.Parameterization?.IsOrderCheckEnabled == true;

            IsNotReadOnly = true;

            IsOrderModeSelected = false;

            var dispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();

            // LoadData is queued to the main thread and not awaited, so IsLoading returns to false
            // before loading finishes.
            Task.Run(
                () => dispatcher.ExecuteOnMainThreadAsync(() => LoadData(), true)
            ).ConfigureAwait(false);

            IsLoading = false;
        }

        private void ExecuteControlVisibleCartItems()
        {
            // Toggles the mobile cart panel and clears the pressed product so that no pending
            // press carries over.
            ShowMobileCart = !ShowMobileCart;

            PressedProduct = null;
        }

        private void ExecuteControlVisibleOrderCheckCartItems()
        {
            ShowOrderCheckMobileCart = !ShowOrderCheckMobileCart;

            PressedProduct = null;
        }

        private void ExecuteFilterProducts()
        {
            // The full product list is shown only when no SAT, NFC-e or Draberix service is
            // installed, in order mode, or while an order check is open; otherwise only IsFiscalOk
            // products are listed.
            var keyboardOn = (OperationState.Pos.IsSatDeviceInstalled == false &&
                         OperationState.Pos.IsDraberixServiceInstalled == false &&
                         OperationState.Pos.IsNfceInstalled == false) ||
                         OperationState.IsOrderMode ||
                         OrderCheckIsVisible;

            // A blank or whitespace-only filter changes only the header back to "Categorias" and
            // leaves the grid as it is.
            if (!string.IsNullOrEmpty(NameFilteredProduct?.Trim()))
            {
                List<ProductModel> prodFilter;

                // Input starting with a digit is tried as a barcode first, and if nothing matches
                // it is tried as a name.
                if (char.IsDigit(NameFilteredProduct, 0))
                {
                    // For a 13-character code starting with "2", the five characters after the "2"
                    // are compared with MainBarcode. For example, "2012345000017" is looked up as
                    // "01234".
                    if (NameFilteredProduct.Substring(0, 1) == "2" && NameFilteredProduct.Length == 13)
                    {
                        prodFilter = _allProducts.Where(x => x.MainBarcode == NameFilteredProduct.Substring(1, 5)).ToList();
                    }
                    else
                    {
                        prodFilter = _allProducts.Where(x => x.MainBarcode == NameFilteredProduct).ToList();
                    }

                    // If the exact lookup does not give exactly one product, the full input is
                    // matched as a substring of MainBarcode and the results are sorted by barcode.
                    if (prodFilter.Count != 1)
                    {
                        prodFilter = _allProducts.Where(x => x.MainBarcode.Contains(NameFilteredProduct)).OrderBy(x => x.MainBarcode).ToList();
                    }

                    if (prodFilter.Count < 1)
                    {
                        prodFilter = _allProducts.Where(x => _stringHelper
                                                .NormalizeAccentedChars(x.ShortName)
                                                .ToUpper()
                                                .Contains(_stringHelper
                                                        .NormalizeAccentedChars(NameFilteredProduct)
                                                        .ToUpper())).ToList();
                    }
                }
                else
                {
                    // The name search ignores accents and case by normalizing both sides and
                    // upper-casing them before Contains.
                    prodFilter = _allProducts.Where(x => _stringHelper
                                                                .NormalizeAccentedChars(x.ShortName)
                                                                .ToUpper()
                                                                    .Contains(_stringHelper
                                                                            .NormalizeAccentedChars(NameFilteredProduct)
                                                                            .ToUpper())).ToList();
                }

                prodFilter = keyboardOn ? prodFilter : prodFilter.Where(n => n.IsFiscalOk).ToList();

                // CurrentItems is cleared on the calling thread, while the refill is dispatched to
                // the main thread.
                CurrentItems?.Clear();

                Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>()
                    .ExecuteOnMainThreadAsync(() =>
                    {
                        prodFilter.ForEach(n =>
                        {
                            // Each product takes its background and text colors from its marketing
                            // classification; a product with no matching classification gets null
                            // colors.
                            var classification = _allMarketingClassifications.FirstOrDefault(m => m.Id == n.MarketingClassificationId);

                            CurrentItems.Add(new CartItemModel()
                            {
                                Type = CartItemModel.CartItemType.Product,
                                BackGroundColor = classification?.BackgroundColor,
                                Reference = n,
                                SellPrice = n.MainPrice?.Sell,
                                ImageUrl = n.MainSmallImageUrl,
                                Image = n.Image,
                                ShortName = n.ShortName,
                                TextColor = classification?.TextColor,
                            });
                        });
                    }, true);

                // The header reads "Pesquisando" while the grid shows search results instead of a
                // category.
                RootClassificationText = "Pesquisando";
            }
            else
            {
                RootClassificationText = "Categorias";
            }
        }

        private async Task ExecuteProductNameFilter()
        {
            // Copies the typed search text into NameFilteredProduct; no filtering happens in this
            // method itself.
            NameFilteredProduct = ProductNameToFilter;
        }
    }
}
