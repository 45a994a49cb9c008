/*
 * Handles the confirm button of the shared message box by picking exactly one action based on the
 * text in TypedMessage or QuestionMessage and on which screen flag is set. The tests form one long
 * if/else-if chain, so order sets priority: text matches near the top win over screen checks
 * further down, and the first match ends the dispatch. Each branch changes the same shared state:
 * the cart collections, the OperationState model, the discount and payment fields and the
 * visibility flags that choose the screen. Most branches then recompute values, save
 * OperationState through _operationStateService and reset the screen, or navigate to operator
 * login. Order-check work goes through _orderCheckService, which builds request models from
 * OperationState and sends them to OperationState.UrlOrderCheckApi.
 */
using Draberix.Solus.Pdv.Application.Messages;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;
using Microsoft.AspNetCore.SignalR.Client;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Punchclock;
using Refit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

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
        
        /// <summary>
        /// Bound to the confirm action of the message box; the whole decision lives in the async
        /// lambda below, which runs when the command executes.
        /// </summary>
        public ICommand OpenConfirmMessageBoxCommand
        {
            // The getter builds a new MvxAsyncCommand on each read, so every binding that reads
            // the property gets its own instance around the same lambda.
            get => new MvxAsyncCommand(async () =>
            {
                // string.Contains is an ordinal, case-sensitive substring test, so any message
                // that contains "pagamentos" or "nsu" anywhere lands here, ahead of every
                // screen-flag check further down.
                if (!string.IsNullOrEmpty(TypedMessage) && (TypedMessage.Contains("pagamentos") || TypedMessage.Contains("nsu")))
                {
                    // TypedMessage, QuestionMessage and ApplicationError are cleared after the
                    // cancellation, so the message box holds no stale text for the next dispatch.
                    await CancelCouponsTef();
                    TypedMessage = "";
                    QuestionMessage = "";
                    ApplicationError = false;
                }
                else if (!string.IsNullOrEmpty(TypedMessage) && TypedMessage.Contains("reimprimir"))
                {
                    // Runs the reprint confirmation, clears the error flag, then goes back to the
                    // default screen through SetDefaultScreen.
                    await ExecuteConfirmReprintSale();
                    ApplicationError = false;
                    SetDefaultScreen();
                }
                else if (!string.IsNullOrEmpty(TypedMessage) && TypedMessage.Contains("Emitir esta nota em Contingência?"))
                    await EffectiveContingencyNFce();
                else if (!string.IsNullOrEmpty(TypedMessage) && TypedMessage.Contains("Notas Pendentes"))
                {
                    // TypedMessage is read again after this await, so the inner test sees whatever
                    // text is set once ShowReprocessNfCeContingencySales returns. Cashier closure
                    // preparation follows only if that text still contains "Notas Pendentes!" with
                    // the exclamation mark.
                    await ShowReprocessNfCeContingencySales();
                    if (!string.IsNullOrEmpty(TypedMessage) && TypedMessage.Contains("Notas Pendentes!"))
                        await CashierClosurePrepare();
                }
                else if (CashierClosureIsVisible)
                    await ConfirmClosure();
                else if (PaymentFinishedIsVisible)
                {
                    // IsLoading is raised before PrintInvoiceClient, which is called without
                    // await. This branch does not lower IsLoading itself.
                    IsLoading = true;
                    PrintInvoiceClient();
                }
                else if (PaymentIsVisible)
                {
                    // The tip question only opens the tip screen. The early return skips the total
                    // recalculation and the payment reset below. TypedMessage is null-checked here
                    // because the earlier tests guarded against null or empty text only inside
                    // their own conditions.
                    if (TypedMessage != null && TypedMessage.Contains("Deseja destinar um valor para repique?"))
                    {
                        TipToWaiterIsVisible = true;
                        TypedMessage = "";
                        QuestionMessage = "";
                        ApplicationError = false;
                        return;
                    }

                    // The cart total is rounded to two decimals with banker's rounding and then
                    // made positive. Example: line totals that sum to -10.125 round to -10.12,
                    // because 2 is the even neighbour (AwayFromZero would give -10.13), and
                    // Math.Abs then gives 10.12.
                    TotalCartValue = Math.Abs(Math.Round(CartItems.Sum(n => n.TotalValue), 2, MidpointRounding.ToEven));

                    if (TypedMessage != null && TypedMessage.Contains("Todos os pagamentos realizados, inclusive com o serviço TEF, serão cancelados."))
                    {
                        // Before the TEF cancellation, the current operation reason and the reason
                        // list are cleared on both the state and the view model.
                        OperationState.CurrentOperationReasonPos = null;
                        CurrentOperationReasonsPosSale = new List<OperationReasonPos>();
                        await CancelCouponsTef();
                    }
                    else
                    {
                        // The non-TEF path resets the payment attempt. Promotion and coupon
                        // discounts are zeroed and payments are cleared on both the view model and
                        // OperationState, so the saved state matches the screen. The ?. operators
                        // skip collections that are null.
                        PromotionDiscount = 0;
                        OperationState.PromotionsDiscount = 0;
                        OperationState.CurrentDiscountCoupon = 0;
                        OperationState.CurrentPercentDiscountCoupon = 0;
                        Payments?.Clear();
                        OperationState.CurrentPayments?.Clear();
                        DiscountApplied = false;
                        Discount = 0;
                        

                        // When a customer credit operation was in progress, the view and values
                        // are refreshed first and the flag is cleared. Fiscal mode is then
                        // re-entered with the current IsOrderMode, in that order.
                        if (OperationState.CustomerCreditInProgress)
                        {
                            RefreshOrderCheckView();
                            // RefreshValues runs on a thread-pool thread and is awaited there, so
                            // the command resumes only after it completes.
                            await Task.Run(async () => await RefreshValues());
                            OperationState.CustomerCreditInProgress = false;
                            await ExecuteChangeFiscalModeCommand(OperationState.IsOrderMode);
                        }
                        else
                          if (OperationState.CurrentOrderCheck != null &&
                            OperationState.CurrentOrderCheck.Items?.Count > 0)
                        {
                                // Only reached when an order check is loaded and Items has at
                                // least one entry. A null Items makes Count?.> 0 evaluate to
                                // false. The state status becomes Finish in fiscal mode and
                                // FinishOrderMode in order mode.
                                OperationState.Status = !OperationState.IsOrderMode
                                    ? OperationStateStatus.Finish
                                    : OperationStateStatus.FinishOrderMode;

                             // The coupon fields were zeroed above, so a discount stored on the
                             // order check is copied back into them. Example: DiscountValue 5 and
                             // PercentDiscountValue 10 give CurrentDiscountOrderChecks 5,
                             // CurrentDiscountCoupon 5 and CurrentPercentDiscountCoupon 10, and
                             // the discount type is copied from DiscountTypePercent.
                             if(OperationState.CurrentOrderCheck?.DiscountValue > 0)
                             {
                                     OperationState.CurrentDiscountOrderChecks = OperationState.CurrentOrderCheck?.DiscountValue ?? 0;
                                     OperationState.CurrentDiscountCoupon = OperationState.CurrentDiscountOrderChecks;
                                    OperationState.CurrentPercentDiscountCoupon = OperationState.CurrentOrderCheck?.PercentDiscountValue ?? 0;
                                    OperationState.CurrentTypeDiscountApplied = OperationState.CurrentOrderCheck?.DiscountTypePercent ?? false;
                         }
                        }

                        // The operation state, with the reset payments and any restored discount,
                        // is handed to SaveOperationState on a thread-pool thread before the
                        // payment screen is hidden.
                        await Task.Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false));
                        
                        // Closes the payment screen and clears the operation reasons, so the next
                        // payment attempt starts without a selected reason.
                        IsLoading = false;
                        ApplicationError = false;
                        PaymentIsVisible = false;
                        OperationState.CurrentOperationReasonPos = null;
                        CurrentOperationReasonsPosSale = new List<OperationReasonPos>();
                    }
                }
                else if (QuestionMessage == "Deseja realmente fechar o caixa ?" || QuestionMessage == "Deseja fechar o caixa mesmo assim?")
                    await CashierClosurePrepare();
                else if (TypedMessage == "Não foi possível confirmar as alterações na comanda/mesa!")
                {
                    // This case is matched by exact equality, not Contains, so only that precise
                    // text retries. The message fields are cleared before
                    // ExecuteConfirmOrderCheckCommand runs with true, so the retry starts from an
                    // empty message box.
                    TypedMessage = "";
                    QuestionMessage = "";
                    ApplicationError = false;
                    await ExecuteConfirmOrderCheckCommand(true);
                }

                else if (OrderCheckIsVisible)
                {     
                    // Order-check screen. IsLoading goes up at once. Sub-branches that do not
                    // return fall through to the reset of FilterIndex and IsLoading at the end of
                    // this block.
                    IsLoading = true;

                    // The _removeCombo flag takes priority over every message text inside the
                    // order-check screen.
                    if (_removeCombo)
                    {
                        await RemoveCombo();
                        
                        IsLoading = false;
                        ChangeExists = true;

                        // When the removal message warns that the discount goes too, all four
                        // discount fields on the current order check are cleared.
                        // DiscountMenuIsEnabled is then re-derived from the check's TotalValue, so
                        // a zero total disables the discount menu.
                        if (TypedMessage.Contains("Confirmando o cancelamento do item o desconto também será cancelado"))
                        {
                            OperationState.CurrentOrderCheck.DiscounApplied = false;
                            OperationState.CurrentOrderCheck.DiscountTypePercent = false;
                            OperationState.CurrentOrderCheck.DiscountValue = 0;
                            OperationState.CurrentOrderCheck.PercentDiscountValue = 0;
                        }
                        DiscountMenuIsEnabled = OperationState.CurrentOrderCheck.TotalValue > 0;
                        // Values are recomputed on a thread-pool thread and awaited, so totals
                        // reflect the removed combo before the command finishes.
                        await Task.Run(async () => await RefreshValues().ConfigureAwait(false));
                    }
                    else if (TypedMessage == "O pedido atual não será enviado." || TypedMessage == "As alterações na Comanda/Mesa não serão enviadas.")
                    {
                        // Both "will not be sent" texts are exact matches. The cart is cleaned
                        // with true, the view and values are refreshed, and the screen is reset,
                        // dropping the unsent changes.
                        await ExecuteCleanCurrentCartCommand(true);
                        RefreshOrderCheckView();
                        await Task.Run(async () => await RefreshValues());
                        IsLoading = false;
                        SetDefaultScreen();
                    }
                    else if (TypedMessage.Contains("Cancelamento de item."))
                    {
                        // Same discount reset as in the combo branch, applied before the item is
                        // cancelled so the totals refreshed afterwards exclude the discount.
                        if(TypedMessage.Contains("Confirmando o cancelamento do item o desconto também será cancelado"))
                        {
                            OperationState.CurrentOrderCheck.DiscounApplied = false;
                            OperationState.CurrentOrderCheck.DiscountTypePercent = false;
                            OperationState.CurrentOrderCheck.DiscountValue = 0;
                            OperationState.CurrentOrderCheck.PercentDiscountValue = 0;
                        }
                        // In consult mode, or when the selected item was already added, the item
                        // is not removed. It is marked cancelled so the cancellation stays on
                        // record. New items take the else path and are removed outright.
                        if (ConsultOrderVisible || ItemCartModelSelected.IsItemAlreadyAdded)
                        {
                            if (CartItemsCopy != null)
                            {
                                // The loop keeps the first CartItemsCopy entry whose ItemId
                                // matches the selected item. It stays null when none matches, and
                                // then nothing is marked.
                                var item = default(CartModel);
                                foreach(var itemIndex in CartItemsCopy)
                                {
                                    if (itemIndex.ItemId == ItemCartModelSelected.ItemId)
                                    {
                                        item = itemIndex;
                                        break;
                                    }
                                }
                                
                                if(item != null)
                                {
                                    // The five flags together mark the copy entry as a cancelled,
                                    // modified line to print. The same flags are set on the other
                                    // two collections when needed.
                                    item.PrintOut = true;
                                    item.StatusColor = "#DE2025";
                                    item.IsActive = false;
                                    item.IsCanceled = true;
                                    item.Modified = true;
                                    // The matching entry in CartItemsCurrentOrderCheck is looked
                                    // up by ItemId, but it is only written to when the selected
                                    // item was already added.
                                    var originalItem = CartItemsCurrentOrderCheck
                                            .FirstOrDefault(c => c.ItemId == item.ItemId);
                                    // For an already added item, the entries in
                                    // CartItemsCurrentOrderCheck and CartItems are marked with the
                                    // same five flags, so all three collections show it as
                                    // cancelled. Each lookup uses FirstOrDefault on ItemId and
                                    // expects a matching entry to exist.
                                    if(ItemCartModelSelected.IsItemAlreadyAdded)
                                    {
                                        originalItem.PrintOut = true;
                                        originalItem.StatusColor = "#DE2025";
                                        originalItem.IsActive = false;
                                        originalItem.IsCanceled = true;
                                        originalItem.Modified = true;

                                        var mainItem = CartItems
                                            .FirstOrDefault(c => c.ItemId == item.ItemId);
                                        mainItem.PrintOut = true;
                                        mainItem.StatusColor = "#DE2025";
                                        mainItem.IsActive = false;
                                        mainItem.IsCanceled = true;
                                        mainItem.Modified = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A new, unsent item is removed from the cart; false is passed as the
                            // second argument.
                            await RemoveItemsToCartItems(ItemCartModelSelected, false);

                            // CartItems?.Count < 1 is false when CartItems is null, so the link
                            // flag is only recomputed when both collections exist and are empty.
                            if (CartItems?.Count < 1)
                            {
                                if (CartItemsCopy?.Count < 1)
                                {
                                    // && binds tighter than ||. The last two terms therefore form
                                    // one conjunct, and the flag is true as soon as any of the
                                    // first three terms holds.
                                    OrderCheckLinkIsEnable = !OperationState.CurrentOrderCheck.IsGroupCheck ||
                                    string.IsNullOrEmpty(OperationState.CurrentOrderCheck.TablePassword) ||
                                    OperationState.CurrentOrderCheck.Items != null ||
                                    OperationState.CurrentOrderCheck.Items?.Count < 1 &&
                                    !OperationState.CurrentOrderCheck.IsGroupCheck;
                                }
                            }
                        }
                        // Both cancellation paths end the same way. The discount menu follows the
                        // total, and the change flags mark pending edits (ChangeExists true,
                        // ChangeNotExists false, ChangeBlock false) before loading is cleared.
                        DiscountMenuIsEnabled = OperationState.CurrentOrderCheck.TotalValue > 0;
                        ItemsChange = true;
                        ChangeBlock = false;
                        ChangeExists = true;
                        ChangeNotExists = false;
                        ApplicationError = false;
                        IsLoading = false;

                        // CanExecute is re-evaluated for partial payment, print list, block and
                        // transfer, so their buttons reflect the changed item list.
                        CanExecutePartialPaymentOrderCheckCommand();
                        CanExecutePrintListCommand();
                        CanExecuteBlockOrderCheckCommand();
                        CanExecuteTransferOrderCheckCommand();

                        // Totals are recomputed on a thread-pool thread and awaited as the last
                        // step of this branch.
                        await Task.Run(async () => await RefreshValues().ConfigureAwait(false));
                    }
                    else if (TypedMessage.Contains("Todos os itens serão cancelados."))
                    {
                        // In consult mode every copy item that is not already cancelled is marked
                        // cancelled, with justification "cancelado" and the local time from
                        // DateTime.Now. Already cancelled items keep their original justification
                        // and time.
                        if (ConsultOrderVisible)
                        {
                            foreach (var item in CartItemsCopy)
                            {
                                if (!item.IsCanceled)
                                {
                                    item.PrintOut = true;
                                    item.StatusColor = "#DE2025";
                                    item.IsCanceled = true;
                                    item.IsActive = false;
                                    item.CancelationJustification = "cancelado";
                                    item.CancelationTime = DateTime.Now;
                                    item.Modified = true;
                                }
                            }
                        }
                        else
                        {
                            // Outside consult mode nothing has been sent yet, so the cart is
                            // simply emptied.
                            CartItems?.Clear();
                        }
                        
                        // The same post-change steps as the single-item branch: discount menu,
                        // change flags, CanExecute refresh and a value recompute.
                        DiscountMenuIsEnabled = OperationState.CurrentOrderCheck.TotalValue > 0;
                        
                        ItemsChange = true;
                        ChangeBlock = false;
                        ChangeExists = true;
                        ChangeNotExists = false;
                        ApplicationError = false;
                        IsLoading = false;

                        CanExecutePartialPaymentOrderCheckCommand();
                        CanExecutePrintListCommand();
                        CanExecuteBlockOrderCheckCommand();
                        CanExecuteTransferOrderCheckCommand();

                        await Task.Run(async () => await RefreshValues().ConfigureAwait(false));
                    }
                    else if (OrderCheckAction == OrderCheckAction.ListEmission)
                    {
                        // List emission only opens the remote printers picker. Loading and both
                        // error flags are cleared so the picker is not covered by the message box.
                        IsLoading = false;
                        MessageBoxError = false;
                        ApplicationError = false;
                        RemotePrintersIsVisible = true;
                    }
                    else if (OrderCheckAction == OrderCheckAction.Cancel)
                    {
                        // A check that is Available and was never opened (opening time still
                        // DateTime.MinValue) is just dropped from the state. Anything else is
                        // cancelled on the server below.
                        if (OperationState.CurrentOrderCheck.Status == Models.OrderCheckModels.Status.Available 
                            && OperationState.CurrentOrderCheck.OrderCheckOpeningTime == DateTime.MinValue)
                        {
                            OperationState.CurrentOrderCheck = null;
                        }
                        else
                        {
                            // When the check has a consumption value, a model is filled from the
                            // current items. Its TotalValue is raised by
                            // GetUpdatedConsummationValue, called with null and 0. The seller
                            // login passed is the collaborator's when Pos.AskSeller is false or
                            // null (null ?? false gives false), otherwise the seller's.
                            if (OperationState.CurrentOrderCheck.ConsumptionValue != null)
                            {
                                var orderCheckModel = await _orderCheckService.FillCurrentOrderCheck(
                                                    OperationState.CurrentOrderCheck,
                                                    OperationState.AllProducts,
                                                    CartItems,
                                                    OperationState.Company.SimplifiedId ?? 0,
                                                    OperationState.Pos.Id ?? Guid.Empty,
                                                    !(OperationState.Pos.AskSeller ?? false)
                                                        ? OperationState.CurrentCollaborator.OperatorLogin
                                                        : OperationState.CurrentSeller?.OperatorLogin,
                                                    OperationState.CurrentOrderCheck.Items?.Count <= 0);

                                if (orderCheckModel.ConsumptionValue != null)
                                    orderCheckModel.TotalValue += GetUpdatedConsummationValue(OperationState.CurrentOrderCheck, null, 0);
                            }

                            // Every item in CartItems that is not yet cancelled is marked
                            // cancelled with justification "cancelado" and the current local time
                            // before the check is rebuilt.
                            foreach (var item in CartItems)
                            {
                                if (!item.IsCanceled)
                                {
                                    item.PrintOut = true;
                                    item.IsCanceled = true;
                                    item.IsActive = false;
                                    item.CancelationJustification = "cancelado";
                                    item.CancelationTime = DateTime.Now;
                                    item.Modified = true;
                                }
                            }

                            // The current order check is rebuilt from the now cancelled cart items
                            // and replaces the one in OperationState. The seventh argument is true
                            // when the check had no items, and the final argument is true.
                            OperationState.CurrentOrderCheck = await _orderCheckService.FillCurrentOrderCheck(
                                                OperationState.CurrentOrderCheck,
                                                OperationState.AllProducts,
                                                CartItems,
                                                OperationState.Company.SimplifiedId ?? 0,
                                                OperationState.Pos.Id ?? Guid.Empty,
                                                !(OperationState.Pos.AskSeller ?? false)
                                                    ? OperationState.CurrentCollaborator.OperatorLogin
                                                    : OperationState.CurrentSeller?.OperatorLogin,
                                                OperationState.CurrentOrderCheck.Items?.Count <= 0, true);

                            // The history request is built with an empty list of linked codes, the
                            // POS printer found by Pos.PrinterId (null if none matches), company
                            // and POS data, and the acting operator's login and name chosen the
                            // same way as above.
                            var orderCheckRequestModel = _orderCheckService.FillOrderCheckListRequest(
                                        OperationState.CurrentOrderCheck,
                                        new List<int>(),
                                        OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                                        OperationState.Company.TradingName,
                                        OperationState.Company.DocumentNumber,
                                        OperationState.Pos.Code,
                                        !(OperationState.Pos.AskSeller ?? false)
                                            ? OperationState.CurrentCollaborator.OperatorLogin
                                            : OperationState.CurrentSeller?.OperatorLogin,
                                        !(OperationState.Pos.AskSeller ?? false)
                                            ? OperationState.CurrentCollaborator.Name
                                            : OperationState.CurrentSeller?.Name,
                                        OperationState.ServiceCharges,
                                        true,
                                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                                        OperationState.Company.Parameterization.IsEasyChoppEnabled,
                                        OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled
                                     );

                            // The cancellation history is sent to the order-check API at
                            // UrlOrderCheckApi, in local or remote mode as set by
                            // IsLocalOrderCheckService.
                            await _orderCheckService
                                .SaveOrderCheckHistoric(orderCheckRequestModel,
                                OperationState.UrlOrderCheckApi,
                                OperationState.IsLocalOrderCheckService);


                            // If the check was being closed by name, its code is removed from that
                            // list and its entry from all four check lists. First throws when a
                            // non-null list holds no entry with that code, so each such list must
                            // contain the check.
                            if (OperationState.ClosingOrderCheckByNameList.Contains(OperationState.CurrentOrderCheck.OrderCheckCode))
                            {
                                OperationState.ClosingOrderCheckByNameList.Remove(OperationState.CurrentOrderCheck.OrderCheckCode);

                                OperationState.CurrentOrderChecks?
                                    .Remove(OperationState.CurrentOrderChecks?
                                    .First(n => n.OrderCheckCode == OperationState.CurrentOrderCheck.OrderCheckCode));
                                CurrentOrderChecksMap?
                                    .Remove(CurrentOrderChecksMap?
                                    .First(n => n.OrderCheckCode == OperationState.CurrentOrderCheck.OrderCheckCode));
                                CurrentOrderChecks?
                                    .Remove(CurrentOrderChecks?
                                    .First(n => n.OrderCheckCode == OperationState.CurrentOrderCheck.OrderCheckCode));
                                OrderCheckModelList?
                                    .Remove(OrderCheckModelList?
                                    .First(n => n.OrderCheckCode == OperationState.CurrentOrderCheck.OrderCheckCode));
                            }
                        }

                        // After cancelling, the view is refreshed, the state is saved and the
                        // filter is run again. Only then is the screen switched from the order
                        // check to the order-check map.
                        RefreshOrderCheckView();

                        await Task
                                .Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false));
                        await ExecuteFilterCommand();

                        OrderCheckIsVisible = false;
                        CartViewBackColor = "#FF303030";
                        OrderCheckMapIsVisible = true;

                        SetDefaultScreen();
                    }

                    else if (OrderCheckAction == OrderCheckAction.Block)
                    {
                        // Blocking sets IsBlocked. A check with items only needs a status update.
                        // An empty check is rebuilt without items and saved in full.
                        OperationState.CurrentOrderCheck.IsBlocked = true;

                        if (OperationState.CurrentOrderCheck.Items?.Count > 0)
                        {
                            var requestModel = _orderCheckService.FillOrderCheckStatusRequest(OperationState.CurrentOrderCheck.OrderCheckCode,
                                        OperationState.CurrentOrderCheck.Status,
                                        OperationState.CurrentOrderCheck.IsBlocked,
                                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId));

                            await _orderCheckService.SaveOrderCheckStatus(requestModel,
                                        OperationState.UrlOrderCheckApi,
                                        OperationState.IsLocalOrderCheckService);
                        }
                        else
                        {
                            // For an empty check no cart items are passed (null). The trailing
                            // true, false, false arguments differ from the cancel path's true.
                            OperationState.CurrentOrderCheck = await _orderCheckService.FillCurrentOrderCheck(
                                                OperationState.CurrentOrderCheck,
                                                OperationState.AllProducts,
                                                null,
                                                OperationState.Company.SimplifiedId ?? 0,
                                                OperationState.Pos.Id ?? Guid.Empty,
                                                !(OperationState.Pos.AskSeller ?? false)
                                                    ? OperationState.CurrentCollaborator.OperatorLogin
                                                    : OperationState.CurrentSeller?.OperatorLogin,
                                                true, false, false);

                            // The full order-check request carries the blocked check, no item
                            // list, the POS printer, origin name, company and POS data. The final
                            // true argument is used in each blocked-check save in this file.
                            var orderCheckStatus = _orderCheckService.FillOrderCheckRequest(OperationState.CurrentOrderCheck,
                                                null,
                                                OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                                                OperationState.Pos.OrderOriginName,
                                                OperationState.Company.TradingName,
                                                OperationState.Pos.Code,
                                                !(OperationState.Pos.AskSeller ?? false)
                                                    ? OperationState.CurrentCollaborator.OperatorLogin
                                                    : OperationState.CurrentSeller?.OperatorLogin,
                                                !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                                                OperationState.Company.Parameterization.IsEasyChoppEnabled,
                                                OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled,
                                                true);

                            // Sends the complete check with false as the last argument, instead of
                            // the status-only request used when items exist.
                            await _orderCheckService.SaveOrderCheck(orderCheckStatus,
                                OperationState.UrlOrderCheckApi,
                                OperationState.IsLocalOrderCheckService,
                                false);
                        }

                        // Same closing sequence as cancel, with a value recompute before the save:
                        // refresh, recompute, save, filter, switch to the map, reset.
                        RefreshOrderCheckView();
                        await Task.Run(async () => await RefreshValues().ConfigureAwait(false));

                        await Task
                                .Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false));

                        await ExecuteFilterCommand();

                        OrderCheckIsVisible = false;
                        CartViewBackColor = "#FF303030";
                        OrderCheckMapIsVisible = true;

                        SetDefaultScreen();
                    }
                    else if (QuestionMessage == "Deseja fechar o caixa?" || QuestionMessage == "Deseja abrir o caixa?")
                    {
                        // Cash open/close question asked from the order-check screen. An open
                        // cashier goes to closure unless open checks remain, in which case an
                        // alert is shown and the command returns. A closed cashier goes to opening
                        // after a permission check.
                        if (OperationState.CurrentCashierOpening?.Status == Application.ViewModels.Models.CashierOpeningModel.CashierStatus.Open)
                        {
                            if (await CheckOpenOrderChecks())
                            {
                                ShowAlertOrderChecksOpen();
                                return;
                            }
                            await CashierClosurePrepare();
                        }
                        else
                        {
                            // Without CanOpenCash permission, the operation event is saved and the
                            // permission screen is shown titled "Abertura de caixa". With
                            // permission, opening preparation starts directly.
                            if (!await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, CollaboratorPermissionType.CanOpenCash))
                            {
                                await ExecuteSaveOperationEvent();
                                Title = "Abertura de caixa";
                                OperatorPermissionIsVisible = true;
                                IsLoading = false;
                                MessageBoxError = false;
                                ApplicationError = false;
                            }
                            else
                                CashierOpeningPrepare();
                        }
                    }
                    else if (TypedMessage.Contains("Limite ultrapassado!"))
                    {
                        // TypePermissionSelected is set before the check, so the permission screen
                        // that opens when the operator lacks CanApplyDiscount has the discount
                        // permission selected.
                        TypePermissionSelected = CollaboratorPermissionType.CanApplyDiscount;

                        if (!await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, TypePermissionSelected))
                        {
                            Title = "Liberar limite?";
                            OperatorPermissionIsVisible = true;
                            IsLoading = false;
                        }
                        else
                        {
                            // With permission, the limit on the current check is released, the
                            // release is logged with POS code and operator login, and adding
                            // ProductSelected is retried.
                            OperationState.CurrentOrderCheck.LimitReleased = true;

                            _logService.LogOperatorPermission("LIBERAR LIMITE",
                                OperationState.Pos.Code,
                                OperationState.CurrentCollaborator.OperatorLogin);

                            IsLoading = false;
                            MessageBoxError = false;
                            ApplicationError = false;

                            await ExecuteAddItemToCart(ProductSelected);
                        }
                    }
                    else if (TransferTableIsVisible)
                    {
                        // Transfer table confirmation confirms the check with false and returns,
                        // skipping the final FilterIndex and IsLoading reset.
                        await ExecuteConfirmOrderCheckCommand(false);
                        return;
                    }
                    else if (OrderCheckAction == OrderCheckAction.Transfer)
                    {   
                      // A transfer action runs the table transfer and resets the screen, then
                      // returns before the shared reset below.
                      await ExecuteTransferTableCommand();
                      SetDefaultScreen();
                      return;
                    }
                    // Shared tail of the order-check branch for sub-branches that did not return.
                    FilterIndex = 0;
                    IsLoading = false;
                }
                else if (OrderCheckMapIsVisible)
                {
                    // Order-check map screen. Loading goes up and the error flag is cleared before
                    // the sub-branches, and IsLoading is lowered again at the end of this block.
                    IsLoading = true;
                    ApplicationError = false;

                    // Confirming a check that is in payment marks it Busy on the server when a
                    // check is loaded. The filter index is reset and seller identification follows
                    // either way.
                    if (TypedMessage.Contains("Comanda/Mesa em pagamento."))
                    {
                        if (OperationState?.CurrentOrderCheck != null)
                        {
                              OperationState.CurrentOrderCheck.Status = Models.OrderCheckModels.Status.Busy;
                              var requestModel = _orderCheckService.FillOrderCheckStatusRequest(OperationState.CurrentOrderCheck.OrderCheckCode,
                                        OperationState.CurrentOrderCheck.Status,
                                        OperationState.CurrentOrderCheck.IsBlocked,
                                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId));

                              await _orderCheckService.SaveOrderCheckStatus(requestModel,
                                        OperationState.UrlOrderCheckApi,
                                        OperationState.IsLocalOrderCheckService);
                        }

                        FilterIndex = 0;
                        await SellerIdentify();
                        IsLoading = false;
                    }
                    else if (_transferCombo)
                    {
                        // Combo transfer has priority over the remaining map texts but comes after
                        // the in-payment check.
                        await TransferCombo();
                        IsLoading = false;
                    }
                    else if (TypedMessage == "Deseja realmente sair do POS?")
                    {
                        // Leaving the POS saves the state and navigates to operator login, passing
                        // the same OperationState instance.
                        await Task
                                .Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false));

                        await _navigationService.Navigate<OperatorLoginViewModel, OperationStateModel>(OperationState);
                    }
                    else if (OrderCheckDestinationItemsIsVisible)
                    {
                        // When the destination items screen is showing, confirmation completes the
                        // item transfer between checks.
                        await ExecuteConfirmTransferOrderItemsCommand();
                    }                    
                    else if (OrderCheckAction == OrderCheckAction.ListEmission || OrderCheckAction == OrderCheckAction.MultipleListEmission)
                    {
                        // Both single and multiple list emission open the remote printers picker.
                        IsLoading = false;
                        MessageBoxError = false;
                        ApplicationError = false;
                        RemotePrintersIsVisible = true;
                    }
                    else if (OrderCheckAction == OrderCheckAction.Cancel)
                    {

                        // Only active items are cancelled here, unlike the order-check screen,
                        // which tests IsCanceled. Each active item gets justification "cancelado"
                        // and the local time.
                        foreach (var item in CartItemsOrderCheckMap)
                        {
                            if (item.IsActive)
                            {
                                item.PrintOut = true;
                                item.IsCanceled = true;
                                item.IsActive = false;
                                item.CancelationJustification = "cancelado";
                                item.CancelationTime = DateTime.Now;
                                item.Modified = true;
                            }
                        }
                          
                        // A check with linked codes is rebuilt from the map items, and its history
                        // request carries those linked codes.
                        if (OperationState.CurrentOrderCheck?.OrderCheckCodesLinked?.Count > 0)
                        {
                             OperationState.CurrentOrderCheck = await _orderCheckService.FillCurrentOrderCheck(
                                                OperationState.CurrentOrderCheck,
                                                OperationState.AllProducts,
                                                CartItemsOrderCheckMap,
                                                OperationState.Company.SimplifiedId ?? 0,
                                                OperationState.Pos.Id ?? Guid.Empty,
                                                !(OperationState.Pos.AskSeller ?? false)
                                                    ? OperationState.CurrentCollaborator.OperatorLogin
                                                    : OperationState.CurrentSeller?.OperatorLogin,
                                                OperationState.CurrentOrderCheck.Items?.Count <= 0, true);
                            
                            var orderCheckRequestModel = _orderCheckService.FillOrderCheckListRequest(
                                        OperationState.CurrentOrderCheck,
                                        OperationState.CurrentOrderCheck.OrderCheckCodesLinked,
                                        OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                                        OperationState.Company.TradingName,
                                        OperationState.Company.DocumentNumber,
                                        OperationState.Pos.Code,
                                        !(OperationState.Pos.AskSeller ?? false)
                                             ? OperationState.CurrentCollaborator.OperatorLogin
                                             : OperationState.CurrentSeller?.OperatorLogin,
                                        !(OperationState.Pos.AskSeller ?? false)
                                           ? OperationState.CurrentCollaborator.Name
                                           : OperationState.CurrentSeller?.Name,
                                        OperationState.ServiceCharges,
                                        true,
                                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                                        OperationState.Company.Parameterization.IsEasyChoppEnabled,
                                        OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled
                                     );

                            // History for the linked check is saved. This path does not touch the
                            // closing-by-name lists.
                            await _orderCheckService
                                .SaveOrderCheckHistoric(orderCheckRequestModel,
                                OperationState.UrlOrderCheckApi,
                                OperationState.IsLocalOrderCheckService);
                        }else
                        if (OperationState.CurrentOrderCheck?.OrderCheckCodesLinked?.Count <= 0 
                            || OperationState.CurrentOrderCheck?.OrderCheckCodesLinked == null)
                        {
                             OperationState.CurrentOrderCheck = await _orderCheckService.FillCurrentOrderCheck(
                                                OperationState.CurrentOrderCheck,
                                                OperationState.AllProducts,
                                                CartItemsOrderCheckMap,
                                                OperationState.Company.SimplifiedId ?? 0,
                                                OperationState.Pos.Id ?? Guid.Empty,
                                                !(OperationState.Pos.AskSeller ?? false)
                                                    ? OperationState.CurrentCollaborator.OperatorLogin
                                                    : OperationState.CurrentSeller?.OperatorLogin,
                                                OperationState.CurrentOrderCheck.Items?.Count <= 0, true);
                            
                            // Without links, the history request gets an empty code list, as on
                            // the order-check screen.
                            var orderCheckRequestModel = _orderCheckService.FillOrderCheckListRequest(
                                        OperationState.CurrentOrderCheck,
                                        new List<int>(),
                                        OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                                        OperationState.Company.TradingName,
                                        OperationState.Company.DocumentNumber,
                                        OperationState.Pos.Code,
                                        !(OperationState.Pos.AskSeller ?? false)
                                             ? OperationState.CurrentCollaborator.OperatorLogin
                                             : OperationState.CurrentSeller?.OperatorLogin,
                                        !(OperationState.Pos.AskSeller ?? false)
                                           ? OperationState.CurrentCollaborator.Name
                                           : OperationState.CurrentSeller?.Name,
                                        OperationState.ServiceCharges,
                                        true,
                                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                                        OperationState.Company.Parameterization.IsEasyChoppEnabled,
                                        OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled
                                     );

                            await _orderCheckService
                                .SaveOrderCheckHistoric(orderCheckRequestModel,
                                OperationState.UrlOrderCheckApi,
                                OperationState.IsLocalOrderCheckService);


                            // Same closing-by-name cleanup as on the order-check screen. Each
                            // non-null list needs an entry with the check's code, since First
                            // throws otherwise.
                            if (OperationState.ClosingOrderCheckByNameList.Contains(OperationState.CurrentOrderCheck.OrderCheckCode))
                            {
                                OperationState.ClosingOrderCheckByNameList.Remove(OperationState.CurrentOrderCheck.OrderCheckCode);

                                OperationState.CurrentOrderChecks?
                                    .Remove(OperationState.CurrentOrderChecks?
                                    .First(n => n.OrderCheckCode == OperationState.CurrentOrderCheck.OrderCheckCode));
                                CurrentOrderChecksMap?
                                    .Remove(CurrentOrderChecksMap?
                                    .First(n => n.OrderCheckCode == OperationState.CurrentOrderCheck.OrderCheckCode));
                                CurrentOrderChecks?
                                    .Remove(CurrentOrderChecks?
                                    .First(n => n.OrderCheckCode == OperationState.CurrentOrderCheck.OrderCheckCode));
                                OrderCheckModelList?
                                    .Remove(OrderCheckModelList?
                                    .First(n => n.OrderCheckCode == OperationState.CurrentOrderCheck.OrderCheckCode));
                            }
                        }

                        // TotalOrdersValue is zeroed before the view refresh, so the map shows no
                        // total for the cancelled check. State save and filter follow before the
                        // reset.
                        TotalOrdersValue = 0;
                        RefreshOrderCheckView();

                        await Task
                                .Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false));

                        await ExecuteFilterCommand();

                        IsLoading = false;
                        SetDefaultScreen();
                    }

                    else if (OrderCheckAction == OrderCheckAction.Block)
                    {
                        // The block action works both ways. The unblock confirmation text sets
                        // IsBlocked false, and any other question sets it true.
                        OperationState.CurrentOrderCheck.IsBlocked = QuestionMessage != "Confirma o desbloqueio ?";

                        // Three paths. A check with items gets a status update. A check with
                        // linked codes gets one for each linked code and then one for itself. An
                        // empty, unlinked check is rebuilt and saved in full.
                        if (OperationState.CurrentOrderCheck.Items?.Count > 0)
                        {

                            var requestModel = _orderCheckService.FillOrderCheckStatusRequest(OperationState.CurrentOrderCheck.OrderCheckCode,
                                        OperationState.CurrentOrderCheck.Status,
                                        OperationState.CurrentOrderCheck.IsBlocked,
                                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId));

                            await _orderCheckService.SaveOrderCheckStatus(requestModel,
                                        OperationState.UrlOrderCheckApi,
                                        OperationState.IsLocalOrderCheckService);
                        }
                        else if (OperationState.CurrentOrderCheck.OrderCheckCodesLinked?.Count > 0)
                        {
                            // Each linked code gets its own status request with the current
                            // check's status and blocked flag, sent one at a time in list order.
                            foreach (var orderCheckCode in OperationState.CurrentOrderCheck.OrderCheckCodesLinked)
                            {   
                                var requestModel = _orderCheckService.FillOrderCheckStatusRequest(orderCheckCode,
                                        OperationState.CurrentOrderCheck.Status,
                                        OperationState.CurrentOrderCheck.IsBlocked,
                                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId));

                                await _orderCheckService.SaveOrderCheckStatus(requestModel,
                                            OperationState.UrlOrderCheckApi,
                                            OperationState.IsLocalOrderCheckService);
                            }

                            var requestOrderCheckModel = _orderCheckService.FillOrderCheckStatusRequest(OperationState.CurrentOrderCheck.OrderCheckCode,
                                        OperationState.CurrentOrderCheck.Status,
                                        OperationState.CurrentOrderCheck.IsBlocked,
                                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId));

                            await _orderCheckService.SaveOrderCheckStatus(requestOrderCheckModel,
                                        OperationState.UrlOrderCheckApi,
                                        OperationState.IsLocalOrderCheckService);
                        }
                        else
                        { 
                            OperationState.CurrentOrderCheck = await _orderCheckService.FillCurrentOrderCheck(
                                                OperationState.CurrentOrderCheck,
                                                OperationState.AllProducts,
                                                null,
                                                OperationState.Company.SimplifiedId ?? 0,
                                                OperationState.Pos.Id ?? Guid.Empty,
                                                !(OperationState.Pos.AskSeller ?? false)
                                                    ? OperationState.CurrentCollaborator.OperatorLogin
                                                    : OperationState.CurrentSeller?.OperatorLogin,
                                                true, false, false);

                            // The total is recomputed from items that are neither cancelled nor
                            // composition members, and is 0 when Items is null. Example: items of
                            // 10 (active), 5 (cancelled) and 3 (composition member) give 10.
                            OperationState.CurrentOrderCheck.TotalValue = OperationState.CurrentOrderCheck.Items?
                                                .Where(x => !x.IsCanceled && !x.ProductIsCompositionMember)
                                                .ToList()
                                                .Sum(n => n.TotalValue) ?? 0;

                            var orderCheckStatus = _orderCheckService.FillOrderCheckRequest(OperationState.CurrentOrderCheck,
                                                null,
                                                OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                                                OperationState.Pos.OrderOriginName,
                                                OperationState.Company.TradingName,
                                                OperationState.Pos.Code,
                                                !(OperationState.Pos.AskSeller ?? false)
                                                    ? OperationState.CurrentCollaborator.OperatorLogin
                                                    : OperationState.CurrentSeller?.OperatorLogin,
                                                !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                                                OperationState.Company.Parameterization.IsEasyChoppEnabled,
                                                OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled,
                                                true);

                            await _orderCheckService.SaveOrderCheck(orderCheckStatus,
                                OperationState.UrlOrderCheckApi,
                                OperationState.IsLocalOrderCheckService,
                                false);
                        }

                        // After an unblock, a check with linked codes only resets the digit inputs
                        // and flags, while other checks go on to seller identification. After a
                        // block, the view is refreshed and saved, and the screen is reset.
                        if (QuestionMessage == "Confirma o desbloqueio ?")
                        {
                            if (OperationState.CurrentOrderCheck?.OrderCheckCodesLinked?.Count > 0)
                            {
                                DigitVisible = false;
                                AlphaDigitVisible = false;
                                MessageBoxError = false;
                                ApplicationError = false;
                                IsLoading = false;
                                FilterIndex = 0;
                            }
                            else
                                await SellerIdentify();
                        }
                        else
                        {
                            RefreshOrderCheckView();
                            // RefreshValues is awaited directly here, not through Task.Run as
                            // elsewhere, so it starts on the calling thread. ConfigureAwait(false)
                            // lets the code after it resume on a thread-pool thread.
                            await RefreshValues().ConfigureAwait(false);

                            await Task
                                    .Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false));

                            FilterIndex = 0;
                            SetDefaultScreen();
                        }
                    }
                    else if (QuestionMessage == "Deseja fechar o caixa?" || QuestionMessage == "Deseja abrir o caixa?")
                    {
                        // Same cash open/close handling as on the order-check screen, reached when
                        // the question comes from the map.
                        if (OperationState.CurrentCashierOpening?.Status == Application.ViewModels.Models.CashierOpeningModel.CashierStatus.Open)
                        {
                            if (await CheckOpenOrderChecks())
                            {
                                ShowAlertOrderChecksOpen();
                                return;
                            }
                            await CashierClosurePrepare();
                        }
                        else
                        {
                            if (!await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, CollaboratorPermissionType.CanOpenCash))
                            {
                                await ExecuteSaveOperationEvent();
                                Title = "Abertura de caixa";
                                OperatorPermissionIsVisible = true;
                                IsLoading = false;
                                MessageBoxError = false;
                                ApplicationError = false;
                            }
                            else
                                CashierOpeningPrepare();
                        }
                    }
                    else
                    {
                        // Any other confirmation on the map re-runs the filter and resets the
                        // screen.
                        await ExecuteFilterCommand();
                        SetDefaultScreen();
                    }

                    // IsLoading is lowered for every map sub-branch that did not return early.
                    IsLoading = false;
                }
                else if (OpenDrawerError)
                {
                    // With no screen-specific branch matched, a drawer error retries opening the
                    // cash drawer.
                    await ExecuteOpenDrawerCommand();
                }
                else if(_removeCombo)
                {
                     // Outside the order-check screens, combo removal only calls RemoveCombo,
                     // without the discount and flag handling used there.
                     await RemoveCombo();
                }
                else if(TypedMessage.Contains("Cancelamento de item."))
                {
                     // Outside the order-check screens, cancelling an item removes it from the
                     // cart with false as the second argument.
                     await RemoveItemsToCartItems(ItemCartModelSelected, false);
                }
                                else if (QuestionMessage == "Deseja cancelar o fechamento do Comanda/mesa?")
                {
                    // Cancelling the check closing clears the title, both cart collections and the
                    // selection, refreshes the payment command and the values, then resets the
                    // screen.
                    OrderCheckTitleIsVisible = false;
                    CartItems?.Clear();
                    OperationState.CartItems?.Clear();
                    ApplicationError = false;
                    ItemCartModelSelected = null;
                    CanExecuteGoToPaymentCommand();
                    RefreshOrderCheckView();
                    await Task.Run(async () => await RefreshValues().ConfigureAwait(false));

                    SetDefaultScreen();
                }
                else if (TypedMessage.Contains("Todos os itens serão cancelados."))
                {
                    // When a check title is showing, clearing all items is refused with an alert
                    // and the command returns without touching the cart.
                    if (!string.IsNullOrEmpty(OrderChecksTitle))
                    {
                        ShowAlertRemoveItemsOrderCheck();
                        return;
                    }
                    // Otherwise both cart collections are cleared and a new empty consumer
                    // replaces the current one. SetConsumerCpfCnPj and SetConsumerName then run,
                    // and the payment command and values are refreshed.
                    CartItems?.Clear();
                    OperationState.CartItems?.Clear();
                    OperationState.CurrentConsumer = new ConsumerModel();
                    SetConsumerCpfCnPj();
                    SetConsumerName();
                    ApplicationError = false;
                    CanExecuteGoToPaymentCommand();
                    await Task.Run(async () => await RefreshValues());
                }
                else if(TypedMessage == "Existem itens no carrinho!")
                {
                     // Discarding a cart to reach the order center sets the state status first.
                     // The cart is cleared, the values and view are refreshed, and the state is
                     // saved with that status.
                     OperationState.Status = OperationStateStatus.OrderCenter;
                    CartItems?.Clear();
                    OperationState.CartItems?.Clear();
                    await Task.Run(async () => await RefreshValues().ConfigureAwait(false));
                    RefreshOrderCheckView();
                    OrderCenterIsVisible = true;
                    await Task
                            .Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false));
                    IsOrderModeSelected = false;
                    IsNotReadOnly = false;
                }
                else if (TypedMessage == "Existe uma venda em aberto!" || TypedMessage == "Existe Comandas/Mesas em fechamento!")
                {
                    // An open sale or checks in closing send the operator to the order-check map
                    // with an emptied cart, and the confirm command's CanExecute is re-evaluated.
                    CartViewBackColor = "#FF303030";
                    CartItems?.Clear();
                    OperationState.CartItems?.Clear();
                    await Task.Run(async () => await RefreshValues().ConfigureAwait(false));
                    RefreshOrderCheckView();
                    OperationState.Status = OperationStateStatus.OrderCheckMap;
                    OrderCheckMapIsVisible = true;
                    IsOrderModeSelected = false;
                    IsNotReadOnly = false;
                    CanExecuteConfirmOperationCommand();    
                }
                else if (!IsNotReprocessingSales || LogOutRequested)
                {
                    // While sales are being reprocessed or a logout was requested, the state is
                    // saved and the app navigates to operator login.
                    await Task.Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false));
                    await _navigationService.Navigate<OperatorLoginViewModel, OperationStateModel>(OperationState);
                }
                else if (OperationState.CurrentCashierOpening?.Status == Application.ViewModels.Models.CashierOpeningModel.CashierStatus.Open)
                {
                    // With the cashier open, the CanCloseCash permission is checked before open
                    // checks are looked up. An operator without it gets the permission screen
                    // titled "Fechamento de caixa".
                    if (await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, CollaboratorPermissionType.CanCloseCash))
                    {
                        if (await CheckOpenOrderChecks())
                        {
                            ShowAlertOrderChecksOpen();
                            return;
                        }
                        else
                        {
                            // A lost connection to the order-check server skips closure. It sets
                            // FillOrderCheckMapInitialize, clears the message and starts the
                            // filter on a thread-pool thread without awaiting it, so the command
                            // returns at once.
                            if (TypedMessage.Contains("Sem conexão com o servidor de comandas/mesas!"))
                            {
                                FillOrderCheckMapInitialize = true;
                                IsLoading = false;
                                TypedMessage = "";
                                ApplicationError = false;

                                Task.Run(async () => await ExecuteFilterCommand().ConfigureAwait(false)).ConfigureAwait(false);
                            }
                            else
                            {
                                // After closure preparation, NeedToFillOrdercheckMovimentData is
                                // set to the inverse of IsPosNano().
                                await CashierClosurePrepare();
                                NeedToFillOrdercheckMovimentData = !IsPosNano();
                            }
                        }
                    }
                    else
                    {
                        // The operation event is saved before the permission screen opens, as in
                        // the other denied-permission branches.
                        await ExecuteSaveOperationEvent();
                        Title = "Fechamento de caixa";
                        OperatorPermissionIsVisible = true;
                        IsLoading = false;
                        ApplicationError = false;
                    }
                }
                else
                {
                    // Last fallback, reached when the cashier is not open. The selected permission
                    // is set and the operation event is saved before the CanOpenCash check.
                    // Opening preparation follows when granted, and the permission screen opens
                    // otherwise.
                    TypePermissionSelected = CollaboratorPermissionType.CanOpenCash;
                    await ExecuteSaveOperationEvent();

                    if (await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, CollaboratorPermissionType.CanOpenCash))
                        CashierOpeningPrepare();
                    else
                    {
                        Title = "Abertura de caixa";
                        OperatorPermissionIsVisible = true;
                        IsLoading = false;
                        ApplicationError = false;
                    }
                }
            });
        }
    }
}
