/*
 * Runs the cart's transfer screen in two modes. In one mode, whole linked order checks are moved
 * between a source list and a destination list. In the other, single items are moved between two
 * checks. The prepare methods pick the mode, set the visibility flags and fill the observable
 * lists. Each single move goes in the direction DestinationAdded gives, then recomputes totals and
 * the enabled flags of the move-all and confirm buttons. ExecuteTransferOrderCheckItems writes the
 * lists back into the two checks' Items, and ResetObjectsTransfer clears all of this state for the
 * next operation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Navigation;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>,
        IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>,
        IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>,
        IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        /// <summary>
        /// Moves every check from the destination list back into the source list, creating the
        /// source list if it is null. The null argument makes ExecuteUpdateOrderCheckTransfer skip
        /// its single-entry move and only refresh the selection and the button flags.
        /// </summary>
        private async Task ExecuteMoveAllOrderCheckDestination()
        {
            ObservableOrderChecksSource ??= new CustomObservableCollection<OrderCheckMapModel>();
            // ToList takes a snapshot, so the Clear on the next line empties only the old
            // destination collection and not the checks just copied.
            ObservableOrderChecksDestination?.ToList().ForEach(ObservableOrderChecksSource.Add);
            ObservableOrderChecksDestination?.Clear();
            // DestinationAdded decides the direction of the next single-entry move, so clearing it
            // sends such a move toward the source side.
            DestinationAdded = false;


            await ExecuteUpdateOrderCheckTransfer(null);
        }

        private async Task ExecuteMoveAllOrderCheckSource()
        {
            // Mirror of ExecuteMoveAllOrderCheckDestination: every check moves to the destination
            // list, created on demand, and the source list is emptied.
            ObservableOrderChecksDestination ??= new CustomObservableCollection<OrderCheckMapModel>();
            ObservableOrderChecksSource?.ToList().ForEach(ObservableOrderChecksDestination.Add);
            ObservableOrderChecksSource?.Clear();
            DestinationAdded = false;

            await ExecuteUpdateOrderCheckTransfer(null);
        }

        /// <summary>
        /// Confirm stays disabled until something has been typed and the source input panel is
        /// showing; TransferOrderChecksPrepare empties TypedValue, so the user must type again.
        /// </summary>
        public void CanExecuteConfirmOrderCheckSourceCommand()
        {
            ConfirmOrderCheckSourceIsEnabled = !string.IsNullOrEmpty(TypedValue) && OrderCheckSourceIsVisible;
        }

        public void CanExecuteConfirmOrderCheckDestinationCommand()
        {
            ConfirmOrderCheckDestinationIsEnabled =
                !string.IsNullOrEmpty(TypedValue) && OrderCheckDestinationIsVisible;
        }

        /// <summary>
        /// Item mode needs both checks chosen plus at least one move. CanExecuteConfirmTransfer
        /// writes the same flag, so whichever of the two runs last sets the value.
        /// </summary>
        private void CanExecuteConfirmTransferOrderItems()
        {
            ConfirmTransferIsEnabled =
                OrderCheckSource != null && OrderCheckDestination != null && ThereIsItemTransfer;
        }

        private void CanExecuteConfirmTransfer()
        {
            ConfirmTransferIsEnabled = ThereIsItemTransfer;
        }
        /// <summary>
        /// A null list makes the null-conditional Count comparison false, so the button is disabled
        /// both when the list is empty and when it is null.
        /// </summary>
        private void CanExecuteMoveAllOrderCheckSource()
        {
            MoveAllOrderCheckSourceIsEnabled = ObservableOrderChecksSource?.Count > 0 &&
                                               OrderChecksDestinationIsVisible;
        }

        /// <summary>
        /// Item-list counterpart of CanExecuteMoveAllOrderCheckSource; it drives the same
        /// MoveAllOrderCheckSourceIsEnabled flag.
        /// </summary>
        private void CanExecuteMoveAllOrderCheckItemsSource()
        {
            MoveAllOrderCheckSourceIsEnabled = ObservableOrderCheckItemsSource?.Count > 0 &&
                                               OrderCheckDestinationItemsIsVisible;
        }

        private void CanExecuteMoveAllOrderCheckDestination()
        {
            MoveAllOrderCheckDestinationIsEnabled = ObservableOrderChecksDestination?.Count > 0 &&
                                                    OrderChecksSourceIsVisible;
        }

        private void CanExecuteMoveAllOrderCheckItemsDestination()
        {
            MoveAllOrderCheckDestinationIsEnabled = ObservableOrderCheckItemsDestination?.Count > 0 &&
                                                    OrderCheckSourceItemsIsVisible;
        }

        /// <summary>
        /// Sets the current check as the source and then picks a mode. A group check with linked
        /// checks opens the check-list mode; any other check opens the item mode.
        /// </summary>
        public void TransferOrderChecksPrepare()
        {
            OrderCheckSource = OperationState.CurrentOrderCheck;

            OrderCheckAction = Enums.OrderCheckAction.Transfer;
            DigitTitle = TransferMenuText;
            IsLoading = false;

            // The null-conditional Count is false when CurrentOrderChecksLinked is null, so a
            // group check with no linked list falls through to the item mode.
            if (OperationState.CurrentOrderCheck.IsGroupCheck && CurrentOrderChecksLinked?.Count > 0)
            {
                ObservableOrderChecksSource = new CustomObservableCollection<OrderCheckMapModel>();
                // A new collection replaces any earlier one rather than being added to, so checks
                // from a previous transfer do not linger.
                CurrentOrderChecksLinked.ToList().ForEach(ObservableOrderChecksSource.Add);

                TransferOrderChecksIsVisible = true;
                OrderChecksSourceIsVisible = true;
                TransferDestinationIsVisible = true;
                OrderCheckSourceTitle = $"Mesa {OrderCheckSource.OrderCheckCode}";

                // Runs both flag checks after filling the list, so the move-all buttons reflect
                // the new counts straight away.
                CanExecuteMoveAllOrderCheckSource();
                CanExecuteMoveAllOrderCheckDestination();
            }
            else
            {
                // Prefixes the code with "mesa " for group checks and with "comanda " for others;
                // for example, code 12 on a non-group check gives "comanda 12".
                OrderCheckSourceTitle = (OrderCheckSource.IsGroupCheck ? "mesa " : "comanda ") +
                OrderCheckSource.OrderCheckCode;
                TransferOrderCheckTitle = OrderCheckSourceTitle + " Selecionada!";
                // Fills the source item list with the current check's items that are not canceled,
                // and sets TotalOrderCheckSource.
                FillOrderCheckItems(false);

                OrderCheckSourceIsVisible = false;
                OrderCheckSourceItemsIsVisible = true;
                OrderCheckDestinationIsVisible = true;
                TransferOrderCheckViewIsVisible = true;
                OrderCheckIsVisible = false;
                OrderCheckMapIsVisible = true;

                AddTableError = false;
                TypedValue = "";
            }

            IsLoading = false;
        }

        public void TransferOrderCheckItemsPrepare()
        {
            IsLoading = false;
            DigitTitle = "Transferir itens";
            OrderCheckAction = Enums.OrderCheckAction.Transfer;
            TransferOrderCheckViewIsVisible = true;


            OrderCheckSourceIsVisible = true;
        }

        /// <summary>
        /// The flag picks which side to refill. Canceled items are left out of both the list and
        /// the total; for example, items of 10.0 and 5.5 plus a canceled 3.0 give a total of 15.5.
        /// </summary>
        private void FillOrderCheckItems(bool isOrderCheckDestination)
        {
            if (isOrderCheckDestination)
            {
                ObservableOrderCheckItemsDestination?.Clear();
                OrderCheckDestination?.Items?.Where(n => !n.IsCanceled).ToList()
                    .ForEach(ObservableOrderCheckItemsDestination.Add);
                TotalOrderCheckDestination = (double)ObservableOrderCheckItemsDestination?.Sum(n => n.TotalValue);
                return;
            }

            ObservableOrderCheckItemsSource?.Clear();
            OrderCheckSource?.Items?.Where(n => !n.IsCanceled).ToList().ForEach(ObservableOrderCheckItemsSource.Add);
            TotalOrderCheckSource = (double)ObservableOrderCheckItemsSource?.Sum(n => n.TotalValue);
        }

        /// <summary>
        /// Rebuilds both checks' Items from the observable lists, so the contents of the lists
        /// become the final state of each check. Items are renumbered from 1 in list order on each
        /// side.
        /// </summary>
        private void ExecuteTransferOrderCheckItems()
        {
            // The old Items list is replaced before refilling; the item objects themselves come
            // from the observable list, so items kept on this side are reused, not copied.
            OrderCheckSource.Items = new List<OrderCheckItemModel>();
            if (ObservableOrderCheckItemsSource.Count > 0)
            {
                OrderCheckSource.OperationReasons ??= new List<OperationReasonPos>();

                // The current operation reason gets a fresh ItemsIndex and is attached to the
                // source check, so it records only the ids given in this loop.
                if (OperationState.CurrentOperationReasonPos != null)
                {
                    OperationState.CurrentOperationReasonPos.ItemsIndex = new List<int>();
                    OrderCheckSource.OperationReasons.Add(OperationState.CurrentOperationReasonPos);
                }

                foreach (var item in ObservableOrderCheckItemsSource)
                {
                    // Only items that arrived from the other check get TransferData. The
                    // destination code is the check they land on and the source code is the one
                    // they came from.
                    if (item.OrderCheckId != OrderCheckSource.OrderCheckId)
                        item.TransferData = new OrderCheckItemTransfer
                        {
                            SellerCode =
                            OperationState.CurrentCollaborator.Id ??
                            Guid.Empty,
                            OrderCheckDestinationCode = OrderCheckSource.OrderCheckCode,
                            OrderCheckSourceCode = OrderCheckDestination.OrderCheckCode,
                            TransferTime = DateTime.Now
                        };

                    item.OrderCheckId = OrderCheckSource.OrderCheckId;
                    // Count is read before Add, so three items get ItemId and OrderCheckIndex of
                    // 1, 2 and 3.
                    item.ItemId = OrderCheckSource.Items.Count + 1;
                    item.OrderCheckIndex = OrderCheckSource.Items.Count + 1;
                    OrderCheckSource.Items.Add(item);

                    // Each new ItemId goes to the last reason in the list. When no current reason
                    // was attached above, that is whatever reason the check already held last.
                    if (OrderCheckSource.OperationReasons?.Count > 0)
                        OrderCheckSource.OperationReasons.Last().ItemsIndex.Add(item.ItemId);
                }
            }

            // Same rebuild for the destination check. Its reason list is created separately, so
            // each check keeps its own reasons.
            OrderCheckDestination.Items = new List<OrderCheckItemModel>();
            if (ObservableOrderCheckItemsDestination.Count > 0)
            {
                OrderCheckDestination.OperationReasons ??= new List<OperationReasonPos>();
                if (OperationState.CurrentOperationReasonPos != null)
                {
                    // The destination gets its own copy of the reason, so the source's reason
                    // keeps the ItemIds of the source's items.
                    OperationState.CurrentOperationReasonPos = Newtonsoft.Json.JsonConvert.DeserializeObject<OperationReasonPos>(Newtonsoft.Json.JsonConvert.SerializeObject(OperationState.CurrentOperationReasonPos));
                    // The copy starts with an empty ItemsIndex, so it records only the
                    // destination's renumbered ids.
                    OperationState.CurrentOperationReasonPos.ItemsIndex = new List<int>();
                    OrderCheckDestination.OperationReasons.Add(OperationState.CurrentOperationReasonPos);
                }

                foreach (var item in ObservableOrderCheckItemsDestination)
                {
                    if (item.OrderCheckId != OrderCheckDestination.OrderCheckId)
                        item.TransferData = new OrderCheckItemTransfer
                        {
                            SellerCode =
                            OperationState.CurrentCollaborator.Id ??
                            Guid.Empty,
                            OrderCheckDestinationCode = OrderCheckDestination.OrderCheckCode,
                            OrderCheckSourceCode = OrderCheckSource.OrderCheckCode,
                            TransferTime = DateTime.Now
                        };

                    item.OrderCheckId = OrderCheckDestination.OrderCheckId;
                    item.ItemId = OrderCheckDestination.Items.Count + 1;
                    item.OrderCheckIndex = OrderCheckDestination.Items.Count + 1;
                    OrderCheckDestination.Items.Add(item);

                    if (OrderCheckDestination.OperationReasons?.Count > 0)
                        OrderCheckDestination.OperationReasons.Last().ItemsIndex.Add(item.ItemId);
                }
            }
            // Cleared so a later operation does not attach this reason again.
            OperationState.CurrentOperationReasonPos = null;
        }

        /// <summary>
        /// Returns the view to its state before the transfer. It hides every transfer panel, drops
        /// both checks and empties the four lists. It then shows either the order check view or the
        /// map, depending on CloseOrderCheckByCustomerName. An exception in any step ends the reset
        /// at that step and is not passed to the caller.
        /// </summary>
        private async Task ResetObjectsTransfer()
        {
            try
            {
                OrderChecksLinkedIsVisible = false;
                DigitVisible = false;
                AlphaDigitVisible = false;
                OrderCheckDestinationItemsIsVisible = false;
                OrderCheckSourceItemsIsVisible = false;
                TransferOrderCheckViewIsVisible = false;
                TransferOrderChecksIsVisible = false;
                OrderCheckDestination = null;
                OrderCheckSource = null;
                ThereIsItemTransfer = false;
                TransferDestinationIsVisible = false;
                OrderChecksDestinationIsVisible = false;
                ObservableOrderCheckItemsDestination?.Clear();
                ObservableOrderCheckItemsSource?.Clear();
                ObservableOrderChecksSource?.Clear();
                ObservableOrderChecksDestination?.Clear();
                IsLoading = false;
                RefreshOrderCheckView();
                CurrentOrderChecksLinked?.Clear();
                OrderCheckIsVisible = CloseOrderCheckByCustomerName;
                OrderCheckMapIsVisible = !CloseOrderCheckByCustomerName;
                await RefreshValues().ConfigureAwait(false);
                // The save is started but not awaited, so the remaining lines run before it
                // completes.
                _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false);
                IsLoading = false;
                FilterIndex = 0;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces a check in OrderCheckModelList with a new, available check that carries the
        /// same code. Limit, consumption, couvert, group flag and description come from the
        /// register whose number range holds that code.
        /// </summary>
        private async Task ResetCanceledOrderCheck(OrderCheckModel order)
        {
            // The negated comparison means code <= EndNumber, so the range is inclusive at both
            // ends; a register from 1 to 200 matches code 57 and code 200.
            var orderCheckRegister =
                OperationState.CurrentOrderCheckRegisters.FirstOrDefault(n =>
                n.StartNumber <= order.OrderCheckCode && !(n.EndNumber < order.OrderCheckCode));
            // Counts the active codes in the range. For example, a register from 1 to 200 with 5
            // inactive codes gives 199 - 5 = 194, which is over 100, so the new check is not shown
            // under the All filter.
            var isRegisterToEnd = orderCheckRegister.EndNumber - orderCheckRegister.StartNumber -
                                  (orderCheckRegister.InactiveCodes?.Count() ?? 0) <= 100;
            // The new check starts with zero totals, a head count of 1 and no block, so it appears
            // free on the map.
            var ordCheck = new OrderCheckModel
            {
                StatusColor = "#FF6bc729",
                BorderColor = "#FF6bc729",
                StatusVisible = false,
                TotalValueVisible = false,
                MovementDate = OperationState.CurrentCashierOpening?.MovementDate ?? DateTime.Now,
                OrderCheckCode = order.OrderCheckCode,
                LimitValue = orderCheckRegister.LimitValue,
                Status = Models.OrderCheckModels.Status.Available,
                ConsumptionValue = orderCheckRegister.ConsumptionValue,
                CouvertValue = orderCheckRegister.CouvertValue,
                OrderRegisterConsumptionValue = orderCheckRegister.ConsumptionValue,
                OrderRegisterCouvertValue = orderCheckRegister.CouvertValue,
                TotalValue = 0,
                SubTotalValue = 0,
                IsBlocked = false,
                HeadCount = 1,
                IsGroupCheck = orderCheckRegister.IsGroupCheck,
                HideInOrderCheckMap = orderCheckRegister.HideInOrderCheckMap,
                VisibleInFilterAll = isRegisterToEnd,
                PosDescription = string.IsNullOrEmpty(orderCheckRegister.PosDescription) ?
                orderCheckRegister.IsGroupCheck ? " mesa " : " comanda " :
                orderCheckRegister.PosDescription.ToLower(),
                Description = string.IsNullOrEmpty(orderCheckRegister.PosDescription) ?
                orderCheckRegister.IsGroupCheck ? " mesa " : " comanda " :
                orderCheckRegister.PosDescription.ToLower(),
                OrderRegisterDescription = string.IsNullOrEmpty(orderCheckRegister.PosDescription) ?
                orderCheckRegister.IsGroupCheck ? " mesa " : " comanda " :
                orderCheckRegister.PosDescription.ToLower()
            };

            // Remove then Add puts the replacement at the end of the list rather than at the old
            // position.
            OrderCheckModelList?.Remove(order);
            OrderCheckModelList.Add(ordCheck);
        }

        /// <summary>
        /// Moves one item toward the destination when DestinationAdded is true, otherwise back to
        /// the source. A null item skips the move, so callers can pass null just to recompute
        /// totals and flags.
        /// </summary>
        public async Task ExecuteUpdateOrderCheckItemsTransfer(OrderCheckItemModel item)
        {
            if (item != null)
            {
                if (DestinationAdded)
                {
                    ObservableOrderCheckItemsDestination.Add(item);
                    ObservableOrderCheckItemsSource.Remove(item);
                }
                else
                {
                    ObservableOrderCheckItemsSource.Add(item);
                    ObservableOrderCheckItemsDestination.Remove(item);
                }
            }

            CanExecuteMoveAllOrderCheckItemsSource();
            CanExecuteMoveAllOrderCheckItemsDestination();

            TotalOrderCheckSource = ObservableOrderCheckItemsSource?.Sum(n => n.TotalValue) ?? 0;
            TotalOrderCheckDestination = ObservableOrderCheckItemsDestination?.Sum(n => n.TotalValue) ?? 0;
            // Set on every call, even with a null item, so confirm can be enabled after any move.
            ThereIsItemTransfer = true;
            CanExecuteConfirmTransferOrderItems();
            CanExecuteConfirmTransfer();

            // The one-millisecond delay makes the method yield once before completing.
            await Task.Delay(1);
        }

        /// <summary>
        /// Check-list counterpart of ExecuteUpdateOrderCheckItemsTransfer. It also clears the
        /// current selection and raises CanExecuteChanged, so controls bound to
        /// ConfirmTransferCommand query it again.
        /// </summary>
        public async Task ExecuteUpdateOrderCheckTransfer(OrderCheckMapModel orderCheck)
        {
            if (orderCheck != null)
            {
                if (DestinationAdded)
                {
                    ObservableOrderChecksDestination.Add(orderCheck);
                    ObservableOrderChecksSource.Remove(orderCheck);
                }
                else
                {
                    ObservableOrderChecksSource.Add(orderCheck);
                    ObservableOrderChecksDestination.Remove(orderCheck);
                }
            }

            OrderCheckSelected = null;
            ThereIsItemTransfer = true;
            CanExecuteMoveAllOrderCheckDestination();
            CanExecuteMoveAllOrderCheckSource();
            CanExecuteConfirmTransfer();
            ConfirmTransferCommand.RaiseCanExecuteChanged();
            await Task.Delay(1);
        }

        /// <summary>
        /// Only stores the tapped check; moving it is left to ExecuteUpdateOrderCheckTransfer.
        /// </summary>
        public async Task ExecuteSelectOrderCheck(OrderCheckMapModel orderCheck)
        {
            OrderCheckSelected = orderCheck;
            await Task.Delay(1);
        }

        public async Task ExecuteSelectOrderCheckItem(OrderCheckItemModel orderCheckItem)
        {
            ItemTransferSelected = orderCheckItem;
            await Task.Delay(1);
        }

        /// <summary>
        /// Moves every item whose ComboId matches the selected item's ComboId to the other side, so
        /// a combo always moves as a whole. With DestinationAdded true, items are read from the
        /// source list and sent to the destination.
        /// </summary>
        private async Task TransferCombo()
        {
            var transferComboId = ItemTransferSelected?.ComboId;

            if (ItemTransferSelected != null)
            {
                var ItemSourceOrDestination = DestinationAdded
                ? ObservableOrderCheckItemsSource
                : ObservableOrderCheckItemsDestination;
                // The snapshot is needed because each ExecuteUpdateOrderCheckItemsTransfer call
                // adds to and removes from the lists being scanned.
                var lstOrderCheckItems = ItemSourceOrDestination?.ToList();

                if (lstOrderCheckItems != null)
                    foreach (var item in lstOrderCheckItems)
                        if (item.ComboId == transferComboId)
                            await ExecuteUpdateOrderCheckItemsTransfer(item);
            }

            // Clears the selection and the combo flag whether or not anything moved.
            ItemTransferSelected = null;
            _transferCombo = false;
            ApplicationError = false;
        }
        /// <summary>
        /// Visibility flag for the cloud payment transaction warning; SetProperty raises the change
        /// event for bound views.
        /// </summary>
        private bool _warningPaymentTransactionCloudIsVisible;
        public bool WarningPaymentTransactionCloudIsVisible
        {
            get => _warningPaymentTransactionCloudIsVisible;
            set => SetProperty(ref _warningPaymentTransactionCloudIsVisible, value);
        }
        /// <summary>
        /// Bound flag for a cloud payment transaction that is in progress, with the same
        /// SetProperty change notification.
        /// </summary>
        private bool _inProcessOfPaymentTransactionCloud;
        public bool InProcessOfPaymentTransactionCloud
        {
            get => _inProcessOfPaymentTransactionCloud;
            set => SetProperty(ref _inProcessOfPaymentTransactionCloud, value);
        }
        /// <summary>
        /// String value of the cloud payment transaction, exposed as a bindable property.
        /// </summary>
        private string _nsuPaymentTransactionCloud;
        public string NsuPaymentTransactionCloud
        {
            get => _nsuPaymentTransactionCloud;
            set => SetProperty(ref _nsuPaymentTransactionCloud, value);
        }
    }
}
