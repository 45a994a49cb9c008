/*
 * Holds the bindable order-check (table or tab) state of the cart screen and the commands that act
 * on it. Most setters raise change notifications and cascade: a flag can set a derived color
 * string or another flag, and OrderCheckIsVisible writes back into OperationState and resets the
 * table fields when it is hidden. The CanExecute helpers recompute menu enablement only while the
 * order check is visible. ExecuteConfirmOrderCheckCommand renumbers the cart and rebuilds the
 * current order check through the order check service, recomputes its totals, and then saves
 * either a table transfer or the new items, reporting failure through the error message
 * properties. The remaining commands clear the cart behind a permission check, return to the order
 * check map, or prepare numeric entry for a head count or a table change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Core.Validators;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>,
        IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>,
        IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>,
        IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        public string OrderCheckLink
        {
            get => _orderCheckLink;
            set
            {
                // SetProperty notifies only when the value actually changes. The explicit
                // RaisePropertyChanged that follows notifies again even when it does not, so bound
                // views refresh on every assignment; the same pattern repeats in the setters
                // below.
                SetProperty(ref _orderCheckLink, value);
                RaisePropertyChanged(() => OrderCheckLink);
            }
        }

        public bool OrderCheckLinkIsEnable
        {
            get => _orderCheckLinkIsEnable;
            set
            {
                SetProperty(ref _orderCheckLinkIsEnable, value);
                RaisePropertyChanged(() => OrderCheckLinkIsEnable);
            }
        }

        public bool AddTableError
        {
            get => _addTableError;
            set
            {
                SetProperty(ref _addTableError, value);
                RaisePropertyChanged(() => AddTableError);
            }
        }

        public bool ChangeBlock
        {
            get => _changeBlock;
            set
            {
                SetProperty(ref _changeBlock, value);
                RaisePropertyChanged(() => ChangeBlock);
                // The color is derived after the backing field is stored, so it reads the new
                // value: true gives "#FF373737" and false gives "#cfcfcf".
                ChangeBlockColor = ChangeBlock ? "#FF373737" : "#cfcfcf";
            }
        }

        public bool ChangeConsult
        {
            get => _changeConsult;
            set
            {
                SetProperty(ref _changeConsult, value);
                RaisePropertyChanged(() => ChangeConsult);
            }
        }

        public bool ChangeExists
        {
            get => _changeExists;
            set
            {
                SetProperty(ref _changeExists, value);
                RaisePropertyChanged(() => ChangeExists);
            }
        }

        public bool DiscountMenuIsEnabled
        {
            get => _discountMenuIsEnabled;
            set
            {
                SetProperty(ref _discountMenuIsEnabled, value);
                RaisePropertyChanged(() => DiscountMenuIsEnabled);
            }
        }

        public bool ChangeNotExists
        {
            get => _changeNotExists;
            set
            {
                SetProperty(ref _changeNotExists, value);
                RaisePropertyChanged(() => ChangeNotExists);
                // Besides its own color, this flag sets TransferMenuIsEnabled directly and
                // overwrites any earlier value. CanExecuteTransferOrderCheckCommand can later
                // narrow it by also requiring at least one item in the current check.
                ChangeNotExistsColor = value ? "#FF373737" : "#cfcfcf";
                TransferMenuIsEnabled = value;
            }
        }

        public string ChangeNotExistsColor
        {
            get => _changeNotExistsColor;
            set
            {
                SetProperty(ref _changeNotExistsColor, value);
                RaisePropertyChanged(() => ChangeNotExistsColor);
            }
        }

        public bool TransferMenuIsEnabled
        {
            get => _transferMenuIsEnabled;
            set
            {
                SetProperty(ref _transferMenuIsEnabled, value);
                RaisePropertyChanged(() => TransferMenuIsEnabled);
            }
        }

        /// <summary>
        /// This setter relies on SetProperty alone, so it notifies only when the value changes.
        /// </summary>
        public bool DigitQuantityHead
        {
            get => _digitQuantityHead;
            set => SetProperty(ref _digitQuantityHead, value);
        }

        public bool ItemsChange
        {
            get => _itemsChange;
            set
            {
                SetProperty(ref _itemsChange, value);
                RaisePropertyChanged(() => ItemsChange);
            }
        }

        public bool MenuOptionsEnable
        {
            get => _menuOptionsEnable;
            set
            {
                SetProperty(ref _menuOptionsEnable, value);
                RaisePropertyChanged(() => MenuOptionsEnable);
                // This color pair uses "#E2E2E2" for the off state, not the "#cfcfcf" used by the
                // other flag colors.
                MenuOptionsEnableColor = value ? "#FF373737" : "#E2E2E2";
            }
        }

        public string MenuOptionsEnableColor
        {
            get => _menuOptionsEnableColor;
            set
            {
                SetProperty(ref _menuOptionsEnableColor, value);
                RaisePropertyChanged(() => MenuOptionsEnableColor);
            }
        }

        public bool OrderCheckIsVisible
        {
            get => _orderCheckIsVisible;
            set
            {
                // OrderCheckInUse follows the new value only once the POS is initialized; before
                // that the stored value is kept. When OperationState is null the write-back is
                // skipped.
                if (OperationState != null)
                    OperationState.OrderCheckInUse = !OperationState.PosInitialized
                        ? OperationState.OrderCheckInUse
                        : value;
                // Hiding the order check clears the table number, the link flag and the transfer
                // panel. A pending Transfer action is kept, while any other action falls back to
                // None.
                if (!value)
                {
                    TableNumber = 0;
                    TableIslLinked = false;
                    TransferTableIsVisible = false;
                    if (OrderCheckAction != OrderCheckAction.Transfer)
                        OrderCheckAction = OrderCheckAction.None;
                }

                MenuOrderCheckIsVisible = value;
                // This runs before the backing field is stored, so anything here that reads
                // OrderCheckIsVisible still sees the previous value.
                RemoveItemIsEnable = GetRemoveItemIsEnable();

                // No forced RaisePropertyChanged follows, so bindings hear of this property only
                // when its value really changes.
                SetProperty(ref _orderCheckIsVisible, value);
            }
        }

        public bool MenuOrderCheckIsVisible
        {
            get => _menuOrderCheckIsVisible;
            set
            {
                SetProperty(ref _menuOrderCheckIsVisible, value);
                RaisePropertyChanged(() => MenuOrderCheckIsVisible);
            }
        }

        public bool MenuMapOrderCheckIsVisible
        {
            get => _menuMapOrderCheckIsVisible;
            set
            {
                SetProperty(ref _menuMapOrderCheckIsVisible, value);
                RaisePropertyChanged(() => MenuMapOrderCheckIsVisible);
            }
        }

        public bool ShowGroupOrderCheck
        {
            get => _showGroupOrderCheck;
            set
            {
                SetProperty(ref _showGroupOrderCheck, value);
                RaisePropertyChanged(() => ShowGroupOrderCheck);
            }
        }

        public bool LinkOrderCheckIsVisible
        {
            get => _linkOrderCheckIsVisible;
            set
            {
                // The numeric pad's confirm caption reads "Adicionar" while linking an order check
                // and "Confirmar" otherwise.
                NumericConfirmContent = value ? "Adicionar" : "Confirmar";
                SetProperty(ref _linkOrderCheckIsVisible, value);
                RaisePropertyChanged(() => LinkOrderCheckIsVisible);
            }
        }

        public bool TransferTableIsVisible
        {
            get => _transferTableIsVisible;
            set
            {
                SetProperty(ref _transferTableIsVisible, value);
                RaisePropertyChanged(() => TransferTableIsVisible);
            }
        }

        public bool TableIslLinked
        {
            get => _tableIslLinked;
            set
            {
                SetProperty(ref _tableIslLinked, value);
                RaisePropertyChanged(() => TableIslLinked);
            }
        }

        public bool CurrentOrderTablePasswordIsVisible
        {
            get => _currentOrderTablePasswordIsVisible;
            set
            {
                SetProperty(ref _currentOrderTablePasswordIsVisible, value);
                RaisePropertyChanged(() => CurrentOrderTablePasswordIsVisible);
            }
        }

        public bool CurrentOrderTablePasswordMobileIsVisible
        {
            get => _currentOrderTablePasswordMobileIsVisible;
            set
            {
                SetProperty(ref _currentOrderTablePasswordMobileIsVisible, value);
                RaisePropertyChanged(() => CurrentOrderTablePasswordMobileIsVisible);
            }
        }

        public MvxCommand AddHeadToOrderCheckCommand { get; }
        public MvxAsyncCommand<bool> CleanCurrentCartCommand { get; }
        public MvxAsyncCommand GoBackOrderCheckMapCommand { get; }
        public MvxCommand AddDiscountOrderCheckCommand { get; }
        public MvxAsyncCommand<bool> ConfirmOrderCheckCommand { get; }
        public MvxCommand TableChangeCommand { get; }

        /// <summary>
        /// Menu options are enabled only when ChangeNotExists is true and the current check has at
        /// least one item. Nothing is done while the order check is hidden.
        /// </summary>
        private void CanExecutePartialPaymentOrderCheckCommand()
        {
            if (!OrderCheckIsVisible) return;
            MenuOptionsEnable = ChangeNotExists && CartItemsCurrentOrderCheck.Count > 0;
        }

        /// <summary>
        /// Uses the same rule as the partial-payment helper and writes the same MenuOptionsEnable
        /// flag.
        /// </summary>
        private void CanExecutePrintListCommand()
        {
            if (!OrderCheckIsVisible) return;
            MenuOptionsEnable = ChangeNotExists && CartItemsCurrentOrderCheck.Count > 0;
        }

        /// <summary>
        /// Blocking becomes available when the check is empty or ItemsChange is false. With zero
        /// items, ChangeBlock is true whatever ItemsChange holds.
        /// </summary>
        private void CanExecuteBlockOrderCheckCommand()
        {
            if (!OrderCheckIsVisible) return;
            ChangeBlock = CartItemsCurrentOrderCheck.Count < 1 || !ItemsChange;
        }

        /// <summary>
        /// Transfer stays enabled only when ChangeNotExists is true and the check has items. This
        /// narrows what the ChangeNotExists setter assigned.
        /// </summary>
        private void CanExecuteTransferOrderCheckCommand()
        {
            if (!OrderCheckIsVisible) return;
            TransferMenuIsEnabled = ChangeNotExists && CartItemsCurrentOrderCheck.Count > 0;
        }

        /// <summary>
        /// When isError is true, the cart renumbering, rebuild and totals are skipped and only the
        /// save step runs against the current order check as it stands.
        /// </summary>
        private async Task ExecuteConfirmOrderCheckCommand(bool isError = false)
        {
            IsLoading = true;
            // The short await hands control back to the caller before any work starts, so the
            // loading change can be processed first.
            await Task.Delay(5);

            try
            {
                if (!isError)
                {
                    if (CartItems.Count > 0)
                    {
                        // The new numbering continues from the highest existing OrderCheckIndex,
                        // or from 0 when there are no items. For example, existing indexes 3, 7
                        // and 5 give 7, so three cart items become 8, 9 and 10 in both IndexOrder
                        // and ItemId.
                        var newId = OperationState.CurrentOrderCheck.Items?.Count > 0
                            ? OperationState.CurrentOrderCheck.Items.OrderBy(n => n.OrderCheckIndex).Last()
                                .OrderCheckIndex
                            : 0;
                        foreach (var item in CartItems.ToList())
                        {
                            newId++;
                            item.IndexOrder = newId;
                            item.ItemId = newId;
                        }

                        // The current-check list is replaced with a snapshot of the renumbered
                        // cart, and that snapshot feeds the rebuild below.
                        CartItemsCurrentOrderCheck?.Clear();
                        CartItems.ToList().ForEach(CartItemsCurrentOrderCheck.Add);
                    }

                    // The POS id falls back to Guid.Empty when absent. The operator login comes
                    // from the current seller when the POS asks for a seller, and from the current
                    // collaborator otherwise.
                    OperationState.CurrentOrderCheck = await _orderCheckService.FillCurrentOrderCheck(
                        OperationState.CurrentOrderCheck, OperationState.AllProducts, CartItemsCurrentOrderCheck,
                        OperationState.Company.SimplifiedId.GetValueOrDefault(),
                        OperationState.Pos.Id.HasValue ? OperationState.Pos.Id.GetValueOrDefault() : Guid.Empty,
                        OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.OperatorLogin :
                        OperationState.CurrentCollaborator.OperatorLogin, true, false, false);

                    // Items with an empty or null barcode are dropped from the rebuilt check. The
                    // list is reassigned only when at least one such item exists.
                    if (OperationState.CurrentOrderCheck.Items != null)
                        if (OperationState.CurrentOrderCheck.Items.Any(n => string.IsNullOrEmpty(n.ProductBarCode)))
                            OperationState.CurrentOrderCheck.Items = OperationState.CurrentOrderCheck.Items
                                .Where(n => !string.IsNullOrEmpty(n.ProductBarCode)).ToList();

                    // The subtotal sums TotalValue over items that are neither canceled nor
                    // composition members, and a null item list gives 0. For example, items of 10
                    // (active), 5 (canceled) and 3 (composition member) give 10, and a discount of
                    // 2 makes TotalValue 8.
                    OperationState.CurrentOrderCheck.SubTotalValue = OperationState.CurrentOrderCheck.Items
                        ?.Where(x => !x.IsCanceled && !x.ProductIsCompositionMember).ToList()
                        .Sum(n => n.TotalValue) ?? 0.0;
                    OperationState.CurrentOrderCheck.TotalValue = OperationState.CurrentOrderCheck.SubTotalValue -
                                                                  OperationState.CurrentOrderCheck.DiscountValue;
                }

                var success = true;
                if (TransferTableIsVisible)
                {
                    // The old table number is captured before it is overwritten with the typed
                    // value, and it defaults to 0 when unset. If the conversion throws, the catch
                    // block reports the error.
                    var oldTableNumber = OperationState.CurrentOrderCheck.TableNumber ?? 0;
                    OperationState.CurrentOrderCheck.TableNumber =
                        Convert.ToInt32(TypedValue);
                    // A typed password is stored encrypted; with no password the field becomes an
                    // empty string.
                    OperationState.CurrentOrderCheck.TablePassword =
                        string.IsNullOrEmpty(TablePasswordConsult)
                            ? ""
                            : _encryptionValidator.EncryptString(TablePasswordConsult, null);

                    var request = _orderCheckService.FillOrderCheckRequest(
                        OperationState.CurrentOrderCheck, null,
                        OperationState.PrinterModels.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                        OperationState.Pos.OrderOriginName, OperationState.Company.TradingName,
                        OperationState.Pos.Code,
                        OperationState.Pos.AskSeller.GetValueOrDefault()
                            ? OperationState.CurrentSeller?.OperatorLogin
                            : OperationState.CurrentCollaborator
                                .OperatorLogin,
                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                        OperationState.Company.Parameterization.IsEasyChoppEnabled,
                        OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled,
                        true);

                    // The transfer save receives the request, which carries the new table,
                    // together with the old table number. Its boolean result decides the error
                    // path below.
                    success = await _orderCheckService.SaveTransferOrderCheckTable(request, oldTableNumber,
                        OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);

                    // The typed value is cleared after the transfer attempt whether or not it
                    // succeeded.
                    TypedIntValue = "";
                }
                else
                {
                    // For a table, the password already on the server's movement is reused. A new
                    // password is generated only when none exists.
                    if (OperationState.CurrentOrderCheck.TableNumber > 0)
                    {
                        var responseItems = await _orderCheckService.GetOrderCheckMovement(
                            OperationState.CurrentOrderCheck.TableNumber ?? 0,
                            OperationState.Company.Parameterization?.OrderCheckApiUrl,
                            OperationState.IsLocalOrderCheckService);

                        OperationState.CurrentOrderCheck.TablePassword =
                            string.IsNullOrEmpty(responseItems.TablePassword)
                                ? await _orderCheckService.GenerateOrderCheckPassword()
                                : responseItems.TablePassword;
                    }

                    // Only cart items not yet marked IsItemAlreadyAdded are turned into new
                    // order-check items, so items already sent are not submitted twice.
                    var newOrderCheckItems = await _orderCheckService.FillOrderCheckNewItems(
                        CartItems.Where(c => !c.IsItemAlreadyAdded),
                        OperationState.CurrentProducts, OperationState.Pos.AskSeller.GetValueOrDefault()
                            ? OperationState.CurrentSeller?.OperatorLogin
                            : OperationState.CurrentCollaborator.OperatorLogin,
                        OperationState.CurrentOrderCheck.OrderCheckId);

                    var request = _orderCheckService.FillOrderCheckRequest(
                        OperationState.CurrentOrderCheck, newOrderCheckItems,
                        OperationState.PrinterModels.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                        OperationState.Pos.OrderOriginName, OperationState.Company.TradingName,
                        OperationState.Pos.Code,
                        OperationState.Pos.AskSeller.GetValueOrDefault()
                            ? OperationState.CurrentSeller?.OperatorLogin
                            : OperationState.CurrentCollaborator
                                .OperatorLogin,
                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                        OperationState.Company.Parameterization.IsEasyChoppEnabled,
                        OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled,
                        true);

                    success = await _orderCheckService.SaveOrderCheck(request, OperationState.UrlOrderCheckApi,
                        OperationState.IsLocalOrderCheckService, TransferOrderCheckViewIsVisible);
                }

                // On failure the renumbered items and recomputed totals stay in OperationState.
                // Only the error prompt is raised and loading stops.
                if (!success)
                {
                    TypedMessage = "Não foi possível confirmar as alterações na comanda/mesa!";
                    QuestionMessage = "Deseja tentar novamente?";
                    ApplicationError = true;
                    IsLoading = false;
                    return;
                }

                await ResetObjectsTransfer();

                // This call is started without being awaited, so the method continues at once and
                // its exceptions do not reach the catch block here.
                CustomersUpdate().ConfigureAwait(false);

                DigitVisible = OperationState.Status == OperationStateStatus.OrderCheckDigit;
                CartViewBackColor = "#FF303030";

                // On a pending customer credit the flag is cleared and the method moves to the
                // order cart. It returns early and skips hiding the mobile cart and payment
                // panels.
                if (OperationState.CustomerCreditInProgress)
                {
                    OperationState.CustomerCreditInProgress = false;
                    await ExecuteGoToOrderCartViewCommand();
                    return;
                }

                ShowOrderCheckMobileCart = false;
                PaymentIsVisible = false;
                IsLoading = false;
            }
            catch
            {
                // Any exception above, including one from a service call, produces the same prompt
                // as a failed save.
                TypedMessage = "Não foi possível confirmar as alterações na comanda/mesa!";
                QuestionMessage = "Deseja tentar novamente?";
                ApplicationError = true;
                IsLoading = false;
            }
        }

        /// <summary>
        /// With cancelOrder the view and values are refreshed, the state is persisted, the filter
        /// is re-run and the map is shown. Without it, canceling is attempted only while active
        /// copied items exist, and it is gated by the CanCancelOrderCheckItem permission.
        /// </summary>
        private async Task ExecuteCleanCurrentCartCommand(bool cancelOrder)
        {
            if (cancelOrder)
            {
                RefreshOrderCheckView();
                await RefreshValues().ConfigureAwait(false);

                await Task.Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false))
                    .ConfigureAwait(false);

                await ExecuteFilterCommand();

                // Setting this to false goes through its setter, so the table number, link flag
                // and transfer panel are reset as well.
                OrderCheckIsVisible = false;
                CartViewBackColor = "#FF303030";
                OrderCheckMapIsVisible = true;
                IsLoading = false;
            }
            else
            {
                // When no copied item is active, nothing happens and the loading state is left
                // untouched.
                if (CartItemsCopy.Where(n => n.IsActive).ToList().Count > 0)
                {
                    TypePermissionSelected = CollaboratorPermissionType.CanCancelOrderCheckItem;
                    // Without the permission, the operator permission dialog opens with its title
                    // set and the method returns. Logging and the alert happen only once the
                    // permission is granted.
                    if (!await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator,
                        TypePermissionSelected))
                    {
                        Title = "Cancelar todos os itens";
                        OperatorPermissionIsVisible = true;
                        IsLoading = false;
                        return;
                    }

                    await ExecuteSaveOperationEvent();
                    _logService.LogOperatorPermission(TypePermissionSelected.ToString(), OperationState.Pos.Code,
                        OperationState.CurrentCollaborator.OperatorLogin);
                    ShowAlertCancelAllItems();
                }
            }
        }

        private async Task ExecuteGoBackOrderCheckMapCommand()
        {
            IsLoading = true;
            // Movement data is requested on every POS except a nano one.
            NeedToShowOrdercheckMovimentData = !IsPosNano();
            AlphaTypedValue = "";
            try
            {
                await ShowAlertCancelCurrentOrder();
                // SetDefaultScreen is skipped in two cases: the default is OrderCheckDigit and
                // AlphaDigitTitle is "Lançar Itens", or the default is CloseOrderCheck and
                // DigitTitle is "Fechar". In every other case it runs.
                if (OperationState.DefaultScreen != DefaultScreenOptions.OrderCheckDigit ||
                    AlphaDigitTitle != "Lançar Itens")
                    if (OperationState.DefaultScreen != DefaultScreenOptions.CloseOrderCheck ||
                        DigitTitle != "Fechar")
                        await SetDefaultScreen();
            }
            catch (Exception e)
            {
                // The exception is caught and only its message is read, so the command ends
                // normally and loading is switched off below either way.
                var error = e.Message;
            }

            IsLoading = false;
        }

        private void ExecuteAddHeadToOrderCheckCommand()
        {
            DigitQuantityHead = true;
            // The numeric entry is prefilled with the current head count, or "1" when none is set.
            TypedIntValue = string.IsNullOrEmpty(HeadCount) ? "1" : HeadCount;
        }

        private void ExecuteTableChangeCommand()
        {
            TypedIntValue = "";
            IsLoading = false;

            // A check without a code (below 1) or a group check opens the link panel. Otherwise
            // the transfer panel opens when a table is set, and the group panel always opens. With
            // no current check at all, the lifted comparison is false, so the last branch runs and
            // only the group panel shows.
            if (OperationState.CurrentOrderCheck?.OrderCheckCode < 1)
                LinkOrderCheckIsVisible = true;
            else if (OperationState.CurrentOrderCheck?.IsGroupCheck ?? false)
            {
                LinkOrderCheckIsVisible = true;
                ConfirmOperationEnabled = false;
            }
            else
            {
                if (OperationState.CurrentOrderCheck?.TableNumber > 0)
                    TransferTableIsVisible = true;

                ShowGroupOrderCheck = true;
            }

            // Confirmation is disabled on every path until a value is typed.
            ConfirmOperationEnabled = false;
        }
    }
}
