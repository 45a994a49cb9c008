/*
 * Switches the cart screen to the order-check (table/comanda) map, and detaches a customer's RFID
 * card from the current sale. ExecuteShowCartView refuses to switch while unadded cart items
 * exist, raising an error prompt instead. Otherwise it sets the map status, saves the operation
 * state and resets the order-entry flags. Both methods finish by starting a customer refresh that
 * is not awaited.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>,
        IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        #region Public Methods


        public async Task ExecuteShowCartView()
        {
            // Order-check movement data is requested and shown on every device except POS Nano.
            NeedToFillOrdercheckMovimentData = !IsPosNano();
            NeedToShowOrdercheckMovimentData = !IsPosNano();
            // A null Parameterization counts as disabled, so the method then does nothing.
            if (OperationState.Company.Parameterization?.IsOrderCheckEnabled == true)
            {
                IsLoading = true;
                if (CartItems.Count > 0)
                {
                    // Any item not yet added to an order check blocks leaving the sale.
                    if (CartItems.Any(c => !c.IsItemAlreadyAdded))
                    {
                        // An order check with a positive code means one is being closed, so the
                        // prompt offers to cancel that closing rather than an open sale.
                        if (OperationState.CurrentOrderCheck != null && OperationState.CurrentOrderCheck.OrderCheckCode > 0)
                        {
                            TypedMessage = "Existe Comandas/Mesas em fechamento!";
                            QuestionMessage = $"Deseja cancelar o fechamento?";
                        }
                        else
                        {
                            TypedMessage = "Existe uma venda em aberto!";
                            QuestionMessage = $"Deseja cancelar?";
                        }

                        // Returns before Status or the saved state change, so the cart stays as it
                        // was.
                        ApplicationError = true;
                        IsLoading = false;
                        return;
                    }
                }

                CartViewBackColor = "#FF303030";
                // Status is set before the save so the stored state records the map view.
                OperationState.Status = OperationStateStatus.OrderCheckMap;
                RefreshOrderCheckView();
                OrderCheckMapIsVisible = true;
                await Task.Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false)).ConfigureAwait(false);

                IsLoading = true;
                RemotePrintersIsVisible = false;
                IsLoading = false;
                IsOrderModeSelected = false;
                IsNotReadOnly = false;
                CurrentOrderTablePasswordIsVisible = false;
                CurrentOpenOrderTablePassword = "";
                // Not awaited, so the reset below runs while customers reload.
                Task.Run(() => CustomersUpdate().ConfigureAwait(false)).ConfigureAwait(false);
                FilterIndex = 0;
                IsLoading = false;
            }
        }

        public async Task RemoveRfIdTagCard()
        {
            // Cards being null gives null, not false, so the order check is confirmed only when
            // Cards exists and no card with this id has an order-check number above zero.
            if ((Customer.Cards?.Any(n => n.CardId == OperationState.CustomerCardId && n.OrderCheckNumber > 0)) == false)
            {
                TypedIntValue = OperationState.CurrentOrderCheck?.OrderCheckCode.ToString();
                await ExecuteConfirmOpenOrderCheckCommand();
            }

            RfIdValue = "";
            Customer = null;
            CreditValueIsVisible = false;
            CreditViewIsVisible = false;
            CustomerViewIsVisible = false;
            OperationState.CustomerCardId = "";
            OperationState.CustomerCreditInProgress = false;
            Task.Run(() => CustomersUpdate().ConfigureAwait(false)).ConfigureAwait(false);
        }

        #endregion
    }
}
