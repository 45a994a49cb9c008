/*
 * Handles keypad and button input for the cart view model: digits, commas, CPF/CNPJ masking,
 * quantity steps, and committing a configured combo into the cart. Digit entry is routed by screen
 * flags into one of three modes. On the order-check map it is plain accumulation. On money screens
 * digits shift in from the right with two fixed decimals. Elsewhere entry is free but capped at
 * three digits after the comma. The buffers TypedValue, PaymentTypedValue and CpfCnPjValue are
 * shared with the comma handler and with TypedValueSelected, which the CPF prefill sets so the
 * next digit replaces the prefilled text. Combo commit prices the combo items through the product
 * service, splits quantities over fractional steps, appends cart lines on the main thread and
 * refreshes totals before setting FinishedCombo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Microsoft.AspNetCore.SignalR.Client;
using MvvmCross.Commands;
using ConsumerModel = Draberix.Solus.Pdv.Application.ViewModels.Models.ConsumerModel;
using MvvmCross;
using System.Globalization;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>,
        IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        /// <summary>
        /// Routes one keypad digit into an input buffer according to the visible screen. The first
        /// matching branch wins, so the order-check map branch takes precedence over the money
        /// screens whenever credit value and cashier opening are hidden. Every path ends by
        /// re-evaluating the confirm and add/remove commands.
        /// </summary>
        private void ExecuteAddNumberCommand(int value)
        {
            // On the order-check map, the order-check and table error flags are cleared as soon as
            // typing resumes, and digits accumulate with no length or comma limit.
            if (OrderCheckMapIsVisible && !CreditValueIsVisible && !CashierOpeningIsVisible)
            {
                MessageOrderCheckNotExists = false;
                AddTableError = false;
                // A lone "0" is replaced rather than extended, so typing 5 on "0" gives "5", not
                // "05".
                if (TypedValue == "0")
                {
                    TypedValue = value.ToString();
                }
                else
                {
                    TypedValue += value.ToString();
                }
            }
            else if (PaymentIsVisible || PaymentConfirmedIsVisible || SupplyIsVisible || WithdrawalIsVisible || ApplyDiscount || CashierOpeningIsVisible ||
                     CashierClosureIsVisible || CreditValueIsVisible || AddSellPriceItemCart ||
                     ApplyDiscountItem)
            {
                // TypedValueSelected marks the buffer as preselected, so the first digit starts a
                // fresh value from zero instead of appending to the shown one.
                if (TypedValueSelected)
                {
                    TypedValue = "0";
                    PaymentTypedValue = "0";
                    TypedValueSelected = false;
                }

                // Payment flags and both discount flags read the running value from
                // PaymentTypedValue, and other screens read TypedValue. An empty buffer counts as
                // 0, and parsing uses the current culture.
                var value1 = PaymentConfirmedIsVisible || PaymentChosen || PaymentChoice || PaymentTermChosen || PaymentEditIsVisible
                    || PaymentTermEditIsVisible || ApplyDiscount || ApplyDiscountItem ? string.IsNullOrEmpty(PaymentTypedValue) ? 0 :
                        Convert.ToDouble(PaymentTypedValue) : string.IsNullOrEmpty(TypedValue) ? 0 : Convert.ToDouble(TypedValue);

                // Shifts digits in from the right. The value is formatted with two decimals, all
                // group and decimal separators are stripped, and the new digit is appended.
                // Example: 0.05 formats as 0,05 under a comma-decimal culture, becomes "005", then
                // "0057" after typing 7.
                var addNumber = value1.ToString("N2").Replace(",", "").Replace(".", "") + value.ToString();
                // A comma is inserted before the last two digits and the text is parsed back, so
                // "0057" becomes "00,57", which is 0.57. This relies on the current culture using
                // the comma as decimal separator.
                value1 = Convert.ToDouble(addNumber.Insert(addNumber.Length - 2, ","));

                // This is the same flag set as the read above, so the value is written back to the
                // buffer it came from. The payment path also keeps the numeric copy in
                // PaymentTypValue.
                if (PaymentConfirmedIsVisible || PaymentChosen || PaymentChoice || PaymentTermChosen || PaymentEditIsVisible
                    || PaymentTermEditIsVisible || ApplyDiscount || ApplyDiscountItem)
                {
                    PaymentTypedValue = value1.ToString();
                    PaymentTypValue = value1;
                }
                else
                {
                    // The custom format keeps exactly two decimals in the display text, so 0.5 is
                    // shown as 0,50 under a comma-decimal culture.
                    TypedValue = $"{value1:0.00}";
                }

                _initializeOk = false;

                // During cashier closure the entered amount is also stored in the selected
                // balancing payment form, and ExecuteTreatmentValueCommand receives the TypedValue
                // text.
                if (CashierClosureIsVisible)
                {
                    SelectBalancingPaymentForm.ReportedValue = value1;
                    ExecuteTreatmentValueCommand(TypedValue);
                }
            }
            else if (OrderCheckIsVisible)
            {
                if (TypedValueSelected)
                {
                    TypedValue = "0";
                    TypedValueSelected = false;
                }

                if (TypedValue == "0")
                {
                    TypedValue = value.ToString();
                }
                else
                {
                    // A digit is appended only while fewer than three digits follow the last
                    // comma. With no comma the suffix is empty, so whole-number digits are
                    // unlimited. Example: "1,23" accepts one more digit to become "1,234", and
                    // later digits are ignored.
                    var typedOk = TypedValue.Contains(",") ? TypedValue.Substring(TypedValue.LastIndexOf(",", StringComparison.Ordinal) + 1) : "";
                    if (typedOk.Length < 3)
                    {
                        TypedValue += value.ToString();
                    }
                }

            }
            else
            {
                if (TypedValueSelected)
                {
                    TypedValue = "0";
                    TypedValueSelected = false;
                }

                if (TypedValue == "0")
                {
                    TypedValue = value.ToString();
                }
                else
                {
                    // This branch applies the same three-decimal cap as the order-check branch, so
                    // "2,125" accepts no further digits.
                    var typedOk = TypedValue.Contains(",") ? TypedValue.Substring(TypedValue.LastIndexOf(",", StringComparison.Ordinal) + 1) : "";
                    if (typedOk.Length < 3)
                    {
                        TypedValue += value.ToString();
                    }
                }
            }

            // Each CanExecute method is re-run before RaiseCanExecuteChanged so the bound buttons
            // reflect the new buffer content.
            CanExecuteConfirmOrderCheckSourceCommand();
            ConfirmOrderCheckSourceCommand.RaiseCanExecuteChanged();
            CanExecuteConfirmOrderCheckDestinationCommand();
            ConfirmOrderCheckDestinationCommand.RaiseCanExecuteChanged();
            CanExecuteConfirmOperationCommand();
            CanExecuteAddOrRemoveItemCommand();
        }

        /// <summary>
        /// Builds a masked CPF/CNPJ in CpfCnPjValue one digit at a time. Up to 11 digits it follows
        /// the mask 000.000.000-00, which is 14 characters. Typing past that moves to the CNPJ
        /// path, which is capped at 18 characters.
        /// </summary>
        private void ExecuteAddConsumerNumberCommand(int value)
        {
            // After ExecuteAddCpfCommand prefills an existing document, TypedValueSelected makes
            // the first digit discard it and start over.
            if (TypedValueSelected)
            {
                CpfCnPjValue = null;
                TypedValueSelected = false;
            }

            // String concatenation treats a null buffer as empty, so the first digit alone becomes
            // the value.
            if (CpfCnPjValue == null)
            {
                CpfCnPjValue += Convert.ToString(value);
                return;
            }

            // A full 14-character CPF mask, or anything longer, goes through the CNPJ path.
            // CnPjMasked is called only while _maskedCnPj is false. At 15 characters a hyphen is
            // added before the digit, and at 18 characters input stops.
            if (CpfCnPjValue.Length >= 14)
            {
                if (!_maskedCnPj)
                {
                    CnPjMasked();
                }

                if (CpfCnPjValue.Length == 15)
                {
                    CpfCnPjValue += "-";
                }

                if (CpfCnPjValue.Length >= 18)
                {
                    return;
                }

                CpfCnPjValue += Convert.ToString(value);
            }
            else
            {
                // Separators are placed just before the next digit. After "123" the fourth digit
                // gives "123.4", after "123.456" the next gives "123.456.7", and after
                // "123.456.789" it gives "123.456.789-0".
                switch (CpfCnPjValue.Length)
                {
                    case 3:
                        CpfCnPjValue += ".";
                        break;
                    case 7:
                        CpfCnPjValue += ".";
                        break;
                    case 11:
                        CpfCnPjValue += "-";
                        break;
                }

                if (CpfCnPjValue.Length >= 14)
                {
                    return;
                }

                CpfCnPjValue += Convert.ToString(value);
            }
        }

        /// <summary>
        /// Sets NoProducts from whether any marketing classification has a parent. With none,
        /// NoProducts becomes true. With some, it becomes false only when loadingCurrentList is
        /// true and is otherwise left as it was. The sorted list is only counted.
        /// </summary>
        private void ExecuteFilterAllCommand(bool loadingCurrentList)
        {
            var filterAllProducts = _allMarketingClassifications.Where(n => n.ParentId != null).OrderBy(x => x.Name).ToList();
            if (filterAllProducts.Count > 0)
            {
                if (!loadingCurrentList)
                {
                    return;
                }
                NoProducts = false;
            }
            else
            {
                NoProducts = true;
            }
        }

        /// <summary>
        /// Prefills the consumer-name input with the current consumer's name, or with an empty
        /// string when there is no consumer or no name, then shows the input.
        /// </summary>
        private void ExecuteAddConsumerNameCommand()
        {
            ConsumerNameTypedValue = !string.IsNullOrEmpty(OperationState.CurrentConsumer?.Name) ?
                OperationState.CurrentConsumer?.Name : "";
            ConsumerNameIsVisible = true;
        }

        /// <summary>
        /// Commits ComboSelected with its CartComboItems to CartItems. Every line added in one call
        /// shares the ComboId lastComboId + 1 and carries the combo name, observation and
        /// whole-number quantity. The product service adjusts prices before the lines are built.
        /// </summary>
        private async Task ExecuteAddComboToCart()
        {
            var isNotCombo = false;
            // In order-check mode the base id is CurrentComboId. Otherwise it is the ComboId of
            // the last combo or composition line in the cart, or 0 when there is none, so the
            // first combo in a cart without combos gets id 1.
            int? lastComboId = OrderCheckIsVisible ? CurrentComboId : (
                    CartItems.Any(n => n.IsComposition || n.IsCombo) ?
                        CartItems.Last(n => n.IsComposition || n.IsCombo).ComboId : 0);

            // Only steps flagged for fractional items that also have a value calculation type take
            // part in the price recalculation and quantity splitting below.
            var stepsFromComboSelected = ComboSelected.Steps.Where(
                n => n.IsFractionItems == true && n.ValueCalculationType != null).ToList();

            var comboObservation = "";
            // The combo-level observation comes from the combo item whose short name matches the
            // combo product name, ignoring trailing spaces. With no match it stays empty.
            var cartComboFirstItem = CartComboItems.FirstOrDefault(n => n.ProductShortName.TrimEnd() == ComboSelected.ProductName.TrimEnd());
            if (cartComboFirstItem != null) comboObservation = cartComboFirstItem.Observation;

            if (stepsFromComboSelected.Count > 0)
            {
                CartComboItems = _productService.CalculatePriceAccordingValueCalculationType(CartComboItems, stepsFromComboSelected);
            }

            // A second pricing pass runs after the fractional-step recalculation whenever any item
            // still has a zero or negative sell price.
            if (CartComboItems.Where(n => n.SellPrice <= 0).ToList().Count > 0)
            {
                CartComboItems = _productService.CalculateComboProductsWithoutPrice(CartComboItems);
            }

            foreach (var item in CartComboItems)
            {
                // isNotCombo latches true once an item named like the combo product itself is
                // seen. From then on IsSplitOnSale is false for that line and every later one.
                isNotCombo = isNotCombo || item.ProductName == ComboSelected.ProductName;
                var itemCart = OperationState.AllProducts.FirstOrDefault(x => x.Id == item.ProductId);
                // Items in a fractional step share one unit, so the quantity becomes 1 divided by
                // the number of combo items in that step. Example: two items in such a step get
                // 0.5 each, and items in other steps get 1.
                var quantityDivided = ((double)1 * stepsFromComboSelected.Count(s => s.IsFractionItems == true
                                                                                     && s.Id == item.StepId));
                if (quantityDivided > 0)
                {
                    quantityDivided = ((double)1 * CartComboItems.Count(s => s.StepId == item.StepId));
                    quantityDivided = quantityDivided != 0 ? (1 / quantityDivided) : 1;
                }
                else
                {
                    quantityDivided = 1;
                }

                // The quantity is scaled by QuantityItemSelected and rounded to two decimals with
                // banker's rounding. Example: three items in one fractional step with quantity 1
                // give 1/3, which rounds to 0.33.
                var quantityAdjustment = Math.Abs(Math.Round(
                    quantityDivided * QuantityItemSelected, 2, MidpointRounding.ToEven));
                // The total is quantity times the item's sell price, and a null price yields 0
                // through GetValueOrDefault. It is rounded in cents and back to two decimals, so
                // 0.33 × 10.00 = 3.3 becomes 330 and then 3.30.
                var totalValueAdjustment = (quantityAdjustment * item.SellPrice);
                var calculateNewTotalValue = Math.Abs(Math.Round(totalValueAdjustment.GetValueOrDefault() * 100, 2, MidpointRounding.ToEven));
                var newTotalValue = Math.Abs(Math.Round((double)calculateNewTotalValue / 100, 2,
                    MidpointRounding.ToEven));

                // Items whose product id is absent from OperationState.AllProducts add no line.
                // Writing the combo price onto the shared product record makes SellValue carry the
                // adjusted price.
                if (itemCart != null)
                {
                    itemCart.SellPrice = item.SellPrice;
                    if (OrderCheckIsVisible)
                    {
                        // Lines are added through the main-thread dispatcher, and ItemId is
                        // computed inside the callback from the cart size at that moment.
                        // Order-check lines also get seller code and name, an item time, a new
                        // item id, a status color and PrintOut.
                        Mvx.IoCProvider.Resolve<MvvmCross.Base.IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                        {
                            CartItems.Add(new CartModel
                            {
                                IsCombo = true,
                                IsComposition = false,
                                Quantity = quantityAdjustment,
                                TotalValue = newTotalValue,
                                ItemId = CartItems.Count + 1,
                                ComboId = lastComboId + 1,
                                ComboName = ComboSelected.ProductName,
                                ComboQuantity = Convert.ToInt32(QuantityItemSelected),
                                ComboObservation = comboObservation,
                                SellValue = itemCart.SellPrice ?? 0,
                                Observation = item.Observation,
                                OwnerProductId = ComboSelected.ProductId,
                                IsActive = true,
                                PrintOut = true,
                                StatusColor = "#070673",
                                SellerCode = OperationState.CurrentSeller.Id ?? Guid.Empty,
                                OrderCheckItemTime = DateTime.Now,
                                OrderCheckItemId = Guid.NewGuid(),
                                SellerLogin = OperationState.CurrentSeller.Name,
                                ProductId = itemCart.Id,
                                RootMarketingClassificationName = itemCart.RootMarketingClassificationName,
                                CestCode = itemCart.CestCode,
                                ApplyServiceCharge = itemCart.ApplyServiceCharge,
                                ProductUnitAcronym = itemCart.ProductUnitAcronym,
                                MainBarcode = itemCart.MainBarcode,
                                ProductName = itemCart.ShortName,
                                ProductGoalName = itemCart.ProductGoalName,
                                ProductUnitCanBeFractioned = itemCart.ProductUnitCanBeFractioned ?? false,
                                NcmCode = itemCart.NcmCode,
                                CostValue = itemCart.MainPrice?.Cost,
                                MarketingClassificationId = itemCart.MarketingClassificationId,
                                ProductFiscalRule = itemCart.MainFiscalRule,
                                NcmMunicipalTax = itemCart.NcmMunicipalTax,
                                NcmStateTax = itemCart.NcmStateTax,
                                NcmFederalTax = itemCart.NcmFederalTax,
                                NcmImportTax = itemCart.NcmImportTax,
                                IsSplitOnSale = !isNotCombo && itemCart.IsSplitOnSale != null && itemCart.IsSplitOnSale.Value,
                                IsItemVisible = true,
                                IsItemAlreadyAdded = false,
                                ItemTypeColor = "White",
                                Printers = itemCart.Printers == null ? null : itemCart.Printers.Select(p => new ProductPrinter
                                {
                                    PrinterName = p.PrinterName,
                                    Id = p.Id,
                                    OrderOriginName = p.OrderOriginName,
                                    PrinterId = p.PrinterId,
                                    IpAddress = p.IpAddress,
                                    MonitorCode = p.MonitorCode,
                                    Port = p.Port,
                                    PrinterModelIsPanel = p.PrinterModelIsPanel,
                                    PrinterModelName = p.PrinterModelName,
                                    PrinterTypeName = p.PrinterTypeName,
                                    WindowsPrinterName = p.WindowsPrinterName,
                                    OrderOriginId = p.OrderOriginId,
                                    PrinterModelId = p.PrinterModelId,
                                    PrinterTypeId = p.PrinterTypeId,
                                    PrintIndividual = p.PrintIndividual
                                }).ToList(),
                                ProductNotes = item.ProductNoteList == null ? null : item.ProductNoteList.Select(n => new ProductNote
                                {
                                    Id = n.Id,
                                    IsRequired = n.IsRequired,
                                    ProductNoteId = n.ProductNoteId,
                                    ProductNoteName = n.ProductNoteName,
                                    ProductNoteType = n.ProductNoteType,
                                    BorderColor = n.BorderColor
                                }).ToList()
                            });
                        }, true);
                    }
                    else
                    {
                        // Outside order-check mode the line carries no seller, time or status
                        // data. After dispatch, CartItems is copied into OperationState.CartItems.
                        Mvx.IoCProvider.Resolve<MvvmCross.Base.IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                        {
                            CartItems.Add(new CartModel
                            {
                                IsCombo = true,
                                IsComposition = false,
                                Quantity = quantityAdjustment,
                                TotalValue = newTotalValue,
                                ItemId = CartItems.Count + 1,
                                ComboId = lastComboId + 1,
                                ComboName = ComboSelected.ProductName,
                                ComboQuantity = Convert.ToInt32(QuantityItemSelected),
                                ComboObservation = comboObservation,
                                SellValue = itemCart.SellPrice ?? 0,
                                Observation = item.Observation,
                                OwnerProductId = ComboSelected.ProductId,
                                CestCode = itemCart.CestCode,
                                ApplyServiceCharge = itemCart.ApplyServiceCharge,
                                ProductUnitAcronym = itemCart.ProductUnitAcronym,
                                MainBarcode = itemCart.MainBarcode,
                                ProductName = itemCart.ShortName,
                                ProductGoalName = itemCart.ProductGoalName,
                                RootMarketingClassificationName = itemCart.RootMarketingClassificationName,
                                ProductUnitCanBeFractioned = itemCart.ProductUnitCanBeFractioned ?? false,
                                NcmCode = itemCart.NcmCode,
                                CostValue = itemCart.MainPrice?.Cost,
                                MarketingClassificationId = itemCart.MarketingClassificationId,
                                ProductFiscalRule = itemCart.MainFiscalRule,
                                ProductId = itemCart.Id,
                                NcmMunicipalTax = itemCart.NcmMunicipalTax,
                                NcmStateTax = itemCart.NcmStateTax,
                                NcmFederalTax = itemCart.NcmFederalTax,
                                NcmImportTax = itemCart.NcmImportTax,
                                IsSplitOnSale = !isNotCombo && itemCart.IsSplitOnSale != null && itemCart.IsSplitOnSale.Value,
                                IsItemVisible = true,
                                IsItemAlreadyAdded = false,
                                ItemTypeColor = "White",
                                Printers = itemCart.Printers == null ? null : itemCart.Printers.Select(p => new ProductPrinter
                                {
                                    PrinterName = p.PrinterName,
                                    Id = p.Id,
                                    OrderOriginName = p.OrderOriginName,
                                    PrinterId = p.PrinterId,
                                    IpAddress = p.IpAddress,
                                    MonitorCode = p.MonitorCode,
                                    Port = p.Port,
                                    PrinterModelIsPanel = p.PrinterModelIsPanel,
                                    PrinterModelName = p.PrinterModelName,
                                    PrinterTypeName = p.PrinterTypeName,
                                    WindowsPrinterName = p.WindowsPrinterName,
                                    OrderOriginId = p.OrderOriginId,
                                    PrinterModelId = p.PrinterModelId,
                                    PrinterTypeId = p.PrinterTypeId,
                                    PrintIndividual = p.PrintIndividual
                                }).ToList(),
                                ProductNotes = item.ProductNoteList == null ? null : item.ProductNoteList.Select(n => new ProductNote
                                {
                                    Id = n.Id,
                                    IsRequired = n.IsRequired,
                                    ProductNoteId = n.ProductNoteId,
                                    ProductNoteName = n.ProductNoteName,
                                    ProductNoteType = n.ProductNoteType,
                                    BorderColor = n.BorderColor
                                }).ToList(),
                                IsActive = true
                            });
                        }, true);

                        // The dispatch call is not awaited, so this copy holds whatever CartItems
                        // contains when this line runs.
                        OperationState.CartItems = CartItems.ToList();
                    }

                    // Totals are recomputed after each added line rather than once at the end.
                    await RefreshValues();
                }
            }

            // The step selection count is reset and the item lists are refreshed before
            // FinishedCombo is set. Because of ConfigureAwait(false), the flag may be set off the
            // main thread.
            TotalItemSelectedCurrentStep = 0;
            await RefreshValuesItems().ConfigureAwait(false);

            FinishedCombo = true;
        }

        /// <summary>
        /// The comma is appended only when the buffer holds none yet. The payment condition
        /// here leaves out ApplyDiscountItem, which the digit handler includes.
        /// </summary>
        private void ExecuteAddCommaCommand()
        {
            if (PaymentConfirmedIsVisible || PaymentChosen || PaymentChoice || PaymentTermChosen || PaymentEditIsVisible
                || PaymentTermEditIsVisible || ApplyDiscount)
            {
                // A null buffer becomes "," because concatenation treats null as empty.
                if (PaymentTypedValue == null || !PaymentTypedValue.Contains(","))
                {
                    PaymentTypedValue += ",";
                }
            }
            else
            {
                if (TypedValue == null || !TypedValue.Contains(","))
                {
                    TypedValue += ",";
                }
            }
        }

        /// <summary>
        /// Prefills CpfCnPjValue from the current consumer, or with an empty string. An
        /// 18-character value already has the full CNPJ mask, so _maskedCnPj is set and
        /// ExecuteAddConsumerNumberCommand skips CnPjMasked. TypedValueSelected makes the next
        /// digit replace the prefill.
        /// </summary>
        private void ExecuteAddCpfCommand()
        {
            CpfCnPjValue = !string.IsNullOrEmpty(OperationState.CurrentConsumer?.CpfCnpj) ?
                OperationState.CurrentConsumer.CpfCnpj : "";

            _maskedCnPj = CpfCnPjValue.Length == 18;

            TypedValueSelected = true;
            ConsumerIsVisible = true;
        }

        /// <summary>
        /// Raises the typed quantity to the next whole number. The text is parsed with the current
        /// culture, its fraction is dropped and 1 is added, then the result is written in pt-BR
        /// format. Example: "2,5" under pt-BR becomes "3", and text that does not parse becomes
        /// "1".
        /// </summary>
        private void ExecuteAddQuantityFromCartCommand()
        {
            var multiplicationFactor = double.TryParse(TypedValue, out var value) ? Convert.ToDouble(TypedValue) : 0;
            TypedValue = (Math.Truncate(multiplicationFactor) + 1).ToString(new CultureInfo("pt-BR"));
            // The remove command is re-evaluated because the higher quantity can change whether
            // removing quantity is allowed.
            CanExecuteRemoveQuantityFromCartCommand();
        }

        /// <summary>
        /// Adds one to QuantityItemSelected, which ExecuteAddComboToCart later uses to scale each
        /// line's quantity and as ComboQuantity. The remove-from-combo command is re-evaluated, and
        /// the short delay is the last step.
        /// </summary>
        private async void ExecuteAddQuantityFromComboCommand()
        {
            QuantityItemSelected += 1;
            CanExecuteRemoveQuantityFromComboCommand();
            await Task.Delay(5);
        }
    }
}
