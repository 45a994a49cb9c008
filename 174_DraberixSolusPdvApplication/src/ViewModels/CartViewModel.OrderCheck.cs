/*
 * Runs the cart's tab and table commands: closing, consulting, printing the bill, generating a
 * password, linking tabs, confirming dialogs and refreshing the cached tab register list.
 * ExecuteDigitCodeCommand reads OrderCheckAction and either opens the alphanumeric keypad with a
 * matching title or hands off to one of the per-action handlers. Several handlers first call
 * FillSelectedOrderChecksItems, and when it returns false they show a short timed alert instead of
 * going on. Consulting works on clones in CartItemsCopy, and confirming copies them back into
 * CartItemsCurrentOrderCheck. FillOrderCheckMapAsync fetches registers with a ten-second timeout
 * and replaces OperationState.CurrentOrderCheckRegisters when it finds a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel
    {
        /// <summary>
        /// Loads the items of the selected tabs and then moves on to FillServiceCharges, passing
        /// isMultiple to both calls. If loading fails, it shows the log service's send error as a
        /// temporary alert.
        /// </summary>
        private async Task ExecuteCloseOrderCheckCommand(bool isMultiple = false)
        {
            if (isMultiple)
            {
                if (await FillSelectedOrderChecksItems(true))
                    await FillServiceCharges(true);
                else
                {
                    AlertMessage = _logService.SendMessageError;
                    // The alert flag is set through a started task. The loop then blocks the
                    // current thread twice for 1000 ms, so the alert stays up about two seconds
                    // before being hidden. Because of ConfigureAwait(false), the wait and the
                    // reset may run off the calling context.
                    await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);

                    for (int i = 0; i < 2; i++)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }

                    TemporaryAlert = false;
                }
            }
            else
            {
                if (await FillSelectedOrderChecksItems(false))
                    await FillServiceCharges(false);
                else
                {
                    AlertMessage = _logService.SendMessageError;

                    await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);

                    for (int i = 0; i < 2; i++)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }

                    TemporaryAlert = false;
                }
            }
        }


        /// <summary>
        /// Partial payment only clears the loading flag.
        /// </summary>
        private void ExecutePartialPaymentOrderCheckCommand(bool isMultiple = false)
        {
            IsLoading = false;
        }

        /// <summary>
        /// Clears the loading flag before showing the print-list alert, so the spinner is not left
        /// over it.
        /// </summary>
        private void ExecutePrintListCommand(bool isMultiple = false)
        {
            IsLoading = false;
            ShowAlertPrintListOrderCheck();
        }



        /// <summary>
        /// Consult has two sources. When a tab is already open in the view, it works on local
        /// clones. Otherwise it loads the selected tabs from the server and shows the consult only
        /// if that load succeeds.
        /// </summary>
        private async Task ExecuteConsultOrderCheckCommand(bool isMultiple = false)
        {
            if (OrderCheckIsVisible)
            {
                IsLoading = false;
                ConsultOrderVisible = true;

                CartItemsCopy?.Clear();

                // Composition members are left out of the consult copy.
                // ExecuteConfirmAlterOrderCheckCommand keeps them separately when it writes the
                // copy back.
                foreach (CartModel consultItem in CartItemsCurrentOrderCheck.Where(n => n.ProductIsCompositionMember != true).ToList())
                {
                    // Cria uma cópia do item para não alterar o valor original do objeto
                    CartModel item = (CartModel)consultItem.Clone();

                    // Carrega o mesmo no carrinho da consulta
                    CartItemsCopy.Add(item);
                }

                // Counts only items that are active, not canceled, not composition members and not
                // already added. For example, items of 10, 5 (canceled) and 3 (already added) give
                // a total of 10.
                TotalCartValueCurrent = CartItemsCopy.ToList().Where(x => x.IsActive && x.IsCanceled == false && !x.ProductIsCompositionMember && !x.IsItemAlreadyAdded).Sum(n => n.TotalValue);

                FillCompletedObservationItemsOrderCheck(false);
            }
            else
            {
                if (await FillSelectedOrderChecksItems(isMultiple))
                {

                    IsLoading = false;
                    ConsultOrderVisible = true;
                }
                else
                {
                    // Shown when the selected tabs could not be loaded: no connection to the table
                    // server, so the operation was not completed.
                    AlertMessage = "Sem conexão com o servidor de mesas!\n A operação não  foi concluida!";

                    await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);

                    for (int i = 0; i < 2; i++)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }

                    TemporaryAlert = false;
                }
            }
        }

        /// <summary>
        /// Gera senha
        /// </summary>
        /// <returns></returns>
        private async Task ExecutePasswordGeneratorCommand()
        {
            // A password is generated only after the selected tab items have loaded; otherwise the
            // connection alert is shown for about two seconds.
            if (await FillSelectedOrderChecksItems())
                await ExecuteConfirmPasswordCommand();
            else
            {
                AlertMessage = "Sem conexão com o servidor de mesas!\n A operação não  foi concluida!";

                await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);

                for (int i = 0; i < 2; i++)
                {
                    System.Threading.Thread.Sleep(1000);
                }

                TemporaryAlert = false;
            }
        }


        private void ExecuteGoToEnterCodeCommand()
        {
            // On a Nano POS this is false, so tab movement data is not marked for loading.
            NeedToFillOrdercheckMovimentData = !IsPosNano();

            AlphaDigitTitle = "Lançar Itens";
            AlphaDigitViewMessage = "Digite o número ou cliente";
            AlphaTypedValue = "";
            TypedValue = "";
            AlphaDigitVisible = true;

            // Records that the tab alphanumeric entry is the active operation, with both typed
            // values reset just before.
            OperationState.Status = OperationStateStatus.OrderCheckAlphaDigit;

            IsRightMenuOpen = false;
        }

        /// <summary>
        /// Behaves in one of two ways. If the linked-tabs list is showing, it closes the list and
        /// keypads and runs the chosen action with isMultiple set to true. Otherwise it opens the
        /// keypad and titles it after the pending action.
        /// </summary>
        private async Task ExecuteDigitCodeCommand()
        {
            // Varrendo a lista de comandas selecionadas
            if (OrderChecksLinkedIsVisible)
            {
                IsLoading = false;

                //Altera a visão da lista de comandas linkadas
                OrderChecksLinkedIsVisible = false;

                // Altera a visão do teclado alfa numérico
                DigitVisible = false;
                AlphaDigitVisible = false;

                AlphaTypedValue = "";

                CanExecuteConfirmOperationCommand();

                switch (OrderCheckAction)
                {
                    case OrderCheckAction.Close:
                        OperationState.Status = OperationStateStatus.OrderCheckClose;

                        // The status is set to closing before this check, so a closed cashier
                        // leaves the status changed but runs no closing.
                        if (CheckCashierIsOpen() == false)
                            break;

                        // When service charges are already loaded it goes straight to them.
                        // Otherwise ExecuteCloseOrderCheckCommand loads the tab items first and
                        // then reaches FillServiceCharges.
                        if (OperationState.ServiceCharges != null && OperationState.ServiceCharges.Any())
                            await FillServiceCharges(true);
                        else
                            await ExecuteCloseOrderCheckCommand(true);

                        break;
                    case OrderCheckAction.Consult:
                        await ExecuteConsultOrderCheckCommand(true);
                        break;
                    case OrderCheckAction.Cancel:
                        await ExecuteCancelOrderCheckCommand(true);
                        break;
                    case OrderCheckAction.ListEmission:
                        ExecutePrintListCommand(true);
                        break;
                    case OrderCheckAction.Block:
                        await ExecuteBlockOrderCheckCommand(true);
                        break;
                    case OrderCheckAction.Unlock:
                        await ExecuteUnlockOrderCheckCommand(true);
                        break;
                    case OrderCheckAction.Payment:
                        ExecutePartialPaymentOrderCheckCommand(true);
                        break;
                    // ClosingByName, MultipleClose, MultipleListEmission and Password have no case
                    // here, so in this branch they do nothing.
                    default:
                        break;
                }
            }
            else
            {
                IsRightMenuOpen = true;
                AlphaDigitVisible = true;
                OperationState.Status = OperationStateStatus.OrderCheckAlphaDigit;

                CanExecuteConfirmOperationCommand();

                // Cancel, Unlock and Payment have no case here, so they keep whatever title the
                // keypad already had.
                switch (OrderCheckAction)
                {
                    case OrderCheckAction.ClosingByName:
                        AlphaDigitTitle = "Fechar por cliente";
                        break;
                    case OrderCheckAction.Consult:
                        AlphaDigitTitle = "Consultar";
                        break;
                    case OrderCheckAction.Close:
                        AlphaDigitTitle = "Fechar ";
                        break;
                    case OrderCheckAction.ListEmission:
                        AlphaDigitTitle = "Emitir Conta";
                        break;
                    case OrderCheckAction.Block:
                        AlphaDigitTitle = AlphaDigitTitle = "Bloquear";
                        break;
                    case OrderCheckAction.MultipleListEmission:
                        AlphaDigitTitle = "Emitir Múltiplas Contas";
                        break;
                    case OrderCheckAction.MultipleClose:
                        AlphaDigitTitle = "Fechar Múltiplas";
                        break;
                    case OrderCheckAction.Password:
                        AlphaDigitTitle = "Gerar Senha";
                        break;
                }

                AlphaDigitViewMessage = "Digite o número ou cliente";
            }
        }

        /// <summary>
        /// Returns from the remote printer list by hiding the keypads and the printer list and
        /// clearing the error flag. It then saves the operation state.
        /// </summary>
        private async Task ExecuteGoBackRemotePrintersCommand()
        {
            DigitVisible = false;
            AlphaDigitVisible = false;
            IsLoading = false;
            ApplicationError = false;
            RemotePrintersIsVisible = false;
            //Zerar a comanda para não exibir enquanto o usuário buscar por comandas na lista
            if (OrderCheckMapIsVisible)
            {
                // While the map is showing, the current tab is cleared so it is not displayed
                // while the user searches the list.
                _operationState.CurrentOrderCheck = null;
                _operationState.CurrentOrderCheckItens?.Clear();
            }

            // The save is called inside Task.Run, so the call starts on the thread pool.
            await Task.Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false))
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Closes the consult without applying changes. With an open tab, only the clones are
        /// dropped. With the linked list showing, it just hides the consult and keeps every list.
        /// Otherwise the current tab is also released.
        /// </summary>
        private void ExecuteCloseConsultCommand()
        {
            if (OrderCheckIsVisible)
                CartItemsCopy?.Clear();
            else
            {
                if (OrderChecksLinkedIsVisible)
                {
                    ConsultOrderVisible = false;
                    IsLoading = false;
                    return;
                }

                OperationState.CurrentOrderCheck = null;
            }


            CartItemsCopy?.Clear();
            CartItemsOrderCheckMap?.Clear();
            ConsultOrderVisible = false;
            IsLoading = false;
            SelectedOrderCheckCustomerName = "Todos os itens";
            TotalCurrentOrderCheck = 0.0;
        }

        /// <summary>
        /// Applies the consult result. Closing by name is delegated, an open tab gets the edited
        /// clones written back, and other cases drop the current tab. The shared cleanup follows.
        /// </summary>
        private async Task ExecuteConfirmAlterOrderCheckCommand()
        {
            //Lógica para comandas por nome do cliente.
            if (OrderCheckAction == OrderCheckAction.ClosingByName)
            {
                await ExecuteCloseOrderCheckByCustomerName();
            }
            else if (OrderCheckIsVisible)
            {
                // Confirm writes the edited clones back over the tab items. Composition members,
                // which the clones leave out, are kept.
                var compositionMembers = CartItemsCurrentOrderCheck?.Where(n => n.ProductIsCompositionMember == true).ToList();
                // The composition members must be captured before this Clear or they would be
                // lost. They are appended after the clones, so they end up at the end of the list.
                CartItemsCurrentOrderCheck?.Clear();

                CartItemsCopy.ToList().ForEach(CartItemsCurrentOrderCheck.Add);
                compositionMembers?.ForEach(CartItemsCurrentOrderCheck.Add);
                // The clone objects now sit in the tab list, so the copy collection is emptied
                // without removing them from the tab.
                CartItemsCopy?.Clear();
            }
            else
            {
                //Nesse caso, não houve alterações no consumo da comanda.
                if (OrderChecksLinkedIsVisible)
                {
                    ConsultOrderVisible = false;
                    IsLoading = false;

                    return;
                }
                OperationState.CurrentOrderCheck = null;

                CartItemsCopy?.Clear();
            }

            CartItemsOrderCheckMap?.Clear();
            TotalCurrentOrderCheck = 0.0;
            IsLoading = false;

            // If any tab item has PrintOut set, both change flags are raised.
            if (CartItemsCurrentOrderCheck.Any(n => n.PrintOut))
            {
                ChangeExists = true;
                ItemsChange = true;
            }

            ConsultOrderVisible = false;
        }

        /// <summary>
        /// Confirms the tab selection. In the tab or link view it saves the current tab and links
        /// each selected tab to it. Otherwise it stores the selection for multiple closing or bill
        /// printing.
        /// </summary>
        private async Task ExecuteConfirmOrderChecksCommand()
        {
            IsLoading = true;

            ExecuteGoBackMarketingClassificationCommand();

            if (OrderCheckIsVisible || LinkOrderCheckIsVisible)//Comanda comum ou de linkar
            {
                if (OrderChecksSelected.Any())
                {
                    // The printer is the first one whose Id equals the POS PrinterId, or null if
                    // none matches. The ticket-gate flag is true only when a gate model id is
                    // filled in.
                    var orderCheckRequest = _orderCheckService.FillOrderCheckRequest(
                        OperationState.CurrentOrderCheck, null,
                        OperationState.PrinterModels.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                        OperationState.Pos.OrderOriginName,
                        OperationState.Company.TradingName, OperationState.Pos.Code,
                        OperationState.CurrentCollaborator.OperatorLogin,
                        !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                        OperationState.Company.Parameterization.IsEasyChoppEnabled,
                        OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled);

                    // A missing company SimplifiedId is sent as 0 and a missing POS Id as
                    // Guid.Empty.
                    await _orderCheckService
                        .SaveOrderCheckOpen(orderCheckRequest, OperationState.Company.SimplifiedId ?? 0,
                            OperationState.Pos.Id ?? Guid.Empty, OperationState.UrlOrderCheckApi,
                            OperationState.CurrentOrderCheck.TablePassword, OperationState.IsLocalOrderCheckService);

                    // The current tab's code becomes the table number that is stamped on every
                    // linked tab below.
                    TableNumber = OperationState.CurrentOrderCheck.OrderCheckCode;

                    // Faz o link para cada comanda Selecionada
                    foreach (var orderCheck in OrderChecksSelected)
                    {

                        //pegar a comanda no server para copiar o código a senha e os itens 
                        var orderCheckFromServer = await _orderCheckService.GetOrderCheckMovement(orderCheck.OrderCheckCode,OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);
                        // A server result with OrderCheckCode 0 counts as not found. The locally
                        // selected object is then used, and it receives the table number and
                        // password itself. For example, selected tab 15 with a server reply of
                        // code 0 saves the local tab 15.
                        if (orderCheckFromServer.OrderCheckCode == 0)
                        {
                            orderCheckFromServer = orderCheck;
                        }

                        orderCheckFromServer.TableNumber = TableNumber;
                        // Each linked tab gets the current tab's password, so the whole group
                        // shares one password.
                        orderCheckFromServer.TablePassword = OperationState.CurrentOrderCheck.TablePassword;


                        var linkedOrderCheckRequest = _orderCheckService.FillOrderCheckRequest(
                            orderCheckFromServer, null,
                            OperationState.PrinterModels.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId),
                            OperationState.Pos.OrderOriginName,
                            OperationState.Company.TradingName, OperationState.Pos.Code,
                            OperationState.CurrentCollaborator.OperatorLogin,
                            !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId),
                            OperationState.Company.Parameterization.IsEasyChoppEnabled,
                            OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled);


                        await _orderCheckService
                            .SaveOrderCheckOpen(linkedOrderCheckRequest, OperationState.Company.SimplifiedId ?? 0,
                                OperationState.Pos.Id ?? Guid.Empty, OperationState.UrlOrderCheckApi,
                                OperationState.CurrentOrderCheck.TablePassword, OperationState.IsLocalOrderCheckService);
                    }

                    LinkOrderCheckIsVisible = false;

                    RefreshOrderCheckView();

                    await RefreshValues().ConfigureAwait(false);
                    IsLoading = false;

                    // The numeric keypad comes back only if the operation was in the tab-digit
                    // state.
                    DigitVisible = OperationState.Status == OperationStateStatus.OrderCheckDigit;
                    OrderCheckIsVisible = false;
                    CartViewBackColor = "#FF303030";

                    await ExecuteFilterCommand();
                    OrderCheckMapIsVisible = true;
                    
                }
                //NAO pode ter nenhuma comanda selecionada
                else
                {
                    // With nothing selected, the link view closes and the table number goes back
                    // to 0, so no link is recorded.
                    LinkOrderCheckIsVisible = false;
                    TableNumber = 0;
                }

                // Both tab-view paths end here, and the return keeps them out of the multiple
                // close and print path below.
                AddTableError = false;
                IsLoading = false;
                return;

            }
            //Check to avoid errow when no commond is selected
            if (OrderChecksSelected?.Count > 0)
            {
                //Recupera as comandas selecionadas
                OperationState.CurrentOrderChecksSelected?.Clear();
                // Copies the selection into the operation state, replacing any earlier selection.
                OrderChecksSelected.ToList().ForEach(OperationState.CurrentOrderChecksSelected.Add);

                // Se a ação for do fechamento da conta e for múltipla, vai para a tela de taxa de serviço
                if (OrderCheckAction == OrderCheckAction.MultipleClose)
                {
                    // Multiple close goes on to service charges. Any other action with a selection
                    // prints the bills instead.
                    if (await FillSelectedOrderChecksItems(true))
                    {
                        await FillServiceCharges(true);
                    }
                    else
                    {
                        AlertMessage = "Sem conexão com o servidor de mesas!\n A operação não  foi concluida!";

                        await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);

                        for (int i = 0; i < 2; i++)
                        {
                            System.Threading.Thread.Sleep(1000);
                        }

                        TemporaryAlert = false;
                    }
                }
                else
                {
                    if (await FillSelectedOrderChecksItems(true))
                    {
                        IsLoading = false;
                        ExecutePrintListCommand(true);
                    }
                    else
                    {
                        AlertMessage = "Sem conexão com o servidor de mesas!\n A operação não  foi concluida!";

                        await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);

                        for (int i = 0; i < 2; i++)
                        {
                            System.Threading.Thread.Sleep(1000);
                        }

                        TemporaryAlert = false;
                    }
                }
            }

            // Reached also when the selection is null or empty, in which case nothing but this
            // flag changes.
            IsLoading = false;
        }

        /// <summary>
        /// Dismisses the warning dialog. The order of the checks matters, because the TEF
        /// transaction case returns early and skips the final resets.
        /// </summary>
        private async Task ExecuteConfirmWarningCommand()
        {
            if (OperationState.Status == OperationStateStatus.OrderCenter)
            {
                OrderCenterIsVisible = true;
            }

            if (PaymentIsVisible)
            {

                // A TEF transaction warning on the payment screen only closes the warning, waits
                // 200 ms and returns. The hyperlinks and the loading flag are left as they were.
                if (WarningMessage.Contains("TRANSAÇÃO TEF"))
                {
                    WarningAlert = false;
                    WarningMessage = "";
                    await Task.Delay(200).ConfigureAwait(false);
                    return;
                }
                else if (PaymentConfirmedIsVisible)
                {
                    await ExecuteGoBackCommand();
                }
            }
            if (TefMessageWithAcnowledgeIsVisible)
            {
                WarningAlert = false;

                // For the pinpad-cancel text, or a lowercase text containing "tcp:", "inv" or
                // "log", the interaction grid is only hidden. For any other message, "S" is also
                // sent as the answer to the pending TEF question.
                if (WarningMessage == "Operação cancelada pelo Pinpad!"
                    || WarningMessage.ToLower().Contains("tcp:") || WarningMessage.ToLower().Contains("inv") || WarningMessage.ToLower().Contains("log"))
                {
                    ShowTefInteractionGrid(-2, false);

                }
                else
                {
                    ShowTefInteractionGrid(-2, false);
                    await _paymentTefService.SendAnswerToQuestion("S").ConfigureAwait(false);
                }

                // The message is cleared after the comparisons above, because they read it.
                WarningMessage = "";
                TefMessageWithAcnowledgeIsVisible = false;
            }

            WarningAlert = false;
            HyperlinkAppStoreIsVisible = false;
            HyperlinkPlatformIsVisible = false;
            IsLoading = false;
        }


        #region Métodos Auxiliares para views relacionadas a comanda

        /// <summary>
        /// Does nothing when there is no current tab, so the previous label and title stay. Without
        /// a customer name the code is appended; for example, description "Mesa" and code 12 give
        /// "Mesa 12". With a name, only the description is used.
        /// </summary>
        public void SetOrderCheckTitle()
        {
            if (OperationState?.CurrentOrderCheck != null)
            {
                OrderCheckLabel = OperationState.CurrentOrderCheck.PosDescription + " ";

                if (string.IsNullOrEmpty(OperationState.CurrentOrderCheck.CustomerName))
                {
                    OrderCheckTitle = OperationState.CurrentOrderCheck.Description + " " +
                                      OperationState.CurrentOrderCheck.OrderCheckCode;
                }
                else
                {
                    OrderCheckTitle = OperationState.CurrentOrderCheck.Description;
                }

            }


        }

        /// <summary>
        /// Returns true when the cached registers are current or have been replaced. It returns
        /// false on timeout without a cache, on an empty reply that cannot be used, or on an
        /// exception.
        /// </summary>
        public async Task<bool> FillOrderCheckMapAsync()
        {
            try
            {
                var checkRegisterModels = new List<OrderCheckRegisterModel>();
                bool change = false;

                var task = _orderCheckService.GetOrderCheckRegister(OperationState.Company.SimplifiedId ?? 0,
                    OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService,
                    OperationState.Company.Parameterization.IsEasyChoppEnabled);

                // Races the fetch against a 10,000 ms delay. Task.WhenAny does not cancel the
                // fetch; if the delay wins, checkRegisterModels stays an empty list.
                if (await Task.WhenAny(task, Task.Delay(10000)) == task)
                {
                    // task completed within timeout
                    var checkRegisterEnumerable = await task;
                    // A null reply from the service makes the list null, and the checks below
                    // treat that like an empty reply.
                    checkRegisterModels = checkRegisterEnumerable?.ToList();
                }
                else
                {
                    // After a timeout with no cache, it returns false. The retry prompt is raised
                    // only once, guarded by ApplicationError, and only while the map is visible.
                    if (OperationState.CurrentOrderCheckRegisters == null || OperationState.CurrentOrderCheckRegisters?.Count < 1)
                    {
                        if (!ApplicationError && OrderCheckMapIsVisible)
                        {
                            TypedMessage = "Sem conexão com o servidor de comandas/mesas!";
                            QuestionMessage = "Deseja tentar novamente?";
                            ApplicationError = true;
                            IsLoading = false;
                            FillOrderCheckMapInitialize = true;
                            NeedToFillOrdercheckMovimentData = !IsPosNano();
                        }

                        return false;
                    }
                }

                if (OperationState.CurrentOrderCheckRegisters?.Count > 0)
                {
                    // When the counts match, each cached register is compared with the fetched
                    // register that has the same Id. A different LastModifiedOn, an Id missing
                    // from the reply or a null cached date marks a change. For example, 3 cached
                    // and 3 fetched with one newer date means replace.
                    if (OperationState.CurrentOrderCheckRegisters.Count == checkRegisterModels?.Count)
                    {
                        foreach (var item in OperationState.CurrentOrderCheckRegisters)
                        {
                            if (item.LastModifiedOn != null && item.LastModifiedOn !=
                                checkRegisterModels?.FirstOrDefault(n => n.Id == item.Id)?.LastModifiedOn)
                            {
                                change = true;

                                break;

                            }

                            if (item.LastModifiedOn == null)
                            {
                                change = true;

                                break;
                            }
                        }
                    }
                    else
                    {
                        // With a different count but no fetched data, as after a timeout with a
                        // cache, it returns false and the old cache is kept.
                        if (checkRegisterModels == null || checkRegisterModels.Count < 1)
                            return false;


                        change = true;

                        OperationState.CurrentOrderCheckRegisters = new List<OrderCheckRegisterModel>();

                        checkRegisterModels.ForEach(OperationState.CurrentOrderCheckRegisters.Add);
                    }
                }
                else
                {
                    // No cache and no data: false, leaving the registers unset.
                    if (checkRegisterModels == null || checkRegisterModels.Count < 1)
                        return false;

                    change = true;
                }

                // Replaces the cache with the fetched list. When nothing changed it still returns
                // true, meaning the cache is current.
                if (change)
                {
                    OperationState.CurrentOrderCheckRegisters = new List<OrderCheckRegisterModel>();

                    checkRegisterModels.ForEach(OperationState.CurrentOrderCheckRegisters.Add);
                }

                return true;
            }
            catch (Exception exception)
            {
                // Logs the exception with the POS code and this method's name, and reports failure
                // instead of throwing.
                _logService.LogException(exception, OperationState.Pos.Code, nameof(FillOrderCheckMapAsync));

                return false;
            }
        }

        #endregion
    }
}
