/*
 * Turns the lines of a cart into remote printing packages for order printers and then stores them,
 * or asks for pending packages to be retried when none result. Each item is matched first against
 * its printers tied to this terminal's order origin and then against its printers that have no
 * origin. Each match is looked up in the class's printers list and is skipped if it is missing
 * there or its type is "TELA". Per printer, the item either opens new packages or is added to a
 * package already opened for the same printer and origin. Package headers are built from class
 * state (pos, currentOperator, couponNumber, isOrder, movementDate, observation), and pos is read
 * on entry without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public partial class RemotePrintingService : IRemotePrintingService
    {
        /// <summary>
        /// Builds every package in memory first and persists them in a single call at the end, so a
        /// failure while building saves nothing. The passed CartModel objects can be changed: combo
        /// header lines that share their ComboId with other lines have their Printers set to null.
        /// When items is empty, no package is built and the method goes straight to the retry call.
        /// </summary>
        public async Task AddToRemotePrinting(IList<CartModel> items, string passwordOrder, string consumerName)
        {
            // Origin of this terminal. It selects the first printer pass, and when it is null that
            // pass is skipped entirely.
            var posOrigin = pos.OrderOriginName;

            // Collects packages across all items, so a later item can be added to a package that
            // an earlier item opened for the same printer and origin.
            List<RemotePrintingPackage> listRp = new List<RemotePrintingPackage>();
            // True while the current item is split on sale. When it is set, every printer gets
            // fresh packages instead of merging into existing ones.
            bool splitOnSale = false; 
            // Sorting on the bool puts items that are not split first and split items last.
            // Together with the reset at the end of the loop, the flag is false for every
            // non-split item and true from the first split item onward. ToList takes a snapshot,
            // so changing item.Printers below does not disturb the enumeration.
            foreach (var item in items.OrderBy(n => n.IsSplitOnSale).ToList())
            {
                // An item whose product name equals its combo name is treated as the combo header.
                if (item.ProductName == item.ComboName)
                {
                    // When other lines share the header's ComboId (for example, a header plus two
                    // components gives a count of 3), the header itself is not printed. Its
                    // Printers are cleared on the caller's object. The continue also skips the
                    // flag reset at the bottom, which does no harm because the sort keeps the flag
                    // consistent.
                    int countCombo = items.Count(n => n.ComboId == item.ComboId);
                    if (countCombo > 1)
                    {
                        item.Printers = null;
                        continue;
                    }
                }

                splitOnSale = splitOnSale || item.IsSplitOnSale;
                // Only printers bound to this terminal's origin and with a non-empty type name are
                // taken here. If item.Printers is null, the result is null and the Count test
                // below is false.
                var printerList = item.Printers?.Where(n => n.OrderOriginName == posOrigin && !string.IsNullOrEmpty(n.PrinterTypeName))?.ToList();
                if (printerList?.Count > 0 && posOrigin != null)
                {
                    // Each qualifying printer is handled on its own, so one item can appear in
                    // packages for several printers.
                    foreach (ProductPrinter printer in printerList)
                    {
                        // Resolves the product's printer reference against the class-level
                        // printers list by Id. References not found there are ignored. The type
                        // check uses ToUpper, so "tela" is skipped as well.
                        var p = printers.FirstOrDefault(n => n.Id == printer.PrinterId);
                        if (p != null && p.PrinterTypeName.ToUpper() != "TELA")
                        {
                            // A new package is opened when nothing has been built yet, when the
                            // item is split on sale, or when no package exists yet for this
                            // printer Id and origin. Otherwise the item joins the existing package
                            // below. Example: two non-split items for the same kitchen printer
                            // give one package holding two lines.
                            if (listRp.Count == 0 || splitOnSale || listRp.FirstOrDefault(n => n.Printer.Id == printer.PrinterId && n.Origin == printer.OrderOriginName) == null)
                            {
                                // A PrintIndividual value other than true takes the grouped
                                // branch. When it is true, one package is made per unit, each
                                // holding a single line of quantity 1. Example: Quantity 3 gives
                                // three packages.
                                if (printer.PrintIndividual == true)
                                {
                                    // The title is "Pedido" for orders. It is "Cupom Gerencial"
                                    // when no SAT device, Draberix service or NFC-e is installed,
                                    // and "Cupom" otherwise. The coupon number uses the "##,##"
                                    // format.
                                    for (int i = 0; i < item.Quantity; i++)                                    
                                        listRp.Add(new RemotePrintingPackage
                                        {
                                            Title = isOrder ? ("Pedido : " + couponNumber.ToString("##,##")) : 
                                                (!pos.IsSatDeviceInstalled.GetValueOrDefault() && !pos.IsDraberixServiceInstalled.GetValueOrDefault() && !pos.IsNfceInstalled.GetValueOrDefault() ? "Cupom Gerencial : " + couponNumber.ToString("##,##") : 
                                                    "Cupom : " + couponNumber.ToString("##,##")),
                                            PackageType = PackageTypes.Pedido,
                                            Origin = printer.OrderOriginName,
                                            OperatorId = currentOperator.Id ?? Guid.Empty,
                                            CreatedBy = currentOperator.OperatorLogin,
                                            CreatedOn = DateTime.Now,
                                            MovementDate = movementDate,
                                            PosCode = pos.Code,
                                            PosName = pos.Name,
                                            Printer = p,
                                            Observation = observation,
                                            PasswordOrder = passwordOrder,
                                            ConsumerName = consumerName,
                                            IsCancel = false,
                                            Items = new List<RemotePrintingItem>
                                            {
                                                new RemotePrintingItem
                                                {
                                                    // Combo and composition lines carry their
                                                    // ComboQuantity, and all other lines carry 0.
                                                    // ProductNoteList is a fresh copy of the notes, or
                                                    // null when the item has no notes list.
                                                    Observation = item.Observation,
                                                    ProductCodeBar = item.MainBarcode,
                                                    ProductName = item.ProductName,
                                                    Quantity = 1,
                                                    ComboName = item.ComboName,
                                                    ComboObservation = item.ComboObservation,
                                                    ComboQuantity = item.IsCombo || item.IsComposition ? item.ComboQuantity : 0,
                                                    ComboId = item.ComboId,
                                                    IsSplitOnSale = item.IsSplitOnSale,
                                                    ProductNoteList = item.ProductNotes?.Select(n=> new ProductNote()
                                                    {
                                                        Id = n.Id,
                                                        IsRequired = n.IsRequired,
                                                        ProductNoteId = n.ProductNoteId,
                                                        ProductNoteName = n.ProductNoteName,
                                                        ProductNoteType = n.ProductNoteType
                                                    }).ToList()
                                                }
                                            }
                                        });
                                }
                                else
                                {
                                    // The loop runs past its first pass only for split items. A
                                    // split item with Quantity 3 gives three packages of quantity
                                    // 1. A non-split item breaks after one package that holds the
                                    // full quantity.
                                    for (int i = 0; i < item.Quantity; i++)
                                    {
                                        // Same header fields as the individual branch. Only the
                                        // item quantity differs.
                                        listRp.Add(new RemotePrintingPackage
                                        {
                                            Title = isOrder ? ("Pedido : " + couponNumber.ToString("##,##")) : 
                                                (!pos.IsSatDeviceInstalled.GetValueOrDefault() && !pos.IsDraberixServiceInstalled.GetValueOrDefault() && !pos.IsNfceInstalled.GetValueOrDefault() ? "Cupom Gerencial : " + couponNumber.ToString("##,##") : 
                                                    "Cupom : " + couponNumber.ToString("##,##")),
                                            PackageType = PackageTypes.Pedido,
                                            Origin = printer.OrderOriginName,
                                            OperatorId = currentOperator.Id ?? Guid.Empty,
                                            CreatedBy = currentOperator.OperatorLogin,
                                            CreatedOn = DateTime.Now,
                                            MovementDate = movementDate,
                                            PosCode = pos.Code,
                                            PosName = pos.Name,
                                            Printer = p,
                                            Observation = observation,
                                            PasswordOrder = passwordOrder,
                                            ConsumerName = consumerName,
                                            IsCancel = false,
                                            Items = new List<RemotePrintingItem>
                                            {
                                                new RemotePrintingItem
                                                {
                                                    // Matches the loop: 1 per package for split items,
                                                    // otherwise the whole quantity in the single
                                                    // package.
                                                    Observation = item.Observation,
                                                    ProductCodeBar = item.MainBarcode,
                                                    ProductName = item.ProductName,
                                                    Quantity = item.IsSplitOnSale? 1 : item.Quantity,
                                                    ComboName = item.ComboName,
                                                    ComboObservation = item.ComboObservation,
                                                    ComboQuantity = item.IsCombo || item.IsComposition ? item.ComboQuantity : 0,
                                                    ComboId = item.ComboId,
                                                    IsSplitOnSale = item.IsSplitOnSale,
                                                    ProductNoteList = item.ProductNotes?.Select(n=> new ProductNote()
                                                    {
                                                        Id = n.Id,
                                                        IsRequired = n.IsRequired,
                                                        ProductNoteId = n.ProductNoteId,
                                                        ProductNoteName = n.ProductNoteName,
                                                        ProductNoteType = n.ProductNoteType
                                                    }).ToList()
                                                }
                                            }
                                        });
                                        // Stops after the first package for non-split items, so
                                        // they are never repeated per unit.
                                        if (!item.IsSplitOnSale)
                                            break;

                                    }
                                }
                            }
                            else
                            {
                                // A package for this printer and origin already exists, but
                                // individual printing still forces separate one-unit packages
                                // rather than merging.
                                if (printer.PrintIndividual == true)
                                {
                                    for (int i = 0; i < item.Quantity; i++)
                                        listRp.Add(new RemotePrintingPackage
                                        {
                                            Title = isOrder ? ("Pedido : " + couponNumber.ToString("##,##")) : 
                                                (!pos.IsSatDeviceInstalled.GetValueOrDefault() && !pos.IsDraberixServiceInstalled.GetValueOrDefault() && !pos.IsNfceInstalled.GetValueOrDefault() ? "Cupom Gerencial : " + couponNumber.ToString("##,##") : 
                                                    "Cupom : " + couponNumber.ToString("##,##")),
                                            PackageType = PackageTypes.Pedido,
                                            Origin = printer.OrderOriginName,
                                            OperatorId = currentOperator.Id ?? Guid.Empty,
                                            CreatedBy = currentOperator.OperatorLogin,
                                            CreatedOn = DateTime.Now,
                                            MovementDate = movementDate,
                                            PosCode = pos.Code,
                                            PosName = pos.Name,
                                            Printer = p,
                                            Observation = observation,
                                            PasswordOrder = passwordOrder,
                                            ConsumerName = consumerName,
                                            IsCancel = false,
                                            Items = new List<RemotePrintingItem>
                                            {
                                                new RemotePrintingItem
                                                {
                                                    // Line content is identical to the first individual
                                                    // branch, with quantity fixed at 1.
                                                    Observation = item.Observation,
                                                    ProductCodeBar = item.MainBarcode,
                                                    ProductName = item.ProductName,
                                                    Quantity = 1,
                                                    ComboName = item.ComboName,
                                                    ComboObservation = item.ComboObservation,
                                                    ComboQuantity = item.IsCombo || item.IsComposition ? item.ComboQuantity : 0,
                                                    ComboId = item.ComboId,
                                                    IsSplitOnSale = item.IsSplitOnSale,
                                                    ProductNoteList = item.ProductNotes?.Select(n=> new ProductNote()
                                                    {
                                                        Id = n.Id,
                                                        IsRequired = n.IsRequired,
                                                        ProductNoteId = n.ProductNoteId,
                                                        ProductNoteName = n.ProductNoteName,
                                                        ProductNoteType = n.ProductNoteType
                                                    }).ToList()
                                                }
                                            }
                                        });
                                }
                                else
                                {
                                    // Takes the first package in list order with this printer Id
                                    // and origin. The branch condition guarantees one exists here,
                                    // and the item is appended to it with its full quantity.
                                    var rp = listRp.FirstOrDefault(n => n.Printer.Id == printer.PrinterId && n.Origin == printer.OrderOriginName);
                                    rp?.Items.Add(new RemotePrintingItem
                                    {
                                        Observation = item.Observation,
                                        ProductCodeBar = item.MainBarcode,
                                        ProductName = item.ProductName,
                                        Quantity = item.Quantity,
                                        ComboQuantity = item.IsCombo || item.IsComposition ? item.ComboQuantity : 0,
                                        ComboName = item.ComboName,
                                        ComboObservation = item.ComboObservation,
                                        ComboId = item.ComboId,
                                        IsSplitOnSale = item.IsSplitOnSale,
                                        ProductNoteList = item.ProductNotes?.Select(n=> new ProductNote()
                                        {
                                            Id = n.Id,
                                            IsRequired = n.IsRequired,
                                            ProductNoteId = n.ProductNoteId,
                                            ProductNoteName = n.ProductNoteName,
                                            ProductNoteType = n.ProductNoteType
                                        }).ToList()
                                    });
                                }
                            }
                        }
                    }
                }
                    
                // This second pass runs for every item that was not skipped, whatever posOrigin
                // is. It handles printers with no order origin, which are global to the item and
                // independent of the terminal's origin.
                var printerNoOrigins = item.Printers?.Where(n => string.IsNullOrEmpty(n.OrderOriginName) && !string.IsNullOrEmpty(n.PrinterTypeName))?.ToList();
                if (printerNoOrigins?.Count > 0)
                {
                    // Uses the same printer lookup and "TELA" exclusion as the origin pass.
                    foreach (ProductPrinter printer in printerNoOrigins)
                    {
                        var p = printers.FirstOrDefault(n => n.Id == printer.PrinterId);
                        if (p != null && p.PrinterTypeName.ToUpper() != "TELA")
                        {
                            // Packages from this pass are matched by a null Origin rather than by
                            // posOrigin, so they never merge with origin-bound packages of the
                            // same printer.
                            if (listRp.Count == 0 || splitOnSale || listRp.FirstOrDefault(n => n.Printer.Id == printer.PrinterId && n.Origin == null) == null)
                            {
                                // Per-unit packages of quantity 1, the same as the origin pass.
                                // Origin is copied from the printer reference, which here has no
                                // origin name.
                                if (printer.PrintIndividual == true)
                                {
                                    for (int i = 0; i < item.Quantity; i++)
                                        listRp.Add(new RemotePrintingPackage
                                        {
                                            Title = isOrder ? ("Pedido : " + couponNumber.ToString("##,##")) : 
                                                (!pos.IsSatDeviceInstalled.GetValueOrDefault() && !pos.IsDraberixServiceInstalled.GetValueOrDefault() && !pos.IsNfceInstalled.GetValueOrDefault() ? "Cupom Gerencial : " + couponNumber.ToString("##,##") : 
                                                    "Cupom : " + couponNumber.ToString("##,##")),
                                            PackageType = PackageTypes.Pedido,
                                            Origin = printer.OrderOriginName,
                                            OperatorId = currentOperator.Id ?? Guid.Empty,
                                            CreatedBy = currentOperator.OperatorLogin,
                                            CreatedOn = DateTime.Now,
                                            Observation = observation,
                                            PasswordOrder = passwordOrder,
                                            ConsumerName = consumerName,
                                            MovementDate = movementDate,
                                            PosCode = pos.Code,
                                            PosName = pos.Name,
                                            Printer = p,
                                            IsCancel = false,
                                            Items = new List<RemotePrintingItem>
                                            {
                                                new RemotePrintingItem
                                                {
                                                    // Carries the same item fields as the other
                                                    // branches. Only the package's Origin and the
                                                    // matching rule differ from the first pass.
                                                    Observation = item.Observation,
                                                    ProductCodeBar = item.MainBarcode,
                                                    ProductName = item.ProductName,
                                                    Quantity = 1,
                                                    ComboName = item.ComboName,
                                                    ComboObservation = item.ComboObservation,
                                                    ComboQuantity = item.IsCombo || item.IsComposition ? item.ComboQuantity : 0,
                                                    ComboId = item.ComboId,
                                                    IsSplitOnSale = item.IsSplitOnSale,
                                                    ProductNoteList = item.ProductNotes?.Select(n=> new ProductNote()
                                                    {
                                                        Id = n.Id,
                                                        IsRequired = n.IsRequired,
                                                        ProductNoteId = n.ProductNoteId,
                                                        ProductNoteName = n.ProductNoteName,
                                                        ProductNoteType = n.ProductNoteType
                                                    }).ToList()
                                                }
                                            }
                                        });
                                }
                                else
                                {
                                    // Again one package with the full quantity for non-split
                                    // items, and one package per unit for split items.
                                    for (int i = 0; i < item.Quantity; i++)
                                    {
                                        listRp.Add(new RemotePrintingPackage
                                        {
                                            Title = isOrder ? ("Pedido : " + couponNumber.ToString("##,##")) : 
                                                (!pos.IsSatDeviceInstalled.GetValueOrDefault() && !pos.IsDraberixServiceInstalled.GetValueOrDefault() && !pos.IsNfceInstalled.GetValueOrDefault() ? "Cupom Gerencial : " + couponNumber.ToString("##,##") : 
                                                    "Cupom : " + couponNumber.ToString("##,##")),
                                            PackageType = PackageTypes.Pedido,
                                            Origin = printer.OrderOriginName,
                                            OperatorId = currentOperator.Id ?? Guid.Empty,
                                            CreatedBy = currentOperator.OperatorLogin,
                                            CreatedOn = DateTime.Now,
                                            Observation = observation,
                                            PasswordOrder = passwordOrder,
                                            ConsumerName = consumerName,
                                            MovementDate = movementDate,
                                            PosCode = pos.Code,
                                            PosName = pos.Name,
                                            Printer = p,
                                            IsCancel = false,
                                            Items = new List<RemotePrintingItem>
                                            {
                                                new RemotePrintingItem
                                                {
                                                    // Gives 1 for split items because each unit gets its
                                                    // own package, and the full quantity otherwise.
                                                    Observation = item.Observation,
                                                    ProductCodeBar = item.MainBarcode,
                                                    ProductName = item.ProductName,
                                                    Quantity = item.IsSplitOnSale? 1 : item.Quantity,
                                                    ComboName = item.ComboName,
                                                    ComboObservation = item.ComboObservation,
                                                    ComboQuantity = item.IsCombo || item.IsComposition ? item.ComboQuantity : 0,
                                                    ComboId = item.ComboId,
                                                    IsSplitOnSale = item.IsSplitOnSale,
                                                    ProductNoteList = item.ProductNotes?.Select(n=> new ProductNote()
                                                    {
                                                        Id = n.Id,
                                                        IsRequired = n.IsRequired,
                                                        ProductNoteId = n.ProductNoteId,
                                                        ProductNoteName = n.ProductNoteName,
                                                        ProductNoteType = n.ProductNoteType
                                                    }).ToList()
                                                }
                                            }
                                        });
                                        
                                        // The break keeps non-split items to a single package.
                                        if(!item.IsSplitOnSale)
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                // An existing package does not stop per-unit printing. Each unit
                                // still gets its own package.
                                if (printer.PrintIndividual == true)
                                {
                                    for (int i = 0; i < item.Quantity; i++)
                                        listRp.Add(new RemotePrintingPackage
                                        {
                                            Title = isOrder ? ("Pedido : " + couponNumber.ToString("##,##")) : 
                                                (!pos.IsSatDeviceInstalled.GetValueOrDefault() && !pos.IsDraberixServiceInstalled.GetValueOrDefault() && !pos.IsNfceInstalled.GetValueOrDefault() ? "Cupom Gerencial : " + couponNumber.ToString("##,##") : 
                                                    "Cupom : " + couponNumber.ToString("##,##")),
                                            PackageType = PackageTypes.Pedido,
                                            Origin = printer.OrderOriginName,
                                            OperatorId = currentOperator.Id ?? Guid.Empty,
                                            CreatedBy = currentOperator.OperatorLogin,
                                            CreatedOn = DateTime.Now,
                                            Observation = observation,
                                            PasswordOrder = passwordOrder,
                                            ConsumerName = consumerName,
                                            MovementDate = movementDate,
                                            PosCode = pos.Code,
                                            PosName = pos.Name,
                                            Printer = p,
                                            IsCancel = false,
                                            Items = new List<RemotePrintingItem>
                                            {
                                                new RemotePrintingItem
                                                {
                                                    // Individual package line, always quantity 1.
                                                    Observation = item.Observation,
                                                    ProductCodeBar = item.MainBarcode,
                                                    ProductName = item.ProductName,
                                                    Quantity = 1,
                                                    ComboName = item.ComboName,
                                                    ComboObservation = item.ComboObservation,
                                                    ComboQuantity = item.IsCombo || item.IsComposition ? item.ComboQuantity : 0,
                                                    ComboId = item.ComboId,
                                                    IsSplitOnSale = item.IsSplitOnSale,
                                                    ProductNoteList = item.ProductNotes?.Select(n=> new ProductNote()
                                                    {
                                                        Id = n.Id,
                                                        IsRequired = n.IsRequired,
                                                        ProductNoteId = n.ProductNoteId,
                                                        ProductNoteName = n.ProductNoteName,
                                                        ProductNoteType = n.ProductNoteType
                                                    }).ToList()
                                                }
                                            }
                                        });
                                }
                                else
                                {
                                    // Merges into the first package for this printer whose Origin
                                    // is null. The branch condition ensures such a package exists.
                                    var rp = listRp.FirstOrDefault(n => n.Printer.Id == printer.PrinterId && n.Origin == null);
                                    // The merged line keeps the item's full quantity and the same
                                    // combo and note data as a new package line would.
                                    rp?.Items.Add(new RemotePrintingItem
                                    {
                                        Observation = item.Observation,
                                        ProductCodeBar = item.MainBarcode,
                                        ProductName = item.ProductName,
                                        Quantity = item.Quantity,
                                        ComboQuantity = item.IsCombo || item.IsComposition ? item.ComboQuantity : 0,
                                        ComboName = item.ComboName,
                                        ComboObservation = item.ComboObservation,
                                        ComboId = item.ComboId,
                                        IsSplitOnSale = item.IsSplitOnSale,
                                        ProductNoteList = item.ProductNotes?.Select(n=> new ProductNote()
                                        {
                                            Id = n.Id,
                                            IsRequired = n.IsRequired,
                                            ProductNoteId = n.ProductNoteId,
                                            ProductNoteName = n.ProductNoteName,
                                            ProductNoteType = n.ProductNoteType
                                        }).ToList()
                                    });
                                }
                            }
                        }
                    }
                }
                // Resets the flag to this item's own value. Because of the sort, it becomes true
                // at the first split item and stays true for the rest.
                splitOnSale = item.IsSplitOnSale;
            }

            // Copies the built packages into a new list, which is the one handed on for saving.
            List<RemotePrintingPackage> packages = new List<RemotePrintingPackage>();
            if (listRp.Count > 0)
                listRp.ForEach(packages.Add);

            // A non-empty result is persisted. When nothing was produced (no items, no qualifying
            // printers, or only skipped combo headers), the retry routine runs instead.
            // ConfigureAwait(false) means neither continuation has to resume on the caller's
            // context.
            if (packages.Count > 0)
            {
                await SaveRemotePrintingPackages(packages).ConfigureAwait(false);
            }
            else
                await RetryRemotePrintingPackages().ConfigureAwait(false);
        }
    }
}
