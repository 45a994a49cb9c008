/*
 * Closes the current order check and turns what it holds into a cart sale, or returns the screen
 * to the order check list when nothing is left to sell. A guard stops everything while no cashier
 * opening is active. Otherwise one of two branches runs, chosen by OrderCheckIsVisible: the first
 * reads items from CartItemsCurrentOrderCheck, the second from CartItemsOrderCheckMap. Each branch
 * sends the check to _orderCheckService, marks it closed and copies active items into
 * OperationState.CartItems. It then adds the service charge and discount and switches view flags.
 * OperationState is the shared state that every step reads and mutates.
 */
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using OrderCheckModels = Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Draberix.Printer.Application.Services;
using Punchclock;
using Newtonsoft.Json.Linq;
using Draberix.OrderCheck.Application.Enums;
using CartModel = Draberix.Solus.Pdv.Application.ViewModels.Models.CartModel;
using static Draberix.Solus.Pdv.Application.ViewModels.Models.ProductModel;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>,
        IObserver<IEnumerable<ProductComboModel>>,
        IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>,
        IObserver<IEnumerable<PromotionModel>>,
        IObserver<IEnumerable<PrinterModel>>,
        IObserver<IEnumerable<ServiceChargeModel>>,
        INotificationScreen<string>
    {
        #region CloseOrderCheck

        /// <summary>
        /// Returns nothing; its result is the mutated OperationState and view flags. Both branches
        /// follow the same order: save, mark closed, rebuild the cart, apply service charge and
        /// discount, then choose between the cart view and the order check list.
        /// </summary>
        private async Task CloseOrderCheck()
        {
            // A null opening or one with status Close stops the method here: nothing is saved or
            // changed except IsLoading and the message.
            if (OperationState.CurrentCashierOpening == null || OperationState.CurrentCashierOpening.Status == CashierOpeningModel.CashierStatus.Close)
            {
                IsLoading = false;
                MessageClosedCashier();
            }
            else
            {
                // True means the single open order check screen is showing and its items come from
                // CartItemsCurrentOrderCheck; false means the map screen, whose items come from
                // CartItemsOrderCheckMap.
                if (OrderCheckIsVisible)
                {
                    // Either linked codes on the current check or a multi-selection means several
                    // checks are closed together as one payment list.
                    if (OperationState.CurrentOrderCheck.OrderCheckCodesLinked?.Count > 0 || OperationState.CurrentOrderChecksSelected?.Count > 0)
                    {
                        // The selected checks win over linked codes. For example, with two checks
                        // selected and three codes linked, only the two selected codes are sent.
                        var orderCheckCodes = OperationState.CurrentOrderChecksSelected?.Count > 0
                            ? OperationState.CurrentOrderChecksSelected.Select(n => n.OrderCheckCode).ToList()
                            : OperationState.CurrentOrderCheck.OrderCheckCodesLinked;

                        // The current check is passed only when its code is above 0; otherwise the
                        // request is built from the code list alone. The request is built before
                        // the closing fields below are set, so those fields are not part of this
                        // save.
                        await _orderCheckService.SaveOrderCheckPaymentList(_orderCheckService.FillOrderCheckListRequest(OperationState.CurrentOrderCheck?.OrderCheckCode > 0 ? OperationState.CurrentOrderCheck : null, orderCheckCodes, null, OperationState.Company.TradingName, OperationState.Company.DocumentNumber, OperationState.Pos.Code, OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin, OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.Name : OperationState.CurrentCollaborator.Name, OperationState.ServiceCharges, false, !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId), OperationState.Company.Parameterization.IsEasyChoppEnabled, OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled), OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);

                        // Cart items are bound to the UI, so the refill runs on the main thread.
                        // The returned task is not awaited, so the following lines run without
                        // waiting for the refill.
                        Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                        {
                            OperationState.CartItems?.Clear();

                            // Only active items not flagged as composition members are copied into
                            // the cart.
                            CartItemsCurrentOrderCheck
                                .Where(n => n.IsActive && n.ProductIsCompositionMember == false)
                                .ToList()
                                .ForEach(OperationState.CartItems.Add);
                        }, true);

                        // Closing time, Historic and Closed status are set locally after the save,
                        // on the same object that later checks read.
                        OperationState.CurrentOrderCheck.OrderCheckClousingTime = DateTime.Now;
                        OperationState.CurrentOrderCheck.Historic = true;
                        OperationState.CurrentOrderCheck.Status = OrderCheckModels.Status.Closed;
                    }
                    else
                    {
                        // Rebuilds the check from CartItemsCurrentOrderCheck. A null SimplifiedId
                        // becomes 0 and a null Pos.Id becomes Guid.Empty. The last flag is true
                        // only for a non-null Items list with count 0, because a null count
                        // compared with 0 is false.
                        OperationState.CurrentOrderCheck = await _orderCheckService.FillCurrentOrderCheck(OperationState.CurrentOrderCheck, OperationState.AllProducts, CartItemsCurrentOrderCheck, OperationState.Company.SimplifiedId ?? 0, OperationState.Pos.Id ?? Guid.Empty, OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin, OperationState.CurrentOrderCheck.Items?.Count <= 0);

                        // A single check is being closed, so an empty code list is sent.
                        await _orderCheckService.SaveOrderCheckPaymentList(_orderCheckService.FillOrderCheckListRequest(OperationState.CurrentOrderCheck, new List<int>(), null, OperationState.Company.TradingName, OperationState.Company.DocumentNumber, OperationState.Pos.Code, OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin, OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.Name : OperationState.CurrentCollaborator.Name, OperationState.ServiceCharges, false, !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId), OperationState.Company.Parameterization.IsEasyChoppEnabled, OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled), OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);

                        OperationState.CurrentOrderCheck.OrderCheckClousingTime = DateTime.Now;
                        OperationState.CurrentOrderCheck.Historic = true;
                        OperationState.CurrentOrderCheck.Status = OrderCheckModels.Status.Closed;

                        // The check is treated as empty when it has no active items and
                        // ConsumptionValue is not above 0. A null ConsumptionValue counts as not
                        // above 0.
                        if ((OperationState.CurrentOrderCheck.Items == null ||
                            !OperationState.CurrentOrderCheck.Items.Any(n => n.IsActive)) &&
                            !(OperationState.CurrentOrderCheck.ConsumptionValue > 0))
                        {
                            // Unlike the earlier save, this request is built after the closing
                            // fields are set, so it carries the Closed status. The printer is the
                            // one whose Id matches Pos.PrinterId, or null when none matches.
                            await _orderCheckService.SaveOrderCheckHistoric( _orderCheckService.FillOrderCheckListRequest(OperationState.CurrentOrderCheck, new List<int>(), OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId), OperationState.Company.TradingName, OperationState.Company.DocumentNumber, OperationState.Pos.Code, OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin, OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.Name : OperationState.CurrentCollaborator.Name, OperationState.ServiceCharges, true, !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId), OperationState.Company.Parameterization.IsEasyChoppEnabled, OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled), OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);

                            // After this reset, the checks further down see a null current check.
                            // The method then goes to the list view unless checks are selected.
                            OperationState.CurrentOrderCheck = null;
                            OperationState.CurrentOrderCheckItens = new List<CartModel>();
                            OperationState.CurrentSeller = null;
                        }
                        else
                        {
                            Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                            {
                                OperationState.CartItems?.Clear();

                                CartItemsCurrentOrderCheck
                                    .Where(n => n.IsActive && n.ProductIsCompositionMember == false)
                                    .ToList()
                                    .ForEach(OperationState.CartItems.Add);
                            }, true);
                        }
                    }

                    // Step ids are reindexed before the service charge item is added and before
                    // the items are flagged.
                    if (OperationState.CartItems?.Count > 0)
                    {
                        ReindexCartItemsStepIds(OperationState.CartItems);

                        // The service charge is added only when its product exists in AllProducts
                        // and its calculated value is above 0.
                        if (SelectServiceCharge?.ProductId != null && OperationState.AllProducts.Any(n => n.Id == SelectServiceCharge?.ProductId) && SelectServiceCharge != null && SelectServiceCharge.CalculatedValue > 0)
                        {
                            FillServiceChargeToSale();
                        }

                        // Every item now in the cart, including any service charge item, is marked
                        // as coming from an order check.
                        foreach (var item in OperationState.CartItems)
                            item.IsOrderCheckItem = true;
                    }

                    // The check's discount is copied into the sale. For example, a DiscountValue
                    // of 10 sets both CurrentDiscountOrderChecks and CurrentDiscountCoupon to 10,
                    // along with the percent value and type taken from the check.
                    if (OperationState.CurrentOrderCheck?.DiscountValue > 0)
                    {
                        OperationState.CurrentDiscountOrderChecks = OperationState.CurrentOrderCheck?.DiscountValue ?? 0;
                        OperationState.CurrentDiscountCoupon = OperationState.CurrentDiscountOrderChecks;
                        OperationState.CurrentPercentDiscountCoupon = OperationState.CurrentOrderCheck?.PercentDiscountValue ?? 0;
                        OperationState.CurrentTypeDiscountApplied = OperationState.CurrentOrderCheck?.DiscountTypePercent ?? false;
                    }

                    // Any linked code, item, selected check or positive consumption means there is
                    // something to charge, so the cart view opens. After the reset above, with
                    // nothing selected, every operand is null and the else branch runs.
                    if (OperationState.CurrentOrderCheck?.OrderCheckCodesLinked?.Count > 0 || OperationState.CurrentOrderCheck?.Items?.Count > 0 || OperationState.CurrentOrderChecksSelected?.Count > 0 || OperationState.CurrentOrderCheck?.ConsumptionValue > 0)
                    {
                        await FillConsummationToSale();
                        OrderCheckIsVisible = false;
                        CartViewBackColor = "#4267B2";
                        OrderCheckMapIsVisible = false;
                        CartViewIsVisible = true;
                        OperationState.Status = OperationStateStatus.Cart;
                        OperationState.IsOrderMode = false;
                        ApplicationError = false;

                        // PrepareViewModel runs before LoadData, and RefreshValues comes last,
                        // after the data is loaded.
                        PrepareViewModel();

                        await LoadData().ConfigureAwait(false);
                        await RefreshValues().ConfigureAwait(false);
                    }
                    else
                    {
                        // Nothing is left to sell: totals are refreshed, the order check view is
                        // rebuilt, and the operation state is persisted.
                        await RefreshValues().ConfigureAwait(false);

                        RefreshOrderCheckView();

                        // SaveOperationState is started on a thread-pool thread with the current
                        // OperationState.
                        await Task.Run(() => {

                            return _operationStateService.SaveOperationState(this.OperationState).ConfigureAwait(false);

                        }).ConfigureAwait(false);

                        // The filter goes back to index 0 and the order check map is shown again
                        // instead of the cart.
                        FilterIndex = 0;
                        OrderCheckIsVisible = false;
                        CartViewBackColor = "#FF303030";
                        OrderCheckMapIsVisible = true;
                    }
                }
                else
                {
                    // Map branch: the check was closed from the order check map, so items come
                    // from CartItemsOrderCheckMap.
                    IsLoading = false;
                   
                    // The accumulated total of the orders is reset to 0 before the items are
                    // gathered again.
                    TotalOrdersValue = 0;

                    // When linked checks are showing, their items are loaded first so the map
                    // holds them before the checks below.
                    if (OrderChecksLinkedIsVisible)
                        await FillSelectedOrderChecksItems();

                    if ((OperationState.CurrentOrderCheck?.OrderCheckCodesLinked?.Count > 0 || OperationState.CurrentOrderChecksSelected?.Count > 0))
                    {
                        // The cart is rebuilt from the map only when the map has at least one
                        // active item; otherwise the cart keeps its contents.
                        if (CartItemsOrderCheckMap.Where(n=> n.IsActive).ToList().Count > 0)
                        {
                            _orderCheckService.FillClosedOrderCheckItems(OperationState.CurrentProducts, CartItemsOrderCheckMap);

                            OperationState.CartItems?.Clear();

                            CartItemsOrderCheckMap
                                .Where(n => n.IsActive && n.ProductIsCompositionMember == false)
                                .ToList()
                                .ForEach(OperationState.CartItems.Add);
                        }
                    }
                    if (OperationState.CurrentOrderCheck != null)
                    {
                        // The consumption value is updated before the check is rebuilt below.
                        if (_productConsummation != null)
                        {
                            UpdateConsummationValue();
                        }
                        
                        // GetValueOrDefault gives the same defaults as the first branch: 0 for
                        // SimplifiedId and Guid.Empty for Pos.Id.
                        OperationState.CurrentOrderCheck = await _orderCheckService.FillCurrentOrderCheck(OperationState.CurrentOrderCheck, OperationState.AllProducts, CartItemsOrderCheckMap, OperationState.Company.SimplifiedId.GetValueOrDefault(), OperationState.Pos.Id.GetValueOrDefault(), OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin, OperationState.CurrentOrderCheck.Items?.Count <= 0);

                        OperationState.CurrentOrderCheck.OrderCheckClousingTime = DateTime.Now;
                        OperationState.CurrentOrderCheck.Historic = true;
                        OperationState.CurrentOrderCheck.Status = OrderCheckModels.Status.Closed;

                        // The check is treated as empty when it has no items, the map has no
                        // active items, and consumption is null or at most 0. For example, Items
                        // null, an empty map and ConsumptionValue 0 lead to the historic save and
                        // reset.
                        if ((OperationState.CurrentOrderCheck.Items == null || OperationState.CurrentOrderCheck.Items.Count <= 0) && (CartItemsOrderCheckMap.Where(n => n.IsActive).ToList().Count <= 0 || CartItemsOrderCheckMap.Count <= 0) && (OperationState.CurrentOrderCheck.ConsumptionValue == null || OperationState.CurrentOrderCheck.ConsumptionValue <= 0))
                        {
                            // Unlike the first branch, the linked codes are sent with the historic
                            // record, or an empty list when there are none.
                            await _orderCheckService.SaveOrderCheckHistoric(_orderCheckService.FillOrderCheckListRequest(OperationState.CurrentOrderCheck, OperationState.CurrentOrderCheck.OrderCheckCodesLinked ?? new List<int>(), OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId), OperationState.Company.TradingName, OperationState.Company.DocumentNumber, OperationState.Pos.Code, OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin, OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.Name : OperationState.CurrentCollaborator.Name, OperationState.ServiceCharges, true, !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId), OperationState.Company.Parameterization.IsEasyChoppEnabled, OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled), OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);

                            // The map collection is replaced rather than cleared, then the filter
                            // runs again so the list reflects the closed check.
                            CartItemsOrderCheckMap = new CustomObservableCollection<CartModel>();
                            OperationState.CurrentOrderCheck = null;
                            OperationState.CurrentOrderCheckItens = new List<CartModel>();
                            OperationState.CurrentSeller = null;
                            OrderChecksLinkedIsVisible = false;

                            await ExecuteFilterCommand();
                        }
                        else
                        {
                            // This refill runs on the calling thread, not through the main-thread
                            // dispatcher used in the first branch.
                            OperationState.CartItems?.Clear();

                            CartItemsOrderCheckMap
                                .Where(n => n.IsActive == true && n.ProductIsCompositionMember == false)
                                .ToList()
                                .ForEach(OperationState.CartItems.Add);
                        }
                    }

                    // Same steps as the first branch: reindex, optional service charge, then flag
                    // every cart item.
                    if (OperationState.CartItems?.Count > 0)
                    {
                        ReindexCartItemsStepIds(OperationState.CartItems);

                        if (SelectServiceCharge?.ProductId != null && OperationState.AllProducts.Any(n => n.Id == SelectServiceCharge?.ProductId) && SelectServiceCharge != null && SelectServiceCharge.CalculatedValue > 0)
                        {
                            FillServiceChargeToSale();
                        }

                        foreach (var item in OperationState.CartItems)
                            item.IsOrderCheckItem = true;
                    }

                    if (OperationState.CurrentOrderCheck?.DiscountValue > 0)
                    {
                        OperationState.CurrentDiscountOrderChecks = OperationState.CurrentOrderCheck?.DiscountValue ?? 0;
                        OperationState.CurrentDiscountCoupon = OperationState.CurrentDiscountOrderChecks;
                        OperationState.CurrentPercentDiscountCoupon = OperationState.CurrentOrderCheck?.PercentDiscountValue ?? 0;
                        OperationState.CurrentTypeDiscountApplied = OperationState.CurrentOrderCheck?.DiscountTypePercent ?? false;
                    }

                    // Same test as the first branch decides between opening the cart and staying
                    // on the map.
                    if (OperationState.CurrentOrderCheck?.OrderCheckCodesLinked?.Count > 0 || OperationState.CurrentOrderCheck?.Items?.Count > 0 || OperationState.CurrentOrderChecksSelected?.Count > 0 || OperationState.CurrentOrderCheck?.ConsumptionValue > 0)
                    {
                        await FillConsummationToSale();
                        CartViewBackColor = "#4267B2";
                        OrderCheckMapIsVisible = false;
                        CartViewIsVisible = true;
                        MultipleOrdersSelectIsVisible = false;
                        OperationState.Status = OperationStateStatus.Cart;
                        OperationState.IsOrderMode = false;
                        MessageBoxError = false;
                        ApplicationError = false;
                        OrderChecksLinkedIsVisible = false;

                        // The view's own CartItems is refilled on the main thread from
                        // OperationState.CartItems, which now holds the closed check's items.
                        Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                        {
                            CartItems?.Clear();

                            OperationState.CartItems.ForEach(CartItems.Add);
                        }, true);

                        PrepareViewModel();

                        // LoadData runs through Task.Run and is awaited to completion, so
                        // RefreshValues starts after LoadData finishes.
                        await Task.Run(() => { return LoadData(); }).ConfigureAwait(false);

                        await RefreshValues().ConfigureAwait(false);
                    }
                    else
                    {
                        // Nothing is left to sell: the view is refreshed and the state is
                        // persisted, and the map screen stays with digit entry shown.
                        RefreshOrderCheckView();

                        await Task.Run(() => {

                            return _operationStateService.SaveOperationState(this.OperationState).ConfigureAwait(false);

                        }).ConfigureAwait(false);

                        FilterIndex = 0;
                        MessageBoxError = false;
                        ApplicationError = false;
                        DigitVisible = true;
                    }
                }
            }
        }

        #endregion
    }
}
