/*
 * Builds and refreshes the order check and table map from the cashier's order check registers,
 * keeping three lists in step: the master OrderCheckModelList, the view's CurrentOrderChecks and
 * the shared OperationState.CurrentOrderChecks. On first load, or when no registers are held, it
 * syncs the registers and expands each register's number range into Available checks. It then
 * takes a working set, either the freshly built master list or the checks returned by
 * FillOrderChecks, and recomputes per-status counters, stay and idle times and colours. A working
 * set whose size differs from the master list goes to FillOrderCheckUpdate. When no registers can
 * be obtained, it clears everything, shows a retry message and re-arms FillOrderCheckMapInitialize
 * so the next call starts over.
 */
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Core = Draberix.Solus.Pdv.Core;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>,
        IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>,
        IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>,
        INotificationScreen<string>
    {
        #region Private methods

        /// <summary>
        /// Preenche dados do mapa de comandas
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        private async Task<bool> FillOrderCheckMapData(string filter)
        {
            // isLoaded is never set to false here, so every exit below clears IsLoading, even when
            // this call did not turn it on.
            var isLoaded = true;

            // Mostra animação
            if (OrderCheckMapIsVisible && !ApplicationError && !IsLoading)
            {
                IsLoading = true;
                isLoaded = true;
            }

            // Stays false when registers are already held and no initialization is pending; the
            // map block below then runs only through the !FillOrderCheckMapInitialize condition.
            var showActiveCount = false;

            // Carrega registros de comandas caronte 
            if (FillOrderCheckMapInitialize || OperationState.CurrentOrderCheckRegisters == null ||
                OperationState.CurrentOrderCheckRegisters.Count < 1)
            {
                // Garante que a lista de comandas compradas esteja vazia para forçar a sincronização
                // de comandas com o servidor da caixa.
                OperationState.CurrentOrderCheckRegisters = new List<OrderCheckRegisterModel>();
                // The result decides whether the master list is rebuilt here and, together with
                // FillOrderCheckMapInitialize, whether the map block below runs.
                showActiveCount = await FillOrderCheckMapAsync();

                // With a filter the master list is left as it was, so searches work against the
                // last full build.
                if (showActiveCount && string.IsNullOrEmpty(filter))
                {
                    // A new master list replaces the old one, so every check starts as Available;
                    // live statuses come later from FillOrderChecks.
                    OrderCheckModelList = new List<OrderCheckModel>();

                    OperationState.CurrentOrderChecks = new List<OrderCheckModel>();

                    foreach (var op in OperationState.CurrentOrderCheckRegisters)
                    {
                        var counterCheck = op.EndNumber - op.StartNumber;
                        // The range size is EndNumber minus StartNumber, less the inactive codes;
                        // for StartNumber 1, EndNumber 50 and 5 inactive codes it is 49 - 5 = 44,
                        // which is within 100, so every check of that register shows under the
                        // "all" filter.
                        var visibleInFilterAll = (counterCheck - (op.InactiveCodes?.Count() ?? 0)) <= 100;

                        // Both ends are inclusive, so StartNumber 1 and EndNumber 3 give checks 1,
                        // 2 and 3, minus any listed as inactive.
                        for (var opNumbers = op.StartNumber; opNumbers <= op.EndNumber; opNumbers++)
                        {
                            if (op.InactiveCodes?.Contains(opNumbers) == true) continue;

                            // Cria mesas / comandas de acordo com o saldo da comanda caronte
                            OrderCheckModelList.Add(new OrderCheckModel
                            {
                                MovementDate = OperationState.CurrentCashierOpening?.MovementDate ?? DateTime.Now,
                                OrderCheckCode = opNumbers,
                                LimitValue = op.LimitValue,
                                CompanyId =
                                     OperationState.Company.SimplifiedId ??
                                           0,
                                ConsumptionValue = op.ConsumptionValue,
                                CouvertValue = op.CouvertValue,
                                OrderRegisterConsumptionValue = op.ConsumptionValue,
                                OrderRegisterCouvertValue = op.CouvertValue,
                                TotalValue = 0,
                                IsBlocked = false,
                                HeadCount = 1,
                                IsGroupCheck = op.IsGroupCheck,
                                HideInOrderCheckMap = op.HideInOrderCheckMap,
                                VisibleInFilterAll = visibleInFilterAll,
                                PosDescription = string.IsNullOrEmpty(op.PosDescription)
                                    ? (op.IsGroupCheck ? " mesa " : " comanda ")
                                    : op.PosDescription.ToLower(),
                                Description = string.IsNullOrEmpty(op.PosDescription)
                                    ? (op.IsGroupCheck ? " mesa " : " comanda ")
                                    : op.PosDescription.ToLower(),
                                OrderRegisterDescription = string.IsNullOrEmpty(op.PosDescription)
                                    ? (op.IsGroupCheck ? " mesa " : " comanda ")
                                    : op.PosDescription.ToLower(),
                                Status = Status.Available
                            });
                        }
                    }

                    // The shared list was just created empty, so this copy makes it hold the same
                    // model instances as the master list.
                    OperationState.CurrentOrderChecks?.Clear();

                    OrderCheckModelList.ForEach(OperationState.CurrentOrderChecks.Add);
                }
            }

            // Preenche mapa com as comandas caronte ou quando estiver reconectando ao servidor
            if ((showActiveCount || !FillOrderCheckMapInitialize) &&
                OperationState.CurrentOrderCheckRegisters?.Count > 0)
            {
                var orderChecks = new List<OrderCheckModel>();

                // Only an unfiltered call loads checks; with a filter orderChecks stays empty, so
                // the status loop below has nothing to walk.
                if (string.IsNullOrEmpty(filter))
                {
                    //Pegando itens que estavam em lista para render de mapa modal se tiver dado rede
                    orderChecks = await FillOrderChecks();

                    // Keeps the loading flag on while the counters and lists below are rebuilt.
                    IsLoading = true;

                    // Sempre que preenche mapa de comandas no inicio da operação preenche lista principal que é usada como fonte para os filtros e buscas das comandas
                    if (FillOrderCheckMapInitialize) orderChecks = OrderCheckModelList;
                }

                // Cleared here and not refilled anywhere in this method.
                CurrentOrderChecks?.Clear();

                // Marca comandas vinculadas ao consumidor
                if (OperationState.Company.Parameterization.IsEasyChoppEnabled &&
                    !OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled)
                    CheckLinkedOrdersToConsumer();

                // Obtém comandas persistidas no sqlite no inicio da operação ou pelos filtros da caixa
                if ((string.IsNullOrEmpty(filter) && !FillOrderCheckMapInitialize) || showActiveCount ||
                    OrderCheckAction == OrderCheckAction.Reconnect)
                {
                    // Cleared first so the next unfiltered call takes the persisted-check path
                    // instead of reusing the freshly built master list.
                    FillOrderCheckMapInitialize = false;

                    AvailableCount = 0;
                    ConsumingCount = 0;
                    IdleCount = 0;
                    InPaymentCount = 0;

                    // AllCount reflects the master list, not the working set, so a partial set
                    // still reports the full total.
                    AllCount = OrderCheckModelList.Count();

                    // Distinct drops repeated entries by OrderCheckModel's equality, so a check
                    // listed twice is counted once.
                    foreach (var o in orderChecks.Distinct())
                    {
                        // The head-count badge appears only when more than one person is on an
                        // unblocked check.
                        o.HeadIsVisible = o.HeadCount > 1 && !o.IsBlocked;

                        if (o.Status != Status.Available)
                        {
                            // Opening time drives the stay display; Available checks skip this
                            // block and keep their earlier display values.
                            var timeOfStay = DateTime.Now.Subtract(o.OrderCheckOpeningTime);

                            var dt = new DateTime();

                            // Caso comanda esteja aberta por um periodo acima de 1 minuto aparece o tempo que esta aberta
                            if (timeOfStay.TotalMinutes > 1)
                            {
                                // Adding the span to a default DateTime lets "HH:mm" format it; a
                                // stay of 1 h 5 min shows 01:05, and one of 25 h 30 min wraps to
                                // 01:30.
                                dt = dt.Add(timeOfStay);

                                o.TimeOfStay = dt.ToString("HH:mm");

                                o.StatusVisible = true;
                            }
                            else
                            {
                                o.TimeOfStay = "00:00";
                            }

                            // Caso comanda esteja um periodo igual acima de 5 minutos sem lançar nenhum item altera o status dela para ociosa
                            var timeOfIdle = DateTime.Now.Subtract(o.LastItemTime ?? DateTime.Now);

                            // Reset to midnight of the default date so the idle span is formatted
                            // the same way as the stay.
                            dt = new DateTime();

                            // With no LastItemTime the span is zero, so the check never turns
                            // idle; an InPayment check keeps its status whatever the idle time.
                            if (timeOfIdle.TotalMinutes > 5)
                                if (o.Status == Status.Busy || o.Status == Status.Idle)
                                {
                                    o.Status = Status.Idle;

                                    o.TimeIdleVisible = true;

                                    o.LastOrderItemTime = dt.Add(timeOfIdle).ToString("HH:mm");
                                }
                        }

                        // The switch reads the status after the idle check, so a Busy check just
                        // turned Idle is counted and coloured as Idle.
                        switch (o.Status)
                        {
                            // Available checks hide both the status line and the total.
                            case Status.Available:
                                AvailableCount++;

                                o.StatusColor = "#FF6bc729";

                                o.BorderColor = "#FF6bc729";

                                o.StatusVisible = false;

                                o.TotalValueVisible = false;

                                break;
                            case Status.Busy:
                                ConsumingCount++;

                                o.StatusColor = "#DE2025";

                                o.BorderColor = "#DE2025";

                                o.TotalValueVisible = true;

                                break;
                            case Status.Idle:
                                IdleCount++;

                                o.StatusColor = "#ff8100";

                                o.BorderColor = "#ff8100";

                                o.TotalValueVisible = true;
                                break;
                            case Status.InPayment:
                                InPaymentCount++;

                                o.StatusColor = "#E5BF00";

                                o.BorderColor = "#E5BF00";

                                o.TotalValueVisible = true;

                                break;
                        }

                        // While no Available check has been counted, AvailableCount falls back to
                        // the number of Available entries in the master list; later Available
                        // items add to that figure.
                        if (AvailableCount == 0) AvailableCount = OrderCheckModelList.Count(n => n.Status == Status.Available);
                    }

                    // Caso comandas do mapa não esteja atualizadas (Comandas com status divergente)
                    if (orderChecks?.Count > 0 && orderChecks.Count != OrderCheckModelList.Count)  
                        FillOrderCheckUpdate(orderChecks);
                }

                // Copies the master list into the shared list on the UI thread through MvvmCross's
                // main-thread dispatcher, and waits for the copy to finish.
                await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                {
                    OperationState.CurrentOrderChecks?.Clear();
                    OrderCheckModelList.ForEach(OperationState.CurrentOrderChecks.Add);
                });

                // The same copy is repeated on the calling thread after the dispatch returns,
                // leaving the shared list matching the master list.
                OperationState.CurrentOrderChecks?.Clear();
                OrderCheckModelList.ForEach(OperationState.CurrentOrderChecks.Add);

                // Oculta animação
                if (isLoaded) IsLoading = false;

                // If OperationState.CurrentOrderChecks is null, the lifted comparison null < 1 is
                // false, so NoOrderCheck stays false.
                NoOrderCheck = _orderCheckModelList.Count < 1 && CurrentOrderChecks.Count < 1 &&
                               OperationState.CurrentOrderChecks?.Count < 1;
            }
            else
            {
                // Caso a comanda esteja em erro mostra retry box
                if (!ApplicationError && OrderCheckMapIsVisible)
                {
                    // Reached when no registers are held, or when initialization is pending and
                    // the register sync reported nothing; counters and all three lists are reset
                    // so the map shows nothing behind the retry prompt.
                    AvailableCount = 0;
                    ConsumingCount = 0;
                    IdleCount = 0;
                    InPaymentCount = 0;
                    AllCount = 0;

                    OperationState.CurrentOrderChecks?.Clear();
                    CurrentOrderChecks?.Clear();
                    OrderCheckModelList?.Clear();

                    // The retry box shows these two messages.
                    TypedMessage = "Sem conexão com o servidor de comandas/mesas!";
                    QuestionMessage = "Deseja tentar novamente?";

                    ApplicationError = true;

                    // Re-arms initialization so the next call resyncs the registers before
                    // building the map.
                    FillOrderCheckMapInitialize = true;
                    NeedToFillOrdercheckMovimentData = !IsPosNano();
                }

                // Oculta animação
                if (isLoaded) IsLoading = false;

                // False tells the caller that the map could not be filled; the error state is
                // raised only when the map is visible and no error is already showing.
                return false;
            }

            // Oculta animação
            if (isLoaded) IsLoading = false;

            // A 5 ms asynchronous pause before the method reports success.
            await Task.Delay(5);

            // True means the map block ran, even when a filter left the status loop with nothing
            // to process.
            return true;
        }

        #endregion
    }
}
