/*
 * Confirms a transfer of items between two order checks by saving the source check first and then
 * the destination check. Each check takes one of three paths. If it still has live items, it is
 * saved again. If it was open but never really opened, it is reset to a blank model. Otherwise it
 * is closed as transferred and saved as historic. A failed save shows a retry prompt and stops,
 * while a source that saved successfully is cleared so a later call skips it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Payment.Application.Services;
using Draberix.Printer.Application.Services;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Core;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using Refit;
using Status = Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.Status;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        #region Transfer
        
        /// <summary>
        /// Passing isError as true skips ExecuteTransferOrderCheckItems, so a repeated call
        /// re-sends the saves without moving the items again.
        /// </summary>
        private async Task ExecuteConfirmTransferOrderItemsCommand(bool isError = false)
        {
            // Only the failure branches below clear IsLoading in this method; the success paths
            // leave it set.
            IsLoading = true;
            if (!isError)
            {
                ExecuteTransferOrderCheckItems();
            }
            var success = false;
            if (OrderCheckSource != null)
            {
                if (OrderCheckSource.Items.Any(n => n.IsCanceled == false))
                {
                    // The subtotal counts only items that are neither cancelled nor composition
                    // members; for example, items of 10 (live), 5 (cancelled) and 3 (composition
                    // member) give 10, and the total is set equal to it, adding nothing more.
                    OrderCheckSource.SubTotalValue = OrderCheckSource.Items.Where(x => x.IsCanceled == false && x.ProductIsCompositionMember==false).ToList().Sum(n => n.TotalValue);
                    OrderCheckSource.TotalValue = OrderCheckSource.SubTotalValue;
                    // The printer is the one whose Id matches the POS PrinterId, or null when
                    // there is none. The login comes from the current seller when AskSeller is
                    // true (null if no seller), otherwise from the collaborator. The ticket gate
                    // flag is true whenever a model id is set.
                    var orderCheckRequestModel = _orderCheckService.FillOrderCheckRequest(OrderCheckSource, null, OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                        OperationState.Pos.OrderOriginName, OperationState.Company.TradingName,
                        OperationState.Pos.Code, OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin,
                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId), OperationState.Company.Parameterization.IsEasyChoppEnabled, OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled);
                    success = await _orderCheckService.SaveOrderCheck(orderCheckRequestModel, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);
                }
                else if (OrderCheckSource.Status == ViewModels.Models.OrderCheckModels.Status.Open && OrderCheckSource.OrderCheckOpeningTime == DateTime.MinValue)
                {
                    // An open check whose opening time is still DateTime.MinValue was never
                    // opened, so it is swapped for a blank model and counted as a success without
                    // any service call.
                    OrderCheckSource = new OrderCheckModel();
                    success = true;
                }
                else
                {
                    // A check left with no live items is closed by marking it historic and
                    // transferred with the current local time, then saved through the historic
                    // call with an empty id list.
                    OrderCheckSource.CancellationJustification = "transferencia";
                    OrderCheckSource.CancellationTime = DateTime.Now;
                    OrderCheckSource.Historic = true;
                    OrderCheckSource.Status = ViewModels.Models.OrderCheckModels.Status.Transferred;
                    var orderCheckRequestModel = _orderCheckService.FillOrderCheckListRequest(OrderCheckSource, new List<int>(), OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId), OperationState.Company.TradingName,
                        OperationState.Company.DocumentNumber,
                        OperationState.Pos.Code, OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin,
                        OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.Name : OperationState.CurrentCollaborator.Name, OperationState.ServiceCharges,
                        false, !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId), OperationState.Company.Parameterization.IsEasyChoppEnabled, OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled);
                    success = await _orderCheckService.SaveOrderCheckHistoric(orderCheckRequestModel, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);
                }

                if (!success)
                {
                    // On failure this shows a retry question, sets ApplicationError and returns
                    // before the destination is touched.
                    TypedMessage = "Não foi possível confirmar as alterações na comanda/mesa!";
                    QuestionMessage = "Deseja tentar novamente?";
                    ApplicationError = true;
                    IsLoading = false;
                    return;
                }

                // Clearing the source after a successful save means a repeated call skips this
                // block and handles only the destination.
                OrderCheckSource = null;
            }

            if (OrderCheckDestination != null)
            {
                if (OrderCheckDestination.Items.Any(n => n.IsCanceled == false))
                {
                    // A destination with live items becomes the current order check and the cart
                    // collections are replaced with empty ones. Confirmation is then handed to
                    // ExecuteConfirmOrderCheckCommand, and the return skips ResetObjectsTransfer
                    // here.
                    OperationState.CurrentOrderCheck = OrderCheckDestination;
                    CartItemsCurrentOrderCheck = new CustomObservableCollection<CartModel>();
                    CartItems = new CustomObservableCollection<CartModel>();
                    await ExecuteConfirmOrderCheckCommand();
                    return;
                }
                else if (OrderCheckDestination.Status == ViewModels.Models.OrderCheckModels.Status.Open && OrderCheckDestination.OrderCheckOpeningTime == DateTime.MinValue)
                {
                    // The same never-opened rule as the source applies: the check is replaced by a
                    // blank model with no save.
                    OrderCheckDestination = new OrderCheckModel();
                    success = true;
                }
                else
                {
                    // An emptied destination is closed the same way as the source, with the
                    // transfer justification, the current time and the historic save.
                    OrderCheckDestination.CancellationJustification = "transferencia";
                    OrderCheckDestination.CancellationTime = DateTime.Now;
                    OrderCheckDestination.Historic = true;
                    OrderCheckDestination.Status = ViewModels.Models.OrderCheckModels.Status.Transferred;
                    var orderCheckRequestModel = _orderCheckService.FillOrderCheckListRequest(OrderCheckDestination, new List<int>(), OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId), OperationState.Company.TradingName,
                        OperationState.Company.DocumentNumber,
                        OperationState.Pos.Code, OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin,
                        OperationState.Pos.AskSeller.GetValueOrDefault() ? OperationState.CurrentSeller?.Name : OperationState.CurrentCollaborator.Name, OperationState.ServiceCharges,
                        false, !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId), OperationState.Company.Parameterization.IsEasyChoppEnabled, OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled);
                    success = await _orderCheckService.SaveOrderCheckHistoric(orderCheckRequestModel, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);
                }

                if (!success)
                {
                    // Here OrderCheckSource is already null while OrderCheckDestination is kept,
                    // so a repeated call goes straight to the destination.
                    TypedMessage = "Não foi possível confirmar as alterações na comanda/mesa!";
                    QuestionMessage = "Deseja tentar novamente?";
                    ApplicationError = true;
                    IsLoading = false;
                    return;
                }
            }

            // This is reached only when the destination is null, was reset to a blank model, or
            // was saved as historic.
            await ResetObjectsTransfer();
        }
        #endregion
    }
}
