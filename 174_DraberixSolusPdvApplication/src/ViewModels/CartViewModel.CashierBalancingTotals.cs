/*
 * Builds the end-of-shift cashier closure figures and then saves them.
 * CalculateTotalFormsOfPayment and CalculateTotalFormsOfPaymentCustomerCredit each await
 * LoadFillSales and sum the non-cancelled sales, supplies and withdrawals held in OperationState.
 * They store the results in the shared fields _cashierClosure and _cashierClosureCustomerCredit.
 * SaveCashierBalancing reads those fields, so CalculateTotalFormsOfPayment must run first. It
 * writes each closure to a file and through the cashier balance service, saves the operation state
 * as closed, starts a sync and restores the cart screen flags.
 */
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        /// <summary>
        /// Calcula total de cada forma de pagamento cadastrada e gera dados para fechamento de caixa
        /// </summary>
        public async Task CalculateTotalFormsOfPayment()
        {
            // Awaited first so that every sum below runs only after the regular (non customer
            // credit) sales load has finished.
            await LoadFillSales(isCashierClosureCustomerCredit: false);

            // CurrentCashierOpening is used without a null check, so a cashier opening must exist
            // when this runs. Supplies, withdrawals and sales fall back to 0 when their lists are
            // null.
            var openingCashierValue = OperationState.CurrentCashierOpening.Value;
            var totalCashSupply = OperationState.CurrentSupplies?.Sum(n => n.Value) ?? 0;
            var totalCashWithDrawal = OperationState.CurrentWithdrawals?.Sum(n => n.Value) ?? 0;
            // Each non-cancelled sale adds both its closure discount and its promotion discount.
            // The total is added back to the sale totals to get the gross value.
            var cashierClosureDiscounts = OperationState.CurrentSales?.Where(n => n.IsCancelled == false).Sum(x => x.CashierClosureDiscountValue + x.CashierClosureDiscountPromotionValue) ?? 0;
            var totalHeadCount = OperationState.CurrentSales?.Where(n => n.IsCancelled == false).Sum(n => n.HeadCount) ?? 0;
            var totalServiceChargeValue = OperationState.CurrentSales?.Where(n => n.IsCancelled == false).Sum(n => n.ServiceChargeValue) ?? 0;
            var tipToWaiterValue = OperationState.CurrentSales?.Where(n => n.IsCancelled == false).Sum(n => n.TipToWaiterValue) ?? 0;

            // The ?? 0 covers the whole expression: when CurrentSales is null, the sum plus
            // discounts is null and grossTotal becomes 0. Example: sales of 100 and 50 with 10 of
            // discounts give grossTotal 160.
            var grossTotal = OperationState.CurrentSales?.Where(n => n.IsCancelled == false).Sum(n => n.TotalValue) + cashierClosureDiscounts ?? 0;
            // Continuing the example with 15 of service charge and 5 of tip, totalValue is 160 -
            // 15 - 5 = 140.
            var totalValue = grossTotal - totalServiceChargeValue - tipToWaiterValue;
            // Unlike totalValue, this leaves the discounts out, so the same numbers give 150 - 15
            // - 5 = 130. ToEven rounding sends an exact midpoint to the even last digit, so 0.125
            // becomes 0.12.
            var subTotalValue = Math.Abs(Math.Round((OperationState.CurrentSales?.Where(n => n.IsCancelled == false).Sum(n => n.TotalValue) ?? 0) - totalServiceChargeValue - tipToWaiterValue, 2, MidpointRounding.ToEven));

            // Every amount is stored as an absolute rounded value, so a negative total is saved as
            // positive. AverageTicketPerHead divides the subtotal by the head count and is 0 when
            // no heads were recorded; for example, 130 over 4 heads gives 32.5. ClosingDate is
            // UTC, while CreatedOn is local time.
            _cashierClosure = new CashierClosureModel
            {
                Id = Guid.NewGuid(),
                CashierOpeningId = OperationState.CurrentCashierOpening.Id,
                CashOpeningValue = openingCashierValue,
                ClosingDate = DateTime.UtcNow,
                CompanyId = OperationState.Company.SimplifiedId ?? 0,
                CompanyName = OperationState.Company.Name,
                Name = null,
                CreatedBy = OperationState.CurrentCollaborator.OperatorLogin,
                CreatedOn = DateTime.Now,
                IntegrationId = null,
                LastModifiedBy = null,
                LastModifiedOn = null,
                MovementDate = OperationState.CurrentCashierOpening.MovementDate,
                OperatorId = OperationState.CurrentCollaborator.Id ?? Guid.Empty,
                PointOfSaleId = OperationState.Pos.Id ?? Guid.Empty,
                CashSupplyTotalValue = totalCashSupply,
                CashWithdrawalTotalValue = totalCashWithDrawal,
                TotalValueSalesCanceled = OperationState.CurrentSales?.Where(n => n.IsCancelled == true).Sum(n => n.TotalValue) ?? 0,
                TotalSalesCanceled = OperationState.CurrentSales?.Where(n => n.IsCancelled == true).Count() ?? 0,
                SalesTotalValue = Math.Abs(Math.Round(totalValue, 2, MidpointRounding.ToEven)),
                GrossTotalValue = Math.Abs(Math.Round(grossTotal, 2, MidpointRounding.ToEven)),
                SubTotalValue = Math.Abs(Math.Round(subTotalValue, 2, MidpointRounding.ToEven)),
                DiscountTotalValue = Math.Abs(Math.Round(cashierClosureDiscounts, 2, MidpointRounding.ToEven)),
                HeadCount = totalHeadCount,
                PrintAverageTicketValues = OperationState.SinglePosEnabled,
                ServiceChargeTotalValue = Math.Abs(Math.Round(totalServiceChargeValue, 2, MidpointRounding.ToEven)),
                TipToWaiterTotalValue = Math.Abs(Math.Round(tipToWaiterValue, 2, MidpointRounding.ToEven)),
                AverageTicketPerHead = totalHeadCount == 0 ? 0 : Math.Abs(Math.Round(subTotalValue / totalHeadCount, 2, MidpointRounding.ToEven)),
                CashierBalancingPaymentForms = CashierBalancingPaymentFormsCalculate(openingCashierValue, totalCashSupply, totalCashWithDrawal).ToList()
            };

            // A payment form is pre-selected only when exactly one exists. With zero or several,
            // the selection is cleared so the operator has to choose.
            SelectBalancingPaymentForm = CashierBalancingPayments?.Count == 1 ? CashierBalancingPayments.FirstOrDefault() : null;

            // Also flags that single entry as selected, keeping the list item in step with
            // SelectBalancingPaymentForm.
            if (SelectBalancingPaymentForm != null && CashierBalancingPayments != null && CashierBalancingPayments.Any())
                CashierBalancingPayments.FirstOrDefault().PaymentSelected = true;
        }

        /// <summary>
        /// Calcula total de cada forma de pagamento cadastrada e gera dados para fechamento de caixa
        /// </summary>
        public async Task CalculateTotalFormsOfPaymentCustomerCredit()
        {
            // Follows the same flow as CalculateTotalFormsOfPayment but works over
            // CurrentSalesCustomerCredit and fills _cashierClosureCustomerCredit.
            await LoadFillSales(isCashierClosureCustomerCredit: true);

            var openingCashierValue = OperationState.CurrentCashierOpening.Value;
            var totalCashSupply = OperationState.CurrentSupplies?.Sum(n => n.Value) ?? 0;
            var totalCashWithDrawal = OperationState.CurrentWithdrawals?.Sum(n => n.Value) ?? 0;
            var totalSaleCreditAdjustment = OperationState.CurrentSalesCustomerCredit?.Where(n => n.IsCancelled == false).Sum(x => x.CashierClosureDiscountValue + x.CashierClosureDiscountPromotionValue) ?? 0;
            // Here the adjustment is subtracted instead of added back. Sales of 200 with 20 of
            // adjustment give gross and sales values of 200 and a subtotal of 180. No service
            // charge, tip, head count or cancelled-sale figures are computed for this closure.
            var totalValueSale = OperationState.CurrentSalesCustomerCredit?.Where(n => n.IsCancelled == false).Sum(n => n.TotalValue) ?? 0;

            // Payment form totals are calculated only when there are customer credit sales.
            // Otherwise an empty list is stored, so SaveCashierBalancing can still enumerate it.
            _cashierClosureCustomerCredit = new CashierClosureModel
            {
                Id = Guid.NewGuid(),
                CashierOpeningId = OperationState.CurrentCashierOpening.Id,
                CashOpeningValue = openingCashierValue,
                ClosingDate = DateTime.UtcNow,
                CompanyId = OperationState.Company.SimplifiedId ?? 0,
                CompanyName = OperationState.Company.Name,
                Name = null,
                CreatedBy = OperationState.CurrentCollaborator.OperatorLogin,
                CreatedOn = DateTime.Now,
                IntegrationId = null,
                LastModifiedBy = null,
                LastModifiedOn = null,
                MovementDate = OperationState.CurrentCashierOpening.MovementDate,
                OperatorId = OperationState.CurrentCollaborator.Id ?? Guid.Empty,
                PointOfSaleId = OperationState.Pos.Id ?? Guid.Empty,
                CashSupplyTotalValue = totalCashSupply,
                CashWithdrawalTotalValue = totalCashWithDrawal,
                SalesTotalValue = Math.Abs(Math.Round(totalValueSale, 2, MidpointRounding.ToEven)),
                GrossTotalValue = Math.Abs(Math.Round(totalValueSale, 2, MidpointRounding.ToEven)),
                SubTotalValue = Math.Abs(Math.Round(totalValueSale - totalSaleCreditAdjustment, 2, MidpointRounding.ToEven)),
                DiscountTotalValue = Math.Abs(Math.Round(totalSaleCreditAdjustment, 2, MidpointRounding.ToEven)),
                CashierBalancingCustomerCreditPaymentForms = OperationState.CurrentSalesCustomerCredit != null && OperationState.CurrentSalesCustomerCredit?.Count > 0 ?
                                                                            CashierBalancingCustomerCreditPaymentFormsCalculate().ToList() : new List<CashierBalancePaymentFormModel>()
            };
        }

        /// <summary>
        /// Saves the regular closure and, when present, the customer credit closure, then marks the
        /// cashier as closed in the operation state. It reads _cashierClosure, so it must follow
        /// CalculateTotalFormsOfPayment.
        /// </summary>
        private async Task SaveCashierBalancing()
        {
            try
            {
                // Set here and cleared at the end of both the success path and the catch block.
                IsLoading = true;

                // The request carries only the identity fields plus each payment form's Id,
                // ReportedValue and PaymentFormId; the full closure goes to the file below. The
                // movement type is looked up by the code "104".
                var cashierBalancing = new CashierBalancingRequestModel
                {
                    MovementDate = _cashierClosure.MovementDate,
                    OperatorId = _cashierClosure.OperatorId,
                    PointOfSaleId = _cashierClosure.PointOfSaleId,
                    CompanyId = _cashierClosure.CompanyId,
                    Id = _cashierClosure.Id,
                    CashierOpeningId = _cashierClosure.CashierOpeningId,
                    ClosingDate = _cashierClosure.ClosingDate,
                    MovementTypeId = OperationState.MovementTypes.Find(n => n.Code == "104").Id ?? Guid.Empty,
                    PaymentForms = _cashierClosure.CashierBalancingPaymentForms.Select(n => new CashierBalancingPaymentForm
                    {
                        Id = n.Id,
                        ReportedValue = n.ReportedValue,
                        PaymentFormId = n.PaymentFormId
                    })
                };

                // The file write runs on the thread pool and is awaited before the service save
                // starts. The save task is started here but only awaited at the Task.WhenAll
                // below, so it runs alongside the customer credit and state steps.
                await Task.Run(() => { _cashierBalanceService.SaveCashierBalancingFile(_cashierClosure); }).ConfigureAwait(continueOnCapturedContext: false);

                var cashierBalancingCacheTask = _cashierBalanceService.SaveCashierBalancing(cashierBalancing);

                // The customer credit closure is saved only when its ItemsCashierClosure list is
                // set.
                if (_cashierClosureCustomerCredit?.ItemsCashierClosure != null)
                {
                    // Takes its Id, dates, operator and point of sale from the regular closure, so
                    // both requests carry the same Id. Only the movement type code "204" and the
                    // payment forms differ.
                    var cashierBalancingCustomerCredit = new CashierBalancingRequestModel
                    {
                        MovementDate = _cashierClosure.MovementDate,
                        OperatorId = _cashierClosure.OperatorId,
                        PointOfSaleId = _cashierClosure.PointOfSaleId,
                        CompanyId = _cashierClosure.CompanyId,
                        Id = _cashierClosure.Id,
                        CashierOpeningId = _cashierClosure.CashierOpeningId,
                        ClosingDate = _cashierClosure.ClosingDate,
                        MovementTypeId = OperationState.MovementTypes.Find(n => n.Code == "204").Id ?? Guid.Empty,
                        PaymentForms = _cashierClosureCustomerCredit.CashierBalancingCustomerCreditPaymentForms.Select(n => new CashierBalancingPaymentForm
                        {
                            Id = n.Id,
                            ReportedValue = n.ReportedValue,
                            PaymentFormId = n.PaymentFormId
                        })
                    };

                    await Task.Run(() => { _cashierBalanceService.SaveCashierBalancingFile(_cashierClosureCustomerCredit); }).ConfigureAwait(continueOnCapturedContext: false);
                    var cashierBalancingCacheCustomerCreditTask = _cashierBalanceService.SaveCashierBalancing(cashierBalancingCustomerCredit);

                    // Unlike the regular save, this one is awaited at once, so it completes before
                    // the operation state is reset.
                    await cashierBalancingCacheCustomerCreditTask.ConfigureAwait(continueOnCapturedContext: false);
                }

                // After the reset, the order and sale counters are zeroed and the opening is
                // marked closed before the state is saved, so the saved state holds the closed
                // status.
                await ResetOperationState();

                OperationState.LastCooOrder = 0;
                OperationState.LastCooSale = 0;
                OperationState.CurrentSaleId = 0;

                OperationState.CurrentCashierOpening.Status = CashierOpeningModel.CashierStatus.Close;

                CanExecuteMenuCustomerCreditIsEnabled();

                var operationStateTask = _operationStateService.SaveOperationState(OperationState);
                var resetOperationStateCurrentSales = _saleService.ResetOperationStateSales();

                // Waits for the state save, the sales reset and the regular closure save together.
                // A failure in any of them goes to the catch block.
                await Task.WhenAll(resetOperationStateCurrentSales, operationStateTask, cashierBalancingCacheTask).ConfigureAwait(continueOnCapturedContext: false);

                // The sync starts only after all the saves above have completed.
                await Task.Run(() => _syncManagerService.RunSyncManager(OperationState.Company.Id ?? Guid.Empty, OperationState.Company.SimplifiedId ?? 0, false, true, OperationState.Pos.IsNfceInstalled ?? false, OperationState.Pos.IntCode ?? 0).ConfigureAwait(continueOnCapturedContext: false)).ConfigureAwait(continueOnCapturedContext: false);

                {
                    ConfirmationReportedValue = false;
                    ShowKeyBoardBalancingPayments = false;
                    CashierClosureIsVisible = false;
                    ApplicationError = false;
                    OptionScreenIsVisible = false;
                    MessageBoxError = false;
                    CartViewIsVisible = true;
                    OpenCashier = true;
                    // Status was set to Close above, so this always yields the closing label here.
                    OpenOrCloseCash = (int)OperationState.CurrentCashierOpening.Status == (int)CashierOpeningModel.CashierStatus.Close ? " Fechamento de caixa" : " Abertura de caixa";
                    OrderModeColor = IsNotReadOnly ? "#4267B2" : "#FFCDCDCD";
                    IsLoading = false;
                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged with the point of sale code and the cart screen
                // is restored. OpenCashier and OpenOrCloseCash are left unchanged, and steps that
                // already ran, such as the file writes, are not undone.
                _logService.LogException(ex, OperationState.Pos.Code, $"{nameof(CartViewModel)}.{nameof(SaveCashierBalancing)}()");

                ConfirmationReportedValue = false;
                ShowKeyBoardBalancingPayments = false;
                CashierClosureIsVisible = false;
                ApplicationError = false;
                OptionScreenIsVisible = false;
                MessageBoxError = false;
                CartViewIsVisible = true;
                OrderModeColor = IsNotReadOnly ? "#4267B2" : "#FFCDCDCD";
                IsLoading = false;
            }
        }
    }
}
