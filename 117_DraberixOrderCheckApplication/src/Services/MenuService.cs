/*
 * Bridges a company's order-check register and a SignalR hub: once Run has connected, hub messages
 * about tables and order checks go to private handlers that load the check through
 * IOrderCheckServiceApplication, validate it, post any change back and answer the requesting
 * client by its caller id with SendNotification, SendOrderCheck or SendOrderCheckStatus. Run has
 * to finish first, because it fills _companyId, _company and _serviceCharges, which the handlers
 * read. The HubConnection is static, so all instances share one connection and only a Run that
 * finds it missing or disconnected rebuilds it. Dropped or failed connections are restarted by
 * ConnectWithRetryAsync, which waits a random two to four seconds between attempts. Each handler
 * turns the incoming password into plain text the same way before comparing it with the table
 * password, a customer document prefix or fixed literals.
 */
using Draberix.Erp.Hub.Model;
using Draberix.Erp.Hub.Model.MenuService;
using Draberix.OrderCheck.Application.Contracts;
using Draberix.OrderCheck.Application.Enums;
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Application.RequestModels;
using Draberix.OrderCheck.Core.Helper;
using Draberix.Solus.Pdv.Core.Validators;
using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Order = Draberix.OrderCheck.Application.Model.Order;

namespace Draberix.OrderCheck.Application.Services
{
    /// <summary>
    /// Implements IMenuService; the only public entry that starts work is Run, and everything else
    /// is reached through the hub callbacks that ConnectToHub registers or through the public
    /// helpers ConvertOrderCheckListRequest and CloneItens.
    /// </summary>
    public class MenuService : IMenuService
    {
        /// <summary>
        /// Written by int.TryParse in Run and compared against the CompanyId of incoming orders and
        /// tables; stays 0 until a Run call actually reaches the parse.
        /// </summary>
        private int _companyId;
        /// <summary>
        /// Static, so it is shared by every MenuService instance: Run in a second instance sees a
        /// live connection and skips setup, and all handlers reply through this same connection.
        /// </summary>
        private static HubConnection _connection;

        private readonly IOrderCheckServiceApplication _orderCheckServiceApplication;
        private readonly IConnectivityService _connectivityService;
        private readonly IUtility _utility;
        private readonly IEncryptionValidator _encryptionValidator;
        private readonly ILogService _logService;
        private readonly IServiceChargesService _serviceChargesService;
        /// <summary>
        /// Loaded by Run after the connection starts; CreateOrder, UpdateOrderCheckStatus,
        /// GetOrderCheck, TransferItems and ConvertOrderCheckListRequest read
        /// _company.Parameterization directly, so they expect Run to have completed.
        /// </summary>
        private CompanyModel _company;
        /// <summary>
        /// Fetched once in Run and handed unchanged to the payment request built by CloseTab.
        /// </summary>
        private IEnumerable<ServiceChargeModel> _serviceCharges;

        /// <summary>
        /// Only stores the injected services; no connection, company or charge data exists until
        /// Run is called.
        /// </summary>
        public MenuService(IConnectivityService connectivityService, IOrderCheckServiceApplication orderCheckServiceApplication,
            IUtility utility, IEncryptionValidator encryptionValidator, ILogService logService,
            IServiceChargesService serviceChargesService)
        {
            _orderCheckServiceApplication = orderCheckServiceApplication;
            _utility = utility;
            _encryptionValidator = encryptionValidator;

            _connectivityService = connectivityService;
            _logService = logService;
            _serviceChargesService = serviceChargesService;
        }

