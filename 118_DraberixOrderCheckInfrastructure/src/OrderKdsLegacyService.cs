/*
 * Turns an order check into packages for kitchen display screens (KDS) and posts them to the
 * screen's HTTP API, keeping packages that fail in a local store so they can be sent again. Each
 * Generate method finds the item printers that are KDS screens, builds one package of item lines,
 * and hands it to the matching Send method. Each Send method posts the package, saves it through
 * the persist repository if the reply is not OK, and then always runs the matching Retry method.
 * Retry reads every stored package, resends those from the last hour, and deletes the ones sent or
 * too old. New orders and cancellations use two separate sets of repositories and endpoints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Application.Services;
using Draberix.OrderCheck.Core.Infrastructure;
using Draberix.OrderCheck.Application.RequestModels;
using RestSharp;

namespace Draberix.OrderCheck.Infrastructure.Services
{
    public class OrderKdsLegacyService : IOrderKdsLegacyService
    {
        /// <summary>
        /// Store of order packages whose POST did not return OK; Retry reads it through this
        /// repository and deletes entries through _persistRepository by the Key set in
        /// SaveOrderKdsLegacyPackages.
        /// </summary>
        private readonly IQueryRepository<OrderKdsLegacyModel> _queryRepository;
        /// <summary>
        /// Read side of the store for cancellation packages; the cancellation methods pair it with
        /// _cancelPersistRepository in the same way.
        /// </summary>
        private readonly IQueryRepository<OrderKdsLegacyCanceledModel> _cancelQueryRepository;
        private readonly IPersistRepository<OrderKdsLegacyModel> _persistRepository;
        private readonly IPersistRepository<OrderKdsLegacyCanceledModel> _cancelPersistRepository;

        public OrderKdsLegacyService(IQueryRepository<OrderKdsLegacyModel> queryRepository, IQueryRepository<OrderKdsLegacyCanceledModel> cancelQueryRepository, IPersistRepository<OrderKdsLegacyModel> persistRepository, IPersistRepository<OrderKdsLegacyCanceledModel> cancelPersistRepository)
        {
            _queryRepository = queryRepository;
            _cancelQueryRepository = cancelQueryRepository;
            _persistRepository = persistRepository;
            _cancelPersistRepository = cancelPersistRepository;
        }

        /// <summary>
        /// Builds and sends one new-order package. Only items that are not canceled and have
        /// PrintOut set are used. When no such item is routed to a KDS screen, nothing is sent and
        /// no retry runs.
        /// </summary>
        public async Task GenerateOrderKdsLegacyPackages(OrderCheckRequestModel package)
        {
            // Every KDS screen found on any printable item goes here, so the same screen can
            // appear more than once; it is only used below to check membership by PrinterId.
            List<ProductPrinterModel> printersKds = new List<ProductPrinterModel>();
            
            if (package.OrderCheck.Items.Any(n => !n.IsCanceled && n.PrintOut))
            {
                foreach (var item in package.OrderCheck.Items.Where(n => n.PrintOut && !n.IsCanceled).ToList())
                {
                    // A printer counts as a KDS screen only if its type name, upper-cased, is
                    // "TELA" and its IpAddress contains "5501". IpAddress is not checked for null
                    // here.
                    var printers = item.Printers?.Where(n => !string.IsNullOrEmpty(n.PrinterTypeName) && n.PrinterTypeName.ToUpper() == "TELA" && n.IpAddress.Contains("5501")).ToList();
                    if (printers?.Count > 0)
                    {
                        printers.ForEach(printersKds.Add);
                    }
                }
                
                List<OrderKdsLegacyItemModel> orderItemKitchenList = new List<OrderKdsLegacyItemModel>();
                var apiUrl = "";

                if (printersKds.Count > 0)
                {
                    // For each item, printers tied to this order origin are tried first and then
                    // the printers with no origin. A line is added for each one that is also a KDS
                    // screen, so an item sent to two screens gives two lines.
                    var posOrigin = package.OringinName;

                    foreach (var item in package.OrderCheck.Items.Where(n => n.PrintOut && !n.IsCanceled).ToList())
                    {
                        var printerList = item.Printers?.Where(n => n.OrderOriginName == posOrigin && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                        if (printerList?.Count > 0)
                        {
                            foreach (var printer in printerList)
                            {
                                var printerOrderOrigin = printersKds.FirstOrDefault(n => n.PrinterId == printer?.PrinterId);
                                // The posOrigin check matters when the origin name is null. In
                                // that case the filter above also matches printers with a null
                                // origin, and without this check they would be added here and
                                // again in the default loop below.
                                if (printerOrderOrigin != null && posOrigin != null)
                                {
                                    orderItemKitchenList.Add(new OrderKdsLegacyItemModel()
                                    {
                                        BarCode = item.ProductBarCode,
                                        Description = item.ProductShortName,
                                        OrderCheckItemId = item.OrderCheckItemId,
                                        Quantity = Convert.ToDecimal(item.Quantity),
                                        MonitorCode = printerOrderOrigin.MonitorCode ?? 0,
                                        Observation = item.Observation + "  " + item.ComboObservation,
                                        UnityAcronym = item.ProductUnityAcronym
                                    });
                                    // apiUrl is overwritten on every match, so the whole package
                                    // goes to the IpAddress of the last screen matched.
                                    apiUrl = printerOrderOrigin.IpAddress;
                                }
                            }
                        }

                        var printerDefaultList = item.Printers?.Where(n => string.IsNullOrEmpty(n.OrderOriginName) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();
                        if (printerDefaultList?.Count > 0)
                        {
                            foreach (var printerDefault in printerDefaultList)
                            {
                                var printerOrder = printersKds.FirstOrDefault(n => n.PrinterId == printerDefault?.PrinterId);
                                if (printerOrder != null)
                                {
                                    orderItemKitchenList.Add(new OrderKdsLegacyItemModel()
                                    {
                                        BarCode = item.ProductBarCode,
                                        Description = item.ProductShortName,
                                        OrderCheckItemId = item.OrderCheckItemId,
                                        Quantity = Convert.ToDecimal(item.Quantity),
                                        MonitorCode = printerOrder.MonitorCode ?? 0,
                                        Observation = item.Observation + "  " + item.ComboObservation,
                                        UnityAcronym = item.ProductUnityAcronym
                                    });
                                    apiUrl = printerOrder.IpAddress;
                                }
                            }
                        }
                    }

                    // If no line was built, apiUrl still holds its initial empty string, because
                    // it is only assigned where a line is added. That empty value is what reaches
                    // the retry in the else branch.
                    if (orderItemKitchenList.Count > 0)
                    {
                        var orderKdsLegacyPackage = new OrderKdsLegacyModel()
                        {
                            ChairCode = package.OrderCheck.OrderCheckCode,
                            EmissionDate = package.OrderCheck.LastItemTime,
                            IsIndividualPrinting = false,
                            Observation = "",
                            OriginDescription = "PDV " + package.PosCode,
                            SalesmanDescription = package.OrderCheck.Items.Last().SellerLogin,
                            Title = (package.OrderCheck.TableNumber > 0) ? (package.OrderCheck.IsGroupCheck ) ?  "MESA: " + package.OrderCheck.OrderCheckCode : "MESA: " + package.OrderCheck.TableNumber.ToString() + "  - COMANDA: " + package.OrderCheck.OrderCheckCode : "COMANDA: " + package.OrderCheck.OrderCheckCode,
                            Items = orderItemKitchenList
                        };

                        var sendOrder = SendOrderKdsLegacyPackage(orderKdsLegacyPackage, apiUrl);

                        await sendOrder.ConfigureAwait(false);
                    }
                    else
                    {
                        var retryOrder = RetrySendOrderOrderKdsLegacy(apiUrl);

                        await retryOrder.ConfigureAwait(false);
                    }
                }
            }
        }

        /// <summary>
        /// Same routing as GenerateOrderKdsLegacyPackages, but only items that are canceled and
        /// have PrintOut set are used. Each line carries just the item id and the time it was
        /// canceled.
        /// </summary>
        public async Task GenerateCanceledOrderKdsLegacyPackages(OrderCheckRequestModel package)
        {
            List<ProductPrinterModel> printersKds = new List<ProductPrinterModel>();
            
            if (package.OrderCheck.Items.Any(n => n.IsCanceled && n.PrintOut))
            {
                foreach (var item in package.OrderCheck.Items.Where(n => n.PrintOut && n.IsCanceled).ToList())
                {
                    var printers = item.Printers?.Where(n => !string.IsNullOrEmpty(n.PrinterTypeName) && n.PrinterTypeName.ToUpper() == "TELA" && n.IpAddress.Contains("5501")).ToList();
                    if (printers?.Count > 0)
                    {
                        printers.ForEach(printersKds.Add);
                    }
                }

                List<OrderKdsLegacyCanceledItemModel> orderItemKitchenList = new List<OrderKdsLegacyCanceledItemModel>();
                var apiUrl = "";

                if (printersKds.Count > 0)
                {
                    var posOrigin = package.OringinName;

                    foreach (var item in package.OrderCheck.Items.Where(n => n.PrintOut && n.IsCanceled).ToList())
                    {
                        var printerList = item.Printers?.Where(n => n.OrderOriginName == posOrigin && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();
                        if (printerList?.Count > 0)
                        {
                            foreach (var printer in printerList)
                            {
                                var printerOrderOrigin = printersKds.FirstOrDefault(n => n.PrinterId == printer?.PrinterId);
                                if (printerOrderOrigin != null && posOrigin != null)
                                {
                                    orderItemKitchenList.Add(new OrderKdsLegacyCanceledItemModel()
                                    {
                                        OrderCheckItemId = item.OrderCheckItemId,
                                        LastModifiedOn = item.CancelationTime ?? DateTime.Now
                                    });
                                    apiUrl = printerOrderOrigin.IpAddress;
                                }
                            }
                        }

                        var printerDefaultList = item.Printers?.Where(n => string.IsNullOrEmpty(n.OrderOriginName) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();
                        if (printerDefaultList?.Count > 0)
                        {
                            foreach (var printerDefault in printerDefaultList)
                            {
                                var printerOrder = printersKds.FirstOrDefault(n => n.PrinterId == printerDefault?.PrinterId);
                                if (printerOrder != null)
                                {
                                    orderItemKitchenList.Add(new OrderKdsLegacyCanceledItemModel()
                                    {
                                        OrderCheckItemId = item.OrderCheckItemId,
                                        LastModifiedOn = item.CancelationTime ?? DateTime.Now
                                    });
                                    apiUrl = printerOrder.IpAddress;
                                }
                            }
                        }
                    }

                    if (orderItemKitchenList.Count > 0)
                    {
                        // The Title rule is the same as for new orders. This model is given only
                        // Title and Items.
                        var orderKdsLegacyPackage = new OrderKdsLegacyCanceledModel()
                        {
                            Title = (package.OrderCheck.TableNumber > 0) ? (package.OrderCheck.IsGroupCheck) ?  "MESA: " + package.OrderCheck.OrderCheckCode : "MESA: " + package.OrderCheck.TableNumber.ToString() + "  - COMANDA: " + package.OrderCheck.OrderCheckCode : "COMANDA: " + package.OrderCheck.OrderCheckCode,
                            Items = orderItemKitchenList
                        };

                        var sendOrder = SendCancelOrderKdsLegacyPackage(orderKdsLegacyPackage, apiUrl);

                        await sendOrder.ConfigureAwait(false);
                    }
                    else
                    {
                        var retryOrder = RetrySendCanceledOrderKdsLegacy(apiUrl);

                        await retryOrder.ConfigureAwait(false);
                    }
                }
            }
        }

        public Task<IEnumerable<OrderKdsLegacyModel>> GetOrderKdsLegacyPackages()
        {
            // Queryable is called synchronously and wrapped in a completed task. If the repository
            // returns null, the task's result is null, and the Retry methods check for that.
            return Task.FromResult(_queryRepository.Queryable()?.AsEnumerable());
        }

        public Task<IEnumerable<OrderKdsLegacyCanceledModel>> GetCanceledOrderKdsLegacyPackages()
        {
            return Task.FromResult(_cancelQueryRepository.Queryable()?.AsEnumerable());
        }

        /// <summary>
        /// Stores a package whose send failed. The key is the prefix plus Title plus the current
        /// local time in the default format of the current culture, which has one-second
        /// resolution, so two packages with the same title saved in the same second get the same
        /// key.
        /// </summary>
        public void SaveOrderKdsLegacyPackages(OrderKdsLegacyModel package)
        {
            // The key is also written onto the package so that Retry can delete it later through
            // package.Key.
            var key = "OrderKdsLegacyRequest" + package.Title + DateTime.Now.ToString();
            package.Key = key;

            _persistRepository.Save(package, key);
        }

        public void SaveCanceledOrderKdsLegacyPackages(OrderKdsLegacyCanceledModel package)
        {
            // Same key scheme as SaveOrderKdsLegacyPackages with a different prefix, so the two
            // stores use distinct keys.
            var key = "CancelOrderKdsLegacyRequest" + package.Title + DateTime.Now.ToString();
            package.Key = key;

            _cancelPersistRepository.Save(package, key);
        }

        /// <summary>
        /// Posts the package to api/Kds/SaleOrder on the given base address. Any status other than
        /// 200 OK stores the package. The stored queue is drained afterwards in every case, so a
        /// package saved here is tried once more by the retry that follows.
        /// </summary>
        public async Task SendOrderKdsLegacyPackage(OrderKdsLegacyModel package, string apiUrl)
        {
            var client = new RestClient(apiUrl);

            var request = new RestRequest("api/Kds/SaleOrder", Method.POST);
            request.AddJsonBody(package);

            var response = await client.ExecuteAsync(request);
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                // Save is synchronous; Task.Run moves it to a pool thread, and the await waits
                // until it has finished before the retry reads the store.
                await Task.Run(() => SaveOrderKdsLegacyPackages(package)).ConfigureAwait(false);
            }

            // This runs after both success and failure, so each send also flushes older stored
            // packages to this same apiUrl.
            await RetrySendOrderOrderKdsLegacy(apiUrl).ConfigureAwait(false);
        }

        /// <summary>
        /// Cancellation version of SendOrderKdsLegacyPackage, posting to api/Kds/CancelSaleOrder
        /// and using the cancellation store and retry.
        /// </summary>
        public async Task SendCancelOrderKdsLegacyPackage(OrderKdsLegacyCanceledModel package, string apiUrl)
        {
            var client = new RestClient(apiUrl);

            var request = new RestRequest("api/Kds/CancelSaleOrder", Method.POST);
            request.AddJsonBody(package);

            var response = await client.ExecuteAsync(request);
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                await Task.Run(() => SaveCanceledOrderKdsLegacyPackages(package)).ConfigureAwait(false);
            }

            await RetrySendCanceledOrderKdsLegacy(apiUrl).ConfigureAwait(false);
        }

        /// <summary>
        /// Resends stored order packages to one base address. A package whose EmissionDate is
        /// within the last hour is posted and deleted on 200 OK. An older package is deleted
        /// without being sent. After the first reply that is not OK, no more posts are made in this
        /// pass, and the fresh packages left unsent stay stored.
        /// </summary>
        public async Task RetrySendOrderOrderKdsLegacy(string apiUrl)
        {
            // counter is the number of packages fully handled before an exception, so the catch
            // block knows which list entries were reached.
            var counter = 0;
            var listSaleOrderPackage = new List<OrderKdsLegacyModel>();

            try
            {
                var orderPackage = await GetOrderKdsLegacyPackages();
                if (orderPackage != null)
                {
                    listSaleOrderPackage = orderPackage.ToList();

                    if (listSaleOrderPackage.Count > 0)
                    {
                        bool error = false;
                        foreach (var package in listSaleOrderPackage)
                        {
                            // Example: at 14:30, a package with EmissionDate 13:45 is still
                            // posted, while one from 13:15 is deleted unsent.
                            if (package.EmissionDate >= DateTime.Now.AddHours(-1))
                            {
                                // A client and request are built for each fresh package even after
                                // an error, but they are only executed while error is false.
                                var client = new RestClient(apiUrl);

                                var request = new RestRequest("api/Kds/SaleOrder", Method.POST);
                                request.AddJsonBody(package);

                                if (!error)
                                {
                                    var response = await client.ExecuteAsync(request);

                                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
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

                            // counter only increases after a package's send or delete completes.
                            // If a package throws, it is not counted.
                            counter++;
                        }
                    }
                }
            }
            catch
            {
                if (counter > 0)
                {
                    // Walks only the first counter packages and deletes those older than one hour,
                    // using the current time when the catch runs.
                    for (int i = 0; i < counter; i++)
                    {
                        if (listSaleOrderPackage[i].EmissionDate < DateTime.Now.AddHours(-1))
                            _persistRepository.Delete(listSaleOrderPackage[i].Key);
                    }
                }
            }
        }

        /// <summary>
        /// Cancellation version of RetrySendOrderOrderKdsLegacy. It uses the same one-hour window,
        /// stops posting after the first error, and cleans up after an exception, working on the
        /// cancellation store and the CancelSaleOrder endpoint.
        /// </summary>
        public async Task RetrySendCanceledOrderKdsLegacy(string apiUrl)
        {
            var counter = 0;
            var listCanceledSaleOrderPackage = new List<OrderKdsLegacyCanceledModel>();

            try
            {
                var orderPackage = await GetCanceledOrderKdsLegacyPackages();
                if (orderPackage != null)
                {
                    listCanceledSaleOrderPackage = orderPackage.ToList();

                    if (listCanceledSaleOrderPackage.Count > 0)
                    {
                        bool error = false;
                        foreach (var package in listCanceledSaleOrderPackage)
                        {
                            // The window uses the stored package's EmissionDate against the
                            // current local time, the same as for order packages.
                            if (package.EmissionDate >= DateTime.Now.AddHours(-1))
                            {
                                var client = new RestClient(apiUrl);

                                var request = new RestRequest("api/Kds/CancelSaleOrder", Method.POST);
                                request.AddJsonBody(package);

                                if (!error)
                                {
                                    var response = await client.ExecuteAsync(request);

                                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                                    {
                                        error = true;
                                    }
                                    else
                                    {
                                        // Only a 200 OK reply removes a fresh cancellation
                                        // package; any other status keeps it and stops further
                                        // posts in this pass.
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
                // As in the order retry, this runs only for an exception, deleting entries older
                // than one hour among the packages handled before it.
                if (counter > 0) 
                {
                    for (int i = 0; i < counter; i++)
                    {
                        if (listCanceledSaleOrderPackage[i].EmissionDate < DateTime.Now.AddHours(-1))
                            _cancelPersistRepository.Delete(listCanceledSaleOrderPackage[i].Key);
                    }
                }
            }
        }
    }
}
