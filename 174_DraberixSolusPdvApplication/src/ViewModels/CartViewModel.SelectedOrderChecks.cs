/*
 * Loads the checks linked to the current order check, opens and loads cart items for the selected
 * checks, and merges a batch of updated checks into the check list. All three methods read and
 * write the shared OperationState and this view model's collections (CurrentOrderChecksLinked,
 * CartItemsOrderCheckMap, CartItemsCurrentOrderCheck, OrderCheckModelList). FillOrderChecksLinked
 * fetches each linked code from the order check service, adjusts its totals and styles it by
 * status. If none of the linked codes resolve, it resets the current check and saves it again as
 * open. FillSelectedOrderChecksItems may first open every available selected check, one at a time,
 * through OperationState.CurrentOrderCheck. It then sends the item list to either the order check
 * map cart or the current check cart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    /// <summary>
    /// Cart View Model Class
    /// </summary>
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        public async Task FillOrderChecksLinked()
        {
            // The list is rebuilt from scratch on each call, so earlier linked checks never
            // linger.
            CurrentOrderChecksLinked?.Clear();
            if (OperationState.CurrentOrderCheck?.OrderCheckCodesLinked != null)
            {
                foreach (var code in OperationState.CurrentOrderCheck?.OrderCheckCodesLinked)
                {
                    var orderLinked =
                        await _orderCheckService.GetOrderCheckMovement(code, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);
                    // The value GetUpdatedConsummationValue returns for this check against the
                    // current checks is added to both totals before the card is built, so the card
                    // shows more than the stored movement.
                    var itens = GetUpdatedConsummationValue(orderLinked, OperationState.CurrentOrderChecks);
                    orderLinked.TotalValue += itens;
                    orderLinked.SubTotalValue += itens;
                    // A fetched movement whose OrderCheckCode is not above zero is dropped, so
                    // that code gets no card.
                    if (orderLinked.OrderCheckCode > 0)
                    {
                        CurrentOrderChecksLinked.Add(new OrderCheckMapModel
                        {
                            StatusVisible = orderLinked.StatusVisible,
                            IsBlocked = orderLinked.IsBlocked,
                            Status = orderLinked.Status,
                            BorderColor = orderLinked.BorderColor,
                            Description = orderLinked.Description,
                            HeadCount = orderLinked.HeadCount,
                            HeadIsVisible = orderLinked.HeadIsVisible,
                            LastOrderItemTime = orderLinked.LastOrderItemTime,
                            OrderCheckCode = orderLinked.OrderCheckCode,
                            StatusColor = orderLinked.StatusColor,
                            TimeOfStay = orderLinked.TimeOfStay,
                            TimeIdleVisible = orderLinked.TimeIdleVisible,
                            TotalValueVisible = orderLinked.TotalValueVisible,
                            TotalValue = orderLinked.TotalValue,
                            IsGroupCheck = orderLinked.IsGroupCheck,
                        });
                    }
                }

                foreach (var linked in CurrentOrderChecksLinked)
                {
                    // Head count is shown only for more than one person on an unblocked check,
                    // e.g. HeadCount 3 and not blocked shows it, HeadCount 1 hides it.
                    linked.HeadIsVisible = linked.HeadCount > 1 && !linked.IsBlocked;
                    // Any status other than these four keeps the colors and visibility flags
                    // copied from the movement.
                    switch (linked.Status)
                    {
                        case Status.Available:
                            linked.StatusColor = "#FF6bc729";
                            linked.BorderColor = "#FF6bc729";
                            // Available is the only case that hides both the status and the total;
                            // the other three show the total and leave StatusVisible as copied.
                            linked.StatusVisible = false;
                            linked.TotalValueVisible = false;
                            break;
                        case Status.Busy:
                            linked.StatusColor = "#DE2025";
                            linked.BorderColor = "#DE2025";
                            linked.TotalValueVisible = true;
                            break;
                        case Status.Idle:
                            linked.StatusColor = "#ff8100";
                            linked.BorderColor = "#ff8100";
                            linked.TotalValueVisible = true;
                            break;
                        case Status.InPayment:
                            linked.StatusColor = "#E5BF00";
                            linked.BorderColor = "#E5BF00";
                            linked.TotalValueVisible = true;
                            break;
                        default:
                            break;
                    }
                }
            }

            // Example: the current check lists code 12, but the service returns a movement with
            // OrderCheckCode 0, so no card is added. The check's links are then cleared, its
            // opening time, totals and stay time are reset, and it is saved as open again.
            if (OperationState.CurrentOrderCheck?.OrderCheckCodesLinked?.Count > 0 && CurrentOrderChecksLinked?.Count <= 0)
            {
                OperationState.CurrentOrderCheck.OrderCheckCodesLinked?.Clear();
                OperationState.CurrentOrderCheck.OrderCheckOpeningTime = DateTime.Now;
                OperationState.CurrentOrderCheck.TotalValue = 0;
                OperationState.CurrentOrderCheck.SubTotalValue = 0;
                OperationState.CurrentOrderCheck.TimeOfStay = "00:00";
                var request = _orderCheckService.FillOrderCheckRequest(OperationState.CurrentOrderCheck, null, OperationState.PrinterModels.FirstOrDefault(
                        n => n.Id == OperationState.Pos.PrinterId), OperationState.Pos.OrderOriginName, OperationState.Company.TradingName,
                    OperationState.Pos.Code, OperationState.CurrentCollaborator.OperatorLogin, false,
                    OperationState.Company.Parameterization.IsEasyChoppEnabled, OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled, true);
                await _orderCheckService.SaveOrderCheckOpen(request, OperationState.Company.SimplifiedId ?? 0, OperationState.Pos.Id ?? Guid.Empty,
                    OperationState.UrlOrderCheckApi, null, OperationState.IsLocalOrderCheckService);
            }
        }
        /// <summary>
        /// Returns true whenever the service reports ResultOk, even if no items came back, and
        /// false otherwise.
        /// </summary>
        public async Task<bool> FillSelectedOrderChecksItems(bool isMultiple = false, bool isPrepareOrderCheck = false)
        {
            if (isMultiple)
            {
                if (OrderChecksSelected?.Count > 0)
                {
                    foreach (var item in OrderChecksSelected)
                    {
                        // The company id is filled in before the status check, so skipped checks
                        // also get the company's SimplifiedId when they had none.
                        item.CompanyId = !item.CompanyId.HasValue ? OperationState.Company.SimplifiedId : item.CompanyId;
                        if (item.Status != Status.Available)
                        {
                            continue;
                        }
                        // Each available check briefly becomes the current check, because
                        // FillCouvert and the request builder read
                        // OperationState.CurrentOrderCheck.
                        OperationState.CurrentOrderCheck = item;
                        FillCouvert(new CustomObservableCollection<CartModel>());
                        // Unlike FillOrderChecksLinked, this request passes whether
                        // TicketGateModelId is set and false as its last argument.
                        var request = _orderCheckService.FillOrderCheckRequest(OperationState.CurrentOrderCheck,
                            null,
                            OperationState.PrinterModels.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                            OperationState.Pos.OrderOriginName, OperationState.Company.TradingName,
                            OperationState.Pos.Code,
                            OperationState.CurrentCollaborator.OperatorLogin,
                            !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId), OperationState.Company.Parameterization.IsEasyChoppEnabled, OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled, false);
                     
                        await _orderCheckService.SaveOrderCheckOpen(request, OperationState.Company.SimplifiedId.GetValueOrDefault(),
                            OperationState.Pos.Id ?? Guid.Empty, OperationState.UrlOrderCheckApi, null, OperationState.IsLocalOrderCheckService);
                        // Clearing the current check means that, once any available check was
                        // opened here, FillCurrentOrderCheckItems below receives a null current
                        // check.
                        OperationState.CurrentOrderCheck = null;
                    }
                }
            }
            // The login sent is the seller's when the POS asks for a seller, otherwise the
            // logged-in collaborator's. The selected checks are passed only when there is at least
            // one.
            var result = await _orderCheckService.FillCurrentOrderCheckItems(OperationState.CurrentOrderChecks, OperationState.CurrentOrderCheck, OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.OperatorLogin :OperationState.CurrentCollaborator.OperatorLogin, OperationState.AllProducts, 
                isMultiple, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService, OperationState.Company.Parameterization.IsEasyChoppEnabled, OrderChecksSelected.Count >0 ? OrderChecksSelected :null);
        
            if (result.ResultOk)
            {
                // Items go to the map cart only while the map is shown and no check is being
                // prepared; otherwise they go to the current check cart.
                if (OrderCheckMapIsVisible&& !isPrepareOrderCheck)
                {
                    if (result.ListCartModel != null && result.ListCartModel.Count > 0)
                    {
                        CartItemsOrderCheckMap?.Clear();

                        if (CartItemsOrderCheckMap != null)
                        {
                            result.ListCartModel.ForEach(CartItemsOrderCheckMap.Add);
                            if (ConsultOrderVisible)
                            {
                                SetOrderCheckCustomerNameList();
                            }

                            // The total skips composition members but the quantity counts them.
                            // Example: active item 10.00 × 1, composition member 2.00 × 1,
                            // canceled item 5.00 × 2 gives a total of 10.00 and a quantity of 2.
                            TotalCurrentOrderCheck = CartItemsOrderCheckMap
                                .Where(x => x.IsActive && !x.IsCanceled
                                                       && !x.ProductIsCompositionMember)
                                .Sum(n => n.TotalValue);
                            TotalQuantityItems = CartItemsOrderCheckMap
                                .Where(o => o.IsActive && !o.IsCanceled)
                                .Sum(n => n.Quantity);
                            // The discount is summed from
                            // OperationState.CurrentOrderChecksSelected, not from
                            // OrderChecksSelected used above.
                            OperationState.CurrentDiscountOrderChecks = OperationState.CurrentOrderChecksSelected.Sum(n => n.DiscountValue);
                        }

                        FillCompletedObservationItemsOrderCheck(true);
                        
                    }
                }
                else
                {
                    // An empty or null item list leaves both the stored items and the cart
                    // unchanged.
                    if (result.ListCartModel != null && result.ListCartModel.Count > 0)
                    {
                        OperationState.CurrentOrderCheckItens = result.ListCartModel;
                        // The current check cart is replaced, as the map cart is above.
                        CartItemsCurrentOrderCheck?.Clear();
                        OperationState.CurrentOrderCheckItens.ForEach(CartItemsCurrentOrderCheck.Add);
                        // CurrentComboId takes the ComboId of the last combo or composition item,
                        // or 0 when there is none. Example: items with combo ids 3, none, 7 give
                        // 7.
                        CurrentComboId = CartItemsCurrentOrderCheck.Any(n=>n.IsCombo||n.IsComposition)
                            ? CartItemsCurrentOrderCheck.Last(n=>n.IsCombo||n.IsComposition).ComboId.GetValueOrDefault() : 0;
                        ChangeConsult = true;
                        ChangeBlock = false;
                        FillCompletedObservationItemsOrderCheck(false);
                    }
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Each updated check replaces the entry with the same OrderCheckId and goes to the end of
        /// the list. Every other entry whose status is not the enum's zero value is then rebuilt as
        /// a fresh available check.
        /// </summary>
        private void FillOrderCheckUpdate(List<OrderCheckModel> ordersNew)
        {
            foreach (var order in ordersNew)
            {
                var oldOrder = OrderCheckModelList.FirstOrDefault(n => n.OrderCheckId == order.OrderCheckId);
                OrderCheckModelList.Remove(oldOrder);
                OrderCheckModelList.Add(order);
            }

            // The updates were just added to the list, so Except leaves only the non-zero-status
            // entries that this batch did not contain. Example: checks 5 and 6 are busy and only 5
            // is updated, so 6 is reset.
            var listOrdersExcept = OrderCheckModelList.Where(n => n.Status != 0).Except(ordersNew)?.ToList();
            if (listOrdersExcept.Count > 0)
            {
                // Removal matches on OrderCheckId, so every entry sharing an id with a stale check
                // goes, not only that instance.
                OrderCheckModelList.RemoveAll(n => listOrdersExcept.Any(y => n.OrderCheckId == y.OrderCheckId));

                foreach (var order in listOrdersExcept)
                {
                    // The reset entry keeps only the register data (code, descriptions,
                    // consumption, couvert, limit and visibility flags). It has one head, is
                    // unblocked and uses the same colors and hidden totals as the Available case
                    // in FillOrderChecksLinked.
                    var orderNew = new OrderCheckModel()
                    {
                        OrderCheckCode = order.OrderCheckCode,
                        MovementDate = OperationState.CurrentCashierOpening?.MovementDate ?? DateTime.Now,
                        PosDescription = order.OrderRegisterDescription,
                        Description = order.OrderRegisterDescription,
                        OrderRegisterDescription = order.OrderRegisterDescription,
                        Status = Status.Available,
                        VisibleInFilterAll = order.VisibleInFilterAll,
                        HideInOrderCheckMap = order.HideInOrderCheckMap,
                        IsGroupCheck = order.IsGroupCheck,
                        HeadCount = 1,
                        IsBlocked = false,
                        ConsumptionValue = order.OrderRegisterConsumptionValue,
                        OrderRegisterConsumptionValue = order.OrderRegisterConsumptionValue,
                        CouvertValue = order.OrderRegisterCouvertValue,
                        OrderRegisterCouvertValue = order.OrderRegisterCouvertValue,
                        LimitValue = order.LimitValue,
                        StatusColor = "#FF6bc729",
                        BorderColor = "#FF6bc729",
                        StatusVisible = false,
                        TotalValueVisible = false,
                        TableNumber = 0,
                        TablePassword = null
                    };
                    OrderCheckModelList.Add(orderNew);
                
                }
            }
        }
    }
}
