/*
 * Sets up the cashier closure screen and the sales data it summarises. LoadFillSales fetches the
 * sales and either splits them by IsCredit into OperationState's two current-sales lists, or, when
 * preparing, derives the order and sale counters from them. CashierClosurePrepare recomputes
 * payment totals and builds closure item rows from whatever those lists hold. It then clears TEF
 * transactions, hands the operation state to the save service and re-enables the keypad and
 * confirm button. ExecuteConfirmValuePayment copies the typed keypad value into the selected
 * balancing payment form.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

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
        #region METHODS
        private async Task CashierClosurePrepare()
        {
            this.MessageBoxError = false;
            this.ApplicationError = false;
            // Both payment collections are emptied before the totals are recalculated, so the
            // totals start from nothing.
            this.CashierBalancingPayments?.Clear();
            this.CashierBalancingCustomerCreditPayments?.Clear();

            await CalculateTotalFormsOfPayment();
            await CalculateTotalFormsOfPaymentCustomerCredit();

            // An empty string means payment rows exist; otherwise the given text is shown in place
            // of the payment list.
            this.TextPaymentFormsExists = this.CashierBalancingPayments.Count > 0 ? "" : "Sem movimento fiscal";
            // With no sales, the closure gets null rather than an empty list, which is the same
            // result CashierBalancingItems gives on an exception.
            _cashierClosure.ItemsCashierClosure = OperationState.CurrentSales != null && OperationState.CurrentSales?.Count > 0 ?
                                                CashierBalancingItems(false) : null;
            _cashierClosureCustomerCredit.ItemsCashierClosure = OperationState.CurrentSalesCustomerCredit != null && OperationState.CurrentSalesCustomerCredit?.Count > 0 ?
                                                CashierBalancingItems(true) : null;

            // Creating the list first means the Clear below always leaves an empty list, never
            // null, in the saved state.
            if (OperationState.CurrentPaymentsTefTransactions == null)
            {
                OperationState.CurrentPaymentsTefTransactions = new List<LogTefTransactionModel>();
            }

            OperationState.CurrentPaymentsTefTransactions?.Clear();

            // The save call runs on a thread-pool thread through Task.Run.
            await Task.Run(() => _operationStateService.SaveOperationState(this.OperationState).ConfigureAwait(false)).ConfigureAwait(false);

            this.CashierClosureIsVisible = true;
            this.ConfirmOperationEnabled = true;
            this.IsLoading = false;
            this.ConfirmButtonText = "Confirmar";
            this.TypedValue = "";
            this.AddNumberEnabled = true;

            // The keypad, backspace and confirm commands are re-evaluated so the buttons reflect
            // the flags just set.
            this.AddNumber.RaiseCanExecuteChanged();
            this.CanExecuteBackspaceCommand();
            this.CanExecuteConfirmOperationCommand();
        }

        public async Task LoadFillSales(bool isCashierClosureCustomerCredit = false, bool prepare = false)
        {
            var vendas = await _saleService.GetOperationStateSales();

            if (vendas != null)
            {
                // Non-credit sales either set the counters (prepare) or replace CurrentSales;
                // credit sales only replace CurrentSalesCustomerCredit. A null result from the
                // service leaves the state unchanged.
                if (!isCashierClosureCustomerCredit)
                {
                    var sales = vendas.Where(n => !n.IsCredit).ToList();

                    if (prepare)
                    {
                        // For example, with 3 sales and 2 orders whose last listed order code is
                        // 15, LastCooOrder is 15, LastCooSale is 3 and CurrentSaleId is 5. With no
                        // sales, the values are 0, 1 and 1. Last takes the final order in list
                        // order, not the highest code.
                        OperationState.LastCooOrder = sales.Any()
                        ? sales.Any(n => n.IsOrder) ? sales.Last(n => n.IsOrder).OperationOrderCode.GetValueOrDefault() : 0
                        : 0;
                        OperationState.LastCooSale = sales.Any() ? sales.Count(n => !n.IsOrder) : 1;
                        OperationState.CurrentSaleId = sales.Any() ? sales.Count : 1;
                    }
                    else
                    {
                        // A new list replaces the old one, so sales from a previous load are
                        // dropped.
                        OperationState.CurrentSales = new List<SaleModel>();
                        sales.ForEach(OperationState.CurrentSales.Add);
                    }
                }
                else
                {
                    OperationState.CurrentSalesCustomerCredit = new List<SaleModel>();
                    vendas.Where(n => n.IsCredit).ToList().ForEach(OperationState.CurrentSalesCustomerCredit.Add);
                }
            }
        }

        private async Task ExecuteConfirmValuePayment()
        {
            ShowKeyBoardBalancingPayments = false;

            // Task.FromResult only wraps the assignment; nothing asynchronous happens here.
            await Task.FromResult(this.SelectBalancingPaymentForm.ReportedValueString = TypedValue);

        }

        /// <summary>
        /// Items from non-cancelled sales are merged per classification, product, unit price and
        /// combo flag. For example, two lines of one product at 5.00 with quantities 1 and 2 become
        /// one row with quantity 3 and the summed total. The same product at another price stays a
        /// separate row.
        /// </summary>
        private List<ItemCashierClosure> CashierBalancingItems(bool isCustomerCredit)
        {
            List<SaleItemModel> currentSaleItems = new List<SaleItemModel>();
            try
            {
                if (isCustomerCredit)
                {
                    foreach (var sale in OperationState.CurrentSalesCustomerCredit.Where(n => !n.IsCancelled))
                    {
                        currentSaleItems.AddRange(sale.Items);;
                    }

                    // The credit branch returns here, so the code after it handles only ordinary
                    // sales.
                    return currentSaleItems.GroupBy(s => new
                    {
                        MarketingClassificationId = s.MarketingClassificationId,
                        ProductId = s.ProductId,
                        SellValue = s.SellValue,
                        s.IsCombo
                    })
                    .Select(y => new ItemCashierClosure
                    {
                        Description = string.IsNullOrEmpty(y.FirstOrDefault()?.ProductShortName) ? y.FirstOrDefault()?.ProductName : y.FirstOrDefault()?.ProductShortName,
                        Quantity = y.Sum(x => x.Quantity),
                        SellValue = y.FirstOrDefault()?.SellValue ?? 0,
                        TotalValue = y.Sum(t => t.TotalValue),
                        IsCombo = y.FirstOrDefault()?.IsCombo ?? false,
                        RootMarketingClassificationName = string.IsNullOrEmpty(y.FirstOrDefault()?.RootMarketingClassificationName)
                                                                ? string.IsNullOrEmpty(OperationState.AllProducts.FirstOrDefault(n => n.Id == y.FirstOrDefault()?.ProductId)?.RootMarketingClassificationName)
                                                                                        ? OperationState.AllProducts.FirstOrDefault(n => n.Id == y.FirstOrDefault()?.ProductId)?.MarketingClassificationName
                                                                                        : OperationState.AllProducts.FirstOrDefault(n => n.Id == y.FirstOrDefault()?.ProductId)?.RootMarketingClassificationName
                                                                : y.FirstOrDefault()?.RootMarketingClassificationName
                    })
                    .GroupBy(n => n.RootMarketingClassificationName)
                    .SelectMany(d => d).ToList();
                }
                // This loop mirrors the credit branch but reads CurrentSales.
                foreach (var sale in OperationState.CurrentSales.Where(n => !n.IsCancelled))
                {
                    currentSaleItems.AddRange(sale.Items);
                }

                return currentSaleItems.GroupBy(s => new
                {
                    MarketingClassificationId = s.MarketingClassificationId,
                    ProductId = s.ProductId,
                    SellValue = s.SellValue,
                    s.IsCombo
                })
                .Select(y => new ItemCashierClosure
                {
                    Description = string.IsNullOrEmpty(y.FirstOrDefault()?.ProductShortName) ? y.FirstOrDefault()?.ProductName : y.FirstOrDefault()?.ProductShortName,
                    Quantity = y.Sum(x => x.Quantity),
                    SellValue = y.FirstOrDefault()?.SellValue ?? 0,
                    TotalValue = y.Sum(t => t.TotalValue),
                    IsCombo = y.FirstOrDefault()?.IsCombo ?? false,
                    RootMarketingClassificationName = string.IsNullOrEmpty(y.FirstOrDefault()?.RootMarketingClassificationName)
                                                                ? string.IsNullOrEmpty(OperationState.AllProducts.FirstOrDefault(n => n.Id == y.FirstOrDefault()?.ProductId)?.RootMarketingClassificationName)
                                                                                        ? OperationState.AllProducts.FirstOrDefault(n => n.Id == y.FirstOrDefault()?.ProductId)?.MarketingClassificationName
                                                                                        : OperationState.AllProducts.FirstOrDefault(n => n.Id == y.FirstOrDefault()?.ProductId)?.RootMarketingClassificationName
                                                                : y.FirstOrDefault()?.RootMarketingClassificationName
                })
                .GroupBy(n => n.RootMarketingClassificationName)
                .SelectMany(d => d).ToList();
            }
            catch (System.Exception)
            {
                // Any failure while building the rows yields null instead of a partial list.
                return null;
            }
        }
        #endregion
    }
}