        public async Task Run(string encodedCompanyId, string encodedHubUrl, string companyId)
        {
            // An explicit companyId wins when it is non-empty; otherwise the encoded form is
            // decoded through IUtility. For example, companyId "" makes the id come from
            // DecodeText(encodedCompanyId).
            var decodedCompanyId = string.IsNullOrEmpty(companyId) ? _utility.DecodeText(encodedCompanyId) : companyId;

            // Setup runs only when there is no usable connection and the id parses; because of the
            // short-circuit, TryParse is evaluated only when the connection test is true, and an
            // id that does not parse leaves everything untouched.
            if ((_connection == null || _connection.State == HubConnectionState.Disconnected) && int.TryParse(decodedCompanyId, out _companyId))
            {
                // The hub URL is decoded and the connection started before company data is loaded,
                // so the company, service charges and register are fetched only after ConnectToHub
                // returns.
                await ConnectToHub(_utility.DecodeText(encodedHubUrl));

                _company = await _orderCheckServiceApplication.GetCompany(_companyId);
                _serviceCharges = await _serviceChargesService.GetServiceCharges(_companyId);
                // The register result is not kept here; the call is awaited only so Run completes
                // after it.
                await _orderCheckServiceApplication.GetOrderCheckRegister(_companyId, false).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Builds a fresh connection into the static field, wires every hub method name to its
        /// handler and starts it; the generic argument types in each On call must match what the
        /// hub sends or the callback will not bind. A failure at any step is logged and handed to
        /// the retry loop.
        /// </summary>
        private async Task ConnectToHub(string hubUrl)
        {
            try
            {
                _connection = new HubConnectionBuilder().WithUrl(new Uri(hubUrl)).Build();
                // The server timeout of 60 seconds is twice the 30-second keep-alive, so one
                // missed ping does not close the connection.
                _connection.ServerTimeout = TimeSpan.FromSeconds(60);
                _connection.KeepAliveInterval = TimeSpan.FromSeconds(30);

                // The hub's GetConnected message is answered by sending this company's id back
                // through Acknowledge; the connection id argument is not used.
                _connection.On<string>("GetConnected", async (connectionId) =>
                {
                    await Acknowledge();
                });

                _connection.On<Order, string, string>("CreateOrder", async (order, caller, password) =>
                {
                    await CreateOrder(order, caller, password);
                });

                _connection.On<OrderCheckStatus, string>("UpdateOrderCheckStatus", async (orderCheckStatus, caller) =>
                {
                    await UpdateOrderCheckStatus(orderCheckStatus, caller);
                });

                // GetOrderCheck, GetOrderCheckStatus, CreateOrder and CloseTab all receive the
                // caller's password and check it themselves before touching data.
                _connection.On<Table, string, string>("GetOrderCheck", async (table, caller, password) =>
                {
                    await GetOrderCheck(table, caller, password);
                });

                // The password argument is part of the hub signature but is not forwarded, so
                // composition items are returned without the checks GetOrderCheck performs.
                _connection.On<Table, string, string>("GetOrderCheckCompositionItems", async (table, caller, password) =>
                {
                    await GetOrderCheckCompositionItems(table, caller);
                });

                _connection.On<Table, string, string>("CloseTab", async (table, caller, password) =>
                {
                    await CloseTab(table, caller, password);
                });

                _connection.On<GetOrderCheckStatus, string, string>("GetOrderCheckStatus", async (orderCheckStatus, caller, password) =>
                {
                    await GetOrderCheckStatus(orderCheckStatus, caller, password);
                });

                // TransferItems receives no password and performs no authentication of its own.
                _connection.On<OrderCheckTransferItems, string>("TransferItems", async (orderCheckTransfer, caller) =>
                {
                    await TransferItems(orderCheckTransfer, caller);
                });

                // Registered before StartAsync so any later close, including one caused by an
                // error, is logged with the old connection id and then retried.
                _connection.Closed += async error =>
                {
                    await LogError($"MenuServiceHub's connection's down. Trying to reconect. {_connection.ConnectionId}", "Connection.Closed").ConfigureAwait(false);
                    await ConnectWithRetryAsync();
                };

                // The caller argument is ignored; the handler always uses the company id stored by
                // Run.
                _connection.On<string>("NewIntegrationOrder", async (caller) =>
                {
                    NewIntegrationOrder(_companyId);
                });

                // Hub notifications addressed to this service are only written to the log.
                _connection.On<Notification>("GetNotification", LogHubMessage);

                // If StartAsync throws, the catch below logs the message and moves to
                // ConnectWithRetryAsync, so ConnectToHub itself never throws to Run.
                await _connection.StartAsync();
                _logService.LogException($"MenuServiceHub Connected! {_connection.ConnectionId}", nameof(ConnectToHub));
            }
            catch (Exception e)
            {
                await LogError(e.Message, nameof(Acknowledge));
                await ConnectWithRetryAsync();
            }
        }

        /// <summary>
        /// Replies to the hub with the company id; any send failure is only logged, and no caller
        /// is passed, so LogError sends no notification.
        /// </summary>
        private async Task Acknowledge()
        {
            try
            {
                await _connection.SendAsync("AcknowledgeCompanyService", _companyId);
            }
            catch (Exception e)
            {
                await LogError(e.Message, nameof(ConnectToHub));
            }
        }

        /// <summary>
        /// Decides whether a caller may read an order check. It returns true when no movement
        /// exists (callers then handle the missing check), when the decrypted password equals the
        /// menu literal, or when the table password, the waiter literal or the customer document
        /// prefix matches and the check is not a group check with linked codes. Any exception
        /// yields false after notifying the caller.
        /// </summary>
        private async Task<bool> CheckAuthentication(int orderCheckCode, string caller, string password)
        {
            try
            {
                var orderCheckMovement = await _orderCheckServiceApplication.GetOrderCheckMovement(orderCheckCode);
                // Password decoding used in every handler: empty or null becomes "", the waiter
                // literal passes through as given, and anything else goes through DecryptString.
                var decryptPassword = string.IsNullOrEmpty(password) ? "" : password == "pedemaisgarcom" ? password : _encryptionValidator.DecryptString(password);

                // When the password decrypts to the menu literal the whole block is skipped, so
                // neither the password nor the linked-codes rule is applied and the method returns
                // true.
                if (orderCheckMovement != null && decryptPassword != "pedemaismenu")
                {
                    if (orderCheckMovement.TablePassword != password && decryptPassword != "pedemaisgarcom")
                    {
                        // Fallback when neither the table password nor the waiter literal matches:
                        // the customer linked to the check may authenticate with the first four
                        // digits of their document.
                        var customer = await _orderCheckServiceApplication.CheckCustomerLinkedToOrderCheck(orderCheckMovement.CompanyId, orderCheckMovement.OrderCheckCode);
                        if (customer != null && !string.IsNullOrEmpty(customer.Document))
                        {
                            // Splitting on every non-digit and joining the pieces keeps only the
                            // digits; for example "123.456.789-00" becomes "12345678900", whose
                            // first four characters "1234" are compared with the decrypted
                            // password.
                            var doc = string.Join("", Regex.Split(customer.Document, @"[^\d]"));
                            if (doc.Substring(0, 4) == decryptPassword)
                                return true;
                        }

                        // Reached when no customer, no document or no prefix match is found; the
                        // caller gets MenuServiceWrongPassword and the read is refused.
                        await _connection.SendAsync("SendNotification",
                            new Notification { Name = "MenuServiceWrongPassword", Description = "Senha inválida." }, caller);
                        return false;
                    }

                    // Only reached after a password match; a group check that still has linked
                    // order-check codes is refused with MenuServiceLinkedOrders.
                    if (orderCheckMovement.IsGroupCheck && orderCheckMovement.OrderCheckCodesLinked?.Count > 0)
                    {
                        await _connection.SendAsync("SendNotification",
                         new Notification { Name = "MenuServiceLinkedOrders", Description = "Mesa possui comandas vinculadas." }, caller);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                await LogError(e.Message, nameof(CheckAuthentication), caller);
                await _connection.SendAsync("SendNotification",
                    new Notification { Name = "MenuServiceInternalError", Description = e.Message }, caller);
                return false;
            }
        }

        /// <summary>
        /// Adds an order's items to an open order check and posts the updated check. The steps run
        /// in a fixed order: company match, check exists, not in payment, not blocked, status Busy
        /// or Idle, password, then item validation; each failure notifies the caller and logs
        /// before returning, and nothing is posted.
        /// </summary>
        private async Task CreateOrder(Order order, string caller, string password)
        {
            try
            {
                // Orders for any other company than the one Run loaded are rejected before any
                // lookup.
                if (order.CompanyId != _companyId)
                {
                    await _connection.SendAsync("SendNotification",
                        new Notification { Name = "MenuServiceOrderWithWrongCompany", Description = "Empresa invalida." }, caller);
                    await LogError("Empresa invalida. ", nameof(CreateOrder), caller);
                    return;
                }
                // Filled later from the last item added and sent as CreatedBy; it stays empty on
                // every early return.
                var sellerLogin = "";

                var decryptPassword = string.IsNullOrEmpty(password) ? "" : password == "pedemaisgarcom" ? password : _encryptionValidator.DecryptString(password);
                var orderCheckMovement = await _orderCheckServiceApplication.GetOrderCheckMovement(order.OrderCheckCode);

                if (orderCheckMovement == null)
                {
                    await _connection.SendAsync("SendNotification",
                        new Notification { Name = "MenuServiceInvalidTable", Description = "Mesa invalida." }, caller);
                    await LogError("Mesa invalida ", nameof(CreateOrder), caller);
                    return;
                }

                // InPayment is tested before the generic status test so the caller receives the
                // more specific MenuServiceTableInPayment notice.
                if (orderCheckMovement.Status == Status.InPayment)
                {
                    await _connection.SendAsync("SendNotification",
                        new Notification { Name = "MenuServiceTableInPayment", Description = "Mesa em pagamento." }, caller);
                    await LogError("Mesa em pagamento ", nameof(CreateOrder), caller);
                    return;
                }

                if (orderCheckMovement.IsBlocked)
                {
                    await _connection.SendAsync("SendNotification",
                        new Notification { Name = "MenuServiceBlockedTable", Description = "Mesa bloqueada." }, caller);
                    await LogError("Mesa bloqueada ", nameof(CreateOrder), caller);
                    return;
                }

                // Any status other than Busy or Idle, including InPayment if it slipped past the
                // test above, is reported as a closed table.
                if (orderCheckMovement.Status != Status.Busy && orderCheckMovement.Status != Status.Idle)
                {
                    await _connection.SendAsync("SendNotification",
                        new Notification { Name = "MenuServiceClosedTable", Description = "Mesa Fechada." }, caller);
                    await LogError("Mesa fechada ", nameof(CreateOrder), caller);
                    return;
                }

                // Unlike CheckAuthentication, both fixed literals skip this block, and when no
                // customer or no document is linked the order is accepted without any password
                // match. The prefix is compared with a fresh DecryptString(password) rather than
                // decryptPassword.
                if (orderCheckMovement.TablePassword != password && decryptPassword != "pedemaisgarcom" && decryptPassword != "pedemaismenu")
                {
                    var customer = await _orderCheckServiceApplication.CheckCustomerLinkedToOrderCheck(orderCheckMovement.CompanyId, orderCheckMovement.OrderCheckCode);
                    if (customer != null && !string.IsNullOrEmpty(customer.Document))
                    {
                        var doc = string.Join("", Regex.Split(customer.Document, @"[^\d]"));
                        if (doc.Substring(0, 4) != _encryptionValidator.DecryptString(password))
                        {
                            await _connection.SendAsync("SendNotification",
                                new Notification { Name = "MenuServiceWrongPassword", Description = "Senha inválida." }, caller);
                            return;
                        }
                    }
                }

                // Three outcomes: no items gives MenuServiceOrderWithoutItems, an OrderControlId
                // already recorded on the check gives MenuServiceDuplicateOrder, and only
                // otherwise are items appended and posted.
                if (order.Items == null || !order.Items.Any())
                {
                    await _connection.SendAsync("SendNotification",
                        new Notification { Name = "MenuServiceOrderWithoutItems", Description = "O pedido não possui itens." }, caller);
                }
                else if (orderCheckMovement.OrdersIdControl != null && orderCheckMovement.OrdersIdControl.Contains(order.OrderControlId))
                {
                    await _connection.SendAsync("SendNotification",
                        new Notification { Name = "MenuServiceDuplicateOrder", Description = "Pedido ja realizado." }, caller);
                }
                else
                {
                    // The control id is recorded on the check before it is posted, so the same
                    // order sent again finds its id in OrdersIdControl and is rejected as a
                    // duplicate.
                    if (orderCheckMovement.OrdersIdControl == null)
                    {
                        orderCheckMovement.OrdersIdControl = new List<string> { order.OrderControlId };
                    }
                    else
                    {
                        orderCheckMovement.OrdersIdControl.Add(order.OrderControlId);
                    }

                    // Works on a copy of the existing items; a null Items collection starts an
                    // empty list.
                    var orderCheckMovementItems = orderCheckMovement.Items?.ToList() ?? new List<OrderCheckItemModel>();

                    foreach (var item in orderCheckMovementItems)
                    {
                        // Existing items are flagged PrintOut false, so after this call only the
                        // rows added below carry PrintOut true.
                        item.PrintOut = false;
                    }

                    // Next combo number is the highest existing ComboId plus one, with a null
                    // ComboId counting as 0 (OrderBy places nulls first). For example ComboIds
                    // {null, 2, 5} give 6; an empty check gives 1.
                    var compositionCount = orderCheckMovementItems.Count > 0 ? orderCheckMovementItems.OrderBy(n => n.ComboId).Last().ComboId.GetValueOrDefault() + 1 : 1;
                    // Next row number is the highest ItemId plus one, e.g. ItemIds {1, 2, 3} give
                    // 4; it also becomes OrderCheckIndex, so both stay consecutive across the rows
                    // added here.
                    var itemIndex = orderCheckMovementItems.Count > 0 ? orderCheckMovementItems.OrderBy(n => n.ItemId).Last().ItemId + 1 : 1;

                    foreach (var orderItem in order.Items)
                    {
                        // An item with sub-items is a combo and is stored as one row per sub-item
                        // sharing a ComboId; an item without sub-items becomes a single row.
                        if (orderItem.SubItems != null && orderItem.SubItems.Any())
                        {
                            // Counts sub-items whose price was zero or negative so the same amount
                            // can be taken off the dearest sub-item below.
                            int pricelessProducts = 0;

                            foreach (var item in orderItem.SubItems)
                            {
                                // Each sub-item gets a new Id so the dearest one can be found
                                // again by Id in the lines that adjust its values.
                                item.Id = Guid.NewGuid();
                                // A zero or negative price becomes 0.01 per unit, e.g. quantity 2
                                // gives TotalValue 0.02 and SellValue 0.01.
                                if (item.SellValue <= 0)
                                {
                                    item.TotalValue = 0.01D * item.Quantity;
                                    item.SellValue = 0.01D;
                                    pricelessProducts += 1;
                                }
                            }

                            // Chosen after the adjustment above, so previously priceless sub-items
                            // now count at 0.01.
                            var productHigherValue = orderItem.SubItems.OrderByDescending(n => n.SellValue).FirstOrDefault();
                            if (productHigherValue != null)
                            {
                                // Takes 0.01 per priceless sub-item off the dearest one's
                                // SellValue and TotalValue. Example: A 20.00, B 0, C 0, each
                                // quantity 1: B and C become 0.01, A becomes 19.98, and the combo
                                // still sums to 20.00.
                                orderItem.SubItems.First(n => n.Id == productHigherValue.Id).SellValue -= (0.01D * pricelessProducts);
                                orderItem.SubItems.First(n => n.Id == productHigherValue.Id).TotalValue -= (0.01D * pricelessProducts);
                            }

                            // Every sub-item row shares compositionCount as ComboId and carries
                            // the parent's product, name, quantity and observation, which
                            // GetOrderCheck later uses to rebuild the combo.
                            foreach (var orderItemSubItem in orderItem.SubItems)
                            {
                               // Quantity and total scale by the combo quantity: a sub-item of
                               // quantity 2 with TotalValue 5.00 inside a combo ordered 3 times
                               // gives Quantity 6 and TotalValue 15.00, rounded to two decimals
                               // and made non-negative.
                               orderCheckMovementItems.Add(new OrderCheckItemModel
                               {
                                    OrderCheckItemId = Guid.NewGuid(),
                                    OrderCheckId = orderCheckMovement.OrderCheckId,
                                    OrderCheckIndex = itemIndex,
                                    ItemId = itemIndex,
                                    ProductId = orderItemSubItem.ProductId,
                                    ProductBarCode = orderItemSubItem.ProductBarcode,
                                    ProductShortName = orderItemSubItem.ProductName,
                                    MarketingClassificationId = orderItemSubItem.MarketingClassificationId,
                                    Quantity = orderItemSubItem.Quantity * orderItem.Quantity,
                                    SellValue = orderItemSubItem.SellValue,
                                    TotalValue = Math.Abs(Math.Round(orderItemSubItem.TotalValue * orderItem.Quantity, 2)),
                                    OrderCheckItemTime = DateTime.Now,
                                    OwnerProductId = orderItem.ProductId,

                                    ClientName = order.IsGroupCheck ? order.CustomerName : "",
                                    ComboId = compositionCount,
                                    ComboName = orderItem.ProductName,
                                    ComboQuantity = orderItem.Quantity,
                                    ComboObservation = orderItem.Observation,
                                    Observation = orderItemSubItem.Observation,
                                    IsCombo = true,
                                    IsCanceled = false,
                                    PrintOut = true,
                                    ProductUnityAcronym = "UN",
                                    SellerCode = orderItem.SellerCode ?? Guid.Empty,
                                    SellerLogin = orderItem.SellerLogin,
                                    ApplyServiceCharge = orderItemSubItem.ApplyServiceCharge,
                                    IsSplitOnSale = orderItemSubItem.IsSplitOnSale,
                                    PlatformName = decryptPassword == "pedemaisgarcom" ? "pedemaisgarcom" : "pedemaismenu",
                                    Printers = orderItemSubItem.Printers?.Select(n => new ProductPrinterModel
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
                                    }).ToList()
                                });

                                // Advanced per row, so every sub-item row gets its own ItemId and
                                // OrderCheckIndex.
                                itemIndex++;
                            }

                            // Advanced once per combo, so all rows of the next combo share a new
                            // ComboId.
                            compositionCount++;
                        }
                        else
                        {
                            // A plain item keeps the TotalValue sent by the client (rounded and
                            // made non-negative) rather than one recomputed from SellValue and
                            // Quantity.
                            orderCheckMovementItems.Add(new OrderCheckItemModel
                            {
                                OrderCheckItemId = Guid.NewGuid(),
                                OrderCheckId = orderCheckMovement.OrderCheckId,
                                OrderCheckIndex = itemIndex,
                                ItemId = itemIndex,
                                ProductId = orderItem.ProductId,
                                ProductBarCode = orderItem.ProductBarcode,
                                ProductShortName = orderItem.ProductName,
                                MarketingClassificationId = orderItem.MarketingClassificationId,
                                Quantity = orderItem.Quantity,
                                SellValue = orderItem.SellValue,
                                TotalValue = Math.Abs(Math.Round(orderItem.TotalValue, 2)),
                                OrderCheckItemTime = DateTime.Now,
                                Observation = orderItem.Observation,
                                IsCombo = false,
                                IsCanceled = false,
                                PrintOut = true,
                                ProductUnityAcronym = "UN",
                                SellerCode = orderItem.SellerCode ?? Guid.Empty,
                                SellerLogin = orderItem.SellerLogin,
                                ApplyServiceCharge = orderItem.ApplyServiceCharge,
                                IsSplitOnSale = orderItem.IsSplitOnSale,
                                PlatformName = decryptPassword == "pedemaisgarcom" ? "pedemaisgarcom" : "pedemaismenu",
                                ClientName = order.IsGroupCheck ? order.CustomerName : "",
                                ProductIsCompositionMember = orderItem.ProductIsCompositionMember,
                                ProductCompositionMembers = orderItem.ProductCompositionMembers?.Select(n => new ProductCompositionMemberModel { Quantity = n.Quantity, ProductId = n.ProductId })?.ToList(),
                                Printers = orderItem.Printers?.Select(n => new ProductPrinterModel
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
                                }).ToList()
                            });

                            itemIndex++;
                        }
                    }

                    // At least one row has been added on this branch, so Last() finds the row
                    // added last, and its seller becomes CreatedBy on the request.
                    sellerLogin = orderCheckMovementItems.Last().SellerLogin;

                    orderCheckMovement.Items = orderCheckMovementItems;
                    orderCheckMovement.LastItemTime = DateTime.Now;
                    // Cancelled rows are excluded from both sums and only TotalValue has the
                    // discount taken off; e.g. active rows 30 and 20 with DiscountValue 5 give
                    // SubTotalValue 50 and TotalValue 45.
                    orderCheckMovement.TotalValue = orderCheckMovementItems.Where(n => !n.IsCanceled).Sum(n => n.TotalValue) - orderCheckMovement.DiscountValue;
                    orderCheckMovement.SubTotalValue = orderCheckMovementItems.Where(n => !n.IsCanceled).Sum(n => n.TotalValue);
                    orderCheckMovement.CardId = order.CardId;
                    // For a group check the name lives on each row as ClientName, so the
                    // check-level CustomerName is cleared.
                    orderCheckMovement.CustomerName = order.IsGroupCheck ? "" : order.CustomerName;

                    // Origin name and package type are chosen from the decrypted password: the
                    // waiter literal gives PackageTypes.Garcom, any other value gives
                    // PackageTypes.Menu. UseTicketGate is true whenever TicketGateModelId is
                    // non-empty.
                    var orderRequest = new OrderCheckRequestModel
                    {
                        OrderCheck = orderCheckMovement,
                        IsItemsTransfer = false,
                        IsPosRequest = false,
                        PosCode = "0",
                        UseTicketGate = !string.IsNullOrEmpty(_company.Parameterization.TicketGateModelId),
                        OringinName = decryptPassword == "pedemaisgarcom" ? "pedemaisgarcom" : "pedemaismenu",
                        PackageType = decryptPassword == "pedemaisgarcom" ? PackageTypes.Garcom : PackageTypes.Menu,
                        IsEasyChoppTransaction = _company.Parameterization.IsEasyChoppEnabled,
                        IsPosPaidEasyChoppEnabled = _company.Parameterization.IsPosPaidEasyChoppEnabled,
                        CreatedBy = sellerLogin
                    };

                    var requestResult = await _orderCheckServiceApplication.PostOrderCheckMovement(orderRequest);

                    // A failed post is classified by its message text: one containing "Cloud" is
                    // sent as MenuServiceConnectionError, anything else as
                    // MenuServiceInsufficientCredit, both carrying the original message.
                    if (requestResult.Sucess)
                        await _connection.SendAsync("SendNotification",
                            new Notification { Name = "MenuServiceOrderCreated", Description = "Pedido realizado com sucesso!" }, caller);
                    else
                        await _connection.SendAsync("SendNotification",
                            new Notification { Name = requestResult.ErrorMessage.Contains("Cloud") ? "MenuServiceConnectionError" : "MenuServiceInsufficientCredit", Description = requestResult.ErrorMessage }, caller);
                }
            }
            catch (Exception e)
            {
                // Any exception along the way, including a document shorter than four digits in
                // the password fallback, ends here; the error is logged and the caller is
                // notified.
                await LogError(e.Message, nameof(CreateOrder), caller);
                await _connection.SendAsync("SendNotification",
                    new Notification { Name = "MenuServiceInternalError", Description = e.Message }, caller);
            }
        }

        /// <summary>
        /// Changes a check's status, head count, block flag, observation or table number. There is
        /// no try/catch here, so an exception goes back to the hub callback instead of becoming a
        /// notification.
        /// </summary>
        private async Task UpdateOrderCheckStatus(OrderCheckStatus orderCheckStatus, string caller)
        {
            var orderCheckedMovement = await _orderCheckServiceApplication.GetOrderCheckMovement(orderCheckStatus.OrderCheckCode);

            // Moving to another table is checked first and only when a positive, different table
            // number is requested; CheckTable returns "ok" or a message text.
            if (orderCheckStatus.TableNumber > 0 && orderCheckedMovement.TableNumber != orderCheckStatus.TableNumber)
            {
                var tableCheck = await _orderCheckServiceApplication.CheckTable(orderCheckStatus.CompanyId, orderCheckStatus.TableNumber);

                if (tableCheck != "ok")
                {
                    // The one message text recognised here is mapped to
                    // MenuServiceBindTableTableAlreadyHasItems; every other refusal is reported as
                    // a closed table, carrying CheckTable's text.
                    if (tableCheck == "Não é possível vincular uma comanda a mesa que já tenha itens")
                        await _connection.SendAsync("SendNotification",
                            new Notification { Name = "MenuServiceBindTableTableAlreadyHasItems", Description = tableCheck }, caller);
                    else
                        await _connection.SendAsync("SendNotification",
                            new Notification { Name = "MenuServiceClosedTable", Description = tableCheck }, caller);
                    return;
                }
            }

            // The incoming status is cast by its numeric value to Status; the second argument to
            // PostOrderCheckStatus is always true from this handler.
            var result = await _orderCheckServiceApplication.PostOrderCheckStatus(new OrderCheckStatusRequestModel
            {
                Status = (Status)orderCheckStatus.Status,
                HeadCount = orderCheckStatus.HeadCount,
                IsBlocked = orderCheckStatus.IsBlocked,
                OrderCheckCode = orderCheckStatus.OrderCheckCode,
                Observation = orderCheckStatus.Observation,
                TableNumber = orderCheckStatus.TableNumber,
                UseTicketGate = !string.IsNullOrEmpty(_company.Parameterization.TicketGateModelId)
            }, true);

            if (result)
            {
                await _connection.SendAsync("SendNotification",
                    new Notification { Name = "MenuServiceUpdateStatus", Description = "Status atualizado com sucesso!" }, caller);
            }
            else
            {
                // A false result is explained from the status read before the post: InPayment
                // gives MenuServiceTableInPayment, any other status gives MenuServiceClosedTable.
                if (orderCheckedMovement?.Status == Status.InPayment)
                {
                    await _connection.SendAsync("SendNotification",
                            new Notification { Name = "MenuServiceTableInPayment", Description = "Mesa em pagamento." }, caller);
                    await LogError("Mesa em pagamento ", nameof(UpdateOrderCheckStatus), caller);
                }
                else
                {
                    await _connection.SendAsync("SendNotification",
                            new Notification { Name = "MenuServiceClosedTable", Description = "Mesa fechada." }, caller);
                    await LogError("Mesa Fechada ", nameof(UpdateOrderCheckStatus), caller);
                }
            }
        }

        /// <summary>
        /// Returns an order check to the caller with its active items grouped into combos. After
        /// authentication, a check that is missing or not Busy, Idle or InPayment may be opened on
        /// the spot when the password is one of the fixed literals and OrderCheckExists confirms
        /// the code; otherwise the caller gets MenuServiceInvalidTable.
        /// </summary>
        private async Task GetOrderCheck(Table table, string caller, string password)
        {
            try
            {
                // When CheckAuthentication refuses, it has already notified the caller, so nothing
                // else happens here.
                if (await CheckAuthentication(table.OrderCheckCode, caller, password))
                {
                    var decryptPassword = string.IsNullOrEmpty(password) ? "" : password == "pedemaisgarcom" ? password : _encryptionValidator.DecryptString(password);
                    var orderCheckMovement = await _orderCheckServiceApplication.GetOrderCheckMovement(table.OrderCheckCode);

                    if (orderCheckMovement == null || (orderCheckMovement.Status != Status.Busy && orderCheckMovement.Status != Status.Idle && orderCheckMovement.Status != Status.InPayment))
                    {
                        var orderCheckExists = false;

                        // Only the two fixed literals may open a new check; a table password or
                        // document prefix cannot.
                        if (decryptPassword == "pedemaisgarcom" || decryptPassword == "pedemaismenu")
                        {
                            var orderCheckExistsResult = await _orderCheckServiceApplication.OrderCheckExists(_companyId, table.OrderCheckCode);
                            if (orderCheckExistsResult?.ResultOk == true)
                            {
                                orderCheckExists = true;

                                // The new check starts Busy with one guest, a generated id and the
                                // couvert value reported by OrderCheckExists; its Items stay null
                                // unless a couvert is added below.
                                orderCheckMovement = new OrderCheckModel
                                {
                                    CompanyId = _companyId,
                                    IsGroupCheck = orderCheckExistsResult.IsGroupCheck,
                                    CouvertValue = orderCheckExistsResult.CouvertValue,
                                    OrderCheckCode = table.OrderCheckCode,
                                    IsBlocked = false,
                                    HeadCount = 1,
                                    Status = Status.Busy,
                                    OrderCheckId = await _orderCheckServiceApplication.GenerateOrderCheckId(),
                                    Historic = false,
                                    OrderCheckOpeningTime = DateTime.Now
                                };

                                var orderRequest = new OrderCheckRequestModel
                                {
                                    OrderCheck = orderCheckMovement,
                                    PosCode = "0",
                                    IsEasyChoppTransaction = _company.Parameterization.IsEasyChoppEnabled,
                                    IsPosPaidEasyChoppEnabled = _company.Parameterization.IsPosPaidEasyChoppEnabled,
                                    PackageType = decryptPassword == "pedemaisgarcom" ? PackageTypes.Garcom : PackageTypes.Menu
                                };

                                // A couvert row is added only when the company has a couvert
                                // product and the value is above zero; e.g. CouvertValue 15 gives
                                // item 1 at 15.00 and both totals at 15.00.
                                if (_company.Parameterization.ProductCouvertId != null && orderCheckMovement.CouvertValue > 0)
                                {
                                    var couvert = await _orderCheckServiceApplication.FillCouvert(_company.SimplifiedId.GetValueOrDefault(), _company.Parameterization?.ProductCouvertId);

                                    if (couvert != null)
                                    {
                                        couvert.ItemId = 1;
                                        couvert.OrderCheckIndex = 1;
                                        couvert.SellValue = (double)(orderCheckMovement.CouvertValue);
                                        couvert.TotalValue = (double)(orderCheckMovement.CouvertValue);
                                        couvert.OrderCheckId = orderCheckMovement.OrderCheckId;
                                        couvert.PlatformName = decryptPassword == "pedemaisgarcom" ? "pedemaisgarcom" : "pedemaismenu";

                                        var couvertsItems = new List<OrderCheckItemModel>();
                                        couvertsItems.Add(couvert);
                                        orderCheckMovement.Items = couvertsItems;
                                        orderCheckMovement.LastItemTime = DateTime.Now;
                                        orderCheckMovement.SubTotalValue = orderCheckMovement.Items.Sum(n => n.TotalValue);
                                        orderCheckMovement.TotalValue = orderCheckMovement.SubTotalValue;
                                    }
                                }

                                // The post result is not checked; the new check is then sent to
                                // the caller as built here.
                                await _orderCheckServiceApplication.PostOrderCheckMovement(orderRequest);
                            }
                        }

                        if (!orderCheckExists)
                        {
                            await _connection.SendAsync("SendNotification",
                                new Notification { Name = "MenuServiceInvalidTable", Description = "Mesa invalida." }, caller);
                            await LogError("Mesa invalida ", nameof(GetOrderCheck), caller);
                            return;
                        }
                    }
                    else if (orderCheckMovement.IsGroupCheck && orderCheckMovement.OrderCheckCodesLinked?.Count > 0)
                    {
                        await _connection.SendAsync("SendNotification",
                         new Notification { Name = "MenuServiceLinkedOrders", Description = "Mesa possui comandas vinculadas." }, caller);
                        return;
                    }

                    // Nullable table number, limit, couvert and consumption values are sent as 0
                    // when absent, and Status is cast by its numeric value to
                    // OrderCheckStatusType.
                    var orderCheck = new Erp.Hub.Model.MenuService.OrderCheck
                    {
                        CompanyId = orderCheckMovement.CompanyId,
                        TableNumber = orderCheckMovement.TableNumber ?? 0,
                        LimitValue = orderCheckMovement.LimitValue ?? 0,
                        CouvertValue = orderCheckMovement.CouvertValue ?? 0,
                        ConsumptionValue = orderCheckMovement.ConsumptionValue ?? 0,
                        TotalValue = orderCheckMovement.TotalValue,
                        TimeOfStay = orderCheckMovement.TimeOfStay,
                        OrderCheckOpeningDate = orderCheckMovement.OrderCheckOpeningTime,
                        LastItemTime = orderCheckMovement.LastItemTime,
                        LimitReleased = orderCheckMovement.LimitReleased,
                        IsBlocked = orderCheckMovement.IsBlocked,
                        Status = (OrderCheckStatusType)orderCheckMovement.Status,
                        OrderCheckCode = orderCheckMovement.OrderCheckCode,
                        HeadCount = orderCheckMovement.HeadCount,
                        IsGroupCheck = orderCheckMovement.IsGroupCheck,
                        Observation = orderCheckMovement.Observation,
                        CustomerName = orderCheckMovement.CustomerName
                    };

                    // Without items the same summary is sent with Items left unset.
                    if (orderCheckMovement.Items != null && orderCheckMovement.Items.Any())
                    {
                        // Maps a ComboId to the position of its parent entry in the response list,
                        // so rows of the same combo attach to one parent.
                        var compositions = new Dictionary<int, int>();
                        var orderCheckItemResponse = new List<Erp.Hub.Model.MenuService.OrderCheck.OrderCheckItem>();

                        // Cancelled rows are left out of the response entirely.
                        foreach (var item in orderCheckMovement.Items.Where(x => !x.IsCanceled))
                        {
                            var orderCheckItem = new Erp.Hub.Model.MenuService.OrderCheck.OrderCheckItem
                            {
                                ProductId = item.ProductId,
                                ProductTypeName = "Simples",
                                ProductBarcode = item.ProductBarCode,
                                ProductName = item.ProductShortName,
                                Quantity = item.Quantity,
                                SellValue = item.SellValue,
                                TotalValue = Math.Abs(Math.Round(item.TotalValue, 2)),
                                Observation = item.Observation,
                                IsCancelled = item.IsCanceled,
                                ProductIsCompositionMember = item.ProductIsCompositionMember,
                                SellerLogin = item.SellerLogin,
                                OrderCheckItemTime = item.OrderCheckItemTime,
                                ClientName = orderCheckMovement.IsGroupCheck ? item.ClientName : "",
                                ProductCompositionMembers = item.ProductCompositionMembers?.Select(n => new Erp.Hub.Model.MenuService.OrderCheck.ProductCompositionMember { MaxQuantity = n.Quantity, ProductId = n.ProductId })?.ToList()
                            };

                            // A row is grouped only when it is a combo or composition and has both
                            // an owner product and a ComboId; otherwise it is listed on its own.
                            if ((item.IsCombo || item.IsComposition) && item.OwnerProductId.HasValue && item.ComboId.HasValue)
                            {
                                Erp.Hub.Model.MenuService.OrderCheck.OrderCheckItem composition;
                                var subItems = new List<Erp.Hub.Model.MenuService.OrderCheck.OrderCheckItem>();

                                if (compositions.ContainsKey((int)item.ComboId))
                                {
                                    composition = orderCheckItemResponse[compositions[(int)item.ComboId]];
                                }
                                else
                                {
                                    // The first row of a combo creates the parent entry at the
                                    // current end of the list, using that row's OwnerProductId,
                                    // ComboName, ComboQuantity and SellValue. Example: two rows
                                    // with ComboId 3 become one Combo entry, placed where the
                                    // first row appeared, holding both rows as SubItems.
                                    compositions[(int)item.ComboId] = orderCheckItemResponse.Count;

                                    composition = new Erp.Hub.Model.MenuService.OrderCheck.OrderCheckItem
                                    {
                                        ProductId = (Guid)item.OwnerProductId,
                                        ProductTypeName = "Combo",
                                        ProductName = item.ComboName,
                                        Quantity = item.ComboQuantity,
                                        SellValue = item.SellValue,
                                        IsCancelled = item.IsCanceled,
                                    };

                                    orderCheckItemResponse.Add(composition);
                                }

                                // SubItems is copied to a list, extended and reassigned each time,
                                // so it works whatever collection type the property holds.
                                subItems = composition.SubItems?.ToList();
                                if (subItems == null)
                                    subItems = new List<Erp.Hub.Model.MenuService.OrderCheck.OrderCheckItem>();

                                subItems.Add(orderCheckItem);
                                composition.SubItems = subItems;
                            }
                            else
                            {
                                orderCheckItemResponse.Add(orderCheckItem);
                            }
                        }

                        orderCheck.Items = orderCheckItemResponse;

                        await _connection.SendAsync("SendOrderCheck", orderCheck, caller);
                    }
                    else
                    {
                        await _connection.SendAsync("SendOrderCheck", orderCheck, caller);
                    }
                }
            }
            catch (Exception e)
            {
                await LogError(e.Message, nameof(GetOrderCheck), caller);
                await _connection.SendAsync("SendNotification",
                    new Notification { Name = "MenuServiceInternalError", Description = e.Message }, caller);
            }
        }

        /// <summary>
        /// Sends the product and composition member ids of the check's composition items, or
        /// MenuServiceProductCompositionNotFound when there are none.
        /// </summary>
        private async Task GetOrderCheckCompositionItems(Table table, string caller)
        {
            try
            {
                var orderCheckCompositionItems = await _orderCheckServiceApplication.GetOrderCheckCompositionItems(table.OrderCheckCode);
                // Reuses the result when it is already an array, avoiding a second enumeration; a
                // null result stays null and is treated as empty.
                var orderCheckItemModels = orderCheckCompositionItems as OrderCheckItemModel[] ?? orderCheckCompositionItems?.ToArray();
                if (orderCheckItemModels == null || !orderCheckItemModels.Any())
                {
                    await _connection.SendAsync("SendNotification",
                        new Notification { Name = "MenuServiceProductCompositionNotFound", Description = "Não existem items do tipo Rodizio na mesa." }, caller);
                }
                else
                {
                    // Select is deferred, so the projection runs when SendAsync serializes
                    // orderCheckResponse; barcodes are always sent as null.
                    var orderCheckResponse = orderCheckItemModels.Select(n => new Erp.Hub.Model.MenuService.ProductComposition
                    {
                        ProductId = n.ProductId,
                        CompositionMemberBarcodes = null,
                        CompositionMemberIds = n.CompositionMembers,
                    });

                    await _connection.SendAsync("SendOrderCheckCompositionItems", orderCheckResponse, caller);
                }
            }
            catch (Exception e)
            {
                await LogError(e.Message, nameof(GetOrderCheckCompositionItems), caller);
                await _connection.SendAsync("SendNotification",
                    new Notification { Name = "MenuServiceInternalError", Description = e.Message }, caller);
            }
        }

        /// <summary>
        /// Issues the bill: after company, status and password checks, the check is marked
        /// InPayment and sent as a payment list request with printing enabled, and the caller gets
        /// MenuServiceBillIssued.
        /// </summary>
        private async Task CloseTab(Table table, string caller, string password)
        {
            try
            {
                if (table.CompanyId != _companyId)
                {
                    await _connection.SendAsync("SendNotification",
                        new Notification { Name = "MenuServiceOrderWithWrongCompany", Description = "Empresa invalida." }, caller);
                    await LogError("Empresa invalida. ", nameof(CreateOrder), caller);
                    return;
                }

                var decryptPassword = string.IsNullOrEmpty(password) ? "" : password == "pedemaisgarcom" ? password : _encryptionValidator.DecryptString(password);
                var orderCheckMovement = await _orderCheckServiceApplication.GetOrderCheckMovement(table.OrderCheckCode);

                // Only Busy or Idle checks can be billed; a missing check or any other status gets
                // MenuServiceInvalidTable.
                if (orderCheckMovement == null || (orderCheckMovement.Status != Status.Busy && orderCheckMovement.Status != Status.Idle))
                {
                    await _connection.SendAsync("SendNotification",
                        new Notification { Name = "MenuServiceInvalidTable", Description = "Mesa inválida." }, caller);
                    return;
                }

                // Same password rule as CreateOrder: both fixed literals skip it, and with no
                // linked customer document the request proceeds.
                if (orderCheckMovement.TablePassword != password && decryptPassword != "pedemaisgarcom" && decryptPassword != "pedemaismenu")
                {
                    var customer = await _orderCheckServiceApplication.CheckCustomerLinkedToOrderCheck(orderCheckMovement.CompanyId, orderCheckMovement.OrderCheckCode);
                    if (customer != null && !string.IsNullOrEmpty(customer.Document))
                    {
                        var doc = string.Join("", Regex.Split(customer.Document, @"[^\d]"));
                        if (doc.Substring(0, 4) != _encryptionValidator.DecryptString(password))
                        {
                            await _connection.SendAsync("SendNotification",
                                new Notification { Name = "MenuServiceWrongPassword", Description = "Senha inválida." }, caller);
                            return;
                        }
                    }
                }

                // The status is changed only on the local object; it reaches the register through
                // the payment request below.
                orderCheckMovement.Status = Status.InPayment;

                // Printer is null when the company has no default order-check printer; service
                // charges come from the list Run loaded.
                var orderRequest = new OrderCheckListRequestModel
                {
                    OrderCheck = orderCheckMovement,
                    TradingName = _company.TradingName,
                    CompanyDocument = _company.DocumentNumber,
                    PosCode = "0",
                    PrintOut = true,
                    Printer = _company.Parameterization?.OrderCheckDefaultPrinter == null ? null : new PrinterModel
                    {
                        Id = _company.Parameterization?.OrderCheckDefaultPrinter?.Id,
                        IpAddress = _company.Parameterization?.OrderCheckDefaultPrinter?.IpAddress,
                        MonitorCode = _company.Parameterization?.OrderCheckDefaultPrinter?.MonitorCode,
                        Name = _company.Parameterization?.OrderCheckDefaultPrinter?.Name,
                        OrderOriginName = _company.Parameterization?.OrderCheckDefaultPrinter?.OrderOriginName,
                        Port = _company.Parameterization?.OrderCheckDefaultPrinter?.Port,
                        PrinterModelIsPanel = _company.Parameterization?.OrderCheckDefaultPrinter?.PrinterModelIsPanel ?? false,
                        PrinterModelName = _company.Parameterization?.OrderCheckDefaultPrinter?.PrinterModelName,
                        PrinterTypeName = _company.Parameterization?.OrderCheckDefaultPrinter?.PrinterTypeName,
                        WindowsPrinterName = _company.Parameterization?.OrderCheckDefaultPrinter?.WindowsPrinterName
                    },
                    ServiceCharges = _serviceCharges?.ToList(),
                    UseTicketGate = !string.IsNullOrEmpty(_company?.Parameterization?.TicketGateModelId)
                };

                // The result of the payment call is not inspected; the success notice follows as
                // long as it does not throw.
                await _orderCheckServiceApplication.PostOrderCheckPaymentList(orderRequest).ConfigureAwait(false);
                await _connection.SendAsync("SendNotification",
                    new Notification { Name = "MenuServiceBillIssued", Description = "Conta emitida com sucesso!" }, caller);
            }
            catch (Exception e)
            {
                await LogError(e.Message, nameof(CloseTab), caller);
                await _connection.SendAsync("SendNotification",
                    new Notification { Name = "MenuServiceInternalError", Description = e.Message }, caller);
            }
        }

        /// <summary>
        /// Handler for the hub's GetNotification; only the description is logged.
        /// </summary>
        private void LogHubMessage(Notification notification)
        {
            _logService.LogException($"Message received from MenuServiceHub: {notification.Description}", "GetNotification");
        }

        /// <summary>
        /// Always writes the error to the log service; it also sends MenuServiceInternalError to
        /// the caller, but only when a caller is given and the connection is Connected. Handlers
        /// that call this with a caller and then send their own notification therefore deliver two
        /// messages.
        /// </summary>
        private async Task LogError(string error, string methodName, string caller = null)
        {
            _logService.LogException(error, methodName);

            if (!string.IsNullOrEmpty(caller) && _connection != null && _connection.State == HubConnectionState.Connected)
            {
                try
                {
                    await _connection.SendAsync("SendNotification",
                        new Notification { Name = "MenuServiceInternalError", Description = error }, caller);
                }
                catch (Exception e)
                {
                    _logService.LogException($"It wasn't possible to establish a connecting with the Hub: {e.Message}", "InitializeHubAsync");
                    await _connection.SendAsync("SendNotification",
                            new Notification { Name = "MenuServiceInternalError", Description = error }, caller);
                }
            }
        }
        
        /// <summary>
        /// Restarts the shared connection while it is Disconnected. A missing internet connection
        /// is only logged and the start is still attempted. Each failure waits Random.Next(2, 5)
        /// seconds, that is 2, 3 or 4 seconds since the upper bound is exclusive, then calls itself
        /// again, so it keeps trying until StartAsync succeeds.
        /// </summary>
        private async Task ConnectWithRetryAsync()
        {
           if(_connection.State == HubConnectionState.Disconnected)
            {
                try
                {
                    if (!await _connectivityService.IsConnected())
                    {
                        _logService.LogException($"MenuServiceHub sem conexão de internet!{_connection.ConnectionId}", nameof(ConnectWithRetryAsync));
                    }
                    await _connection.StartAsync();
                    _logService.LogException($"MenuServiceHub Connected!{_connection.ConnectionId}", nameof(ConnectWithRetryAsync));
                }
                catch (Exception e)
                {
                    var random = new Random();
                    await Task.Delay(random.Next(2, 5) * 1000);
                    _logService.LogException($"It wasn't possible to establish a connecting with the MenuServiceHub: {e.Message}", nameof(ConnectWithRetryAsync));
                    await ConnectWithRetryAsync();
                }
            }
            else
            {
                // Any state other than Disconnected, including Connecting or Reconnecting, takes
                // this branch and is logged as connected without further action.
                _logService.LogException($"MenuServiceHub Connected!{_connection.ConnectionId}", nameof(ConnectWithRetryAsync));
            }
        }

        /// <summary>
        /// Returns the check's header without items. After authentication, a check in payment or
        /// blocked gets MenuServiceOrderCheckStatusError; a check that is not open may be opened
        /// with one of the fixed literals as in GetOrderCheck, but without couvert or ticket-gate
        /// and EasyChopp flags.
        /// </summary>
        private async Task GetOrderCheckStatus(GetOrderCheckStatus orderCheckStatus, string caller, string password)
        {
            try
            {
                if (await CheckAuthentication(orderCheckStatus.OrderCheckCode, caller, password))
                {
                    var decryptPassword = string.IsNullOrEmpty(password) ? "" : password == "pedemaisgarcom" ? password : _encryptionValidator.DecryptString(password);
                    var orderCheckMovement = await _orderCheckServiceApplication.GetOrderCheckMovement(orderCheckStatus.OrderCheckCode);
                    var validationMessage = "";

                    // InPayment takes priority over the block flag when both hold; either one is
                    // reported with MenuServiceOrderCheckStatusError and logged.
                    if (orderCheckMovement.Status == Status.InPayment)
                    {
                        validationMessage = "Mesa em pagamento.";
                    }
                    else if (orderCheckMovement.IsBlocked)
                    {
                        validationMessage = "Mesa bloqueada.";
                    }

                    if (!string.IsNullOrEmpty(validationMessage))
                    {
                        await _connection.SendAsync("SendNotification",
                            new Notification { Name = "MenuServiceOrderCheckStatusError", Description = validationMessage }, caller);
                        await LogError(validationMessage, nameof(GetOrderCheckStatus), caller);
                    }
                    else
                    {
                        // InPayment never reaches this test, since the checks above already
                        // returned for it.
                        if (orderCheckMovement.Status != Status.Busy && orderCheckMovement.Status != Status.Idle && orderCheckMovement.Status != Status.InPayment)
                        {
                            var orderCheckExists = false;

                            if (decryptPassword == "pedemaisgarcom" || decryptPassword == "pedemaismenu")
                            {
                                var orderCheckExistsResult = await _orderCheckServiceApplication.OrderCheckExists(_companyId, orderCheckStatus.OrderCheckCode);
                                if (orderCheckExistsResult?.ResultOk == true)
                                {
                                    orderCheckExists = true;

                                    orderCheckMovement = new OrderCheckModel
                                    {
                                        CompanyId = _companyId,
                                        IsGroupCheck = orderCheckExistsResult.IsGroupCheck,
                                        CouvertValue = orderCheckExistsResult.CouvertValue,
                                        OrderCheckCode = orderCheckStatus.OrderCheckCode,
                                        IsBlocked = false,
                                        HeadCount = 1,
                                        Status = Status.Busy,
                                        OrderCheckId = await _orderCheckServiceApplication.GenerateOrderCheckId(),
                                        Historic = false,
                                        OrderCheckOpeningTime = DateTime.Now
                                    };

                                    var orderRequest = new OrderCheckRequestModel
                                    {
                                        OrderCheck = orderCheckMovement,
                                        PosCode = "0",
                                        PackageType = decryptPassword == "pedemaisgarcom" ? PackageTypes.Garcom : PackageTypes.Menu
                                    };

                                    await _orderCheckServiceApplication.PostOrderCheckMovement(orderRequest);
                                }
                            }

                            if (!orderCheckExists)
                            {
                                await _connection.SendAsync("SendNotification",
                                    new Notification { Name = "MenuServiceOrderCheckStatusError", Description = "Mesa invalida." }, caller);

                                await LogError("Mesa invalida ", nameof(GetOrderCheckStatus), caller);
                                return;
                            }
                        }
                        else if (orderCheckMovement.OrderCheckCodesLinked?.Count > 0)
                        {
                            await _connection.SendAsync("SendNotification",
                                new Notification { Name = "MenuServiceOrderCheckStatusError", Description = "Mesa possui comandas vinculadas." }, caller);
                            return;
                        }

                        // Same header mapping as in GetOrderCheck, with nullable values sent as 0.
                        var orderCheck = new Erp.Hub.Model.MenuService.OrderCheck
                        {
                            CompanyId = orderCheckMovement.CompanyId,
                            TableNumber = orderCheckMovement.TableNumber ?? 0,
                            LimitValue = orderCheckMovement.LimitValue ?? 0,
                            CouvertValue = orderCheckMovement.CouvertValue ?? 0,
                            ConsumptionValue = orderCheckMovement.ConsumptionValue ?? 0,
                            TotalValue = orderCheckMovement.TotalValue,
                            TimeOfStay = orderCheckMovement.TimeOfStay,
                            OrderCheckOpeningDate = orderCheckMovement.OrderCheckOpeningTime,
                            LastItemTime = orderCheckMovement.LastItemTime,
                            LimitReleased = orderCheckMovement.LimitReleased,
                            IsBlocked = orderCheckMovement.IsBlocked,
                            Status = (OrderCheckStatusType)orderCheckMovement.Status,
                            OrderCheckCode = orderCheckMovement.OrderCheckCode,
                            HeadCount = orderCheckMovement.HeadCount,
                            IsGroupCheck = orderCheckMovement.IsGroupCheck,
                            Observation = orderCheckMovement.Observation,
                            CustomerName = orderCheckMovement.CustomerName
                        };

                        await _connection.SendAsync("SendOrderCheckStatus", orderCheck, caller);
                    }
                }
            }
            catch (Exception e)
            {
                await LogError(e.Message, nameof(GetOrderCheckStatus), caller);
                await _connection.SendAsync("SendNotification",
                    new Notification { Name = "MenuServiceInternalError", Description = e.Message }, caller);
            }
        }

        /// <summary>
        /// Moves the listed items from one check to another and posts both sides as item transfers
        /// with the waiter origin; any exception is logged and reported with
        /// MenuServiceTransferItemsError.
        /// </summary>
        private async Task TransferItems(OrderCheckTransferItems orderCheckTransfer, string caller)
        {
            try
            {
                var orderCheckSourceMovement = await _orderCheckServiceApplication.GetOrderCheckMovement(orderCheckTransfer.OrderCheckSourceCode);
                var orderCheckDestinationMovement = await _orderCheckServiceApplication.GetOrderCheckMovement(orderCheckTransfer.OrderCheckDestinationCode);

                // Mutates both loaded checks in memory: item ownership, totals and item lists are
                // set before anything is posted.
                MoveItensFromOrderCheckSourceToDestination(orderCheckTransfer, orderCheckSourceMovement, orderCheckDestinationMovement);

                // When the source still lists items after the move it is stamped with a
                // cancellation time and justification and posted through
                // PostHistoryOfOrderCheckMovement; otherwise it is re-posted as a normal movement
                // with IsItemsTransfer true.
                if (orderCheckSourceMovement.Items.Any())
                {
                    orderCheckSourceMovement.CancellationTime = DateTime.UtcNow;
                    orderCheckSourceMovement.CancellationJustification = "Transferência de todos os itens";
                    await _orderCheckServiceApplication.PostHistoryOfOrderCheckMovement(ConvertOrderCheckListRequest(orderCheckSourceMovement));
                }
                else
                {
                    orderCheckSourceMovement.LastItemTime = DateTime.Now;

                    var orderRequest = new OrderCheckRequestModel
                    {
                        OrderCheck = orderCheckSourceMovement,
                        IsItemsTransfer = true,
                        IsPosRequest = false,
                        PosCode = "0",
                        UseTicketGate = !string.IsNullOrEmpty(_company.Parameterization.TicketGateModelId),
                        OringinName = "pedemaisgarcom",
                        PackageType = Draberix.OrderCheck.Application.RequestModels.PackageTypes.Garcom
                    };

                    await _orderCheckServiceApplication.PostOrderCheckMovement(orderRequest);
                }

                // A destination that is Available is opened here: Busy, a new OrderCheckId, not
                // blocked, head count 1 for a group check and 0 otherwise, with opening and
                // last-item times set to now.
                if (orderCheckDestinationMovement.Status == Status.Avaiable)
                {
                    orderCheckDestinationMovement.CompanyId = orderCheckTransfer.CompanyId;
                    orderCheckDestinationMovement.OrderCheckCode = orderCheckTransfer.OrderCheckDestinationCode;
                    orderCheckDestinationMovement.IsBlocked = false;
                    orderCheckDestinationMovement.HeadCount = orderCheckDestinationMovement.IsGroupCheck ? 1 : 0;
                    orderCheckDestinationMovement.Status = Status.Busy;
                    orderCheckDestinationMovement.OrderCheckId = Guid.NewGuid();
                    orderCheckDestinationMovement.Historic = false;
                    orderCheckDestinationMovement.OrderCheckOpeningTime = DateTime.Now;
                    orderCheckDestinationMovement.LastItemTime = DateTime.Now;
                }

                // The destination is always posted, whether it was just opened or already open.
                var orderDestinationRequest = new OrderCheckRequestModel
                {
                    OrderCheck = orderCheckDestinationMovement,
                    IsItemsTransfer = true,
                    IsPosRequest = false,
                    PosCode = "0",
                    UseTicketGate = !string.IsNullOrEmpty(_company.Parameterization.TicketGateModelId),
                    OringinName = "pedemaisgarcom",
                    PackageType = Draberix.OrderCheck.Application.RequestModels.PackageTypes.Garcom
                };

                await _orderCheckServiceApplication.PostOrderCheckMovement(orderDestinationRequest);
                
                // Sent only after both posts have completed without throwing.
                await _connection.SendAsync("SendNotification",
                    new Notification { Name = "MenuServiceItemsTransfered", Description = "Itens transferidos com sucesso!" }, caller);
            }
            catch (Exception e)
            {
                await LogError(e.Message, nameof(TransferItems), caller);
                await _connection.SendAsync("SendNotification",
                    new Notification { Name = "MenuServiceTransferItemsError", Description = "Falha no processo de Transferência (CreateOrder):  " + e.Message }, caller);
            }
        }

        /// <summary>
        /// Wraps a check in a list request with the company's default printer, trading name,
        /// document and the check's own service charges. The printer object is always created, with
        /// null fields when no default printer is configured. First requires at least one item with
        /// a non-null SellerLogin and one with PrintOut true, otherwise it throws
        /// InvalidOperationException.
        /// </summary>
        public OrderCheckListRequestModel ConvertOrderCheckListRequest(OrderCheckModel orderCheckRequest)
        {
            var requestResult = new OrderCheckListRequestModel
            {
                OrderCheck = orderCheckRequest,
                Printer = new PrinterModel()
                {
                    Id = _company.Parameterization.OrderCheckDefaultPrinter?.Id,
                    IpAddress = _company.Parameterization.OrderCheckDefaultPrinter?.IpAddress,
                    MonitorCode = _company.Parameterization.OrderCheckDefaultPrinter?.MonitorCode,
                    Port = _company.Parameterization.OrderCheckDefaultPrinter?.Port,
                    PrinterModelIsPanel = _company.Parameterization.OrderCheckDefaultPrinter?.PrinterModelIsPanel ?? false,
                    PrinterModelName = _company.Parameterization.OrderCheckDefaultPrinter?.PrinterModelName,
                    PrinterTypeName = _company.Parameterization.OrderCheckDefaultPrinter?.PrinterTypeName,
                    WindowsPrinterName = _company.Parameterization.OrderCheckDefaultPrinter?.WindowsPrinterName,
                    Name = _company.Parameterization.OrderCheckDefaultPrinter?.Name
                },
                PosCode = "0",
                TradingName = _company.TradingName,
                CompanyDocument = _company.DocumentNumber,
                OrderChecksCodeLinked = orderCheckRequest.OrderCheckCodesLinked,
                SellerLogin = orderCheckRequest.Items.First(n => n.SellerLogin != null).SellerLogin,
                PrintOut = orderCheckRequest.Items.First(n => n.PrintOut).PrintOut,
                UseTicketGate = !string.IsNullOrEmpty(_company.Parameterization.TicketGateModelId),
                ServiceCharges = orderCheckRequest.ServiceCharge?.Select(s => new ServiceChargeModel
                {
                    CalculatedTotalValue = s.CalculatedTotalValue,
                    CalculatedValue = s.CalculatedValue,
                    Name = s.Name,
                    Value = s.Value
                }).ToList()
            };

            return requestResult;
        }

        /// <summary>
        /// Stamps each item named in TransferItemIds with transfer data and the destination's
        /// OrderCheckId, renumbers it and recomputes both checks' totals; an id missing from the
        /// source makes First throw.
        /// </summary>
        private void MoveItensFromOrderCheckSourceToDestination(OrderCheckTransferItems orderCheckTransfer,
            OrderCheckModel orderCheckSourceMovement, OrderCheckModel orderCheckDestinationMovement)
        {
            // Numbering starts at the destination's item count, or 1 when its Items is null.
            // Example: a destination with 3 items and two moved items gives ItemId 3 and 4 with
            // OrderCheckIndex 0 and 1.
            var destinationItemCount = (orderCheckDestinationMovement.Items?.Count() ?? 1);
            var movedItems = new List<OrderCheckItemModel>();
            
            foreach (var itemId in orderCheckTransfer.TransferItemIds)
            {
                // The item is the same object held in the source list, so the changes below are
                // visible through the source as well.
                var item = orderCheckSourceMovement.Items.First(n => n.OrderCheckItemId == itemId); 
                
                item.TransferData = new OrderCheckItemTransferModel
                {
                    SellerCode = orderCheckTransfer.SellerCode,
                    OrderCheckDestinyCode = orderCheckTransfer.OrderCheckDestinationCode,
                    OrderCheckOriginCode = orderCheckTransfer.OrderCheckSourceCode,
                    TransferTime = DateTime.Now,
                };

                item.OrderCheckId = orderCheckDestinationMovement.OrderCheckId;
                item.ItemId = destinationItemCount;
                item.OrderCheckIndex = movedItems.Count;

                movedItems.Add(item);

                destinationItemCount++;
            }

            // The clone gets new OrderCheckItemIds and PrintOut false; the source list is then
            // replaced with an empty one.
            var sourceMovedItems = CloneItens(orderCheckSourceMovement.Items.ToList());
            
            orderCheckSourceMovement.Items = new List<OrderCheckItemModel>();
            
            // Clones are removed by ItemId, using the ItemId values already reassigned in the loop
            // above.
            foreach (var itemToDelete in movedItems.ToList())
            {
                sourceMovedItems.RemoveAll(n => n.ItemId == itemToDelete.ItemId);
            }
            
            sourceMovedItems.ForEach(orderCheckSourceMovement.Items.ToList().Add);

            foreach (var item in movedItems)
            {
                orderCheckDestinationMovement.Items.ToList().Add(item);
            }

            // Totals count only rows that are neither cancelled nor composition members, and
            // TotalValue equals SubTotalValue with no discount taken off. Example: rows 10 and 5
            // plus a cancelled 7 give 15 for both.
            orderCheckSourceMovement.SubTotalValue = orderCheckSourceMovement.Items.ToList().Where(x => !x.IsCanceled  && !x.ProductIsCompositionMember).Sum(n => n.TotalValue);
            orderCheckSourceMovement.TotalValue = orderCheckSourceMovement.SubTotalValue;

            orderCheckDestinationMovement.SubTotalValue = orderCheckDestinationMovement.Items.ToList().Where(x => !x.IsCanceled  && !x.ProductIsCompositionMember).Sum(n => n.TotalValue);
            orderCheckDestinationMovement.TotalValue = orderCheckDestinationMovement.SubTotalValue;
        }

        /// <summary>
        /// Builds new item objects from the given list, creating new printer, composition member,
        /// note and transfer objects instead of sharing the originals. Each clone gets a fresh
        /// OrderCheckItemId and PrintOut false, ProductFiscalRule is always a new object even when
        /// the source has none, and CompositionMembers is assigned from the source as is.
        /// </summary>
        public List<OrderCheckItemModel> CloneItens(List<OrderCheckItemModel> sourceOrderItens)
        {
            var listResult = new List<OrderCheckItemModel>();

            foreach (var item in sourceOrderItens)
            {
                listResult.Add(new OrderCheckItemModel
                {
                    OrderCheckItemId = Guid.NewGuid(),
                    OrderCheckId = item.OrderCheckId,
                    OrderCheckIndex = item.OrderCheckIndex,
                    ItemId = item.ItemId,
                    ProductId = item.ProductId,
                    ProductBarCode = item.ProductBarCode,
                    ProductShortName = item.ProductShortName,
                    MarketingClassificationId = item.MarketingClassificationId,
                    Quantity = item.Quantity * item.Quantity,
                    SellValue = item.SellValue,
                    TotalValue = item.TotalValue,
                    OrderCheckItemTime = item.OrderCheckItemTime,
                    OwnerProductId = item.ProductId,
                    ClientName = item.ClientName,
                    ComboId = item.ComboId,
                    ComboName = item.ComboName,
                    ComboQuantity = item.ComboQuantity,
                    ComboObservation = item.ComboObservation,
                    Observation = item.Observation,
                    IsCombo = item.IsCombo,
                    IsCanceled = item.IsCanceled,
                    PrintOut = false,
                    ProductUnityAcronym = item.ProductUnityAcronym,
                    SellerCode = item.SellerCode,
                    SellerLogin = item.SellerLogin,
                    ApplyServiceCharge = item.ApplyServiceCharge,
                    IsSplitOnSale = item.IsSplitOnSale,
                    PlatformName = item.PlatformName,
                    ProductIsCompositionMember = item.ProductIsCompositionMember,
                    CestCode = item.CestCode,
                    CompositionMembers = item.CompositionMembers,
                    CostValue = item.CostValue,
                    DiscountValue = item.DiscountValue,
                    IsComposition = item.IsComposition,
                    KitchenReferenceId = item.KitchenReferenceId,
                    KitchenStatus = item.KitchenStatus,
                    NcmCode = item.NcmCode,
                    CancelationJustification = item.CancelationJustification,
                    CancelationTime = item.CancelationTime,
                    ProductCompositionMembers = item.ProductCompositionMembers?.Select(n => new ProductCompositionMemberModel
                    {
                        ProductId = n.ProductId,
                        Id = n.Id,
                        ProductName = n.ProductName,
                        Quantity = n.Quantity,
                        TotalCost = n.TotalCost
                    }).ToList(),

                    TransferData = item.TransferData == null ? null : new OrderCheckItemTransferModel
                    {
                        OrderCheckDestinyCode = item.TransferData.OrderCheckDestinyCode,
                        OrderCheckOriginCode = item.TransferData.OrderCheckOriginCode,
                        SellerCode = item.TransferData.SellerCode,
                        TransferTime = item.TransferData.TransferTime,
                        DiscountValue = item.DiscountValue
                    },
                    
                    Printers = item.Printers?.Select(p => new ProductPrinterModel
                    {
                        Id = p.Id,
                        IpAddress = p.IpAddress,
                        MonitorCode = p.MonitorCode,
                        OrderOriginName = p.OrderOriginName,
                        Port = p.Port,
                        PrinterId = p.PrinterId,
                        PrinterModelIsPanel = p.PrinterModelIsPanel,
                        PrinterModelName = p.PrinterModelName,
                        PrinterName = p.PrinterName,
                        PrinterTypeName = p.PrinterTypeName,
                        WindowsPrinterName =  p.WindowsPrinterName 
                    }).ToList(),
                    ProductFiscalRule = new ProductFiscalRuleModel()
                    {
                        CfopCode = item.ProductFiscalRule?.CfopCode,
                        CofinsAliquot = item.ProductFiscalRule?.CofinsAliquot,
                        CofinsOperationNatureCode = item.ProductFiscalRule?.CofinsOperationNatureCode,
                        CstCofinsCode = item.ProductFiscalRule?.CstCofinsCode,
                        CstIcmsCode = item.ProductFiscalRule?.CstIcmsCode,
                        CstIcmsTaxTypeName = item.ProductFiscalRule?.CstIcmsTaxTypeName,
                        CstIpiCode = item.ProductFiscalRule?.CstIpiCode,
                        CstPisCode = item.ProductFiscalRule?.CstPisCode,
                        FiscalScenarioCstOriginCode = item.ProductFiscalRule?.FiscalScenarioCstOriginCode,
                        IcmsAliquot = item.ProductFiscalRule?.IcmsAliquot,
                        IcmsDeterminationMethodCode = item.ProductFiscalRule?.IcmsDeterminationMethodCode,
                        IcmsExemptionPercentage = item.ProductFiscalRule?.IcmsExemptionPercentage,
                        IcmsExemptionReasonCode = item.ProductFiscalRule?.IcmsExemptionReasonCode,
                        IcmsFcp = item.ProductFiscalRule?.IcmsFcp,
                        IcmsReduction = item.ProductFiscalRule?.IcmsReduction,
                        Id = item.ProductFiscalRule?.Id,
                        IpiAliquot = item.ProductFiscalRule?.IpiAliquot,
                        PisAliquot = item.ProductFiscalRule?.PisAliquot,
                        PisOperationNatureCode = item.ProductFiscalRule?.PisOperationNatureCode,
                        SubstitutionIcmsAliquot = item.ProductFiscalRule?.SubstitutionIcmsAliquot,
                        SubstitutionIcmsDeterminationMethodCode = item.ProductFiscalRule?.SubstitutionIcmsDeterminationMethodCode,
                        SubstitutionIcmsFcp = item.ProductFiscalRule?.SubstitutionIcmsFcp,
                        SubstitutionIcmsMargin = item.ProductFiscalRule?.SubstitutionIcmsMargin,
                        SubstitutionIcmsReduction = item.ProductFiscalRule?.SubstitutionIcmsReduction
                    },
                    ProductNotes = item.ProductNotes?
                    .Select(s => new ProductNoteModel
                    {
                        ProductNoteName = s.ProductNoteName,
                        ProductNoteType = s.ProductNoteType
                    }).ToList()
                });
            }

            return listResult;
        }

        /// <summary>
        /// Asks the register for transactions not yet integrated for the given company; the
        /// returned task is not awaited, so the hub callback returns without waiting for it to
        /// finish.
        /// </summary>
        private void NewIntegrationOrder(int companyId)
        {
            _orderCheckServiceApplication.GetNotIntegratedTransactions(companyId).ConfigureAwait(false);
        }
    }
}
