/*
 * Sends print jobs from the point of sale to remote printers in one of two ways: a direct TCP send
 * through _remotePrintingTcpServce, or a queue enqueue or broadcast through
 * _remotePrintingService. A balance closure is rendered once at a width chosen from the POS
 * operating system, then broadcast to the Pdv origin's receipt printers plus those of one
 * distribution channel. An order command is matched to a cart item or recipe component, and each
 * selected item station is resolved to a printer name before sending. A delivery order becomes one
 * package per item, and per recipe, for each resolved station. Items created at the minute the
 * order was received are sent one by one; otherwise packages are grouped by type, station and
 * printer. Printer and station lookups go through GetPrinterToPrintAsync and GetItemStationAsync.
 */
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core;
using Microsoft.WindowsAzure.Storage.Queue;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public partial class RemotePrintingService : IRemotePrintingService
    {
        /// <summary>
        /// Renders the closure history into one package and broadcasts that same package to every
        /// collected printer, keyed by the closure code.
        /// </summary>
        public async Task BalanceClosureAsync(BalanceClosureHistoryModel model, PosCredentialsModel posCredentials, DecimalSeparatorModel decimalSeparator, bool priceCheckLabel = false)
        {
            // 32 columns is kept for any OS value other than Windows. Windows gets 42. For
            // example, an Android POS renders at 32 and a Windows POS at 42.
            var priceLineWidth = 32;

            switch (posCredentials.OS)
            {
                case OsEnum.Windows:
                    priceLineWidth = 42;
                    break;

                case OsEnum.Android:
                    priceLineWidth = 32;
                    break;
            }

            // The generator receives the chosen width, the OS and the decimal separator. The
            // package is built once, so every printer in the final list gets identical content.
            var package = _balanceClosureMobileService.GenerateClosureHistory(model, posCredentials, priceLineWidth, posCredentials.OS, decimalSeparator);

            // Receipt printers in Remote modality registered under the Pdv origin form the base
            // list. The channel printers below are appended to it.
            var printerList = await GetPrinterToPrintAsync(OrderOrigin.Pdv.ToString(), true, PrinterTypeView.Receipt, PrinterModalityView.Remote); ;

            // Only the first entry of AverageRevenueByChannelPerDay is used to find extra
            // printers. When that collection is empty, only the Pdv printers receive the closure.
            if (model.AverageRevenueByChannelPerDay.Any())
            {
                // This is the same lookup as above, but keyed by the channel's Name instead of the
                // Pdv origin.
                var distributionChannelPrinterList = await GetPrinterToPrintAsync(model.AverageRevenueByChannelPerDay.First().Name, true, PrinterTypeView.Receipt, PrinterModalityView.Remote);
                // One identifier is shared by every channel printer added in this call. The Pdv
                // printers keep whatever identifier the lookup gave them.
                var identifier = Guid.NewGuid();

                // Printers integrated with the Pdv origin are dropped here, because the first
                // lookup already returns Pdv printers.
                distributionChannelPrinterList = distributionChannelPrinterList.Where(m => !m.IntegratedOriginName.Equals(OrderOrigin.Pdv.ToString())).ToList();

                distributionChannelPrinterList.ForEach((p) => p.Identifier = identifier);

                printerList.AddRange(distributionChannelPrinterList);
            }

            // The closure code, as a string, is the key the broadcast is sent under.
            await SendPrintingBroadcastAsync(package, printerList, model.BalanceClosureHistoryCode.ToString());
        }

        /// <summary>
        /// Sends the label directly over TCP to the given printer, tagged "PriceCheckLabel". No
        /// queue is involved.
        /// </summary>
        public async Task PriceCheckLabelAsync(string palmMachineName, PrintLabelModel package, ProductPrinter printer, string labelModelName)
        {
            await _remotePrintingTcpServce.SendAsync(package, printer, "PriceCheckLabel");

            await Task.CompletedTask;
        }

        /// <summary>
        /// Queues the label by printer name as a PriceCheckLabel job under the Pdv origin. It
        /// carries the caller's printCommandIdentifier rather than a new one.
        /// </summary>
        public async Task PriceCheckLabelEnqueueAsync(string printerName, PrintLabelModel package, ProductPrinter printer, string printCommandIdentifier)
        {
            await _remotePrintingService.EnqueueAsync(package, printerName, RemotePrintingTypeView.PriceCheckLabel, printCommandIdentifier, OrderOrigin.Pdv.ToString());

            await Task.CompletedTask;
        }

        /// <summary>
        /// Hands the report straight to the remote printing service. No printer selection happens
        /// here.
        /// </summary>
        public async Task ProductCutOffReportAsync(ProductCutOffReportModel model)
        {
            await _remotePrintingService.ProductCutOffReportAsync(model);

            await Task.CompletedTask;
        }

        /// <summary>
        /// Sends one already built command. source picks the transport, and any value other than
        /// Tcp or Queue sends nothing.
        /// </summary>
        public async Task PrintCommandAsync(OrderCheckCommand printCommand, IEnumerable<PosCredentialsModel> poses, Draberix.Solus.Pdv.Application.ViewModels.Models.ProductPrinter printer, Draberix.Solus.Pdv.Application.ViewModels.Models.PrintPackageSource source)
        {
            switch (source)
            {
                case Draberix.Solus.Pdv.Application.ViewModels.Models.PrintPackageSource.Tcp:
                    {
                        // Tcp sends the command object as is to the given printer, tagged
                        // "PrintCommand".
                        await _remotePrintingTcpServce.SendAsync(printCommand, printer, "PrintCommand");
                        break;
                    }

                case Draberix.Solus.Pdv.Application.ViewModels.Models.PrintPackageSource.Queue:
                    {
                        // The queue API takes a collection, so the single command is wrapped in a
                        // one-element list.
                        var printCommandPackage = new List<OrderCheckCommand>()
                        {
                            printCommand
                        };

                        // The queue target is the command's OriginName, and each call gets a fresh
                        // Guid. Both wait flags come from the printer, not from the command.
                        await _remotePrintingService.EnqueuePrintCommandsAsync(printCommandPackage, printCommand.OriginName, RemotePrintingTypeView.PrintCommand, Guid.NewGuid().ToString(),
                         printer.ShouldWaitForConnection, printer.ShouldWaitForPrinter);

                        break;
                    }
            }

            await Task.CompletedTask;
        }

        /// <summary>
        /// Prints the kitchen command for one cart line to every item station selected on it. The
        /// command is looked up in printCommandList rather than created here.
        /// </summary>
        public async Task PrintCommandAsync(CartModel cart, RecipeModel recipe, IEnumerable<OrderCheckCommand> printCommandList, IEnumerable<PosCredentialsModel> poses, IEnumerable<ProductPrinter> printerList, PrintPackageSource source, OrderOrigin origin = null)
        {
            OrderCheckCommand printCommand;

            // A recipe narrows the match to its component product and recipe code within the
            // cart's combo. Without one, the cart's combo and product are used. For example,
            // ComboId 7 and ProductId 3 take the first command with those two values.
            if (recipe != null)
            {
                printCommand = printCommandList.FirstOrDefault(m => m.ComboId == cart.ComboId && m.ProductId == recipe.ComponentProductId && m.RecipeId == recipe.Code);
            }
            else
            {
                printCommand = printCommandList.FirstOrDefault(n => n.ComboId == cart.ComboId && n.ProductId == cart.ProductId);
            }

            // With no matching command, nothing is printed and no station is looked up.
            if (printCommand == null)
            {
                return;
            }

            // Holds station id and printer name pairs. A name is null when the station resolves
            // but no printer in printerList is bound to it.
            var itemStationsWithPrinters = new List<(Guid stationid, string PrinterName)>();

            foreach (var itemStation in cart.SelectedStations)
            {
                // A station that GetItemStationAsync cannot resolve is skipped entirely and gets
                // no entry.
                var station = await GetItemStationAsync(itemStation.ItemStationId, cart.PosIdentifier, cart.OrderIdentifier);

                if (station != null)
                {
                    // This match uses the station id only. The origin filter is applied later,
                    // when sending.
                    var printer = printerList.FirstOrDefault(n => n.StationId == station.Id);

                    if (printer != null)
                    {
                        itemStationsWithPrinters.Add((itemStation.ItemStationId, printer.Name));
                    }
                    else
                    {
                        itemStationsWithPrinters.Add((itemStation.ItemStationId, null));
                    }
                }
            }

            foreach (var itemStation in itemStationsWithPrinters)
            {
                switch (source)
                {
                    case PrintPackageSource.Tcp:
                        {
                            // A printer for the station must exist, filtered by origin when one is
                            // given. First throws InvalidOperationException when none matches.
                            var printer = printerList.First(n => n.StationId == itemStation.stationid && (origin == null || n.OrderOriginName == origin.Name));

                            await _remotePrintingTcpServce.SendAsync(printCommand, printer, "PrintCommand");
                            break;
                        }

                    case PrintPackageSource.Queue:
                        {
                            var printCommandPackage = new List<OrderCheckCommand>()
                        {
                            printCommand
                        };

                            // When the station had no printer name, the origin's name becomes the
                            // queue target, so origin must not be null in that case.
                            var nameToUse = string.IsNullOrEmpty(itemStation.PrinterName) ? origin.Name : itemStation.PrinterName;

                            // A missing printer is tolerated here. The wait flags then fall back
                            // to the values on the command.
                            var printer = printerList.FirstOrDefault(n => n.StationId == itemStation.stationid && (origin == null || n.OrderOriginName == origin.Name));

                            // Each station's enqueue gets its own Guid. One cart line with two
                            // stations therefore produces two independent queue entries.
                            await _remotePrintingService.EnqueuePrintCommandsAsync(printCommandPackage, nameToUse, RemotePrintingTypeView.PrintCommand, Guid.NewGuid().ToString(),
                             printer?.ShouldWaitForConnection ?? printCommand.ShouldWaitForConnection, printer?.ShouldWaitForPrinter ?? printCommand.ShouldWaitForPrinter);

                            break;
                        }
                }
            }

            await Task.CompletedTask;
        }

        /// <summary>
        /// The whole body runs inside Task.Run and is awaited, so the caller resumes only after
        /// every send and enqueue below has finished.
        /// </summary>
        public async Task PrintDeliveryAsync(OrderCenterModel package, string posOriginName)
        {
            await Task.Run(async () =>
             {
                 // One POS timestamp is read once and shared by every command built for this
                 // delivery.
                 var orderDateTime = await _posService.GetCurrentPosDateTimeAsync();

                 // One command per item is created with no recipe. All creations start together
                 // and are awaited as a batch by WhenAll.
                 var getOrderCommand = package.Items.Select((n) =>
                     _orderCheckService.CreateOrderCheckCommandAsync(package, n, null, orderDateTime, false, order: null));

                 var commandList = await Task.WhenAll(getOrderCommand);

                 var printCommandList = new List<DeliveryRemotePrintingPackage>();

                 // Each command is expanded to its selected stations. Printers come from the
                 // repository by station id, not from a supplied list.
                 foreach (var command in commandList)
                 {
                     var itemStations = new List<(Guid stationid, string PrinterName)>();

                     foreach (var itemStation in command.SelectedStations)
                     {
                         var station = await GetItemStationAsync(itemStation.ItemStationId, command.PosIdentifier, command.OrderIdentifier);

                         if (station != null)
                         {
                             var printer = await _printerRepository.GetByStationIdAsync(station.Id);

                             if (printer != null)
                             {
                                 itemStations.Add((itemStation.ItemStationId, printer.Name));
                             }
                             else
                             {
                                 itemStations.Add((itemStation.ItemStationId, null));
                             }
                         }
                     }

                     foreach (var itemStation in itemStations)
                     {
                         // One package is added per command per resolved station. Each gets a
                         // fresh Identifier, but all share the delivery's PrintingIdentifier and a
                         // Receipt, Remote printer description.
                         printCommandList.Add(new DeliveryRemotePrintingPackage
                         {
                             OriginName = command.OriginName,
                             ItemStationId = itemStation.stationid,
                             PrinterName = itemStation.PrinterName,
                             ShouldWaitForConnection = command.ShouldWaitForConnection,
                             ShouldWaitForPrinter = command.ShouldWaitForPrinter,
                             StoreTcpIpAddress = package.StoreTcpIpAddress,
                             RemotePrintingPackage = new RemotePrintingPackage
                             {
                                 Identifier = Guid.NewGuid(),
                                 OriginName = command.OriginName,
                                 ProductName = command.ProductName,
                                 Quantity = command.Quantity,
                                 PosIdentifier = command.PosIdentifier,
                                 TotalValue = command.TotalValue,
                                 TotalWeight = command.TotalWeight,
                                 Price = command.Price,
                                 Weight = command.Weight,
                                 PaymentMethodDescription = command.PaymentMethodDescription,
                                 RichOrderTypeDetails = command.RichOrderTypeDetails,
                                 CreationDate = command.CreationDate,
                                 BarCode = command.BarCode,
                                 Observation = command.Observation,
                                 RemotePrintingType = RemotePrintingTypeView.DeliveryOrder,
                                 PrintingIdentifier = package.DeliveryIdentifier,
                                 Type = package.Type,
                                 ToBePaidOnDelivery = package.PaymentDue,
                                 Delivered = package.Delivered,
                                 DriverName = package.Driver?.Name,
                                 Address = package.DeliveryAddress,
                                 Printer = new PrinterModel
                                 {
                                     Type = PrinterTypeView.Receipt,
                                     Modality = PrinterModalityView.Remote
                                 }
                             }
                         });
                     }
                 }

                 // items keeps the original list, so reassigning package.Items inside the loop
                 // does not change what is iterated. Afterwards package.Items holds only the last
                 // item that had recipes, or the original list if no item had recipes.
                 var items = package.Items;

                 foreach (var item in items)
                 {
                     // An item with recipes gets one extra command per recipe, in addition to the
                     // item-level command built above.
                     if (item.Recipes.Any())
                     {
                         foreach (var recipe in item.Recipes)
                         {
                             package.Items = new List<OrderCenterItemModel> { item };

                             // Each recipe command is built while package.Items is narrowed to the
                             // single item that owns the recipe.
                             var orderCheckCommand = await _orderCheckService.CreateOrderCheckCommandAsync(package, item, recipe, orderDateTime, false, order: null);

                             var itemStations = new List<(Guid stationid, string PrinterName)>();

                             // Station and printer resolution here follows the same rules as for
                             // item-level commands.
                             foreach (var itemStation in orderCheckCommand.SelectedStations)
                             {
                                 var station = await GetItemStationAsync(itemStation.ItemStationId, orderCheckCommand.PosIdentifier, orderCheckCommand.OrderIdentifier);

                                 if (station != null)
                                 {
                                     var printer = await _printerRepository.GetByStationIdAsync(station.Id);

                                     if (printer != null)
                                     {
                                         itemStations.Add((itemStation.ItemStationId, printer.Name));
                                     }
                                     else
                                     {
                                         itemStations.Add((itemStation.ItemStationId, null));
                                     }
                                 }
                             }

                             foreach (var itemStation in itemStations)
                             {

                                 // Recipe packages carry the same delivery-level fields as item
                                 // packages, with product data taken from the recipe command.
                                 printCommandList.Add(new DeliveryRemotePrintingPackage
                                 {
                                     OriginName = orderCheckCommand.OriginName,
                                     ItemStationId = itemStation.stationid,
                                     PrinterName = itemStation.PrinterName,
                                     ShouldWaitForConnection = orderCheckCommand.ShouldWaitForConnection,
                                     ShouldWaitForPrinter = orderCheckCommand.ShouldWaitForPrinter,
                                     StoreTcpIpAddress = package.StoreTcpIpAddress,
                                     RemotePrintingPackage = new RemotePrintingPackage
                                     {
                                         Identifier = Guid.NewGuid(),
                                         OriginName = orderCheckCommand.OriginName,
                                         ProductName = orderCheckCommand.ProductName,
                                         Quantity = orderCheckCommand.Quantity,
                                         PosIdentifier = orderCheckCommand.PosIdentifier,
                                         TotalValue = orderCheckCommand.TotalValue,
                                         TotalWeight = orderCheckCommand.TotalWeight,
                                         Price = orderCheckCommand.Price,
                                         Weight = orderCheckCommand.Weight,
                                         PaymentMethodDescription = orderCheckCommand.PaymentMethodDescription,
                                         RichOrderTypeDetails = orderCheckCommand.RichOrderTypeDetails,
                                         CreationDate = orderCheckCommand.CreationDate,
                                         BarCode = orderCheckCommand.BarCode,
                                         Observation = orderCheckCommand.Observation,
                                         RemotePrintingType = RemotePrintingTypeView.DeliveryOrder,
                                         PrintingIdentifier = package.DeliveryIdentifier,
                                         Type = package.Type,
                                         ToBePaidOnDelivery = package.PaymentDue,
                                         Delivered = package.Delivered,
                                         DriverName = package.Driver?.Name,
                                         Address = package.DeliveryAddress,
                                         Printer = new PrinterModel
                                         {
                                             Type = PrinterTypeView.Receipt,
                                             Modality = PrinterModalityView.Remote
                                         }
                                     }
                                 });
                             }
                         }
                     }
                 }

                 // ReceivedDate and ReceivedTime are joined with a space and must match
                 // "dd/MM/yyyy HH:mm" exactly, or ParseExact throws FormatException. The parsed
                 // value has unspecified kind, so ToUniversalTime treats it as local time.
                 var receivedDateTime = DateTime.ParseExact($"{package.ReceivedDate} {package.ReceivedTime}", "dd/MM/yyyy HH:mm", System.Globalization.CultureInfo.InstalledUICulture).ToUniversalTime();

                 //sort delivery order items
                 printCommandList = printCommandList.OrderBy(m => m.ItemStationId).ToList();

                 // Restricted items are those created on the received date whose minute and
                 // 12-hour clock hour equal the received time's. Seconds are ignored. For example,
                 // 14:30 and 02:30 both format as "30:02" and match.
                 var restrictedTypeItems = printCommandList.Where(n => n.RemotePrintingPackage.CreationDate.Date == receivedDateTime.Date && n.RemotePrintingPackage.CreationDate.ToString("mm:hh") == receivedDateTime.ToString("mm:hh")).ToList();

                 //sort delivery order items
                 restrictedTypeItems = restrictedTypeItems.OrderBy(m => m.ItemStationId).ToList();

                 // If any item is restricted, each restricted item is sent on its own followed by
                 // a delivery id. Otherwise every package is grouped and sent.
                 if (restrictedTypeItems.Any())
                 {
                     foreach (var restrictedItem in restrictedTypeItems)
                     {
                         // The printer list is fetched again for each restricted item, in Mixed
                         // modality under the POS origin.
                         var printers = await GetPrinterToPrintAsync(posOriginName, false, PrinterTypeView.Receipt, PrinterModalityView.Mixed);

                         restrictedItem.StoreTcpIpAddress = package.StoreTcpIpAddress;
                         // A table number already on the item is kept. The package's number fills
                         // it only when it is null.
                         restrictedItem.TableNumber ??= package.TableNumber;

                         // With a printer name, station, name and origin must all match. Without
                         // one, station and origin suffice. First throws when no printer fits.
                         var selectedPrinter = restrictedItem.PrinterName != null
                                               ? printers.First(n => n.StationId == restrictedItem.ItemStationId && n.Name == restrictedItem.PrinterName && n.OrderOriginName == posOriginName)
                                               : printers.First(n => n.StationId == restrictedItem.ItemStationId && n.OrderOriginName == posOriginName);

                         // The transport comes from the selected printer's own PrintPackageSource,
                         // not from a caller argument.
                         switch (selectedPrinter.PrintPackageSource)
                         {
                             case PrintPackageSource.Tcp:
                                 await _remotePrintingTcpServce.SendAsync(restrictedItem, selectedPrinter, "DeliveryRemotePrintingPackage");
                                 break;

                             case PrintPackageSource.Queue:
                                 var deliveryPrintCommandPackage = new List<DeliveryRemotePrintingPackage>()
                                 {
                                     restrictedItem
                                 };

                                 // The queue entry is keyed by the delivery identifier and uses
                                 // the wait flags stored on the package.
                                 await _remotePrintingService.EnqueuePrintCommandsAsync(deliveryPrintCommandPackage, posOriginName, RemotePrintingTypeView.DeliveryOrder, package.DeliveryIdentifier.ToString(),
                                     restrictedItem.ShouldWaitForConnection,
                                     restrictedItem.ShouldWaitForPrinter);
                                 break;
                         }

                         // Removal leaves only non-restricted packages in printCommandList. On
                         // this path they serve only as a source for the delivery id below.
                         printCommandList.Remove(restrictedItem);
                     }

                     // Every printer returned for the POS origin then receives the delivery id.
                     var printersForDeliveryId = await GetPrinterToPrintAsync(posOriginName, true, PrinterTypeView.Receipt, PrinterModalityView.Mixed);

                     foreach (var printer in printersForDeliveryId)
                     {
                         switch (printer.PrintPackageSource)
                         {
                             case PrintPackageSource.Tcp:
                                 {
                                     // When every item went down the restricted path, each one has
                                     // been removed from the list above, so the first restricted item
                                     // is used. Otherwise the delivery id is read from the first
                                     // remaining item.
                                     var printerValue = (printCommandList.FirstOrDefault() ?? restrictedTypeItems.First()).PrintDeliveryId;

                                     // Only the PrintDeliveryId value is sent, not a full package.
                                     await _remotePrintingTcpServce.SendAsync(printerValue, printer, "PrintDeliveryId");

                                     break;
                                 }

                             case PrintPackageSource.Queue:
                                 {
                                     // The queue path broadcasts the same delivery id, keyed by
                                     // the delivery identifier, under the PrintDeliveryId type.
                                     await _remotePrintingService.BroadcastAsync((printCommandList.FirstOrDefault() ?? restrictedTypeItems.First()).PrintDeliveryId, package.DeliveryIdentifier.ToString(), RemotePrintingTypeView.PrintDeliveryId, posOriginName);

                                     break;
                                 }
                         }
                     }
                 }
                 else
                 {
                     // Queue enqueues are collected and awaited together at the end, while TCP
                     // sends are awaited one after another.
                     var printEnqueues = new List<Task>();

                     // A package whose printer type is All is fanned out into a DeliveryOrder
                     // entry and a DeliveryOrderCheck entry. Other packages keep their own type.
                     // Entries are grouped by type, station and printer name, so two items on
                     // station A with printer "P" form one group.
                     var grouppedPrinting = printCommandList.SelectMany(
                            _ => _.RemotePrintingPackage.Printer.Type == PrinterTypeView.All
                                ? new[] { RemotePrintingTypeView.DeliveryOrder, RemotePrintingTypeView.DeliveryOrderCheck }
                                : new[] { _.RemotePrintingPackage.RemotePrintingType },
                            (_t, _v) => new
                            {
                                Type = _v,
                                printerObject = _t
                            })
                            .GroupBy(t => new { t.Type, t.printerObject.ItemStationId, t.printerObject.PrinterName })
                            .Select(t => new
                            {
                                t.Key.Type,
                                t.Key.ItemStationId,
                                t.Key.PrinterName,
                                List = t.Select(m => m.printerObject).ToList()
                            });

                     foreach (var deliveryGroup in grouppedPrinting)
                     {
                         // Printers are fetched per group, with the same Mixed modality lookup as
                         // the restricted path.
                         var printers = await GetPrinterToPrintAsync(posOriginName, false, PrinterTypeView.Receipt, PrinterModalityView.Mixed);

                         // Store address, table number, sender, receiver and received date and
                         // time are copied from the package into every entry before sending.
                         deliveryGroup.List.ForEach(m => m.StoreTcpIpAddress = package.StoreTcpIpAddress);
                         deliveryGroup.List.ForEach(m => m.RemotePrintingPackage.TableNumber ??= package.TableNumber);
                         deliveryGroup.List.ForEach(m => m.RemotePrintingPackage.ReceivedBy = package.ReceivedBy);
                         deliveryGroup.List.ForEach(m => m.RemotePrintingPackage.SentBy = package.SentBy);
                         deliveryGroup.List.ForEach(m => m.RemotePrintingPackage.ReceivedDate = package.ReceivedDate);
                         deliveryGroup.List.ForEach(m => m.RemotePrintingPackage.ReceivedTime = package.ReceivedTime);

                         // The printer is chosen by the same station, name and origin rule as for
                         // restricted items.
                         var selectedPrinter = deliveryGroup.PrinterName != null
                                               ? printers.First(n => n.StationId == deliveryGroup.ItemStationId && n.Name == deliveryGroup.PrinterName && n.OrderOriginName == posOriginName)
                                               : printers.First(n => n.StationId == deliveryGroup.ItemStationId && n.OrderOriginName == posOriginName);

                         switch (selectedPrinter.PrintPackageSource)
                         {
                             case PrintPackageSource.Tcp:
                                 // TCP sends the whole group list as one payload, tagged
                                 // "DeliveryRemotePrintingPackage".
                                 await _remotePrintingTcpServce.SendAsync(deliveryGroup.List, selectedPrinter, "DeliveryRemotePrintingPackage");

                                 break;

                             case PrintPackageSource.Queue:
                                 // The enqueue uses the group's type and the delivery identifier.
                                 // Wait flags come from the selected printer rather than from the
                                 // packages.
                                 printEnqueues.Add(_remotePrintingService.EnqueuePrintCommandsAsync(deliveryGroup.List, posOriginName, deliveryGroup.Type, package.DeliveryIdentifier.ToString(), selectedPrinter.ShouldWaitForConnection, selectedPrinter.ShouldWaitForPrinter));
                                 break;
                         }
                     }

                     // All queue enqueues finish here, and a failure in any of them surfaces from
                     // this await.
                     await Task.WhenAll(printEnqueues);
                 }
             });

            await Task.CompletedTask;
        }
    }
}
