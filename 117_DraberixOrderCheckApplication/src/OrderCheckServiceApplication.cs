/*
 * Manages the lifecycle of order checks and of the tables they are linked to. This covers opening
 * checks and adding items, status changes, payment lists, closing, cancelling and transferring.
 * Each change is saved through the order check service and sent on as a remote movement; items
 * flagged for printing are also turned into print, kitchen and legacy KDS packages. A table is
 * itself stored as a group order check whose code is the table number, and PostTableLinked keeps
 * its list of linked check codes and its totals in step with every check that joins or leaves it.
 * Card checks are settled against a customer credit balance that is decrypted, compared and posted
 * back encrypted, while orders pulled from the cloud integration are merged into movements by
 * SaveTransactions and then run through PostOrderCheckMovement like any other post.
 */
using Draberix.OrderCheck.Application.Contracts;
using Draberix.OrderCheck.Application.Enums;
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Application.RequestModels;
using Draberix.OrderCheck.Application.Services;
using Draberix.Solus.Pdv.Core.Validators;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Draberix.OrderCheck.Application
{
    public class OrderCheckServiceApplication : IOrderCheckServiceApplication
    {
        /// <summary>
        /// Stores, reads and deletes order check movements; every state change in this class ends
        /// with a Save through this service, and Delete removes the live movement once a check has
        /// been saved with Historic set.
        /// </summary>
        private readonly IOrderCheckService _orderCheckService;

        private readonly IRemotePrintingService _remotePrintingService;

        private readonly IOrderKitchenService _orderKitchenService;

        private readonly IOrderKdsLegacyService _kdsLegacyService;

        /// <summary>
        /// Encrypts card ids and credit amounts and decrypts the stored balance; credit amounts
        /// pass the customer id as the second argument both when encrypted here and when decrypted
        /// in CheckCustomerLimit.
        /// </summary>
        private readonly IEncryptionValidator _encryptionValidator;

        private readonly IServiceChargesService _serviceChargesService;

        /// <summary>
        /// Reads customers and their credit balances and posts credit movements for card checks.
        /// </summary>
        private readonly ICustomerCreditService _customerCreditService;

        private readonly IEasyChoppIntegrationService _easyChoppIntegrationService;

        private readonly ITicketGateIntegrationService _ticketGateIntegrationService;

        /// <summary>
        /// Source of orders placed outside the point of sale that are not yet merged into local
        /// movements; see GetNotIntegratedTransactions.
        /// </summary>
        private readonly ICloudOrderIntegrationService _cloudOrderIntegrationService;
        /// <summary>
        /// Receives every collaborator by injection and only stores it; no other work is done here.
        /// </summary>
        public OrderCheckServiceApplication(IOrderCheckService orderCheckService, IRemotePrintingService remotePrintingService, IOrderKitchenService orderKitchenService, IOrderKdsLegacyService kdsLegacyService, IEncryptionValidator encryptionValidator, IServiceChargesService serviceChargesService, ICustomerCreditService customerCreditService, IEasyChoppIntegrationService easyChoppIntegrationService, ITicketGateIntegrationService ticketGateIntegrationService, ICloudOrderIntegrationService cloudOrderIntegrationService)
        {
            _orderCheckService = orderCheckService;
            _remotePrintingService = remotePrintingService;
            _orderKitchenService = orderKitchenService;
            _kdsLegacyService = kdsLegacyService;
            _encryptionValidator = encryptionValidator;
            _serviceChargesService = serviceChargesService;
            _customerCreditService = customerCreditService;
            _easyChoppIntegrationService = easyChoppIntegrationService;
            _ticketGateIntegrationService = ticketGateIntegrationService;
            _cloudOrderIntegrationService = cloudOrderIntegrationService;
        }

        /// <summary>
        /// Keeps the table movement in step with one order check joining or leaving it. The table
        /// is looked up as a movement whose code is orderCheck.TableNumber and carries the list of
        /// linked check codes plus running totals. With adding true the check's code and totals are
        /// added; with adding false they are removed, and when the last code leaves, the table is
        /// saved with Historic set (Canceled if cancel is true, otherwise Closed) and its live
        /// movement deleted. Exceptions are not caught here.
        /// </summary>
        public async Task<bool> PostTableLinked(OrderCheckModel orderCheck, bool adding, bool cancel)
        {
            // A null result means either no table movement exists or the lookup threw, since
            // GetOrderCheckMovement turns exceptions into null; both cases fall to the creation
            // branch at the end.
            var order = await GetOrderCheckMovement(orderCheck.TableNumber.GetValueOrDefault());
            if (order != null)
            {
                if (adding)
                {
                    // A table in status Avaiable is being opened fresh: it gets a new
                    // OrderCheckId, takes company, opening time, point of sale and totals from the
                    // joining check, and its linked list is reset to just that check's code.
                    if(order.Status == Status.Avaiable)
                    {
                        order.CompanyId = orderCheck.CompanyId;
                        order.OrderCheckOpeningTime = orderCheck.OrderCheckOpeningTime;
                        order.OrderCheckId = await GenerateOrderCheckId();
                        order.PointOfSaleId = orderCheck.PointOfSaleId;
                        order.Status = Status.Busy;
                        order.OrderCheckCodesLinked = new List<int> { orderCheck.OrderCheckCode };
                        order.TotalValue = orderCheck.TotalValue;
                        order.SubTotalValue = orderCheck.SubTotalValue;

                        // A password already on the table is kept; the joining check's password
                        // only fills an empty one.
                        if (string.IsNullOrEmpty(order.TablePassword))
                        {
                            order.TablePassword = orderCheck.TablePassword;
                        }
                    }
                    else
                    {
                        // A busy table appends a new code and adds its totals. Example: a table
                        // linked to [5] with total 30, joined by check 7 with total 20, becomes
                        // [5, 7] with total 50.
                        if (order.OrderCheckCodesLinked != null)
                        {
                            if (!order.OrderCheckCodesLinked.Contains(orderCheck.OrderCheckCode))
                            {
                                order.OrderCheckCodesLinked.Add(orderCheck.OrderCheckCode);
                                order.TotalValue += orderCheck.TotalValue;
                                order.SubTotalValue += orderCheck.SubTotalValue;
                            }
                            else
                            {
                                // The code is already linked, so adding its totals again would
                                // double-count; instead subtotal and total are rebuilt from the
                                // stored items of the table movement's own code. No items gives 0,
                                // and the total is set equal to the subtotal.
                                var items = await GetOrderCheckMovementItems(order.OrderCheckCode, false);
                                order.SubTotalValue = items?.Sum(n => n.TotalValue) ?? 0;
                                order.TotalValue = order.SubTotalValue;
                            }
                        }
                        else
                        {
                            // A busy table without a linked list starts one with this check, and
                            // its totals are replaced rather than added to.
                            order.OrderCheckCodesLinked = new List<int> { orderCheck.OrderCheckCode };
                            order.TotalValue = orderCheck.TotalValue;
                            order.SubTotalValue = orderCheck.SubTotalValue;
                        }
                    }
                    await _orderCheckService.Save(order).ConfigureAwait(false);
                }
                else
                {
                    // Removing subtracts totals only for a code that is actually linked, so
                    // repeating a removal leaves the totals unchanged. Example: [5, 7] with total
                    // 50 and check 7 with total 20 leaving gives [5] with total 30.
                    if (order.OrderCheckCodesLinked != null)
                    {
                        if (order.OrderCheckCodesLinked.Contains(orderCheck.OrderCheckCode))
                        {
                            order.OrderCheckCodesLinked.Remove(orderCheck.OrderCheckCode);
                            order.TotalValue -= orderCheck.TotalValue;
                            order.SubTotalValue -= orderCheck.SubTotalValue;
                        }
                    }

                    // A null list compares as not equal to 0, so a table with no list is just
                    // saved. With an empty list the table is finished: it is saved in its final
                    // state before its live movement is deleted, so the final state is stored
                    // before the live record goes.
                    if (order.OrderCheckCodesLinked?.Count == 0)
                    {
                        if (cancel)
                        {
                            // Cancelling records a fixed justification text and the UTC
                            // cancellation time; the else branch records the UTC closing time
                            // instead.
                            order.CancellationJustification = "cancelando";
                            order.CancellationTime = DateTime.UtcNow;
                            order.Historic = true;
                            order.Status = Status.Canceled;
                        }
                        else
                        {
                            order.Historic = true;
                            order.Status = Status.Closed;
                            order.OrderCheckClousingTime = DateTime.UtcNow;
                        }

                        await _orderCheckService.Save(order);
                        await DeleteOrderCheckMovement(order).ConfigureAwait(false);
                        return true;
                    }
                    else
                    {
                        await _orderCheckService.Save(order).ConfigureAwait(false);
                    }
                }
                return true;
            }
            else
            {
                // No table movement yet: a new group check is created with the table number as its
                // code, status Busy and the joining check as its only linked code. This branch
                // runs whatever adding and cancel are, so a removal against a missing table also
                // creates one.
                order = new OrderCheckModel
                {
                    OrderCheckOpeningTime = orderCheck.OrderCheckOpeningTime,
                    CompanyId = orderCheck.CompanyId,
                    IsGroupCheck = true,
                    OrderCheckCode = orderCheck.TableNumber.GetValueOrDefault(),
                    OrderCheckId = await GenerateOrderCheckId(),
                    PointOfSaleId = orderCheck.PointOfSaleId,
                    Status = Status.Busy,
                    TotalValue = orderCheck.TotalValue,
                    SubTotalValue = orderCheck.SubTotalValue,
                    OrderCheckCodesLinked = new List<int> { orderCheck.OrderCheckCode }
                };

                if (string.IsNullOrEmpty(order.TablePassword))
                {
                    order.TablePassword = orderCheck.TablePassword;
                }

                await _orderCheckService.Save(order).ConfigureAwait(false);
                return true;
            }
        }

        /// <summary>
        /// Deletes the live movement of each check in list order. The first failure stops the loop
        /// and returns false; checks earlier in the list stay deleted.
        /// </summary>
        public async Task<bool> DeleteOrderCheckMovement(List<OrderCheckModel> orderChecks)
        {
            try
            {
                foreach (var order in orderChecks)
                {
                    await _orderCheckService.Delete(order.OrderCheckCode).ConfigureAwait(false);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes one live movement by code and turns any exception into false; every caller in
        /// this class ignores the returned flag.
        /// </summary>
        public async Task<bool> DeleteOrderCheckMovement(OrderCheckModel orderCheck)
        {
            try
            {
                await _orderCheckService.Delete(orderCheck.OrderCheckCode).ConfigureAwait(false);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Merges pending integration orders into local movements before reading the check
        /// registers; the extra integration pull runs only when its flag is set. Any exception,
        /// from either pull or the register read, returns null rather than an empty list.
        /// </summary>
        public async Task<IEnumerable<OrderCheckRegisterModel>> GetOrderCheckRegister(int companyId, bool isEasyChoppEnabled = false)
        {
            try
            {
                if (isEasyChoppEnabled)
                {
                    var taskTransaction = _easyChoppIntegrationService.GetNotIntegratedTransactions(companyId);
                    await taskTransaction.ConfigureAwait(false);
                }

                var taskOrderIntegration = GetNotIntegratedTransactions(companyId);
                await taskOrderIntegration.ConfigureAwait(false);

                var orderCheckRegisters = await _orderCheckService.GetOrderCheckRegisters(companyId);
                return orderCheckRegisters;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Applies a status update to one check and to every check linked to it. The check is
        /// forced to Busy; head count and table number change only for positive values, while
        /// IsBlocked and Observation are always overwritten. A missing check leaves order null, so
        /// the first property access throws and the catch returns false.
        /// </summary>
        public async Task<bool> PostOrderCheckStatus(OrderCheckStatusRequestModel checkStatusRequest, bool isMenuService = false)
        {
            try
            {
                var order = await GetOrderCheckMovement(checkStatusRequest.OrderCheckCode);
                var tableOld = order.TableNumber;
                order.Status = Status.Busy;
                order.IsBlocked = checkStatusRequest.IsBlocked;
                order.HeadCount = checkStatusRequest.HeadCount > 0 ? checkStatusRequest.HeadCount : order.HeadCount;
                order.Observation = checkStatusRequest.Observation;
                order.TableNumber = checkStatusRequest.TableNumber > 0 ? checkStatusRequest.TableNumber : order.TableNumber;

                // Runs only when the table actually changes. Because Status was set to Busy above,
                // the first call always gets adding true and cancel false, which links the check
                // to the new table.
                if (checkStatusRequest.TableNumber > 0 && checkStatusRequest.TableNumber != tableOld)
                {
                    await PostTableLinked(order, order.Status != Status.Canceled && !(order.Status == Status.Closed), order.Status == Status.Canceled);
                    // For menu service requests with a previous table, the table number is swapped
                    // back so the second call unlinks the check from the old table, then restored
                    // before the check is saved.
                    if (tableOld > 0 && isMenuService)
                    {
                        order.TableNumber = tableOld;
                        await PostTableLinked(order, false, order.Status == Status.Canceled);
                        order.TableNumber = checkStatusRequest.TableNumber;
                    }
                }

                // Group checks never send ticket gate events; an individual check sends one only
                // when the request asks for it.
                if (!order.IsGroupCheck && checkStatusRequest.UseTicketGate)
                {
                    await _ticketGateIntegrationService.SendEventToTicketGate(order.OrderCheckCode, order.Status).ConfigureAwait(false);
                }

                await _orderCheckService.Save(order).ConfigureAwait(false);
                var sendTask = SendOrderCheckMovement(order);
                await Task.Run(() => sendTask.ConfigureAwait(false)).ConfigureAwait(false);

                // Linked checks are updated after the main one. A code 0 in the list is removed
                // and the movement stored under 0 is deleted before the remaining codes are read.
                if(order.OrderCheckCodesLinked?.Count > 0)
                {
                    if (order.OrderCheckCodesLinked.Contains(0))
                    {
                        order.OrderCheckCodesLinked.Remove(0);
                        await _orderCheckService.Delete(0);
                    }

                    // Each linked check only receives Busy and IsBlocked; head count, observation
                    // and table stay as stored. A linked code with no movement leaves orderCheck
                    // null and ends the whole call with false after the earlier saves.
                    foreach(var orderCheckCode in order.OrderCheckCodesLinked)
                    {
                        var orderCheck = await GetOrderCheckMovement(orderCheckCode);
                        orderCheck.Status = Status.Busy;
                        orderCheck.IsBlocked = checkStatusRequest.IsBlocked;

                        if (!order.IsGroupCheck && checkStatusRequest.UseTicketGate)
                        {
                            await _ticketGateIntegrationService.SendEventToTicketGate(order.OrderCheckCode, order.Status);
                        }

                        await _orderCheckService.Save(orderCheck).ConfigureAwait(false);
                        var sendTask1 = SendOrderCheckMovement(orderCheck);
                        await Task.Run(() => sendTask1.ConfigureAwait(false)).ConfigureAwait(false);
                    }
                }

                return true;
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// Puts checks into payment and optionally prints the payment list. With linked codes, each
        /// linked check is set to InPayment, given its stay time and integration flags, saved,
        /// given a service charge and sent; the request's charges are then replaced by the combined
        /// result. Otherwise a single check with a positive code gets the same steps without the
        /// integration flags. Any exception returns false.
        /// </summary>
        public async Task<bool> PostOrderCheckPaymentList(OrderCheckListRequestModel orderCheckPaymentListRequest)
        {
            try
            {
                List<ServiceChargeModel> charges = new List<ServiceChargeModel>();
                List<OrderCheckModel> orders = new List<OrderCheckModel>();

                if (orderCheckPaymentListRequest.OrderChecksCodeLinked?.Count > 0)
                {
                    foreach (var orderCheckCode in orderCheckPaymentListRequest.OrderChecksCodeLinked)
                    {
                        var orderCheck = await GetOrderCheckMovement(orderCheckCode);
                        orderCheck.Status = Status.InPayment;
                        orderCheck.IsEasyChoppTransaction = orderCheckPaymentListRequest.IsEasyChoppTransaction;
                        orderCheck.IsPosPaidEasyChoppEnabled = orderCheckPaymentListRequest.IsPosPaidEasyChoppEnabled.GetValueOrDefault();

                        // Stay time is the elapsed time since opening, formatted as hours and
                        // minutes of a day. Example: 2 h 35 min gives "02:35", and 26 h 10 min
                        // gives "02:10" because the day part is dropped.
                        var totalMinutes = DateTime.UtcNow.Subtract(orderCheck.OrderCheckOpeningTime);
                        orderCheck.TimeOfStay = new DateTime().Add(totalMinutes).ToString("HH:mm");

                        // The save runs before ServiceCharge is assigned, so the charge reaches
                        // the sent movement and the orders list but is set after the call that
                        // stores the check.
                        await _orderCheckService.Save(orderCheck).ConfigureAwait(false);

                        // Each check gets its own clones of the request's charges, so whatever the
                        // per-check calculation does to them leaves the originals intact for the
                        // combined calculation below.
                        var serviceCharges = new List<ServiceChargeModel>();
                        foreach (var serviceCharge in orderCheckPaymentListRequest.ServiceCharges)
                        {
                            var service = (ServiceChargeModel)serviceCharge.Clone();
                            serviceCharges.Add(service);
                        }

                        orderCheck.ServiceCharge = _serviceChargesService.CalculatesServiceCharge(orderCheck.Items?.ToList(), orderCheck.HeadCount, serviceCharges, orderCheck.DiscountValue, orderCheck.ConsumptionValue.GetValueOrDefault());
                        orders.Add(orderCheck);
                        var sendTask = SendOrderCheckMovement(orderCheck);
                        await Task.Run(() => sendTask.ConfigureAwait(false)).ConfigureAwait(false);
                    }

                    // charges keeps the original list for printing, while the request's property
                    // receives the combined charges computed over every collected order.
                    charges = orderCheckPaymentListRequest.ServiceCharges;
                    orderCheckPaymentListRequest.ServiceCharges = _serviceChargesService.CalculatesOrdersServiceCharge(orders, charges);
                }
                else if (orderCheckPaymentListRequest.OrderCheck != null)
                {
                    // The single-check path passes the request's charges without cloning and
                    // stores the loaded check back into the request. orders and charges stay empty
                    // here, so the payment print gets empty lists and reads the check from the
                    // request.
                    if (orderCheckPaymentListRequest.OrderCheck.OrderCheckCode > 0)
                    {
                        var orderCheck = await GetOrderCheckMovement(orderCheckPaymentListRequest.OrderCheck.OrderCheckCode);
                        orderCheck.Status = Status.InPayment;

                        var totalMinutes = DateTime.UtcNow.Subtract(orderCheck.OrderCheckOpeningTime);
                        orderCheck.TimeOfStay = new DateTime().Add(totalMinutes).ToString("HH:mm");

                        await _orderCheckService.Save(orderCheck).ConfigureAwait(false);
                        orderCheck.ServiceCharge = _serviceChargesService.CalculatesServiceCharge(orderCheck.Items?.ToList(), orderCheck.HeadCount, orderCheckPaymentListRequest.ServiceCharges, orderCheck.DiscountValue, orderCheck.ConsumptionValue.GetValueOrDefault());
                        orderCheckPaymentListRequest.OrderCheck = orderCheck;
                        var sendTask = SendOrderCheckMovement(orderCheck);
                        await Task.Run(() => sendTask.ConfigureAwait(false)).ConfigureAwait(false);
                    }
                }

                // Printing runs even when neither branch did any work, for example with no linked
                // codes and a single check whose code is not positive.
                if (orderCheckPaymentListRequest.PrintOut)
                {
                    await _remotePrintingService.PrintPaymentList(orderCheckPaymentListRequest, orders, charges).ConfigureAwait(false);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Closes, cancels or transfers one check or a group of linked checks, storing each with
        /// Historic set, removing its live movement and sending the change on. The path depends on
        /// whether linked codes are given, and the status on the request's OrderCheck decides what
        /// happens to items, card credit, table links and cancellation prints. Returns false on any
        /// exception or failed credit post; whatever was saved before that point stays saved.
        /// </summary>
        public async Task<bool> PostHistoryOfOrderCheckMovement(OrderCheckListRequestModel orderCheckListRequest)
        {
            try
            {
                List<OrderCheckModel> orderCheckList = new List<OrderCheckModel>();
                // Linked path: every check handled here is collected in orderCheckList, and all
                // their live movements are deleted together after the loop.
                if (orderCheckListRequest.OrderChecksCodeLinked?.Count > 0)
                {
                    if (orderCheckListRequest.OrderCheck != null)
                    {
                        // The main check takes the request's status as given, is stamped with a
                        // UTC closing time whatever that status is, and replaces the request's
                        // OrderCheck, so the status tests below read the loaded check.
                        if (orderCheckListRequest.OrderCheck.OrderCheckCode > 0)
                        {
                            var orderCheck = await GetOrderCheckMovement(orderCheckListRequest.OrderCheck.OrderCheckCode);
                            orderCheck.Historic = true;
                            orderCheck.Status = orderCheckListRequest.OrderCheck.Status;
                            orderCheck.IsEasyChoppTransaction = orderCheckListRequest.IsEasyChoppTransaction;
                            orderCheck.IsPosPaidEasyChoppEnabled = orderCheckListRequest.IsPosPaidEasyChoppEnabled.GetValueOrDefault();
                            orderCheck.OrderCheckClousingTime = DateTime.UtcNow;
                            await _orderCheckService.Save(orderCheck).ConfigureAwait(false);
                            orderCheckList.Add(orderCheck);
                            orderCheckListRequest.OrderCheck = orderCheck;
                        }
                    }

                    // Codes of 0 or below are skipped and codes with no movement are ignored, so
                    // the remaining checks of a partly missing group are still processed.
                    foreach (var orderCheckCode in orderCheckListRequest.OrderChecksCodeLinked.Where(n => n > 0))
                    {
                        var orderCheck = await GetOrderCheckMovement(orderCheckCode);
                        if (orderCheck != null && orderCheck.OrderCheckCode > 0)
                        {
                            orderCheck.Historic = true;
                            orderCheck.IsEasyChoppTransaction = orderCheckListRequest.IsEasyChoppTransaction;
                            orderCheck.IsPosPaidEasyChoppEnabled = orderCheckListRequest.IsPosPaidEasyChoppEnabled.GetValueOrDefault();

                            if (orderCheckListRequest.OrderCheck != null)
                            {
                                // Cancel or transfer: the check takes that status. A transfer gets
                                // a default DateTime as cancellation time and a fixed transfer
                                // justification; a cancel gets the UTC time and the justification
                                // on the request's OrderCheck.
                                if (orderCheckListRequest.OrderCheck.Status == Status.Canceled || orderCheckListRequest.OrderCheck.Status == Status.Transferred)
                                {
                                    var status = orderCheckListRequest.OrderCheck.Status == Status.Canceled ? Status.Canceled : Status.Transferred;
                                    orderCheck.Status = status;
                                    orderCheck.CancellationTime = status == Status.Canceled ? DateTime.UtcNow : new DateTime();
                                    orderCheck.CancellationJustification = status == Status.Canceled ? orderCheckListRequest.OrderCheck.CancellationJustification : "tranferido";

                                    // Every item ends canceled. PrintOut is set only for items
                                    // that were still live, so only those reach the cancellation
                                    // packages and the credit refund; items already canceled keep
                                    // their original cancellation time.
                                    if (orderCheck.Items != null)
                                    {
                                        foreach (var item in orderCheck.Items)
                                        {
                                            item.PrintOut = !item.IsCanceled;
                                            item.CancelationTime = item.IsCanceled ? item.CancelationTime : ((status == Status.Transferred) ? new DateTime() : DateTime.UtcNow);
                                            item.IsCanceled = true;
                                            item.CancelationJustification = status == Status.Canceled ? "cancelado" : "transferido";
                                        }

                                        // A card refund is posted only when the pos-paid flag is
                                        // present and false; a null flag means no refund. With all
                                        // items now canceled, CheckCustomerLimit counts the
                                        // formerly live items as canceled and none as added.
                                        // Example: a live item of 10 and an already canceled item
                                        // of 5 give canceledValue 10 and addedValue 0, so
                                        // AddCredit is true and 10 is credited back.
                                        if (!string.IsNullOrEmpty(orderCheck.CardId))
                                        {
                                            if(orderCheckListRequest.IsPosPaidEasyChoppEnabled.HasValue ? !orderCheckListRequest.IsPosPaidEasyChoppEnabled.GetValueOrDefault() : false)
                                            {
                                                var customerCenceledRequest = await CheckCustomerLimit(orderCheck);
                                                var creditCanceledRequest = new CustomerCreditModel
                                                {
                                                    CardId = _encryptionValidator.EncryptString(orderCheck.CardId),
                                                    CompanyId = orderCheck.CompanyId,
                                                    CreditValue = _encryptionValidator.EncryptString((customerCenceledRequest.AddCredit ? "" : "-") + customerCenceledRequest.CreditValue, customerCenceledRequest.CustomerId ),
                                                    CustomerId = customerCenceledRequest.CustomerId,
                                                    Id = Guid.NewGuid()
                                                };
                                                var requestCanceledResult = await PostCustomerCredit(creditCanceledRequest);
                                                // A failed credit post ends the whole call with
                                                // false before this check is saved or any collected
                                                // movement is deleted.
                                                if (!requestCanceledResult.Success)
                                                {
                                                    return false;
                                                }
                                            }
                                        }

                                        // Request for the cancellation packages; only a cancel
                                        // sends it to remote printing, kitchen and legacy KDS, and
                                        // a transfer produces no packages here.
                                        var orderCheckRequest = new OrderCheckRequestModel { OrderCheck = orderCheck, PosCode = orderCheckListRequest.PosCode, TradingName = orderCheckListRequest.TradingName, CompanyDocument = orderCheckListRequest.CompanyDocument, Printer = orderCheckListRequest.Printer, PackageType = PackageTypes.OrderCheck };

                                        if (status == Status.Canceled)
                                        {
                                            var remoteTask = _remotePrintingService.GenerateRemotePrintingPackages(orderCheckRequest);
                                            await Task.Run(() => remoteTask.ConfigureAwait(false)).ConfigureAwait(false);

                                            var kitchenTask = _orderKitchenService.GenerateCanceledOrderKitchenPackages(orderCheckRequest);
                                            await Task.Run(() => kitchenTask.ConfigureAwait(false)).ConfigureAwait(false);

                                            var legacyTask = _kdsLegacyService.GenerateCanceledOrderKdsLegacyPackages(orderCheckRequest);
                                            await Task.Run(() => legacyTask.ConfigureAwait(false)).ConfigureAwait(false);
                                        }
                                    }
                                }
                                else if (orderCheckListRequest.OrderCheck.Status == Status.Closed)
                                {
                                    orderCheck.Status = Status.Closed;
                                    orderCheck.OrderCheckClousingTime = DateTime.UtcNow;
                                    if (orderCheck.TableNumber.GetValueOrDefault() > 0)
                                    {
                                        await PostTableLinked(orderCheck, orderCheck.Status != Status.Canceled && !(orderCheck.Status == Status.Closed), orderCheck.Status == Status.Canceled).ConfigureAwait(false);
                                    }
                                }
                            }
                            else
                            {
                                orderCheck.Status = Status.Closed;
                                orderCheck.OrderCheckClousingTime = DateTime.UtcNow;
                                if (orderCheck.TableNumber.GetValueOrDefault() > 0)
                                {
                                    await PostTableLinked(orderCheck, orderCheck.Status != Status.Canceled && !(orderCheck.Status == Status.Closed), orderCheck.Status == Status.Canceled).ConfigureAwait(false);
                                }
                            }
                            // The check is listed for the group delete, saved after any table
                            // update and sent. A check whose request status matched none of the
                            // branches above is still saved with Historic set and its status
                            // unchanged.
                            orderCheckList.Add(orderCheck);

                            await _orderCheckService.Save(orderCheck).ConfigureAwait(false);

                            var sendTask = SendOrderCheckMovement(orderCheck);
                            await Task.Run(() => sendTask.ConfigureAwait(false)).ConfigureAwait(false);

                            if (!orderCheck.IsGroupCheck && orderCheckListRequest.UseTicketGate)
                            {
                                await _ticketGateIntegrationService.SendEventToTicketGate(orderCheck.OrderCheckCode, orderCheck.Status);
                            }
                        }
                    }

                    // The delete covers the main check and every linked one handled above.
                    if (orderCheckList.Count > 0)
                    {
                        await DeleteOrderCheckMovement(orderCheckList).ConfigureAwait(false);
                    }
                }
                else
                {
                    // Single path: the check takes the request's status and is saved with Historic
                    // set, and its live movement is deleted on every branch below.
                    if (orderCheckListRequest.OrderCheck != null)
                    {
                        if (orderCheckListRequest.OrderCheck.OrderCheckCode > 0)
                        {
                            var orderCheck = await GetOrderCheckMovement(orderCheckListRequest.OrderCheck.OrderCheckCode);
                            orderCheck.Status = orderCheckListRequest.OrderCheck.Status;
                            orderCheck.Historic = true;
                            orderCheck.IsEasyChoppTransaction = orderCheckListRequest.IsEasyChoppTransaction;
                            orderCheck.IsPosPaidEasyChoppEnabled = orderCheckListRequest.IsPosPaidEasyChoppEnabled.GetValueOrDefault();

                            // Items are cancelled and refunded as in the linked path; here the
                            // save and delete come before the cancellation packages are built.
                            if (orderCheck.Status == Status.Canceled || orderCheck.Status == Status.Transferred)
                            {
                                var status = orderCheck.Status == Status.Canceled ? Status.Canceled : Status.Transferred;

                                if (orderCheck.Items != null)
                                {
                                    foreach (var item in orderCheck.Items)
                                    {
                                        item.PrintOut = !item.IsCanceled;
                                        item.CancelationTime = item.IsCanceled ? item.CancelationTime : ((status == Status.Transferred) ? new DateTime() : DateTime.UtcNow);
                                        item.IsCanceled = true;
                                        item.CancelationJustification = status == Status.Canceled ? "cancelado" : "transferido";
                                    }

                                    if (!string.IsNullOrEmpty(orderCheck.CardId))
                                    {
                                        if (orderCheckListRequest.IsPosPaidEasyChoppEnabled.HasValue ? !orderCheckListRequest.IsPosPaidEasyChoppEnabled.GetValueOrDefault() : false)
                                        {
                                            var customerCenceledRequest = await CheckCustomerLimit(orderCheck);
                                            var creditCanceledRequest = new CustomerCreditModel
                                            {
                                                CardId = _encryptionValidator.EncryptString(orderCheck.CardId),
                                                CompanyId = orderCheck.CompanyId,
                                                CreditValue = _encryptionValidator.EncryptString((customerCenceledRequest.AddCredit ? "" : "-") + customerCenceledRequest.CreditValue, customerCenceledRequest.CustomerId),
                                                CustomerId = customerCenceledRequest.CustomerId,
                                                Id = Guid.NewGuid()
                                            };
                                            var requestCanceledResult = await PostCustomerCredit(creditCanceledRequest);
                                            if (!requestCanceledResult.Success)
                                            {
                                                return false;
                                            }
                                        }
                                    }

                                    await _orderCheckService.Save(orderCheck);
                                    await DeleteOrderCheckMovement(orderCheck).ConfigureAwait(false);

                                    var orderCheckRequest = new OrderCheckRequestModel { OrderCheck = orderCheck, PosCode = orderCheckListRequest.PosCode, TradingName = orderCheckListRequest.TradingName, CompanyDocument = orderCheckListRequest.CompanyDocument, Printer = orderCheckListRequest.Printer, PackageType = PackageTypes.OrderCheck };

                                    if (status == Status.Canceled)
                                    {
                                        var remoteTask = _remotePrintingService.GenerateRemotePrintingPackages(orderCheckRequest);
                                        await Task.Run(() => remoteTask.ConfigureAwait(false)).ConfigureAwait(false);

                                        var kitchenTask = _orderKitchenService.GenerateCanceledOrderKitchenPackages(orderCheckRequest);
                                        await Task.Run(() => kitchenTask.ConfigureAwait(false)).ConfigureAwait(false);

                                        var legacyTask = _kdsLegacyService.GenerateCanceledOrderKdsLegacyPackages(orderCheckRequest);
                                        await Task.Run(() => legacyTask.ConfigureAwait(false)).ConfigureAwait(false);
                                    }
                                }
                                else
                                {
                                    // No items to cancel: only the UTC cancellation time is
                                    // stamped, for transfers as well as cancels.
                                    orderCheck.CancellationTime = DateTime.UtcNow;
                                    await _orderCheckService.Save(orderCheck);
                                    await DeleteOrderCheckMovement(orderCheck).ConfigureAwait(false);
                                }
                            }
                            else
                            {
                                // Any other status, such as Closed, gets the UTC closing time
                                // before the save and delete.
                                orderCheck.OrderCheckClousingTime = DateTime.UtcNow;
                                await _orderCheckService.Save(orderCheck);
                                await DeleteOrderCheckMovement(orderCheck).ConfigureAwait(false);
                            }

                            // The table number is read from the request's copy before it is
                            // replaced below. The adding flag follows the final status: Closed
                            // gives false, Canceled gives false with cancel true, and Transferred
                            // or any other status gives adding true, which links the check to the
                            // table.
                            if (orderCheckListRequest.OrderCheck.TableNumber.GetValueOrDefault() > 0)
                            {
                                await PostTableLinked(orderCheck, orderCheck.Status != Status.Canceled && !(orderCheck.Status == Status.Closed), orderCheck.Status == Status.Canceled).ConfigureAwait(false);
                            }

                            orderCheckListRequest.OrderCheck = orderCheck;
                            var sendTask = SendOrderCheckMovement(orderCheck);
                            await Task.Run(() => sendTask.ConfigureAwait(false)).ConfigureAwait(false);
                        }
                    }
                }

                // Cancel prints receive orderCheckList, which stays empty on the single path, so
                // there the print has only the request's OrderCheck. This ticket gate event is for
                // the request's own check, in addition to those sent for each linked check above.
                if (orderCheckListRequest.OrderCheck != null)
                {
                    if (orderCheckListRequest.OrderCheck.Status == Status.Canceled || orderCheckListRequest.OrderCheck.Status == Status.Transferred)
                    {
                        var cancelTask = _remotePrintingService.PrintCancel(orderCheckListRequest, orderCheckList);
                        await Task.Run(() => cancelTask.ConfigureAwait(false)).ConfigureAwait(false);
                    }

                    if (!orderCheckListRequest.OrderCheck.IsGroupCheck && orderCheckListRequest.UseTicketGate)
                    {
                        await _ticketGateIntegrationService.SendEventToTicketGate(orderCheckListRequest.OrderCheck.OrderCheckCode, orderCheckListRequest.OrderCheck.Status).ConfigureAwait(false);
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Saves a check posted by the point of sale or by the integration merge. It first merges
        /// new items into the stored ones, then settles card credit, links the table and builds
        /// packages for items flagged PrintOut. Errors become a failed result carrying the
        /// exception message; credit problems return their own messages before the check is saved.
        /// </summary>
        public async Task<ReturnRequestModel> PostOrderCheckMovement(OrderCheckRequestModel orderCheckRequest)
        {
            try
            {
                // Code 0 is never processed further: the movement stored under 0 is deleted and
                // success is returned.
                if (orderCheckRequest.OrderCheck.OrderCheckCode == 0)
                {
                    await _orderCheckService.Delete(0);
                    return new ReturnRequestModel { ErrorMessage = "", Sucess = true };
                }

                if (orderCheckRequest.IsPosRequest)
                {
                    // Stored items are loaded only when the check is not closed by name. With that
                    // flag set, or when nothing is stored, the request's Items list is used as
                    // sent and NewItems is not merged.
                    var orderCheckMovementItems = !orderCheckRequest.IsClosedByName ? (await GetOrderCheckMovementItems(orderCheckRequest.OrderCheck.OrderCheckCode, false, orderCheckRequest.OrderCheck.CompanyId))?.ToList() : null;
                    // An items transfer renumbers the request's items 1, 2, 3 and so on in list
                    // order, setting ItemId and OrderCheckIndex to the same value.
                    if (orderCheckRequest.IsItemsTransfer)
                    {
                        if (orderCheckRequest.OrderCheck.Items != null)
                        {
                            int index = 1;
                            foreach (var item in orderCheckRequest.OrderCheck.Items)
                            {
                                item.ItemId = index;
                                item.OrderCheckIndex = index;
                                index++;
                            }
                        }
                    }
                    else if (orderCheckMovementItems != null && orderCheckMovementItems.Any())
                    {
                        // Print and cancel fields of stored items are overwritten from the
                        // matching request items by OrderCheckItemId; request items with no stored
                        // match are ignored, and no other field is copied.
                        if (orderCheckRequest.OrderCheck.Items != null)
                        {
                            foreach (var item in orderCheckRequest.OrderCheck.Items)
                            {
                                if (orderCheckMovementItems.Any(n => n.OrderCheckItemId == item.OrderCheckItemId))
                                {
                                    orderCheckMovementItems.First(n => n.OrderCheckItemId == item.OrderCheckItemId).PrintOut = item.PrintOut;
                                    orderCheckMovementItems.First(n => n.OrderCheckItemId == item.OrderCheckItemId).CancelationTime = item.CancelationTime;
                                    orderCheckMovementItems.First(n => n.OrderCheckItemId == item.OrderCheckItemId).CancelationJustification = item.CancelationJustification;
                                    orderCheckMovementItems.First(n => n.OrderCheckItemId == item.OrderCheckItemId).IsCanceled = item.IsCanceled;
                                }
                            }
                        }

                        // The next combo id and item index are one past the current maxima, found
                        // by sorting ascending and taking the last. Example: stored ComboIds 0, 2,
                        // 1 and ItemIds 1, 2, 3 give compositionCount 3 and itemIndex 4. The
                        // fallback to 1 cannot apply here, since this branch needs stored items.
                        int compositionCount = !(orderCheckMovementItems.Any()) ? 1 : orderCheckMovementItems.OrderBy(n => n.ComboId).Last().ComboId.GetValueOrDefault() + 1;
                        int itemIndex = orderCheckMovementItems.Any() ? orderCheckMovementItems.OrderBy(n => n.ItemId).Last().ItemId + 1 : 1;

                        // comboId tracks the incoming combo id of the group being numbered, and
                        // nextComboId the local id assigned to that group.
                        int comboId = 0;
                        int nextComboId = 0;

                        if (orderCheckRequest.NewItems != null && orderCheckRequest.NewItems.Any())
                        {
                            foreach (var orderItem in orderCheckRequest.NewItems)
                            {
                                // Consecutive combo or composition items sharing an incoming
                                // ComboId get one new local id, and a change of id starts the
                                // next. Example: incoming 7, 7, 9 become 3, 3, 4 when
                                // compositionCount starts at 3. An incoming id of 0 or null always
                                // starts a new group. ComboQuantity defaults to 1 only on a
                                // group's first item.
                                if(orderItem.IsCombo || orderItem.IsComposition)
                                {
                                    if(comboId == 0 || comboId != orderItem.ComboId)
                                    {
                                        comboId = orderItem.ComboId.GetValueOrDefault();
                                        nextComboId = compositionCount;
                                        orderItem.ComboId = nextComboId;
                                        orderItem.ComboQuantity = orderItem.ComboQuantity > 0 ? orderItem.ComboQuantity : 1 ;
                                        compositionCount++;
                                    }
                                }

                                // Each new item gets a fresh OrderCheckItemId and the next index,
                                // and starts live and flagged for printing. Its total is rounded
                                // to two places and made positive, so -4.5 is stored as 4.5.
                                orderCheckMovementItems.Add(new OrderCheckItemModel
                                {
                                    OrderCheckItemId = System.Guid.NewGuid(),
                                    OrderCheckId = orderCheckRequest.OrderCheck.OrderCheckId,
                                    OrderCheckIndex = itemIndex,
                                    ItemId = itemIndex,
                                    ProductId = orderItem.ProductId,
                                    ProductBarCode = orderItem.ProductBarCode,
                                    ProductShortName = orderItem.ProductShortName,
                                    MarketingClassificationId = orderItem.MarketingClassificationId,
                                    Quantity = orderItem.Quantity,
                                    SellValue = orderItem.SellValue,
                                    TotalValue = Math.Abs(Math.Round(orderItem.TotalValue, 2)),
                                    OrderCheckItemTime = DateTime.UtcNow,
                                    Observation = orderItem.Observation,
                                    IsCombo = orderItem.IsCombo,
                                    IsComposition = orderItem.IsComposition,
                                    IsCanceled = false,
                                    PrintOut = true,
                                    ProductUnityAcronym = orderItem.ProductUnityAcronym,
                                    SellerCode = orderItem.SellerCode,
                                    SellerLogin = orderItem.SellerLogin,
                                    ProductIsCompositionMember = orderItem.ProductIsCompositionMember,
                                    ApplyServiceCharge = orderItem.ApplyServiceCharge,
                                    IsSplitOnSale = orderItem.IsSplitOnSale,
                                    CestCode = orderItem.CestCode
                                });
                                var orderCheckItem = orderCheckMovementItems.Last();
                                // Combo and composition items take the local combo id, and all
                                // others get 0 whatever id they carried. Printers and product
                                // notes are copied into new objects rather than shared with the
                                // request.
                                orderCheckItem.ComboId = (orderItem.IsCombo || orderItem.IsComposition) ? nextComboId :  0;
                                orderCheckItem.ComboName = orderItem.ComboName;
                                orderCheckItem.ComboObservation = orderItem.ComboObservation;
                                orderCheckItem.ComboQuantity = orderItem.ComboQuantity;
                                orderCheckItem.CompositionMembers = orderItem.CompositionMembers;
                                orderCheckItem.ProductCompositionMembers = orderItem.ProductCompositionMembers;
                                orderCheckItem.CostValue = orderItem.CostValue;
                                orderCheckItem.KitchenReferenceId = orderItem.KitchenReferenceId;
                                orderCheckItem.KitchenStatus = orderItem.KitchenStatus;
                                orderCheckItem.NcmCode = orderItem.NcmCode;
                                orderCheckItem.OwnerProductId = orderItem.OwnerProductId;
                                orderCheckItem.PlatformName = orderItem.PlatformName;
                                orderCheckItem.Printers = orderItem.Printers?.Select(n => new ProductPrinterModel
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
                                    WindowsPrinterName =n.WindowsPrinterName
                                }).ToList();
                                orderCheckItem.ProductFiscalRule = orderItem.ProductFiscalRule;
                                orderCheckItem.ProductNotes = orderItem.ProductNotes?.Select(p => new ProductNoteModel
                                {
                                    ProductNoteName = p.ProductNoteName,
                                    ProductNoteType = p.ProductNoteType
                                }).ToList();
                                orderCheckItem.TransferData = orderItem.TransferData;
                                itemIndex++;
                            }
                        }


                        // Totals come from the merged list: the subtotal sums live items and the
                        // total subtracts the discount. Example: live items of 30 and 12.5, a
                        // canceled one of 8 and a discount of 5 give subtotal 42.5 and total 37.5.
                        orderCheckRequest.OrderCheck.Items = orderCheckMovementItems;
                        orderCheckRequest.OrderCheck.SubTotalValue = orderCheckMovementItems.Where(n => !n.IsCanceled).Sum(n => n.TotalValue);
                        orderCheckRequest.OrderCheck.TotalValue = orderCheckRequest.OrderCheck.SubTotalValue - orderCheckRequest.OrderCheck.DiscountValue;
                    }

                    // Every point of sale post stamps the last item time, whether or not items
                    // were merged.
                    orderCheckRequest.OrderCheck.LastItemTime = DateTime.UtcNow;
                }
                
                // Card settlement runs for card checks unless the pos-paid flag is set.
                // CheckCustomerLimit nets the printed items, and when the balance is short it
                // returns SentWithSuccess false, so the post stops with an insufficient credit
                // error before anything is saved.
                if(!string.IsNullOrEmpty(orderCheckRequest.OrderCheck.CardId) && !orderCheckRequest.IsPosPaidEasyChoppEnabled)
                {
                    var customerRequest = await CheckCustomerLimit(orderCheckRequest.OrderCheck, orderCheckRequest.IsEasyChoppTransaction.GetValueOrDefault());
                    if (customerRequest.SentWithSuccess)
                    {
                        // A debit is prefixed with a minus sign before encryption and a credit
                        // back is not; the amount is encrypted with the customer id, the same
                        // argument used to decrypt the balance.
                        var creditRequest = new CustomerCreditModel
                        {
                            CardId = _encryptionValidator.EncryptString(orderCheckRequest.OrderCheck.CardId),
                            CompanyId = orderCheckRequest.OrderCheck.CompanyId,
                            CreditValue = _encryptionValidator.EncryptString((customerRequest.AddCredit ? "" : "-") + customerRequest.CreditValue, customerRequest.CustomerId),
                            CustomerId = customerRequest.CustomerId,
                            Id = Guid.NewGuid(),
                            AddCredit = customerRequest.AddCredit
                        };

                        var requestResult = await PostCustomerCredit(creditRequest);
                        if (!requestResult.Success)
                        {
                            return new ReturnRequestModel { ErrorMessage = "Erro de conexão com o Servidor Cloud", Sucess = false };
                        }
                    }
                    else
                    {
                        return new ReturnRequestModel { ErrorMessage = "Crédito insulficiente", Sucess = false };
                    }
                }

                // One new id is given to every live item flagged for printing in this post;
                // canceled or non-printing items keep the id they had. Combo quantity falls back
                // to the item quantity when it is not positive, and non-combo items get 0.
                var kitchenId = System.Guid.NewGuid();
                if (orderCheckRequest.OrderCheck.Items != null && orderCheckRequest.OrderCheck.Items.Any())
                {
                    foreach (var item in orderCheckRequest.OrderCheck.Items.Where(n => n.PrintOut && !n.IsCanceled))
                    {
                        item.KitchenReferenceId = kitchenId;
                        item.ComboQuantity = (item.IsCombo || item.IsComposition) ? (item.ComboQuantity > 0 ? item.ComboQuantity : item.Quantity) : 0 ;
                    }
                }

                // A check on a table is linked while live and unlinked when Canceled or Closed,
                // with cancel set only for Canceled.
                if (orderCheckRequest.OrderCheck.TableNumber > 0)
                {
                    await PostTableLinked(orderCheckRequest.OrderCheck, orderCheckRequest.OrderCheck.Status != Status.Canceled && !(orderCheckRequest.OrderCheck.Status == Status.Closed) , orderCheckRequest.OrderCheck.Status == Status.Canceled).ConfigureAwait(false);
                }

                // All five package tasks are started before any of them is awaited; an exception
                // from any one surfaces at its await and fails the post through the catch.
                if (orderCheckRequest.OrderCheck.Items != null && orderCheckRequest.OrderCheck.Items.Any(n => n.PrintOut))
                {
                    var remoteTask = _remotePrintingService.GenerateRemotePrintingPackages(orderCheckRequest);
                    var kitchenTask = _orderKitchenService.GenerateOrderKitchenPackages(orderCheckRequest);
                    var kitchenCancelTask = _orderKitchenService.GenerateCanceledOrderKitchenPackages(orderCheckRequest);
                    var legacyTask = _kdsLegacyService.GenerateOrderKdsLegacyPackages(orderCheckRequest);
                    var legacyCancelTask = _kdsLegacyService.GenerateCanceledOrderKdsLegacyPackages(orderCheckRequest);

                    await remoteTask.ConfigureAwait(false);
                    await kitchenTask.ConfigureAwait(false);
                    await kitchenCancelTask.ConfigureAwait(false);
                    await legacyTask.ConfigureAwait(false);
                    await legacyCancelTask.ConfigureAwait(false);

                    // PrintOut is cleared on every item after packaging and before the save, so a
                    // later post does not package these items again.
                    foreach (var item in orderCheckRequest.OrderCheck?.Items)
                    {
                        item.PrintOut = false;
                    }

                    // The discount is recalculated only here, when something was packaged;
                    // otherwise the totals set earlier stand.
                    if (orderCheckRequest.OrderCheck.DiscountValue > 0)
                    {
                        orderCheckRequest.OrderCheck = await CalculateDiscount(orderCheckRequest.OrderCheck);
                    }
                }

                // Integration flags from the request are copied onto the check just before it is
                // saved and sent.
                orderCheckRequest.OrderCheck.IsEasyChoppTransaction = orderCheckRequest.IsEasyChoppTransaction;
                orderCheckRequest.OrderCheck.IsPosPaidEasyChoppEnabled = orderCheckRequest.IsPosPaidEasyChoppEnabled;
                await _orderCheckService.Save(orderCheckRequest.OrderCheck).ConfigureAwait(false);
                var sendTask = SendOrderCheckMovement(orderCheckRequest.OrderCheck);

                await Task.Run(() => sendTask.ConfigureAwait(false)).ConfigureAwait(false);
                if (!orderCheckRequest.OrderCheck.IsGroupCheck && orderCheckRequest.UseTicketGate) 
                {
                    await _ticketGateIntegrationService.SendEventToTicketGate(orderCheckRequest.OrderCheck.OrderCheckCode, orderCheckRequest.OrderCheck.Status);
                }
                return new ReturnRequestModel { ErrorMessage = "", Sucess = true };
            }
            catch (Exception e)
            {
                return new ReturnRequestModel { ErrorMessage = e.Message, Sucess = false };
            }
        }

        /// <summary>
        /// Returns null both when nothing is stored and when the lookup throws, so callers cannot
        /// tell the two apart.
        /// </summary>
        public async Task<OrderCheckModel> GetOrderCheckMovement(int orderCheckCode)
        {
            try
            {
                var orderCheck = await _orderCheckService.GetOrderCheckMovement(orderCheckCode);
                return orderCheck;
            }
            catch 
            {
                return null;
            }

        }

        /// <summary>
        /// Merges pending integration orders first only for a positive company id; the listing call
        /// itself takes no company id. Returns DTOs from the service's GetOrderCheckMovements,
        /// while the method below with the crossed name returns models from GetOrdersMovements.
        /// Null on any exception.
        /// </summary>
        public async Task<IEnumerable<OrderCheckDto>> GetOrdersMovements(int companyId = 0, bool isEasyChoppEnabled = false)
        {
            try
            {
                if(companyId > 0)
                {
                    if (isEasyChoppEnabled)
                    {
                        var taskTransaction = _easyChoppIntegrationService.GetNotIntegratedTransactions(companyId);
                        await taskTransaction.ConfigureAwait(false);
                    }

                    var taskOrderIntegration = GetNotIntegratedTransactions(companyId);
                    await taskOrderIntegration.ConfigureAwait(false);
                }

                var orderChecks = await _orderCheckService.GetOrderCheckMovements();
                return orderChecks;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same pre-merge flow as GetOrdersMovements but returns full order check models; null on
        /// any exception.
        /// </summary>
        public async Task<IEnumerable<OrderCheckModel>> GetOrderCheckMovements(int companyId = 0, bool isEasyChoppEnabled = false)
        {
            try
            {
                if (companyId > 0)
                {
                    if (isEasyChoppEnabled)
                    {
                        var taskTransaction = _easyChoppIntegrationService.GetNotIntegratedTransactions(companyId);
                        await taskTransaction.ConfigureAwait(false);
                    }

                    var taskOrderIntegration = GetNotIntegratedTransactions(companyId);
                    await taskOrderIntegration.ConfigureAwait(false);
                }

                var orderChecks = await _orderCheckService.GetOrdersMovements();
                return orderChecks;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same pre-merge flow, then returns the stored items of one check; compositionMembers is
        /// passed to the service unchanged.
        /// </summary>
        public async Task<IEnumerable<OrderCheckItemModel>> GetOrderCheckMovementItems(int orderCheckCode, bool compositionMembers, int companyId = 0, bool isEasyChoppEnabled = false)
        {
            try
            {
                if (companyId > 0)
                {
                    if (isEasyChoppEnabled)
                    {
                        var taskTransaction = _easyChoppIntegrationService.GetNotIntegratedTransactions(companyId);
                        await taskTransaction.ConfigureAwait(false);
                    }

                    var taskOrderIntegration = GetNotIntegratedTransactions(companyId);
                    await taskOrderIntegration.ConfigureAwait(false);
                }

                var orderChecksItems = await _orderCheckService.GetOrderCheckMovementItems(orderCheckCode, compositionMembers);
                return orderChecksItems;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Sends the movement onward; every caller in this class saves the check before sending it.
        /// </summary>
        public async Task SendOrderCheckMovement(OrderCheckModel orderCheckMovement)
        {
             await _orderCheckService.SendRemoteOrderCheckMovement(orderCheckMovement).ConfigureAwait(false);
        }

        public async Task PrintRemotePacks()
        {
            var task = _remotePrintingService.PrintRemotePackages();
            await Task.Run(() => task.ConfigureAwait(false)).ConfigureAwait(false);
        }

        /// <summary>
        /// Works out the net credit movement for a card check and whether the balance covers it.
        /// Only items flagged PrintOut count, canceled ones on one side and live ones on the other.
        /// Example: added 30 and canceled 10 give AddCredit false and 20 to debit, allowed when the
        /// balance is at least 20; canceled 25 and added 5 give AddCredit true and 20 credited
        /// back, always allowed. The decrypted balance is parsed with invariant culture, so it uses
        /// a dot as decimal separator.
        /// </summary>
        public async Task<CustomerCreditModel> CheckCustomerLimit(OrderCheckModel orderCheck, bool isEasyChopTransaction = false)
        {
            var cardIdEncrypted = _encryptionValidator.EncryptString(orderCheck.CardId);
            var customer = await GetCustomer(orderCheck.CompanyId, cardIdEncrypted);

            var canceledValue = orderCheck.Items.Where(n => n.PrintOut && n.IsCanceled).Sum(n => n.TotalValue);
            var addedValue = orderCheck.Items.Where(n => n.PrintOut && !n.IsCanceled).Sum(n => n.TotalValue);
            var addCredit = (canceledValue > addedValue);
            var totalValue = addCredit ? (canceledValue - addedValue) : (addedValue - canceledValue);
            var creditValue = double.Parse(_encryptionValidator.DecryptString(customer.Credit, customer.Id.ToString()), CultureInfo.InvariantCulture);

            // For integration transactions a debit larger than the balance is capped at the
            // balance, and SentWithSuccess is true regardless. Example: balance 15 and debit 20
            // send 15.
            if (isEasyChopTransaction)
            {
                if(creditValue < totalValue && addCredit == false)
                {
                    totalValue = creditValue;
                }
            }

            var customerRequest = new CustomerCreditModel
            {
                CardId = orderCheck.CardId,
                CreditValue = totalValue.ToString(CultureInfo.InvariantCulture),
                CompanyId = orderCheck.CompanyId,
                CustomerId = customer.Id.ToString(),
                SentWithSuccess = isEasyChopTransaction || addCredit || (totalValue <= creditValue),
                AddCredit = addCredit
            };

            return customerRequest;
        }

        /// <summary>
        /// Tests whether the balance covers the sum of all items of a transaction request; unlike
        /// the check overload, cancellations and PrintOut are not considered.
        /// </summary>
        public async Task<bool> CheckCustomerLimit(OrderTransactionRequestModel orderCheckRequest, string cardId, int companyId)
        {
            var cardIdEncrypted = _encryptionValidator.EncryptString(cardId);
            var customer = await GetCustomer(companyId, cardIdEncrypted);

            var totalValue = orderCheckRequest.Items.Sum(n => n.TotalValue);

            var creditValue = double.Parse(_encryptionValidator.DecryptString(customer.Credit, customer.Id.ToString()), CultureInfo.InvariantCulture);

            return totalValue <= creditValue;
        }

        /// <summary>
        /// Like the other guarded reads in this class, any exception becomes null.
        /// </summary>
        public async Task<IEnumerable<OrderCheckItemModel>> GetOrderCheckCompositionItems(int orderCheckCode)
        {
            try
            {
                var items = await _orderCheckService.GetOrderCheckCompositionItems(orderCheckCode);
                return items;
            }
            catch 
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike the guarded local lookups, these company reads let exceptions reach the caller.
        /// </summary>
        public async Task<CompanyModel> GetCompany(int companyId)
        {
            return await _orderCheckService.GetCompany(companyId);
        }

        public async Task<IEnumerable<CompanyModel>> GetCompanies()
        {
            return await _orderCheckService.GetCompanies();
        }

        public async Task<CustomerCreditValueRequestModel> GetCustomer(int companyId, string cardId)
        {
            return await _customerCreditService.GetCustomer(companyId, cardId);
        }

        public async Task<CustomerCreditRequestModel> PostCustomerCredit(CustomerCreditModel customerCredit)
        {
            return await _customerCreditService.PostCustomerCredit(customerCredit);
        }

        /// <summary>
        /// Finds the first customer holding a card linked to the given check code; customers
        /// without cards are skipped, and a null customer list gives null.
        /// </summary>
        public async Task<CustomerModel> CheckCustomerLinkedToOrderCheck(int companyId, int orderCheckCode)
        {
            var customers = await _customerCreditService.GetCustomers(companyId);
            var customer = customers?.Where(n => n.Cards != null).FirstOrDefault(c => c.Cards.Any(i => i.OrderCheckNumber == orderCheckCode));
            return customer;
        }

        /// <summary>
        /// A code is valid when some register's range covers it, bounds included, and it is not one
        /// of that register's inactive codes; the first such register supplies the group flag and
        /// couvert value. Example: a register from 100 to 199 with inactive code 150 accepts 120
        /// but not 150, unless a later register covers 150. No registers, or a failed read, gives
        /// ResultOk false.
        /// </summary>
        public async Task<OrderCheckExistsModel> OrderCheckExists(int companyId, int orderCheckCode)
        {
            OrderCheckExistsModel result = new OrderCheckExistsModel { ResultOk = false };
            var orderRegisters = await GetOrderCheckLocalRegister(companyId);
            var orderCheckRegisterModels = orderRegisters?.ToList();
            if(orderCheckRegisterModels != null && orderCheckRegisterModels.Any())
            {
                foreach(var orderRegister in orderCheckRegisterModels)
                {
                    if(orderCheckCode <= orderRegister.EndNumber && orderCheckCode >= orderRegister.StartNumber)
                    {
                        if(orderRegister.InactiveCodes == null || !orderRegister.InactiveCodes.Contains(orderCheckCode))
                        {
                            result.IsGroupCheck = orderRegister.IsGroupCheck.GetValueOrDefault();
                            result.CouvertValue = orderRegister.CouvertValue.GetValueOrDefault();
                            result.ResultOk = true;
                            return result;
                        }
                    }
                }
            }
            return result;
        }

        public async Task<IEnumerable<OrderCheckRegisterModel>> GetOrderCheckLocalRegister(int companyId)
        {
            try
            {
                var orderCheckRegisters = await _orderCheckService.GetOrderCheckLocalRegisters(companyId);
                return orderCheckRegisters;
            }
            catch
            {
                return null;
            }
        }

        public async Task<CompanyModel> GetLocalCompany(int companyId)
        {
            try
            {
                var company = await _orderCheckService.GetLocalCompany(companyId);
                return company;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the service task directly, so unlike GetLocalServiceCharges any exception
        /// reaches the caller.
        /// </summary>
        public Task<IEnumerable<ServiceChargeModel>> GetServiceCharges(int companyId)
        {
            return _serviceChargesService.GetServiceCharges(companyId);
        }

        public async Task<IEnumerable<ServiceChargeModel>> GetLocalServiceCharges(int companyId)
        {
            try
            {
                var serviceCharges = await _serviceChargesService.GetLocalServiceCharges(companyId);
                return serviceCharges;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// New ids come from the service; PostTableLinked and SaveTransactions use this for newly
        /// created tables and checks.
        /// </summary>
        public async Task<Guid> GenerateOrderCheckId()
        {
            return await _orderCheckService.GenerateOrderCheckId();
        }

        /// <summary>
        /// Decides whether a check may be linked to this table. An existing movement must be a
        /// group check with a positive code, must have no items, must not be blocked, and must have
        /// status Avaiable, Busy or Idle. With no movement, the table number must fall in an active
        /// register range. Returns "ok" on success and a message otherwise.
        /// </summary>
        public async Task<string> CheckTable(int companyId, int tableNumber)
        {
            var table = await GetOrderCheckMovement(tableNumber);
            if (table != null)
            {
                if ((table.OrderCheckCode < 1 || !table.IsGroupCheck))
                {
                    return "Mesa Inválida";
                }

                if ((table.Items?.Count() ?? 0) > 0)
                {
                    return "Não é possível vincular uma comanda a mesa que já tenha itens";
                }

                // The item test repeats the one above and always holds by this point.
                if (!table.IsBlocked &&
                    (table.Items == null || !table.Items.Any()) &&
                    (table.Status == Status.Avaiable ||
                    table.Status == Status.Busy ||
                    table.Status == Status.Idle))
                {
                    return "ok";
                }

                return "Mesa indisponível";
            }

            var orderExists = await OrderCheckExists(companyId, tableNumber);
            if (orderExists.ResultOk)
            {
                return "ok";
            }

            return "Mesa fechada ou inexistente";
        }

        /// <summary>
        /// Recomputes discount amount, percentage and total on the same object it receives. The
        /// base sums live, non-member items above one cent, which leaves out sub-items that
        /// SaveTransactions prices at 0.01 with quantity 1. In percent mode the amount is derived:
        /// 10 % of a base of 80 gives 8; otherwise the percentage is derived: 8 off 80 gives 10.
        /// The total subtracts the amount from live non-member items without the one-cent filter,
        /// rounded and made positive.
        /// </summary>
        public async Task<OrderCheckModel> CalculateDiscount(OrderCheckModel orderCheck)
        {
            var order = orderCheck;
            double totalItemsValue = orderCheck.Items?
                .Where(n => !n.IsCanceled && !n.ProductIsCompositionMember && n.TotalValue > 0.01)
                .Sum(n => n.TotalValue) ?? 0;

            var percentValue = orderCheck.DiscountTypePercent ? orderCheck.PercentDiscountValue : Math.Round((orderCheck.DiscountValue * 100) / totalItemsValue, 2);
            var value = orderCheck.DiscountTypePercent ? Math.Round((totalItemsValue / 100) * orderCheck.PercentDiscountValue, 2) : orderCheck.DiscountValue;
  
            order.DiscountValue = value;
            order.PercentDiscountValue = percentValue;

            var totalValue = orderCheck.Items.ToList().Where(x => !x.IsCanceled && !x.ProductIsCompositionMember).Sum(n => n.TotalValue) - orderCheck.DiscountValue;
            order.TotalValue = Math.Abs(Math.Round(totalValue, 2));

            return order;
        }
        /// <summary>
        /// Builds a couvert item from the product. A null id is looked up as Guid.Empty, and an
        /// unknown product gives null. The item is fixed at ItemId and index 1, is not flagged for
        /// printing, and missing prices become 0.
        /// </summary>
        public async Task<OrderCheckItemModel> FillCouvert(int companyId, Guid? productCouvertId)
        {
            var productCouvert = await _orderCheckService.GetProduct(companyId, productCouvertId ?? Guid.Empty);
            if (productCouvert != null)
            {
                return new OrderCheckItemModel
                {
                    OrderCheckItemId = Guid.NewGuid(),
                    ItemId = 1,
                    ProductId = productCouvert.Id ?? Guid.Empty,
                    ComboId = 0,
                    ComboName = "",
                    Observation = productCouvert.Observation,
                    Quantity = 1,
                    SellValue = productCouvert.SellPrice ?? 0,
                    TotalValue = productCouvert.SellPrice ?? 0,
                    IsCombo = false,
                    IsComposition = false,
                    IsCanceled = false,
                    CancelationJustification = "",
                    MarketingClassificationId = productCouvert.MarketingClassificationId ?? Guid.Empty,
                    ProductBarCode = productCouvert.MainBarcode,
                    ProductShortName = productCouvert.ShortName,
                    OrderCheckItemTime = DateTime.Now,
                    OrderCheckIndex = 1,
                    PrintOut = false,
                    ProductIsCompositionMember = false,
                    ProductUnityAcronym = productCouvert.ProductUnitAcronym,
                    NcmCode = productCouvert.NcmCode,
                    ProductFiscalRule = productCouvert.MainFiscalRule,
                    CestCode = productCouvert.CestCode,
                    ApplyServiceCharge = productCouvert.ApplyServiceCharge ?? false,
                    IsSplitOnSale = productCouvert.IsSplitOnSale ?? false,
                    PlatformName = "Pedemais"
                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Merges orders received from the cloud integration into local movements and posts each
        /// through PostOrderCheckMovement. An order whose IntegrationId is already recorded on its
        /// check is skipped, so repeated pulls add its items only once. One try wraps the whole
        /// loop, so an exception on any order stops the remaining ones and is swallowed.
        /// </summary>
        public async Task SaveTransactions(IEnumerable<OrderCheckIntegrationModel> orders)
        {
            try
            {
                foreach (var order in orders)
                {
                    // A missing check is created as a busy individual check, so the null test
                    // below always passes.
                    var orderCheckMovement = await _orderCheckService.GetOrderCheckMovement(order.OrderCheckCode) ??
                        new OrderCheckModel { IsGroupCheck = false, OrderCheckCode = order.OrderCheckCode, OrderCheckOpeningTime = DateTime.Now, OrderCheckId = await _orderCheckService.GenerateOrderCheckId(), Status = Status.Busy };

                    if (orderCheckMovement != null)
                    {
                        if(orderCheckMovement.OrdersIdControl == null || !orderCheckMovement.OrdersIdControl.Contains(order.IntegrationId))
                        {
                            if(orderCheckMovement.OrdersIdControl == null)
                            {
                                orderCheckMovement.OrdersIdControl = new List<string> { order.IntegrationId };
                            } else {
                                orderCheckMovement.OrdersIdControl.Add(order.IntegrationId);
                            }

                            // Stored items lose their PrintOut flag, so only the items added here
                            // are packaged by the post below.
                            var orderCheckMovementItems = orderCheckMovement.Items != null ? orderCheckMovement.Items?.ToList() : new List<OrderCheckItemModel>() ;

                            foreach (var item in orderCheckMovementItems)
                            {
                                item.PrintOut = false;
                            }

                            // The next combo id and item index are one past the current maxima, as
                            // in PostOrderCheckMovement.
                            int compositionCount = orderCheckMovementItems.Count > 0 ? orderCheckMovementItems.OrderBy(n => n.ComboId).Last().ComboId.GetValueOrDefault() + 1 : 1;
                            int itemIndex = orderCheckMovementItems.Count > 0 ? orderCheckMovementItems.OrderBy(n => n.ItemId).Last().ItemId + 1 : 1;
                            foreach (var orderItem in order.Items)
                            {
                                // An order item with sub-items becomes a combo: each sub-item is
                                // its own line, all of them share one combo id, and the combo id
                                // advances once per parent.
                                if (orderItem.SubItems != null && orderItem.SubItems.Any())
                                {
                                    // Priceless sub-items are given 0.01 each, and the
                                    // highest-priced sub-item is lowered by 0.01 for each of them,
                                    // so with quantities of 1 the combo keeps its total. Example:
                                    // sub-items 20, 0 and 0 become 19.98, 0.01 and 0.01.
                                    int pricelessProducts = 0;
                                    foreach (var item in orderItem.SubItems)
                                    {
                                        // Fresh ids let the highest-priced sub-item be found again
                                        // by id below.
                                        item.Id = Guid.NewGuid();
                                        if (item.SellValue <= 0)
                                        {
                                            item.TotalValue = 0.01 * item.Quantity;
                                            item.SellValue = 0.01;
                                            pricelessProducts++;
                                        }
                                    }

                                    var productHigherValue = orderItem.SubItems.OrderByDescending(n => n.SellValue).FirstOrDefault();
                                    if (productHigherValue != null)
                                    {
                                        orderItem.SubItems.First(n => n.Id == productHigherValue.Id).SellValue -= 0.01 * pricelessProducts;
                                        orderItem.SubItems.First(n => n.Id == productHigherValue.Id).TotalValue -= 0.01 * pricelessProducts;
                                    }

                                    foreach (var orderItemSubItem in orderItem.SubItems)
                                    {
                                        // Quantity and total are multiplied by the parent
                                        // quantity. Example: a sub-item with quantity 2 and total
                                        // 3 under a parent with quantity 2 gives quantity 4 and
                                        // total 6. On group checks the customer name goes on each
                                        // item.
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
                                            Quantity = (orderItemSubItem.Quantity * orderItem.Quantity),
                                            SellValue = orderItemSubItem.SellValue,
                                            TotalValue = Math.Abs(Math.Round((orderItemSubItem.TotalValue * orderItem.Quantity), 2)),
                                            OrderCheckItemTime = DateTime.Now,
                                            OwnerProductId = orderItem.ProductId,
                                            ClientName = order.IsGroupCheck ? order.CustomerName : ""
                                        });
                                        var orderCheckItem = orderCheckMovementItems.Last();
                                        orderCheckItem.ComboId = compositionCount;
                                        orderCheckItem.ComboName = orderItem.ProductName;
                                        orderCheckItem.ComboQuantity = orderItem.Quantity;
                                        orderCheckItem.ComboObservation = orderItem.Observation;
                                        orderCheckItem.Observation = orderItemSubItem.Observation;
                                        orderCheckItem.IsCombo = true;
                                        orderCheckItem.IsCanceled = false;
                                        orderCheckItem.PrintOut = true;
                                        orderCheckItem.ProductUnityAcronym = orderItemSubItem.ProductUnitAcronym;
                                        orderCheckItem.ApplyServiceCharge = orderItemSubItem.ApplyServiceCharge;
                                        orderCheckItem.IsSplitOnSale = orderItemSubItem.IsSplitOnSale;
                                        orderCheckItem.PlatformName = "goomer";
                                        orderCheckItem.Printers = orderItemSubItem.Printers?.Select(n => new ProductPrinterModel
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
                                        }).ToList();
                                        itemIndex++;
                                    }

                                    compositionCount++;
                                }
                                else
                                {
                                    // A plain order item is added as one line, flagged for
                                    // printing and tagged with a fixed platform and seller name.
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
                                        ProductUnityAcronym = orderItem.ProductUnitAcronym,
                                        ApplyServiceCharge = orderItem.ApplyServiceCharge,
                                        IsSplitOnSale = orderItem.IsSplitOnSale,
                                        PlatformName = "goomer",
                                        SellerLogin = "goomer",
                                        ClientName = order.IsGroupCheck ? order.CustomerName : "",
                                        ProductIsCompositionMember = orderItem.ProductIsCompositionMember
                                    });
                                    var orderCheckItem = orderCheckMovementItems.Last();
                                    orderCheckItem.Printers = orderItem.Printers?.Select(n => new ProductPrinterModel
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
                                    }).ToList();
                                    itemIndex++;
                                }
                            }

                            orderCheckMovement.Items = orderCheckMovementItems;
                            orderCheckMovement.LastItemTime = DateTime.Now;
                            // Totals are rebuilt from live items and the check's discount. A group
                            // check gets an empty customer name on the check itself, since the
                            // name is stored on each item instead.
                            orderCheckMovement.SubTotalValue = orderCheckMovement.Items?.Where(n => !n.IsCanceled)?.Sum(n => n.TotalValue) ?? 0;
                            orderCheckMovement.TotalValue = (orderCheckMovement.SubTotalValue) - orderCheckMovement.DiscountValue;
                            orderCheckMovement.CustomerName = order.IsGroupCheck ? "" : order.CustomerName;


                            // Posted as a non point of sale request, so PostOrderCheckMovement
                            // skips its own item merge and goes on to card settlement, table link,
                            // packaging, save and send; the returned result is not checked.
                            var orderRequest = new OrderCheckRequestModel { OrderCheck = orderCheckMovement, IsItemsTransfer = false, IsPosRequest = false, PosCode = "0", OringinName = "goomer", PackageType = Draberix.OrderCheck.Application.RequestModels.PackageTypes.Goomer, CreatedBy = "goomer" };
                            var requestResult = await PostOrderCheckMovement(orderRequest);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fetches the company's pending orders from the cloud and merges them. Exceptions from the
        /// fetch are not caught here; every caller in this class wraps the call in its own catch.
        /// </summary>
        public async Task GetNotIntegratedTransactions(int companyId)
        {
            var transactions = await _cloudOrderIntegrationService.GetCloudNotIntegratedTransactions(companyId);
            if (transactions != null && transactions.Any())
            {
                await SaveTransactions(transactions);
            }
        }
    }
}
