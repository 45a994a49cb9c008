/*
 * Turns sales, table checks and order-center orders into kitchen-display packages and posts them
 * as JSON to a display's HTTP API, keeping any rejected package in a local store for later replay.
 * Each Generate method keeps only printers typed "TELA" whose address contains "5501", maps every
 * sold or canceled item to those printers through the item's own printer links, and sends one
 * package to the address of the last printer matched. The Send methods post the package, save it
 * through a persist repository when the reply is not 200 OK, and then always run the matching
 * Retry method. Retry reads the stored packages back through a query repository, resends those
 * emitted within the last hour, stops posting after the first rejection, and deletes packages that
 * were accepted or are older than an hour. Item packages and cancel packages use separate
 * repositories and endpoints but follow the same flow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using RestSharp;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Core.Infrastructure;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    /// <summary>
    /// Keeps no state of its own beyond the four injected repositories; everything that carries
    /// over between calls is what those stores hold.
    /// </summary>
    public class OrderKdsLegacyService : IOrderKdsLegacyService
    {
        /// <summary>
        /// Lists stored item packages for RetrySendOrderKdsLegacy; each entry's Key is the one
        /// built by SaveOrderKdsLegacyPackages.
        /// </summary>
        private readonly IQueryRepository<RemotePackageModel<OrderKdsLegacyModel>> _queryRepository;
        /// <summary>
        /// Cancel-side counterpart of _queryRepository, read only by
        /// RetrySendCanceledOrderKdsLegacy.
        /// </summary>
        private readonly IQueryRepository<RemotePackageModel<OrderKdsLegacyCanceledModel>> _cancelQueryRepository;
        /// <summary>
        /// Saves item packages a display did not accept, and deletes them by Key once they are
        /// resent or older than an hour.
        /// </summary>
        private readonly IPersistRepository<RemotePackageModel<OrderKdsLegacyModel>> _persistRepository;
        /// <summary>
        /// Saves and deletes cancel packages the same way, kept apart from item packages so each
        /// retry reads only its own kind.
        /// </summary>
        private readonly IPersistRepository<RemotePackageModel<OrderKdsLegacyCanceledModel>> _cancelPersistRepository;

        public OrderKdsLegacyService(
            IQueryRepository<RemotePackageModel<OrderKdsLegacyModel>> queryRepository,
            IQueryRepository<RemotePackageModel<OrderKdsLegacyCanceledModel>> cancelQueryRepository,
            IPersistRepository<RemotePackageModel<OrderKdsLegacyModel>> persistRepository,
            IPersistRepository<RemotePackageModel<OrderKdsLegacyCanceledModel>> cancelPersistRepository)
        {
            _queryRepository = queryRepository;
            _cancelQueryRepository = cancelQueryRepository;
            _persistRepository = persistRepository;
            _cancelPersistRepository = cancelPersistRepository;
        }

        /// <summary>
        /// Builds one item package for a sale or check and sends it. Each cart item yields one line
        /// per display printer linked to it, through a link whose origin name equals the POS origin
        /// or through a link with no origin; the line takes that printer's MonitorCode, or 0 when
        /// it has none. Nothing is sent or retried when no printer passes the display filter.
        /// </summary>
        public async Task GenerateOrderKdsLegacyPackages(
            List<CartModel> items,
            List<PrinterModel> printers,
            PosModel pos,
            CollaboratorModel currentOperator,
            string couponObservation,
            int couponNumber,
            bool isOrder,
            string password,
            OrderCheckModel orderCheck)
        {
            // Keeps display printers only: the type name must read "TELA" after ToUpper, so "tela"
            // passes too, and the address must contain "5501". The same filter opens every
            // Generate method.
            var printersKds = printers.Where(n => (!string.IsNullOrEmpty(n.PrinterTypeName)
                && (n.PrinterTypeName.ToUpper() == "TELA")
                && n.IpAddress.Contains("5501"))).ToList();

            if (printersKds.Count > 0)
            {
                var listOrderKdsLegacyItem = new List<OrderKdsLegacyItemModel>();
                var posOrigin = pos.OrderOriginName;
                // Overwritten by each line added below, so the whole package goes to the address
                // of the last matched display printer. Example: item A matched display X and item
                // B matched display Y, so both lines are posted to Y's address.
                var IpAddress = "";

                foreach (var item in items)
                {
                    // Links whose origin name equals the POS origin; a null Printers list gives
                    // null here, and the ?.Count test below is then false, so the item's origin
                    // links are skipped.
                    var printerOrigins = item.Printers?.Where(n => (n.OrderOriginName == posOrigin) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                    if (printerOrigins?.Count > 0)
                    {
                        // Resolves each link to the display printer with that PrinterId; links to
                        // a printer outside printersKds give null and are dropped. When the POS
                        // has no origin name this yields nothing, leaving links without an origin
                        // to the default branch below.
                        var printerOrderOrigins = printerOrigins.Select(printer => printersKds.FirstOrDefault(n => n.Id == printer?.PrinterId)).Where(printerOrderOrigin => printerOrderOrigin != null && posOrigin != null);

                        foreach (var printerOrderOrigin in printerOrderOrigins)
                        {
                            listOrderKdsLegacyItem.Add(new OrderKdsLegacyItemModel
                            {
                                BarCode = item.MainBarcode,
                                Description = item.ProductName,
                                MonitorCode = printerOrderOrigin.MonitorCode ?? 0,
                                Observation = item.Observation,
                                Quantity = (decimal)item.Quantity,
                                UnityAcronym = item.ProductUnitAcronym,
                                OrderCheckItemId = item.Id
                            });

                            IpAddress = printerOrderOrigin.IpAddress;
                        }
                    }

                    // Links without an origin name are defaults and apply whatever the POS origin
                    // is, so an item linked both ways gets lines for both sets of printers.
                    var printerDefaults = item.Printers?.Where(n => (string.IsNullOrEmpty(n.OrderOriginName)) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                    if (printerDefaults?.Count > 0)
                    {
                        // Same resolution as the origin branch, but without the posOrigin test.
                        var printerOrderDefatuls = printerDefaults.Select(printerDefault => printersKds.FirstOrDefault(n => n.Id == printerDefault?.PrinterId)).Where(printerOrder => printerOrder != null);

                        foreach (var printerOrderDefault in printerOrderDefatuls)
                        {
                            listOrderKdsLegacyItem.Add(new OrderKdsLegacyItemModel
                            {
                                BarCode = item.MainBarcode,
                                Description = item.ProductName,
                                MonitorCode = printerOrderDefault.MonitorCode ?? 0,
                                Observation = item.Observation,
                                Quantity = (decimal)item.Quantity,
                                UnityAcronym = item.ProductUnitAcronym,
                                OrderCheckItemId = item.Id
                            });

                            IpAddress = printerOrderDefault.IpAddress;
                        }
                    }
                }

                // With no lines there is nothing new to post, yet stored packages are still
                // replayed in the else branch.
                if (listOrderKdsLegacyItem.Count > 0)
                {
                    // Title is chosen in this order: with no check, "PEDIDO n" for orders or
                    // "CUPOM n" otherwise; with a table number above zero, "MESA: t  - COMANDA:
                    // c"; else "COMANDA: c" for a single check or "MESA: c" for a group check.
                    // Example: TableNumber 5 and code 12 give "MESA: 5  - COMANDA: 12".
                    var package = new OrderKdsLegacyModel();

                    package.Title = orderCheck == null
                        ? (isOrder ? $"PEDIDO {couponNumber}" : $"CUPOM {couponNumber}")
                        : (orderCheck.TableNumber > 0
                            ? ($"MESA: {orderCheck.TableNumber}" + "  - COMANDA: " + orderCheck.OrderCheckCode)
                            : !orderCheck.IsGroupCheck ? ("COMANDA: " + orderCheck.OrderCheckCode) : ("MESA: " + orderCheck.OrderCheckCode));

                    package.ChairCode = couponNumber;
                    package.IsIndividualPrinting = false;
                    package.Observation = couponObservation;
                    package.OriginDescription = " PDV - " + pos.Code;
                    package.SalesmanDescription = currentOperator?.OperatorLogin;
                    package.Items = listOrderKdsLegacyItem;
                    package.EmissionDate = DateTime.Now;
                    package.Password = password;

                    // Posts to the last matched printer's address; that call also runs the retry,
                    // so it is not repeated here.
                    await SendOrderKdsLegacyPackage(package, IpAddress).ConfigureAwait(false);
                }
                else
                {
                    // IpAddress is still the empty string it started as, since it is assigned only
                    // alongside an added line.
                    await RetrySendOrderKdsLegacy(IpAddress).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Builds one cancel package for a sale: every sale item linked to a display printer yields
        /// one entry holding only the item Id and the current time, once per matched printer, under
        /// the same origin and default link rules as GenerateOrderKdsLegacyPackages.
        /// </summary>
        public async Task GenerateCanceledOrderKdsLegacyPackages(
            SaleModel sale,
            List<PrinterModel> printers,
            PosModel pos)
        {
            var printersKds = printers.Where(n => !string.IsNullOrEmpty(n.PrinterTypeName) 
                && (n.PrinterTypeName.ToUpper() == "TELA") 
                && n.IpAddress.Contains("5501")).ToList();
            
            if (printersKds.Count > 0)
            {
                var listOrderKdsLegacyCanceledItem = new List<OrderKdsLegacyCanceledItemModel>();
                // Created before the loop, but filled and sent only when at least one entry was
                // made.
                var package = new OrderKdsLegacyCanceledModel();
                var posOrigin = pos.OrderOriginName;
                var IpAddress = "";
                 
                foreach (var item in sale.Items)
                {
                    // Sale items carry their links in ProductPrinters rather than Printers.
                    var printerOrigins = item.ProductPrinters?.Where(n => (n.OrderOriginName == posOrigin) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                    if (printerOrigins?.Count > 0)
                    {
                        var printerOrderOrigins = printerOrigins.Select(printer => printersKds.FirstOrDefault(n => n.Id == printer?.PrinterId)).Where(printerOrderOrigin => printerOrderOrigin != null && posOrigin != null);

                        foreach (var printerOrderOrigin in printerOrderOrigins)
                        {
                            listOrderKdsLegacyCanceledItem.Add(new OrderKdsLegacyCanceledItemModel
                            {
                                OrderCheckItemId = item.Id,
                                LastModifiedOn = DateTime.Now
                            });

                            // As in the item package, the last matched printer decides where the
                            // whole cancel package goes.
                            IpAddress = printerOrderOrigin.IpAddress;
                        }
                    }

                    var printerDefaults = item.ProductPrinters?.Where(n => (string.IsNullOrEmpty(n.OrderOriginName)) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                    if (printerDefaults?.Count > 0)
                    {
                        var printerOrderDefatuls = printerDefaults.Select(printerDefault => printersKds.FirstOrDefault(n => n.Id == printerDefault?.PrinterId))
                        .Where(printerOrder => printerOrder != null);

                        foreach (var printerOrderDefault in printerOrderDefatuls)
                        {                           
                            listOrderKdsLegacyCanceledItem.Add(new OrderKdsLegacyCanceledItemModel
                            {
                                OrderCheckItemId = item.Id,
                                LastModifiedOn = DateTime.Now
                            });

                            IpAddress = printerOrderDefault?.IpAddress;
                        }
                    }
                }

                // Title example: sale.IsOrder true with OperationOrderCode 7 gives "PEDIDO 7",
                // otherwise "CUPOM 7".
                if (listOrderKdsLegacyCanceledItem.Count > 0)
                {
                    package.Items = listOrderKdsLegacyCanceledItem;
                    package.Title = sale.IsOrder ? $"PEDIDO {sale.OperationOrderCode}" :  $"CUPOM {sale.OperationOrderCode}";

                    await SendCancelOrderKdsLegacyPackage(package, IpAddress).ConfigureAwait(false);
                }
                else
                {
                    await RetrySendCanceledOrderKdsLegacy(IpAddress).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Builds an item package from an order-center order. Unlike the sale path, links are not
        /// filtered by POS origin: any link with a type name counts. An item with sub-items
        /// contributes only its sub-items, each as its own line; an item without sub-items
        /// contributes itself.
        /// </summary>
        public async Task GenerateOrderCenterKdsLegacyPackages(
            OrderCenterModel orderCenterOrder,
            List<PrinterModel> printers,
            PosModel pos,
            CollaboratorModel currentOperator,
            string password)
        {
            var printersKds = printers.Where(n => (!string.IsNullOrEmpty(n.PrinterTypeName)
                && (n.PrinterTypeName.ToUpper() == "TELA")
                && n.IpAddress.Contains("5501"))).ToList();

            if (printersKds.Count > 0)
            {
                var listOrderKdsLegacyItem = new List<OrderKdsLegacyItemModel>();
                var IpAddress = "";

                foreach (var item in orderCenterOrder.Items)
                {
                    // Sub-items replace the parent here, so the parent's own Printers list is not
                    // read in this branch.
                    if (item.SubItems != null && item.SubItems.Any())
                    {
                        foreach (var itemSub in item.SubItems)
                        {
                            // Every sub-item link with a type name is considered, whatever its
                            // origin name.
                            var printer = itemSub.Printers?.Where(n =>
                                (!string.IsNullOrEmpty(n.PrinterTypeName))).ToList();
                            if (printer?.Count > 0)
                            {
                                var printerOrders = printer.Select(printerDefault =>
                                        printersKds.FirstOrDefault(n => n.Id == printerDefault?.PrinterId))
                                    .Where(printerOrder => printerOrder != null);
                                foreach (var printerOrder in printerOrders)
                                {
                                    // Sub-item line: the observation is the sub-item's text, a
                                    // space, then the parent's, and the quantity multiplies both.
                                    // Example: 2 of a sub-item inside 3 of the parent gives
                                    // Quantity 6. The unit is always "UN".
                                    listOrderKdsLegacyItem.Add(new OrderKdsLegacyItemModel
                                    {
                                        BarCode = itemSub.ProductBarcode,
                                        Description = itemSub.Name,
                                        MonitorCode = printerOrder.MonitorCode ?? 0,
                                        Observation = itemSub.Observations + " " + item.Observations,
                                        Quantity = (decimal)(itemSub.Quantity * item.Quantity),
                                        UnityAcronym = "UN",
                                        OrderCheckItemId = itemSub.Id
                                    });

                                    IpAddress = printerOrder.IpAddress;
                                }
                            }
                        }
                    }
                    else
                    {
                        var printer = item.Printers?.Where(n => !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                        if (printer?.Count > 0)
                        {
                            var printerOrders = printer.Select(printerDefault => printersKds.FirstOrDefault(n => n.Id == printerDefault?.PrinterId))
                                .Where(printerOrder => printerOrder != null);

                            foreach (var printerOrder in printerOrders)
                            {
                                // Plain item line with the item's own quantity and observations,
                                // also with unit "UN".
                                listOrderKdsLegacyItem.Add(new OrderKdsLegacyItemModel
                                {
                                    BarCode = item.ProductBarcode,
                                    Description = item.Name,
                                    MonitorCode = printerOrder.MonitorCode ?? 0,
                                    Observation = item.Observations,
                                    Quantity = (decimal)item.Quantity,
                                    UnityAcronym = "UN",
                                    OrderCheckItemId = item.Id
                                });

                                IpAddress = printerOrder.IpAddress;
                            }
                        }
                    }
                }

                if (listOrderKdsLegacyItem.Count > 0)
                {
                    // ShortIntegrationId serves as both the title number and ChairCode;
                    // Convert.ToInt32 throws when it cannot convert that value, and the exception
                    // leaves this method before anything is sent or retried. Observation is left
                    // unset. Example: ShortIntegrationId 1234 gives title "PEDIDO 1234" and
                    // ChairCode 1234.
                    var package = new OrderKdsLegacyModel
                    {
                        Title = "PEDIDO " + orderCenterOrder.ShortIntegrationId,
                        ChairCode = Convert.ToInt32(orderCenterOrder.ShortIntegrationId),
                        IsIndividualPrinting = false,
                        OriginDescription = " PDV - " + pos.Code,
                        SalesmanDescription = currentOperator?.OperatorLogin,
                        Items = listOrderKdsLegacyItem,
                        EmissionDate = DateTime.Now,
                        Password = password
                    };
                    
                    await SendOrderKdsLegacyPackage(package, IpAddress).ConfigureAwait(false);
                }
                else
                {
                    await RetrySendOrderKdsLegacy(IpAddress).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Cancel counterpart for an order-center order. Unlike
        /// GenerateOrderCenterKdsLegacyPackages, it splits links into POS-origin and no-origin
        /// ones; sub-items are handled one by one with the parent skipped, as in the item path.
        /// </summary>
        public async Task GenerateCanceledOrderKdsLegacyPackages(
            OrderCenterModel orderCenterOrder,
            List<PrinterModel> printers,
            PosModel pos)
        {
            var printersKds = printers.Where(n => !string.IsNullOrEmpty(n.PrinterTypeName)
                && (n.PrinterTypeName.ToUpper() == "TELA")
                && n.IpAddress.Contains("5501")).ToList();

            if (printersKds.Count > 0)
            {
                var listOrderKdsLegacyCanceledItem = new List<OrderKdsLegacyCanceledItemModel>();
                var package = new OrderKdsLegacyCanceledModel();
                var posOrigin = pos.OrderOriginName;
                var IpAddress = "";

                foreach (var item in orderCenterOrder.Items)
                {
                    if (item.SubItems != null && item.SubItems.Any())
                    {
                        foreach (var itemSub in item.SubItems)
                        {
                            var printerOrigins = itemSub.Printers?.Where(n => (n.OrderOriginName == posOrigin) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                            if (printerOrigins?.Count > 0)
                            {
                                var printerOrderOrigins = printerOrigins.Select(printer => printersKds.FirstOrDefault(n => n.Id == printer?.PrinterId)).Where(printerOrderOrigin => printerOrderOrigin != null && posOrigin != null);

                                foreach (var printerOrderOrigin in printerOrderOrigins)
                                {
                                    listOrderKdsLegacyCanceledItem.Add(new OrderKdsLegacyCanceledItemModel
                                    {
                                        OrderCheckItemId = itemSub.Id,
                                        LastModifiedOn = DateTime.Now
                                    });

                                    IpAddress = printerOrderOrigin.IpAddress;
                                }
                            }

                            var printerDefaults = itemSub.Printers?.Where(n => (string.IsNullOrEmpty(n.OrderOriginName)) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                            if (printerDefaults?.Count > 0)
                            {
                                var printerOrderDefatuls = printerDefaults.Select(printerDefault => printersKds.FirstOrDefault(n => n.Id == printerDefault?.PrinterId))
                                .Where(printerOrder => printerOrder != null);

                                foreach (var printerOrderDefault in printerOrderDefatuls)
                                {
                                    listOrderKdsLegacyCanceledItem.Add(new OrderKdsLegacyCanceledItemModel
                                    {
                                        OrderCheckItemId = itemSub.Id,
                                        LastModifiedOn = DateTime.Now
                                    });

                                    IpAddress = printerOrderDefault?.IpAddress;
                                }
                            }
                        }
                    }
                    else
                    {
                        var printerOrigins = item.Printers?.Where(n => (n.OrderOriginName == posOrigin) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                        if (printerOrigins?.Count > 0)
                        {
                            var printerOrderOrigins = printerOrigins.Select(printer => printersKds.FirstOrDefault(n => n.Id == printer?.PrinterId)).Where(printerOrderOrigin => printerOrderOrigin != null && posOrigin != null);

                            foreach (var printerOrderOrigin in printerOrderOrigins)
                            {
                                listOrderKdsLegacyCanceledItem.Add(new OrderKdsLegacyCanceledItemModel
                                {
                                    OrderCheckItemId = item.Id,
                                    LastModifiedOn = DateTime.Now
                                });

                                IpAddress = printerOrderOrigin.IpAddress;
                            }
                        }

                        var printerDefaults = item.Printers?.Where(n => (string.IsNullOrEmpty(n.OrderOriginName)) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                        if (printerDefaults?.Count > 0)
                        {
                            var printerOrderDefatuls = printerDefaults.Select(printerDefault => printersKds.FirstOrDefault(n => n.Id == printerDefault?.PrinterId))
                            .Where(printerOrder => printerOrder != null);

                            foreach (var printerOrderDefault in printerOrderDefatuls)
                            {
                                listOrderKdsLegacyCanceledItem.Add(new OrderKdsLegacyCanceledItemModel
                                {
                                    OrderCheckItemId = item.Id,
                                    LastModifiedOn = DateTime.Now
                                });

                                IpAddress = printerOrderDefault?.IpAddress;
                            }
                        }
                    }
                }

                // The title appends ShortIntegrationId as text with no conversion, so the cancel
                // path does no number check.
                if (listOrderKdsLegacyCanceledItem.Count > 0)
                {
                    package.Items = listOrderKdsLegacyCanceledItem;
                    package.Title = "PEDIDO " + orderCenterOrder.ShortIntegrationId;

                    await SendCancelOrderKdsLegacyPackage(package, IpAddress).ConfigureAwait(false);
                }
                else
                {
                    await RetrySendCanceledOrderKdsLegacy(IpAddress).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Wraps the store's contents in an already completed task; no I/O is awaited here. The
        /// result is null when Queryable() returns null, which the retry checks for, and the query
        /// runs only when the result is enumerated, as the retry does with ToList.
        /// </summary>
        public Task<IEnumerable<RemotePackageModel<OrderKdsLegacyModel>>> GetOrderKdsLegacyPackages()
        {
            var packages = _queryRepository.Queryable()?.AsEnumerable();

            return Task.FromResult(packages);
        }

        /// <summary>
        /// Cancel-side counterpart, read by RetrySendCanceledOrderKdsLegacy.
        /// </summary>
        public Task<IEnumerable<RemotePackageModel<OrderKdsLegacyCanceledModel>>> GetCanceledOrderKdsLegacyPackages()
        {
            var packages = _cancelQueryRepository.Queryable()?.AsEnumerable();

            return Task.FromResult(packages);
        }

        /// <summary>
        /// Stores a package for later replay. The key joins the prefix, the title and DateTime.Now
        /// turned into text in the current culture's default format; the retry passes that key to
        /// Delete once the package is sent or expires.
        /// </summary>
        public void SaveOrderKdsLegacyPackages(OrderKdsLegacyModel package)
        {
            var key = "OrderKdsLegacyRequest" + package.Title + DateTime.Now;

            var remotePackage = new RemotePackageModel<OrderKdsLegacyModel>() 
            {
                Key = key,
                Package = package
            };

            _persistRepository.Save(remotePackage);
        }

        /// <summary>
        /// Same as SaveOrderKdsLegacyPackages with its own prefix, into the cancel store.
        /// </summary>
        public void SaveCanceledOrderKdsLegacyPackages(OrderKdsLegacyCanceledModel package)
        {
            var key = "CancelOrderKdsLegacyRequest" + package.Title + DateTime.Now;

            var remotePackage = new RemotePackageModel<OrderKdsLegacyCanceledModel>() 
            {
                Key = key,
                Package = package
            };

            _cancelPersistRepository.Save(remotePackage);
        }

        /// <summary>
        /// Posts one item package as JSON to "api/Kds/SaleOrder" under baseUrl, which callers pass
        /// as the printer's IpAddress. Any status other than 200 OK, including 201 or 204, saves
        /// the package for replay.
        /// </summary>
        public async Task SendOrderKdsLegacyPackage(OrderKdsLegacyModel package, string baseUrl)
        {
            var client = new RestClient(baseUrl);
            var request = new RestRequest("api/Kds/SaleOrder", Method.POST);
            request.AddJsonBody(package);

            var response = await client.ExecuteAsync(request);

            if (response.StatusCode != HttpStatusCode.OK)
            {
                SaveOrderKdsLegacyPackages(package);
            }

            // Runs whether or not the post succeeded, so stored packages are replayed to this same
            // address right away, including the one just saved if the store already returns it.
            await RetrySendOrderKdsLegacy(baseUrl).ConfigureAwait(false);
        }

        /// <summary>
        /// Cancel counterpart posting to "api/Kds/CancelSaleOrder" and saving into the cancel store
        /// on any reply other than 200 OK.
        /// </summary>
        public async Task SendCancelOrderKdsLegacyPackage(OrderKdsLegacyCanceledModel package, string baseUrl)
        {
            var client = new RestClient(baseUrl);
            var request = new RestRequest("api/Kds/CancelSaleOrder", Method.POST);
            request.AddJsonBody(package);

            var response = await client.ExecuteAsync(request);

            if (response.StatusCode != HttpStatusCode.OK)
            {
                SaveCanceledOrderKdsLegacyPackages(package);
            }

            await RetrySendCanceledOrderKdsLegacy(baseUrl).ConfigureAwait(false);
        }

        /// <summary>
        /// Replays stored item packages to baseUrl, whatever address each was first meant for.
        /// Packages emitted within the last hour are posted in store order until one gets a reply
        /// other than OK; after that, fresh packages are kept without a post. Older packages are
        /// deleted unsent, even after a rejection. Exceptions are swallowed, so callers never see a
        /// retry failure. Example: fresh-OK, fresh-500, fresh, two-hours-old leaves the second and
        /// third stored and deletes the first and fourth.
        /// </summary>
        public async Task RetrySendOrderKdsLegacy(string baseUrl)
        {
            // Counts packages fully handled, which tells the catch block how many entries it may
            // touch.
            var counter = 0;
            // Declared outside the try so the catch block can read the packages loaded before the
            // exception.
            var listSaleOrderPackage = new List<RemotePackageModel<OrderKdsLegacyModel>>();

            try
            {
                var queryPackages = await GetOrderKdsLegacyPackages();

                if (queryPackages != null)
                {
                    listSaleOrderPackage = queryPackages.ToList();

                    if (listSaleOrderPackage.Count > 0)
                    {
                        var error = false;

                        foreach (var package in listSaleOrderPackage)
                        {
                            // The one-hour window is measured against the EmissionDate set when
                            // the package was built, not when it was stored.
                            if (package.Package.EmissionDate >= DateTime.Now.AddHours(-1) )
                            {
                                var client = new RestClient(baseUrl);
                                var request = new RestRequest("api/Kds/SaleOrder", Method.POST);
                                request.AddJsonBody(package.Package);

                                // Once error is set, the remaining fresh packages stay stored
                                // untouched until a later retry.
                                if (!error)
                                {
                                    var response = await client.ExecuteAsync(request);

                                    if (response.StatusCode != HttpStatusCode.OK)
                                    {
                                        error = true;
                                    }
                                    else
                                    {
                                        _persistRepository.Delete(package.Key);
                                    }
                                }
                            } 
                            else
                            {
                                _persistRepository.Delete(package.Key);
                            }
                            
                            counter++;
                        }
                    }
                }
            }
            catch
            {
                // If an exception escapes, those of the first 'counter' packages that are more than
                // an hour old are deleted; rejected or skipped ones stay stored. The package being
                // handled when it threw is not counted, so it stays stored.
                if (counter > 0)
                {
                    for (var i = 0; i < counter; i++)
                    {
                        if (listSaleOrderPackage[i].Package.EmissionDate < DateTime.Now.AddHours(-1))
                            _persistRepository.Delete(listSaleOrderPackage[i].Key);
                    }
                }
            }
        }

        /// <summary>
        /// Cancel counterpart of RetrySendOrderKdsLegacy, with the same one-hour window,
        /// stop-on-first-rejection rule and swallowed exceptions, against "api/Kds/CancelSaleOrder"
        /// and the cancel store.
        /// </summary>
        public async Task RetrySendCanceledOrderKdsLegacy(string baseUrl)
        {
            var counter = 0;
            var listCanceledSaleOrderPackage = new List<RemotePackageModel<OrderKdsLegacyCanceledModel>>();

            try
            {
                var queryPackages = await GetCanceledOrderKdsLegacyPackages();

                if (queryPackages != null)
                {
                    listCanceledSaleOrderPackage = queryPackages.ToList();

                    if (listCanceledSaleOrderPackage.Count > 0)
                    {
                        var error = false;

                        foreach (var package in listCanceledSaleOrderPackage)
                        {
                            if (package.Package.EmissionDate >= DateTime.Now.AddHours(-1))
                            {
                                var client = new RestClient(baseUrl);
                                var request = new RestRequest("api/Kds/CancelSaleOrder", Method.POST);
                                request.AddJsonBody(package.Package);

                                if (!error)
                                {
                                    var response = await client.ExecuteAsync(request);

                                    if (response.StatusCode != HttpStatusCode.OK)
                                    {
                                        error = true;
                                    }
                                    else
                                    {
                                        _cancelPersistRepository.Delete(package.Key);
                                    }
                                }
                            }
                            else
                            {
                                _cancelPersistRepository.Delete(package.Key);
                            }

                            counter++;
                        }
                    }
                }
            }
            catch
            {
                // Same deletion on exception as the item retry: only packages already counted and
                // more than an hour old are deleted.
                if (counter > 0)
                {
                    for (var i = 0; i < counter; i++)
                    {
                        if (listCanceledSaleOrderPackage[i].Package.EmissionDate < DateTime.Now.AddHours(-1))
                            _cancelPersistRepository.Delete(listCanceledSaleOrderPackage[i].Key);
                    }
                }
            }
        }
    }
}
