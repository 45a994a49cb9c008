using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using MvvmCross.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Windows.Input;
using MvvmCross.Base;
using MvvmCross;
using Draberix.Erp.Hub.Model;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel
    {
        /// <summary>
        /// Turns a weight reading from the scale into a cart line priced by that weight. The
        /// product comes from the `product` field, so it must already be set when the reading
        /// arrives.
        /// </summary>
        private void SetCartItemByBalanceScaleValue(BalanceResultModel balanceResult)
        {
            // The weight used for pricing goes through the gross-minimal rule first, so the price
            // can use a different weight than the raw reading stored as Quantity.
            double weightMinimal = Preferences.Weight.WeightGrossMinimal(
                Convert.ToDouble(balanceResult.WeightValue));

            // Total is sell price times the adjusted weight, rounded to 2 decimals. For example,
            // 12.50 × 0.340 gives 4.25.
            var valueTotal = Math.Round(Convert.ToDouble(product.MainPrice.Sell) * weightMinimal, 2);

            // The add runs on the UI dispatcher because CartItems is bound to the view.
            DispatcherCaller.ButtonsOrderColumn1Dispatcher.ExecuteOnMainThreadAsync(() =>
            {
                // ItemId is computed inside the dispatched lambda, so it is 1 + the count at the
                // moment the add actually runs on the main thread.
                CartItems.Add(new CartModel
                {
                    IsCombo = false,
                    IsComposition = false,
                    Quantity = balanceResult.WeightValue > 0 ? Convert.ToDouble(balanceResult.WeightValue) : 1,
                    IsActive = true,
                    TotalValue = valueTotal,
                    SellValue = product.MainPrice?.Sell ?? 0,
                    ItemId = CartItems.Count + 1,
                    CestCode = product.CestCode,
                    ApplyServiceCharge = product.ApplyServiceCharge,
                    ProductUnitAcronym = product.ProductUnitAcronym,
                    RootMarketingClassificationName = product.RootMarketingClassificationName,
                    MainBarcode = product.MainBarcode,
                    ProductName = product.ShortName,
                    ProductGoalName = product.ProductGoalName,
                    ProductId = product.Id,
                    ProductUnitCanBeFractioned = product.ProductUnitCanBeFractioned.GetValueOrDefault(),
                    NcmCode = product.NcmCode,
                    CostValue = product.MainPrice?.Cost,
                    MarketingClassificationId = product.MarketingClassificationId,
                    ProductFiscalRule = product.MainFiscalRule,
                    NcmMunicipalTax = product.NcmMunicipalTax,
                    NcmStateTax = product.NcmStateTax,
                    NcmFederalTax = product.NcmFederalTax,
                    NcmImportTax = product.NcmImportTax,
                    IsSplitOnSale = product.IsSplitOnSale.GetValueOrDefault(),
                    IsItemAlreadyAdded = false,
                    IsItemVisible = true,
                    ItemTypeColor = "White",
                    Printers = product.Printers?.Select(p => new ProductPrinter()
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
                        PrintIndividual = p.PrintIndividual,

                    }).ToList(),
                    ProductNotes = CheckProductNotesClassifications(_allMarketingClassifications.FirstOrDefault(n => n.Id == product.MarketingClassificationId))?.Select(p => new ProductNote()
                    {
                        Id = p.Id,
                        ProductNoteId = p.ProductNoteId,
                        ProductNoteName = p.ProductNoteName,
                        IsRequired = p.IsRequired,
                        BorderColor = p.IsRequired ? "Red" : "White"
                    }).ToList(),
                });
            });
        }

        /// <summary>
        /// Adds the current `product` as a counted line. The total is the sell price times the
        /// quantity, and a missing price counts as 0.
        /// </summary>
        private async void SetCartItemByProductWithQuantity(long quantity)
        {
            DispatcherCaller.ButtonsOrderColumn1Dispatcher.ExecuteOnMainThreadAsync(() =>
            {
                CartItems.Add(new CartModel
                {
                    IsCombo = false,
                    IsComposition = false,
                    Quantity = quantity,
                    IsActive = true,
                    TotalValue = (product.MainPrice?.Sell ?? 0) * quantity,
                    SellValue = product.MainPrice?.Sell ?? 0,
                    ItemId = CartItems.Count + 1,
                    CestCode = product.CestCode,
                    ApplyServiceCharge = product.ApplyServiceCharge,
                    RootMarketingClassificationName = product.RootMarketingClassificationName,
                    ProductUnitAcronym = product.ProductUnitAcronym,
                    MainBarcode = product.MainBarcode,
                    ProductName = product.ShortName,
                    ProductGoalName = product.ProductGoalName,
                    ProductId = product.Id,
                    ProductUnitCanBeFractioned = product.ProductUnitCanBeFractioned.GetValueOrDefault(),
                    NcmCode = product.NcmCode,
                    CostValue = product.MainPrice?.Cost,
                    MarketingClassificationId = product.MarketingClassificationId,
                    ProductFiscalRule = product.MainFiscalRule,
                    NcmMunicipalTax = product.NcmMunicipalTax,
                    NcmStateTax = product.NcmStateTax,
                    NcmFederalTax = product.NcmFederalTax,
                    NcmImportTax = product.NcmImportTax,
                    IsSplitOnSale = product.IsSplitOnSale.GetValueOrDefault(),
                    IsItemAlreadyAdded = false,
                    IsItemVisible = true,
                    ItemTypeColor = "White",
                    Printers = product.Printers?.Select(p => new ProductPrinter()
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
                        PrintIndividual = p.PrintIndividual,
                    }).ToList(),
                    ProductNotes = CheckProductNotesClassifications(_allMarketingClassifications.FirstOrDefault(n => n.Id == product.MarketingClassificationId))?.Select(p => new ProductNote()
                    {
                        Id = p.Id,
                        ProductNoteId = p.ProductNoteId,
                        ProductNoteName = p.ProductNoteName,
                        IsRequired = p.IsRequired,
                        BorderColor = p.IsRequired ? "Red" : "White"
                    }).ToList(),
                });
            });
        }

        /// <summary>
        /// Removes the note with the given Id from the first cart item holding it, then asks the
        /// item to reload.
        /// </summary>
        public ICommand ClearProductNote
        {
            get
            {
                return new MvxCommand<ProductNote>((obj) =>
                {
                    DispatcherCaller.OpenComboDispatcher.ExecuteOnMainThreadAsync(() =>
                    {
                        // Unlike AddProductNote, the lookup happens on the dispatcher, so it sees
                        // the list as it is when the UI thread runs it.
                        var cartItem = CartItems.FirstOrDefault(c => c.ProductNotes?.Any(n => n.Id == obj.Id) == true);
                        if (cartItem is not null)
                        {
                            cartItem.ProductNotes.Remove(cartItem.ProductNotes.FirstOrDefault(n => n.Id == obj.Id));
                            cartItem.ReloadProductNote(cartItem.Id, obj);
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Same lookup as RemoveCartItem, but starts a cancellation request for the line instead of
        /// removing it directly.
        /// </summary>
        public ICommand DeleteCartItem
        {
            get
            {
                return new MvxCommand<CartModel>((c) =>
                {
                    DispatcherCaller.OpenComboDispatcher.ExecuteOnMainThreadAsync(() =>
                    {
                        var first = CartItems.FirstOrDefault(n => n.ItemId == c.ItemId);
                        if (first != null)
                        {
                            first.Activate();
                            RequestCartItemCancalation();
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Rebuilds the visible grid for one category. Guid.Empty means every product. The
        /// subcategory branch, the root branch and the leaf branch each fill CurrentItems
        /// differently.
        /// </summary>
        public async void GetMarketingClassificationProducts(Guid marketingClassificationId, bool doesNotValidateProducts = false)
        {
            // Continuations run with ConfigureAwait(false), so every change to bound collections
            // below is sent back through the dispatcher.
            try
            {
                _ = await _operationStateService.UpdateOperationState()
                    .ConfigureAwait(false);

                OperationState = await _operationStateService.GetOperationState()
                    .ConfigureAwait(false);

                DispatcherCaller.ButtonsOrderColumn1Dispatcher.ExecuteOnMainThreadAsync(() =>
                {
                    CurrentItems.Clear();

                    // The "all products" view lists products and quick-sale items only. It returns
                    // before the table check, the saved state and combos.
                    if (marketingClassificationId == Guid.Empty)
                    {
                        _allProducts.ToList().ForEach(n =>
                        {
                            SetClassificationProduct(n);

                            CurrentItems.Add(n);
                        });

                        if (_allProductsQuickSales != null)
                        {
                            _allProductsQuickSales.ToList().ForEach(n =>
                            {
                                SetClassificationProduct(n);

                            CurrentItems.Add(n);
                            });
                        }

                        return;
                    }

                    var marketingClassification = _allMarketingClassifications
                        .FirstOrDefault(n => n.Id == marketingClassificationId);

                    // A category with a parent is a subcategory. It lists its children, then the
                    // products allowed to show under it.
                    if (marketingClassification != null && marketingClassification.ParentId != null)
                    {
                        var search = _allMarketingClassifications
                           .FirstOrDefault(x => x.Id == marketingClassificationId);

                        if (search != null)
                        {
                            _allMarketingClassifications?.Where(n => n.ParentId == search.Id).ToList()?
                            .ForEach(n =>
                            {
                                // A new validated list for each child, so the result of one child
                                // never leaks into the next.
                                List<Guid> validated = new();

                                SetClassificationLess(n, validated, doesNotValidateProducts);
                            });
                        }

                        _allProducts?.ToList()?
                        .ForEach(x =>
                        {
                            SetClassificationProductParent(x);

                            // A product shows when its normalized name equals the category name,
                            // or when it is not flagged to hide under parent categories.
                            if (NormalizeText(x.Name).Equals(marketingClassification.Name) || (x.DontShowOnParentClassification == null || x.DontShowOnParentClassification == false))
                            {
                                // Products whose ParentId is this category are skipped here.
                                if (x.ParentId == marketingClassification.Id)
                                    return;

                                // Products shown here take the selected category's colours and
                                // root, overriding what SetClassificationProductParent just set.
                                x.BackgroundColor = marketingClassification.BackgroundColor;
                                x.TextColor = marketingClassification.TextColor;
                                x.RootId = marketingClassification.RootId;
                                x.RootMarketingClassificationId= marketingClassification.RootId;
                                x.RootMarketingClassificationName = _allMarketingClassifications.FirstOrDefault(x => x.Id == marketingClassification.RootId)?.Name;

                                CurrentItems.Add(x);
                            }
                        });

                        if (_allProductsQuickSales != null)
                        {
                            // Quick-sale items are added in this branch without any category
                            // filter.
                            _allProductsQuickSales.ToList().ForEach(n =>
                            {
                                SetClassificationProductParent(n);

                            CurrentItems.Add(n);
                            });
                        }

                        OnGetCurrentParent();

                        CheckTableScreen();

                        return;
                    }
                    else
                    {
                        // Root information is filled in for every product before the filters
                        // below, because they compare RootMarketingClassificationId.
                        _allProducts.ToList()?.ForEach(x => SetClassificationProductParent(x));

                        if (marketingClassification is not null)
                        {
                            // Every classification is recoloured with the selected category's
                            // background, and this change is kept in the shared list.
                            _allMarketingClassifications?.ToList()?
                            .ForEach(x => x.BackgroundColor = marketingClassification.BackgroundColor);
                        }

                        // A root category lists its direct children and itself when it has no
                        // parent, then every product under that root.
                        if (marketingClassification != null && marketingClassification.RootLevel == true)
                        {
                            var search = _allMarketingClassifications
                               .FirstOrDefault(x => x.Id == marketingClassificationId);

                            if (search != null)
                            {
                                // `&&` binds tighter than `||`. So this keeps children of the
                                // category, plus the category itself only when it has no parent.
                                _allMarketingClassifications?.Where(n => n.ParentId == search.Id || n.Id == search.Id && n.ParentId == null)?
                                .ToList()?
                                .ForEach(n =>
                                {
                                    List<Guid> validated = new();

                                    ParentClassificationLess(n, validated);
                                });
                            }

                            foreach (var n in
                            _allProducts
                                .Where(n => n.RootMarketingClassificationId == marketingClassificationId &&
                                n.Id != OperationState.Company.Parameterization?.ProductCreditId &&
                                n.BonusId == null
                                ).ToList())
                            {
                                // `continue` only skips items. Once more than 1000 items are
                                // shown, no further products are added, though the loop still runs
                                // to the end.
                                if (CurrentItems?.Count > 1000)
                                    continue;

                                SetClassificationProductParent(n);
                                CurrentItems.Add(n);
                            }

                            if (_allProductsQuickSales != null)
                            {
                                foreach (var n in
                                _allProductsQuickSales
                                    .Where(n => n.RootMarketingClassificationId == marketingClassificationId &&
                                    n.Id != OperationState.Company.Parameterization?.ProductCreditId &&
                                    n.BonusId == null
                                    ).ToList())
                                {
                                    if (CurrentItems?.Count > 1000)
                                        continue;

                                    SetClassificationProductParent(n);
                                    CurrentItems.Add(n);
                                }
                            }

                            OnGetCurrentParent();

                            CheckTableScreen();

                            return;
                        }
                        else
                        {
                            // A category that is neither a subcategory nor a root lists only
                            // children that share its root.
                            var search = _allMarketingClassifications
                                .FirstOrDefault(x => x.Id == marketingClassificationId);
                            if (search != null)
                            {
                                _allMarketingClassifications.ToList()?.Where(n => n.ParentId == search.Id && n.RootId == search.RootId)?
                                .ToList()?
                                .ForEach(n =>
                                {
                                    List<Guid> validated = new();

                                    SetClassificationLess(n, validated, doesNotValidateProducts);
                                });
                            }
                        }

                        // Only products placed directly in this category, with the category acting
                        // as their own root, are listed here.
                        foreach (var n in _allProducts?
                            .Where(n => n.MarketingClassificationId == marketingClassificationId && 
                                        n.MarketingClassificationId == n.RootMarketingClassificationId &&
                                        n.Id != OperationState.Company.Parameterization?.ProductCreditId &&
                                        n.BonusId == null)
                            .ToList())
                        {
                                if (CurrentItems?.Count > 1000)
                                    continue;

                                SetClassificationProductParent(n);
                                CurrentItems.Add(n);
                        }

                        if (_allProductsQuickSales != null)
                        {
                            foreach (var n in _allProductsQuickSales?
                                .Where(n => n.MarketingClassificationId == marketingClassificationId &&
                                           n.MarketingClassificationId == n.RootMarketingClassificationId &&
                                           n.Id != OperationState.Company.Parameterization?.ProductCreditId &&
                                           n.BonusId == null)
                                .ToList())
                            {
                                if (CurrentItems?.Count > 1000)
                                    continue;

                                SetClassificationProductParent(n);
                                CurrentItems.Add(n);
                            }
                        }

                        // Saves the current view state so the chosen category survives reloads.
                        OnGetCurrentParent();
                    }

                    // The root and subcategory branches return earlier, so only this leaf path
                    // reaches the combo step.
                    CheckTableScreen();

                    // Combos of this category go after the products. Their shown price is the sell
                    // price of the first part, or nothing when there are no parts.
                    _allCombos?.Where(n => n.MarketingClassificationId == marketingClassificationId)?.ToList()?
                    .ForEach(n => CurrentItems.Add
                    (new CartItemModel()
                        {
                            Type = CartItemModel.CartItemType.Combo,
                            BackGroundColor = n.BackgroundColor,
                            Reference = n,
                            SellPrice = n.Parts?.FirstOrDefault()?.Sell,
                            ShortName = n.ShortName,
                            TextColor = n.TextColor
                        }));

                    IsLoading = false;
                });
            }
            catch (Exception ex)
            {
                // Errors are reported on the UI thread, since the alert is bound to the view.
                DispatcherCaller.ButtonsOrderColumn1Dispatcher.ExecuteOnMainThreadAsync(() =>
                {
                    SetErrorAlert(ex.BuildErrorShortDescription());
                });
            }
        }
        /// <summary>
        /// IsGotoPayment is true only for table orders when service is not started from the tablet
        /// terminal.
        /// </summary>
        private void CheckTableScreen()
        {
            this.IsGotoPayment =
                OperationState.OrderType == Constants.OrderTypes.Table &&
                OperationState.Company.Parameterization.StartServiceByTabletPdv == false;
        }

        /// <summary>
        /// Saves the operation state under the listed keys. It is fire-and-forget, so callers
        /// continue before the save completes.
        /// </summary>
        private async void OnGetCurrentParent()
        {
            _ = await _operationStateService.SaveOperationState(OperationState,
                Constants.States.CurrentMarketingClassificationView,
                Constants.States.SelectedMarketingClassificationProducts,
                Constants.States.Placa,
                Constants.States.DraberixAppPassword,
                Constants.States.DatabaseNameView,
                Constants.States.URLConnectionApiView,
                Constants.States.URLConnectionSocketView,
                Constants.States.URLConnectionView,
                Constants.States.UserName)
                 .ConfigureAwait(false);
        }
        /// <summary>
        /// Copies the note text into the first cart item that owns a note with the same Id, then
        /// refreshes that note's panel.
        /// </summary>
        public ICommand AddProductNote
        {
            get
            {
                return new MvxCommand<ProductNote>((obj) =>
                {
                    // The match is by note Id only. If several items hold the same note Id, only
                    // the first is updated. With no match, nothing happens.
                    var cartItem = CartItems.FirstOrDefault(c => c.ProductNotes?.Any(n => n.Id == obj.Id) == true);
                    if (cartItem is not null)
                    {
                        DispatcherCaller.OpenComboDispatcher.ExecuteOnMainThreadAsync(() =>
                        {
                            cartItem.ProductNotes.FirstOrDefault(n => n.Id == obj.Id).Notes = obj.Notes;
                            cartItem.ProductNotes.FirstOrDefault(n => n.Id == obj.Id).UpdatePanel = true;
                            cartItem.ReloadProductNote(cartItem.Id, cartItem.ProductNotes.FirstOrDefault(n => n.Id == obj.Id));
                            // Clearing the selection after the edit closes the item that was being
                            // edited.
                            SelectedCartItem = null;
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Looks the line up by ItemId, makes it the active item, then removes the current item.
        /// The order matters, because the removal works on the item made active just before it.
        /// </summary>
        public ICommand RemoveCartItem
        {
            get
            {
                return new MvxCommand<CartModel>((c) =>
                {
                    DispatcherCaller.OpenComboDispatcher.ExecuteOnMainThreadAsync(() =>
                    {
                        var first = CartItems.FirstOrDefault(n => n.ItemId == c.ItemId);
                        // A stale or unknown ItemId does nothing.
                        if (first != null)
                        {
                            first.Activate();
                            RemoveCurrentCartItem();
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Same as SetClassificationLess, but always validates with the default product check.
        /// </summary>
        void ParentClassificationLess(MarketingClassificationModel classificationparent, List<Guid> validated)
        {
            validated = CheckValidClassifications(classificationparent, validated);

            if (validated.Contains(classificationparent.Id ?? Guid.Empty))
                CurrentItems.Add(new CartItemModel()
                {
                    Type = CartItemModel.CartItemType.MarketingClassification,
                    BackGroundColor = classificationparent.BackgroundColor,
                    Reference = classificationparent,
                    SellPrice = null,
                    ShortName = classificationparent.Name,
                    TextColor = classificationparent.TextColor
                });
        }
    }
}
