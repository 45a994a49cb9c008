/*
 * Handles the cart screen's back button and several confirm actions by reading and setting the
 * view model's visibility flags and the shared OperationState. ExecuteGoBackCommand checks the
 * open panels in a fixed order and closes only the first one it finds, sometimes just an inner
 * layer of it. Opening an order check looks up the typed code among the cached order checks, asks
 * _orderCheckService for its movement, and opens it on the server if it is not already in use. The
 * consumer confirmations write a CPF/CNPJ or a name into OperationState.CurrentConsumer and save
 * it through _operationStateService before refreshing what is shown. Combo and filter handlers
 * adjust step counters and selections, then re-evaluate which commands are enabled.
 */
using Draberix.Payment.Application.Services;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;

namespace Draberix.Solus.Pdv.Application.ViewModels;

public partial class CartViewModel : BaseViewModel<OperationStateModel>,
    IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>,
    IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>,
    IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
{
    private async Task ExecuteGoBackCommand()
    {
        // IsLoading is cleared at the end, or just before a branch returns early.
        IsLoading = true;

        // Clear the keypad buffers before choosing which panel to close, so the next panel opens
        // with empty input. The money fields go back to zero and "0", while TypedIntValue becomes
        // empty, which the order-check lookup treats as no match.
        TypValue = 0;
        PaymentTypValue = 0;
        AddSellPriceTypValue = 0;
        TypedValue = "0";
        PaymentTypedValue = "0";
        TypedIntValue = "";
        MessageOrderCheckNotExists = false;

        // The else-if order sets priority: one press closes only the first visible panel in this
        // chain. For example, with both AlphaDigitVisible and CustomerSelectIsVisible set, the
        // first press closes the alpha keyboard and a second press clears the customer selection.
        if (ConfigurationIsVisible)
        {
            ConfigurationIsVisible = false;
            SetDefaultScreen();
        }
        else if (AlphaDigitVisible)
        {
            AlphaDigitVisible = false;
            AlphaTypedValue = "";
            ChangeCustomerName = false;
            // Closing the alpha keyboard returns the operation to the order-check map status.
            OperationState.Status = OperationStateStatus.OrderCheckMap;
        }
        else if (CustomerSelectIsVisible)
        {
            CustomerSelectIsVisible = false;
            CustomerSelect = null;
        }
        else if (ReprintSalesVisible)
        {
            ReprintSalesVisible = false;
            SetDefaultScreen();
        }
        else if (ConsultCreditViewIsVisible)
        {
            ConsultCreditViewIsVisible = false;
        }
        else if (CustomerViewIsVisible || CreditViewIsVisible)
        {
            // Leaving the customer or credit view also clears the stored card id and the
            // credit-in-progress flag. ExecuteConfirmOpenOrderCheckCommand reads that flag to
            // decide whether to go to the order-check map.
            RfIdValue = "";
            Customer = null;
            LinkCardIsVisible = false;
            CreditValueIsVisible = false;
            CreditViewIsVisible = false;
            CustomerViewIsVisible = false;
            OperationState.CustomerCardId = "";
            OperationState.CustomerCreditInProgress = false;
        }
        else if (OperationReasonIsVisible)
        {
            OperationReasonText = "";
            OperationReasonSelect = null;
            SelectOperationReasonIsEnabled = false;
            // Restore the full list of reasons from OperationState so the next visit does not
            // start from a narrowed list.
            CurrentOperationReasons = OperationState.OperationReasons;
            OperationReasonIsVisible = false;
        }
        else if (CancelSaleIsVisible)
        {
            CancelSaleIsVisible = false;
            SetDefaultScreen();
        }
        else if (CashierClosureIsVisible)
        {
            // Cashier closure has layers that back out one press at a time: first the balancing
            // keyboard, then the reported-value confirmation, then the screen itself. The inner
            // layers return early, so each one clears IsLoading itself, because the final reset at
            // the end is skipped.
            if (ShowKeyBoardBalancingPayments)
            {
                ShowKeyBoardBalancingPayments = false;
                IsLoading = false;
                return;
            }

            if (ConfirmationReportedValue)
            {
                ApplicationError = false;
                ConfirmationReportedValue = false;
                IsLoading = false;
                return;
            }

            // Return to close-order status in order mode, otherwise to the cart.
            OperationState.Status = OperationState.IsOrderMode
                ? OperationStateStatus.CloseOrder
                : OperationStateStatus.Cart;

            ConfirmationReportedValue = false;
            ShowKeyBoardBalancingPayments = false;
            CashierClosureIsVisible = false;
            ApplicationError = false;
            CartViewIsVisible = true;

            // Persist only after the status and flags change, so the saved state records the
            // return from cashier closure.
            await Task.Run(()=> _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false)).ConfigureAwait(false);
        }
        else if (CashierOpeningIsVisible)
        {
            CashierOpeningIsVisible = false;
            SetDefaultScreen();
        }
        else if (SupplyIsVisible)
        {
            SupplyIsVisible = false;
            SetDefaultScreen();
        }
        else if (WithdrawalIsVisible)
        {
            // An open observation sub-screen is closed first; the withdrawal screen closes only on
            // a later press.
            if (ObservationScreen)
            {
                ObservationScreen = false;
            }
            else
            {
                WithdrawalIsVisible = false;
                SetDefaultScreen();
            }
        }
        else if (TipToWaiterIsVisible)
        {
            TipToWaiterIsVisible = false;
            // Backing out of the tip screen does not simply close it. It raises the tip question
            // again through ApplicationError and ApplyTipToWaiter and prefills the payment value
            // with Change.
            TypedMessage = "Deseja destinar um valor para repique?";
            QuestionMessage = "";
            IsLoading = false;
            ApplicationError = true;
            ApplyTipToWaiter = true;
            PaymentTypValue = Change;
        }
        else if (PaymentConfirmedIsVisible)
        {
            PaymentEditIsVisible = false;
            PaymentTermEditIsVisible = false;
            PaymentConfirmedIsVisible = false;
            MoneyChangeSuggestionsIsVisible = false;
            SelectPaymentForm = null;
            SelectPaymentTerm = null;

            // With more than one payment form, return to the form choice list. With one or none,
            // hide the choice panel entirely.
            if (PaymentForms.Count > 1)
            {
                ChoosePaymentIsVisible = true;
                PaymentChoice = true;
                PaymentChosen = false;
            }
            else
            {
                ChoosePaymentIsVisible = false;
            }
        }
        else if (ChoosePaymentTermIsVisible)
        {
            PaymentConfirmedIsVisible = false;
            PaymentEditIsVisible = false;
            PaymentTermEditIsVisible = false;

            // Term selection has two levels: if a term was chosen, go back to the term list;
            // otherwise leave term selection for the payment screen and drop the chosen form.
            if (PaymentTermChosen)
            {
                PaymentTermChosen = false;
                PaymentTermChoice = true;
                SelectPaymentTerm = null;
            }
            else
            {
                ChoosePaymentTermIsVisible = false;
                PaymentIsVisible = true;
                SelectPaymentForm = null;
            }
        }
        else if (ChoosePaymentIsVisible)
        {
            PaymentConfirmedIsVisible = false;
            PaymentEditIsVisible = false;
            PaymentTermEditIsVisible = false;

            // As with terms: a chosen form returns to the form list, and no chosen form returns to
            // the payment screen.
            if (PaymentChosen)
            {
                PaymentChosen = false;
                PaymentChoice = true;
                SelectPaymentForm = null;
            }
            else
            {
                ChoosePaymentIsVisible = false;
                PaymentIsVisible = true;
                SelectPaymentForm = null;
            }
        }
        else if (DigitQuantityHead)
        {
            DigitQuantityHead = false;
        }
        else if (ShowGroupOrderCheck || LinkOrderCheckIsVisible)
        {
            // The selection is replaced by a new empty collection here, while the seller branch
            // below clears the existing one in place.
            OrderChecksSelected = new CustomObservableCollection<OrderCheckModel>();
            LinkOrderCheckIsVisible = false;
            ShowGroupOrderCheck = false;
            AddTableError = false;
            IsLoading = false;
        }
        else if (SellerIsVisible)
        {
            OrderChecksSelected?.Clear();
            OrderCheckIsVisible = false;
            SellerIsVisible = false;
        }
        else if (ServiceChargeIsVisible)
        {
            SelectServiceCharge = null;
            ServiceChargeIsVisible = false;
            ServiceCharges?.Clear();
        }
        else if (CustomerBalanceIsVisible)
        {
            CustomerBalanceIsVisible = false;
            NameFilteredCustomer = "";
            Customer = null;
        }
        else if (OrderCheckMapIsVisible)
        {
            // Open overlays on the map are closed first, but the reset below runs in every case,
            // including when neither overlay was open.
            if (OrderCenterIsVisible)
            {
                OrderCenterIsVisible = false;
                OrderCenterDeliveryImportIsVisible = false;
            }
            else if(TransferOrderCheckViewIsVisible)
            {
                TransferOrderCheckViewIsVisible = false;
                TransferOrderChecksIsVisible = false;
                OrderCheckDestinationItemsIsVisible = false;
                OrderCheckSourceItemsIsVisible = false;
                OrderCheckDestination = null;
                OrderCheckSource=null;
                OrderCheckDestinationIsVisible = false;
                OrderCheckSourceIsVisible = false;
                // The transfer view's source, destination and item-transfer flag are all cleared
                // so a new transfer starts from nothing.
                TypedValue = "";
                ThereIsItemTransfer = false;
            }

            TotalOrdersValue = 0;
            MessageOrderCheckNotExists = false;
            OrderChecksLinkedIsVisible = false;
            TypedValue = "";
            AlphaTypedValue = "";
            IsLoading = false;
            DigitVisible = false;
            AlphaDigitVisible = false;
            // Reset the order-check filter label to its default text.
            SelectedOrderCheckCustomerName = "Todos os itens";
            MultipleOrdersSelectIsVisible = false;
            OperationState.CurrentOrderChecksSelected?.Clear();
            OrderChecksSelected?.Clear();
            // Transfer helpers run on the thread pool after the flags are reset.
            await Task.Run(()=>ResetObjectsTransfer().ConfigureAwait(false)).ConfigureAwait(false);
        }
        else if (ConsumerIsVisible)
        {
            ConsumerVisible = false;
            CpfCnPjValue = "";
            ConsumerIsVisible = false;
        }
        else if (ConsumerNameIsVisible)
        {
            ConsumerNameTypedValue = "";
            ConsumerNameIsVisible = false;
        }
        else if (DigitQuantityItemCart)
        {
            DigitQuantityItemCart = false;
            AddRemoveItemCart = false;
        }
        else if (AddObservationItemComboCart)
        {
            AddObservationItemComboCart = false;
            ItemObservation = "";
            ProductNoteGridIsVisible = false;
            ProductNoteTypeIsSelected = false;
            // Reload the note options, then set the note type back to COM, as the item-edit
            // fallback at the end of the chain does.
            await Task.Run(()=> FillProductNoteObservation().ConfigureAwait(false)).ConfigureAwait(false);
            ProductNoteTypeCurrent = ProductNoteType.COM;
        }
        else if (OrderCenterIsVisible)
        {
            OrderCenterIsVisible = false;
            OrderCenterDeliveryImportIsVisible = false;

            // Yield briefly after hiding the order center, then put the operation back into cart
            // status and reload data off the UI thread.
            await Task.Delay(5);
            OperationState.Status = OperationStateStatus.Cart;
            IsOrderModeSelected = false;
            IsNotReadOnly = true;
            IsOrderModeSelected = false;
            await Task.Run(()=>LoadData().ConfigureAwait(false)).ConfigureAwait(false);
        }
        else if (OperationState.CurrentPayments?.Count > 0)
        {
            // The null-conditional comparison is false when CurrentPayments is null. When payments
            // are already recorded, back shows the TEF alert instead of leaving the payment flow.
            ShowTefAlert(true);
        }
        else if (PaymentIsVisible)
        {
            IsLoading = true;
            // On the payment screen with no recorded payments, back is handled by
            // ExecuteConfirmNotificationCommand, with IsLoading set around the call.
            await ExecuteConfirmNotificationCommand();
            IsLoading = false;
        }
        else
        {
            // Final fallback. During an order-check transfer, back only resets the transfer
            // objects and returns.
            if (OrderCheckAction == OrderCheckAction.Transfer)
            {
                await Task.Run(()=>ResetObjectsTransfer().ConfigureAwait(false)).ConfigureAwait(false);
                IsLoading = false;
                return;
            }

            ItemObservation = "";
            // Write QuantityItemSelected back onto the selected cart item and close every
            // item-edit panel.
            ItemCartModelSelected.Quantity = QuantityItemSelected;
            AddRemoveItemCart = false;
            AddSellPriceItemCart = false;
            DigitQuantityItemCart = false;
            ProductNoteGridIsVisible = false;
            ProductNoteTypeIsSelected = false;
            await Task.Run(()=> FillProductNoteObservation().ConfigureAwait(false)).ConfigureAwait(false);
            ProductNoteTypeCurrent = ProductNoteType.COM;
        }

        IsLoading = false;
    }

    private async Task ExecuteRemoveItemFromCartCommand()
    {
        // The permission type and title are set before the check so they are in place if the
        // operator permission panel has to be shown.
        TypePermissionSelected = CollaboratorPermissionType.CanCancelOrderCheckItem;
        Title = "Cancelar item";
        if (!await _operatorPermissionService.CheckTheOperatorPermission(
                OperationState.CurrentCollaborator, TypePermissionSelected))
        {
            OperatorPermissionIsVisible = true;
            IsLoading = false;
            return;
        }

        // The operation event is saved before the cancel-item alert is shown, then totals are
        // recalculated on the thread pool.
        await ExecuteSaveOperationEvent();
        AddRemoveItemCart = false;
        var x = ItemCartModelSelected;
        ItemCartModelSelected = x;
        ShowAlertCancelItemCurrentOrder(ItemCartModelSelected);
        await Task.Run(RefreshValues).ConfigureAwait(false);
        IsLoading = false;
    }

    private async Task ExecuteConfirmOpenOrderCheckCommand()
    {
        IsLoading = true;
        // TypedIntValue is parsed as Int32. An empty or non-numeric value, or a null
        // CurrentOrderChecks, falls through to the not-exists message.
        var order = int.TryParse(TypedIntValue, out var typedCode)
            ? OperationState.CurrentOrderChecks?.FirstOrDefault(n => n.OrderCheckCode == typedCode)
            : null;

        if (order != null)
        {
            // Fetch the live movement for the code. A returned code above zero means the server
            // knew the check; otherwise the cached entry from CurrentOrderChecks is used.
            var orderCheck =
                await _orderCheckService.GetOrderCheckMovement(order.OrderCheckCode, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);

            OperationState.CurrentOrderCheck = orderCheck.OrderCheckCode > 0 ? orderCheck : order;
            // A blocked check is treated like a missing one: the not-exists message is shown and
            // the current check is cleared.
            if (OperationState.CurrentOrderCheck.IsBlocked)
            {
                MessageOrderCheckNotExists = true;
                OperationState.CurrentOrderCheck = null;
                IsLoading = false;

                return;
            }

            // A check that already has items or has Idle status is treated as open already, so its
            // decrypted table password is only displayed and nothing is saved.
            if (orderCheck.Items?.Any() == true || orderCheck.Status == Status.Idle)
            {
                AlertMessage = (OperationState.CurrentOrderCheck.IsGroupCheck ? "mesa " : "comanda " ) + OperationState.CurrentOrderCheck.OrderCheckCode + " Aberto(a) !";
                TablePasswordConsult = _encryptionValidator.DecryptString(OperationState.CurrentOrderCheck
                    .TablePassword);

                CurrentOrderTablePasswordIsVisible = true;
                CurrentOrderTablePasswordMobileIsVisible = true;
                CurrentOpenOrderTablePassword = (OperationState.CurrentOrderCheck.IsGroupCheck ? "mesa " : "comanda ")  + 
                                                OperationState.CurrentOrderCheck.OrderCheckCode + "   Senha: " +
                                                TablePasswordConsult;
            }
            else
            {
                // Build the open request from the POS printer matched by PrinterId (null if none
                // matches), origin name, trading name, POS code and operator login. The
                // ticket-gate flag is true when TicketGateModelId is non-empty.
                var _orderCheckRequestModel = _orderCheckService
                    .FillOrderCheckRequest(OperationState.CurrentOrderCheck, null, 
                        OperationState.PrinterModels.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                        OperationState.Pos.OrderOriginName, OperationState.Company.TradingName, OperationState.Pos.Code, 
                        OperationState.CurrentCollaborator.OperatorLogin, !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId), 
                        OperationState.Company.Parameterization.IsEasyChoppEnabled, OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled, false);

                // A missing SimplifiedId is sent as 0 and a missing POS id as Guid.Empty.
                var IsSave = await _orderCheckService.SaveOrderCheckOpen(_orderCheckRequestModel, OperationState.Company.SimplifiedId ?? 0,
                    OperationState.Pos.Id ?? Guid.Empty, OperationState.UrlOrderCheckApi, null, OperationState.IsLocalOrderCheckService);

                AlertMessage = IsSave ? (OperationState.CurrentOrderCheck.IsGroupCheck ? "mesa " : "comanda ") +
                                        OperationState.CurrentOrderCheck.OrderCheckCode + " Aberto(a) com sucesso!" :
                    "Erro ao tentar abrir " + (OperationState.CurrentOrderCheck.IsGroupCheck ? "mesa " : "comanda ") + OperationState.CurrentOrderCheck.OrderCheckCode;

                // On success the decrypted table password is shown with the check label; on
                // failure only the error text remains and the password panels are hidden.
                if (IsSave)
                {
                    AlertMessage = (OperationState.CurrentOrderCheck.IsGroupCheck ? "mesa " : "comanda ") +
                                   OperationState.CurrentOrderCheck.OrderCheckCode + " Aberto(a) com sucesso!";
                    TablePasswordConsult = _encryptionValidator.DecryptString(OperationState.CurrentOrderCheck
                        .TablePassword);

                    CurrentOrderTablePasswordIsVisible = true;
                    CurrentOrderTablePasswordMobileIsVisible = true;
                    CurrentOpenOrderTablePassword = (OperationState.CurrentOrderCheck.IsGroupCheck ? "mesa " : "comanda ") +
                                                    OperationState.CurrentOrderCheck.OrderCheckCode + "   Senha: " +
                                                    TablePasswordConsult;
                }
                else
                {
                    AlertMessage = "Erro ao tentar abrir " + (OperationState.CurrentOrderCheck.IsGroupCheck ? "mesa " : "comanda ") + OperationState.CurrentOrderCheck.OrderCheckCode;
                    CurrentOrderTablePasswordIsVisible = false;
                    CurrentOrderTablePasswordMobileIsVisible = false;
                }
            }

            // Without customer credit in progress, the alert stays up for about three seconds and
            // the screen then moves to the order-check map. During a credit operation the current
            // screen stays.
            if (!OperationState.CustomerCreditInProgress)
            {
                IsLoading = false;
                await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);
                for (var i = 0; i < 3; i++)
                {
                    System.Threading.Thread.Sleep(1000);
                }

                OperationState.Status = OperationStateStatus.OrderCheckMap;
                OrderCheckMapIsVisible = true;
            }

            // In both paths the alert is hidden, the order-check view is refreshed and closed, and
            // the typed code is cleared.
            TemporaryAlert = false;
            RefreshOrderCheckView();
            OrderCheckIsVisible = false;
            TypedIntValue = "";
        }
        else
        {
            // No cached check matched the typed code, or it was not a number.
            MessageOrderCheckNotExists = true;
        }

        IsLoading = false;
    }

    private async Task ExecuteConfirmCpf()
    {
        if (!string.IsNullOrEmpty(CpfCnPjValue))
        {
            // A 14-character value is checked by the CPF validator; any other length goes to the
            // CNPJ validator. The panel closes only if that check passes.
            if ((CpfCnPjValue.Length == 14 && _cpfValidator.Validate(CpfCnPjValue))
                || (CpfCnPjValue.Length != 14 && _cnPjValidator.Validate(CpfCnPjValue)))
            {
                // An existing consumer keeps its name and gets the new document. A new one is
                // created with the default name "Consumidor".
                if (OperationState.CurrentConsumer != null)
                {
                    OperationState.CurrentConsumer.CpfCnpj = CpfCnPjValue;
                }
                else
                {
                    OperationState.CurrentConsumer = new ConsumerModel
                    {
                        CpfCnpj = CpfCnPjValue,
                        Name = "Consumidor"
                    };
                }

                ConsumerVisible = !string.IsNullOrEmpty(CpfCnPjValue);

                // State is saved before SetConsumerCpfCnPj refreshes the display and the panel
                // closes.
                await Task.Run(()=>_operationStateService.SaveOperationState(OperationState).ConfigureAwait(false)).ConfigureAwait(false);
                SetConsumerCpfCnPj();
                ConsumerIsVisible = false;
            }
            else
            {
                // An invalid document leaves the panel open with CpfCnPjValue unchanged.
                await DisplaysInvalidMessage();
            }
        }
        else
        {
            // Confirming an empty value replaces the whole consumer with one that has an empty
            // document and an empty name, so any name entered earlier is dropped too.
            ConsumerVisible = false;
            OperationState.CurrentConsumer = new ConsumerModel()
            {
                CpfCnpj = CpfCnPjValue,
                Name = ""
            };
            await Task.Run(()=>_operationStateService.SaveOperationState(OperationState).ConfigureAwait(false)).ConfigureAwait(false);
            SetConsumerCpfCnPj();
            ConsumerIsVisible = false;
        }
    }

    private async Task ExecuteConfirmConsumerNameCommand()
    {
        // An existing consumer keeps its CPF/CNPJ and only the name changes. Otherwise a consumer
        // is created with an empty document.
        if (OperationState.CurrentConsumer != null)
        {
            OperationState.CurrentConsumer.Name = ConsumerNameTypedValue;
        }
        else
        {
            OperationState.CurrentConsumer = new ConsumerModel()
            {
                CpfCnpj = "",
                Name = ConsumerNameTypedValue
            };
        }

        // Persist first, then refresh the shown name, close the panel and clear the input buffer.
        await Task.Run(()=> _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false)).ConfigureAwait(false);
        SetConsumerName();
        ConsumerNameIsVisible = false;
        ConsumerNameTypedValue = "";
    }

    private void ExecuteFilterCommand(MarketingClassificationModel obj)
    {
        // Only a level-1 classification turns off the show-all filter and shows its icon. Any
        // level enables the go-back button.
        if (obj.Level == 1)
        {
            FilterAllClassifications = false;
            FilterAllClassificationsIcon = true;
        }

        GoBackMarketingClassificationEnabled = true;
    }

    private async Task ExecuteFilterItemsToCombo(ProductComboModel productCombo)
    {
        ComboIsSelected = true;
        ComboSelected = productCombo;
        // The step count is cached from the combo's steps before FillsComboSteps builds the step
        // view from ComboSelected.
        ComboSelectedStepsCount = ComboSelected.Steps.Count();
        await FillsComboSteps();
    }

    private void ExecuteRemoveFromAlterStepComboCartCommand(ProductComboStepItem obj)
    {
        IsLoading = true;
        Task.Delay(5);
        // The counter is decremented before the item is removed, and
        // CanExecuteConfirmAlterStepCombo is re-evaluated afterwards.
        TotalItemSelectedCurrentAlterStep--;
        CartComboStepItems.Remove(obj);
        CanExecuteConfirmAlterStepCombo();
        IsLoading = false;
        Task.Delay(5);
    }

    private async Task ExecuteRemoveFromStepComboCartCommand(ProductComboStepItem obj)
    {
        // Items can be removed only while their own step is the current one. Otherwise a
        // three-second alert explains that the matching step must be selected first.
        if (CurrentProductComboStep.Position == obj.Position)
        {
            IsLoading = true;
            Task.Delay(5);
            // Removal happens only when the step allows more than one item and at least one is
            // selected; otherwise nothing changes.
            if (CurrentProductComboStep.MaxQuantity > 1 && TotalItemSelectedCurrentStep > 0)
            {
                // The new total is the step's item count before removal minus one. For example, 3
                // items in the step leaves a total of 2.
                TotalItemSelectedCurrentStep = CartComboItems
                    .Where(n => n.StepId == CurrentProductComboStep.Id).ToList().Count - 1;
                CartComboItems.Remove(obj);

                // While items remain in a multi-item step, the quantity keypad flag stays on.
                if (CurrentProductComboStep.MaxQuantity > 1 && TotalItemSelectedCurrentStep > 0)
                    QuantityItemStepCombo = true;

                // Totals are recalculated before the go-next and add-to-cart availability is
                // re-evaluated, because both depend on the updated cart.
                await RefreshValues().ConfigureAwait(false);
                CanExecuteGoNextStep();
                CanExecuteAddComboToCart();
            }

            IsLoading = false;
            Task.Delay(5);
        }
        else
        {
            AlertMessage =
                "Item não pode ser excluido nesse passo!\n Para remover ou alterar itens fora do passo selecione o passo desejado  ";
            await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);
            for (var i = 0; i < 3; i++)
            {
                System.Threading.Thread.Sleep(1000);
            }

            TemporaryAlert = false;
        }
    }

    private void ExecuteSelectNoteType(ProductNoteType obj)
    {
        // Picking a note type clears any note chosen under the previous type.
        ProductNoteTypeIsSelected = true;
        ProductNoteSelected = null;
    }
}
