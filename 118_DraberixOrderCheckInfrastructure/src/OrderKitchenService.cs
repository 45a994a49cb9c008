/*
 * Turns an order check into kitchen order packages and posts them with RestSharp to the address of
 * a matching display printer, covering new items, added items and canceled items. When a post does
 * not return 200, the package is stored through a persist repository under a generated key. Every
 * send then runs a retry pass that reads all stored packages of that kind through the matching
 * query repository. That pass resends the ones under an hour old until one fails and deletes those
 * that were sent or have expired. Generate methods pick the items and the target URL, Send methods
 * post one package, Save and Get wrap the repositories, and Retry drains the store.
 */
using Draberix.OrderCheck.Application.Enums;
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Application.RequestModels;
using Draberix.OrderCheck.Application.Services;
using Draberix.OrderCheck.Core.Infrastructure;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Draberix.OrderCheck.Infrastructure.Services
{
    /// <summary>
    /// The only state is the six repositories, one query and one persist repository per package
    /// type, so calls share nothing but the stored packages; each send builds its own RestClient.
    /// </summary>
    public class OrderKitchenService : IOrderKitchenService
    {
        #region ---# Fields #--

        /// <summary>
        /// Read by GetOrderKitchenPackages, which feeds the create-order retry pass.
        /// </summary>
        private readonly IQueryRepository<OrderKitchenModel>
            _orderKitchenQueryRepository;

        private readonly IQueryRepository<OrderKitchenAddItemsRequestModel>
            _orderKitchenItemQueryRepository;

        private readonly IQueryRepository<OrderKitchenUpdateItemsRequestModel>
            _orderKitchenUpdateItemQueryRepository;

        /// <summary>
        /// Save stores failed create-order packages under their Key, and Delete removes them by
        /// that same Key once they are sent or expired.
        /// </summary>
        private readonly IPersistRepository<OrderKitchenModel>
            _orderKitchenPersistRepository;

        /// <summary>
        /// Holds add-items packages that failed to send; the add-items retry pass deletes them by
        /// Key.
        /// </summary>
        private readonly IPersistRepository<OrderKitchenAddItemsRequestModel>
            _orderKitchenItemPersistRepository;

        /// <summary>
        /// Holds the canceled-item update packages; RetrySendCanceledOrderKitchenPackages deletes
        /// entries by Key.
        /// </summary>
        private readonly IPersistRepository<OrderKitchenUpdateItemsRequestModel>
            _orderKitchenUpdateItemPersistRepository;

        #endregion ---# Fields #--

        #region --# Constructor #--

        public OrderKitchenService(
            IQueryRepository<OrderKitchenModel>
                orderKitchenQueryRepository,
            IQueryRepository<OrderKitchenAddItemsRequestModel>
                orderKitchenItemQueryRepository,
            IQueryRepository<OrderKitchenUpdateItemsRequestModel>
                orderKitchenUpdateItemQueryRepository,
            IPersistRepository<OrderKitchenModel> orderKitchenPersistRepository,
            IPersistRepository<OrderKitchenAddItemsRequestModel>
                orderKitchenItemPersistRepository,
            IPersistRepository<OrderKitchenUpdateItemsRequestModel>
                orderKitchenUpdateItemPersistRepository)
        {
            _orderKitchenQueryRepository = orderKitchenQueryRepository;
            _orderKitchenItemQueryRepository = orderKitchenItemQueryRepository;
            _orderKitchenUpdateItemQueryRepository =
                orderKitchenUpdateItemQueryRepository;
            _orderKitchenPersistRepository = orderKitchenPersistRepository;
            _orderKitchenItemPersistRepository =
                orderKitchenItemPersistRepository;
            _orderKitchenUpdateItemPersistRepository =
                orderKitchenUpdateItemPersistRepository;
        }

        #endregion --# Constructor #--

        #region --# Methods #--

        /// <summary>
        /// Nothing at all happens, not even a retry pass, unless some item is printable and not
        /// canceled and at least one of those items has a display printer.
        /// </summary>
        public async Task GenerateOrderKitchenPackages(OrderCheckRequestModel package)
        {
            // Collects display printers from every eligible item; duplicates are harmless because
            // lookups below take the first match by PrinterId.
            List<ProductPrinterModel> printersKds = new List<ProductPrinterModel>();

            if (package.OrderCheck.Items.Any(n => !n.IsCanceled && n.PrintOut))
            {
                foreach (OrderCheckItemModel item in
                    package.OrderCheck.Items.Where(n => n.PrintOut &&
                    !n.IsCanceled).ToList())
                {
                    // A display printer here is one whose type name, upper-cased, equals "TELA"
                    // and whose IpAddress contains "5050"; a null Printers list yields null, which
                    // the ?.Count check skips.
                    List<ProductPrinterModel> printers =
                        item.Printers?.Where(n => !string.IsNullOrEmpty(n.PrinterTypeName) &&
                        n.PrinterTypeName.ToUpper() == "TELA" && n.IpAddress.Contains("5050")).ToList();

                    if (printers?.Count > 0)
                    {
                        printers.ForEach(printersKds.Add);
                    }
                }

                List<OrderKitchenItemModel> orderItemKitchenList =
                       new List<OrderKitchenItemModel>();

                // Overwritten by every matched printer, so the whole package goes to the IpAddress
                // of the last match found in the loops below.
                string apiUrl = "";

                // Receives TableNumber inside the title expression, where the assignment and test
                // happen in one step.
                int? orderCode;

                if (printersKds.Count > 0)
                {
                    string posOrigin = package.OringinName;

                    // Each item is matched twice: against printers tied to this POS origin name
                    // and against printers with no origin name. One item can therefore appear
                    // several times in the package, once per matched printer, each time with that
                    // printer's MonitorCode.
                    foreach (OrderCheckItemModel item in
                    package.OrderCheck.Items.Where(n => n.PrintOut && !n.IsCanceled).ToList())
                    {
                        List<ProductPrinterModel> printerList =
                            item.Printers?.Where(n => n.OrderOriginName == posOrigin &&
                            !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                        if (printerList?.Count > 0)
                        {
                            foreach (ProductPrinterModel printer in
                                printerList)
                            {
                                // The item's printer counts only if the same PrinterId was
                                // collected as a display printer above.
                                ProductPrinterModel printerOrderOrigin =
                                    printersKds.FirstOrDefault(n =>
                                    n.PrinterId == printer?.PrinterId);

                                // posOrigin is checked because, when it is null, the filter above
                                // also matches printers whose OrderOriginName is null, and those
                                // must not count as origin matches.
                                if (printerOrderOrigin != null && posOrigin != null)
                                {
                                    // Observation gets both observations joined by two spaces plus
                                    // the product notes. A null MonitorCode becomes 0.
                                    orderItemKitchenList.Add(new OrderKitchenItemModel
                                    {
                                        Barcode = item.ProductBarCode,
                                        Id = item.OrderCheckItemId,
                                        KitchenReferenceId = item.KitchenReferenceId,
                                        KitchenStatus = KitchenOrderStatus.Open,
                                        Name = item.ProductShortName,
                                        ProductId = item.ProductId,
                                        Quantity = item.Quantity,
                                        Observation = await ConvertProductNotesInObservation($"{item.Observation}  {item.ComboObservation}", item.ProductNotes),
                                        MonitorCode = printerOrderOrigin.MonitorCode.GetValueOrDefault(),
                                        IsCanceled = item.IsCanceled,
                                        ComboId = item.ComboId,
                                        ComboName = item.ComboName,
                                        ComboQuantity = item.ComboQuantity
                                    });

                                    apiUrl = printerOrderOrigin.IpAddress;
                                }
                            }
                        }

                        // Printers with no origin name apply to every POS, so they are matched
                        // regardless of posOrigin.
                        List<ProductPrinterModel> printerDefaultList =
                            item.Printers?.Where(n => string.IsNullOrEmpty(n.OrderOriginName) &&
                            !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                        if (printerDefaultList?.Count > 0)
                        {
                            foreach (ProductPrinterModel printerDefault in
                               printerDefaultList)
                            {
                                ProductPrinterModel printerOrder =
                                   printersKds.FirstOrDefault(n =>
                                   n.PrinterId == printerDefault?.PrinterId);

                                if (printerOrder != null)
                                {
                                    orderItemKitchenList.Add(new OrderKitchenItemModel
                                    {
                                        Barcode = item.ProductBarCode,
                                        Id = item.OrderCheckItemId,
                                        KitchenReferenceId = item.KitchenReferenceId,
                                        KitchenStatus = KitchenOrderStatus.Open,
                                        Name = item.ProductShortName,
                                        ProductId = item.ProductId,
                                        Quantity = item.Quantity,
                                        Observation = await ConvertProductNotesInObservation($"{item.Observation}  {item.ComboObservation}", item.ProductNotes),
                                        MonitorCode = printerOrder.MonitorCode.GetValueOrDefault(),
                                        IsCanceled = item.IsCanceled,
                                        ComboId = item.ComboId,
                                        ComboName = item.ComboName,
                                        ComboQuantity = item.ComboQuantity
                                    });

                                    apiUrl = printerOrder.IpAddress;
                                }
                            }
                        }
                    }

                    // When display printers exist but no item matched one, only the retry pass
                    // runs, with apiUrl still at its initial value.
                    if (orderItemKitchenList.Count > 0)
                    {
                        OrderKitchenModel orderKitchenPackage = new OrderKitchenModel();
                        // Example: TableNumber 7 and OrderCheckCode 42 give "Cartao: 42  - Mesa:
                        // 7". With no table, a non-group check gives "Cartão: 42" and a group
                        // check gives "Mesa: 42".
                        orderKitchenPackage.Title = $"{(((orderCode = package.OrderCheck.TableNumber).GetValueOrDefault() > 0 &&
                            orderCode.HasValue) ? $"Cartao: {package.OrderCheck.OrderCheckCode}  - Mesa: {package.OrderCheck.TableNumber}" :
                            (!package.OrderCheck.IsGroupCheck ? $"Cartão: {package.OrderCheck.OrderCheckCode}" : $"Mesa: {package.OrderCheck.OrderCheckCode}"))}";
                        orderKitchenPackage.OriginType = package.OrderCheck.IsGroupCheck ?
                            OriginType.Table : OriginType.OrderCheck;
                        orderKitchenPackage.MovementDate = package.OrderCheck.MovementDate;
                        orderKitchenPackage.Code = package.OrderCheck.OrderCheckCode;
                        orderKitchenPackage.Id = package.OrderCheck.OrderCheckId;
                        // The package takes its kitchen id from the first item only, even if later
                        // items carry other KitchenReferenceIds.
                        orderKitchenPackage.OrderKitchenId = orderItemKitchenList.First().KitchenReferenceId;
                        orderKitchenPackage.Origin = package.PosCode;
                        orderKitchenPackage.Items = orderItemKitchenList;
                        orderKitchenPackage.CustomerName = package.OrderCheck.CustomerName;
                        orderKitchenPackage.PosDescription = package.OrderCheck.PosDescription;
                        orderKitchenPackage.CreatedBy = package.CreatedBy;
                        orderKitchenPackage.Observation = package.OrderCheck.Observation;
                        orderKitchenPackage.OrderCheckCode = package.OrderCheck.OrderCheckCode;
                        // A null table number is sent as 0.
                        orderKitchenPackage.OrderCheckTableCode = package.OrderCheck.TableNumber.GetValueOrDefault();
                        orderKitchenPackage.PackageType = package.PackageType;

                        // SendOrderKitchenPackage also runs the retry pass, so stored packages are
                        // resent to this same apiUrl.
                        Task sendOrder = SendOrderKitchenPackage(orderKitchenPackage, apiUrl);
                        await sendOrder.ConfigureAwait(false);
                    }
                    else
                    {
                        Task retryOrder = RetrySendOrderKitchenPackages(apiUrl);
                        await retryOrder.ConfigureAwait(false);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the order's id and items in an add-items request and posts it; a failure is stored
        /// and the retry pass follows, as in SendOrderKitchenAddItemsPackage.
        /// </summary>
        public async Task GenerateOrderKitchenAddItemsPackages(OrderKitchenModel package, string apiUrl)
        {
            OrderKitchenAddItemsRequestModel packageItem = new OrderKitchenAddItemsRequestModel
            {
                OrderId = package.Id,
                Items = package.Items,
            };

            await SendOrderKitchenAddItemsPackage(packageItem, apiUrl).ConfigureAwait(false);
        }

        /// <summary>
        /// Sets Key on the package itself before saving, so the stored copy carries the key the
        /// retry pass later passes to Delete.
        /// </summary>
        public void SaveOrderKitchenPackages(OrderKitchenModel package)
        {
            // The key is a prefix, the order check id and the local time as text, so saving the
            // same id again at a different time adds a new entry.
            string key = $"OrderKitchenPackage{package.Id}{DateTime.Now}";
            package.Key = key;
            _orderKitchenPersistRepository.Save(package, key);
        }

        public void SaveOrderKitchenAddItemsPackages(OrderKitchenAddItemsRequestModel package)
        {
            // Same key scheme as the create-order packages, with its own prefix and the request's
            // OrderId.
            string key = $"OrderKitchenAddItemsPackage{package.OrderId}{DateTime.Now}";
            package.Key = key;
            _orderKitchenItemPersistRepository.Save(package, key);
        }

        public Task<IEnumerable<OrderKitchenAddItemsRequestModel>>
          GetOrderKitchenAddItemsPackages()
        {
            // Wraps a synchronous read; a null Queryable result comes back as a null sequence,
            // which the retry pass checks for.
            return Task.FromResult(_orderKitchenItemQueryRepository.Queryable()?.AsEnumerable());
        }

        /// <summary>
        /// Posts the full package to api/Order/CreateOrder on apiUrl. Any status other than 200
        /// stores it, and the retry pass runs after every attempt, successful or not.
        /// </summary>
        public async Task SendOrderKitchenPackage(OrderKitchenModel package, string apiUrl)
        {
            RestClient client = new RestClient(apiUrl);

            RestRequest request = new RestRequest("api/Order/CreateOrder", Method.POST);

            request.AddJsonBody(package);

            IRestResponse response = await client.ExecuteAsync(request);

            // Only status 200 counts as delivered; other 2xx codes are stored as failures too.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                // The save is awaited before the retry pass starts, so the package just stored is
                // in the store when it is read.
                await Task.Run(() => SaveOrderKitchenPackages(package)).ConfigureAwait(false);
            }

            Task retryTask = RetrySendOrderKitchenPackages(apiUrl);
            await retryTask.ConfigureAwait(false);
        }

        /// <summary>
        /// Same flow as SendOrderKitchenAddItemsPackage's create-order counterpart, but it PUTs to
        /// api/OrderItem/AddItems/{OrderId} and uses the add-items store.
        /// </summary>
        public async Task SendOrderKitchenAddItemsPackage(OrderKitchenAddItemsRequestModel package,
          string apiUrl)
        {
            RestClient client = new RestClient(apiUrl);

            RestRequest request = new RestRequest($"api/OrderItem/AddItems/{package.OrderId}",
                Method.PUT);

            request.AddJsonBody(package);

            IRestResponse response = await client.ExecuteAsync(request);

            if (response.StatusCode != HttpStatusCode.OK)
            {
                await Task.Run(() => SaveOrderKitchenAddItemsPackages(package)).ConfigureAwait(false);
            }

            Task retryTask = RetrySendOrderKitchenAddItemsPackages(apiUrl);
            await retryTask.ConfigureAwait(false);
        }

        public Task<IEnumerable<OrderKitchenModel>>
          GetOrderKitchenPackages()
        {
            // Returns every stored create-order package, in the order the repository yields them.
            return Task.FromResult(_orderKitchenQueryRepository.Queryable()?.AsEnumerable());
        }

        /// <summary>
        /// Drains the stored create-order packages to apiUrl. Packages created more than an hour
        /// ago are deleted unsent. Recent ones are posted in turn until one fails. After that, no
        /// more are posted and they stay stored for a later pass, while expired ones keep being
        /// deleted.
        /// </summary>
        public async Task RetrySendOrderKitchenPackages(string apiUrl)
        {
            // Counts packages the loop has finished; the catch block uses it to know which entries
            // were handled before an exception.
            int counter = 0;

            List<OrderKitchenModel> listOrderPackage =
                new List<OrderKitchenModel>();

            try
            {
                // The whole store is materialised into a list first, so deletions during the loop
                // do not affect the enumeration.
                IEnumerable<OrderKitchenModel> orderPackage =
                    await GetOrderKitchenPackages();

                if (orderPackage != null)
                {
                    listOrderPackage = orderPackage.ToList();

                    if (listOrderPackage.Count > 0)
                    {
                        // Set by the first non-200 response and never reset within a pass, so one
                        // failure stops every later post in the same pass.
                        bool error = false;

                        foreach (OrderKitchenModel package in listOrderPackage)
                        {
                            // Example: at 14:00 a package created at 13:10 is posted, while one
                            // created at 12:50 goes to the else branch and is deleted.
                            if (package.CreatedDateTime >= DateTime.Now.AddHours(-1))
                            {
                               // The client and request are built even when error is already set;
                               // they are then simply not executed.
                               RestClient client = new RestClient(
                                        apiUrl);
                                    RestRequest request =
                                        new RestRequest("api/Order/CreateOrder", Method.POST);
                                    request.AddJsonBody(package);


                                if (!error)
                                {
                                    IRestResponse response = await client.ExecuteAsync(request);

                                    if (response.StatusCode != HttpStatusCode.OK)
                                    {
                                        error = true;
                                    }
                                    else
                                    {
                                        // Only a 200 response removes the stored copy; a failed
                                        // package keeps its Key and is tried again by the next
                                        // pass.
                                        _orderKitchenPersistRepository.Delete(package.Key);
                                    }
                                }
                              
                            }
                            else
                            {
                                _orderKitchenPersistRepository.Delete(package.Key);
                            }

                            // Incremented after both branches, so skipped recent packages are
                            // counted too.
                            counter++;
                        }
                    }
                }
            }
            catch
            {
                // On an exception, those of the first counter packages that are more than an hour
                // old are deleted; unsent recent ones stay stored. These are the ones the loop
                // finished before the failure.
                if (counter > 0)
                {
                    for (int i = 0; i < counter; i++)
                    {
                        // The age check is repeated against the current time, which has moved on
                        // since the loop compared it.
                        if (listOrderPackage[i].CreatedDateTime < DateTime.Now.AddHours(-1))
                            _orderKitchenPersistRepository.Delete(listOrderPackage[i].Key);
                    }
                }
            }
        }

        /// <summary>
        /// Same retry scheme as the create-order store, applied to add-items packages and PUT to
        /// each package's own OrderId.
        /// </summary>
        public async Task RetrySendOrderKitchenAddItemsPackages(string apiUrl)
        {
            int counter = 0;

            List<OrderKitchenAddItemsRequestModel> listOrderPackage =
                new List<OrderKitchenAddItemsRequestModel>();
            try
            {
                IEnumerable<OrderKitchenAddItemsRequestModel> orderPackage =
                    await GetOrderKitchenAddItemsPackages();

                if (orderPackage != null)
                {
                    listOrderPackage = orderPackage.ToList();

                    if (listOrderPackage.Count > 0)
                    {
                        bool error = false;

                        foreach (OrderKitchenAddItemsRequestModel package in listOrderPackage)
                        {
                            // Age is taken from the first item's CreatedDateTime, so a stored
                            // package needs at least one item. An empty Items list throws here,
                            // and the catch then deletes the old packages already counted.
                            if (package.Items.First().CreatedDateTime >= DateTime.Now.AddHours(-1))
                            {

                               RestClient client = new RestClient(apiUrl);

                                    RestRequest request = new RestRequest($"api/OrderItem/AddItems/{package.OrderId}",
                                        Method.PUT);

                                    request.AddJsonBody(package);

                                // Once a post has failed, recent packages later in the list are
                                // left stored for the next pass.
                                if (!error)
                                {
                                    IRestResponse response = await client.ExecuteAsync(request);

                                    if (response.StatusCode != HttpStatusCode.OK)
                                    {
                                        error = true;
                                    }
                                    else
                                    {
                                        // Only a 200 response removes the entry; failed ones stay
                                        // for the next pass.
                                        _orderKitchenItemPersistRepository.Delete(package.Key);
                                    }
                                }
                              
                            }
                            else
                            {
                                _orderKitchenItemPersistRepository.Delete(package.Key);
                            }

                            counter++;
                        }
                    }
                }
            }
            catch
            {
                // Cleans up only the packages the loop finished before the exception, and only
                // those over an hour old by their first item's CreatedDateTime.
                if (counter > 0)
                {
                    for (int i = 0; i<counter; i++)
                    {
                        // An entry whose Items list is empty would throw again here, and this
                        // second exception leaves the catch block.
                        if (listOrderPackage[i].Items.First().CreatedDateTime < DateTime.Now.AddHours(-1))
                            _orderKitchenItemPersistRepository.Delete(listOrderPackage[i].Key);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors GenerateOrderKitchenPackages but takes only printable canceled items and sends
        /// status updates grouped by kitchen reference id instead of a new order.
        /// </summary>
        public async Task GenerateCanceledOrderKitchenPackages(OrderCheckRequestModel package)
        {
            List<ProductPrinterModel> printersKds = new List<ProductPrinterModel>();

            if (package.OrderCheck.Items.Any(n => n.IsCanceled && n.PrintOut))
            {
                // The filtered items are kept in a list because they are walked twice, once to
                // collect display printers and once to build the kitchen items.
                List<OrderCheckItemModel> items =
                    package.OrderCheck.Items.Where(n => n.PrintOut
                    && n.IsCanceled).ToList();

                foreach (OrderCheckItemModel item in
                    items)
                {
                    // Same display-printer test as for new orders: type name "TELA" when
                    // upper-cased, and an IpAddress containing "5050".
                    List<ProductPrinterModel> printers =
                        item.Printers?.Where(n =>
                        !string.IsNullOrEmpty(n.PrinterTypeName) &&
                        n.PrinterTypeName.ToUpper() == "TELA" && n.IpAddress.Contains("5050")).ToList();

                    if (printers?.Count > 0)
                    {
                        printers.ForEach(printersKds.Add);
                    }
                }

                List<OrderKitchenItemModel> orderItemKitchenList =
                       new List<OrderKitchenItemModel>();

                string apiUrl = "";

                if (printersKds.Count > 0)
                {
                    string posOrigin = package.OringinName;

                    foreach (OrderCheckItemModel item in
                    items)
                    {
                        List<ProductPrinterModel> printerList =
                            item.Printers?.Where(n => n.OrderOriginName == posOrigin
                            && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                        if (printerList?.Count > 0)
                        {
                            foreach (ProductPrinterModel printer in
                                printerList)
                            {
                                ProductPrinterModel printerOrderOrigin =
                                    printersKds.FirstOrDefault(n => n.PrinterId == printer?.PrinterId);

                                if (printerOrderOrigin != null && posOrigin != null)
                                {
                                    // Canceled entries carry no product notes or combo data, and
                                    // they join the two observations with one space. KitchenStatus
                                    // keeps its default value.
                                    orderItemKitchenList.Add(new OrderKitchenItemModel
                                    {
                                        Barcode = item.ProductBarCode,
                                        Id = item.OrderCheckItemId,
                                        KitchenReferenceId = item.KitchenReferenceId,
                                        Name = item.ProductShortName,
                                        ProductId = item.ProductId,
                                        Quantity = item.Quantity,
                                        Observation = $"{item.Observation} {item.ComboObservation}",
                                        MonitorCode = printerOrderOrigin.MonitorCode.GetValueOrDefault(),
                                        IsCanceled = true
                                    });

                                    // As with new orders, the last matched printer's address
                                    // becomes the target for every update sent below.
                                    apiUrl = printerOrderOrigin.IpAddress;
                                }
                            }
                        }

                        List<ProductPrinterModel> printerDefaultList =
                            item.Printers?.Where(n => string.IsNullOrEmpty(n.OrderOriginName)

                            && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                        if (printerDefaultList?.Count > 0)
                        {
                            foreach (ProductPrinterModel printerDefault in
                               printerDefaultList)
                            {
                                ProductPrinterModel printerOrder =
                                   printersKds.FirstOrDefault(n => n.PrinterId == printerDefault?.PrinterId);

                                if (printerOrder != null)
                                {
                                    orderItemKitchenList.Add(new OrderKitchenItemModel
                                    {
                                        Barcode = item.ProductBarCode,
                                        Id = item.OrderCheckItemId,
                                        KitchenReferenceId = item.KitchenReferenceId,
                                        Name = item.ProductShortName,
                                        ProductId = item.ProductId,
                                        Quantity = item.Quantity,
                                        Observation = $"{item.Observation} {item.ComboObservation}",
                                        MonitorCode = printerOrder.MonitorCode.GetValueOrDefault(),
                                        IsCanceled = true
                                    });

                                    apiUrl = printerOrder.IpAddress;
                                }
                            }
                        }
                    }

                    if (orderItemKitchenList.Count > 0)
                    {
                        // new Guid() is Guid.Empty, so the first item always starts a group.
                        Guid kitchenId = new Guid();

                        foreach (OrderKitchenItemModel itemKitchen in
                                orderItemKitchenList)
                        {
                            // A group is sent each time the reference id differs from the previous
                            // item's id. Each send includes every item in the whole list with that
                            // id, so the same id reappearing after a different one is sent again.
                            if (kitchenId != itemKitchen.KitchenReferenceId ||
                                kitchenId == Guid.Empty)
                            {
                                kitchenId = itemKitchen.KitchenReferenceId;

                                List<OrderKitchenItemStatusRequestModel> itemsUpdate =
                                    new List<OrderKitchenItemStatusRequestModel>();

                                // Only IsCanceled, Id and KitchenStatus of each item are sent in
                                // the status update.
                                foreach (OrderKitchenItemModel item in
                                    orderItemKitchenList.Where(n =>
                                    n.KitchenReferenceId == itemKitchen.KitchenReferenceId))
                                {
                                    itemsUpdate.Add(new OrderKitchenItemStatusRequestModel
                                    {
                                        IsCanceled = item.IsCanceled,
                                        Id = item.Id,
                                        KitchenStatus = item.KitchenStatus,
                                    });
                                }

                                // OrderId is the kitchen reference id, not the order check id.
                                // UpdatedDateTime comes from the first kitchen item of the whole
                                // list, and the retry pass later uses that value for the age
                                // check.
                                OrderKitchenUpdateItemsRequestModel orderKitchenPackage =
                                        new OrderKitchenUpdateItemsRequestModel
                                        {
                                            OrderId = kitchenId,
                                            Items = itemsUpdate,
                                            UpdatedDateTime = orderItemKitchenList.First().UpdatedDateTime,
                                        };

                                // Each group is awaited before the next starts, and each send
                                // triggers its own retry pass over the canceled store.
                                Task cancelTask = SendCancelOrderKitchenPackages(orderKitchenPackage, apiUrl);
                                await cancelTask.ConfigureAwait(false);
                            }
                        }
                    }
                    else
                    {
                        // Runs only the retry pass when display printers exist but no canceled
                        // item matched one, with apiUrl still at its initial value.
                        Task retryCancelTask = RetrySendCanceledOrderKitchenPackages(apiUrl);
                        await retryCancelTask.ConfigureAwait(false);
                    }
                }
            }
        }

        public void SaveCanceledOrderKitchenPackages(
            OrderKitchenUpdateItemsRequestModel package)
        {
            // Keyed by the kitchen reference id and the local time as text; Key is set on the
            // package so the retry pass can delete this entry.
            string key = $"CanceledOrderKitchenPackage{package.OrderId}{DateTime.Now}";
            package.Key = key;
            _orderKitchenUpdateItemPersistRepository.Save(package, key);
        }

        public Task<IEnumerable<OrderKitchenUpdateItemsRequestModel>>
          GetCanceledOrderKitchenPackages()
        {
            // May return a null sequence when Queryable returns null;
            // RetrySendCanceledOrderKitchenPackages checks for that.
            return Task.FromResult(_orderKitchenUpdateItemQueryRepository.Queryable()?.AsEnumerable());
        }

        /// <summary>
        /// PUTs the status update to /api/OrderItem/UpdateItems/{OrderId}. A non-200 response
        /// stores it, and the canceled-store retry pass always follows.
        /// </summary>
        public async Task SendCancelOrderKitchenPackages(
            OrderKitchenUpdateItemsRequestModel package,
          string apiUrl)
        {
            RestClient client = new RestClient(apiUrl);

            RestRequest request = new RestRequest($"/api/OrderItem/UpdateItems/{package.OrderId}",
                Method.PUT);

            request.AddJsonBody(package);

            IRestResponse response = await client.ExecuteAsync(request);

            if (response.StatusCode != HttpStatusCode.OK)
            {
                await Task.Run(() => SaveCanceledOrderKitchenPackages(package)).ConfigureAwait(false);
            }

            await RetrySendCanceledOrderKitchenPackages(apiUrl).ConfigureAwait(false);

        }

        /// <summary>
        /// Same retry scheme as the other stores, but age comes from UpdatedDateTime. Example: at
        /// 14:00 an entry stamped 12:30 is deleted unsent.
        /// </summary>
        public async Task RetrySendCanceledOrderKitchenPackages(string apiUrl)
        {
            int counter = 0;

            List<OrderKitchenUpdateItemsRequestModel> listOrderPackage =
                new List<OrderKitchenUpdateItemsRequestModel>();

            try
            {
                IEnumerable<OrderKitchenUpdateItemsRequestModel> orderPackage =
                await GetCanceledOrderKitchenPackages();

                if (orderPackage != null)
                {
                    listOrderPackage = orderPackage.ToList();

                    if (listOrderPackage.Count > 0)
                    {
                        bool error = false;

                        foreach (OrderKitchenUpdateItemsRequestModel package in
                            listOrderPackage)
                        {
                            // Recent entries are posted only until the first non-200 response;
                            // later recent entries wait for the next pass.
                            if (package.UpdatedDateTime >= DateTime.Now.AddHours(-1))
                            {

                             RestClient client = new RestClient(apiUrl);

                                    RestRequest request = new RestRequest($"/api/OrderItem/UpdateItems/{package.OrderId}",
                                        Method.PUT);

                                    request.AddJsonBody(package);

                                if (!error)
                                {
                                    IRestResponse response = await client.ExecuteAsync(request);

                                    if (response.StatusCode != HttpStatusCode.OK)
                                    {
                                        error = true;
                                    }
                                    else
                                    {
                                        _orderKitchenUpdateItemPersistRepository.Delete(package.Key);
                                    }
                                }
                              
                            }
                            else
                            {
                                _orderKitchenUpdateItemPersistRepository.Delete(package.Key);
                            }

                            counter++;
                        }
                    }
                }
            }
            catch
            {
                if (counter > 0)
                {
                    for (int i = 0; i < counter; i++)
                    {
                        // Deletes, among the entries finished before the exception, only those
                        // whose UpdatedDateTime is over an hour old.
                        if (listOrderPackage[i].UpdatedDateTime < DateTime.Now.AddHours(-1))
                            _orderKitchenUpdateItemPersistRepository.Delete(listOrderPackage[i].Key);
                    }
                }
            }
        }

        /// <summary>
        /// Appends each product note as " &gt; Type Name" to the observation. Example: "A  " with a
        /// note of type "Extra" and name "Cheese" gives "A   &gt; Extra Cheese".
        /// </summary>
        public Task<string> ConvertProductNotesInObservation(string observation, List<ProductNoteModel> productNotes)
        {
            string responseObservation = observation;

            // A null notes list returns the observation unchanged.
            if (productNotes != null)
            {
                // Null notes and notes with an empty or null type are skipped, so a note with only
                // a name adds nothing.
                foreach (ProductNoteModel note in productNotes.Where(n => !string.IsNullOrEmpty(n?.ProductNoteType)))
                {
                    responseObservation += $" > {note.ProductNoteType} {note.ProductNoteName}";
                }
            }

            // Completes synchronously; the Task wrapper only lets callers await it inside the item
            // initialisers.
            return Task.FromResult(responseObservation);
        }

        #endregion --# Methods #--
    }
}
