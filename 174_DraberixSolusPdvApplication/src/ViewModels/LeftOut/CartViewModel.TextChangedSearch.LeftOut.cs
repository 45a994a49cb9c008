using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Payment.Application.Services;
using Draberix.Printer.Application;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core;
using Draberix.Solus.Pdv.Core.Validators;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.ViewModels;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel
    {
        /// <summary>
        /// Adds the product picked in search to the cart. The tab spending limit is checked first;
        /// a product over the limit is not added, and on an open tab the limit alert is shown
        /// instead. Loading flags are always reset at the end unless an early return leaves them
        /// set.
        /// </summary>
        public async void TextChangedSearch(ProductModel obj)
        {
            // The background loader is switched off while the main loading flag is on; both are
            // restored at the end of the method.
            SetIsLoadingBackGround(false);
            IsLoading = true;

            //Regra para checar se o produto que sera lancado sera sem estourar o limite da comanda
            if (!OrderCheckIsVisible || _orderCheckService.CheckLimit(obj.MainPrice?.Sell ?? 0, 
                OperationState.CurrentOrderCheck.LimitReleased, TotalCartValue, OperationState.CurrentOrderCheck.LimitValue ?? 0))
            {
    //inicio do bloco de verificação sem parar
                if (OperationState.Company.Parameterization?.IsSemPararIntegrationEnabled == true && !CartItems.Any() && !OrderCheckIsVisible)
                {
                    // The toll-tag payment check runs only before the first item of a new sale and
                    // only outside a tab, so later items never trigger it again.
                    await CheckNonStopPayment();
                }
    //fim do bloco de verificação sem parar

                //Se o Produto selecionado for diferente de COMBO sera feito o procedimento de insercao no Carrinho
                if (obj.ProductTypeName.ToUpper() != "COMBO" && obj.ProductTypeName.ToUpper() != "EMBALAGEM")
                {
                    // Only the last cart item is compared, so the same product scanned again after
                    // another item creates a new line instead of merging.
                    var lastCartItemAdd = CartItems.LastOrDefault();

                    //Indicador que sera permitido o item no carrinho
                    AddOrRemoveItemOk = true;
                    //Verificacao se a ultima pesquisa foi com um produto identico ao atual pressionado caso sim, havera uma incrementação de quantidade
                    if (lastCartItemAdd != null && lastCartItemAdd.ProductId == obj.Id &&
                        lastCartItemAdd.IsItemAlreadyAdded == false &&
                        obj.IsSplitOnSale != true && lastCartItemAdd.IsCombo == false && 
                        lastCartItemAdd.IsComposition == false &&
                        !lastCartItemAdd.ProductIsCompositionMember &&
                        !lastCartItemAdd.IsOrderCheckItem &&
                        !obj.GetWeight &&
                        obj.MainPrice?.Sell != null &&
                        obj.MainPrice?.Sell >= 0.01 &&
                        string.IsNullOrEmpty(lastCartItemAdd.Observation) &&
                        !(lastCartItemAdd.ProductNotes != null &&
                        lastCartItemAdd.ProductNotes.Any(n => !string.IsNullOrEmpty(n.ProductNoteType))) &&
                        string.IsNullOrEmpty(obj.Observation) && obj.ProductUnitCanBeFractioned != true)
                    {
                        // Merging is allowed only for plain, unit-priced, non-weighed,
                        // non-fractional items without notes or observations; anything carrying
                        // extra data or a variable quantity gets its own line.
                        var existingProductInCartModel = lastCartItemAdd;

                        // The total is recomputed from the current sell price, for example 3 units
                        // at 4.50 gives 13.50, replacing any earlier total on the line.
                        existingProductInCartModel.Quantity += 1;
                        if (obj.MainPrice?.Sell != null)
                            existingProductInCartModel.TotalValue =
                                obj.MainPrice?.Sell * existingProductInCartModel.Quantity ?? 0;
                    }
                    else
                    {
                        // On an open tab, composition rules apply: the tab is flagged as
                        // containing a composition when the product has members, and later
                        // products are checked against that composition.
                        if (OrderCheckIsVisible)
                        {
                            var compositionMember = false;
                            if(obj.CompositionMembers != null && obj.CompositionMembers.Any())
                                OperationState.CurrentOrderCheck.ContainsProductComposition = true;
                            else if (OperationState.CurrentOrderCheck.ContainsProductComposition)
                            {
                                // Only when the tab already holds a composition is the new product
                                // checked as a possible member of it.
                                var response = _productService
                                    .CheckProductComposition(CartItemsCurrentOrderCheck?.ToList(),
                                    CartItems?.ToList(),
                                    obj);

                                if (response)
                                {
                                    compositionMember = true;
                                    var productCompositionMemberSatus =  _productService
                                        .CheckQuantityProductComposition( CartItems?.ToList(), obj);


                                    // A member over its allowed quantity is refused. The method
                                    // returns here, so the loading flags set at the start stay as
                                    // they are.
                                    if (!productCompositionMemberSatus)
                                    {
                                        AlertMessage = "Numero maximo do item atingido! \n Escolha outro item ou chame o atendente!";

                                        // The alert stays up for about two seconds. The thread is
                                        // blocked while it waits.
                                        await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);
                                        for (int i = 0; i < 2; i++)
                                        {
                                            System.Threading.Thread.Sleep(1000);
                                        }
                                        TemporaryAlert = false;
                                        return;
                                    }
                                }
                            }
                            // A 13-digit code starting with "2" is treated as a code with the
                            // price built in. The value read from the code sets the line total,
                            // and the quantity is derived from it and the unit price.
                            if (!string.IsNullOrEmpty(NameFilteredProduct) && NameFilteredProduct?.Substring(0, 1) == "2" && NameFilteredProduct?.Length == 13)
                            {
                                // The total is rounded to 2 places using banker's rounding and
                                // made positive. For example, 12.345 becomes 12.34.
                                var valueTotal = Math.Abs(Math.Round(_valueValidator.FillProductValue(NameFilteredProduct), 2, MidpointRounding.ToEven));
                                var quantity = _quantityValidator.FillQuantityProduct(obj.MainPrice?.Sell ?? 0, valueTotal);

                                await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => { AddNewItemToCartAsync(obj, quantity, valueTotal); });
                            }
                            else if (obj.GetWeight && OperationState.Pos.IsWeightBalanceInstalled == true)
                            {
                                await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);

                                // The scale result is used only when its Code is 1; any other code
                                // shows the message and falls back to manual quantity entry.
                                var balanceResult = await ExecuteAddItemGetWeightToCart();
                                IsLoading = false;
                                if (balanceResult.Code == 1)
                                {
                                    // A weight of zero or below counts as a quantity of 1 for the
                                    // value, for example 1 at 8.90 gives 8.90. The raw weight is
                                    // still passed as the quantity.
                                    double quantity = balanceResult.WeightValue > 0 ? Convert.ToDouble(balanceResult.WeightValue) : 1;
                                    double sellItemValue = (obj.MainPrice?.Sell * quantity) ?? 0;

                                    var valueTotal = Math.Abs(Math.Round(sellItemValue, 2, MidpointRounding.ToEven));

                                    await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => { AddNewItemToCartAsync(obj, Convert.ToDouble(balanceResult.WeightValue), valueTotal); });

                                }
                                else
                                {
                                    AlertMessage = "Não foi possivel capturar o peso na balança! \n " +
                                        balanceResult.Message;

                                    await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);

                                    for (int i = 0; i < 2; i++)
                                    {
                                        System.Threading.Thread.Sleep(1000);
                                    }
                                    TemporaryAlert = false;

                                    // When the scale fails, the quantity is typed by hand, so the
                                    // item is opened with DigitQuantityItemCart set.
                                    FillPressedProduct(obj);

                                    DigitQuantityItemCart = true;
                                    await ExecuteSelectItemToCart(PressedProduct).ConfigureAwait(false);
                                }
                            }
                            else if (obj.MainPrice?.Sell == null || obj.MainPrice?.Sell < 0.01)
                            {
                                // A missing price or one below 0.01 cannot be added directly, so
                                // the operator must type the sell price.
                                FillPressedProduct(obj);
                                AddSellPriceItemCart = true;
                                await ExecuteSelectItemToCart(PressedProduct).ConfigureAwait(false);
                            }
                            else
                            {
                                // This call is not awaited, so the code below may run before the
                                // item is in the cart.
                                Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => { AddNewItemToCartAsync(obj, 1, compositionMember: compositionMember); });
                            }
                        }
                        else
                        {
                            // Outside a tab, the price-embedded code can come from either the name
                            // filter or the barcode filter; the name filter wins when both are
                            // set.
                            if ((!string.IsNullOrEmpty(NameFilteredProduct) && NameFilteredProduct?.Substring(0, 1) == "2" && NameFilteredProduct?.Length == 13)
                                || (!string.IsNullOrEmpty(BarcodeFilterProduct) && BarcodeFilterProduct?.Substring(0, 1) == "2" && BarcodeFilterProduct?.Length == 13))
                            {
                                string barCode = string.IsNullOrEmpty(NameFilteredProduct) ? BarcodeFilterProduct : NameFilteredProduct;

                                var valueTotal = Math.Abs(Math.Round(_valueValidator.FillProductValue(barCode), 2, MidpointRounding.ToEven));
                                var quantity = _quantityValidator.FillQuantityProduct(obj.MainPrice?.Sell ?? 0, valueTotal);

                                await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => { AddNewItemToCartAsync(obj, quantity, valueTotal); });
                            }
                            else if (obj.GetWeight && OperationState.Pos.IsWeightBalanceInstalled == true)
                            {
                                await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);

                                var balanceResult = await ExecuteAddItemGetWeightToCart();

                                IsLoading = false;
                                if (balanceResult.Code == 1)
                                {
                                    double quantity = balanceResult.WeightValue > 0 ? Convert.ToDouble(balanceResult.WeightValue) : 1;
                                    double sellItemValue = (obj.MainPrice?.Sell * quantity) ?? 0;

                                    var valueTotal = Math.Abs(Math.Round(sellItemValue, 2, MidpointRounding.ToEven));

                                    await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => { AddNewItemToCartAsync(obj, Convert.ToDouble(balanceResult.WeightValue), valueTotal); });
                                }
                                else
                                {
                                    AlertMessage = "Não foi possivel capturar o peso na balança! \n " +
                                                   balanceResult.Message;

                                    await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);

                                    for (int i = 0; i < 2; i++)
                                    {
                                        System.Threading.Thread.Sleep(1000);
                                    }
                                    TemporaryAlert = false;

                                    FillPressedProduct(obj);

                                    DigitQuantityItemCart = true;
                                    await ExecuteSelectItemToCart(PressedProduct).ConfigureAwait(false);
                                }
                            }
                            else if (obj.MainPrice?.Sell == null || obj.MainPrice?.Sell < 0.01)
                            {
                                FillPressedProduct(obj);
                                AddSellPriceItemCart = true;
                                await ExecuteSelectItemToCart(PressedProduct).ConfigureAwait(false);
                            }
                            else
                            {
                                // A "qty*code" prefix sets the quantity, for example "3*789" gives
                                // 3. Convert.ToInt64 throws on a non-numeric prefix. A prefix of
                                // zero or below adds nothing.
                                var quantity = string.IsNullOrEmpty(BarcodeFilterText)
                                    ? 1
                                    : BarcodeFilterText.Contains("*")
                                        ? Convert.ToInt64(BarcodeFilterText.Substring(0, BarcodeFilterText.IndexOf('*')))
                                        : 1;

                                if (quantity > 0)
                                {

                                    Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => { AddNewItemToCartAsync(obj, quantity); });

                                    // Because the add is not awaited, the last item may still be
                                    // the previous one when required notes are checked.
                                    if (CartItems.Any() && CartItems.Last().ProductNotes != null
                                                        && CartItems.Last().ProductNotes
                                                        .Any(n => n.IsRequired)
                                    )
                                        await ExecuteSelectItemToCart(CartItems.Last()).ConfigureAwait(false);
                                }
                            }

                            // A snapshot of the cart is copied into the operation state so the
                            // state reflects this addition.
                            OperationState.CartItems = CartItems.ToList();
                        }

                        await Task.Run(() => RefreshValues().ConfigureAwait(false)).ConfigureAwait(false);
                    }
                }
                else if (obj.ProductTypeName.ToUpper() == "COMBO")
                {
                    // A combo opens the combo grid instead of adding a line. The earlier combo
                    // choices are cleared, and the step count comes from the combo found by Id.
                    ComboGrid = true;
                    NoCombo = false;
                    CartComboItems?.Clear();
                    // When the combo is missing from CurrentComboProducts, the grid still opens
                    // but nothing is selected; the command states are refreshed either way.
                    ComboSelected = OperationState.CurrentComboProducts.FirstOrDefault(n => n.Id == obj.Id);
                    if (ComboSelected != null)
                    {
                        ComboSelected.ProductName = obj.ShortName;
                        ComboSelectedStepsCount = ComboSelected.Steps.Count();

                        ComboIsSelected = true;
                        QuantityItemSelected = 1;
                        await ExecuteFilterItemsToCombo(ComboSelected);
                    }

                    CanExecuteRemoveQuantityFromComboCommand();
                    ExecuteFilterAllCommand(true);
                    CanExecuteGoNextStep();
                    CanExecuteAddComboToCart();
                }
                else if (obj.ProductTypeName.ToUpper() == "EMBALAGEM")
                {
                    // Packaging items go through the composition path rather than the normal cart
                    // insertion.
                    AddItemCompositionToCart(obj);
                }

                // Any change on an open tab unblocks change handling and re-enables the tab
                // actions. Linking is allowed only for tabs that are not group tabs.
                if (OrderCheckIsVisible)
                {
                    ItemsChange = true;
                    ChangeBlock = false;
                    ChangeExists = true;
                    ChangeNotExists = false;
                    DiscountMenuIsEnabled = true;
                    CanExecutePartialPaymentOrderCheckCommand();
                    CanExecutePrintListCommand();
                    CanExecuteBlockOrderCheckCommand();
                    CanExecuteTransferOrderCheckCommand();
                    OrderCheckLinkIsEnable = !OperationState.CurrentOrderCheck.IsGroupCheck;
                }
            }
            else if (OrderCheckIsVisible)
            {
                ProductSelected = obj;
                ShowAlertCheckLimit();
            }

            // Filters are cleared on the UI thread so that bound search fields update safely.
            if (ShowCleanSearch)
            {
                await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>()
                    .ExecuteOnMainThreadAsync(() => { CleanFiltersCommand.Execute(); }).ConfigureAwait(false);
            }

            // Totals are refreshed again here so that they include the asynchronously added items
            // and the combo and over-limit paths.
            await RefreshValues().ConfigureAwait(false);

            IsLoading = false;
            SetIsLoadingBackGround(true);
        }
    }
}
