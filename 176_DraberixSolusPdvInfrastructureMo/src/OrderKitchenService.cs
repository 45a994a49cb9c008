/*
 * Turns sales and platform orders into kitchen-display packages and sends them over HTTP to screen
 * devices, keeping failed sends in local repositories so they can be sent again later. Each
 * Generate method keeps only printers whose type name is "TELA" and whose address contains "5050".
 * It then matches each item's printer links against that list, builds one request item per
 * matching link, and posts new orders or PUTs cancellations through the Send methods. A non-200
 * reply stores the package, and every Send call then runs the matching Retry method over all
 * stored packages. Retry deletes packages older than an hour without sending them, and stops
 * sending after the first failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core.Infrastructure;
using RestSharp;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    /// <summary>
    /// New orders and cancellations go through separate repositories, endpoints and retry methods,
    /// and the two flows never share stored packages.
    /// </summary>
    public class OrderKitchenService : IOrderKitchenService
    {
        #region Fields

        /// <summary>
        /// The query and persist repositories of each package type are used as a pair: Save and
        /// Delete go through the persist repository, and Retry reads back through the query
        /// repository of the same type. Packages are found again by the Key assigned in the Save
        /// methods.
        /// </summary>
        private readonly IQueryRepository<RemotePackageModel<OrderKitchenRequest>> _orderKitchenQueryRepository;
        private readonly IQueryRepository<RemotePackageModel<OrderKitchenItemUpdatedRequest>> _orderKitchenUpdateItemQueryRepository;
        private readonly IPersistRepository<RemotePackageModel<OrderKitchenRequest>> _orderKitchenPersistRepository;
        private readonly IPersistRepository<RemotePackageModel<OrderKitchenItemUpdatedRequest>> _orderKitchenUpdateItemPersistRepository;

        #endregion

        #region Constructors

        /// <summary>
        /// The repositories are stored as given and are not checked for null. A null repository
        /// only fails when a Save, Delete or query call reaches it.
        /// </summary>
        public OrderKitchenService(IQueryRepository<RemotePackageModel<OrderKitchenRequest>> orderKitchenQueryRepository,
            IQueryRepository<RemotePackageModel<OrderKitchenItemUpdatedRequest>> orderKitchenUpdateItemQueryRepository,
            IPersistRepository<RemotePackageModel<OrderKitchenRequest>> orderKitchenPersistRepository,
            IPersistRepository<RemotePackageModel<OrderKitchenItemUpdatedRequest>> orderKitchenUpdateItemPersistRepository)
        {
            _orderKitchenQueryRepository = orderKitchenQueryRepository;
            _orderKitchenUpdateItemQueryRepository = orderKitchenUpdateItemQueryRepository;
            _orderKitchenPersistRepository = orderKitchenPersistRepository;
            _orderKitchenUpdateItemPersistRepository = orderKitchenUpdateItemPersistRepository;
        }

        #endregion

        #region Send Order Kitchen Packages

        /// <summary>
        /// Builds one request item for every link between a cart item and a matching screen
        /// printer. An item routed to two screens appears twice, with a different MonitorCode each
        /// time. If at least one item matched, the order is sent; otherwise only the stored backlog
        /// is retried. Nothing happens at all when no screen printer is configured.
        /// </summary>
        public async Task GenerateOrderKitchenPackages(SaleModel sale, List<CartModel> items, List<PrinterModel> printers, PosModel pos, string consumerName, string operatorLogin)
        {

            // ToUpper makes the "TELA" comparison case-insensitive. The null/empty check must stay
            // first, because && short-circuits before ToUpper is called. IpAddress has no such
            // guard, so a screen-type printer with a null address throws here.
            var printersKds = printers.Where(n => !string.IsNullOrEmpty(n.PrinterTypeName) && n.PrinterTypeName.ToUpper() == "TELA" && n.IpAddress.Contains("5050"))
                                      .ToList();
            var orderItemKitchenList = new List<OrderKitchenItemRequest>();
            if (printersKds.Count > 0)
            {
                // A null OrderOriginName means that no link is treated as belonging to this point
                // of sale. Such items are only routed through the default pass below.
                var posOrigin = pos.OrderOriginName;
                // Every match overwrites this, so the whole request goes to the address of the
                // last matched printer. If nothing matches, it stays empty and is passed that way
                // to the retry call.
                var baseUrl = "";

                foreach (var item in items)
                {
                    // This is the first pass: links bound to this point of sale's order origin. A
                    // null Printers list yields null, and the ?.Count test below then evaluates to
                    // false, so such an item is skipped.
                    var printersSellingPoint = item.Printers?.Where(n => n.OrderOriginName == posOrigin && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                    if (printersSellingPoint?.Count > 0)
                    {
                        foreach (var printer in printersSellingPoint)
                        {
                            // Links whose PrinterId is not among the filtered screen printers
                            // produce nothing, so links to ordinary printers drop out here.
                            var printerOrderOrigin = printersKds.FirstOrDefault(n => n.Id == printer?.PrinterId);
                            // When posOrigin is null, the filter above also matches links with a
                            // null origin. This check stops those links from being added here as
                            // well as again by the default pass, which would list them twice.
                            if (printerOrderOrigin != null && posOrigin != null)
                            {
                                orderItemKitchenList.Add(new OrderKitchenItemRequest
                                {
                                    Barcode = item.MainBarcode,
                                    Id = item.Id,
                                    KitchenStatus = KitchenOrderStatus.WaitingPrint,
                                    Name = item.ProductName,
                                    ProductId = item.ProductId ?? Guid.Empty,
                                    Quantity = item.Quantity,
                                    Observation = await ConvertProductNotesInObservation(item.Observation, item.ProductNotes),
                                    MonitorCode = printerOrderOrigin.MonitorCode ?? 0,
                                    ComboId = item.ComboId,
                                    ComboName = item.ComboName,
                                    ComboQuantity = 1,
                                    ComboObservation = item.ComboObservation
                                });

                                // Overwritten on every hit, so the last item with the last
                                // matching link decides where the order is posted.
                                baseUrl = printerOrderOrigin.IpAddress;
                            }
                        }
                    }

                    // This is the second pass: links with no order origin act as defaults and
                    // apply on any point of sale. An item linked both to this origin and by
                    // default to the same screen is added twice.
                    var printersDefault = item.Printers?.Where(n => string.IsNullOrEmpty(n.OrderOriginName) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                    if (printersDefault?.Count > 0)
                    {
                        foreach (var printerDefault in printersDefault)
                        {
                            var printerOrderOrigin = printersKds.FirstOrDefault(n => n.Id == printerDefault?.PrinterId);
                            if (printerOrderOrigin != null)
                            {
                                orderItemKitchenList.Add(new OrderKitchenItemRequest
                                {
                                    Barcode = item.MainBarcode,
                                    Id = item.Id,
                                    KitchenStatus = KitchenOrderStatus.WaitingPrint,
                                    Name = item.ProductName,
                                    ProductId = item.ProductId ?? Guid.Empty,
                                    Quantity = item.Quantity,
                                    Observation = await ConvertProductNotesInObservation(item.Observation, item.ProductNotes),
                                    MonitorCode = printerOrderOrigin.MonitorCode ?? 0,
                                    ComboId = item.ComboId,
                                    ComboName = item.ComboName,
                                    ComboQuantity = 1,
                                    ComboObservation = item.ComboObservation
                                });

                                baseUrl = printerOrderOrigin.IpAddress;
                            }
                        }
                    }
                }

                // An empty list falls through to RetrySendOrderKitchenPackages with baseUrl still
                // empty, because baseUrl is only set when an item is added.
                if (orderItemKitchenList.Count > 0)
                {
                    // The Title is chosen as follows. For a sale that is not an order, it is
                    // "Cupom : " when any of the SAT, service or NFC-e flags is true, and "Cupom
                    // Gerencial : " otherwise. For an order it is "Pedido : ". A null
                    // OperationOrderCode turns into an empty string in the title and into 0 in
                    // Code.
                    var orderKitchenRequest = new OrderKitchenRequest()
                    {
                        OriginType = sale.IsOrder ? OriginType.IfoodOrder : OriginType.TEF,
                        MovementDate = sale.MovementDate,
                        Code = sale.OperationOrderCode.GetValueOrDefault(),
                        Id = sale.Id,
                        Origin = pos.Code,
                        CustomerName = consumerName,
                        CreatedBy = operatorLogin,
                        Observation = sale.Observation,
                        PackageType = PackageTypes.Kitchen,
                        Title = (!sale.IsOrder ? pos.IsSatDeviceInstalled == true || pos.IsDraberixServiceInstalled == true || pos.IsNfceInstalled == true ? "Cupom : " + sale.OperationOrderCode.ToString() : "Cupom Gerencial : " + sale.OperationOrderCode.ToString() : "Pedido : " + sale.OperationOrderCode.ToString()),
                        PasswordOrder = sale.PasswordOrder,
                        Items = orderItemKitchenList
                    };

                    // The send also retries the stored backlog afterwards, whether or not this
                    // post succeeded.
                    await SendOrderKitchenPackages(orderKitchenRequest, baseUrl).ConfigureAwait(false);
                }
                else
                    await RetrySendOrderKitchenPackages(baseUrl).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// This works like the sale overload, but reads a platform order. When an item has
        /// sub-items, only the sub-items are sent and the parent's own printer links are ignored.
        /// The parent adds its observations and its quantity as ComboQuantity.
        /// </summary>
        public async Task GenerateOrderKitchenPackages(OrderCenterModel order, List<PrinterModel> printers, PosModel pos)
        {
            var printersKds = printers.Where(n => !string.IsNullOrEmpty(n.PrinterTypeName) && n.PrinterTypeName.ToUpper() == "TELA" && n.IpAddress.Contains("5050"))
                                      .ToList();

            var orderItemKitchenList = new List<OrderKitchenItemRequest>();

            if (printersKds.Count > 0)
            {
                var posOrigin = pos.OrderOriginName;
                var baseUrl = "";

                // Accessing order.Items directly means a null Items list throws. A null list is
                // not treated as an empty order.
                foreach (var item in order.Items)
                {
                    // This branch routes sub-items; the else branch routes plain items with
                    // ComboQuantity 1.
                    if (item.SubItems != null && item.SubItems.Any())
                    {
                        foreach (var subItem in item.SubItems)
                        {

                            // Each sub-item is routed by its own printer links. For example, a
                            // parent with Quantity 2 and two sub-items linked to one screen yields
                            // two entries, each with ComboQuantity 2.
                            var subPrintersSellingPoint = subItem.Printers?.Where(n => n.OrderOriginName == posOrigin && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                            if (subPrintersSellingPoint?.Count > 0)
                            {
                                foreach (var printer in subPrintersSellingPoint)
                                {
                                    var printerOrderOrigin = printersKds.FirstOrDefault(n => n.Id == printer?.PrinterId);
                                    // Observation joins the sub-item's text and the parent's text
                                    // with two spaces. A null part is treated as empty by string
                                    // concatenation, so "x" and null gives "x  ". In this pass the
                                    // combo fields come from the sub-item.
                                    if (printerOrderOrigin != null && posOrigin != null)
                                    {
                                        orderItemKitchenList.Add(new OrderKitchenItemRequest
                                        {
                                            Barcode = subItem.ProductBarcode,
                                            Id = subItem.Id,
                                            KitchenStatus = KitchenOrderStatus.WaitingPrint,
                                            Name = subItem.Name,
                                            ProductId = subItem.Id,
                                            Quantity = subItem.Quantity,
                                            Observation = subItem.Observations + "  " + item.Observations,
                                            MonitorCode = printerOrderOrigin.MonitorCode ?? 0,
                                            ComboId = subItem.ComboId,
                                            ComboName = subItem.ComboName,
                                            ComboQuantity = item.Quantity
                                        });

                                        baseUrl = printerOrderOrigin.IpAddress;
                                    }
                                }
                            }

                            // Default links for a sub-item. The combo id and name here are taken
                            // from the parent item, not from the sub-item.
                            var subPrintersDefault = subItem.Printers?.Where(n => string.IsNullOrEmpty(n.OrderOriginName) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                            if (subPrintersDefault?.Count > 0)
                            {
                                foreach (var printerDefault in subPrintersDefault)
                                {
                                    var printerOrderOrigin = printersKds.FirstOrDefault(n => n.Id == printerDefault?.PrinterId);
                                    if (printerOrderOrigin != null)
                                    {
                                        orderItemKitchenList.Add(new OrderKitchenItemRequest
                                        {
                                            Barcode = subItem.ProductBarcode,
                                            Id = subItem.Id,
                                            KitchenStatus = KitchenOrderStatus.WaitingPrint,
                                            Name = subItem.Name,
                                            ProductId = subItem.Id,
                                            Quantity = subItem.Quantity,
                                            Observation = subItem.Observations + "  " + item.Observations,
                                            MonitorCode = printerOrderOrigin.MonitorCode ?? 0,
                                            ComboId = item.ComboId,
                                            ComboName = item.ComboName,
                                            ComboQuantity = item.Quantity
                                        });

                                        baseUrl = printerOrderOrigin.IpAddress;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // An item without sub-items is routed by its own links, following the same
                        // two passes as the sale overload.
                        var printersSellingPoint = item.Printers?.Where(n => n.OrderOriginName == posOrigin && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                        if (printersSellingPoint?.Count > 0)
                        {
                            foreach (var printer in printersSellingPoint)
                            {
                                var printerOrderOrigin = printersKds.FirstOrDefault(n => n.Id == printer?.PrinterId);
                                if (printerOrderOrigin != null && posOrigin != null)
                                {
                                    orderItemKitchenList.Add(new OrderKitchenItemRequest
                                    {
                                        Barcode = item.ProductBarcode,
                                        Id = item.Id,
                                        KitchenStatus = KitchenOrderStatus.WaitingPrint,
                                        Name = item.Name,
                                        ProductId = item.Id,
                                        Quantity = item.Quantity,
                                        Observation = item.Observations,
                                        MonitorCode = printerOrderOrigin.MonitorCode ?? 0,
                                        ComboId = item.ComboId,
                                        ComboName = item.ComboName,
                                        ComboQuantity = 1
                                    });

                                    baseUrl = printerOrderOrigin.IpAddress;
                                }
                            }
                        }

                        var printersDefault = item.Printers?.Where(n => string.IsNullOrEmpty(n.OrderOriginName) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                        if (printersDefault?.Count > 0)
                        {
                            foreach (var printerDefault in printersDefault)
                            {
                                var printerOrderOrigin = printersKds.FirstOrDefault(n => n.Id == printerDefault?.PrinterId);
                                if (printerOrderOrigin != null)
                                {
                                    orderItemKitchenList.Add(new OrderKitchenItemRequest
                                    {
                                        Barcode = item.ProductBarcode,
                                        Id = item.Id,
                                        KitchenStatus = KitchenOrderStatus.WaitingPrint,
                                        Name = item.Name,
                                        ProductId = item.Id,
                                        Quantity = item.Quantity,
                                        Observation = item.Observations,
                                        MonitorCode = printerOrderOrigin.MonitorCode ?? 0,
                                        ComboId = item.ComboId,
                                        ComboName = item.ComboName,
                                        ComboQuantity = 1
                                    });

                                    baseUrl = printerOrderOrigin.IpAddress;
                                }
                            }
                        }
                    }
                }

                // As in the sale overload, an empty list leads only to a retry, with an empty base
                // address.
                if (orderItemKitchenList.Count > 0)
                {
                    // Convert.ToInt32 throws when ShortIntegrationId cannot be converted to an
                    // int, and nothing here catches that exception. TypeOfDelivery is "Retirada"
                    // when IsToGo is true and "Entrega" otherwise. OriginType is always TEF for
                    // this overload.
                    var orderKitchenRequest = new OrderKitchenRequest()
                    {
                        OriginType = OriginType.TEF,
                        MovementDate = order.OrderDate,
                        Code = Convert.ToInt32(order.ShortIntegrationId),
                        Id = order.Id,
                        Origin = pos.Code,
                        IsToGo = order.IsToGo,
                        TypeOfDelivery = order.IsToGo ? "Retirada" : "Entrega",
                        PlatformCode = order.PlatformCode,
                        CreatedBy = order.CreatedBy,
                        PackageType = PackageTypes.PlatformOrder,
                        DeliveryDateTime = order.DeliveryDate,
                        IfoodShortCode = order.ShortIntegrationId,
                        CustomerName = order.OrderCustomer?.Name,
                        Title = "Pedido: " + order.ShortIntegrationId,
                        Items = orderItemKitchenList
                    };

                    // A non-200 reply stores the request, and then the whole backlog is retried
                    // against the same address.
                    await SendOrderKitchenPackages(orderKitchenRequest, baseUrl).ConfigureAwait(false);
                }
                else
                    await RetrySendOrderKitchenPackages(baseUrl).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Sends every routed item of the sale with its own IsCancelled flag, as a status update
        /// rather than as a new order. KitchenStatus is never set on these items, so it keeps the
        /// default value of its type.
        /// </summary>
        public async Task GenerateCanceledOrderKitchenPackages(SaleModel sale, List<PrinterModel> printers, PosModel pos)
        {
            var printersKds = printers.Where(n => !string.IsNullOrEmpty(n.PrinterTypeName) && n.PrinterTypeName.ToUpper() == "TELA" && n.IpAddress.Contains("5050")).ToList();
            var orderItemKitchenList = new List<OrderKitchenItemRequest>();
            var orderKitchenRequest = new OrderKitchenRequest();
            if (printersKds.Count > 0)
            {
                var posOrigin = pos.OrderOriginName;
                var baseUrl = "";

                // All sale items are included, not only the cancelled ones. Each item carries its
                // IsCancelled value through to the status list.
                foreach (var item in sale.Items)
                {
                    // Printer links are read from ProductPrinters here. The same origin and
                    // null-origin checks apply as in the new-order flow.
                    var printersSellingPoint = item.ProductPrinters?.Where(n => n.OrderOriginName == posOrigin && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                    if (printersSellingPoint?.Count > 0)
                    {
                        foreach (var printer in printersSellingPoint)
                        {
                            var printerOrderOrigin = printersKds.FirstOrDefault(n => n.Id == printer?.PrinterId);
                            if (printerOrderOrigin != null && posOrigin != null)
                            {
                                orderItemKitchenList.Add(new OrderKitchenItemRequest
                                {
                                    Barcode = item.ProductBarCode,
                                    Id = item.Id,
                                    Name = item.ProductShortName,
                                    ProductId = item.ProductId ?? Guid.Empty,
                                    Quantity = item.Quantity,
                                    Observation = item.Observation,
                                    MonitorCode = printerOrderOrigin.MonitorCode ?? 0,
                                    IsCanceled = item.IsCancelled,
                                    ComboId = item.ComboId,
                                    ComboName = item.ComboName,
                                    ComboQuantity = 1,
                                    ComboObservation = item.ComboObservation
                                });

                                baseUrl = printerOrderOrigin.IpAddress;
                            }
                        }
                    }

                    // In the default pass the combo fields are left unset. The selling-point pass
                    // above does fill them.
                    var printersDefault = item.ProductPrinters?.Where(n => string.IsNullOrEmpty(n.OrderOriginName) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                    if (printersDefault?.Count > 0)
                    {
                        foreach (var printerDefault in printersDefault)
                        {
                            var printerOrderOrigin = printersKds.FirstOrDefault(n => n.Id == printerDefault?.PrinterId);
                            if (printerOrderOrigin != null)
                            {
                                orderItemKitchenList.Add(new OrderKitchenItemRequest
                                {
                                    Barcode = item.ProductBarCode,
                                    Id = item.Id,
                                    Name = item.ProductShortName,
                                    ProductId = item.ProductId ?? Guid.Empty,
                                    Quantity = item.Quantity,
                                    Observation = item.Observation,
                                    MonitorCode = printerOrderOrigin.MonitorCode ?? 0,
                                    IsCanceled = item.IsCancelled
                                });

                                baseUrl = printerOrderOrigin.IpAddress;
                            }
                        }
                    }
                }

                // With no matches, only the stored cancellation backlog is retried, and baseUrl
                // stays empty.
                if (orderItemKitchenList.Count > 0)
                {
                    // Only Id, IsCanceled and KitchenStatus are copied into the status list. An
                    // item routed to two screens gives two entries with the same Id.
                    var tmpOrderItemStatus = new List<OrderKitchenItemStatusRequest>();
                    foreach (var orderItemKitchen in orderItemKitchenList)
                    {
                        tmpOrderItemStatus.Add(new OrderKitchenItemStatusRequest()
                        {
                            IsCanceled = orderItemKitchen.IsCanceled,
                            Id = orderItemKitchen.Id,
                            KitchenStatus = orderItemKitchen.KitchenStatus
                        });
                    }
                    // The update is addressed by OrderId; the endpoint path in
                    // SendCancelOrderKitchenPackages is built from it.
                    var orderKitchenItemUpdateRequest = new OrderKitchenItemUpdatedRequest()
                    {
                        OrderId = sale.Id,
                        Items = tmpOrderItemStatus
                    };

                    orderKitchenRequest.Items = orderItemKitchenList;
                    // Only the status update is sent; orderKitchenRequest is filled in but not
                    // passed on.
                    await SendCancelOrderKitchenPackages(orderKitchenItemUpdateRequest, baseUrl).ConfigureAwait(false);
                }
                else
                    await RetrySendCanceledOrderKitchenPackages(baseUrl).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The cancellation counterpart of the platform-order overload. Every routed item or
        /// sub-item is marked IsCanceled = true, whatever its own state.
        /// </summary>
        public async Task GenerateCanceledOrderKitchenPackages(OrderCenterModel order, List<PrinterModel> printers, PosModel pos)
        {
            var printersKds = printers.Where(n => !string.IsNullOrEmpty(n.PrinterTypeName) && n.PrinterTypeName.ToUpper() == "TELA" && n.IpAddress.Contains("5050")).ToList();
            var orderItemKitchenList = new List<OrderKitchenItemRequest>();
            var orderKitchenRequest = new OrderKitchenRequest();
            if (printersKds.Count > 0)
            {
                var posOrigin = pos.OrderOriginName;
                var baseUrl = "";

                // Routing matches the platform-order overload exactly, so cancellations reach the
                // same screens as the original order did.
                foreach (var item in order.Items)
                {
                    if (item.SubItems != null && item.SubItems.Any())
                    {
                        foreach (var subItem in item.SubItems)
                        {
                            var subPrintersSellingPoint = subItem.Printers?.Where(n => n.OrderOriginName == posOrigin && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                            if (subPrintersSellingPoint?.Count > 0)
                            {
                                foreach (var printer in subPrintersSellingPoint)
                                {
                                    var printerOrderOrigin = printersKds.FirstOrDefault(n => n.Id == printer?.PrinterId);
                                    if (printerOrderOrigin != null && posOrigin != null)
                                    {
                                        // IsCanceled is fixed to true here, unlike the sale
                                        // cancellation, which copies each item's flag.
                                        orderItemKitchenList.Add(new OrderKitchenItemRequest
                                        {
                                            Barcode = subItem.ProductBarcode,
                                            Id = subItem.Id,
                                            Name = subItem.Name,
                                            ProductId = subItem.Id,
                                            Quantity = subItem.Quantity,
                                            Observation = subItem.Observations + "  " + item.Observations,
                                            MonitorCode = printerOrderOrigin.MonitorCode ?? 0,
                                            IsCanceled = true,
                                            ComboId = subItem.ComboId,
                                            ComboName = subItem.ComboName,
                                            ComboQuantity = item.Quantity
                                        });

                                        baseUrl = printerOrderOrigin.IpAddress;
                                    }
                                }
                            }

                            var subPrintersDefault = subItem.Printers?.Where(n => string.IsNullOrEmpty(n.OrderOriginName) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                            if (subPrintersDefault?.Count > 0)
                            {
                                foreach (var printerDefault in subPrintersDefault)
                                {
                                    var printerOrderOrigin = printersKds.FirstOrDefault(n => n.Id == printerDefault?.PrinterId);
                                    if (printerOrderOrigin != null)
                                    {
                                        orderItemKitchenList.Add(new OrderKitchenItemRequest
                                        {
                                            Barcode = subItem.ProductBarcode,
                                            Id = subItem.Id,
                                            Name = subItem.Name,
                                            ProductId = subItem.Id,
                                            Quantity = subItem.Quantity,
                                            Observation = subItem.Observations + "  " + item.Observations,
                                            MonitorCode = printerOrderOrigin.MonitorCode ?? 0,
                                            IsCanceled = true,
                                            ComboId = item.ComboId,
                                            ComboName = item.ComboName,
                                            ComboQuantity = item.Quantity
                                        });

                                        baseUrl = printerOrderOrigin.IpAddress;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        var printersSellingPoint = item.Printers?.Where(n => n.OrderOriginName == posOrigin && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                        if (printersSellingPoint?.Count > 0)
                        {
                            foreach (var printer in printersSellingPoint)
                            {
                                var printerOrderOrigin = printersKds.FirstOrDefault(n => n.Id == printer?.PrinterId);
                                if (printerOrderOrigin != null && posOrigin != null)
                                {
                                    orderItemKitchenList.Add(new OrderKitchenItemRequest
                                    {
                                        Barcode = item.ProductBarcode,
                                        Id = item.Id,
                                        Name = item.Name,
                                        ProductId = item.Id,
                                        Quantity = item.Quantity,
                                        Observation = item.Observations,
                                        MonitorCode = printerOrderOrigin.MonitorCode ?? 0,
                                        IsCanceled = true,
                                        ComboId = item.ComboId,
                                        ComboName = item.ComboName,
                                        ComboQuantity = 1
                                    });

                                    baseUrl = printerOrderOrigin.IpAddress;
                                }
                            }
                        }

                        var printersDefault = item.Printers?.Where(n => string.IsNullOrEmpty(n.OrderOriginName) && !string.IsNullOrEmpty(n.PrinterTypeName)).ToList();

                        if (printersDefault?.Count > 0)
                        {
                            foreach (var printerDefault in printersDefault)
                            {
                                var printerOrderOrigin = printersKds.FirstOrDefault(n => n.Id == printerDefault?.PrinterId);
                                if (printerOrderOrigin != null)
                                {
                                    orderItemKitchenList.Add(new OrderKitchenItemRequest
                                    {
                                        Barcode = item.ProductBarcode,
                                        Id = item.Id,
                                        Name = item.Name,
                                        ProductId = item.Id,
                                        Quantity = item.Quantity,
                                        Observation = item.Observations,
                                        MonitorCode = printerOrderOrigin.MonitorCode ?? 0,
                                        IsCanceled = true,
                                        ComboId = item.ComboId,
                                        ComboName = item.ComboName,
                                        ComboQuantity = 1
                                    });

                                    baseUrl = printerOrderOrigin.IpAddress;
                                }
                            }
                        }
                    }
                }

                // The status list is built the same way as in the sale cancellation, with OrderId
                // taken from order.Id.
                if (orderItemKitchenList.Count > 0)
                {
                    var tmpOrderItemStatus = new List<OrderKitchenItemStatusRequest>();
                    foreach (var orderItemKitchen in orderItemKitchenList)
                    {
                        tmpOrderItemStatus.Add(new OrderKitchenItemStatusRequest()
                        {
                            IsCanceled = orderItemKitchen.IsCanceled,
                            Id = orderItemKitchen.Id,
                            KitchenStatus = orderItemKitchen.KitchenStatus
                        });
                    }
                    var orderKitchenItemUpdateRequest = new OrderKitchenItemUpdatedRequest()
                    {
                        OrderId = order.Id,
                        Items = tmpOrderItemStatus
                    };

                    orderKitchenRequest.Items = orderItemKitchenList;
                    await SendCancelOrderKitchenPackages(orderKitchenItemUpdateRequest, baseUrl).ConfigureAwait(false);
                }
                else
                    await RetrySendCanceledOrderKitchenPackages(baseUrl).ConfigureAwait(false);
            }
        }

        #endregion

        #region Get Order Kitchen Packages List

        /// <summary>
        /// Task.FromResult wraps a synchronous query, so the work runs before any await. A null
        /// Queryable() gives a null result, and Retry checks for that.
        /// </summary>
        public Task<IEnumerable<RemotePackageModel<OrderKitchenRequest>>> GetOrderKitchenPackages()
        {
            return Task.FromResult(_orderKitchenQueryRepository.Queryable()?.AsEnumerable());
        }

        /// <summary>
        /// Same pattern as above, for stored cancellation updates.
        /// </summary>
        public Task<IEnumerable<RemotePackageModel<OrderKitchenItemUpdatedRequest>>> GetCanceledOrderKitchenPackages()
        {
            return Task.FromResult(_orderKitchenUpdateItemQueryRepository.Queryable()?.AsEnumerable());
        }

        #endregion

        #region Save Order Kitchen Packages

        /// <summary>
        /// Wraps a failed order in a keyed package and persists it, so that
        /// RetrySendOrderKitchenPackages can find it and delete it later by Key.
        /// </summary>
        public async Task SaveOrderKitchenPackages(OrderKitchenRequest package)
        {
            // The key joins a prefix, the order Id and DateTime.Now in the current culture's
            // default format. In the usual formats that is precise to the second, so two saves of
            // one order within the same second produce the same key.
            var key = "OrderKitchenPackage" + package.Id.ToString() + DateTime.Now.ToString();
            var pack = new RemotePackageModel<OrderKitchenRequest>()
            {
                Key = key,
                Package = package
            };

            // The one-millisecond delay makes the method yield to its caller before the
            // synchronous Save runs.
            await Task.Delay(1);

            _orderKitchenPersistRepository.Save(pack);
        }

        /// <summary>
        /// Stores a failed cancellation update under its own key prefix, for
        /// RetrySendCanceledOrderKitchenPackages.
        /// </summary>
        public async Task SaveCanceledOrderKitchenPackages(OrderKitchenItemUpdatedRequest package)
        {
            // The key is built from OrderId and the current time, with the same per-second
            // precision as the order key.
            var key = "CanceledOrderKitchenPackage" + package.OrderId.ToString() + DateTime.Now.ToString();
            var pack = new RemotePackageModel<OrderKitchenItemUpdatedRequest>()
            {
                Key = key,
                Package = package
            };

            await Task.Delay(1);

            _orderKitchenUpdateItemPersistRepository.Save(pack);
        }

        #endregion

        #region Send Order Kitchen Packages

        /// <summary>
        /// Posts a new order to baseUrl and stores it when the reply is not OK. It then always
        /// retries the stored backlog, which includes the package that may just have been saved.
        /// </summary>
        public async Task SendOrderKitchenPackages(OrderKitchenRequest package, string baseUrl)
        {
            var client = new RestClient(baseUrl);
            // The package is serialised as the JSON body of a POST to the relative path
            // "api/Order/CreateOrder".
            var request = new RestRequest("api/Order/CreateOrder", Method.POST).AddJsonBody(package);
            var result = await client.ExecuteAsync(request);

            // Only 200 counts as success. Any other status, including the 0 that RestSharp reports
            // when no response arrives, stores the package.
            if (result.StatusCode != System.Net.HttpStatusCode.OK)
            {
                await SaveOrderKitchenPackages(package).ConfigureAwait(false);
            }

            // This runs after success too, so every send also drains older failures to the same
            // address.
            await RetrySendOrderKitchenPackages(baseUrl).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends a cancellation status update with a PUT, to a path that ends with the order Id. It
        /// stores the update on any non-200 reply, then retries stored cancellation updates.
        /// </summary>
        public async Task SendCancelOrderKitchenPackages(OrderKitchenItemUpdatedRequest package, string baseUrl)
        {
            var client = new RestClient(baseUrl);
            // The order Id appears both in the URL and in the JSON body's OrderId.
            var request = new RestRequest("api/OrderItem/UpdateItems/" + package.OrderId.ToString(), Method.PUT).AddJsonBody(package);
            var result = await client.ExecuteAsync(request);

            if (result.StatusCode != System.Net.HttpStatusCode.OK)
            {
                await SaveCanceledOrderKitchenPackages(package).ConfigureAwait(false);
            }

            await RetrySendCanceledOrderKitchenPackages(baseUrl).ConfigureAwait(false);
        }

        /// <summary>
        /// Goes through the stored orders in repository order. Anything older than one hour is
        /// deleted unsent. A recent package is posted only while no earlier post has failed, and is
        /// deleted when the reply is 200. After the first failure, recent packages stay stored for
        /// a later call. For example, with stored packages A (2 h old), B (10 min) and C (5 min),
        /// if B gets a 500 reply, then A is deleted, B and C stay, and C is not posted.
        /// </summary>
        public async Task RetrySendOrderKitchenPackages(string baseUrl)
        {
            // Counts the packages fully processed before an exception, so the catch block only
            // revisits those.
            var counter = 0;
            var listSaleOrderPackage = new List<RemotePackageModel<OrderKitchenRequest>>();
            try
            {
                // A failure to read the stored packages is also caught below. In that case counter
                // is still 0 and nothing is deleted.
                var orderKitchenPackages = await GetOrderKitchenPackages();
                if (orderKitchenPackages != null)
                {
                    listSaleOrderPackage = orderKitchenPackages.ToList();

                    if (listSaleOrderPackage.Count > 0)
                    {
                        var error = false;

                        // Iterates over a ToList copy, so the Delete calls below do not change the
                        // sequence being walked.
                        foreach (var package in listSaleOrderPackage)
                        {
                            // CreatedDateTime is compared with local time; packages at least one
                            // hour old take the else branch and are dropped.
                            if (package.Package.CreatedDateTime >= DateTime.Now.AddHours(-1))
                            {
                                var client = new RestClient(baseUrl);
                                var request = new RestRequest("api/Kds/Order/CreateOrder", Method.POST).AddJsonBody(package.Package);

                                // A client and request are built even after a failure, but they
                                // are only executed while error is false.
                                if (!error)
                                {
                                    var result = await client.ExecuteAsync(request);

                                    // Only a 200 reply removes the package. A non-OK reply sets
                                    // error, which stops further posts in this pass.
                                    if (result.StatusCode != System.Net.HttpStatusCode.OK)
                                    {
                                        error = true;
                                    }
                                    else
                                        _orderKitchenPersistRepository.Delete(package.Key);
                                }
                            }
                            else
                                _orderKitchenPersistRepository.Delete(package.Key);

                            counter++;
                        }
                    }
                }
            }
            catch
            {
                // After an exception, packages before the failing one that are older than one hour
                // are deleted. The exception is then swallowed, so it never reaches the caller.
                if (counter > 0)
                {
                    for (int i = 0; i < counter; i++)
                    {
                        // Index i is below counter, and counter never exceeds the list length, so
                        // this indexing stays within range.
                        if (listSaleOrderPackage[i].Package.CreatedDateTime < DateTime.Now.AddHours(-1))
                            _orderKitchenPersistRepository.Delete(listSaleOrderPackage[i].Key);
                    }
                }

            }
        }

        /// <summary>
        /// Does the same thing for stored cancellation updates, using UpdatedDateTime for the
        /// one-hour cutoff and PUTting each update to its order's path.
        /// </summary>
        public async Task RetrySendCanceledOrderKitchenPackages(string baseUrl)
        {
            var counter = 0;
            var listCanceledOrderKitchenPackage = new List<RemotePackageModel<OrderKitchenItemUpdatedRequest>>();
            try
            {
                var orderKitchenItemUpdatedPackages = await GetCanceledOrderKitchenPackages();
                if (orderKitchenItemUpdatedPackages != null)
                {
                    listCanceledOrderKitchenPackage = orderKitchenItemUpdatedPackages.ToList();

                    if (listCanceledOrderKitchenPackage.Count > 0)
                    {
                        var error = false;

                        foreach (var package in listCanceledOrderKitchenPackage)
                        {
                            // Updates that are one hour old or more are deleted without being
                            // sent; newer ones are sent until the first non-200 reply.
                            if (package.Package.UpdatedDateTime >= DateTime.Now.AddHours(-1))
                            {
                                var client = new RestClient(baseUrl);
                                var request = new RestRequest("api/OrderItem/UpdateItems/" + package.Package.OrderId.ToString(), Method.PUT).AddJsonBody(package.Package);

                                if (!error)
                                {
                                    var result = await client.ExecuteAsync(request);

                                    if (result.StatusCode != System.Net.HttpStatusCode.OK)
                                    {
                                        error = true;
                                    }
                                    else
                                        _orderKitchenUpdateItemPersistRepository.Delete(package.Key);
                                }
                            }
                            else
                                _orderKitchenUpdateItemPersistRepository.Delete(package.Key);

                            counter++;
                        }
                    }
                }
            }
            catch
            {
                // As in the order retry, only packages processed before the exception that are
                // past the one-hour cutoff are deleted, and the exception is swallowed.
                if (counter > 0)
                {
                    for (int i = 0; i < counter; i++)
                    {
                        if (listCanceledOrderKitchenPackage[i].Package.UpdatedDateTime < DateTime.Now.AddHours(-1))
                            _orderKitchenUpdateItemPersistRepository.Delete(listCanceledOrderKitchenPackage[i].Key);
                    }
                }
            }
        }

        /// <summary>
        /// Appends each typed product note to the observation as " &gt; type name". Notes that are
        /// null, or whose type is empty, are skipped. For example, "no salt" with the notes (Add,
        /// cheese) and (null, x) gives "no salt &gt; Add cheese". A null observation with the same
        /// notes gives " &gt; Add cheese".
        /// </summary>
        public Task<string> ConvertProductNotesInObservation(string observation, List<ProductNote> productNotes)
        {
            var tmpObservation = observation;
            if (productNotes != null)
            {
                // Aggregate starts from the observation text and appends the notes in list order;
                // an empty or fully filtered list returns the observation unchanged.
                tmpObservation = productNotes.Where(n => !string.IsNullOrEmpty(n?.ProductNoteType)).Aggregate(tmpObservation, (current, item) => current + " > " + item.ProductNoteType + " " + item.ProductNoteName);
            }

            // The result is computed synchronously; the Task only wraps it, because the callers
            // await this method.
            return Task.FromResult(tmpObservation);
        }

        #endregion

    }
}
