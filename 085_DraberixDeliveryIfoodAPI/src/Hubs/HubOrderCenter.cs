/*
 * Connects this service to a SignalR hub and turns hub messages into local order operations.
 * InitializeHubAsync reads the hub URL from app settings and the company id from the database,
 * registers the message handlers and then starts the connection, retrying every five seconds; a
 * closed connection re-enters the same retry loop. Create, print and cancel messages each run one
 * operation on the order and report the outcome through ChangeOrderIntegrationStatus, where an
 * empty message means success. ConvertDomainModel and GetItems map the hub order onto a
 * DeliveryOrder, changing combo sub-item prices and quantities in place on the incoming order.
 */
using Draberix.Delivery.Ifood.API.Contracts;
using Draberix.Delivery.Ifood.Application.Contracts;
using Draberix.Delivery.Ifood.Application.Model;
using Draberix.Delivery.Ifood.Application.Services;
using Draberix.Erp.Hub.Model;
using Draberix.Erp.Hub.Model.OrderCenter;
using Draberix.Framework.Core.Helpers;
using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace Draberix.Delivery.Ifood.API.Hubs
{
    public class HubOrderCenter : IHubOrderCenter
    {
        private readonly IDataRepositoryService _dataRepositoryService;
        private readonly IExceptionHandlerExtensions _exceptionHandler;
        private readonly IDeliveryServiceApplication _deliveryServiceApplication;
        private readonly IOrderCenterIntegrationApplication _orderCenterIntegrationApplication;

        /// <summary>
        /// Set during initialization from the first company row and read later by the GetConnected
        /// handler, which sends it to the hub.
        /// </summary>
        private int _companyId;

        public HubOrderCenter(IDataRepositoryService dataRepositoryService,
                              IExceptionHandlerExtensions exceptionHandler,
                              IDeliveryServiceApplication deliveryServiceApplication,
                              IOrderCenterIntegrationApplication orderCenterIntegrationApplication)
        {
            _dataRepositoryService = dataRepositoryService;
            _exceptionHandler = exceptionHandler;
            _deliveryServiceApplication = deliveryServiceApplication;
            _orderCenterIntegrationApplication = orderCenterIntegrationApplication;
        }

        public async Task InitializeHubAsync()
        {
            HubConnection connection = null;

            // The whole setup is retried every five seconds while settings lookup, the database
            // check or the company query throws; the loop ends only by reaching the break.
            while (true)
            {
                try
                {
                    // The settings key gets a "Dev" suffix when a debugger is attached, so
                    // "IfoodServiceUrlDev" is read instead of "IfoodServiceUrl".
                    string appSettingsTag = "IfoodServiceUrl" + (Debugger.IsAttached ? "Dev" : "");
                    string serviceUrl = ConfigurationManager.AppSettings[appSettingsTag];

                    _dataRepositoryService.TestServerConnection();
                    // FirstOrDefault on an int sequence gives 0 when the table has no rows, which
                    // the check below treats as no company.
                    _companyId = _dataRepositoryService.Query<int>($"select ID_EMPRESA from EMPRESA").FirstOrDefault();

                    // When the URL is blank or no company id was found, nothing is connected and
                    // the loop still exits through the break below.
                    if (!string.IsNullOrWhiteSpace(serviceUrl) && _companyId > 0)
                    {
                        connection = new HubConnectionBuilder()
                                                .WithUrl(new Uri(serviceUrl))
                                                .Build();

                        //timeout for 60 secs, and sends a ping to the server every 30 secs, it means the server will be able to reply up to 2 pings
                        connection.ServerTimeout = TimeSpan.FromSeconds(60);
                        connection.KeepAliveInterval = TimeSpan.FromSeconds(30);

                        // The handlers capture the connection local and the instance fields, so
                        // they act on the same company id and services for the life of the
                        // connection.
                        connection.On<OrderCenterOrder, string>("CreateOrder", async (OrderCenterOrder order, string senderConnectionId) =>
                        {
                            string message = await SaveDeliveryOrder(order);
                            await ChangeOrderIntegrationStatus(order.Id, message);
                        });

                        // Print uses the same status callback as create, so a print that falls
                        // back to saving reports the save result.
                        connection.On<OrderCenterOrder, string>("PrintOrder", async (OrderCenterOrder order, string senderConnectionId) =>
                        {
                            string message = await PrintOrder(order);
                            await ChangeOrderIntegrationStatus(order.Id, message);
                        });

                        connection.On<OrderCenterOrder, string>("CancelOrder", async (OrderCenterOrder order, string senderConnectionId) =>
                        {
                            string message = await CancelDeliveryOrder(order);
                            await ChangeOrderIntegrationStatus(order.Id, message);
                        });

                        connection.On<Notification>("GetNotification", (Notification notification) =>
                        {
                            _exceptionHandler.LogException($"Message received from Hub: {notification.Description}", "GetNotification");
                        });
                        
                        // The hub calls this after connecting, and the reply identifies this
                        // service to the hub by the company id.
                        connection.On<string>("GetConnected", async (string connectionId) =>
                        {
                            await connection.SendAsync("AcknowledgeCompanyService", _companyId);
                        });

                        // Reconnecting reuses the same connection object, so every handler
                        // registered above stays in place after the restart.
                        connection.Closed += async (error) =>
                        {
                            _exceptionHandler.LogException($"Hub's connection's down. Trying to reconect.", "Connection.Closed");
                            await ConnectWithRetryAsync(connection);
                        };

                        await ConnectWithRetryAsync(connection);
                    }

                    // Reached after ConnectWithRetryAsync returns, which happens only once
                    // StartAsync succeeds, or when the settings or company check above failed.
                    break;
                }
                catch (Exception ex)
                {
                    _exceptionHandler.LogException($"It wasn't possible to establish a connecting with the Hub: {ex.Message}", "InitializeHubAsync");
                    await Task.Delay(5000);
                }
            }
        }

        /// <summary>
        /// Loops until StartAsync succeeds, waiting five seconds after each failure, so the only
        /// possible result is true and the caller waits until the hub is reachable.
        /// </summary>
        private async Task<bool> ConnectWithRetryAsync(HubConnection connection)
        {
            while (true)
            {
                try
                {
                    await connection.StartAsync();
                    _exceptionHandler.LogException("Hub Connected!", "ConnectWithRetryAsync");
                    return true;
                }
                catch (Exception ex)
                {
                    _exceptionHandler.LogException($"It wasn't possible to establish a connecting with the Hub: {ex.Message}", "ConnectWithRetryAsync");
                    await Task.Delay(5000);
                }
            }
        }

        /// <summary>
        /// Returns an empty string on success; otherwise the text SaveSaleOrder wrote into the
        /// message, or a message built from the exception, which is also logged.
        /// </summary>
        private async Task<string> SaveDeliveryOrder(OrderCenterOrder order)
        {
            string message = "";

            try
            {
                DeliveryOrder deliveryOrder = ConvertDomainModel(order);
                // The message is passed by reference so SaveSaleOrder can fill in the failure
                // reason returned to the hub.
                bool success = await _deliveryServiceApplication.SaveSaleOrder(deliveryOrder, ref message);

                if (!success)
                {
                    return message;
                }

                deliveryOrder = null;
            }
            catch (Exception ex)
            {
                message = $"Pedido não pode integrado ao sistema devido ao seguinte erro: {ex.Message}";
                _exceptionHandler.LogException(ex, nameof(SaveDeliveryOrder));
                return message;
            }

            return message;
        }

        /// <summary>
        /// Cancellation goes through UpdateSaleOrder with the flag set to true, and the message
        /// follows the same empty-on-success rule as saving.
        /// </summary>
        private async Task<string> CancelDeliveryOrder(OrderCenterOrder order)
        {
            string message = "";

            try
            {
                DeliveryOrder deliveryOrder = ConvertDomainModel(order);
                bool success = await _deliveryServiceApplication.UpdateSaleOrder(deliveryOrder, true, ref message);

                if (!success)
                {
                    return message;
                }

                deliveryOrder = null;
            }
            catch (Exception ex)
            {
                message = $"Pedido não pode ser cancelado devido ao seguinte erro: {ex.Message}";
                _exceptionHandler.LogException(ex, nameof(CancelDeliveryOrder));
                return message;
            }

            return message;
        }

        /// <summary>
        /// Prints by the order's integration id and, when printing does not succeed, saves the
        /// order instead, so the returned message comes from the save rather than from the print.
        /// </summary>
        private async Task<string> PrintOrder(OrderCenterOrder order)
        {
            string message = "";

            try
            {
                // The platform code is uppercased only when present, so a null code is passed
                // through as null.
                bool success = await _deliveryServiceApplication.PrintSaleOrder(order.IntegrationId, ref message, order.PlatformCode?.ToUpper(), order.PrintsOnRemotePrinters);

                if (!success)
                {
                    message = await SaveDeliveryOrder(order);
                }
            }
            catch (Exception ex)
            {
                message = $"Pedido não pode ser impresso devido ao seguinte erro: {ex.Message}";
                _exceptionHandler.LogException(ex, nameof(PrintOrder));
                return message;
            }

            return message;
        }

        /// <summary>
        /// IsIntegrated is true exactly when the message is empty, so any text returned by the
        /// operations marks the order as not integrated.
        /// </summary>
        private async Task ChangeOrderIntegrationStatus(Guid orderId, string message)
        {
            OrderCenterIntegrationRequest orderCenter = new OrderCenterIntegrationRequest()
            {
                Id = orderId,
                IsIntegrated = message == "",
                Message = message
            };

            await _orderCenterIntegrationApplication.ChangeOrderIntegrationStatus(orderCenter);
        }

        private DeliveryOrder ConvertDomainModel(OrderCenterOrder order)
        {
            // For each combo that has sub-items with an addition value, those sub-items take the
            // highest sell value in the combo; sub-items priced 10, 15 and 0 where the last has an
            // addition become 10, 15 and 15. This changes the incoming order objects themselves.
            foreach (OrderCenterOrder.OrderCenterOrderItem combo in order.Items.Where(i => i.SubItems != null && i.SubItems.Any(s => s.AdditionValue > 0)))
            {
                double valueMaxComboItem = combo.SubItems.Max(m => m.SellValue);

                foreach (OrderCenterOrder.OrderCenterOrderItem comboItem in combo.SubItems.Where(s => s.AdditionValue > 0))
                {
                    comboItem.SellValue = valueMaxComboItem;
                }
            }

            DeliveryOrder deliveryOrder = new DeliveryOrder
            {
                IFoodCode = order.IntegrationId,
                IFoodShortCode = order.ShortIntegrationId,
                EmissionDate = TimeZoneInfo.ConvertTimeFromUtc(order.CreatedOn, TimeZoneInfo.Local),
                EmissionTime = (order.OrderDate.Kind == DateTimeKind.Utc) ? TimeZoneInfo.ConvertTimeFromUtc(order.OrderDate, TimeZoneInfo.Local) : order.OrderDate,
                DeliveryDateTime = (order.DeliveryDate.Kind == DateTimeKind.Utc) ? TimeZoneInfo.ConvertTimeFromUtc(order.DeliveryDate, TimeZoneInfo.Local) : order.DeliveryDate,
                Status = order.StatusCode,
                TotalValue = Convert.ToDecimal(order.TotalValue),
                DeliveryFeeValue = Convert.ToDecimal(order.DeliveryFee),
                Type = order.IsToGo ? "TOGO" : "DELIVERY",
                PlatformCode = order.PlatformCode.ToUpper(),
                IsOrderCenter = true
            };

            if (order.OrderCustomer != null)
            {
                deliveryOrder.Client = new DeliveryOrderClient
                {
                    CODCLI_IFOOD = order.OrderCustomer.Code,
                    FANTASIA = order.OrderCustomer.Name,
                    RAZAOSOCIAL = order.OrderCustomer.Name,
                    EMAIL = order.OrderCustomer.Email,
                    CELULAR = order.OrderCustomer.Phone,
                    DOCCLI_IFOOD = order.OrderCustomer.Document,
                };

                if (order.DeliveryAddress != null)
                {
                    deliveryOrder.Client.ENDERECO = order.DeliveryAddress.StreetName;
                    deliveryOrder.Client.NRCASA = order.DeliveryAddress.StreetNumber;
                    deliveryOrder.Client.BAIRRO = order.DeliveryAddress.Neighborhood;
                    deliveryOrder.Client.CIDADE = order.DeliveryAddress.City;
                    deliveryOrder.Client.ESTADO = order.DeliveryAddress.State;
                    deliveryOrder.Client.CEP = order.DeliveryAddress.PostalCode;

                    if (!string.IsNullOrEmpty(order.DeliveryAddress.Complement))
                    {
                        deliveryOrder.Client.COMPLEMENTO = order.DeliveryAddress.Complement;
                    }

                    if (!string.IsNullOrEmpty(order.DeliveryAddress.Reference))
                    {
                        // The reference is appended to an existing complement: "Apt 3" and "near
                        // park" give "Apt 3 - REF.: near park"; with no complement the field holds
                        // only the reference.
                        deliveryOrder.Client.COMPLEMENTO = (!string.IsNullOrEmpty(deliveryOrder.Client.COMPLEMENTO) ? deliveryOrder.Client.COMPLEMENTO + " - REF.: " : "") + order.DeliveryAddress.Reference;
                    }
                }
            }

            if (order.PaymentForms != null)
            {
                deliveryOrder.DeliveryOrderPayments = new List<DeliveryOrderPayment>();

                foreach (OrderCenterOrder.OrderCenterOrderPaymentForm paymentForm in order.PaymentForms)
                {
                    deliveryOrder.DeliveryOrderPayments.Add(new DeliveryOrderPayment
                    {
                        Name = paymentForm.Code?.ToUpper() == "CUPOM" ? "CUPOM" : paymentForm.Name,
                        TotalPaid = Convert.ToDecimal(paymentForm.Value + paymentForm.ChangeValue),
                        Value = Convert.ToDecimal(paymentForm.Value),
                        IsOnlinePayment = paymentForm.IsPrepaid
                    });
                }
            }

            if (order.Items != null)
            {
                List<DeliveryOrderItem> items = new List<DeliveryOrderItem>();
                GetItems(order.Items.ToList(), ref items, deliveryOrder.PlatformCode);
                deliveryOrder.Items = items;
            }

            return deliveryOrder;
        }

        private void GetItems(List<OrderCenterOrder.OrderCenterOrderItem> itemsToAdd, ref List<DeliveryOrderItem> items, string platformCode)
        {
            // Counters are local to one call, so combo ids restart at 1 for each order; items that
            // are not combos get 0 for both.
            int fractionedComboId = 0;
            int comboId = 0;

            foreach (OrderCenterOrder.OrderCenterOrderItem item in itemsToAdd)
            {
                if (item.SubItems != null && item.SubItems.Any())
                {
                    bool splitOnSale = false;

                    if (item.Quantity > 1)
                    {
                        // The split-on-sale check uses the first sub-item's barcode when that
                        // sub-item has the same name as the combo, and the combo's own barcode
                        // otherwise. It is only queried when the quantity is above 1, and it
                        // blocks on the task result.
                        string barcode = item.SubItems.First().Name == item.Name ? item.SubItems.First().ProductBarcode : item.ProductBarcode;

                        splitOnSale = _deliveryServiceApplication.ProductIsSplitOnSale(barcode).Result;
                    }

                    bool isFractioned = item.SubItems.Any(n => n.Quantity % 1 != 0);

                    // A fractioned or split combo is repeated once per unit: quantity 3 split on
                    // sale gives repeat 3, comboQuantity 1 and item quantity 1, while quantity 3
                    // not split gives repeat 1, comboQuantity 3 and item quantity 3.
                    double repeat = isFractioned || splitOnSale ? item.Quantity : 1;
                    double comboQuantity = repeat > 1 ? 1 : item.Quantity;
                    
                    item.Quantity = item.Quantity / repeat;

                    int notZero = 0;
                    // Each sub-item priced at zero or below is raised to 0.01 and counted, so the
                    // combo total can be rebalanced on the most expensive sub-item.
                    foreach (OrderCenterOrder.OrderCenterOrderItem subItem in item.SubItems)
                    {
                        if (subItem.SellValue <= 0)
                        {
                            subItem.SellValue = 0.01;
                            notZero++;
                        }
                    }

                    OrderCenterOrder.OrderCenterOrderItem productHigherValue = item.SubItems.OrderByDescending(n => n.SellValue).FirstOrDefault();
                    // The highest-priced sub-item gives back the added cents: sub-items of 20, 0
                    // and 0 with item quantity 1 become 19.98, 0.01 and 0.01. The combo has at
                    // least one sub-item here, so a match is found.
                    item.SubItems.FirstOrDefault(n => productHigherValue != null && n.Id == productHigherValue.Id).SellValue -= (0.01 * notZero) * item.Quantity;

                    // The loop runs while i is below repeat, so a fractioned quantity of 2.5
                    // produces three passes and 0.5 produces one.
                    for (int i = 0; i < repeat; i++)
                    {
                        if (isFractioned)
                        {
                            // Fractioned combos advance both counters, so a FractionedComboId of 0
                            // marks a combo that is not fractioned.
                            fractionedComboId++;
                            comboId++;

                            // Fractioned sub-items keep their own quantities; only the combo rows
                            // are repeated.
                            foreach (OrderCenterOrder.OrderCenterOrderItem subItem in item.SubItems)
                            {
                                items.Add(ConvertItem(subItem, fractionedComboId, comboId, item.Name, item.Observations, comboQuantity));
                            }
                        }
                        else
                        {
                            comboId++;

                            foreach (OrderCenterOrder.OrderCenterOrderItem subItem in item.SubItems)
                            {
                                if (subItem.ProductBarcode == item.ProductBarcode)
                                {
                                    // The sub-item carrying the combo's own barcode takes over the
                                    // combo's observations.
                                    subItem.Observations = item.Observations;
                                }

                                // Sub-items are the same objects on every pass, but comboQuantity
                                // is 1 whenever repeat is above 1, so later passes leave
                                // quantities unchanged; with repeat 1 the sub-item quantity is
                                // scaled once by the combo quantity.
                                subItem.Quantity *= comboQuantity;

                                items.Add(ConvertItem(subItem, 0, comboId, item.Name, item.Observations, comboQuantity));
                            }
                        }
                    }
                }
                else
                {
                    // Plain items carry no combo ids, name, observation or quantity, so they are
                    // not grouped with any combo.
                    items.Add(ConvertItem(item, 0, 0, null, null, 0));
                }
            }
        }

        /// <summary>
        /// Builds a new DeliveryOrderItem from the current values of the source item, normalizing
        /// accents in the names and uppercasing observations and the combo name, with nulls passed
        /// through the null-conditional calls.
        /// </summary>
        private static DeliveryOrderItem ConvertItem(OrderCenterOrder.OrderCenterOrderItem item, int fractionedComboId, int comboId, string comboName, string comboObs, double comboQuantity)
        {
            return new DeliveryOrderItem
            {
                Barcode = item.ProductBarcode,
                Description = StringHelper.NormalizeAccentedChars(item.Name),
                Observation = StringHelper.NormalizeAccentedChars(item.Observations?.ToUpper()),
                Quantity = Convert.ToDecimal(item.Quantity),
                SellPrice = Convert.ToDecimal(item.SellValue),
                FractionedComboId = fractionedComboId,
                ComboName = StringHelper.NormalizeAccentedChars(comboName?.ToUpper()),
                ComboId = comboId,
                ComboObservation = StringHelper.NormalizeAccentedChars(comboObs?.ToUpper()),
                ComboQuantity = Convert.ToDecimal(comboQuantity)
            };
        }
    }
}
