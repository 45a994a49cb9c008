using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Timers;
using Draberix.Balance.Application;
using Draberix.Balance.Application.Services;
using Draberix.Erp.Hub.Model;
using Draberix.Fiscal.Application;
using Draberix.Fiscal.Application.Services;
using Draberix.Payment.Application;
using Draberix.Payment.Application.Services;
using Draberix.Printer.Application;
using Draberix.Printer.Application.Services;
using Draberix.OrderCheck.Application;
using Draberix.OrderCheck.Application.Services;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core.Helpers;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Refit;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel
    {
        #region PrivateMethods

        /// <summary>
        /// Expands a composite product into one cart line per component, each line priced, taxed
        /// and routed to printers from the component's own product record. Returns without adding
        /// anything when the product is not in OperationState.AllProducts or has no composition
        /// members.
        /// </summary>
        private async void AddCartCompositionMember(ProductModel product)
        {
            int? add;
            var productCombo = OperationState.AllProducts.FirstOrDefault(c => c.Id == product.Id);
            // Without an open order check, the group number continues from the last combo or
            // composition line in the cart, or from 0 when there is none. Every component then
            // receives ComboId = add + 1, so a product whose latest group is 3 puts all of its
            // components under group 4.
            if (!OrderCheckIsVisible)
                add = CartItems.Any(n => n.IsComposition || n.IsCombo) ? CartItems.LastOrDefault(n => n.IsComposition || n.IsCombo).ComboId : 0;
            else
            {
                // With an order check open, the group number comes from CurrentComboId rather than
                // from the cart contents, and is still incremented by one below.
                add = CurrentComboId;
            }

            if (productCombo?.CompositionMembers == null) return;
            foreach (var currentCompositionMember in productCombo.CompositionMembers)
            {
                // A member that is null, has no quantity, or has a quantity of 0.01 or less is
                // skipped and adds no line. A null Quantity makes the comparison false, so it
                // never reaches .Value below.
                if (currentCompositionMember == null || !(currentCompositionMember.Quantity > 0.01)) continue;

                var quantityCompositionMember = currentCompositionMember.Quantity.Value;

                // A component whose product is not in AllProducts leaves selectedPPackageCart
                // null, and it is skipped without any message.
                var productCompositionMember = OperationState.AllProducts.FirstOrDefault(c => c.Id == currentCompositionMember.ProductId);

                CartModel selectedPPackageCart = null;
                
                if (productCompositionMember != null)
                {
                    if (OrderCheckIsVisible)
                    {
                        var productIsCompositionMember = false;

                        // If the expanded product has members of its own, the open check is
                        // flagged as containing a composition. Otherwise, once the check already
                        // carries that flag, the product service decides from the check's lines
                        // and the cart lines whether this product is itself a member of a
                        // composition.
                        if (product.CompositionMembers != null &&
                            product.CompositionMembers.Any())
                        {
                            OperationState.CurrentOrderCheck.ContainsProductComposition = true; 
                        }
                        else if (OperationState.CurrentOrderCheck.ContainsProductComposition)
                        {
                            var productComposition = _productService.CheckProductComposition(CartItemsCurrentOrderCheck?.ToList(), CartItems?.ToList(), product);
                            if (productComposition)
                            {
                                productIsCompositionMember = true;
                            }
                        }

                        // Lines for an open order check also record the seller, a new item id and
                        // time, the printing flag, and the owner's member list, so the check can
                        // link components back to their composite. CurrentSeller is dereferenced
                        // here, so a seller must be set whenever an order check is visible.
                        selectedPPackageCart = new CartModel
                        {
                            IsCombo = false,
                            IsComposition = true,
                            Quantity = quantityCompositionMember,
                            IsActive = true,
                            ComboId = add + 1,
                            ComboName = productCombo.ShortName,
                            OwnerProductId = productCombo.Id,
                            TotalValue = (productCompositionMember.MainPrice?.Sell) * quantityCompositionMember ?? 0,
                            SellValue = productCompositionMember.MainPrice?.Sell ?? 0,
                            ItemId = CartItems.Count + 1,
                            CestCode = productCompositionMember.CestCode,
                            ApplyServiceCharge = productCompositionMember.ApplyServiceCharge,
                            RootMarketingClassificationName = productCompositionMember.RootMarketingClassificationName,
                            ProductUnitAcronym = productCompositionMember.ProductUnitAcronym,
                            MainBarcode = productCompositionMember.MainBarcode,
                            ProductName = productCompositionMember.ShortName,
                            ProductGoalName = productCompositionMember.ProductGoalName,
                            ProductId = productCompositionMember.Id,
                            ProductUnitCanBeFractioned = productCompositionMember.ProductUnitCanBeFractioned ?? false,
                            NcmCode = productCompositionMember.NcmCode,
                            CostValue = productCompositionMember.MainPrice?.Cost,
                            MarketingClassificationId = productCompositionMember.MarketingClassificationId,
                            ProductFiscalRule = productCompositionMember.MainFiscalRule,
                            NcmMunicipalTax = productCompositionMember.NcmMunicipalTax,
                            NcmStateTax = productCompositionMember.NcmStateTax,
                            NcmFederalTax = productCompositionMember.NcmFederalTax,
                            NcmImportTax = productCompositionMember.NcmImportTax,
                            StatusColor = "#070673",
                            PrintOut = true,
                            OrderCheckItemId = Guid.NewGuid(),
                            OrderCheckItemTime = DateTime.Now,
                            SellerCode = OperationState.CurrentSeller.Id ?? Guid.Empty,
                            SellerLogin = OperationState.CurrentSeller.Name,
                            ProductIsCompositionMember = productIsCompositionMember,
                            Printers = productCompositionMember.Printers?.Select(p => new ProductPrinter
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
                            ProductNotes = CheckProductNotesClassifications(_allMarketingClassifications.FirstOrDefault(n => n.Id == currentCompositionMember.MarketingClassificationId))?.Select(p => new ProductNote
                            {
                                Id = p.Id,
                                ProductNoteId = p.ProductNoteId,
                                ProductNoteName = p.ProductNoteName,
                                IsRequired = p.IsRequired,
                                BorderColor = p.IsRequired ? "Red" : "White"
                            }).ToList(),
                            CompositionMembers = product.CompositionMembers?.Select(n => n.ProductId ?? Guid.Empty).ToList(),
                            ProductCompositionMembers = product.CompositionMembers?.ToList()
                        };
                    }
                    else
                    {
                        // This line matches the order check version but carries no seller, item
                        // id, status colour or composition lists, and its printers omit the
                        // origin, model and type ids.
                        selectedPPackageCart = new CartModel
                        {
                            IsCombo = false,
                            IsComposition = true,
                            Quantity = quantityCompositionMember,
                            IsActive = true,
                            ComboId = add + 1,
                            ComboName = productCombo.ShortName,
                            OwnerProductId = productCombo.Id,
                            TotalValue = (productCompositionMember.MainPrice?.Sell) * quantityCompositionMember ?? 0,
                            SellValue = productCompositionMember.MainPrice?.Sell ?? 0,
                            ItemId = CartItems.Count + 1,
                            CestCode = productCompositionMember.CestCode,
                            ApplyServiceCharge = productCompositionMember.ApplyServiceCharge,
                            RootMarketingClassificationName = productCompositionMember.RootMarketingClassificationName,
                            ProductUnitAcronym = productCompositionMember.ProductUnitAcronym,
                            MainBarcode = productCompositionMember.MainBarcode,
                            ProductName = productCompositionMember.ShortName,
                            ProductGoalName = productCompositionMember.ProductGoalName,
                            ProductId = productCompositionMember.Id,
                            ProductUnitCanBeFractioned = productCompositionMember.ProductUnitCanBeFractioned ?? false,
                            NcmCode = productCompositionMember.NcmCode,
                            CostValue = productCompositionMember.MainPrice?.Cost,
                            MarketingClassificationId = productCompositionMember.MarketingClassificationId,
                            ProductFiscalRule = productCompositionMember.MainFiscalRule,
                            NcmMunicipalTax = productCompositionMember.NcmMunicipalTax,
                            NcmStateTax = productCompositionMember.NcmStateTax,
                            NcmFederalTax = productCompositionMember.NcmFederalTax,
                            NcmImportTax = productCompositionMember.NcmImportTax,
                            Printers = productCompositionMember.Printers?.Select(p => new ProductPrinter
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
                                PrintIndividual = p.PrintIndividual
                            }).ToList(),
                            ProductNotes = CheckProductNotesClassifications(_allMarketingClassifications.FirstOrDefault(n => n.Id == currentCompositionMember.MarketingClassificationId))?.Select(p => new ProductNote
                            {
                                Id = p.Id,
                                ProductNoteId = p.ProductNoteId,
                                ProductNoteName = p.ProductNoteName,
                                IsRequired = p.IsRequired,
                                BorderColor = p.IsRequired ? "Red" : "White"
                            }).ToList()
                        };
                    }
                }
                
                if (selectedPPackageCart != null)
                {
                    // AddCart runs on the main thread because CartItems is bound to the view. The
                    // await keeps each component's insertion ahead of the refresh and note check
                    // that follow.
                    await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                    {
                        AddCart(selectedPPackageCart);
                    });

                    // RefreshValuesItems runs after every component, and RefreshValues follows the
                    // note prompt, so totals reflect each line as it is added. With
                    // ConfigureAwait(false) the code after this point may resume off the main
                    // thread.
                    await RefreshValuesItems().ConfigureAwait(false);
                    // CartItems.Last() is taken as the line just added; this holds only while
                    // AddCart appends and nothing else changes the cart between the dispatch and
                    // this check.
                    if (CartItems.Any() && CartItems.Last().ProductNotes != null &&
                        CartItems.Last().ProductNotes.Any(n => n.IsRequired))
                    {
                        // A component whose notes include a required one opens item selection
                        // right away, so the note is asked for before the next component is added.
                        // Because the loop awaits this, components are prompted one at a time, in
                        // the order of CompositionMembers.
                        await ExecuteSelectItemToCart(CartItems.Last()).ConfigureAwait(false);
                    }

                    await RefreshValues().ConfigureAwait(false);
                }
            }
        }
    }
}
