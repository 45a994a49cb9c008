/*
 * Keeps a SignalR client connection to an order hub and turns the hub's pushed orders and
 * notifications into events for the point-of-sale side. Run parses the company id, remembers the
 * bound POS id and builds the connection, registering one handler per hub method before starting
 * it. The hub's "GetConnected" push triggers an acknowledgement that identifies this POS, and
 * order pushes are rebuilt into item lists and raised through the events, with a result
 * notification sent back to the calling client. A closed or failed connection is restarted by
 * ConnectWithRetryAsync, which keeps trying after random 2 to 4 second pauses. All hub traffic
 * goes through one static connection shared by every instance.
 */
namespace Draberix.Solus.Pdv.Application.Services
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Erp.Hub.Model;
    using Microsoft.AspNetCore.SignalR.Client;
    using Solus.Pdv.Application.ViewModels.Models;

    #endregion

    /// <summary>
    /// Subscribers attach to the four events; the service raises them from SignalR handler
    /// callbacks, so handlers run synchronously inside the hub message dispatch.
    /// </summary>
    public class OrderCenterHubService : IOrderCenterHubService
    {
        /// <summary>
        /// Static, so every instance of the service reads and replaces the same connection, and Run
        /// on any instance sees the state left by the others.
        /// </summary>
        private static HubConnection _connection;
        /// <summary>
        /// Filled by int.TryParse in Run and sent in the acknowledgement; it stays 0 until a
        /// successful parse.
        /// </summary>
        private int _companyIdInt;
        private readonly ILogService _logService;
        private readonly IConnectivityService _connectivityService;
        /// <summary>
        /// Kept as a string and parsed to a Guid only when the acknowledgement is sent.
        /// </summary>
        private string _bindedPosId;

        /// <summary>
        /// Raised by ImportOrderCenter with the order exactly as received, only when it has items.
        /// </summary>
        public event Action<OrderCenterModel> CompleteSaleEvent;
        /// <summary>
        /// Raised by PrintOrder after the items are rebuilt and Reprint is set to true.
        /// </summary>
        public event Action<OrderCenterModel> PrintOrderEvent;
        /// <summary>
        /// Shared by CreateOrder and CancelOrder, so subscribers get both through one event.
        /// </summary>
        public event Action<OrderCenterModel> OrderActionEvent;
        /// <summary>
        /// Raised with no payload once per notification whose message marks a placed order.
        /// </summary>
        public event Action NewOrderEvent;

        public OrderCenterHubService(ILogService logService, IConnectivityService connectivityService)
        {
            _logService = logService;
            _connectivityService = connectivityService;
        }

        /// <summary>
        /// Does nothing if a connection already exists in any state but Disconnected, or if
        /// companyId is not an integer; "12" proceeds, while "abc" or null returns with no log and
        /// no connection.
        /// </summary>
        public async Task Run(string companyId, string bindedPosId, string hubUrl)
        {
            if (_connection == null || _connection.State == HubConnectionState.Disconnected)
            {
                // The out parameter writes straight into the field, so the company id is stored
                // only when the parse succeeds.
                if (int.TryParse(companyId, out _companyIdInt))
                {
                    _bindedPosId = bindedPosId;
                    await ConnectToHub(hubUrl);
                }
            }
        }

        /// <summary>
        /// Builds a new connection, wires every hub method to its handler and starts it; handlers
        /// are registered before StartAsync so pushes that arrive right after the start are not
        /// missed.
        /// </summary>
        private async Task ConnectToHub(string hubUrl)
        {
            try
            {
                _connection = new HubConnectionBuilder()
                    .WithUrl(new System.Uri(hubUrl))
                    .Build();

                // The server timeout is twice the keep-alive interval, so the client drops the
                // connection only after roughly two missed server pings.
                _connection.ServerTimeout = TimeSpan.FromSeconds(60);
                _connection.KeepAliveInterval = TimeSpan.FromSeconds(30);

                // The server signals readiness here; the connection id argument is ignored and the
                // POS answers with its company and POS ids.
                _connection.On<string>("GetConnected", async connectionId =>
                {
                    await Acknowledge();
                });

                // Each order handler receives the order plus the caller id, which is passed back
                // so result notifications reach the client that sent the order.
                _connection.On<OrderCenterModel, string>("CreateOrder", async (order, caller) =>
                {
                    await CreateOrder(order, caller);
                });

                _connection.On<OrderCenterModel, string>("PrintOrder", async (order, caller) =>
                {
                    await PrintOrder(order, caller);
                });

                _connection.On<OrderCenterModel, string>("CancelOrder", async (order, caller) =>
                {
                    await CancelOrder(order, caller);
                });

                _connection.On<OrderCenterModel, string>("ImportOrder", async (order, caller) =>
                    {
                        await ImportOrderCenter(order, caller);
                    });

                // A batch of notifications arrives as one list and is handled in a single pass.
                _connection.On<List<OrderCenterNotification>>("GetOrderChangeNotification",
                    async (orderCenterNotification) =>
                    {
                        await GetOrderCenterNotification(orderCenterNotification);
                    });

                // Fires whenever the connection closes, with or without an error, and starts the
                // retry loop.
                _connection.Closed += async error =>
                {
                    await LogError("OrderCenterHubService connection's down. Trying to reconect. " + _connection.ConnectionId, "Connection.Closed").ConfigureAwait(false);
                    await ConnectWithRetryAsync();
                };

                _connection.On<Notification>("GetNotification", notification =>
                {
                    LogHubMessage(notification);
                });

                // Any failure here, such as an unreachable or malformed hub URL, falls to the
                // catch below and enters the same retry loop.
                await _connection.StartAsync();
                _logService.LogException("OrderCenterHubService Connected! " + _connection.ConnectionId, "ConnectToHub");
            }
            catch (Exception e)
            {
                await LogError(e.Message, "Acknowledge");
                await ConnectWithRetryAsync();
            }
        }

        /// <summary>
        /// Identifies this POS to the hub; Guid.Parse throws on a POS id that is not a GUID, and
        /// that exception is caught and passed to LogError.
        /// </summary>
        private async Task Acknowledge()
        {
            try
            {
                await _connection.SendAsync("AcknowledgePos", Convert.ToInt32(_companyIdInt), System.Guid.Parse(_bindedPosId));
            }
            catch (Exception e)
            {
                await LogError(e.ToString());
            }
        }

        private void LogHubMessage(Notification notification)
        {
        }

        /// <summary>
        /// Reports an error back to the hub only when a caller is given and the connection is
        /// Connected; otherwise it does nothing, and send failures are swallowed.
        /// </summary>
        private async Task LogError(string error, string caller = null)
        {
            if (!string.IsNullOrEmpty(caller) && (_connection != null && _connection.State == HubConnectionState.Connected))
            {
                try
                {
                    await _connection.SendAsync("SendNotification",
                        new Notification
                        {
                            Name = "CenterOrderInternalError",
                            Description = error
                        },
                        caller);
                }
                catch
                {
                    //ignored
                }
            }
        }

        /// <summary>
        /// Acts only when the connection is Disconnected; in any other state it just logs, so an
        /// attempt already under way is not started twice.
        /// </summary>
        private async Task ConnectWithRetryAsync()
        {
            if (_connection.State == HubConnectionState.Disconnected)
            {
                try
                {
                    // The connectivity check only writes a log line; the start below is tried
                    // whether or not a network is reported.
                    if (!await _connectivityService.IsConnected())
                    {
                        _logService.LogException("OrderCenterHubService sem conexão de internet!" + _connection.ConnectionId, "ConnectWithRetryAsync");
                    }

                    await _connection.StartAsync();
                    _logService.LogException("OrderCenterHubService Connected!" + _connection.ConnectionId, "ConnectWithRetryAsync");
                }
                catch (Exception ex)
                {
                    // Random.Next(2, 5) excludes the upper bound, so the pause is 2, 3 or 4
                    // seconds.
                    Random random = new Random();
                    var time = random.Next(2, 5);
                    await Task.Delay(time * 1000);
                    _logService.LogException("It wasn't possible to establish a connecting with the OrderCenterHubService: " + ex.Message, "ConnectWithRetryAsync");
                    // Retries by awaiting itself, so the chain keeps going until StartAsync
                    // succeeds or the state leaves Disconnected, with each failed attempt adding
                    // one more nested call.
                    await ConnectWithRetryAsync();
                }
            }
            else
            {
                _logService.LogException("OrderCenterHubService Connected!" + _connection.ConnectionId, "ConnectWithRetryAsync");
            }
        }

        /// <summary>
        /// Rebuilds the order's items into fresh item models, raises OrderActionEvent and tells the
        /// caller the order was created; an order with no items gets a notification and no event.
        /// </summary>
        private async Task CreateOrder(OrderCenterModel order, string caller)
        {
            try
            {
                if (order.Items == null || !order.Items.Any())
                {
                    await _connection.SendAsync("SendNotification",
                        new Erp.Hub.Model.Notification
                        {
                            Name = "CenterOrderOrderWithoutItems",
                            Description = "O pedido não possui itens."
                        },
                      caller);
                    return;
                }

                // Counts combos seen so far; an item with sub-items counts as a combo and bumps it
                // before its own ComboId is taken.
                var comboIdCount = 0;
                var orderItems = new List<OrderCenterItemModel>();

                foreach (var orderItem in order.Items)
                {
                    // Example: items A (no sub-items), B (combo), C (no sub-items), D (combo) get
                    // ComboIds 0, 1, 1 and 2, so a plain item carries the number of the last combo
                    // before it.
                    if (orderItem.SubItems != null && orderItem.SubItems.Any())
                    {
                        comboIdCount++;
                    }

                    // Copied into a local so the sub-item Select lambda captures this item's
                    // number rather than the counter.
                    var count = comboIdCount;

                    // Printer lists are copied with ToList, but sub-items use Select without
                    // ToList, so their projection runs only when SubItems is enumerated.
                    orderItems.Add(new OrderCenterItemModel
                    {
                        Quantity = orderItem.Quantity,
                        SellValue = orderItem.SellValue,
                        TotalValue = orderItem.TotalValue,
                        Observations = orderItem.Observations,
                        IsCombo = orderItem.SubItems != null && orderItem.SubItems.Any(),
                        AdditionValue = orderItem.AdditionValue,
                        DiscountValue = orderItem.DiscountValue,
                        Id = orderItem.Id,
                        Name = orderItem.Name,
                        ProductBarcode = orderItem.ProductBarcode,
                        ComboId = count,
                        ComboName = orderItem.ComboName,
                        OwnerProductId = orderItem.OwnerProductId,
                        SubItemsValue = orderItem.SubItemsValue,
                        GrossValue = orderItem.GrossValue,
                        Printers = orderItem.Printers?.Select(n => new ProductPrinter
                        {
                            Id = n.Id,
                            IpAddress = n.IpAddress,
                            MonitorCode = n.MonitorCode,
                            PrinterName = n.PrinterName,
                            OrderOriginName = n.OrderOriginName,
                            Port = n.Port,
                            PrinterId = n.PrinterId,
                            PrinterModelIsPanel = n.PrinterModelIsPanel,
                            PrinterModelName = n.PrinterModelName,
                            PrinterTypeName = n.PrinterTypeName,
                            WindowsPrinterName = n.WindowsPrinterName
                        }).ToList(),
                        IsSplitOnSale = orderItem.IsSplitOnSale,
                        SubItems = orderItem.SubItems?.Select(s => new OrderCenterItemModel
                        {
                            Quantity = s.Quantity,
                            SellValue = s.SellValue,
                            TotalValue = s.TotalValue,
                            Observations = s.Observations,
                            IsCombo = false,
                            AdditionValue = s.AdditionValue,
                            DiscountValue = s.DiscountValue,
                            Id = s.Id,
                            Name = s.Name,
                            ProductBarcode = s.ProductBarcode,
                            ComboId = count,
                            ComboName = orderItem.Name,
                            OwnerProductId = orderItem.Id,
                            GrossValue = orderItem.GrossValue,
                            Printers = s.Printers?.Select(n => new ProductPrinter
                            {
                                Id = n.Id,
                                IpAddress = n.IpAddress,
                                MonitorCode = n.MonitorCode,
                                PrinterName = n.PrinterName,
                                OrderOriginName = n.OrderOriginName,
                                Port = n.Port,
                                PrinterId = n.PrinterId,
                                PrinterModelIsPanel = n.PrinterModelIsPanel,
                                PrinterModelName = n.PrinterModelName,
                                PrinterTypeName = n.PrinterTypeName,
                                WindowsPrinterName = n.WindowsPrinterName
                            }).ToList(),
                            IsSplitOnSale = s.IsSplitOnSale
                        })
                    });
                }

                // The received order is given Reprint false and the rebuilt items before it is
                // raised.
                OrderCenterModel orderCenter = order;
                orderCenter.Reprint = false;
                orderCenter.Items = orderItems;

                // Subscribers run before the confirmation is sent, and an exception thrown by one
                // goes to the catch, so the caller gets an error notification instead.
                OrderActionEvent?.Invoke(orderCenter);

                _logService.LogException($"OrderCenterHubService - {order.PlatformName}, {order.ShortIntegrationId}", "CreateOrder");

                // Sent only after the event returns; a null caller id still reaches the hub as the
                // target argument.
                await _connection.SendAsync("SendNotification",
                    new Erp.Hub.Model.Notification
                    {
                        Name = "CenterOrderOrderCreated",
                        Description = "Pedido realizado com sucesso!"
                    },
                    caller);
            }
            catch (Exception e)
            {
                await LogError(e.ToString(), caller);
            }
        }

        /// <summary>
        /// Same item rebuild and combo numbering as CreateOrder, but the order is marked Reprint
        /// true, logged first and raised through PrintOrderEvent.
        /// </summary>
        private async Task PrintOrder(OrderCenterModel order, string caller)
        {
            try
            {
                if (order.Items == null || !order.Items.Any())
                {
                    await _connection.SendAsync("SendNotification",
                        new Erp.Hub.Model.Notification
                        {
                            Name = "CenterOrderOrderWithoutItems",
                            Description = "O pedido não possui itens."
                        },
                        caller);
                    return;
                }

                var comboIdCount = 0;
                var orderItems = new List<OrderCenterItemModel>();

                foreach (var orderItem in order.Items)
                {
                    if (orderItem.SubItems != null && orderItem.SubItems.Any())
                    {
                        comboIdCount++;
                    }

                    var count = comboIdCount;

                    orderItems.Add(new OrderCenterItemModel
                    {
                        Quantity = orderItem.Quantity,
                        SellValue = orderItem.SellValue,
                        TotalValue = orderItem.TotalValue,
                        Observations = orderItem.Observations,
                        IsCombo = orderItem.SubItems != null && orderItem.SubItems.Any(),
                        AdditionValue = orderItem.AdditionValue,
                        DiscountValue = orderItem.DiscountValue,
                        Id = orderItem.Id,
                        Name = orderItem.Name,
                        ProductBarcode = orderItem.ProductBarcode,
                        ComboId = count,
                        ComboName = orderItem.ComboName,
                        OwnerProductId = orderItem.OwnerProductId,
                        SubItemsValue = orderItem.SubItemsValue,
                        GrossValue = orderItem.GrossValue,
                        Printers = orderItem.Printers?.Select(n => new ProductPrinter
                        {
                            Id = n.Id,
                            IpAddress = n.IpAddress,
                            MonitorCode = n.MonitorCode,
                            PrinterName = n.PrinterName,
                            OrderOriginName = n.OrderOriginName,
                            Port = n.Port,
                            PrinterId = n.PrinterId,
                            PrinterModelIsPanel = n.PrinterModelIsPanel,
                            PrinterModelName = n.PrinterModelName,
                            PrinterTypeName = n.PrinterTypeName,
                            WindowsPrinterName = n.WindowsPrinterName
                        }).ToList(),
                        IsSplitOnSale = orderItem.IsSplitOnSale,
                        SubItems = orderItem.SubItems?.Select(s => new OrderCenterItemModel
                        {
                            Quantity = s.Quantity,
                            SellValue = s.SellValue,
                            TotalValue = s.TotalValue,
                            Observations = s.Observations,
                            IsCombo = false,
                            AdditionValue = s.AdditionValue,
                            DiscountValue = s.DiscountValue,
                            Id = s.Id,
                            Name = s.Name,
                            ProductBarcode = s.ProductBarcode,
                            ComboId = count,
                            ComboName = orderItem.Name,
                            OwnerProductId = orderItem.Id,
                            GrossValue = orderItem.GrossValue,
                            Printers = s.Printers?.Select(n => new ProductPrinter
                            {
                                Id = n.Id,
                                IpAddress = n.IpAddress,
                                MonitorCode = n.MonitorCode,
                                PrinterName = n.PrinterName,
                                OrderOriginName = n.OrderOriginName,
                                Port = n.Port,
                                PrinterId = n.PrinterId,
                                PrinterModelIsPanel = n.PrinterModelIsPanel,
                                PrinterModelName = n.PrinterModelName,
                                PrinterTypeName = n.PrinterTypeName,
                                WindowsPrinterName = n.WindowsPrinterName
                            }).ToList(),
                            IsSplitOnSale = s.IsSplitOnSale
                        })
                    });
                }

                OrderCenterModel orderCenter = order;
                // Set to true here, where CreateOrder sets it to false, so subscribers can tell a
                // print request from a new order.
                orderCenter.Reprint = true;
                orderCenter.Items = orderItems;

                _logService.LogException($"OrderCenterHubService - {order.PlatformName}, {order.ShortIntegrationId}", "PrintOrder");

                PrintOrderEvent?.Invoke(orderCenter);

                await _connection.SendAsync("SendNotification",
                    new Erp.Hub.Model.Notification
                    {
                        Name = "CenterOrderOrderCreated",
                        Description = "Pedido enviado para impressão com sucesso!"
                    },
                    caller);
            }
            catch (Exception e)
            {
                await LogError(e.ToString(), caller);
            }
        }

        /// <summary>
        /// Same item rebuild as CreateOrder, raised through OrderActionEvent; Reprint is left as
        /// received.
        /// </summary>
        private async Task CancelOrder(OrderCenterModel order, string caller)
        {
            try
            {
                if (order.Items == null || !order.Items.Any())
                {
                    await _connection.SendAsync("SendNotification",
                        new Erp.Hub.Model.Notification
                        {
                            Name = "CenterOrderOrderWithoutItems",
                            Description = "O pedido não possui itens."
                        },
                        caller);
                    return;
                }

                var comboIdCount = 0;
                var orderItems = new List<OrderCenterItemModel>();

                foreach (var orderItem in order.Items)
                {
                    if (orderItem.SubItems != null && orderItem.SubItems.Any())
                    {
                        comboIdCount++;
                    }

                    var count = comboIdCount;

                    orderItems.Add(new OrderCenterItemModel
                    {
                        Quantity = orderItem.Quantity,
                        SellValue = orderItem.SellValue,
                        TotalValue = orderItem.TotalValue,
                        Observations = orderItem.Observations,
                        IsCombo = orderItem.SubItems != null && orderItem.SubItems.Any(),
                        AdditionValue = orderItem.AdditionValue,
                        DiscountValue = orderItem.DiscountValue,
                        Id = orderItem.Id,
                        Name = orderItem.Name,
                        ProductBarcode = orderItem.ProductBarcode,
                        ComboId = count,
                        ComboName = orderItem.ComboName,
                        OwnerProductId = orderItem.OwnerProductId,
                        SubItemsValue = orderItem.SubItemsValue,
                        GrossValue = orderItem.GrossValue,
                        Printers = orderItem.Printers?.Select(n => new ProductPrinter
                        {
                            Id = n.Id,
                            IpAddress = n.IpAddress,
                            MonitorCode = n.MonitorCode,
                            PrinterName = n.PrinterName,
                            OrderOriginName = n.OrderOriginName,
                            Port = n.Port,
                            PrinterId = n.PrinterId,
                            PrinterModelIsPanel = n.PrinterModelIsPanel,
                            PrinterModelName = n.PrinterModelName,
                            PrinterTypeName = n.PrinterTypeName,
                            WindowsPrinterName = n.WindowsPrinterName
                        }).ToList(),
                        IsSplitOnSale = orderItem.IsSplitOnSale,
                        SubItems = orderItem.SubItems?.Select(s => new OrderCenterItemModel
                        {
                            Quantity = s.Quantity,
                            SellValue = s.SellValue,
                            TotalValue = s.TotalValue,
                            Observations = s.Observations,
                            IsCombo = false,
                            AdditionValue = s.AdditionValue,
                            DiscountValue = s.DiscountValue,
                            Id = s.Id,
                            Name = s.Name,
                            ProductBarcode = s.ProductBarcode,
                            ComboId = count,
                            ComboName = orderItem.Name,
                            OwnerProductId = orderItem.Id,
                            GrossValue = orderItem.GrossValue,
                            Printers = s.Printers?.Select(n => new ProductPrinter
                            {
                                Id = n.Id,
                                IpAddress = n.IpAddress,
                                MonitorCode = n.MonitorCode,
                                PrinterName = n.PrinterName,
                                OrderOriginName = n.OrderOriginName,
                                Port = n.Port,
                                PrinterId = n.PrinterId,
                                PrinterModelIsPanel = n.PrinterModelIsPanel,
                                PrinterModelName = n.PrinterModelName,
                                PrinterTypeName = n.PrinterTypeName,
                                WindowsPrinterName = n.WindowsPrinterName
                            }).ToList(),
                            IsSplitOnSale = s.IsSplitOnSale
                        })
                    });
                }

                // Only Items is replaced, so every other field reaches subscribers as sent by the
                // hub.
                OrderCenterModel orderCenter = order;
                orderCenter.Items = orderItems;

                OrderActionEvent?.Invoke(orderCenter);

                await _connection.SendAsync("SendNotification",
                    new Erp.Hub.Model.Notification
                    {
                        Name = "CenterOrderOrderCreated",
                        Description = "Pedido cancelado com sucesso!"
                    },
                    caller);
            }
            catch (Exception e)
            {
                await LogError(e.ToString(), caller);
            }
        }

        /// <summary>
        /// Passes the order on unchanged for sale completion; unlike the other order handlers it
        /// has no try/catch and sends no success notification.
        /// </summary>
        private async Task ImportOrderCenter(OrderCenterModel orderCenter, string caller)
        {
            // An order with no items is answered with a notification named after this handler
            // rather than the name the other handlers use.
            if (orderCenter.Items == null || !orderCenter.Items.Any())
            {
                await _connection.SendAsync("SendNotification",
                    new Notification
                    {
                        Name = "ImportOrderCenter",
                        Description = "O pedido não possui itens."
                    },
                    caller);
            }
            else
            {
                CompleteSaleEvent?.Invoke(orderCenter);
            }
        }

        /// <summary>
        /// A null list or a notification with a null Message throws here, since nothing checks for
        /// either.
        /// </summary>
        private async Task GetOrderCenterNotification(List<OrderCenterNotification> orderCenterNotifications)
        {
            foreach (var orderCenterNotification in orderCenterNotifications)
            {
                // Matching ignores case; "XOrderPlaced" raises NewOrderEvent, while a message that
                // also contains "diskdelivery" in any case does not.
                if (orderCenterNotification.Message.ToUpper().Contains("ORDERPLACED") && !orderCenterNotification.Message.ToUpper().Contains("DISKDELIVERY"))
                {
                    NewOrderEvent?.Invoke();
                    continue;
                }

                // Messages that did not match the placed-order test are compared here by exact,
                // case-sensitive name.
                switch (orderCenterNotification.Message)
                {
                    case "FoodIntegrationIfoodOrderCancelled":
                        continue;
                    case "FoodIntegrationDeliveryServiceOrderCancelled":
                        continue;
                    case "FoodIntegrationIfoodOrderConcluded":
                    case "FoodIntegrationIfoodStatusChanged":
                        continue;
                    case "FoodIntegrationIfoodDriverRequestSucceed":
                        continue;
                    case "FoodIntegrationIfoodDriverRequestFailed":
                        continue;
                    case "FoodIntegrationIfoodCancellationRequestFailed":
                        continue;
                    case "FoodIntegrationIfoodConsumerCancellationRequested":
                        continue;
                    case "FoodIntegrationIfoodStoreCancellationRequested":
                        continue;
                }
            }
        }
    }
}
