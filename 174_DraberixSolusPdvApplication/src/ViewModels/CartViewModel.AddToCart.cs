/*
 * Turns a catalog product into a new cart line and forwards operation events to the operation
 * event service. AddToCart copies prices, seller, tax, printer, note and composition data from the
 * product into a fresh CartModel and appends it to CartItems. The printer and note lists are
 * rebuilt as new objects rather than referencing the product's own entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Draberix.Payment.Application;
using Draberix.Printer.Application;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Microsoft.AspNetCore.SignalR.Client;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using Refit;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        /// <summary>
        /// Adds one cart line for the product with quantity 1 and never merges with an existing
        /// line, because each call gets a fresh OrderCheckItemId. When compositionMember is true,
        /// both TotalValue and SellValue are forced to 0. Otherwise they take MainPrice.Sell, or 0
        /// if the product has no main price. CompositionMembers keeps only the member product ids,
        /// with a null id becoming Guid.Empty. ProductCompositionMembers keeps the member objects
        /// themselves.
        /// </summary>
        private void AddToCart(ProductModel obj, bool compositionMember=false)
        {
            // ItemId is read from CartItems.Count before the add, so with 3 items already present
            // the new line gets ItemId 4. ProductNotes come from the product's marketing
            // classification found in _allMarketingClassifications. When no classification
            // matches, CheckProductNotesClassifications receives null. Required notes get a Red
            // border and the others White. SellerCode falls back to Guid.Empty when the current
            // seller has no Id. Printers and ProductNotes stay null when their sources yield null.
            CartItems.Add(new CartModel
            {
                ProductId = obj.Id,
                IsCombo = false,
                IsComposition = false,
                TotalValue = compositionMember ? 0d : obj.MainPrice?.Sell ?? 0d,
                SellValue = compositionMember ? 0d : obj.MainPrice?.Sell ?? 0d,
                StatusColor = "#070673",
                PrintOut = true,
                IsActive = true,
                Quantity = 1.0d,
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
                RootMarketingClassificationName = obj.RootMarketingClassificationName,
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
                    PrintIndividual = p.PrintIndividual,
                }).ToList(),
                ProductNotes = CheckProductNotesClassifications(
                    _allMarketingClassifications.FirstOrDefault(n => n.Id == obj.MarketingClassificationId))
                    ?.Select(p => new ProductNote
                    {
                        Id = p.Id,
                        ProductNoteId = p.ProductNoteId,
                        ProductNoteName = p.ProductNoteName,
                        IsRequired = p.IsRequired,
                        BorderColor = p.IsRequired ? "Red" : "White"
                    }).ToList(),
                CompositionMembers = obj.CompositionMembers?.Select(n => n.ProductId ?? Guid.Empty)
                    .ToList(),
                ProductCompositionMembers = obj.CompositionMembers?.ToList(),
            });
        }
        
        /// <summary>
        /// Thin async wrapper that hands the event to the operation event service. Any exception
        /// from that call propagates to the awaiting caller.
        /// </summary>
        private async Task PostOperationEventCartViewModel(OperationEventModel operationEventModel)
        {
            // ConfigureAwait(false) lets the continuation run off the captured context. Nothing
            // follows the await, so no UI-bound code depends on which thread resumes.
            await _operationEventService.PostOperationEvent(operationEventModel).ConfigureAwait(false);
        }
    }
}
