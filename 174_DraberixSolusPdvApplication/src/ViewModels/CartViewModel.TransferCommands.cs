/*
 * Commits a transfer between two order checks, a source and a destination, and moves items between
 * them in the cart view model. Confirming first rebuilds each side's linked-code list from its
 * observable collection. Each linked check is then reloaded, pointed at its new table and saved,
 * and after that the parent check itself is saved. A side with no linked checks is cancelled and
 * archived instead. The destination is only processed after the source succeeds, and any failed
 * save sets the retry prompt and stops the flow. The remaining commands reset the visible panels
 * and selections, or move whole item lists and refresh them through
 * ExecuteUpdateOrderCheckItemsTransfer.
 */
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Dynamic;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>,
        IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>,
        IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        private async Task ExecuteConfirmTransferCommand()
        {
            // The loading flag is cleared in this method only on the failure path; on success it
            // is left for the reset step.
            IsLoading = true;
            // Both linked lists are replaced with new empty lists on every call, so a retry after
            // a failure does not append the same codes twice.
            OrderCheckDestination.OrderCheckCodesLinked = new List<int>();
            OrderCheckSource.OrderCheckCodesLinked = new List<int>();
            // A null collection leaves its list empty. For example, destination checks with codes
            // 12 and 15 give OrderCheckCodesLinked = [12, 15] in display order.
            ObservableOrderChecksDestination?.ToList().ForEach(n => OrderCheckDestination.OrderCheckCodesLinked.Add(n.OrderCheckCode));
            ObservableOrderChecksSource?.ToList().ForEach(n => OrderCheckSource.OrderCheckCodesLinked.Add(n.OrderCheckCode));
            var result = true;
            // An empty source list means the source table ends up with no linked checks, so the
            // else branch cancels and archives it rather than saving it.
            if (OrderCheckSource.OrderCheckCodesLinked.Any())
            {
                foreach (var ordercheckIndex in OrderCheckSource.OrderCheckCodesLinked)
                {
                    // Each linked check is fetched fresh from the service rather than taken from
                    // the UI collection, so the saved request carries its current movement data.
                    var ordercheckAdd = await _orderCheckService.GetOrderCheckMovement(ordercheckIndex,
                        OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);
                    // Table number and password are overwritten with the source check's own code
                    // and password, which attaches this linked check to the source table.
                    ordercheckAdd.TableNumber = OrderCheckSource.OrderCheckCode;
                    ordercheckAdd.TablePassword = OrderCheckSource.TablePassword;

                    // The printer is the POS printer matched by id, or null when there is none or
                    // PrinterModels is null. The login is the current seller's when the POS asks
                    // for a seller, otherwise the collaborator's. The ticket-gate flag is true
                    // only when a ticket gate model id is set.
                    var ordercheckRequestAdd = _orderCheckService.FillOrderCheckRequest(ordercheckAdd, null,
                        OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                        OperationState.Pos.OrderOriginName, OperationState.Company.TradingName,
                        OperationState.Pos.Code, OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin,
                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                        OperationState.Company.Parameterization.IsEasyChoppEnabled,
                        OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled);

                    // The first failed save ends the loop. Checks saved before it stay saved, and
                    // result false skips both the parent save and all destination processing.
                    if (!await _orderCheckService.SaveOrderCheck(ordercheckRequestAdd, OperationState.UrlOrderCheckApi,
                        OperationState.IsLocalOrderCheckService))
                    {
                        result = false;
                        break;
                    }
                }

                if(result)
                {
                    // The parent source check is saved only after every linked check was saved;
                    // its result becomes the gate for the destination step.
                    var orderCheckRequestOrigin = _orderCheckService.FillOrderCheckRequest(OrderCheckSource, null,
                        OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                        OperationState.Pos.OrderOriginName, OperationState.Company.TradingName,
                        OperationState.Pos.Code, OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin,
                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                        OperationState.Company.Parameterization.IsEasyChoppEnabled,
                        OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled);

                    result = await _orderCheckService.SaveOrderCheck(orderCheckRequestOrigin,
                        OperationState.UrlOrderCheckApi,
                        OperationState.IsLocalOrderCheckService);
                }
            }
            else
            {
                // Cancellation fields are set on the in-memory check before the list request is
                // built, so the archived record carries the canceled status, time and
                // justification. An empty code list is passed because nothing is linked.
                OrderCheckSource.CancellationJustification = "cancelando";
                OrderCheckSource.CancellationTime = DateTime.Now;
                OrderCheckSource.Historic = true;
                OrderCheckSource.Status = Models.OrderCheckModels.Status.Canceled;
                var orderCheckListRequest = _orderCheckService.FillOrderCheckListRequest(OrderCheckSource, new List<int>(),
                    OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                    OperationState.Company.TradingName, OperationState.Company.DocumentNumber,
                    OperationState.Pos.Code, OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin,
                    OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.Name : OperationState.CurrentCollaborator.Name, OperationState.ServiceCharges, true,
                    !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                    OperationState.Company.Parameterization.IsEasyChoppEnabled,
                    OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled); 

                // The archive call's outcome replaces result, so a failed archive also blocks the
                // destination step and shows the retry prompt.
                result = await _orderCheckService.SaveOrderCheckHistoric(orderCheckListRequest, OperationState.UrlOrderCheckApi,
                    OperationState.IsLocalOrderCheckService);
            }

            if (result)
            {
                // The destination mirrors the source: linked checks are re-pointed and saved one
                // by one, otherwise the destination is cancelled and archived.
                if (OrderCheckDestination.OrderCheckCodesLinked.Any())
                {
                    foreach (var ordercheckIndex in OrderCheckDestination.OrderCheckCodesLinked)
                    {
                        var ordercheckAdd = await _orderCheckService.GetOrderCheckMovement(ordercheckIndex,
                        OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);
                        // Linked destination checks take the destination's code and password as
                        // their table identity.
                        ordercheckAdd.TableNumber = OrderCheckDestination.OrderCheckCode;
                        ordercheckAdd.TablePassword = OrderCheckDestination.TablePassword;

                        var ordercheckRequestAdd = _orderCheckService.FillOrderCheckRequest(ordercheckAdd, null,
                            OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                            OperationState.Pos.OrderOriginName, OperationState.Company.TradingName,
                            OperationState.Pos.Code, OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin,
                            !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                            OperationState.Company.Parameterization.IsEasyChoppEnabled,
                            OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled);

                        // A failure here leaves the source already committed, so the retry prompt
                        // follows with the source side saved.
                        if (!await _orderCheckService.SaveOrderCheck(ordercheckRequestAdd, OperationState.UrlOrderCheckApi,
                            OperationState.IsLocalOrderCheckService))
                        {
                            result = false;
                            break;
                        }
                    }

                    if (result)
                    {
                        var orderCheckRequestDestination = _orderCheckService.FillOrderCheckRequest(OrderCheckDestination, null,
                            OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                            OperationState.Pos.OrderOriginName, OperationState.Company.TradingName,
                            OperationState.Pos.Code, OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin,
                            !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                            OperationState.Company.Parameterization.IsEasyChoppEnabled,
                            OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled);

                        // A destination still open whose opening time was never set
                        // (DateTime.MinValue) goes through SaveOrderCheckOpen with a company id
                        // defaulting to 0 and a POS id defaulting to Guid.Empty. Any other
                        // destination is saved normally.
                        if (OrderCheckDestination.Status == Models.OrderCheckModels.Status.Open
                            && OrderCheckDestination.OrderCheckOpeningTime == DateTime.MinValue)
                        {
                            result = await _orderCheckService.SaveOrderCheckOpen(orderCheckRequestDestination,
                                OperationState.Company.SimplifiedId ?? 0, OperationState.Pos.Id ?? Guid.Empty,
                                OperationState.UrlOrderCheckApi, null,
                                OperationState.IsLocalOrderCheckService);
                        }
                        else
                        {
                            result = await _orderCheckService.SaveOrderCheck(orderCheckRequestDestination,
                                OperationState.UrlOrderCheckApi,
                                OperationState.IsLocalOrderCheckService);
                        }
                    }
                }
                else
                {
                    // With no linked checks left, the destination is cancelled and archived the
                    // same way as the source above.
                    OrderCheckDestination.CancellationJustification = "cancelando";
                    OrderCheckDestination.CancellationTime = DateTime.Now;
                    OrderCheckDestination.Historic = true;
                    OrderCheckDestination.Status = Models.OrderCheckModels.Status.Canceled;
                    var orderCheckListRequest = _orderCheckService.FillOrderCheckListRequest(OrderCheckDestination, new List<int>(),
                        OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                        OperationState.Company.TradingName, OperationState.Company.DocumentNumber,
                        OperationState.Pos.Code, OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin,
                        OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.Name : OperationState.CurrentCollaborator.Name, OperationState.ServiceCharges, true,
                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                        OperationState.Company.Parameterization.IsEasyChoppEnabled,
                        OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled); 

                    result = await _orderCheckService.SaveOrderCheckHistoric(orderCheckListRequest, OperationState.UrlOrderCheckApi,
                        OperationState.IsLocalOrderCheckService);
                }
            }

            // On failure the reset is skipped, so the user's source and destination selections
            // stay in place for a retry. The error flag and question drive the retry dialog.
            if (!result)
            {
                TypedMessage = "Não foi possível confirmar as alterações na comanda/mesa!";
                QuestionMessage = "Deseja tentar novamente?";
                ApplicationError = true;
                IsLoading = false;
                return;
            }

            // Only reached on full success, where the transfer state is cleared by
            // ResetObjectsTransfer started on a thread-pool task.
            await Task.Run(() => ResetObjectsTransfer().ConfigureAwait(false)).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns the screen to choosing a source: the destination panel and source items are
        /// hidden, the selected source is cleared, the typed value is emptied and the title is set.
        /// The one-millisecond delay only gives the method an awaited step.
        /// </summary>
        public async Task ExecuteAlterOrderCheckSourceCommand()
        {
            OrderCheckDestinationIsVisible = false;
            OrderCheckSourceIsVisible = true;
            OrderCheckSourceItemsIsVisible = false;
            OrderCheckSource = null;
            TypedValue = "";
            TransferOrderCheckTitle = "Comanda/Mesa de Origem";
            await Task.Delay(1);
        }

        /// <summary>
        /// Returns from the destination's item list to destination selection and drops the chosen
        /// destination and typed input.
        /// </summary>
        private async Task ExecuteAlterOrderCheckDestinationItemsCommand()
        {
            OrderCheckDestinationItemsIsVisible = false;
            OrderCheckDestinationIsVisible = true;
            OrderCheckDestination = null;
            TypedValue = "";
            await Task.Delay(1);
        }

        /// <summary>
        /// Goes back from the destination's check list to the destination selection step. It clears
        /// both the chosen destination and its linked-check collection, so a later confirm would
        /// rebuild an empty destination list.
        /// </summary>
        private async Task ExecuteAlterOrderCheckDestinationCommand()
        {
            OrderChecksDestinationIsVisible = false;
            TransferDestinationIsVisible = true;
            OrderCheckDestination = null;
            ObservableOrderChecksDestination = null;
            TypedValue = "";
            await Task.Delay(1);
        }


        /// <summary>
        /// Merges both checks' items into a new destination collection, destination items first and
        /// then source items, and leaves the source collection empty. A null Items list adds
        /// nothing. The merged lists are confirmed through ExecuteConfirmTransferOrderItemsCommand
        /// with false before the order check panel is hidden.
        /// </summary>
        private async Task ExecuteTransferOrderCheckCommand()
        {
            ObservableOrderCheckItemsDestination = new CustomObservableCollection<OrderCheckItemModel>();
            OrderCheckDestination.Items?.ForEach(ObservableOrderCheckItemsDestination.Add);
            OrderCheckSource.Items?.ForEach(ObservableOrderCheckItemsDestination.Add);
            ObservableOrderCheckItemsSource = new CustomObservableCollection<OrderCheckItemModel>();
            await ExecuteConfirmTransferOrderItemsCommand(false);
            OrderCheckIsVisible = false;
        }

        /// <summary>
        /// Moves every check already linked to the source onto the destination table, then cancels
        /// and archives the source. Unlike the confirm path, it reads the source's existing
        /// OrderCheckCodesLinked as it is, without rebuilding it.
        /// </summary>
        private async Task ExecuteTransferTableCommand()
        {
            foreach (var ordercheckIndex in OrderCheckSource.OrderCheckCodesLinked)
            {
                var ordercheckAdd = await _orderCheckService.GetOrderCheckMovement(ordercheckIndex,
                        OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);
                // Only the table number changes here; the loaded table password is kept.
                ordercheckAdd.TableNumber = OrderCheckDestination.OrderCheckCode;

                var ordercheckRequestAdd = _orderCheckService.FillOrderCheckRequest(ordercheckAdd, null,
                        OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                        OperationState.Pos.OrderOriginName, OperationState.Company.TradingName,
                        OperationState.Pos.Code, OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin,
                !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                OperationState.Company.Parameterization.IsEasyChoppEnabled,
                OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled);

                // A failed save returns at once with the retry prompt. Checks moved before it stay
                // moved and the source is not cancelled.
                if (!await _orderCheckService.SaveOrderCheck(ordercheckRequestAdd, OperationState.UrlOrderCheckApi,
                    OperationState.IsLocalOrderCheckService))
                {
                    TypedMessage = "Não foi possível confirmar as alterações na comanda/mesa!";
                    QuestionMessage = "Deseja tentar novamente?";
                    ApplicationError = true;
                    IsLoading = false;
                    return;
                }
            }

            // After all linked checks are moved, the source is cancelled and archived.
            OrderCheckSource.CancellationJustification = "cancelando";
            OrderCheckSource.CancellationTime = DateTime.Now;
            OrderCheckSource.Historic = true;
            OrderCheckSource.Status = Models.OrderCheckModels.Status.Canceled;

            // The archive request is built with an empty code list, as no checks remain linked to
            // the source.
            var orderCheckListRequest = _orderCheckService.FillOrderCheckListRequest(OrderCheckSource, new List<int>(),
                        OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                        OperationState.Company.TradingName, OperationState.Company.DocumentNumber,
                        OperationState.Pos.Code, OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin,
                    OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.Name : OperationState.CurrentCollaborator.Name, OperationState.ServiceCharges, true,
                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                        OperationState.Company.Parameterization.IsEasyChoppEnabled,
                        OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled); 

            await _orderCheckService.SaveOrderCheckHistoric(orderCheckListRequest, OperationState.UrlOrderCheckApi,
                OperationState.IsLocalOrderCheckService);


            // The transfer state is reset after the archive call whether or not that call reported
            // success.
            await Task.Run(() => ResetObjectsTransfer().ConfigureAwait(false)).ConfigureAwait(false);
        }


        /// <summary>
        /// Moves every destination item back to the source list and creates the source collection
        /// when it is null.
        /// </summary>
        async Task ExecuteMoveAllOrderCheckDestinationItems()
        {
            ObservableOrderCheckItemsSource = ObservableOrderCheckItemsSource ??
                                              new CustomObservableCollection<OrderCheckItemModel>();

            // ToList takes a snapshot, so clearing the destination afterwards cannot disturb the
            // copy. For example, destination [A, B] and source [C] end as source [C, A, B] and an
            // empty destination.
            ObservableOrderCheckItemsDestination
                ?.ToList()
                .ForEach(ObservableOrderCheckItemsSource.Add);

            ObservableOrderCheckItemsDestination
                ?.Clear();

            // DestinationAdded is cleared because the destination no longer holds added items. The
            // null argument asks the refresh to recompute without a specific item.
            DestinationAdded = false;
            
            await ExecuteUpdateOrderCheckItemsTransfer(null);
        }

        /// <summary>
        /// Mirror of the method above: all source items are appended to the destination, which is
        /// created when null, and the source is emptied.
        /// </summary>
        async Task ExecuteMoveAllOrderCheckSourceItems()
        {
            ObservableOrderCheckItemsDestination = ObservableOrderCheckItemsDestination ??
                                              new CustomObservableCollection<OrderCheckItemModel>();

            // Snapshot before Clear for the same reason as above. Source [A] and destination [B]
            // give destination [B, A] and an empty source.
            ObservableOrderCheckItemsSource
                ?.ToList()
                .ForEach(ObservableOrderCheckItemsDestination.Add);

            ObservableOrderCheckItemsSource
                ?.Clear();

            DestinationAdded = false;
            
            await ExecuteUpdateOrderCheckItemsTransfer(null);
        }
    }
}
