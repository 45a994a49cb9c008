/*
 * Private helpers for the cart view model. Single-item predicates match printers, products,
 * customers, cards and order checks against OperationState, the selected remote printer, the
 * selected service charge, RfIdValue or TypedValue. Wrappers save OperationState through the
 * operation-state service or reload data with ConfigureAwait(false), so an awaiting caller does
 * not resume on the captured context. Other helpers start the payment, order-center, menu and
 * customer hubs with identifiers taken from OperationState. Two methods copy cart items between
 * CartItemsCurrentOrderCheck or CartItems and OperationState.CartItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;

namespace Draberix.Solus.Pdv.Application.ViewModels;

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
    /// Matches a printer whose Id equals the POS's configured PrinterId, read fresh from
    /// OperationState on each call.
    /// </summary>
    private bool PrinterMatch(PrinterModel n)
    {
        return n.Id == OperationState.Pos.PrinterId;
    }

    /// <summary>
    /// ConfigureAwait(false) lets code after an await continue on any thread, so it must not touch
    /// UI-bound state without marshalling.
    /// </summary>
    private ConfiguredTaskAwaitable SaveOperationState()
        => _operationStateService.SaveOperationState(OperationState)
            .ConfigureAwait(false);

    private Task ShowOrder()
        => RefreshValues();

    private ConfiguredTaskAwaitable ConfigureOperationState()
        => _operationStateService.SaveOperationState(OperationState)
            .ConfigureAwait(false);

    private ConfiguredTaskAwaitable RunFilter()
        => ExecuteFilterCommand()
            .ConfigureAwait(false);

    private bool PosPrinterMatch(PrinterModel n)
    {
        return n.Id == OperationState.Pos.PrinterId;
    }

    private bool IsPosPrinter(PrinterModel n)
    {
        return n.Id == OperationState.Pos.PrinterId;
    }

    /// <summary>
    /// The assignment expression yields the assigned value, so this sets TemporaryAlert and always
    /// returns true.
    /// </summary>
    private bool ShowTemporaryAlert()
    {
        return TemporaryAlert = true;
    }

    private ConfiguredTaskAwaitable PersistOperationState()
        => _operationStateService.SaveOperationState(OperationState)
            .ConfigureAwait(false);

    private ConfiguredTaskAwaitable WillUnlinkCustomer()
       => CustomersUpdate()
            .ConfigureAwait(false);

    private void RefreshData()
    {
        LoadData();
    }

    private void ReloadData()
    {
        LoadData();
    }

    private ConfiguredTaskAwaitable StoreOperationState()
        => _operationStateService.SaveOperationState(OperationState)
            .ConfigureAwait(false);

    private void LoadOrderCheckData()
    {
        LoadData();
    }

    /// <summary>
    /// A POS without an Id sends an empty string rather than null.
    /// </summary>
    private void PaymentTransactionApiRun()
        => _paymentTransactionApiHubService.Run(OperationState.Pos.Id?.ToString() ?? "",
           OperationState.UrlHubPaymentCloud);

    /// <summary>
    /// A null SimplifiedId is passed through as null, unlike the empty-string fallback used for the
    /// payment hub.
    /// </summary>
    private void OrderCenterRun()
      => _orderCenterHubService.Run(OperationState.Company.SimplifiedId?.ToString(),
          OperationState.Pos.BindedPosId,
          OperationState.UrlHubOrderCenter);

    /// <summary>
    /// Unlike the other hubs, this passes an empty first argument and a fixed literal string rather
    /// than a URL from OperationState.
    /// </summary>
    private void OrderCheckMenuRun()
        => _orderCheckMenuService.MenuServiceRun("",
                        "aHR0cHM6Ly9wZWRlbWFpcy1odWItcHJvZC5henVyZXdlYnNpdGVzLm5ldC9NZW51U2VydmljZQ==",
                        OperationState.Company.SimplifiedId?.ToString());

    /// <summary>
    /// The configured awaitable is discarded, so this void method returns without waiting for the
    /// hub run to finish.
    /// </summary>
    private void CustomerHubRun()
        => _customerHubService.Run(OperationState.Company.SimplifiedId?.ToString(),
                        OperationState.Pos.BindedPosId,
                        OperationState.UrlHubCustomer)
            .ConfigureAwait(false);

    private ConfiguredTaskAwaitable LoadCartItemsOrderCheck()
        => LoadFillSales(false, true)
            .ConfigureAwait(false);

    /// <summary>
    /// Reads RemotePrinterSelected at call time, so the match follows whichever remote printer is
    /// currently selected.
    /// </summary>
    private bool IsRemotePrinter(PrinterModel n)
    {
        return n.Id == RemotePrinterSelected.Id;
    }

    private bool RemotePrinterMatch(PrinterModel n)
    {
        return n.Id == RemotePrinterSelected.Id;
    }

    private bool MatchesRemotePrinter(PrinterModel n)
    {
        return n.Id == RemotePrinterSelected.Id;
    }

    private bool IsSelectedRemotePrinter(PrinterModel n)
    {
        return n.Id == RemotePrinterSelected.Id;
    }

    private ConfiguredTaskAwaitable SaveCurrentState()
        => _operationStateService.SaveOperationState(OperationState)
            .ConfigureAwait(false);

    /// <summary>
    /// Rebuilds OperationState.CartItems from the current order check, keeping only active items
    /// that are not composition members. For example, items A (active), B (inactive) and C (active
    /// composition member) leave only A. ToList snapshots the filtered items before any are added.
    /// </summary>
    private void FillOperationStateCartItems()
    {
        OperationState.CartItems?.Clear();
        CartItemsCurrentOrderCheck
            .Where(n => n.IsActive && !n.ProductIsCompositionMember)
            .ToList()
            .ForEach(OperationState.CartItems.Add);
    }

    private void SyncOperationStateCartItems()
    {
        OperationState.CartItems?.Clear();
        CartItemsCurrentOrderCheck
            .Where(n => n.IsActive && !n.ProductIsCompositionMember)
            .ToList()
            .ForEach(OperationState.CartItems.Add);
    }

    private bool MatchesPosPrinter(PrinterModel n)
    {
        return n.Id == OperationState.Pos.PrinterId;
    }

    /// <summary>
    /// With no service charge selected, the null-conditional yields null, so a product with a
    /// non-null Id does not match.
    /// </summary>
    private bool IsServiceChargeProduct(ProductModel n)
    {
        return n.Id == SelectServiceCharge?.ProductId;
    }

    private ConfiguredTaskAwaitable UpdateOperationState()
        => _operationStateService.SaveOperationState(OperationState)
            .ConfigureAwait(false);

    private bool IsCurrentPosPrinter(PrinterModel n)
    {
        return n.Id == OperationState.Pos.PrinterId;
    }

    private bool MatchesServiceChargeProduct(ProductModel n)
    {
        return n.Id == SelectServiceCharge?.ProductId;
    }

    /// <summary>
    /// Copies items in the opposite direction from FillOperationStateCartItems: CartItems is
    /// refilled from the saved OperationState.CartItems.
    /// </summary>
    private void UnlinkCustomer()
    {
        CartItems?.Clear();
        OperationState.CartItems.ForEach(CartItems.Add);
    }

    private ConfiguredTaskAwaitable UpdateOrderCheck()
       => LoadData()
            .ConfigureAwait(false);

    private ConfiguredTaskAwaitable UpdateOrderCheckUsersTid()
        => _operationStateService.SaveOperationState(OperationState)
            .ConfigureAwait(false);

    /// <summary>
    /// A customer with null Cards is rejected without scanning. Otherwise it matches when any
    /// card's CardId equals RfIdValue.
    /// </summary>
    private bool IsValidCustomer(CustomerModel n)
    {
        return n.Cards != null && n.Cards.Any(c => c.CardId == RfIdValue);
    }

    private bool IsValidOrderToCheckout(CustomerModel n)
    {
        return n.Cards != null && n.Cards.Any(c => c.CardId == RfIdValue);
    }

    private bool IsValidCard(CustomerModel.CustomerCard c)
    {
        return c.CardId == RfIdValue;
    }

    private bool ServerHostError()
    {
        return TemporaryAlert = true;
    }

    /// <summary>
    /// Requires both the stored CustomerCardId and an OrderCheckNumber above zero. A null
    /// OrderCheckNumber fails the pattern, so a card with number null or 0 returns false, and 5
    /// returns true when the ids match.
    /// </summary>
    private bool ValidateCustomer(CustomerModel.CustomerCard n)
    {
        return n.CardId == OperationState.CustomerCardId
                    && n.OrderCheckNumber is > 0;
    }

    private ConfiguredTaskAwaitable UpdateCustomers()
       => CustomersUpdate()
            .ConfigureAwait(false);

    /// <summary>
    /// TypedValue is converted on every call. For a value of "42", only order checks with code 42
    /// match.
    /// </summary>
    private bool ServerHasOperation(OrderCheckModel n)
    {
        return n.OrderCheckCode == Convert.ToInt32(TypedValue);
    }

    private bool ServerIsOff()
    {
        return TemporaryAlert = true;
    }

    private bool RaiseTemporaryAlert()
    {
        return TemporaryAlert = true;
    }

    private bool DoesntHasOperation(OrderCheckModel n)
    {
        return n.OrderCheckCode == Convert.ToInt32(TypedValue);
    }

    private bool EnableTemporaryAlert()
    {
        return TemporaryAlert = true;
    }

    private bool SetTemporaryAlert()
    {
        return TemporaryAlert = true;
    }

    private bool MatchesTypedOrderCheck(OrderCheckModel n)
    {
        return n.OrderCheckCode == Convert.ToInt32(TypedValue);
    }

    private bool TurnOnTemporaryAlert()
    {
        return TemporaryAlert = true;
    }
}
