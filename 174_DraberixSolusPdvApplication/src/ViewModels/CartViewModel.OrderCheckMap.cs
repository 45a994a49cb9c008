/*
 * Holds the order-check map state of the cart view model and the handlers that act on it. Bindable
 * properties carry panel visibility, per-status counters, the selected tickets and the chosen
 * remote printer. Selecting a ticket fetches its movement from the order-check service, then does
 * one of three things: unlocks a blocked ticket, shows a table's linked tickets, or moves on to
 * seller identification. FilterIndex dispatches to filter handlers that refill the map with a
 * status key. Cancel, block and unlock load the selected tickets and check the operator's
 * permission, opening the permission panel when it is missing. Handlers share
 * OperationState.CurrentOrderCheck, OrderChecksSelected and the IsLoading flag.
 */
using MvvmCross.Base;
using MvvmCross.Plugin.Messenger;
using MvvmCross.IoC;
using Draberix.Erp.Hub.Model;
using Draberix.Payment.Application.Models;
using Draberix.Printer.Application.Models;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;
using Punchclock;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.ViewModels;
using static System.Environment;
using MvvmCross.Commands;
using Refit;
using ServiceChargeModel = Draberix.Solus.Pdv.Application.ViewModels.Models.ServiceChargeModel;
using PrinterModel = Draberix.Solus.Pdv.Application.ViewModels.Models.PrinterModel;
using OrderCheckModel = Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.OrderCheckModel;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>,
        IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>,
        IObserver<IEnumerable<PromotionModel>>,
        IObserver<IEnumerable<PrinterModel>>,
        IObserver<IEnumerable<ServiceChargeModel>>,
        INotificationScreen<string>
    {
        #region properties

        public ITimerService TimerBeepOrderCenter
        {
            get => _timerBeepOrderCenter; set => SetProperty(ref _timerBeepOrderCenter, value);
        }
        public ITimerService TimerUnprintedSales
        {
            get => _timerUnprintedSales; set => SetProperty(ref _timerUnprintedSales, value);
        }
        /// <summary>
        /// SetProperty only notifies when the value changes. The explicit RaisePropertyChanged
        /// after it also notifies when the same instance is assigned again. This pattern repeats in
        /// the properties below.
        /// </summary>
        public List<OrderCheckModel> OrderCheckModelList
        {
            get => _orderCheckModelList;
            set
            {
                SetProperty(ref _orderCheckModelList, value);
                RaisePropertyChanged(() => OrderCheckModelList);
            }
        }

        public CustomObservableCollection<OrderCheckModel> OrderChecksSelected
        {
            get => _orderChecksSelected;
            set
            {
                SetProperty(ref _orderChecksSelected, value);
                RaisePropertyChanged(() => OrderChecksSelected);
            }
        }

        public OrderCheckMapModel OrderCheckSelected
        {
            get => _orderCheckSelected;
            set
            {
                SetProperty(ref _orderCheckSelected, value);
                RaisePropertyChanged(() => OrderCheckSelected);
            }
        }

        public CustomObservableCollection<CartModel> CartItemsOrderCheckMap
        {
            get => _cartItemsOrderCheckMap;
            set { SetProperty(ref _cartItemsOrderCheckMap, value); RaisePropertyChanged(() => CartItemsOrderCheckMap); }
        }

        public OrderCheckModel OrderStatusSelected
        {
            get => _orderStatusSelected;
            set
            {
                SetProperty(ref _orderStatusSelected, value);
                RaisePropertyChanged(() => OrderStatusSelected);
            }
        }

        /// <summary>
        /// Each assignment enables or disables the confirm flag and raises CanExecuteChanged on
        /// ConfirmRemotePrinter, so the confirm button follows whether a printer is chosen. Setting
        /// null disables it.
        /// </summary>
        public PrinterModel RemotePrinterSelected
        {
            get => _remotePrinterSelected;
            set
            {
                SetProperty(ref _remotePrinterSelected, value);
                RaisePropertyChanged(() => RemotePrinterSelected);
                ConfirmRemotePrinterIsEnable = value != null;
                ConfirmRemotePrinter.CanExecute();
                ConfirmRemotePrinter.RaiseCanExecuteChanged();
            }
        }

        public OrderCheckAction OrderCheckAction
        {
            get => _orderCheckAction; set
            {
                SetProperty(ref _orderCheckAction, value);
                RaisePropertyChanged(() => OrderCheckAction);
            }
        }

        public bool ConfirmRemotePrinterIsEnable
        {
            get => _confirmRemotePrinterIsEnable; set
            {
                SetProperty(ref _confirmRemotePrinterIsEnable, value);
                RaisePropertyChanged(() => ConfirmRemotePrinterIsEnable);
            }
        }

        /// <summary>
        /// Any toggle clears the typed digits, re-evaluates the confirm command and resets the
        /// button text to "Confirmar". Opening the pad picks its prompt from OrderCheckAction:
        /// Transfer uses TransferTitle, and any other action uses the generic ticket-or-table
        /// prompt. Closing it hides both the table password panel and the not-found message.
        /// </summary>
        public bool DigitVisible
        {
            get => _digitVisible;
            set
            {
                SetProperty(ref _digitVisible, value);
                TypedValue = "";
                CanExecuteConfirmOperationCommand();
                ConfirmButtonText = "Confirmar";
                if (value)
                {
                    // TransferTitle is read here, so it must be set before the pad opens for a
                    // transfer; ExecuteSelectOrderCheckCommand sets it to the table prompt for
                    // linked tickets.
                    DigitViewMessage = OrderCheckAction == OrderCheckAction.Transfer ? TransferTitle : "Digite a Comanda ou mesa";
                }
                else
                {
                    CurrentOrderTablePasswordMobileIsVisible = false;
                    MessageOrderCheckNotExists = false;
                }

                RaisePropertyChanged(() => DigitVisible);
            }
        }

        /// <summary>
        /// Showing the not-found message first hides the table password panel. Hiding the message
        /// leaves that panel as it is.
        /// </summary>
        public bool MessageOrderCheckNotExists
        {
            get => _messageOrderCheckNotExists;
            set
            {
                if (value)
                {
                    CurrentOrderTablePasswordMobileIsVisible = false;
                }

                SetProperty(ref _messageOrderCheckNotExists, value);
                RaisePropertyChanged(() => MessageOrderCheckNotExists);
            }
        }

        public bool FilterVisible
        {
            get => _filterVisible;
            set
            {
                SetProperty(ref _filterVisible, value);
                RaisePropertyChanged(() => FilterVisible);
            }
        }

        public bool FilterNotVisible
        {
            get => _filterNotVisible;
            set
            {
                SetProperty(ref _filterNotVisible, value);
                RaisePropertyChanged(() => FilterNotVisible);
            }
        }

        public bool NoOrderCheck
        {
            get => _noOrderCheck;
            set
            {
                SetProperty(ref _noOrderCheck, value);
                RaisePropertyChanged(() => NoOrderCheck);
            }
        }

        /// <summary>
        /// The follow-up runs on both true and false. It only runs while the map is shown and the
        /// order-check panel is not, and only with a current ticket. In that case it refreshes the
        /// title and decrypts the current ticket's table password into TablePasswordConsult.
        /// </summary>
        public bool ConsultOrderVisible
        {
            get => _consultOrderVisible;
            set
            {
                SetProperty(ref _consultOrderVisible, value);
                RaisePropertyChanged(() => ConsultOrderVisible);

                if (!OrderCheckIsVisible && OrderCheckMapIsVisible)
                {
                    if (OperationState?.CurrentOrderCheck != null)
                    {
                        SetOrderCheckTitle();
                        TablePasswordConsult = _encryptionValidator.DecryptString(OperationState.CurrentOrderCheck.TablePassword);
                    }
                }
            }
        }

        public bool IsRightMenuOpen
        {
            get => _isRightMenuOpen;
            set
            {
                SetProperty(ref _isRightMenuOpen, value);
                RaisePropertyChanged(() => IsRightMenuOpen);
            }
        }

        public bool RemotePrintersIsVisible
        {
            get => _remotePrintersIsVisible;
            set
            {
                SetProperty(ref _remotePrintersIsVisible, value);
                RaisePropertyChanged(() => RemotePrintersIsVisible);
            }
        }

        public bool SellerIsVisible
        {
            get => _sellerIsVisible;
            set
            {
                SetProperty(ref _sellerIsVisible, value);
                RaisePropertyChanged(() => SellerIsVisible);
            }
        }

        /// <summary>
        /// MenuOrderCheckIsVisible always mirrors this value. Showing the linked list also hides
        /// the map menu, but hiding the list does not bring the map menu back.
        /// </summary>
        public bool OrderChecksLinkedIsVisible
        {
            get => _orderChecksLinkedIsVisible;
            set
            {
                if (value)
                {
                    MenuMapOrderCheckIsVisible = false;
                }

                MenuOrderCheckIsVisible = value;

                SetProperty(ref _orderChecksLinkedIsVisible, value);
                RaisePropertyChanged(() => OrderChecksLinkedIsVisible);
            }
        }

        /// <summary>
        /// Opening the multi-select for a MultipleClose action needs an open cashier. If there is
        /// no cashier opening, or its status is Close, the closed-cashier message is shown and the
        /// value stays unchanged. Other actions, and closing the panel, are never blocked.
        /// </summary>
        public bool MultipleOrdersSelectIsVisible
        {
            get => _multipleOrdersSelectIsVisible;
            set
            {
                if (OrderCheckAction == OrderCheckAction.MultipleClose & value)
                {
                    if (OperationState.CurrentCashierOpening == null || OperationState.CurrentCashierOpening.Status == CashierOpeningModel.CashierStatus.Close)
                    {
                        this.MessageClosedCashier();
                        return;
                    }
                }

                SetProperty(ref _multipleOrdersSelectIsVisible, value);
                RaisePropertyChanged(() => MultipleOrdersSelectIsVisible);
            }
        }

        /// <summary>
        /// Showing a warning clears IsLoading, so no loading indicator stays up behind the alert.
        /// Hiding the warning leaves IsLoading alone.
        /// </summary>
        public bool WarningAlert
        {
            get => _warningAlert;
            set
            {
                SetProperty(ref _warningAlert, value);
                RaisePropertyChanged(() => WarningAlert);
                if (value)
                {
                    IsLoading = false;
                }
            }
        }

        public double TotalCurrentOrderCheck
        {
            get => _totalCurrentOrderCheck; set
            {
                SetProperty(ref _totalCurrentOrderCheck, value);
                RaisePropertyChanged(() => TotalCurrentOrderCheck);
            }
        }

        public double TotalQuantityItems
        {
            get => _totalQuantityItems; set
            {
                SetProperty(ref _totalQuantityItems, value);
                RaisePropertyChanged(() => TotalQuantityItems);
            }
        }

        /// <summary>
        /// Running sum of TotalValue over OrderChecksSelected.
        /// ExecuteRemoveFromOrderCheckSelectedCommand subtracts from it when a ticket leaves the
        /// selection.
        /// </summary>
        public double TotalOrdersValue
        {
            get => _totalOrdersValue; set
            {
                SetProperty(ref _totalOrdersValue, value);
                RaisePropertyChanged(() => TotalOrdersValue);
            }
        }

        /// <summary>
        /// Per-status counters shown next to the filter options. They line up with the status keys
        /// used by the filter handlers.
        /// </summary>
        public int AvailableCount
        {
            get => _availableCount;
            set
            {
                SetProperty(ref _availableCount, value);
                RaisePropertyChanged(() => AvailableCount);
            }
        }

        public int InPaymentCount
        {
            get => _inPaymentCount;
            set
            {
                SetProperty(ref _inPaymentCount, value);
                RaisePropertyChanged(() => InPaymentCount);
            }
        }

        public int ConsumingCount
        {
            get => _consumingCount;
            set
            {
                SetProperty(ref _consumingCount, value);
                RaisePropertyChanged(() => ConsumingCount);
            }
        }

        public int AllCount
        {
            get => _allCount;
            set
            {
                SetProperty(ref _allCount, value);
                RaisePropertyChanged(() => AllCount);
            }
        }

        public int IdleCount
        {
            get => _idleCount;
            set
            {
                SetProperty(ref _idleCount, value);
                RaisePropertyChanged(() => IdleCount);
            }
        }

        public string ConfirmButtonText { get => _confirmButtonText; set { SetProperty(ref _confirmButtonText, value); RaisePropertyChanged(() => ConfirmButtonText); } }

        public string DigitTitle
        {
            get => _digitTitle;
            set { SetProperty(ref _digitTitle, value); RaisePropertyChanged(() => DigitTitle); }
        }

        public string DigitViewMessage
        {
            get => _digitViewMessage;
            set { SetProperty(ref _digitViewMessage, value); RaisePropertyChanged(() => DigitViewMessage); }
        }

        public OrderCheckFilterModel Filter
        {
            get => _filter;
            set { SetProperty(ref _filter, value); RaisePropertyChanged(() => Filter); }
        }

        /// <summary>
        /// Setting the index starts the matching filter through ExecuteThreadFilter without
        /// awaiting it. The setter therefore returns before the map has been refilled.
        /// </summary>
        public int FilterIndex
        {
            get => _filterIndex;
            set
            {
                SetProperty(ref _filterIndex, value);
                RaisePropertyChanged(() => FilterIndex);
                ExecuteThreadFilter(value);

            }
        }

        public string OrderCheckTitle
        {
            get => _orderCheckTitle;
            set
            {
                SetProperty(ref _orderCheckTitle, value);
                RaisePropertyChanged(() => OrderCheckTitle);
            }
        }

        public string OrderCheckLabel
        {
            get => _orderCheckLabel;
            set
            {
                SetProperty(ref _orderCheckLabel, value);
                RaisePropertyChanged(() => OrderCheckLabel);
            }
        }

        public string WarningMessage
        {
            get => _warningMessage;
            set
            {
                SetProperty(ref _warningMessage, value);
                RaisePropertyChanged(() => WarningMessage);
            }
        }

        public bool HyperlinkMessageAlert
        {
            get => _hyperlinkMessageAlert;
            set
            {
                SetProperty(ref _hyperlinkMessageAlert, value);
                RaisePropertyChanged(() => HyperlinkMessageAlert);
            }
        }

        #endregion

        #region Methods


        /// <summary>
        /// With a null collection the comparison yields null, which counts as false. So the confirm
        /// command is enabled only when the collection exists and holds at least one ticket.
        /// </summary>
        private void CanConfirmOrderChecksCommand()
        {
            ConfirmOrderChecksCommandIsEnable = OrderChecksSelected?.Count > 0;
        }

        /// <summary>
        /// Same rule as ConfirmRemotePrinterIsEnable: a printer must be selected.
        /// </summary>
        private bool CanExecuteConfirmRemotePrinter()
        {
            return RemotePrinterSelected != null;
        }



        /// <summary>
        /// Handles a tap on a map cell. It reloads the ticket's movement from the order-check API,
        /// local or remote as OperationState says, and rebuilds OperationState.CurrentOrderCheck
        /// from it. Blocked tickets go to the unlock flow, tables with linked tickets open the
        /// linked list, and anything else proceeds to seller identification. A failed call shows a
        /// connection alert for about two seconds.
        /// </summary>
        public async System.Threading.Tasks.Task ExecuteSelectOrderCheckCommand(OrderCheckMapModel obj)
        {
            OrderChecksLinkedIsVisible = false;

            IsLoading = true;

            // The map cell only supplies the code; status, password and linked codes always come
            // from this fresh call.
            OrderCheckModel orderUpdated = await _orderCheckService.GetOrderCheckMovement(obj.OrderCheckCode, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);

            if (orderUpdated.ResultOk)
            {
                // A code of zero from the server means no movement was returned. In that case the
                // cached ticket with the same code is used, as NotFound: the order-check service
                // opens it (id, opening time, POS) when it is confirmed.
                OperationState.CurrentOrderCheck = orderUpdated.OrderCheckCode > 0 ? orderUpdated : CurrentOrderChecks.FirstOrDefault(n => n.OrderCheckCode == obj.OrderCheckCode);
                if (orderUpdated.OrderCheckCode == 0)
                    OperationState.CurrentOrderCheck.Status = Models.OrderCheckModels.Status.NotFound;
                // An empty POS description from the server keeps the one already on the current
                // ticket.
                OperationState.CurrentOrderCheck.PosDescription = string.IsNullOrEmpty(orderUpdated.PosDescription) ? OperationState.CurrentOrderCheck.PosDescription : orderUpdated.PosDescription;
                OperationState.CurrentOrderCheck.ConsumptionValue = OperationState.CurrentOrderCheck.ConsumptionValue;
                // A single ticket with a customer name shows that name, for example "Ana" instead
                // of "POS 3". Group tickets, and tickets without a name, show the POS description.
                OperationState.CurrentOrderCheck.Description = !OperationState.CurrentOrderCheck.IsGroupCheck && !string.IsNullOrEmpty(OperationState.CurrentOrderCheck.CustomerName)
                    ? OperationState.CurrentOrderCheck.CustomerName : OperationState.CurrentOrderCheck.PosDescription;

                // A blocked ticket opens the unlock flow instead of the map. The unlock is
                // multiple when the ticket has linked codes, for example a table with tickets 12
                // and 15 linked. The early return skips the IsLoading reset at the end, because
                // the unlock handler clears IsLoading itself.
                if (OperationState.CurrentOrderCheck.IsBlocked)
                {
                    await ExecuteUnlockOrderCheckCommand(OperationState.CurrentOrderCheck?.OrderCheckCodesLinked?.Count > 0);
                    return;
                }

                // For a table with linked tickets, the server response replaces the current
                // ticket, even when the cached entry was used above.
                if (orderUpdated.OrderCheckCodesLinked?.Count > 0)
                {
                    OperationState.CurrentOrderCheck = orderUpdated;

                    // The linked list is filled through the main-thread dispatcher because it
                    // updates bound collections.
                    await MvxIoCProvider.Instance.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(FillOrderChecksLinked);

                    // Checked again after the fill; only a still non-empty list switches the view
                    // into table mode with the table labels and menus.
                    if (OperationState.CurrentOrderCheck.OrderCheckCodesLinked?.Count > 0)
                    {
                        // The password is decrypted only when present; an empty or null password
                        // gives an empty string.
                        TablePasswordConsult = string.IsNullOrEmpty(orderUpdated.TablePassword) ? "" : _encryptionValidator.DecryptString(orderUpdated.TablePassword);

                        OrderCheckLabel = " mesa";
                        TransferMenuText = "Transferir Comandas";
                        TransferTitle = "Digite a Mesa";
                        OrderCheckTitle = $"Comandas vinculadas a Mesa: {orderUpdated.OrderCheckCode}";
                        OrderChecksLinkedIsVisible = true;
                        OrderCheckLinkIsEnable = true;
                        OrderCheckLink = " Vincular comandas";
                        ChangeConsult = true;

                        MenuOptionsEnable = true;
                        TransferMenuIsEnabled = true;
                        ChangeBlock = false;
                        IsLoading = false;

                        // ChangeNotExists is the opposite of OperationState.PosOnlyOrderCheck.
                        ChangeNotExists = !OperationState.PosOnlyOrderCheck;
                        return;
                    }
                }

                // Tickets that are neither blocked nor tables with links set the map status and
                // wait for seller identification.
                OperationState.Status = OperationStateStatus.OrderCheckMap;
                await SellerIdentify();
            }
            else
            {
                // ResultOk false means the API could not be reached.
                AlertMessage = "Sem conexão com o servidor de mesas!\n A operação não  foi concluida!";
                // TemporaryAlert is raised from a pool task. The loop below then blocks the
                // current thread with two one-second sleeps before hiding the alert.
                await System.Threading.Tasks.Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);

                for (var i = 0; i < 2; i++)
                {
                    System.Threading.Thread.Sleep(1000);
                }

                TemporaryAlert = false;
            }

            IsLoading = false;
        }

        /// <summary>
        /// Leaves the map for the cart and chooses the cart mode from the current ticket. With no
        /// ticket, or a code below 1, the mode is CartOrder; for example, code 12 gives Cart.
        /// </summary>
        private async System.Threading.Tasks.Task ExecuteGoToOrderCartViewCommand()
        {
            IsLoading = true;
            IsOrderModeSelected = true;
            OperationState.Status = OperationState.CurrentOrderCheck != null
                ? OperationState.CurrentOrderCheck.OrderCheckCode < 1 ? OperationStateStatus.CartOrder : OperationStateStatus.Cart
                : OperationStateStatus.CartOrder;

            // The state save is handed to a pool thread through Task.Run. After that the map is
            // hidden and the cart colour and read-only flag are set.
            await System.Threading.Tasks.Task.Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false)).ConfigureAwait(false);
            OrderCheckMapIsVisible = false;
            CartViewBackColor = "#4267B2";
            IsNotReadOnly = false;
            IsLoading = false;
        }

        /// <summary>
        /// Cancel flow. The selected tickets are loaded with false as the second argument. If the
        /// load fails, the connection alert is shown for about two seconds. If the operator lacks
        /// CanCancelOrderCheck, the permission panel opens with a matching title. Otherwise the
        /// operation event is saved, the permission use is logged and reason selection opens for
        /// CancelOrder.
        /// </summary>
        private async System.Threading.Tasks.Task ExecuteCancelOrderCheckCommand(bool isMultiple)
        {
            IsLoading = false;
            NeedToFillOrdercheckMovimentData = true;
            if (await FillSelectedOrderChecksItems(isMultiple, false))
            {
                TypePermissionSelected = CollaboratorPermissionType.CanCancelOrderCheck;

                if (!await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, TypePermissionSelected))
                {
                    // The title says "all linked tickets of the table" for a multiple cancel. For
                    // a single cancel it says "Mesa" when the current ticket is a group check and
                    // "Comanda" otherwise.
                    Title = isMultiple ? $"Cancelar Todas Comandas vinculadas a Mesa" : $"Cancelar {(OperationState.CurrentOrderCheck.IsGroupCheck ? "Mesa" : "Comanda")}";
                    OperatorPermissionIsVisible = true;
                    IsLoading = false;
                    return;
                }
                else
                {
                    await ExecuteSaveOperationEvent();
                    _logService.LogOperatorPermission(TypePermissionSelected.ToString(), OperationState.Pos.Code, OperationState.CurrentCollaborator.OperatorLogin);
                    PrepareOperationReasonSelect(OperationReasonType.CancelOrder);
                }
            }
            else
            {
                AlertMessage = "Sem conexão com o servidor de mesas!\n A operação não  foi concluida!";
                await System.Threading.Tasks.Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);

                for (var i = 0; i < 2; i++)
                {
                    System.Threading.Thread.Sleep(1000);
                }

                TemporaryAlert = false;
            }
            return;
        }
        /// <summary>
        /// Maps the filter index to a handler. 0 refills with an empty key, 1 "All", 2 "Available",
        /// 3 "Busy", 4 "Idle" and 5 "InPayment"; any other index does nothing. The handlers are
        /// started without being awaited, so this method completes as soon as the one that was
        /// picked yields.
        /// </summary>
        private async System.Threading.Tasks.Task SetFilterIndex(int filterIndex)
        {
            switch (filterIndex)
            {
                case 0:
                    ExecuteFilterCommand().ConfigureAwait(false);
                    break;
                case 1:
                    ExecuteFilterAllCommand().ConfigureAwait(false);
                    break;
                case 2:
                    ExecuteFilterAvailableCommand().ConfigureAwait(false);
                    break;
                case 3:
                    ExecuteFilterConsumingCommand().ConfigureAwait(false);
                    break;
                case 4:
                    ExecuteFilterIdleCommand().ConfigureAwait(false);
                    break;
                case 5:
                    ExecuteFilterInPaymentStatusCommand().ConfigureAwait(false);
                    break;
            }

        }
        private async System.Threading.Tasks.Task ExecuteThreadFilter(int filterIndex)
        {
            await SetFilterIndex(filterIndex).ConfigureAwait(false);
        }

        /// <summary>
        /// Each filter handler hides the filter panel through the FilterVisible / FilterNotVisible
        /// pair, which are always set as opposites.
        /// </summary>
        private async System.Threading.Tasks.Task ExecuteFilterCommand()
        {
            FilterNotVisible = true;
            FilterVisible = false;
            await FillOrderCheckMap("");
            IsLoading = false;
            await System.Threading.Tasks.Task.Delay(5);
        }

        private async System.Threading.Tasks.Task ExecuteFilterAllCommand()
        {
            FilterNotVisible = true;
            FilterVisible = false;
            
            // IsLoading is raised and the method yields for 5 ms before the fill starts.
            IsLoading = true;
            await System.Threading.Tasks.Task.Delay(5);
            
            await FillOrderCheckMap("All");
            IsLoading = false;

        }

        private async System.Threading.Tasks.Task ExecuteFilterAvailableCommand()
        {
            FilterNotVisible = true;
            FilterVisible = false;
            IsLoading = true;
            await FillOrderCheckMap("Available");
            IsLoading = false;
        }

        private async System.Threading.Tasks.Task ExecuteFilterConsumingCommand()
        {
            FilterNotVisible = true;
            FilterVisible = false;
            await FillOrderCheckMap("Busy");
            IsLoading = false;
        }

        private async System.Threading.Tasks.Task ExecuteFilterIdleCommand()
        {
            FilterNotVisible = true;
            FilterVisible = false;
            await FillOrderCheckMap("Idle");
            IsLoading = false;
        }

        /// <summary>
        /// Unlike the other filters, this one leaves IsLoading unchanged.
        /// </summary>
        private async System.Threading.Tasks.Task ExecuteFilterInPaymentStatusCommand()
        {
            FilterNotVisible = true;
            FilterVisible = false;
            await FillOrderCheckMap("InPayment");
        }

        /// <summary>
        /// Block flow. The permission type is set before the selected tickets are loaded. If the
        /// load returns false, nothing is shown and the method just returns. Without permission the
        /// titled permission panel opens. With it, the tickets are blocked first and then reason
        /// selection opens for BlockOrderCheck.
        /// </summary>
        private async System.Threading.Tasks.Task ExecuteBlockOrderCheckCommand(bool isMultiple)
        {
            IsLoading = false;
            TypePermissionSelected = CollaboratorPermissionType.CanBlockOrderCheck;
            if (await FillSelectedOrderChecksItems(isMultiple))
            {
                if (!await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, TypePermissionSelected))
                {
                    Title = isMultiple ? $"Bloquear Todas Comandas vinculadas a Mesa" : $"Bloquear {(OperationState.CurrentOrderCheck.IsGroupCheck ? "Mesa" : "Comanda")}";
                    OperatorPermissionIsVisible = true;
                }
                else
                {
                    await BlockOrderCheck(isMultiple);
                    PrepareOperationReasonSelect(OperationReasonType.BlockOrderCheck);
                }
            }
            return;

        }

        /// <summary>
        /// Unlock flow. The permission check comes before any loading, so an operator without
        /// CanUnlockOrderCheck never triggers a server call. The load's second argument is true
        /// unless the current ticket is POS-only.
        /// </summary>
        private async System.Threading.Tasks.Task ExecuteUnlockOrderCheckCommand(bool isMultiple)
        {
            IsLoading = false;
            NeedToFillOrdercheckMovimentData = true;
            TypePermissionSelected = CollaboratorPermissionType.CanUnlockOrderCheck;

            if (!await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, TypePermissionSelected))
            {
                Title = isMultiple ? $"Desbloquear Todas Comandas vinculadas a Mesa" : $"Desbloquear {(OperationState.CurrentOrderCheck.IsGroupCheck ? "Mesa" : "Comanda")}";
                OperatorPermissionIsVisible = true;
                return;
            }

            if (await FillSelectedOrderChecksItems(isMultiple, !OperationState.CurrentOrderCheck.IsPosOnlyOrderCheck))
            {
                // With a local service, UnlockAllChecks does the work. A permission failure it
                // reports stops the flow. On success the people count is set to 0 and the map is
                // reset on the main thread, and this branch returns before the remote call.
                if (OperationState.IsLocalOrderCheckService)
                {
                    await UnlockAllChecks(isMultiple).ConfigureAwait(false);
                    if (_permissionFailed)
                    {
                        IsLoading = false;
                        return;
                    }

                    OperationState.CurrentOrderCheck.NumPeople = 0;
                    await MvxIoCProvider.Instance.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => ResetOrderCheckMap());
                    IsLoading = false;

                    return;
                }

                // For a remote service, the codes of every selected ticket go to the API in one
                // call. False is taken as a connection failure, and the alert stays up for about
                // three seconds.
                if (!(await _orderCheckService.LockOrUnlockOrderChecks(OrderChecksSelected.Select(n => n.OrderCheckCode).ToList(), OperationState.UrlOrderCheckApi)))
                {
                    IsLoading = false;
                    AlertMessage = "Sem conexão com o servidor de mesas!\nA operação não é concluida!";
                    await System.Threading.Tasks.Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);

                    for (var i = 0; i < 3; i++)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }

                    TemporaryAlert = false;
                    return;
                }
                _logService.LogOperatorPermission(TypePermissionSelected.ToString(), OperationState.Pos.Code, OperationState.CurrentCollaborator.OperatorLogin);

                NeedToFillOrdercheckMovimentData = true;
                // After a remote unlock the printer list is replaced with an empty collection, and
                // NeedToRefreshMap marks the map for reloading.
                Printers = new ObservableCollection<PrinterModel>();

                IsLoading = false;

                WarningMessage = "Mesa(s) desbloqueada(s) com sucesso!";
                NeedToRefreshMap = true;
                // Wait blocks the thread for two seconds while the success message is shown;
                // ExecuteCancelCommand then runs.
                System.Threading.Tasks.Task.Delay(2000).Wait();
                ExecuteCancelCommand();
            }
            IsLoading = false;
        }

        /// <summary>
        /// Stores the chosen printer in OperationState and closes the picker. Remote printers are
        /// loaded from the local database when CurrentInternetConnectionPrinters exists, and from
        /// the provider otherwise. Then the order print is started with order mode off.
        /// </summary>
        private async System.Threading.Tasks.Task ExecuteConfirmRemotePrinter()
        {
            OperationState.RemotePrinterSelected = RemotePrinterSelected;
            RemotePrintersIsVisible = false;

            IsLoading = true;

            if (OperationState.CurrentInternetConnectionPrinters != null)
            {
                await LoadPrintersFromLocalDatabase(PrintersCategory.Remote);
            }
            else
            {
                await LoadPrintersFromProvider(PrintersCategory.Remote);

            }
            IsOrderModeSelected = false;
            PrintOrderCommand.Execute();
            IsLoading = false;
        }

        /// <summary>
        /// NeedToFillOrdercheckMovimentData is set before the transfer objects are reset.
        /// CustomersUpdate is started without awaiting, so IsLoading can clear before the customer
        /// refresh ends.
        /// </summary>
        private async System.Threading.Tasks.Task ExecuteRefreshMapCommand()
        {
            IsLoading = true;
            await System.Threading.Tasks.Task.Delay(5);
            NeedToFillOrdercheckMovimentData = true;
            await ResetObjectsTransfer();
            CustomersUpdate().ConfigureAwait(false);
            IsLoading = false;
        }

        /// <summary>
        /// The total is reduced before Remove runs, whatever Remove finds. For example, a 150.00
        /// total minus a 50.00 ticket gives 100.00. Removing the last ticket leaves the selection
        /// empty, and CanConfirmOrderChecksCommand then disables confirmation.
        /// </summary>
        private void ExecuteRemoveFromOrderCheckSelectedCommand(OrderCheckModel orderCheck)
        {
            TotalOrdersValue -= orderCheck.TotalValue;
            OrderChecksSelected.Remove(orderCheck);
            CanConfirmOrderChecksCommand();
        }
        #endregion

    }
}
