/*
 * Builds cart lines for a single product in three ways: with a quantity and total supplied by the
 * caller, with the last scale reading held in OperationState, and with a weight typed by the
 * operator. Each method copies the product's identity, price, fiscal and tax codes, printers and
 * notes into a new CartModel and appends it to CartItems. Each line is stamped with the current
 * seller, a new order-check item Guid and the local time. Product notes come from looking up the
 * product's marketing classification in _allMarketingClassifications and passing it to
 * CheckProductNotesClassifications. The three methods do not call one another. They share only
 * CartItems, OperationState.CurrentSeller and the classification list, so the seller and that list
 * must be loaded before any of them runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Balance.Application;
using Draberix.Balance.Application.Models;
using Draberix.Fiscal.Application;
using Draberix.OrderCheck.Application;
using Draberix.Payment.Application;
using Draberix.Printer.Application;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Refit;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class
        CartViewModel : BaseViewModel<OperationStateModel>, INotificationScreen<string>, IObserver<IEnumerable<ProductComboModel>>,
            IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>,
            IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>
    {
        #region AddCartProductItem()

        /// <summary>
        /// Appends one product line to CartItems and returns nothing. The caller works out quantity
        /// and valueTotal and passes them in unchanged, so this method never checks that valueTotal
        /// equals price times quantity. SellValue falls back to 0 when the product has no main
        /// price, and CostValue stays null in that case.
        /// </summary>
        private void AddCartProductItem(ProductModel obj, bool compositionMember, double quantity, double valueTotal)
        {
            // ItemId is read inside the initializer, before Add runs, so it is the count plus one:
            // an empty cart gives 1, and a cart with three lines gives 4. SellerCode becomes
            // Guid.Empty when the current seller has no Id, but CurrentSeller itself is
            // dereferenced and must exist. Printers and CompositionMembers stay null, not empty,
            // when the product's lists are null. ProductNotes stays null when
            // CheckProductNotesClassifications returns null. FirstOrDefault passes null to it when
            // no classification has the product's id. Required notes get a "Red" border and the
            // rest "White". CompositionMembers maps a missing member ProductId to Guid.Empty.
            // ProductCompositionMembers is a new list holding the same member objects.
            CartItems.Add(new CartModel
            {
                ProductId = obj.Id,
                IsCombo = false,
                IsComposition = false,
                Quantity = quantity,
                TotalValue = valueTotal,
                SellValue = obj.MainPrice?.Sell ?? 0,
                StatusColor = "#070673",
                PrintOut = true,
                IsActive = true,
                ItemId = CartItems.Count + 1,
                OrderCheckItemId = Guid.NewGuid(),
                OrderCheckItemTime = DateTime.Now,
                SellerCode = OperationState.CurrentSeller.Id ?? Guid.Empty,
                SellerLogin = OperationState.CurrentSeller.Name,
                ProductIsCompositionMember = compositionMember,
                CestCode = obj.CestCode,
                ApplyServiceCharge = obj.ApplyServiceCharge,
                ProductUnitAcronym = obj.ProductUnitAcronym,
                MainBarcode = obj.MainBarcode,
                ProductName = obj.ShortName,
                ProductGoalName = obj.ProductGoalName,
                RootMarketingClassificationName = obj.RootMarketingClassificationName,
                ProductUnitCanBeFractioned = obj.ProductUnitCanBeFractioned ?? false,
                NcmCode = obj.NcmCode,
                CostValue = obj.MainPrice?.Cost,
                MarketingClassificationId = obj.MarketingClassificationId,
                ProductFiscalRule = obj.MainFiscalRule,
                NcmMunicipalTax = obj.NcmMunicipalTax,
                NcmStateTax = obj.NcmStateTax,
                NcmFederalTax = obj.NcmFederalTax,
                NcmImportTax = obj.NcmImportTax,
                IsSplitOnSale = obj.IsSplitOnSale ?? false,
                IsItemAlreadyAdded = false,
                IsItemVisible = true,
                ItemTypeColor = "White",
                Printers = obj.Printers?.Select(p => new ProductPrinter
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
                ProductNotes = CheckProductNotesClassifications(_allMarketingClassifications
                        .FirstOrDefault(n => n.Id == obj.MarketingClassificationId))?
                    .Select(p => new ProductNote()
                    {
                        Id = p.Id,
                        ProductNoteId = p.ProductNoteId,
                        ProductNoteName = p.ProductNoteName,
                        IsRequired = p.IsRequired,
                        BorderColor = p.IsRequired ? "Red" : "White"
                    }).ToList(),
                CompositionMembers = obj.CompositionMembers?
                    .Select(n => n.ProductId ?? Guid.Empty)
                    .ToList(),
                ProductCompositionMembers = obj.CompositionMembers?.ToList(),
            });
        }

        #endregion

        #region LoadCartProductItemByBalance()

        /// <summary>
        /// Builds a line from the last scale reading held in OperationState, not from a
        /// caller-supplied quantity. ResultProductBalance and its BalanceResult must be set before
        /// this call. The reading is converted to double, so the quantity follows the scale's
        /// reported unit.
        /// </summary>
        private void LoadCartProductItemByBalance(ProductModel obj, bool compositionMember)
        {
            // The reading is fetched once and used for both the total and the quantity, so the two
            // always come from the same scale value. A reading of zero or less falls back to one
            // unit for both. For example, a reading of 0 with a price of 12.50 gives a quantity of
            // 1 and a total of 12.50. A reading of 0.350 gives 0.350 and 4.375. The comparison
            // with 0 and the conversion to double are written out twice, once here and once for
            // Quantity, so a change to one must be repeated in the other.
            var balanceResult = OperationState.ResultProductBalance.BalanceResult;

            // Nullable arithmetic: with no main price, Sell is null and the product is null, which
            // becomes a total of 0 below. With a price of 12.50 and a reading of 0.350, the total
            // is 4.375, left unrounded.
            var valueTotal = obj.MainPrice?.Sell * (balanceResult.WeightValue > 0 ? Convert.ToDouble(balanceResult.WeightValue) : 1);

            // Apart from Quantity and TotalValue, this line is built field for field like the one
            // in AddCartProductItem, including ItemId taken from the count before insertion and
            // notes looked up through the product's classification. A field added to one builder
            // has to be added to the others, or lines added by scale will differ from lines added
            // by quantity. SellValue keeps the unit price next to the unrounded total, and later
            // quantity edits recompute the total from it. CostValue stays null when the product
            // has no main price.
            CartItems.Add(new CartModel
            {
                ProductId = obj.Id,
                IsCombo = false,
                IsComposition = false,
                Quantity = balanceResult.WeightValue > 0 ? Convert.ToDouble(balanceResult.WeightValue) : 1,
                TotalValue = valueTotal ?? 0,
                SellValue = obj.MainPrice?.Sell ?? 0,
                StatusColor = "#070673",
                PrintOut = true,
                IsActive = true,
                ItemId = CartItems.Count + 1,
                OrderCheckItemId = Guid.NewGuid(),
                OrderCheckItemTime = DateTime.Now,
                SellerCode = OperationState.CurrentSeller.Id ?? Guid.Empty,
                SellerLogin = OperationState.CurrentSeller.Name,
                ProductIsCompositionMember = compositionMember,
                CestCode = obj.CestCode,
                ApplyServiceCharge = obj.ApplyServiceCharge,
                ProductUnitAcronym = obj.ProductUnitAcronym,
                MainBarcode = obj.MainBarcode,
                ProductName = obj.ShortName,
                ProductGoalName = obj.ProductGoalName,
                RootMarketingClassificationName = obj.RootMarketingClassificationName,
                ProductUnitCanBeFractioned = obj.ProductUnitCanBeFractioned ?? false,
                NcmCode = obj.NcmCode,
                CostValue = obj.MainPrice?.Cost,
                MarketingClassificationId = obj.MarketingClassificationId,
                ProductFiscalRule = obj.MainFiscalRule,
                NcmMunicipalTax = obj.NcmMunicipalTax,
                NcmStateTax = obj.NcmStateTax,
                NcmFederalTax = obj.NcmFederalTax,
                NcmImportTax = obj.NcmImportTax,
                IsSplitOnSale = obj.IsSplitOnSale ?? false,
                IsItemAlreadyAdded = false,
                IsItemVisible = true,
                ItemTypeColor = "White",
                Printers = obj.Printers?.Select(p => new ProductPrinter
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
                ProductNotes = CheckProductNotesClassifications(_allMarketingClassifications
                        .FirstOrDefault(n => n.Id == obj.MarketingClassificationId))?
                    .Select(p => new ProductNote()
                    {
                        Id = p.Id,
                        ProductNoteId = p.ProductNoteId,
                        ProductNoteName = p.ProductNoteName,
                        IsRequired = p.IsRequired,
                        BorderColor = p.IsRequired ? "Red" : "White"
                    }).ToList(),
                CompositionMembers = obj.CompositionMembers?
                    .Select(n => n.ProductId ?? Guid.Empty)
                    .ToList(),
                ProductCompositionMembers = obj.CompositionMembers?.ToList(),
            });
        }

        #endregion

        #region AddCartProductVariableWeightItem()

        /// <summary>
        /// Adds a line for a weight typed by the operator. The quantity is used as given, with no
        /// fallback for zero or negative values, so a quantity of 0 adds a line with a total of 0.
        /// </summary>
        private void AddCartProductVariableWeightItem(ProductModel obj, double quantity)
        {
            // Same null rule as the scale path. A price of 8.00 times a quantity of 1.25 gives
            // 10.00, and a missing price gives 0.
            var valueTotal = obj.MainPrice?.Sell * quantity;

            // Unlike the other two add paths, this line sets no composition fields, so those keep
            // the defaults of CartModel.
            CartItems.Add(new CartModel
            {
                ProductId = obj.Id,
                IsCombo = false,
                IsComposition = false,
                Quantity = quantity,
                StatusColor = "#070673",
                PrintOut = true,
                OrderCheckItemId = Guid.NewGuid(),
                OrderCheckItemTime = DateTime.Now,
                SellerCode = OperationState.CurrentSeller.Id ?? Guid.Empty,
                SellerLogin = OperationState.CurrentSeller.Name,
                IsActive = true,
                TotalValue = valueTotal ?? 0,
                SellValue = obj.MainPrice?.Sell ?? 0,
                ItemId = CartItems.Count + 1,
                CestCode = obj.CestCode,
                ApplyServiceCharge = obj.ApplyServiceCharge,
                ProductUnitAcronym = obj.ProductUnitAcronym,
                RootMarketingClassificationName = obj.RootMarketingClassificationName,
                MainBarcode = obj.MainBarcode,
                ProductName = obj.ShortName,
                ProductGoalName = obj.ProductGoalName,
                ProductUnitCanBeFractioned = obj.ProductUnitCanBeFractioned ?? false,
                NcmCode = obj.NcmCode,
                CostValue = obj.MainPrice?.Cost,
                MarketingClassificationId = obj.MarketingClassificationId,
                ProductFiscalRule = obj.MainFiscalRule,
                NcmMunicipalTax = obj.NcmMunicipalTax,
                NcmStateTax = obj.NcmStateTax,
                NcmFederalTax = obj.NcmFederalTax,
                NcmImportTax = obj.NcmImportTax,
                IsSplitOnSale = obj.IsSplitOnSale ?? false,
                IsItemAlreadyAdded = false,
                IsItemVisible = true,
                ItemTypeColor = "White",
                Printers = obj.Printers?.Select(p => new ProductPrinter()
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
                ProductNotes = CheckProductNotesClassifications(_allMarketingClassifications
                        .FirstOrDefault(n => n.Id == obj.MarketingClassificationId))?
                    .Select(p => new ProductNote()
                    {
                        Id = p.Id,
                        ProductNoteId = p.ProductNoteId,
                        ProductNoteName = p.ProductNoteName,
                        IsRequired = p.IsRequired,
                        BorderColor = p.IsRequired ? "Red" : "White"
                    }).ToList()
            });
        }

        #endregion
    }
}
