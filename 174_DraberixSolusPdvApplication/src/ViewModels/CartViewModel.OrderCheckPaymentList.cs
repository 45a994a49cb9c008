/*
 * Marks one or more order checks as paid from the cart screen. ExecuteSaveOrderCheckPaymentList
 * chooses among four cases: several selected checks, a current check with linked codes, a current
 * check with a consumption value, or the plain current check. In each case it builds one request
 * through the order check service from the shared OperationState (printer, company, POS, operator,
 * service charges and company flags) and sends it to the order check API URL or the local service.
 * Afterwards it resets totals, refreshes values, switches from the order check view back to the
 * map, persists the operation state and reruns the filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Core;
using MvvmCross.Commands;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        /// <summary>
        /// The branches are tested in order, so a multi-check selection takes precedence over the
        /// current check's linked codes or consumption value. An exception from any awaited call
        /// skips all the steps after it.
        /// </summary>
        public virtual async Task ExecuteSaveOrderCheckPaymentList()
        {

            // Set before any request is built, so the busy state covers the whole save and refresh
            // sequence.
            IsLoading = true;
            // With ?. a null selection list gives null, which compares as false, so it falls
            // through to the next branch the same as an empty list.
            if (OperationState.CurrentOrderChecksSelected?.Count > 0)
            {
                // Only the codes are sent. For example, selected checks coded 12, 15 and 20 give
                // the list [12, 15, 20].
                var orderCheckListCodes = OperationState.CurrentOrderChecksSelected.Select(n => n.OrderCheckCode).ToList();
                // The current check is passed only when its code is positive; otherwise null is
                // passed and the request carries just the listed codes. The printer is the first
                // entry whose Id matches RemotePrinterSelected. When Pos.AskSeller is true, the
                // seller's login and name are used and are null if no seller is set. Otherwise the
                // collaborator's are used, so CurrentCollaborator must not be null. The
                // ticket-gate flag is true whenever TicketGateModelId is non-empty.
                var orderCheckListRequest = _orderCheckService.FillOrderCheckListRequest(OperationState.CurrentOrderCheck?.OrderCheckCode > 0 ? OperationState.CurrentOrderCheck : null,
                                        orderCheckListCodes,
                                        OperationState.PrinterModels?.FirstOrDefault(n => n.Id == RemotePrinterSelected.Id),
                                        OperationState.Company.TradingName,
                                        OperationState.Company.DocumentNumber,
                                        OperationState.Pos.Code,
                                        OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin,
                                        OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.Name : OperationState.CurrentCollaborator.Name,
                                        OperationState.ServiceCharges,

                                        true, //isPaid
                                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                                        OperationState.Company.Parameterization.IsEasyChoppEnabled,
                                        OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled);

                // Awaited before the clearing below, so if the save throws, the selection and
                // current check are kept.
                await _orderCheckService.SaveOrderCheckPaymentList(orderCheckListRequest, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);
                // Only this branch clears the selection in both the view model and the shared
                // state and drops the current check and its items, so the next screen starts with
                // nothing selected.
                TotalOrdersValue = 0;
                OrderChecksSelected?.Clear();
                OperationState.CurrentOrderChecksSelected?.Clear();
                _operationState.CurrentOrderCheck = null;
                _operationState.CurrentOrderCheckItens?.Clear();

            }
            else if (OperationState.CurrentOrderCheck?.OrderCheckCodesLinked?.Count > 0)
            {
                // Sends the current check's linked codes. Unlike the branch above, the current
                // check and its data are left in place after saving.
                var orderCheckListRequest = _orderCheckService.FillOrderCheckListRequest(OperationState.CurrentOrderCheck?.OrderCheckCode > 0 ? OperationState.CurrentOrderCheck : null,
                                        OperationState.CurrentOrderCheck.OrderCheckCodesLinked,
                                        OperationState.PrinterModels?.FirstOrDefault(n => n.Id == RemotePrinterSelected.Id),
                                        OperationState.Company.TradingName,
                                        OperationState.Company.DocumentNumber,
                                        OperationState.Pos.Code,
                                        OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin,
                                        OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.Name : OperationState.CurrentCollaborator.Name,
                                        OperationState.ServiceCharges,

                                        true, //isPaid
                                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                                        OperationState.Company.Parameterization.IsEasyChoppEnabled,
                                        OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled);

                await _orderCheckService.SaveOrderCheckPaymentList(orderCheckListRequest, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);
            }
            else if (OperationState.CurrentOrderCheck?.ConsumptionValue != null)
            {
                // Runs only when _productConsummation is set, and before the request is built, so
                // whatever it changes on the current check is already in place when the check is
                // read.
                if (_productConsummation != null)
                    UpdateConsummationValue();

                // An empty code list means only the current check itself is settled.
                var orderCheckListRequest = _orderCheckService.FillOrderCheckListRequest(OperationState.CurrentOrderCheck,
                                        new List<int>(),
                                        OperationState.PrinterModels?.FirstOrDefault(n => n.Id == RemotePrinterSelected.Id),
                                        OperationState.Company.TradingName,
                                        OperationState.Company.DocumentNumber,
                                        OperationState.Pos.Code,
                                        OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin,
                                        OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.Name : OperationState.CurrentCollaborator.Name,
                                        OperationState.ServiceCharges,

                                        true, //isPaid
                                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                                        OperationState.Company.Parameterization.IsEasyChoppEnabled,
                                        OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled);

                await _orderCheckService.SaveOrderCheckPaymentList(orderCheckListRequest, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);

            }
            else
            {
                // Same request as the consumption branch but without the consummation update.
                // CurrentOrderCheck is passed as it stands, even if it is null.
                var orderCheckListRequest = _orderCheckService.FillOrderCheckListRequest(OperationState.CurrentOrderCheck,
                                        new List<int>(),
                                        OperationState.PrinterModels?.FirstOrDefault(n => n.Id == RemotePrinterSelected.Id),
                                        OperationState.Company.TradingName,
                                        OperationState.Company.DocumentNumber,
                                        OperationState.Pos.Code,
                                        OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin,
                                        OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.Name : OperationState.CurrentCollaborator.Name,
                                        OperationState.ServiceCharges,

                                        true, //isPaid
                                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                                        OperationState.Company.Parameterization.IsEasyChoppEnabled,
                                        OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled);

                await _orderCheckService.SaveOrderCheckPaymentList(orderCheckListRequest, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);
            }

            // Reset again here so every branch, not only the multi-selection one, leaves the total
            // at zero.
            TotalOrdersValue = 0;
            RefreshOrderCheckView();
            // Because of ConfigureAwait(false), the property assignments that follow may run off
            // the calling context.
            await RefreshValues().ConfigureAwait(false);
            ApplicationError = false;
            OrderCheckIsVisible = false;
            // Restores the cart's background color together with showing the order check map
            // instead of the order check view.
            CartViewBackColor = "#FF303030";
            OrderCheckMapIsVisible = true;
            // Persists the updated OperationState on a thread-pool thread.
            await Task.Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false)).ConfigureAwait(false);
            IsLoading = true;
            // A short delay that yields before the filter runs.
            await Task.Delay(5);
            // Reruns the filter so the list shown on the map reflects the checks just paid.
            await ExecuteFilterCommand();
            RemotePrintersIsVisible = false;
            // Cleared only here, after the filter finishes, so the screen stays busy through the
            // whole sequence.
            IsLoading = false;
        }

    }
}
