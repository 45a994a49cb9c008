/*
 * Computes the cashier-balancing (closing) figures and drives the service-charge step that comes
 * before an order check is closed. Both balancing calculators group the non-cancelled current
 * sales by payment form and sum their values net of discount. Only the cash form also absorbs the
 * opening, supply, withdrawal and change totals. The results are appended to
 * CashierBalancingPayments or CashierBalancingCustomerCreditPayments, which the selection, masking
 * and parsing methods then read and update as the operator types counted amounts.
 * FillServiceCharges asks the service-charge service for candidate charges and then either
 * auto-selects one, shows the selection panel or closes the check directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Refit;
using System.Globalization;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        #region Calcular baropneamento de caixa

        /// <summary>
        /// Builds one balancing entry per distinct PaymentFormId found in the non-cancelled sales,
        /// then adds or creates the cash entry. Example: cash sales of 100, opening 50, supply 20,
        /// withdrawal 30 and total change 5 give a cash RegisteredValue of 100 + 50 + 20 - 30 - 5 =
        /// 135. Entries are appended to CashierBalancingPayments, which is not cleared here, and
        /// that same collection is returned.
        /// </summary>
        private IEnumerable<CashierBalancePaymentFormModel> CashierBalancingPaymentFormsCalculate(double cashOpeningValue, double cashSupplyTotalValue, double cashWithdrawalTotalValue)
        {
            // Percorrendo todas as vendas para somar o troco
            var sales = new List<SalePaymentFormModel>();

            var formSalesIds = new List<Guid>();

            // Change handed back across all non-cancelled sales; it is later taken out of the cash
            // entry only, since change leaves the drawer as cash.
            var changeTotalSum = 0.00;
            // The cash payment form is recognised by its name containing "DINHEIRO" in any letter
            // case. It is used to create a cash entry when no sale was paid in cash.
            var cashPayment = OperationState.PaymentForms.Where(payment => payment.Name.ToUpper().Contains("DINHEIRO")).FirstOrDefault();
            if (OperationState.CurrentSales?.Count > 0)
            {
                // Cancelled sales contribute neither to the change total nor to any payment-form
                // sum.
                var salesNotCanceleds = OperationState.CurrentSales.Where(n => !n.IsCancelled);
                foreach (var sale in salesNotCanceleds)
                {
                    changeTotalSum = changeTotalSum + sale.ChangeValue;
                    foreach (var formSale in sale.PaymentForms)
                    {
                        // Verificando se os formID ainda nao existe
                        if (!formSalesIds.Contains(formSale.PaymentFormId))
                        {
                            formSalesIds.Add(formSale.PaymentFormId);
                        }

                        // The discount is subtracted in place on the sale's own payment-form
                        // object before it is collected, so RegisteredValue sums net amounts.
                        formSale.Value -= formSale.DiscountValue;
                        sales.Add(formSale);
                    }
                }

                // Percorrer a lista de ids dos payments e baixa as vendas em um único model
                foreach (var formSaleId in formSalesIds)
                {
                    // Each distinct payment form gets a fresh Id; PaymentFormId ties the entry
                    // back to the sales that used that form.
                    var paymentFormModel = new CashierBalancePaymentFormModel
                    {
                        Id = Guid.NewGuid(),
                        PaymentFormId = formSaleId
                    };

                    // Quem são essas vendas?
                    foreach (var sale in sales)
                    {
                        if (sale.PaymentFormId == formSaleId)
                        {
                            // The name comes from the last matching sale; every id in formSalesIds
                            // came from at least one sale, so a name is always set here.
                            paymentFormModel.PaymentFormName = sale.Name;
                            paymentFormModel.RegisteredValue += sale.Value;
                        }
                    }
                    // Devido que o calculo sempre soma com o valor das sangrias e troco e nao guarda o valor original (para funcionar na tela de fechamento)
                    // Consumi o valor primeito e depois disso o sistema deixa de subitrair os valores
                    if (paymentFormModel.PaymentFormName.ToUpper().Contains("DINHEIRO"))
                    {
                        // Only the cash entry is adjusted: the opening and supplies add to the
                        // drawer, while withdrawals and change given take from it.
                        paymentFormModel.RegisteredValue +=
                            (cashOpeningValue
                                + cashSupplyTotalValue)
                                - cashWithdrawalTotalValue
                                - changeTotalSum;
                    }

                    // The entry is added once all of its sales have been summed, so the list holds
                    // a single row per payment form.
                    CashierBalancingPayments.Add(paymentFormModel);
                }

                // Nao existir vendas com valor DINHEIRO e existir abertura e/ou sangrias
                if (!sales.Any(n => n.Name.ToUpper().Contains("DINHEIRO")) && cashPayment != null)
                {
                    // Sales exist, but none were paid in cash, so a cash row is still needed to
                    // hold the opening, supply and withdrawal balance. Change is not subtracted
                    // here.
                    var paymentFormModel = new CashierBalancePaymentFormModel
                    {
                        Id = Guid.NewGuid(),
                        PaymentFormName = cashPayment.Name,
                        PaymentFormId = cashPayment.Id ?? Guid.Empty,
                        RegisteredValue = cashOpeningValue
                                + cashSupplyTotalValue
                                - cashWithdrawalTotalValue
                    };
                    CashierBalancingPayments.Add(paymentFormModel);
                }
            }
            // Nao existe venda e existir abertura e/ou sangrias
            else if (cashPayment != null)
            {
                // With no current sales at all, the cash row carries only opening plus supply
                // minus withdrawal. Example: 50 + 20 - 30 = 40.
                var paymentFormModel = new CashierBalancePaymentFormModel
                {
                    Id = Guid.NewGuid(),
                    PaymentFormName = cashPayment.Name,
                    PaymentFormId = cashPayment.Id ?? Guid.Empty,
                    RegisteredValue = cashOpeningValue
                                + cashSupplyTotalValue
                                - cashWithdrawalTotalValue
                };
                CashierBalancingPayments.Add(paymentFormModel);
            }

            // Returns the shared property, so any entries already in it are returned along with
            // the new ones.
            return CashierBalancingPayments;
        }
        /// <summary>
        /// Same grouping as the regular calculation, but over
        /// OperationState.CurrentSalesCustomerCredit, appending to
        /// CashierBalancingCustomerCreditPayments. It differs in two ways: the cash row has only
        /// the change total subtracted, with no opening, supply or withdrawal, and no cash row is
        /// created when no sale used cash. With no customer-credit sales, nothing is added.
        /// </summary>
        private IEnumerable<CashierBalancePaymentFormModel> CashierBalancingCustomerCreditPaymentFormsCalculate()
        {
            // Percorrendo todas as vendas para somar o troco
            var sales = new List<SalePaymentFormModel>();

            var formSalesIds = new List<Guid>();

            var changeTotalSum = 0.00;

            if (OperationState.CurrentSalesCustomerCredit?.Count > 0)
            {
                var salesNotCanceleds = OperationState.CurrentSalesCustomerCredit.Where(n => !n.IsCancelled);
                foreach (var sale in salesNotCanceleds)
                {
                    changeTotalSum = changeTotalSum + sale.ChangeValue;
                    foreach (var formSale in sale.PaymentForms)
                    {
                        // Verificando se os formID ainda nao existe
                        if (!formSalesIds.Contains(formSale.PaymentFormId))
                        {
                            formSalesIds.Add(formSale.PaymentFormId);
                        }

                        formSale.Value -= formSale.DiscountValue;
                        sales.Add(formSale);
                    }
                }

                // Percorrer a lista de ids dos payments e baixa as vendas em um único model
                foreach (var formSaleId in formSalesIds)
                {
                    var paymentFormModel = new CashierBalancePaymentFormModel
                    {
                        Id = Guid.NewGuid(),
                        PaymentFormId = formSaleId
                    };

                    // Quem são essas vendas?
                    foreach (var sale in sales)
                    {
                        if (sale.PaymentFormId == formSaleId)
                        {
                            paymentFormModel.PaymentFormName = sale.Name;
                            paymentFormModel.RegisteredValue += sale.Value;
                        }
                    }
                    if (paymentFormModel.PaymentFormName.ToUpper().Contains("DINHEIRO"))
                    {
                        // Example: cash receipts of 80 with 10 in change give a registered cash
                        // value of 70.
                        paymentFormModel.RegisteredValue -= changeTotalSum;
                    }

                    CashierBalancingCustomerCreditPayments.Add(paymentFormModel);
                }
            }

            return CashierBalancingCustomerCreditPayments;
        }
        /// <summary>
        /// Builds a new state that keeps only the terminal, the two cashier closures, the
        /// collaborator, the cashier opening and the company. Every other member is left at its
        /// default value.
        /// </summary>
        private OperationStateModel PreResetOperationState()
            => new()
            {
                Pos = OperationState.Pos,
                CurrentCashierClosure = OperationState.CurrentCashierClosure,
                CurrentCashierClosureCustomerCredit = OperationState.CurrentCashierClosureCustomerCredit,
                CurrentCollaborator = OperationState.CurrentCollaborator,
                CurrentCashierOpening = OperationState.CurrentCashierOpening,
                Company = OperationState.Company
            };

        /// <summary>
        /// Remembers which balancing row the operator tapped and opens the numeric keyboard for it.
        /// ExecuteTreatmentValueCommand writes into this row.
        /// </summary>
        private void ExecuteSelectPayment(CashierBalancePaymentFormModel cashierBalancePayment)
        {
            SelectBalancingPaymentForm = cashierBalancePayment;
            ShowKeyBoardBalancingPayments = true;
        }
        /// <summary>
        /// Requires SelectBalancingPaymentForm to be set by ExecuteSelectPayment first; the typed
        /// text is stored as a masked money string.
        /// </summary>
        public void ExecuteTreatmentValueCommand(string value)
        {
            SelectBalancingPaymentForm.ReportedValueString = MaskedMoney(value);
        }
        /// <summary>
        /// Clears every row's selection and rewrites its display string from the numeric
        /// ReportedValue. The "pt-BR" culture is used, so decimals appear with a comma.
        /// </summary>
        public void ExecuteTreatmentValuesCommand()
        {
            foreach (var cashierBalancePayment in CashierBalancingPayments)
            {
                cashierBalancePayment.PaymentSelected = false;
                // A new CultureInfo is created on each pass of the loop.
                cashierBalancePayment.ReportedValueString = cashierBalancePayment.ReportedValue.ToString(new CultureInfo("pt-BR"));
            }
        }
        /// <summary>
        /// Copies each row's typed string back into the numeric ReportedValue and clears the
        /// current selection.
        /// </summary>
        private void FillsReportedValues()
        {
            SelectBalancingPaymentForm = null;
            foreach (var cashierBalancePayment in CashierBalancingPayments)
            {
                cashierBalancePayment.PaymentSelected = false;
                // Rows whose string is null, empty or only spaces keep their previous
                // ReportedValue.
                if (cashierBalancePayment.ReportedValueString != null && cashierBalancePayment.ReportedValueString.Trim() != string.Empty)
                {
                    cashierBalancePayment.ReportedValue = Convert.ToDouble(cashierBalancePayment.ReportedValueString);
                }
            }
        }
        /// <summary>
        /// Produces register-style money entry in which digits fill in from the right, with the
        /// last two being cents. Examples: "5" gives 0.05, "1234" gives 12.34, and "0,123" becomes
        /// "0123", then "123", giving 1.23.
        /// </summary>
        private string MaskedMoney(string value)
        {
            string wait;

            // Separators are stripped first, so a previously formatted value plus a new digit
            // becomes one plain digit string.
            wait = value.Replace(",", "").Replace(".", "");
            // Padding to three digits guarantees at least one whole-number digit plus two cent
            // digits, which also keeps Substring(0, 1) in range.
            wait = wait.PadLeft(3, '0');
            // Drops a single leading zero once the string is longer than three characters, so the
            // padded zeros do not pile up as more digits are typed.
            if (wait.Length > 3 & wait.Substring(0, 1) == "0")
            {
                wait = wait.Substring(1, wait.Length - 1);
            }

            // Dividing by 100 turns the trailing two digits into cents.
            var count = Convert.ToDouble(wait) / 100;

            // "{0:N}" uses the current culture with two decimals and group separators.
            return string.Format("{0:N}", count);
        }
        /// <summary>
        /// Marks only the rows sharing the selected row's PaymentFormId as selected, then loads
        /// that row's text into TypedValue. An empty string shows as "0". Does nothing when no row
        /// is selected.
        /// </summary>
        private void ExecuteAddBalancingPayment()
        {
            //Seleciona a forma de pagamento
            if (SelectBalancingPaymentForm != null)
            {
                //Foreach payment
                foreach (var cashierBalancePayment in CashierBalancingPayments)
                {
                    //compara os id's
                    cashierBalancePayment.PaymentSelected = cashierBalancePayment.PaymentFormId == SelectBalancingPaymentForm.PaymentFormId;
                }
                //Insere o valor na caixa de texto
                TypedValue = string.IsNullOrEmpty(SelectBalancingPaymentForm.ReportedValueString)
                    ? "0"
                    : SelectBalancingPaymentForm.ReportedValueString;
            }
        }
        #endregion

        #region Propriedades

        public string ParameterId
        {
            get => _parameterId;
            set
            {
                // SetProperty updates the field, and the explicit RaisePropertyChanged that
                // follows notifies bindings again. The same pattern is repeated in every property
                // below.
                SetProperty(ref _parameterId, value);
                RaisePropertyChanged(() => ParameterId);
            }
        }
        /// <summary>
        /// Passa o estado para ativo/inativo se o verificador de estados está ativo ou não
        /// </summary>
        public bool IsNotForSale
        {
            get => _isNotForSale;
            set
            {
                SetProperty(ref _isNotForSale, value);
                RaisePropertyChanged(() => IsNotForSale);
            }
        }
        public MvxAsyncCommand<bool> ConfirmSale { get; }
        public MvxAsyncCommand ConfirmServiceCharge { get; }
        /// <summary>
        /// Identifica se o botão para efetuar a venda está ativo ou não
        /// </summary>
        public bool ConfirmSaleEnabled
        {
            get => _confirmSaleEnabled;
            set
            {
                SetProperty(ref _confirmSaleEnabled, value);
                RaisePropertyChanged(() => ConfirmSaleEnabled);
            }
        }
        public bool ConfirmServiceChargeEnabled
        {
            get => _confirmServiceChargeEnabled;
            set
            {
                SetProperty(ref _confirmServiceChargeEnabled, value);
                RaisePropertyChanged(() => ConfirmServiceChargeEnabled);
            }
        }
        /// <summary>
        /// Identifica se o erro mostrado na tela de detalhamento da venda(NFC-e/SAT) é para venda finalizada ou não
        /// </summary>
        public bool ErrorSaleComplete
        {
            get => _errorSaleComplete;
            set
            {
                SetProperty(ref _errorSaleComplete, value);
                RaisePropertyChanged(() => ErrorSaleComplete);
            }
        }
        /// <summary>
        /// Identifica a mensagem que nao é caixa para o pdv
        /// </summary>
        public string MessageNotForSale
        {
            get => _messageNotForSale;
            set
            {
                SetProperty(ref _messageNotForSale, value);
                RaisePropertyChanged(() => MessageNotForSale);
            }
        }
        /// <summary>
        /// Identifica a mensagem de erro de cancelamento do sat 
        /// </summary>
        public string MessageSatCancel
        {
            get => _messageSatCancel;
            set
            {
                SetProperty(ref _messageSatCancel, value);
                RaisePropertyChanged(() => MessageSatCancel);
            }
        }
        /// <summary>
        /// Identifica a mensagem de erro para mesa/calcão/senha
        /// </summary>
        public string MessageTableError
        {
            get => _messageTableError;
            set
            {
                SetProperty(ref _messageTableError, value);
                RaisePropertyChanged(() => MessageTableError);
            }
        }
        /// <summary>
        /// Identifica o vendas que foram selecionadas para detalhamento
        /// </summary>
        public SaleModel SelectSale
        {
            get => _selectSale;
            set
            {
                // A null or cancelled sale cannot be selected; both cases store null. The
                // confirm-sale availability is re-evaluated after either assignment.
                if (value != null && !value.IsCancelled)
                {
                    SetProperty(ref _selectSale, value);
                    CanExecuteConfirmSale();
                }
                else
                {
                    SetProperty(ref _selectSale, null);
                    CanExecuteConfirmSale();
                }
                RaisePropertyChanged(() => SelectSale);
            }
        }

        /// <summary>
        /// Armazena a taxa de serviço selecionada para o pedido
        /// </summary>
        public ServiceChargeModel SelectServiceCharge
        {
            get => _selectServiceCharge;
            set
            {
                SetProperty(ref _selectServiceCharge, value);
                RaisePropertyChanged(() => SelectServiceCharge);
                // Changing the chosen charge re-evaluates whether the confirm-service-charge
                // command can run.
                CanExecuteServiceCharge();
            }
        }

        /// <summary>
        /// Todas as vendas realizadas no caixa
        /// </summary>
        public CustomObservableCollection<SaleModel> LastSales
        {
            get => _lastSales;
            set
            {
                SetProperty(ref _lastSales, value);
                RaisePropertyChanged(() => LastSales);
            }
        }

        public CustomObservableCollection<ServiceChargeModel> ServiceCharges
        {
            get => _serviceCharges;
            set
            {
                SetProperty(ref _serviceCharges, value);
                RaisePropertyChanged(() => ServiceCharges);
            }
        }

        public CustomObservableCollection<OrderCheckFilterModel> OrderCheckFilter
        {
            get => _orderCheckFilter;
            set
            {
                SetProperty(ref _orderCheckFilter, value);
                RaisePropertyChanged(() => OrderCheckFilter);
            }
        }

        public double TipToWaiterValue
        {
            get => _tipToWaiterValue;
            set
            {
                SetProperty(ref _tipToWaiterValue, value);
                RaisePropertyChanged(() => TipToWaiterValue);
            }
        }


        #endregion

        /// <summary>
        /// Closes the order check first and only then hides the service-charge panel.
        /// </summary>
        public async Task ExecuteConfirmServiceCharge()
        {
            await CloseOrderCheck();
            ServiceChargeIsVisible = false;
        }
        /// <summary>
        /// Decides how a service charge is applied before closing. isMultiple covers the selected
        /// order checks together via CartItemsOrderCheckMap; otherwise the single current order
        /// check is used. In each path, charges with no positive CalculatedValue lead straight to
        /// CloseOrderCheck.
        /// </summary>
        public async Task FillServiceCharges(bool isMultiple = false)
        {
            var orderCheck = OperationState.CurrentOrderChecksSelected;
            // Sum of discounts across the selected checks; it is null when no checks are selected
            // and then passed on as 0.
            var discount = orderCheck?.Sum(n => n.DiscountValue);
            if (isMultiple)
            {
                // Verifica se existe algum item elegível a taxa de serviço selecionado
                if (CartItemsOrderCheckMap.Any(i =>
                    i.ApplyServiceCharge == true && i.IsCanceled != true
                                                 && i.ProductIsCompositionMember == false))
                {
                    // Called only when at least one item applies a service charge and is neither
                    // cancelled nor a composition member; otherwise the check closes without a
                    // charge.
                    var serviceCharges = await _serviceChargeService.CalculatesOrdersServiceCharge(
                        CartItemsOrderCheckMap.ToList(),
                        discount.GetValueOrDefault(), OperationState.ServiceCharges.ToList());

                    // At least one positive charge is required before the list is replaced and
                    // shown.
                    if (serviceCharges.Any(n => n.CalculatedValue > 0))
                    {
                        ServiceCharges?.Clear();
                        serviceCharges.ForEach(ServiceCharges.Add);

                        // More than two candidates always open the selection panel. Otherwise the
                        // entry at index 1 is selected automatically and the check is closed when
                        // its ProductId matches a loaded product; failing that, the panel is
                        // shown.
                        if (ServiceCharges.Count > 2)
                        {
                            ServiceChargeIsVisible = true;
                        }
                        else if (ServiceCharges[1].ProductId != null && OperationState.AllProducts.Any(n => n.Id == ServiceCharges[1].ProductId))
                        {
                            SelectServiceCharge = ServiceCharges[1];
                            await CloseOrderCheck();
                        }
                        else
                        {
                            ServiceChargeIsVisible = true;
                        }
                    }
                    else
                    {
                        await CloseOrderCheck();
                    }
                }
                else
                {
                    await CloseOrderCheck();
                }
            }
            else
            {
                // Single-check path: the check's own items and DiscountValue are sent to
                // CalculatesServiceCharge.
                var items = OperationState.CurrentOrderCheck.Items?.ToList();
                List<ServiceChargeModel> serviceCharges;
                if (items?.Count > 0)
                {
                    serviceCharges = await _serviceChargeService.CalculatesServiceCharge(items,
                        OperationState.CurrentOrderCheck.DiscountValue, OperationState.ServiceCharges.ToList());
                }
                else
                {
                    // With no items there is nothing to charge. Closing by customer name first
                    // prepares the "Fechamento" message with the check title and hides both
                    // keyboards before closing.
                    if(CloseOrderCheckByCustomerName)
                    {
                        SetOrderCheckTitle();
                        IsLoading = false;
                        TypedMessage = "Fechamento " + OrderCheckTitle;
                        ApplicationError = true;
                        DigitVisible = false;
                        AlphaDigitVisible = false;
                        await CloseOrderCheck();
                    }
                    else
                    {
                        await CloseOrderCheck();
                    }
                    // Both branches have already closed the check, so the charge evaluation below
                    // is skipped.
                    return;
                }

                // Same outcome as the multiple-check path: more than two candidates open the
                // panel, a matching product at index 1 is applied automatically, and otherwise the
                // panel is shown. With no positive charge, the check closes directly.
                if (serviceCharges.Any(n => n.CalculatedValue > 0))
                {
                    ServiceCharges?.Clear();
                    serviceCharges.ForEach(ServiceCharges.Add);

                    if (ServiceCharges.Count > 2)
                    {
                        ServiceChargeIsVisible = true;
                    }
                    else if (ServiceCharges[1].ProductId != null && OperationState.AllProducts.Any(n => n.Id == ServiceCharges[1].ProductId))
                    {
                        SelectServiceCharge = ServiceCharges[1];
                        await CloseOrderCheck();
                    }
                    else
                    {
                        ServiceChargeIsVisible = true;
                    }
                }
                else
                {
                    await CloseOrderCheck();
                }
            }
        }
    }
}
