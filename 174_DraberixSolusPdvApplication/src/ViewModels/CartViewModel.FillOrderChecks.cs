/*
 * Refreshes the cart view model's order-check map from the order-check service and merges the
 * fetched movements into OrderCheckModelList. Closed and canceled checks are rebuilt as available
 * placeholders, and when nothing is returned every non-blocked check is. FillOrderChecks races the
 * service call against a 10-second delay. On timeout or a null result it clears
 * CurrentOrderChecks, OperationState.CurrentOrderChecks and OrderCheckModelList, marks the map for
 * reinitialization and may set a retry prompt. State is shared through view-model properties such
 * as IsLoading, ApplicationError, TypedMessage, QuestionMessage and
 * NeedToFillOrdercheckMovimentData, which gates whether a fetch happens at all. Callers receive
 * the fetched list, an empty list, or null after a null result or an exception.
 */
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Status = Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.Status;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel :
        BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>,
        IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>,
        IObserver<IEnumerable<PromotionModel>>,
        IObserver<IEnumerable<PrinterModel>>,
        IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        /// <summary>
        /// Any exception thrown while fetching or merging, including one from the service task, is
        /// caught below, logged and turned into a null return, so callers must handle null as well
        /// as an empty list.
        /// </summary>
        private async Task<List<OrderCheckModel>> FillOrderChecks()
        {
            try
            {
                IsLoading = true;
                var orderChecks = new List<OrderCheckModel>();
                Task<IEnumerable<OrderCheckModel>> operationTask = null;
                if (NeedToFillOrdercheckMovimentData)
                {
                    // The company id falls back to the default value of SimplifiedId's type when
                    // it has none; the same fallback is stamped on every merged and placeholder
                    // entry below.
                    operationTask = _orderCheckService.GetOrderCheckMovements(OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService, OperationState.Company.SimplifiedId.GetValueOrDefault(), OperationState.Company.Parameterization.IsEasyChoppEnabled);
                    // Task.WhenAny completes with whichever task finishes first; if the 10000 ms
                    // delay wins, the service task is not cancelled and keeps running, but its
                    // result is never read here.
                    if (await Task.WhenAny(operationTask, Task.Delay(10000)) == operationTask)
                    {
                        var result = await operationTask;
                        // A null service result leaves orderChecks null, which skips the merge and
                        // falls through to the null-result handling further down.
                        orderChecks = result?.ToList();
                        IsLoading = false;
                    }
                    else
                    {
                        IsLoading = false;
                        // On timeout every cached view of the checks is emptied so the map shows
                        // nothing stale; orderChecks is still the new empty list and is returned
                        // as such.
                        CurrentOrderChecks?.Clear();
                        OperationState.CurrentOrderChecks?.Clear();
                        OrderCheckModelList?.Clear();
                        orderChecks?.Clear();
                        FillOrderCheckMapInitialize = true;
                        // The prompt texts are only set when no error is already flagged and the
                        // map is on screen, so a repeated timeout does not overwrite a pending
                        // prompt.
                        if (!ApplicationError && OrderCheckMapIsVisible)
                        {
                            TypedMessage = "Sem conexão com o servidor de comandas/mesas!";
                            QuestionMessage = "Deseja tentar novamente?";
                            ApplicationError = true;
                            IsLoading = false;
                            FillOrderCheckMapInitialize = true;
                            // Keeps fetching enabled for later calls unless IsPosNano() reports
                            // true.
                            NeedToFillOrdercheckMovimentData = !IsPosNano();
                        }

                        return orderChecks;
                    }
                }
                else
                {
                    // With fetching disabled no service call is made and the empty list is
                    // returned.
                    return orderChecks;
                }

                if (orderChecks != null)
                {
                    // A non-empty result is merged; an empty one means no movements came back, so
                    // the else branch resets every non-blocked check to an available placeholder.
                    if (orderChecks.Count > 0)
                    {
                        foreach (var order in orderChecks)
                        {
                            // Entries with a code of zero or less are ignored and never added to
                            // the list.
                            if (order.OrderCheckCode > 0)
                            {
                                var m = OrderCheckModelList.FirstOrDefault(n => n.OrderCheckCode == order.OrderCheckCode);
                                if (m is not null)
                                {
                                    // When the cached entry has no last-item time or an older one,
                                    // the fetched movement date is kept unless it is
                                    // DateTime.MinValue, which falls back to the cashier opening's
                                    // date or now; otherwise the cached entry's date wins.
                                    if (m.LastItemTime is null || m.LastItemTime < order.LastItemTime)
                                        order.MovementDate = order.MovementDate != DateTime.MinValue
                                            ? order.MovementDate
                                            : OperationState.CurrentCashierOpening?.MovementDate ?? DateTime.Now;
                                    else
                                        order.MovementDate = m.MovementDate;
                                    // The icon glyph is set only for checks linked to other codes
                                    // or attached to a table number, and is blank otherwise.
                                    order.Icon = order.OrderCheckCodesLinked?.Count > 0 || order.TableNumber is not null ? "\uF0C6" : "";
                                    // Display and register settings are carried over from the
                                    // cached entry, since the fetched model replaces it in the
                                    // list.
                                    order.HideInOrderCheckMap = m.HideInOrderCheckMap;
                                    order.VisibleInFilterAll = m.VisibleInFilterAll;
                                    order.ConsumptionValue = m.ConsumptionValue;
                                    order.CouvertValue = m.CouvertValue;
                                    order.CustomerName = order.CustomerName;
                                    order.CompanyId = OperationState.Company.SimplifiedId.GetValueOrDefault();
                                    // PosDescription prefers the customer name for any check;
                                    // Description uses it only for non-group checks and otherwise
                                    // takes the cached PosDescription.
                                    order.PosDescription = string.IsNullOrEmpty(order.CustomerName) ? m.PosDescription : order.CustomerName;
                                    order.Description = !order.IsGroupCheck && !string.IsNullOrEmpty(order.CustomerName)
                                        ? order.CustomerName
                                        : m.PosDescription;
                                    // The subtotal takes the consumption value only when it is set
                                    // and at least the total: with ConsumptionValue 50 and
                                    // TotalValue 30 both become 50; with 20 and 30 both stay 30.
                                    var a = !order.ConsumptionValue.HasValue;
                                    order.SubTotalValue = (a || !(order.ConsumptionValue >= order.TotalValue))
                                        ? order.TotalValue
                                        : order.ConsumptionValue.Value;
                                    order.TotalValue = order.SubTotalValue;
                                    order.StatusVisible = m.StatusVisible;
                                    order.HideInOrderCheckMap = m.HideInOrderCheckMap;
                                    order.IsBlocked = order.IsBlocked;
                                    order.VisibleInFilterAll = m.VisibleInFilterAll;
                                    order.OrderRegisterDescription = m.OrderRegisterDescription;
                                    order.OrderRegisterConsumptionValue = m.OrderRegisterConsumptionValue;
                                    order.OrderRegisterCouvertValue = m.OrderRegisterCouvertValue;
                                    order.BorderColor = m.BorderColor;
                                    order.StatusColor = m.StatusColor;
                                    // Removing the cached entry and adding the fetched one moves
                                    // the check to the end of the list.
                                    OrderCheckModelList.Remove(m);
                                    OrderCheckModelList.Add(order);
                                }
                                else
                                {
                                    // A code not yet in the list is added with the company id and
                                    // the cashier opening's movement date (or now), replacing any
                                    // date from the service.
                                    order.CompanyId = OperationState.Company.SimplifiedId.GetValueOrDefault();
                                    order.MovementDate = OperationState.CurrentCashierOpening?.MovementDate ?? DateTime.Now;
                                    OrderCheckModelList.Add(order);
                                }
                            }
                        }
                        //INICIO - NÃO REMOVER !!!

                        var z = OrderCheckModelList.Where(n =>
                            n.Status == Status.Canceled || n.Status == Status.Closed);
                        // Codes are copied to a list first because the loop below removes and adds
                        // items in OrderCheckModelList, which would break a lazy enumeration over
                        // that same list.
                        var e = z.Select(i => i.OrderCheckCode).ToList();
                        // Enumerable.Reverse is called statically so List<T>.Reverse, which
                        // reverses in place and returns nothing, is not picked; the copy is walked
                        // last to first, so placeholders are appended in reverse order.
                        var checks = Enumerable.Reverse(e);

                        foreach (var code in checks)
                        {
                            // The register range whose StartNumber to EndNumber includes the code
                            // supplies the placeholder's limit, consumption, couvert, group flag
                            // and descriptions.
                            var check = OperationState.CurrentOrderCheckRegisters.FirstOrDefault(n =>
                                n.StartNumber <= code && n.EndNumber >= code);
                            var valueRange = check.EndNumber - check.StartNumber;
                            var valueRange2 = check.InactiveCodes?.Count() ?? 0;
                            // A range counts as visible in the all filter when its span minus its
                            // inactive codes is at most 100: Start 1, End 150 with 60 inactive
                            // gives 149 - 60 = 89, so true; with 40 inactive it gives 109, so
                            // false.
                            var visibleInFilterAll = valueRange - valueRange2 <= 100;
                            // Every entry with this code is removed before the placeholder is
                            // added, so each processed code ends up with a single entry.
                            OrderCheckModelList.RemoveAll(n => n.OrderCheckCode == code);
                            // The placeholder is a free check: zero totals, head count 1, not
                            // blocked, status and total hidden. A blank register description
                            // becomes " mesa " for group checks or " comanda " otherwise; any
                            // other description is lower-cased.
                            OrderCheckModelList.Add(new OrderCheckModel
                            {
                                StatusColor = "#FF6bc729",
                                BorderColor = "#FF6bc729",
                                CompanyId = OperationState.Company.SimplifiedId.GetValueOrDefault(),
                                StatusVisible = false,
                                TotalValueVisible = false,
                                MovementDate = OperationState.CurrentCashierOpening?.MovementDate ?? DateTime.Now,
                                OrderCheckCode = code,
                                LimitValue = check.LimitValue,
                                Status = Status.Available,
                                ConsumptionValue = check.ConsumptionValue,
                                CouvertValue = check.CouvertValue,
                                OrderRegisterConsumptionValue = check.ConsumptionValue,
                                OrderRegisterCouvertValue = check.CouvertValue,
                                TotalValue = 0,
                                SubTotalValue = 0,
                                IsBlocked = false,
                                HeadCount = 1,
                                IsGroupCheck = check.IsGroupCheck,
                                HideInOrderCheckMap = check.HideInOrderCheckMap,
                                VisibleInFilterAll = visibleInFilterAll,
                                PosDescription = string.IsNullOrEmpty(check.PosDescription)
                                    ? (check.IsGroupCheck ? " mesa " : " comanda ")
                                    : check.PosDescription.ToLower(),
                                Description = string.IsNullOrEmpty(check.PosDescription)
                                    ? (check.IsGroupCheck ? " mesa " : " comanda ")
                                    : check.PosDescription.ToLower(),
                                OrderRegisterDescription = string.IsNullOrEmpty(check.PosDescription)
                                    ? (check.IsGroupCheck ? " mesa " : " comanda ")
                                    : check.PosDescription.ToLower()
                            });
                        }

                        // FIM
                    }
                    else
                    {
                        // With no movements returned, every non-blocked code, including ones
                        // already available, is rebuilt as an available placeholder as above; the
                        // ToList copy again lets the loop change OrderCheckModelList.
                        var checks2 = Enumerable.Reverse(OrderCheckModelList.Where(n => n.Status != Status.Blocked).Select(i => i.OrderCheckCode).ToList());
                        foreach (var code in checks2)
                        {
                            // Codes of zero or less are skipped here, matching the merge above.
                            if (code > 0)
                            {
                                var check = OperationState.CurrentOrderCheckRegisters.FirstOrDefault(n =>
                                    n.StartNumber <= code && n.EndNumber >= code);
                                var valueRange = check.EndNumber - check.StartNumber;
                                var valueRange2 = check.InactiveCodes?.Count() ?? 0;
                                var visibleInFilterAll = valueRange - valueRange2 <= 100;
                                OrderCheckModelList.RemoveAll(n => n.OrderCheckCode == code);
                                OrderCheckModelList.Add(new OrderCheckModel
                                {
                                    StatusColor = "#FF6bc729",
                                    BorderColor = "#FF6bc729",
                                    StatusVisible = false,
                                    TotalValueVisible = false,
                                    CompanyId = OperationState.Company.SimplifiedId.GetValueOrDefault(),
                                    MovementDate = OperationState.CurrentCashierOpening?.MovementDate ?? DateTime.Now,
                                    OrderCheckCode = code,
                                    LimitValue = check.LimitValue,
                                    Status = Status.Available,
                                    ConsumptionValue = check.ConsumptionValue,
                                    CouvertValue = check.CouvertValue,
                                    OrderRegisterConsumptionValue = check.ConsumptionValue,
                                    OrderRegisterCouvertValue = check.CouvertValue,
                                    TotalValue = 0,
                                    SubTotalValue = 0,
                                    IsBlocked = false,
                                    HeadCount = 1,
                                    IsGroupCheck = check.IsGroupCheck,
                                    HideInOrderCheckMap = check.HideInOrderCheckMap,
                                    VisibleInFilterAll = visibleInFilterAll,
                                    PosDescription = string.IsNullOrEmpty(check.PosDescription)
                                        ? (check.IsGroupCheck ? " mesa " : " comanda ")
                                        : check.PosDescription.ToLower(),
                                    Description = string.IsNullOrEmpty(check.PosDescription)
                                        ? (check.IsGroupCheck ? " mesa " : " comanda ")
                                        : check.PosDescription.ToLower(),
                                    OrderRegisterDescription = string.IsNullOrEmpty(check.PosDescription)
                                        ? (check.IsGroupCheck ? " mesa " : " comanda ")
                                        : check.PosDescription.ToLower()
                                });
                            }
                        }
                    }

                    // Returns the fetched list. Its entries with positive codes that were not
                    // closed or canceled are the same instances now held in OrderCheckModelList.
                    return orderChecks;
                }

                // Reached when the service completed with null; the cached lists are cleared, the
                // same retry prompt as the timeout path may be set, and the null orderChecks is
                // returned.
                if (operationTask.Result is null)
                {
                    CurrentOrderChecks?.Clear();
                    OperationState.CurrentOrderChecks?.Clear();
                    OrderCheckModelList?.Clear();

                    FillOrderCheckMapInitialize = true;
                    if (!ApplicationError && OrderCheckMapIsVisible)
                    {
                        TypedMessage = "Sem conexão com o servidor de comandas/mesas!";
                        QuestionMessage = "Deseja tentar novamente?";
                        ApplicationError = true;
                        IsLoading = false;
                        FillOrderCheckMapInitialize = true;
                        NeedToFillOrdercheckMovimentData = !IsPosNano();
                    }
                    return orderChecks;
                }
                operationTask = null;

                return orderChecks;
            }
            catch (Exception e)
            {
                // Exceptions clear the loading flag and are logged with the POS code and the
                // method name before the method returns null.
                IsLoading = false;
                _logService.LogException(e, OperationState.Pos.Code, "FillOrderChecks");
            }

            return null;
        }
    }
}
