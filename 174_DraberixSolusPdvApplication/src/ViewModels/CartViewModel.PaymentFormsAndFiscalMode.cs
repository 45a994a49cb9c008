/*
 * Handles the cart's payment-form choice, order-check blocking and the switch between fiscal sale
 * mode and order mode. RetriveData narrows the shared PaymentForms collection to one payment group
 * and then picks which screen comes next. BlockOrderCheck only saves and shows the block alert
 * once the current collaborator's permission check passes. ExecuteChangeFiscalModeCommand updates
 * OperationState.Status and the view flags, and starts a data reload on the main thread without
 * waiting for it to finish.
 */
#nullable disable
using Draberix.Balance.Application;
using Draberix.Fiscal.Application;
using Draberix.Payment.Application;
using Draberix.Printer.Application;
using Draberix.Solus.Pdv.Application.Messages;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Thread = System.Threading.Thread;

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
        /// Decides the next payment step from how many forms the group has. With several forms the
        /// user picks a form. With one form that has several terms the user picks a term. Otherwise
        /// the first term is taken and the confirmation view is filled directly.
        /// </summary>
        private async Task RetriveData(PaymentFormGroupModel paymentGroupModel)
        {
            PaymentForms?.Clear();
            // Only forms with at least one group are kept, and they are sorted by name, so the
            // Groups access in the next filter never meets null.
            OperationState.PaymentForms.Where(n => n.Groups != null && n.Groups?.Count() > 0).OrderBy(x => x.Name).ToList().ForEach(PaymentForms.Add);

            // A form is kept when any of its groups references the selected group's Id. A form
            // linked to several groups can therefore appear under each of them.
            List<PaymentFormModel> paymentsOrder = PaymentForms.Where(payment => payment.Groups.ToList().Exists(n => n.PaymentFormGroupId == paymentGroupModel.Id)).ToList();
            CurrentSelectedPaymentFormGroup = paymentGroupModel;
            OperationState.IsCompleteTefTransaction = false;

            // The collection is cleared a second time so the view shows only the selected group's
            // forms, still in name order.
            PaymentForms?.Clear();
            paymentsOrder.ForEach(PaymentForms.Add);

            if (paymentsOrder.Count() > 1)
            {
                ChoosePaymentIsVisible = true;
                PaymentChoice = true;
                PaymentChosen = false;
            }
            else
            {
                if (paymentsOrder.FirstOrDefault()?.Terms != null && paymentsOrder.FirstOrDefault()?.Terms?.Count() > 1)
                {
                    SelectPaymentForm = paymentsOrder.FirstOrDefault();
                    PaymentTermChosen = false;
                    ChoosePaymentTermIsVisible = true;
                    PaymentTermChoice = true;
                }
                else
                {
                    // When the group has no forms, FirstOrDefault yields null, so
                    // SelectPaymentTerm becomes null and the confirmed view is still shown.
                    SelectPaymentTerm = paymentsOrder.FirstOrDefault()?.Terms?.FirstOrDefault();
                    ChoosePaymentIsVisible = false;
                    PaymentConfirmedIsVisible = true;
                    FillPaymentConfirmedView();
                }
            }

            await Task.Delay(1);
        }

        private async Task BlockOrderCheck(bool isMultiple)
        {
            IsLoading = false;
            TypePermissionSelected = CollaboratorPermissionType.CanBlockOrderCheck;

            if (!isMultiple)
            {
                // The title tells a group check (shown as a table) apart from a single order
                // check.
                string checkLabel = OperationState.CurrentOrderCheck.IsGroupCheck ? "Mesa: " : "Comanda: ";
                Title = "Bloquear " + checkLabel + OperationState.CurrentOrderCheck?.OrderCheckCode;
            }
            else
            {
                Title = string.Format("Bloquear  Comandas associadas a Mesa: {0}", OperationState.CurrentOrderCheck?.OrderCheckCode);
            }

            // The save, the log entry and the alert below run only when this check succeeds.
            // Otherwise the permission prompt is shown and the method stops.
            bool hasPermission = await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, TypePermissionSelected);
            if (!hasPermission)
            {
                OperatorPermissionIsVisible = true;
                IsLoading = false;
                return;
            }

            await ExecuteSaveOperationEvent();
            _logService.LogOperatorPermission(TypePermissionSelected.ToString(), OperationState.Pos.Code, OperationState.CurrentCollaborator.OperatorLogin);
            ShowAlertBlockCurrentOrder();
        }

        /// <summary>
        /// The chosen mode is ignored except for the status when the payment-finished view is
        /// showing. Switching to fiscal mode does something only while the cart is read-only,
        /// meaning it is in order mode.
        /// </summary>
        private async Task ExecuteChangeFiscalModeCommand(bool isFiscalModeSelected)
        {
            NeedToFillOrdercheckMovimentData = !IsPosNano();
            IsLoading = true;

            if (OperationState.Company.Parameterization?.IsOrderCheckEnabled ?? false)
            {
                OrderCheckMapIsVisible = false;
                // This is always true inside the block, because the same condition guards it.
                MenuToOrderCheckMapIsEnable = OperationState.Company.Parameterization?.IsOrderCheckEnabled ?? false;
                CartViewBackColor = "#4267B2";
            }

            if (PaymentFinishedIsVisible)
            {
                OperationState.Status = isFiscalModeSelected ? OperationStateStatus.Cart : OperationStateStatus.CartOrder;
            }
            else
            {
                if (isFiscalModeSelected)
                {
                    if (!IsNotReadOnly)
                    {
                        OperationState.Status = OperationStateStatus.Cart;
                        IsOrderModeSelected = false;
                        IsNotReadOnly = true;
                        // Contingency sales stay available only while at least one pending
                        // contingency sale exists.
                        NfCeContingencySalesIsEnable = OperationState.NfCeContingencySalesCount > 0;

                        IMvxMainThreadAsyncDispatcher dispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
                        // The task is neither awaited nor observed, so IsLoading is reset at the
                        // end of this method while LoadData may still be running.
                        Task.Run(() => dispatcher.ExecuteOnMainThreadAsync(() => { LoadData(); }, true)).ConfigureAwait(false);
                    }
                }
                else
                {
                    // Order mode drops the current consumer and refreshes the CPF/CNPJ display.
                    // Fiscal contingency is switched off.
                    OperationState.CurrentConsumer = null;
                    SetConsumerCpfCnPj();
                    OperationState.Status = OperationStateStatus.CartOrder;
                    IsOrderModeSelected = true;
                    IsNotReadOnly = false;
                    IsOrderModeSelected = true;
                    MenuToFiscalModeIsEnable = true;
                    OperationState.CurrentConsumer = null;
                    NfCeContingencySalesIsEnable = false;

                    IMvxMainThreadAsyncDispatcher dispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
                    Task.Run(() => dispatcher.ExecuteOnMainThreadAsync(() => { LoadData(); }, true)).ConfigureAwait(false);
                }

                // The reprint label follows OperationState.IsOrderMode, not the
                // isFiscalModeSelected argument.
                ModeReprintText = OperationState.IsOrderMode ? " pedido" : " venda";
            }

            // The default screen is filled only when it still has its default value, so an earlier
            // choice is kept.
            if (OperationState.DefaultScreen == default)
            {
                SetDefaultScreen();
            }

            IsLoading = false;
        }
    }
}
