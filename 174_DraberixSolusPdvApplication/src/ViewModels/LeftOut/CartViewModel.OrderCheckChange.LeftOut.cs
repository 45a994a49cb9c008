using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel
    {
        #region CartOrderCheckChange
        /// <summary>
        /// Reads the tab typed or scanned as the transfer source and, if it passes every check,
        /// loads its items and opens the destination step. Each refusal clears
        /// OperationState.CurrentOrderCheck so no rejected tab stays selected.
        /// </summary>
        private async Task CartOrderCheckSourceChange() // codigo para ler comanda/mesa LEITOR/MANUAL
        {
            // A tab that is not already in OperationState.CurrentOrderChecks is refused before the
            // tab service is called.
            var currentOrderCheck = OperationState.CurrentOrderChecks?.FirstOrDefault(oc => oc.OrderCheckCode == TableOrigin.ConvertToOrderCheckCode());
            if (currentOrderCheck != null)
            {
                var resultOrder = await _orderCheckService.GetOrderCheckMovement(currentOrderCheck.OrderCheckCode, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);

                if (!resultOrder.ResultOk)
                {
                    AlertMessage = "Falha na comunicação com o serviço de Cartão/Mesa!\n A operação pode ser concluida!";
                    // The alert flag is raised on a pool thread, and because of
                    // ConfigureAwait(false) the wait and the reset that follow also run off the
                    // calling context. The loop then blocks that thread for two one-second sleeps,
                    // so the alert shows for about two seconds.
                    await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);
                    for (int i = 0; i < 2; i++)
                        System.Threading.Thread.Sleep(1000);
                    TemporaryAlert = false;
                    return;
                }

                // A tab already chosen as the destination cannot also be the source. A null
                // destination never matches, since the service result's code is compared with a
                // null.
                if (resultOrder.OrderCheckCode == OrderCheckDestination?.OrderCheckCode)
                {
                    MessageTableError = "Comanda/mesa já selecionada";
                    TypedValue = "";
                    AddTableError = true;
                    OperationState.CurrentOrderCheck = null;
                    return;
                }
                else
                {
                    // The service result is used only when it carries a positive code; otherwise
                    // the locally listed tab is kept.
                    OperationState.CurrentOrderCheck = resultOrder.OrderCheckCode > 0 ? resultOrder : currentOrderCheck;
                    // A tab linked to other tabs is refused. A null link list counts as not
                    // linked.
                    var orderCheckLinked = OperationState.CurrentOrderCheck?.OrderCheckCodesLinked?.Count > 0;
                    if (orderCheckLinked)
                    {
                        WarningMessage = "Comanda não pode ser selecionada, verifique seu status ou vinculo";
                        WarningAlert = true;
                        TypedValue = "";
                        OperationState.CurrentOrderCheck = null;
                        return;
                    }
                    else if (OrderCheckDestination == null &&
                        (OrderCheckDestination?.Items == null || OrderCheckDestination?.Items?.Count < 1)
                        && (OperationState.CurrentOrderCheck.Items == null || OperationState.CurrentOrderCheck.Items?.Count < 1))
                    {
                        MessageTableError = "Comanda/mesa não possui itens";
                        TypedValue = "";
                        AddTableError = true;
                        OperationState.CurrentOrderCheck = null;
                        return;
                    }
                    else
                    {
                        // On false the screen shows the service as unreachable at the configured
                        // URL and leaves the source unselected. CurrentOrderCheck keeps the
                        // checked tab on that path.
                        if (await FillSelectedOrderChecksItems(false, false))
                        {
                            IsLoading = false;

                            OrderCheckSource = OperationState.CurrentOrderCheck;

                            // The title takes the table wording for group tabs and the single-tab
                            // wording otherwise, followed by the code. For example, group tab 12
                            // gives "mesa 12".
                            OrderCheckSourceTitle = (OrderCheckSource.IsGroupCheck ? "mesa " : "comanda ") + OrderCheckSource.OrderCheckCode;
                            TransferOrderCheckTitle = OrderCheckSourceTitle + " Selecionada!";
                            // false fills the source side; the destination handler passes true.
                            FillOrderCheckItems(false);
                            OrderCheckSourceIsVisible = false;
                            OrderCheckSourceItemsIsVisible = true;
                            OrderCheckDestinationIsVisible = true;
                            AddTableError = false;
                            TypedValue = "";

                            // Both move commands are re-evaluated, because which one can run
                            // depends on both sides being filled.
                            CanExecuteMoveAllOrderCheckItemsSource();
                            CanExecuteMoveAllOrderCheckItemsDestination();
                        }
                        else
                        {
                            AlertMessage = $"Serviço de comanda/mesa não encontrado em {OperationState.UrlOrderCheckApi}\n A operação pode ser concluida!";
                            await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);
                            for (int i = 0; i < 2; i++)
                                System.Threading.Thread.Sleep(1000);
                            TemporaryAlert = false;
                        }
                    }
                }
            }
            else
            {
                MessageTableError = "Comanda/mesa não encontrada";
                TypedValue = "";
                AddTableError = true;
                OperationState.CurrentOrderCheck = null;
            }
        }

        /// <summary>
        /// This mirrors the source handler for the destination side, with two differences: it has
        /// no empty-items check, so a tab with no items can receive transfers, and it does not
        /// clear TypedValue on success.
        /// </summary>
        private async Task CartOrderCheckDestinationChange() // codigo para ler comanda/mesa LEITOR/MANUAL
        {
            var currentOrderCheck = OperationState.CurrentOrderChecks?.FirstOrDefault(oc => oc.OrderCheckCode == TableDestination.ConvertToOrderCheckCode());
            if (currentOrderCheck != null)
            {
                var resultOrder = await _orderCheckService.GetOrderCheckMovement(currentOrderCheck.OrderCheckCode, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);

                if (!resultOrder.ResultOk)
                {
                    AlertMessage = "Falha na comunicação com o serviço de Cartão/Mesa!";
                    await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);
                    for (int i = 0; i < 2; i++)
                        System.Threading.Thread.Sleep(1000);
                    TemporaryAlert = false;
                    return;
                }

                // A tab already chosen as the source cannot also be the destination.
                if (resultOrder.OrderCheckCode == OrderCheckSource?.OrderCheckCode)
                {
                    MessageTableError = "Comanda/mesa já selecionada";
                    TypedValue = "";
                    AddTableError = true;
                    OperationState.CurrentOrderCheck = null;
                    return;
                }
                else
                {
                    // The service result is used only when it carries a positive code; otherwise
                    // the locally listed tab is kept.
                    OperationState.CurrentOrderCheck = resultOrder.OrderCheckCode > 0 ? resultOrder : currentOrderCheck;
                    var orderCheckLinked = OperationState.CurrentOrderCheck?.OrderCheckCodesLinked?.Count > 0;
                    if (orderCheckLinked)
                    {
                        WarningMessage = "Comanda não pode ser selecionada, verifique seu status ou vinculo";
                        WarningAlert = true;
                        TypedValue = "";
                        OperationState.CurrentOrderCheck = null;
                        return;
                    }
                    else
                    {
                        if (await FillSelectedOrderChecksItems(false, false))
                        {
                            IsLoading = false;

                            OrderCheckDestination = OperationState.CurrentOrderCheck;

                            FillOrderCheckItems(true);
                            OrderCheckDestinationIsVisible = false;
                            OrderCheckDestinationItemsIsVisible = true;
                            AddTableError = false;

                            CanExecuteMoveAllOrderCheckItemsSource();
                            CanExecuteMoveAllOrderCheckItemsDestination();
                            // The title is set after the items are filled and the commands are
                            // refreshed. It uses the table wording for group tabs.
                            OrderCheckDestinationTitle = (OrderCheckDestination.IsGroupCheck ? "mesa " : "comanda ") + OrderCheckDestination.OrderCheckCode;
                        }
                        else
                        {
                            AlertMessage = $"Serviço de comanda/mesa não encontrado em {OperationState.UrlOrderCheckApi}";
                            await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);
                            for (int i = 0; i < 2; i++)
                                System.Threading.Thread.Sleep(1000);
                            TemporaryAlert = false;
                        }
                    }
                }
            }
            else
            {
                MessageTableError = "Comanda/mesa não encontrada";
                TypedValue = "";
                AddTableError = true;
                OperationState.CurrentOrderCheck = null;
            }
        }
    }
}
