/*
 * Turns one order-center delivery package into remote printing packages and then passes them on to
 * be saved. The method walks every item of the order. When an item has sub-items it walks those
 * instead. For each line it picks two kinds of printer: those whose OrderOriginName matches the
 * POS origin name, and those with no origin name but a printer type. Printers typed "TELA" are
 * skipped. Each remaining printer either opens a new DeliveryRemotePrintingPackage or appends its
 * line to the first package that OrderOriginNameEqualsPosName accepts. A non-cancelled order can
 * split a line into single-unit packages, while a cancelled order builds IsCancel packages with
 * full quantities. The result goes to SaveDeliveryRemotePrintingPackages, or
 * RetryDeliveryRemotePackages is called when nothing was built.
 */
using Draberix.Printer.Application.Models;
using Draberix.OrderCheck.Application;
using Draberix.Payment.Application.Models;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross;
using MvvmCross.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.RetryPolicies;
using Microsoft.WindowsAzure.Storage.Shared.Protocol;
using Microsoft.WindowsAzure.Storage.Blob;
using Polly;
using Plugin.SimpleAudioPlayer.Abstractions;
using Newtonsoft.Json;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public partial class RemotePrintingService : IRemotePrintingService
    {
        /// <summary>
        /// Builds all printing packages for one order in local lists, then awaits either
        /// SaveDeliveryRemotePrintingPackages or RetryDeliveryRemotePackages, so the returned task
        /// completes only after that call does. A null package throws at the IsCancelled read, and
        /// a null Items collection throws when it is copied with ToList. Null Printers lists are
        /// treated as empty through the ?. chains, so such lines simply produce no package.
        /// </summary>
        public async Task ProcessOrderCenterItemModelList(OrderCenterDeliveryPackageModel package, string posOriginName)
        {
            // Origin name used by every printer match and by every OrderOriginNameEqualsPosName
            // lookup below; it is not reassigned anywhere in the method.
            var posOrigin = posOriginName;
            // List handed to the save call at the end. It is filled only from deliveryPackages
            // after whichever branch runs, so its count alone decides between saving and calling
            // the retry method.
            var firstParseRemotePackages = new List<DeliveryRemotePrintingPackage>();
            // Working list that both branches build into. The first package in it that
            // OrderOriginNameEqualsPosName accepts for posOrigin becomes the target that later
            // lines are appended to.
            var deliveryPackages = new List<DeliveryRemotePrintingPackage>();

            // Flag read by the creation checks of the non-cancelled branch; the cancelled branch
            // leaves it out of its checks.
            var isCancel = false;

            // Two parallel branches follow. The first builds packages with IsCancel false and may
            // split a line into one package per unit. The second builds IsCancel true packages
            // that always carry each line's full quantity and never split.
            if (!package.IsCancelled)
            {
                // The items are copied with ToList and sorted by a bool, which puts IsSplitOnSale
                // false before true; OrderBy is stable, so the stored order holds within each
                // group. A non-split item with a matching printer therefore opens the first
                // package before any split item is reached. If OrderOriginNameEqualsPosName
                // accepts that package, the split items that follow are appended to it instead of
                // being split.
                foreach (var orderCenterItemModel in package.Items.ToList().OrderBy(n => n.IsSplitOnSale))
                {
                    // An item with at least one sub-item is printed only through its sub-items,
                    // and its own Printers list is not consulted. The item's Quantity and
                    // Observations still travel along as ComboQuantity and ComboObservation on
                    // every sub-item line.
                    if (orderCenterItemModel.SubItems != null && orderCenterItemModel.SubItems.Any())
                    {
                        // Sub-items get the same ordering, non-split ones first, so within a combo
                        // the non-split lines are also the first able to open a package.
                        foreach (var orderCenterItemSubModel in orderCenterItemModel.SubItems.OrderBy(n => n.IsSplitOnSale))
                        {
                            // Keeps only the printers assigned to this POS origin. Both sides are
                            // upper-cased and run through RemoveAccents, so names that differ only
                            // in case or in what RemoveAccents strips still match. With a null
                            // posOrigin the right side is null, so printers without an origin name
                            // would match; the posOrigin check on the next line discards that
                            // case.
                            var productPrinters = orderCenterItemSubModel.Printers?.Where(n => n.OrderOriginName?.ToUpper().RemoveAccents() == posOrigin?.ToUpper().RemoveAccents()).ToList();
                            // Skips this pass when the sub-item has no printers, none matched, or
                            // no origin name was given. Comparing the null-conditional count with
                            // > 0 yields false for a null list instead of throwing.
                            if (productPrinters?.Count > 0 && posOrigin != null)
                            {
                                // Printers whose type name upper-cases to "TELA" get no package. A
                                // null type name passes this filter, because null is not equal to
                                // "TELA".
                                foreach (var productPrinter in productPrinters.Where(printer => printer.PrinterTypeName?.ToUpper() != "TELA"))
                                {
                                    // Decides between creating and appending. New packages are
                                    // built while the list holds no package that
                                    // OrderOriginNameEqualsPosName accepts for posOrigin; after
                                    // that, this printer and every later one append to that first
                                    // package, whatever printer it was built for. For example, if
                                    // sub-item A has matching printers P1 and P2, P1 opens package
                                    // 1. If package 1 is accepted, P2 appends A to it and gets no
                                    // package of its own.
                                    if (deliveryPackages.Count == 0 || isCancel || deliveryPackages.FirstOrDefault(n => this.OrderOriginNameEqualsPosName(n, posOrigin)) is null)
                                    {
                                        // The loop matters only for split lines. With
                                        // IsSplitOnSale true and Quantity 3, it runs three times
                                        // and adds three packages that each hold quantity 1. With
                                        // IsSplitOnSale false, the break ends it after one package
                                        // holding quantity 3. A Quantity of zero or less creates
                                        // no package at all.
                                        for (var i = 0; i < orderCenterItemSubModel.Quantity; i++)
                                        {
                                            // Each new package carries a single line plus this
                                            // printer's connection data. A null Port is sent as
                                            // "0", and a null PrinterId becomes Guid.Empty.
                                            // PosCode and PlatformCode both take
                                            // package.PlatformCode, and TypeOfDelivery is
                                            // "Retirada" when IsToGo is set, otherwise "Entrega".
                                            // ConvertDateTime is awaited once per package built,
                                            // so splitting three units calls it three times.
                                            var ifoodRemote = new DeliveryRemotePrintingPackage
                                            {
                                                Title = "Pedido: " + package.ShortIntegrationId,
                                                IfoodCode = package.IntegrationId,
                                                IfoodShortCode = package.ShortIntegrationId,
                                                Origin = productPrinter.OrderOriginName,
                                                Printer = new PrinterModel
                                                {
                                                    WindowsPrinterName = productPrinter.WindowsPrinterName,
                                                    Id = productPrinter?.PrinterId ?? Guid.Empty,
                                                    IpAddress = productPrinter.IpAddress,
                                                    Name = productPrinter.PrinterName,
                                                    Port = (productPrinter.Port ?? 0).ToString(),
                                                    PrinterModelName = productPrinter.PrinterModelName,
                                                    PrinterTypeName = productPrinter.PrinterTypeName
                                                },
                                                OrderCheckCode = 0,
                                                OrderCheckTableCode = 0,
                                                IsCancel = false,
                                                PosCode = package.PlatformCode,
                                                CreatedBy = package.CreatedBy,
                                                CreatedOn = DateTime.Now,
                                                IsToGo = package.IsToGo,
                                                TypeOfDelivery = package.IsToGo ? "Retirada" : "Entrega",
                                                PlatformCode = package.PlatformCode,
                                                DeliveryDateTime = await this._timeZoneConverter.ConvertDateTime(package.DeliveryDate),
                                                Items = new List<RemotePrintingItem>
                                                {
                                                    new RemotePrintingItem
                                                    {
                                                        // The line's own fields come from the sub-item,
                                                        // while ComboQuantity and ComboObservation come from
                                                        // the parent item. ComboId falls back to 0 when the
                                                        // sub-item has none. Quantity is 1 for a split line,
                                                        // so the unit count is carried by the number of
                                                        // packages.
                                                        Observation = orderCenterItemSubModel.Observations,
                                                        ProductCodeBar = orderCenterItemSubModel.ProductBarcode,
                                                        ProductName = orderCenterItemSubModel.Name,
                                                        Quantity = orderCenterItemSubModel.IsSplitOnSale ? 1 : orderCenterItemSubModel.Quantity,
                                                        ComboName = orderCenterItemSubModel.ComboName,
                                                        ComboId = orderCenterItemSubModel.ComboId ?? 0,
                                                        ComboQuantity = orderCenterItemModel.Quantity,
                                                        ComboObservation = orderCenterItemModel.Observations,
                                                        ProductNoteList = null
                                                    }
                                                }
                                            };
                                            // Added straight away, so the create-or-append check
                                            // for the next unit's printer and for later sub-items
                                            // already sees this package.
                                            deliveryPackages.Add(ifoodRemote);

                                            // Non-split lines leave the loop here after one
                                            // package; split lines continue until Quantity
                                            // packages exist.
                                            if (!orderCenterItemSubModel.IsSplitOnSale)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Repeats the lookup from the condition above to get the
                                        // package the line will be appended to.
                                        var tempIfoodRemotePackage = deliveryPackages.FirstOrDefault(n => this.OrderOriginNameEqualsPosName(n, posOrigin));
                                        // Guard before the append; continue moves on to the next
                                        // printer and leaves the sub-item out for this one.
                                        if (tempIfoodRemotePackage is null)
                                        {
                                            continue;
                                        }

                                        // The appended line keeps the sub-item's full Quantity
                                        // even when it is split on sale. So a split sub-item of
                                        // quantity 2 arriving here adds one line of 2, not two
                                        // packages of 1.
                                        tempIfoodRemotePackage.Items.Add(new RemotePrintingItem
                                        {
                                            Observation = orderCenterItemSubModel.Observations,
                                            ProductCodeBar = orderCenterItemSubModel.ProductBarcode,
                                            ProductName = orderCenterItemSubModel.Name,
                                            Quantity = orderCenterItemSubModel.Quantity,
                                            ComboName = orderCenterItemSubModel.ComboName,
                                            ComboId = orderCenterItemSubModel.ComboId ?? 0,
                                            ComboQuantity = orderCenterItemModel.Quantity,
                                            ComboObservation = orderCenterItemModel.Observations,
                                            ProductNoteList = null
                                        });
                                    }
                                }
                            }

                            // Second pass over the same sub-item, for printers that have no origin
                            // name but do have a type. It runs whether or not posOrigin is null
                            // and whether or not the first pass found printers, so one sub-item
                            // can reach both kinds of printer.
                            var productPrinters1 = orderCenterItemSubModel.Printers?.Where(n => string.IsNullOrEmpty(n.OrderOriginName) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();
                            // A null or empty list skips the generic pass for this sub-item.
                            if (productPrinters1?.Count > 0)
                            {
                                // Same "TELA" exclusion as the origin pass; null or empty type
                                // names were already dropped by the filter above.
                                foreach (var productPrinter in productPrinters1.Where(printer => printer.PrinterTypeName?.ToUpper() != "TELA"))
                                {
                                    // Same create-or-append rule, still keyed on posOrigin rather
                                    // than on this printer. If the first pass opened a package
                                    // that OrderOriginNameEqualsPosName accepts, the sub-item is
                                    // appended to it again here, once for each generic printer.
                                    if (deliveryPackages.Count == 0 || isCancel || deliveryPackages.FirstOrDefault(n => this.OrderOriginNameEqualsPosName(n, posOrigin)) is null)
                                    {
                                        // Per-unit loop as in the origin pass: split lines make
                                        // Quantity packages of quantity 1, and other lines make
                                        // one package with their full quantity.
                                        for (var i = 0; i < orderCenterItemSubModel.Quantity; i++)
                                        {
                                            // Origin is copied from a printer whose
                                            // OrderOriginName is null or empty, so packages built
                                            // here carry that empty origin. The other fields match
                                            // the origin pass, including one ConvertDateTime call
                                            // per package.
                                            var ifoodRemote = new DeliveryRemotePrintingPackage
                                            {
                                                Title = "Pedido: " + package.ShortIntegrationId,
                                                IfoodCode = package.IntegrationId,
                                                IfoodShortCode = package.ShortIntegrationId,
                                                Origin = productPrinter.OrderOriginName,
                                                Printer = new PrinterModel
                                                {
                                                    WindowsPrinterName = productPrinter.WindowsPrinterName,
                                                    Id = productPrinter?.PrinterId ?? Guid.Empty,
                                                    IpAddress = productPrinter.IpAddress,
                                                    Name = productPrinter.PrinterName,
                                                    Port = (productPrinter.Port ?? 0).ToString(),
                                                    PrinterModelName = productPrinter.PrinterModelName,
                                                    PrinterTypeName = productPrinter.PrinterTypeName
                                                },
                                                OrderCheckCode = 0,
                                                OrderCheckTableCode = 0,
                                                IsCancel = false,
                                                PosCode = package.PlatformCode,
                                                CreatedBy = package.CreatedBy,
                                                CreatedOn = DateTime.Now,
                                                IsToGo = package.IsToGo,
                                                TypeOfDelivery = package.IsToGo ? "Retirada" : "Entrega",
                                                PlatformCode = package.PlatformCode,
                                                DeliveryDateTime = await this._timeZoneConverter.ConvertDateTime(package.DeliveryDate),
                                                Items = new List<RemotePrintingItem>
                                                {
                                                    new RemotePrintingItem
                                                    {
                                                        // Same mapping as in the origin pass: sub-item data
                                                        // plus the parent's ComboQuantity and
                                                        // ComboObservation, with Quantity 1 for split lines.
                                                        Observation = orderCenterItemSubModel.Observations,
                                                        ProductCodeBar = orderCenterItemSubModel.ProductBarcode,
                                                        ProductName = orderCenterItemSubModel.Name,
                                                        Quantity = orderCenterItemSubModel.IsSplitOnSale ? 1 : orderCenterItemSubModel.Quantity,
                                                        ComboName = orderCenterItemSubModel.ComboName,
                                                        ComboId = orderCenterItemSubModel.ComboId ?? 0,
                                                        ComboQuantity = orderCenterItemModel.Quantity,
                                                        ComboObservation = orderCenterItemModel.Observations,
                                                        ProductNoteList = null
                                                    }
                                                }
                                            };
                                            // Stored at once, so the following printer's check
                                            // finds it.
                                            deliveryPackages.Add(ifoodRemote);

                                            // Stops after one package unless the sub-item is split
                                            // on sale.
                                            if (!orderCenterItemSubModel.IsSplitOnSale)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Fetches the package the condition found, to append to
                                        // it.
                                        var tempIfoodRemotePackage = deliveryPackages.FirstOrDefault(n => this.OrderOriginNameEqualsPosName(n, posOrigin));
                                        if (tempIfoodRemotePackage is null)
                                        {
                                            continue;
                                        }

                                        // Appends the full sub-item quantity. The property order
                                        // differs from the origin pass, but the values are the
                                        // same.
                                        tempIfoodRemotePackage.Items.Add(new RemotePrintingItem
                                        {
                                            Observation = orderCenterItemSubModel.Observations,
                                            ProductCodeBar = orderCenterItemSubModel.ProductBarcode,
                                            ProductName = orderCenterItemSubModel.Name,
                                            Quantity = orderCenterItemSubModel.Quantity,
                                            ComboName = orderCenterItemSubModel.ComboName,
                                            ComboId = orderCenterItemSubModel.ComboId ?? 0,
                                            ComboObservation = orderCenterItemModel.Observations,
                                            ComboQuantity = orderCenterItemModel.Quantity,
                                            ProductNoteList = null
                                        });
                                    }

                                }
                            }
                        }
                    }
                    else
                    {
                        // Items without sub-items are printed from their own fields and their own
                        // Printers list. Printers matching posOrigin come first, after the same
                        // upper-case and RemoveAccents normalisation.
                        var productPrinters1 = orderCenterItemModel.Printers?.Where(n => n.OrderOriginName?.ToUpper().RemoveAccents() == posOrigin?.ToUpper().RemoveAccents()).ToList();
                        // Requires at least one matching printer and a non-null posOrigin, as for
                        // sub-items.
                        if (productPrinters1?.Count > 0 && posOrigin != null)
                        {
                            // Printers typed "TELA" are left out here too.
                            foreach (var productPrinter in productPrinters1.Where(printer => printer.PrinterTypeName?.ToUpper() != "TELA"))
                            {

                                // Creates packages until one accepted by
                                // OrderOriginNameEqualsPosName exists, then appends. The list is
                                // shared with every item handled earlier in this branch, including
                                // sub-items of other items.
                                if (deliveryPackages.Count == 0 || isCancel || deliveryPackages.FirstOrDefault(n => this.OrderOriginNameEqualsPosName(n, posOrigin)) is null)
                                {
                                    // With Quantity 4 and IsSplitOnSale true, this gives four
                                    // packages of quantity 1; without the flag, the loop ends
                                    // after one package of quantity 4.
                                    for (var i = 0; i < orderCenterItemModel.Quantity; i++)
                                    {
                                        // Same package header as for sub-items, built from the
                                        // item's own printer entry, with one ConvertDateTime call
                                        // for each package created.
                                        var ifoodRemote = new DeliveryRemotePrintingPackage
                                        {
                                            Title = "Pedido: " + package.ShortIntegrationId,
                                            IfoodCode = package.IntegrationId,
                                            IfoodShortCode = package.ShortIntegrationId,
                                            Origin = productPrinter.OrderOriginName,
                                            Printer = new PrinterModel
                                            {
                                                WindowsPrinterName = productPrinter.WindowsPrinterName,
                                                Id = productPrinter?.PrinterId ?? Guid.Empty,
                                                IpAddress = productPrinter.IpAddress,
                                                Name = productPrinter.PrinterName,
                                                Port = (productPrinter.Port ?? 0).ToString(),
                                                PrinterModelName = productPrinter.PrinterModelName,
                                                PrinterTypeName = productPrinter.PrinterTypeName
                                            },
                                            OrderCheckCode = 0,
                                            OrderCheckTableCode = 0,
                                            IsCancel = false,
                                            PosCode = package.PlatformCode,
                                            CreatedBy = package.CreatedBy,
                                            CreatedOn = DateTime.Now,
                                            IsToGo = package.IsToGo,
                                            TypeOfDelivery = package.IsToGo ? "Retirada" : "Entrega",
                                            PlatformCode = package.PlatformCode,
                                            DeliveryDateTime = await this._timeZoneConverter.ConvertDateTime(package.DeliveryDate),
                                            Items = new List<RemotePrintingItem>
                                            {
                                                new RemotePrintingItem
                                                {
                                                    // No ComboQuantity or ComboObservation is set, since
                                                    // a plain item has no parent line. ComboName and
                                                    // ComboId still come from the item, with ComboId 0
                                                    // when absent.
                                                    Observation = orderCenterItemModel.Observations,
                                                    ProductCodeBar = orderCenterItemModel.ProductBarcode,
                                                    ProductName = orderCenterItemModel.Name,
                                                    Quantity = orderCenterItemModel.IsSplitOnSale ? 1 : orderCenterItemModel.Quantity,
                                                    ComboName = orderCenterItemModel.ComboName,
                                                    ComboId = orderCenterItemModel.ComboId ?? 0,
                                                    ProductNoteList = null
                                                }
                                            }
                                        };
                                        // Added at once so that later printers and items can find
                                        // it.
                                        deliveryPackages.Add(ifoodRemote);

                                        // Only items split on sale go round the loop again.
                                        if (!orderCenterItemModel.IsSplitOnSale)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Retrieves the package the condition found.
                                    var tempIfoodRemotePackage = deliveryPackages.FirstOrDefault(n => this.OrderOriginNameEqualsPosName(n, posOrigin));
                                    if (tempIfoodRemotePackage is null)
                                    {
                                        continue;
                                    }

                                    // Appends the plain item with its full Quantity and without
                                    // combo quantity or observation.
                                    tempIfoodRemotePackage.Items.Add(new RemotePrintingItem
                                    {
                                        Observation = orderCenterItemModel.Observations,
                                        ProductCodeBar = orderCenterItemModel.ProductBarcode,
                                        ProductName = orderCenterItemModel.Name,
                                        Quantity = orderCenterItemModel.Quantity,
                                        ComboName = orderCenterItemModel.ComboName,
                                        ComboId = orderCenterItemModel.ComboId ?? 0,
                                        ProductNoteList = null
                                    });
                                }

                            }
                        }

                        // Generic printers for the plain item, meaning no origin name and a
                        // non-empty type. This pass runs even when posOrigin is null or the origin
                        // pass already handled the item.
                        var productPrinters = orderCenterItemModel.Printers?.Where(n => string.IsNullOrEmpty(n.OrderOriginName) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();
                        // Skipped when Printers is null or nothing qualified.
                        if (productPrinters?.Count > 0)
                        {
                            // "TELA" printers are excluded here as well.
                            foreach (var productPrinter in productPrinters.Where(printer => printer.PrinterTypeName?.ToUpper() != "TELA"))
                            {

                                // Same creation rule keyed on posOrigin. If the origin pass above
                                // opened an accepted package for this same item, each generic
                                // printer appends the item again instead of getting its own
                                // package.
                                if (deliveryPackages.Count == 0 || isCancel || deliveryPackages.FirstOrDefault(n => this.OrderOriginNameEqualsPosName(n, posOrigin)) is null)
                                {
                                    // Per-unit split loop, identical in effect to the origin pass
                                    // for plain items.
                                    for (var i = 0; i < orderCenterItemModel.Quantity; i++)
                                    {
                                        // Origin comes from a printer without an origin name, so
                                        // it is null or empty on these packages.
                                        var ifoodRemote = new DeliveryRemotePrintingPackage
                                        {
                                            Title = "Pedido: " + package.ShortIntegrationId,
                                            IfoodCode = package.IntegrationId,
                                            IfoodShortCode = package.ShortIntegrationId,
                                            Origin = productPrinter.OrderOriginName,
                                            Printer = new PrinterModel
                                            {
                                                WindowsPrinterName = productPrinter.WindowsPrinterName,
                                                Id = productPrinter?.PrinterId ?? Guid.Empty,
                                                IpAddress = productPrinter.IpAddress,
                                                Name = productPrinter.PrinterName,
                                                Port = (productPrinter.Port ?? 0).ToString(),
                                                PrinterModelName = productPrinter.PrinterModelName,
                                                PrinterTypeName = productPrinter.PrinterTypeName
                                            },
                                            OrderCheckCode = 0,
                                            OrderCheckTableCode = 0,
                                            IsCancel = false,
                                            PosCode = package.PlatformCode,
                                            CreatedBy = package.CreatedBy,
                                            CreatedOn = DateTime.Now,
                                            IsToGo = package.IsToGo,
                                            TypeOfDelivery = package.IsToGo ? "Retirada" : "Entrega",
                                            PlatformCode = package.PlatformCode,
                                            DeliveryDateTime = await this._timeZoneConverter.ConvertDateTime(package.DeliveryDate),
                                            Items = new List<RemotePrintingItem>
                                            {
                                                new RemotePrintingItem
                                                {
                                                    // Plain-item mapping, with Quantity 1 per package
                                                    // for split items and the full quantity otherwise.
                                                    Observation = orderCenterItemModel.Observations,
                                                    ProductCodeBar = orderCenterItemModel.ProductBarcode,
                                                    ProductName = orderCenterItemModel.Name,
                                                    Quantity = orderCenterItemModel.IsSplitOnSale ? 1 : orderCenterItemModel.Quantity,
                                                    ComboName = orderCenterItemModel.ComboName,
                                                    ComboId = orderCenterItemModel.ComboId ?? 0,
                                                    ProductNoteList = null
                                                }
                                            }
                                        };
                                        // Visible to the next check straight away.
                                        deliveryPackages.Add(ifoodRemote);

                                        // Leaves after one package unless the item is split on
                                        // sale.
                                        if (!orderCenterItemModel.IsSplitOnSale)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Looks up the target package again.
                                    var tempIfoodRemotePackage = deliveryPackages.FirstOrDefault(n => this.OrderOriginNameEqualsPosName(n, posOrigin));
                                    if (tempIfoodRemotePackage is null)
                                    {
                                        continue;
                                    }

                                    // Full-quantity append of the plain item, without combo
                                    // quantity or observation.
                                    tempIfoodRemotePackage.Items.Add(new RemotePrintingItem
                                    {
                                        Observation = orderCenterItemModel.Observations,
                                        ProductCodeBar = orderCenterItemModel.ProductBarcode,
                                        ProductName = orderCenterItemModel.Name,
                                        Quantity = orderCenterItemModel.Quantity,
                                        ComboName = orderCenterItemModel.ComboName,
                                        ComboId = orderCenterItemModel.ComboId ?? 0,
                                        ProductNoteList = null
                                    });
                                }

                            }
                        }
                    }
                }

                // Nothing is copied when no printer qualified. That leaves
                // firstParseRemotePackages empty and leads to the retry call at the end.
                if (deliveryPackages.Count > 0)
                {
                    // Moves every built package into the list that decides between saving and
                    // retrying.
                    deliveryPackages.ForEach(firstParseRemotePackages.Add);
                }
            }
            else
            {
                // Fresh working list for the cancellation packages.
                deliveryPackages = new List<DeliveryRemotePrintingPackage>();
                // Items are taken in their stored order with no IsSplitOnSale sort, because
                // cancellation packages never split a line.
                foreach (var orderCenterItemModel in package.Items.ToList())
                {
                    // As in the regular branch, an item with sub-items is handled only through
                    // them.
                    if (orderCenterItemModel.SubItems != null && orderCenterItemModel.SubItems.Any())
                    {
                        // Sub-items are also processed in their stored order.
                        foreach (var orderCenterItemSubModel in orderCenterItemModel.SubItems)
                        {
                            // Same origin match, ignoring case and whatever RemoveAccents strips
                            // from either side.
                            var productPrinters = orderCenterItemSubModel.Printers?.Where(n => n.OrderOriginName?.ToUpper().RemoveAccents() == posOrigin?.ToUpper().RemoveAccents()).ToList();
                            // Skips this pass when no printer matched or posOrigin is null.
                            if (productPrinters?.Count > 0 && posOrigin != null)
                            {
                                // No cancellation package for "TELA" printers.
                                foreach (var productPrinter in productPrinters.Where(printer => printer.PrinterTypeName?.ToUpper() != "TELA"))
                                {
                                    // Creation check without the flag used in the other branch. A
                                    // package is built while none accepted by
                                    // OrderOriginNameEqualsPosName exists; otherwise the line is
                                    // appended to the first one that is.
                                    if (deliveryPackages.Count == 0 || deliveryPackages.FirstOrDefault(n => this.OrderOriginNameEqualsPosName(n, posOrigin)) is null)
                                    {
                                        // Exactly one package per creation, with IsCancel true.
                                        // There is no per-unit loop, so a line of quantity 3
                                        // appears once with quantity 3 whatever its IsSplitOnSale
                                        // value. ConvertDateTime is still awaited for each package
                                        // built.
                                        var ifoodRemote = new DeliveryRemotePrintingPackage
                                        {
                                            Title = "Pedido: " + package.ShortIntegrationId,
                                            IfoodCode = package.IntegrationId,
                                            IfoodShortCode = package.ShortIntegrationId,
                                            Origin = productPrinter.OrderOriginName,
                                            Printer = new PrinterModel
                                            {
                                                WindowsPrinterName = productPrinter.WindowsPrinterName,
                                                Id = productPrinter?.PrinterId ?? Guid.Empty,
                                                IpAddress = productPrinter.IpAddress,
                                                Name = productPrinter.PrinterName,
                                                Port = (productPrinter.Port ?? 0).ToString(),
                                                PrinterModelName = productPrinter.PrinterModelName,
                                                PrinterTypeName = productPrinter.PrinterTypeName
                                            },
                                            OrderCheckCode = 0,
                                            OrderCheckTableCode = 0,
                                            IsCancel = true,
                                            PosCode = package.PlatformCode,
                                            CreatedBy = package.CreatedBy,
                                            CreatedOn = DateTime.Now,
                                            IsToGo = package.IsToGo,
                                            TypeOfDelivery = package.IsToGo ? "Retirada" : "Entrega",
                                            PlatformCode = package.PlatformCode,
                                            DeliveryDateTime = await this._timeZoneConverter.ConvertDateTime(package.DeliveryDate),
                                            Items = new List<RemotePrintingItem>
                                        {
                                            new RemotePrintingItem
                                            {
                                                // Sub-item fields with the full Quantity, plus the
                                                // parent's observation and quantity as combo data.
                                                Observation = orderCenterItemSubModel.Observations,
                                                ProductCodeBar = orderCenterItemSubModel.ProductBarcode,
                                                ProductName = orderCenterItemSubModel.Name,
                                                Quantity = orderCenterItemSubModel.Quantity,
                                                ComboName = orderCenterItemSubModel.ComboName,
                                                ComboObservation = orderCenterItemModel.Observations,
                                                ComboId = orderCenterItemSubModel.ComboId ?? 0,
                                                ComboQuantity = orderCenterItemModel.Quantity,
                                                ProductNoteList = null
                                            }
                                        }
                                        };
                                        // Added so the next printer's check finds it and appends
                                        // instead.
                                        deliveryPackages.Add(ifoodRemote);
                                    }
                                    else
                                    {
                                        // Gets the package the condition found.
                                        var tempIfoodRemotePackage = deliveryPackages.FirstOrDefault(n => this.OrderOriginNameEqualsPosName(n, posOrigin));
                                        if (tempIfoodRemotePackage is null)
                                        {
                                            continue;
                                        }

                                        // Appends the sub-item line with the same values a new
                                        // package would have held.
                                        tempIfoodRemotePackage.Items.Add(new RemotePrintingItem
                                        {
                                            Observation = orderCenterItemSubModel.Observations,
                                            ProductCodeBar = orderCenterItemSubModel.ProductBarcode,
                                            ProductName = orderCenterItemSubModel.Name,
                                            Quantity = orderCenterItemSubModel.Quantity,
                                            ComboName = orderCenterItemSubModel.ComboName,
                                            ComboObservation = orderCenterItemModel.Observations,
                                            ComboId = orderCenterItemSubModel.ComboId ?? 0,
                                            ComboQuantity = orderCenterItemModel.Quantity,
                                            ProductNoteList = null
                                        });
                                    }
                                }
                            }

                            // Generic printers for the cancelled sub-item. They are checked even
                            // when the origin pass ran or posOrigin is null.
                            var productPrinters1 = orderCenterItemSubModel.Printers?.Where(n => string.IsNullOrEmpty(n.OrderOriginName) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();
                            if (productPrinters1?.Count > 0)
                            {
                                foreach (var productPrinter in productPrinters1.Where(printer => printer.PrinterTypeName?.ToUpper() != "TELA"))
                                {

                                    // Same create-or-append rule as the origin pass of this
                                    // branch, keyed on posOrigin.
                                    if (deliveryPackages.Count == 0 || deliveryPackages.FirstOrDefault(n => this.OrderOriginNameEqualsPosName(n, posOrigin)) is null)
                                    {
                                        // Cancellation package for a printer without an origin
                                        // name, so Origin is null or empty here.
                                        var ifoodRemote = new DeliveryRemotePrintingPackage
                                        {
                                            Title = "Pedido: " + package.ShortIntegrationId,
                                            IfoodCode = package.IntegrationId,
                                            IfoodShortCode = package.ShortIntegrationId,
                                            Origin = productPrinter.OrderOriginName,
                                            Printer = new PrinterModel
                                            {
                                                WindowsPrinterName = productPrinter.WindowsPrinterName,
                                                Id = productPrinter?.PrinterId ?? Guid.Empty,
                                                IpAddress = productPrinter.IpAddress,
                                                Name = productPrinter.PrinterName,
                                                Port = (productPrinter.Port ?? 0).ToString(),
                                                PrinterModelName = productPrinter.PrinterModelName,
                                                PrinterTypeName = productPrinter.PrinterTypeName
                                            },
                                            OrderCheckCode = 0,
                                            OrderCheckTableCode = 0,
                                            IsCancel = true,
                                            PosCode = package.PlatformCode,
                                            CreatedBy = package.CreatedBy,
                                            CreatedOn = DateTime.Now,
                                            IsToGo = package.IsToGo,
                                            TypeOfDelivery = package.IsToGo ? "Retirada" : "Entrega",
                                            PlatformCode = package.PlatformCode,
                                            DeliveryDateTime = await this._timeZoneConverter.ConvertDateTime(package.DeliveryDate),
                                            Items = new List<RemotePrintingItem>
                                        {
                                            new RemotePrintingItem
                                            {
                                                // Full quantity, with combo data taken from the
                                                // parent item.
                                                Observation = orderCenterItemSubModel.Observations,
                                                ProductCodeBar = orderCenterItemSubModel.ProductBarcode,
                                                ProductName = orderCenterItemSubModel.Name,
                                                Quantity = orderCenterItemSubModel.Quantity,
                                                ComboName = orderCenterItemSubModel.ComboName,
                                                ComboObservation = orderCenterItemModel.Observations,
                                                ComboId = orderCenterItemSubModel.ComboId ?? 0,
                                                ComboQuantity = orderCenterItemModel.Quantity,
                                                ProductNoteList = null
                                            }
                                        }
                                        };
                                        // Stored at once for the following checks.
                                        deliveryPackages.Add(ifoodRemote);
                                    }
                                    else
                                    {
                                        // Retrieves the target package again.
                                        var tempIfoodRemotePackage = deliveryPackages.FirstOrDefault(n => this.OrderOriginNameEqualsPosName(n, posOrigin));
                                        if (tempIfoodRemotePackage is null)
                                        {
                                            continue;
                                        }

                                        // Appends the cancelled sub-item with its full quantity.
                                        tempIfoodRemotePackage.Items.Add(new RemotePrintingItem
                                        {
                                            Observation = orderCenterItemSubModel.Observations,
                                            ProductCodeBar = orderCenterItemSubModel.ProductBarcode,
                                            ProductName = orderCenterItemSubModel.Name,
                                            Quantity = orderCenterItemSubModel.Quantity,
                                            ComboName = orderCenterItemSubModel.ComboName,
                                            ComboObservation = orderCenterItemModel.Observations,
                                            ComboId = orderCenterItemSubModel.ComboId ?? 0,
                                            ComboQuantity = orderCenterItemModel.Quantity,
                                            ProductNoteList = null
                                        });
                                    }

                                }
                            }
                        }
                    }
                    else
                    {
                        // Plain cancelled items use their own Printers list, with origin-matched
                        // printers first.
                        var productPrinters = orderCenterItemModel.Printers?.Where(n => n.OrderOriginName?.ToUpper().RemoveAccents() == posOrigin?.ToUpper().RemoveAccents()).ToList();
                        if (productPrinters?.Count > 0 && posOrigin != null)
                        {
                            foreach (var productPrinter in productPrinters.Where(printer => printer.PrinterTypeName?.ToUpper() != "TELA"))
                            {

                                // Builds until a package accepted by OrderOriginNameEqualsPosName
                                // exists, then appends.
                                if (deliveryPackages.Count == 0 || deliveryPackages.FirstOrDefault(n => this.OrderOriginNameEqualsPosName(n, posOrigin)) is null)
                                {
                                    // Single IsCancel package for this printer. A null Port
                                    // becomes "0", a null PrinterId becomes Guid.Empty, and
                                    // ConvertDateTime runs each time one is built.
                                    var ifoodRemote = new DeliveryRemotePrintingPackage
                                    {
                                        Title = "Pedido: " + package.ShortIntegrationId,
                                        IfoodCode = package.IntegrationId,
                                        IfoodShortCode = package.ShortIntegrationId,
                                        Origin = productPrinter.OrderOriginName,
                                        Printer = new PrinterModel
                                        {
                                            WindowsPrinterName = productPrinter.WindowsPrinterName,
                                            Id = productPrinter?.PrinterId ?? Guid.Empty,
                                            IpAddress = productPrinter.IpAddress,
                                            Name = productPrinter.PrinterName,
                                            Port = (productPrinter.Port ?? 0).ToString(),
                                            PrinterModelName = productPrinter.PrinterModelName,
                                            PrinterTypeName = productPrinter.PrinterTypeName
                                        },
                                        OrderCheckCode = 0,
                                        OrderCheckTableCode = 0,
                                        IsCancel = true,
                                        PosCode = package.PlatformCode,
                                        CreatedBy = package.CreatedBy,
                                        CreatedOn = DateTime.Now,
                                        IsToGo = package.IsToGo,
                                        TypeOfDelivery = package.IsToGo ? "Retirada" : "Entrega",
                                        PlatformCode = package.PlatformCode,
                                        DeliveryDateTime = await this._timeZoneConverter.ConvertDateTime(package.DeliveryDate),
                                        Items = new List<RemotePrintingItem> {
                                    new RemotePrintingItem
                                    {
                                        // Plain-item fields with the full quantity and no combo
                                        // quantity or observation.
                                        Observation = orderCenterItemModel.Observations,
                                        ProductCodeBar = orderCenterItemModel.ProductBarcode,
                                        ProductName = orderCenterItemModel.Name,
                                        Quantity = orderCenterItemModel.Quantity,
                                        ComboName = orderCenterItemModel.ComboName,
                                        ComboId = orderCenterItemModel.ComboId ?? 0,
                                        ProductNoteList = null
                                    }
                                }
                                    };
                                    // Kept for the next printer's check.
                                    deliveryPackages.Add(ifoodRemote);
                                }
                                else
                                {
                                    // Fetches the package found by the condition.
                                    var tempIfoodRemotePackage = deliveryPackages.FirstOrDefault(n => this.OrderOriginNameEqualsPosName(n, posOrigin));
                                    if (tempIfoodRemotePackage is null)
                                    {
                                        continue;
                                    }

                                    // Appends the plain cancelled item in full.
                                    tempIfoodRemotePackage.Items.Add(new RemotePrintingItem
                                    {
                                        Observation = orderCenterItemModel.Observations,
                                        ProductCodeBar = orderCenterItemModel.ProductBarcode,
                                        ProductName = orderCenterItemModel.Name,
                                        Quantity = orderCenterItemModel.Quantity,
                                        ComboName = orderCenterItemModel.ComboName,
                                        ComboId = orderCenterItemModel.ComboId ?? 0,
                                        ProductNoteList = null
                                    });
                                }
                            }
                        }

                        // Generic printers for the plain cancelled item, used regardless of
                        // posOrigin.
                        var productPrinters1 = orderCenterItemModel.Printers?.Where(n => string.IsNullOrEmpty(n.OrderOriginName) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();
                        if (productPrinters1?.Count > 0)
                        {
                            foreach (var productPrinter in productPrinters1.Where(printer => printer.PrinterTypeName?.ToUpper() != "TELA"))
                            {
                                // Same rule: create while no accepted package exists, append once
                                // one does.
                                if (deliveryPackages.Count == 0 || deliveryPackages.FirstOrDefault(n => this.OrderOriginNameEqualsPosName(n, posOrigin)) is null)
                                {
                                    // Cancellation package whose Origin comes from a printer with
                                    // no origin name.
                                    var ifoodRemote = new DeliveryRemotePrintingPackage
                                    {
                                        Title = "Pedido: " + package.ShortIntegrationId,
                                        IfoodCode = package.IntegrationId,
                                        IfoodShortCode = package.ShortIntegrationId,
                                        Origin = productPrinter.OrderOriginName,
                                        Printer = new PrinterModel
                                        {
                                            WindowsPrinterName = productPrinter.WindowsPrinterName,
                                            Id = productPrinter?.PrinterId ?? Guid.Empty,
                                            IpAddress = productPrinter.IpAddress,
                                            Name = productPrinter.PrinterName,
                                            Port = (productPrinter.Port ?? 0).ToString(),
                                            PrinterModelName = productPrinter.PrinterModelName,
                                            PrinterTypeName = productPrinter.PrinterTypeName
                                        },
                                        OrderCheckCode = 0,
                                        OrderCheckTableCode = 0,
                                        IsCancel = true,
                                        PosCode = package.PlatformCode,
                                        CreatedBy = package.CreatedBy,
                                        CreatedOn = DateTime.Now,
                                        IsToGo = package.IsToGo,
                                        TypeOfDelivery = package.IsToGo ? "Retirada" : "Entrega",
                                        PlatformCode = package.PlatformCode,
                                        DeliveryDateTime = await this._timeZoneConverter.ConvertDateTime(package.DeliveryDate),
                                        Items = new List<RemotePrintingItem>
                                    {
                                        new RemotePrintingItem
                                        {
                                            // Full-quantity plain-item line, with no combo
                                            // quantity or observation.
                                            Observation = orderCenterItemModel.Observations,
                                            ProductCodeBar = orderCenterItemModel.ProductBarcode,
                                            ProductName = orderCenterItemModel.Name,
                                            Quantity = orderCenterItemModel.Quantity,
                                            ComboName = orderCenterItemModel.ComboName,
                                            ComboId = orderCenterItemModel.ComboId ?? 0,
                                            ProductNoteList = null
                                        }
                                    }
                                    };
                                    // Added immediately for the checks that follow.
                                    deliveryPackages.Add(ifoodRemote);
                                }
                                else
                                {
                                    // Retrieves the target package.
                                    var tempIfoodRemotePackage = deliveryPackages.FirstOrDefault(n => this.OrderOriginNameEqualsPosName(n, posOrigin));
                                    if (tempIfoodRemotePackage is null)
                                    {
                                        continue;
                                    }

                                    // Appends the plain cancelled item with its full quantity.
                                    tempIfoodRemotePackage.Items.Add(new RemotePrintingItem
                                    {
                                        Observation = orderCenterItemModel.Observations,
                                        ProductCodeBar = orderCenterItemModel.ProductBarcode,
                                        ProductName = orderCenterItemModel.Name,
                                        Quantity = orderCenterItemModel.Quantity,
                                        ComboName = orderCenterItemModel.ComboName,
                                        ComboId = orderCenterItemModel.ComboId ?? 0,
                                        ProductNoteList = null
                                    });
                                }

                            }
                        }
                    }
                }

                // An empty list leaves firstParseRemotePackages empty, which selects the retry
                // call below.
                if (deliveryPackages.Count > 0)
                {
                    // Moves the cancellation packages into the list that is saved.
                    deliveryPackages.ForEach(firstParseRemotePackages.Add);
                }
            }

            // Saving happens only when at least one package was built in either branch.
            if (firstParseRemotePackages.Count > 0)
            {
                // ConfigureAwait(false) lets the continuation run off the caller's context;
                // nothing follows it in this method.
                await this.SaveDeliveryRemotePrintingPackages(firstParseRemotePackages).ConfigureAwait(false);
            }
            else
            {
                // When no package was built, for example because no printer matched or every one
                // was typed "TELA", RetryDeliveryRemotePackages is awaited instead.
                await this.RetryDeliveryRemotePackages().ConfigureAwait(false);
            }
        }
    }
}
