/*
 * Runs the cashier's cash movements from the numeric keypad panels: supply, withdrawal, cashier
 * opening and the start of cashier closure. A Prepare method resets the keypad and shows its
 * panel. The confirm method then turns TypedValue into a model, prints a slip through
 * _posPrinterService and, only if printing succeeds, saves the record and OperationState
 * concurrently before running the sync manager. A failed print stops the flow in ShowPrintError
 * with the panel still open. All steps read and write the shared OperationState; the withdrawal
 * limit is derived from its opening, supplies, withdrawals and reloaded sales.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Balance.Application;
using Draberix.Erp.Hub.Model;
using Draberix.Fiscal.Application;
using Draberix.OrderCheck.Application;
using Draberix.Printer.Application;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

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
        #region Properties

        public MvxAsyncCommand ConfirmObservation { get; }

        /// <summary>
        /// Cash in the drawer as last computed by CalculateTotalMoney; it is the upper bound for a
        /// withdrawal.
        /// </summary>
        public double TotalValueMoney { get; set; }

        /// <summary>
        /// Set by CanExecuteConfirmObservation whenever the observation text is re-evaluated.
        /// </summary>
        public bool ConfirmObservationEnabled
        {
            get => _confirmObservationEnabled;
            set
            {
                SetProperty(ref _confirmObservationEnabled, value);
                RaisePropertyChanged(() => ConfirmObservationEnabled);
            }
        }

        #endregion

        #region Panel Confirm Observation Screen Output

        /// <summary>
        /// Stores the most recent supply as a sale record plus the current OperationState. An empty
        /// CurrentSupplies makes Last() throw, which lands in the catch and is only logged.
        /// </summary>
        private async Task SaveSupplier()
        {
            try
            {
                // Started before awaiting GetSupply so the state write overlaps the supply lookup;
                // it is awaited together with the sale save below.
                var operationTask = _operationStateService.SaveOperationState(OperationState);
                
                SaleModel suplly = await _saleService.GetSupply(OperationState.CurrentSupplies.Last(), OperationState.Company, OperationState.CurrentCashierOpening, OperationState.MovementTypes);
                suplly.PointOfSaleVersion = _operationState.Pos.PosVersion;
                // The record key carries the supply count, e.g. the third supply of the session is
                // saved as "suplier_3".
                var saveSupplyTask = _saleService.SaveSale(suplly, $"suplier_{OperationState.CurrentSupplies.Count}");

                // Both writes must finish before the sync manager runs so it picks up the saved
                // records.
                await Task.Run(() => Task.WhenAll(operationTask, saveSupplyTask)).ConfigureAwait(false);
                // Missing company or POS values fall back to Guid.Empty, 0 or false instead of
                // throwing.
                await Task.Run(() => _syncManagerService.RunSyncManager(OperationState.Company.Id ?? Guid.Empty, OperationState.Company.SimplifiedId ?? 0, false, true, OperationState.Pos.IsNfceInstalled ?? false, OperationState.Pos.IntCode ?? 0).ConfigureAwait(false)).ConfigureAwait(false);

                // Panels are hidden only on success; the catch leaves OptionScreenIsVisible as it
                // was.
                SupplyIsVisible = false;
                OptionScreenIsVisible = false;
                IsLoading = false;
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, OperationState.Pos.Code, "SupplierViewModel.SaveSupplier()");

                SupplyIsVisible = false;
                IsLoading = false;
            }
        }

        /// <summary>
        /// The title follows the first visible panel in the order supply, withdrawal, opening, and
        /// otherwise falls back to closing. The option screen stays open so the operator sees the
        /// message. Anything already added to OperationState before printing is left in place.
        /// </summary>
        private void ShowPrintError()
        {
            IsLoading = false;
            Title = SupplyIsVisible
                ? "Suprimento"
                : WithdrawalIsVisible
                    ? "Sangria"
                    : CashierOpeningIsVisible
                        ? "Abertura de caixa"
                        : "Fechamento de caixa";
            TypedMessage = "Erro na impressão \n Impressora sem comunicação.";
            OptionScreenIsVisible = true;
        }

        /// <summary>
        /// Clears the keypad and recomputes the keypad and confirm button states for a fresh supply
        /// entry.
        /// </summary>
        private void SupplyPrepare()
        {
            ApplicationError = false;

            TypedValue = "";
            ConfirmButtonText = "Confirmar";
            SupplyIsVisible = true;
            CanExecuteAddNumberCommand();
            CanExecuteBackspaceCommand();
            CanExecuteConfirmOperationCommand();
        }

        #endregion

        #region Panel Observation Screen

        /// <summary>
        /// Same save-then-sync sequence as SaveSupplier, keyed by withdrawal count. Observation is
        /// cleared only on success, so a failed save keeps the typed text.
        /// </summary>
        private async Task SaveWithdrawal()
        {
            try
            {
                var operationStateTask = _operationStateService.SaveOperationState(OperationState);

                SaleModel withdrawal = await _saleService.GetWithdrawal(OperationState.CurrentWithdrawals.Last(), OperationState.CurrentCashierOpening, OperationState.Company, OperationState.MovementTypes);
                withdrawal.PointOfSaleVersion = _operationState.Pos.PosVersion;
                var saveWithdrawalTask = _saleService.SaveSale(withdrawal, $"withdrawal_{OperationState.CurrentWithdrawals.Count}");

                await Task.Run(() => Task.WhenAll(operationStateTask, saveWithdrawalTask)).ConfigureAwait(false);
                await Task.Run(() => _syncManagerService.RunSyncManager(OperationState.Company.Id ?? Guid.Empty, OperationState.Company.SimplifiedId ?? 0, false, true, OperationState.Pos.IsNfceInstalled ?? false, OperationState.Pos.IntCode ?? 0).ConfigureAwait(false)).ConfigureAwait(false);

                WithdrawalIsVisible = false;
                ObservationScreen = false;
                IsLoading = false;
                OptionScreenIsVisible = false;
                Observation = "";

            }
            catch (Exception ex)
            {
                _logService.LogException(ex, OperationState.Pos.Code, "WithdrawalViewModel.SaveWithdrawal()");
                WithdrawalIsVisible = false;
                ObservationScreen = false;
                IsLoading = false;
                OptionScreenIsVisible = false;
            }
        }
        
        /// <summary>
        /// The withdrawal is appended before printing because its position in CurrentWithdrawals is
        /// printed as the slip number. It is saved only when the print call returns true.
        /// </summary>
        private async Task ExecuteConfirmObservation()
        {
            // Non-numeric text yields 0, e.g. "abc" becomes a withdrawal of 0. Parsing uses the
            // current culture.
            double dTypedValue = double.TryParse(TypedValue, out dTypedValue)
                ? Convert.ToDouble(TypedValue)
                : 0;

            IsLoading = true;
            // The short delay yields so the loading indicator can render before the work starts.
            await Task.Delay(5);

            // A null list is replaced so the Add and Count calls below work.
            if (OperationState.CurrentWithdrawals == null)
            {
                OperationState.CurrentWithdrawals = new List<WithdrawalModel>();
            }

            // MovementDate comes from the opening, so the withdrawal is booked to the opening's
            // business day, while EmissionDate is the actual UTC time.
            var withdrawal = new WithdrawalModel
            {
                Id = Guid.NewGuid(),
                CashierOpeningId = OperationState.CurrentCashierOpening.Id,
                CompanyId = OperationState.Company.SimplifiedId ?? 0,
                MovementDate = OperationState.CurrentCashierOpening.MovementDate,
                EmissionDate = DateTime.UtcNow,
                PointOfSaleId = OperationState.CurrentCashierOpening.PointOfSaleId,
                Observation = Observation,
                Value = dTypedValue,
                OperatorId = OperationState.CurrentCollaborator.Id ?? Guid.Empty
            };

            OperationState.CurrentWithdrawals.Add(withdrawal);

            await Task.Delay(5);
            // Count is read after the Add, so the first withdrawal of a session prints as number
            // 1.
            if (!await _posPrinterService.PrintWithdrawal(withdrawal, OperationState.Company, OperationState.Pos, OperationState.CurrentCollaborator, OperationState.CurrentWithdrawals.Count, OperationState.CurrentCashierOpening))
            {
                ShowPrintError();
                return;
            }

            // SaveWithdrawal catches its own exceptions, so SetDefaultScreen runs whether the save
            // worked or not.
            await SaveWithdrawal();
            SetDefaultScreen();
        }

        public void CanExecuteConfirmObservation()
        {
            // The trimmed text must be longer than 5 characters: "troco" (5) keeps the button
            // disabled, "troco." (6) enables it. Null also disables it.
            ConfirmObservationEnabled = !(Observation is null) && Observation.Trim().Length > 5;
        }

        /// <summary>
        /// Returns true only when the typed value is positive, the drawer total is positive and the
        /// value does not exceed the total. Example: total 150, typed 150 gives true; typed 200
        /// gives false.
        /// </summary>
        public async Task<bool> CalculateTotalMoney()
        {
            double dTypedValue = double.TryParse(TypedValue, out dTypedValue)
                ? Convert.ToDouble(TypedValue)
                : 0;

            var cashierOpeningValue = OperationState.CurrentCashierOpening.Value;
            var cashSupplyTotalValue = OperationState.CurrentSupplies?.Sum(n => n.Value) ?? 0;
            var cashWithdrawalTotalValue = OperationState.CurrentWithdrawals?.Sum(n => n.Value) ?? 0;
            // Computes the drawer total from the opening, supplies and withdrawals plus cash
            // sales.
            double totalValueMoney = await CashierBalancingPaymentForms(cashierOpeningValue, cashSupplyTotalValue, cashWithdrawalTotalValue);

            TotalValueMoney = totalValueMoney;

            return (totalValueMoney - dTypedValue >= 0) && totalValueMoney > 0 && dTypedValue > 0;
        }

        /// <summary>
        /// Reloads sales and sums each payment form over the non-cancelled ones. The form whose
        /// name contains "DINHEIRO" (compared in upper case) adds its takings. Example: opening
        /// 100, supplies 50, withdrawals 30, cash sales 200, change 20 gives 200 + 150 - 30 - 20 =
        /// 300. Without a cash form the result is 100 + 50 - 30 = 120.
        /// </summary>
        private async Task<double> CashierBalancingPaymentForms(double cashOpeningValue, double cashSupplyTotalValue,
            double cashWithdrawalTotalValue)
        {
            var salePaymentList = new List<SalePaymentFormModel>();
            var idList = new List<Guid>();
            double changeTotalValue = 0;
            double valueResult = 0;
            bool foundMoney = false;

            await LoadFillSales(false, false);

            if (OperationState.CurrentSales?.Count > 0)
                if(OperationState.CurrentSales.Any(n => n.IsCancelled == false))
                {
                    foreach (var item in OperationState.CurrentSales.Where(n => n.IsCancelled == false))
                    {
                        // Change is summed over all non-cancelled sales, whatever form they were
                        // paid with, and is subtracted only in the cash branch.
                        changeTotalValue += item.ChangeValue;
                        foreach (var payment in item.PaymentForms)
                        {
                            // idList keeps each payment form once, in first-seen order.
                            if (!idList.Contains(payment.PaymentFormId))
                                idList.Add(payment.PaymentFormId);

                            salePaymentList.Add(payment);
                        }
                    }

                    foreach (var id in idList)
                    {
                        var paymentForm = new CashierBalancePaymentFormModel() { Id = Guid.NewGuid(), PaymentFormId = id };

                        foreach (var item in salePaymentList)
                        {
                            if (item.PaymentFormId == id)
                            {
                                // The name is taken from the last matching payment.
                                paymentForm.PaymentFormName = item.Name;
                                paymentForm.RegisteredValue += item.Value;
                            }
                        }

                        if (paymentForm.PaymentFormName.ToUpper().Contains("DINHEIRO"))
                        {
                            foundMoney = true;
                            // If several forms match, each overwrites valueResult, so the last one
                            // in idList wins.
                            valueResult = paymentForm.RegisteredValue + (cashOpeningValue + cashSupplyTotalValue) - cashWithdrawalTotalValue - changeTotalValue;
                        }
                    }
                    if (foundMoney == false)
                    {
                        valueResult = cashOpeningValue + cashSupplyTotalValue - cashWithdrawalTotalValue;
                    }
                }
                else
                {
                    valueResult = cashOpeningValue + cashSupplyTotalValue - cashWithdrawalTotalValue;
                }
            else
            {
                valueResult = cashOpeningValue + cashSupplyTotalValue - cashWithdrawalTotalValue;
            }

            // CurrentSales is emptied after the calculation, so later code that needs sales must
            // load them again.
            OperationState.CurrentSales = new List<SaleModel>();
            return valueResult;
        }

        private async Task WithdrawalPrepare()
        {
            ApplicationError = false;
            WithdrawalIsVisible = true;
            ConfirmButtonText = "Confirmar";
            TypedValue = "";
            CanExecuteAddNumberCommand();
            CanExecuteBackspaceCommand();

            // TypedValue was just cleared and parses to 0, so this always starts with confirm
            // disabled while still refreshing TotalValueMoney.
            ConfirmOperationEnabled = await CalculateTotalMoney();
        }

     
        #endregion

        #region Panel Cash Screen Output

        /// <summary>
        /// Starts a new session: the previous cashier state is wiped, and a new opening is built
        /// from the typed amount and saved. The view data is then reloaded on the main thread.
        /// </summary>
        private async Task ExecuteConfirmCashOpening()
        {
            try
            {
                double dTypedValue = double.TryParse(TypedValue, out dTypedValue)
                                    ? Convert.ToDouble(TypedValue)
                                    : 0;

                IsLoading = true;
                await Task.Delay(5);

                // Runs before the opening is created, so sales, supplies, withdrawals and cart
                // items of the previous session are discarded.
                ResetCashierValuesOperationState();
                OperationState.CurrentCashierOpening = new CashierOpeningModel
                {
                    Id = Guid.NewGuid(),
                    OperatorId = OperationState.CurrentCollaborator.Id ?? Guid.Empty,
                    OpeningDateTime = DateTime.UtcNow,
                    CompanyId = OperationState.Company.SimplifiedId ?? 0,
                    MovementDate = DateTime.Now.Date,
                    PointOfSaleId = OperationState.Pos.Id ?? Guid.Empty,
                    Status = CashierOpeningModel.CashierStatus.Open,
                    Value = dTypedValue
                };

                // A zero opening skips the slip entirely and goes straight to saving.
                if (dTypedValue > 0)
                {
                    if (!await _posPrinterService.PrintCashierOpening(OperationState.CurrentCashierOpening, OperationState.Company, OperationState.Pos, OperationState.CurrentCollaborator))
                    {
                        IsLoading = false;
                        ShowPrintError();
                        return;
                    }
                }

                await SaveCashierOpening().ConfigureAwait(false);
                var dispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
                // Not awaited: the method returns before LoadData has run on the main thread.
                Task.Run(() => dispatcher.ExecuteOnMainThreadAsync(() =>
                {
                    LoadData();
                }, true)).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, OperationState.Pos?.Code, "CashOpeningViewModel.ExecuteConfirmCashOpening()");
                CashierOpeningIsVisible = false;
                IsLoading = false;
                OptionScreenIsVisible = false;
            }
        }

        /// <summary>
        /// Saves the opening and the state concurrently, then syncs. The mode is set before saving
        /// so the persisted state already reflects it.
        /// </summary>
        private async Task SaveCashierOpening()
        {
            try
            {
                SaleModel cashierOpenning;

                cashierOpenning = await _saleService.GetCashierOpening(OperationState.CurrentCashierOpening, OperationState.Company, OperationState.MovementTypes);
                cashierOpenning.PointOfSaleVersion = _operationState.Pos.PosVersion;
                // Chooses between order-check and selling mode from IsOrderMode.
                OperationState.Status = OperationState.IsOrderMode
                    ? OperationStateStatus.OrderCheckMode
                    : OperationStateStatus.SellingMode;
                var saveCashierOpeningTask = _saleService.SaveSale(cashierOpenning, "cashierOpenning");
                var operationStateTask = _operationStateService.SaveOperationState(OperationState);

                await Task.Run(() => Task.WhenAll(operationStateTask, saveCashierOpeningTask)).ConfigureAwait(false);
                await Task.Run(() => _syncManagerService.RunSyncManager(OperationState.Company.Id ?? Guid.Empty, OperationState.Company.SimplifiedId ?? 0, false, true, OperationState.Pos.IsNfceInstalled ?? false, OperationState.Pos.IntCode ?? 0).ConfigureAwait(false)).ConfigureAwait(false);

                // With the cashier now open, the menu label offers closing; the label text begins
                // with a space.
                OpenOrCloseCash = OperationState.CurrentCashierOpening.Status == CashierOpeningModel.CashierStatus.Open ? " Fechamento de caixa" : " Abertura de caixa";
                OpenCashier = false;
                CashierOpeningIsVisible = false;
                OptionScreenIsVisible = false;
                IsLoading = false;
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, OperationState.Pos.Code, "CashOpeningViewModel.SaveCashierOpening()");
                CashierOpeningIsVisible = false;
                OptionScreenIsVisible = false;
                IsLoading = false;
            }
        }

        /// <summary>
        /// Replaces each cashier collection with a new empty instance rather than null, so later
        /// Sum, Last and Count calls on them work. The order-check view and totals are refreshed
        /// only when the order-check panel is hidden; RefreshValues runs without being awaited.
        /// </summary>
        public void ResetCashierValuesOperationState()
        {
            OperationState.CurrentCashierOpening = new CashierOpeningModel();
            OperationState.CurrentCashierClosure = new CashierClosureModel();
            OperationState.CurrentCashierClosureCustomerCredit = new CashierClosureModel();
            OperationState.CurrentSales = new List<SaleModel>();
            OperationState.CurrentSupplies = new List<SupplyModel>();
            OperationState.CurrentWithdrawals = new List<WithdrawalModel>();
            OperationState.CurrentChange = 0;
            OperationState.CartItems?.Clear();

            if (!OrderCheckIsVisible)
            {
                RefreshOrderCheckView();
                Task.Run(() => RefreshValues().ConfigureAwait(false)).ConfigureAwait(false);
            }
        }

        private void CashierOpeningPrepare()
        {
            IsLoading = false;
            MessageBoxError = false;
            ApplicationError = false;
            CashierOpeningIsVisible = true;
            // Confirm starts enabled because a zero opening amount is accepted.
            ConfirmOperationEnabled = true;
            ConfirmButtonText = "Confirmar";
            TypValue = 0;
            PaymentTypValue = 0;
            AddSellPriceTypValue = 0;
            TypedIntValue = "";
            AddNumberEnabled = true;
            CanExecuteAddNumberCommand();
            CanExecuteBackspaceCommand();
            CanExecuteConfirmOperationCommand();
        }

        #endregion

        #region Close Cash

        #region Properties

        /// <summary>
        /// Payment forms listed during closure; ConfirmClosure copies them into the closure record.
        /// </summary>
        public CustomObservableCollection<CashierBalancePaymentFormModel> CashierBalancingPayments
        {
            get => _cashierBalancingPayments;
            set
            {
                SetProperty(ref _cashierBalancingPayments, value);
                RaisePropertyChanged(() => CashierBalancingPayments);
            }
        }

        public CustomObservableCollection<CashierBalancePaymentFormModel> CashierBalancingCustomerCreditPayments
        {
            get => _cashierBalancingCustomerCreditPayments;
            set
            {
                SetProperty(ref _cashierBalancingCustomerCreditPayments, value);
                RaisePropertyChanged(() => CashierBalancingCustomerCreditPayments);
            }
        }

        /// <summary>
        /// Every assignment runs AddBalancingPayment right away, even when the same form is
        /// selected again.
        /// </summary>
        public CashierBalancePaymentFormModel SelectBalancingPaymentForm
        {
            get => _cashierBalancingPayment;
            set
            {
                SetProperty(ref _cashierBalancingPayment, value);

                AddBalancingPayment.Execute();
            }
        }

        public string TextPaymentFormsExists
        {
            get => _textPaymentFormsExists;
            set
            {
                SetProperty(ref _textPaymentFormsExists, value);
                RaisePropertyChanged(() => TextPaymentFormsExists);
            }
        }

        public bool ShowKeyBoardBalancingPayments
        {
            get => _showKeyBoardBalancingPayments;
            set
            {
                SetProperty(ref _showKeyBoardBalancingPayments, value);
                RaisePropertyChanged(() => ShowKeyBoardBalancingPayments);
            }
        }

        /// <summary>
        /// Marks the second step of closure. Once true, the next confirm closes the cashier instead
        /// of showing values again.
        /// </summary>
        public bool ConfirmationReportedValue
        {
            get => _confirmationReportedValue;
            set
            {
                SetProperty(ref _confirmationReportedValue, value);
                RaisePropertyChanged(() => ConfirmationReportedValue);
            }
        }

        #endregion

        #region Commands

        public MvxCommand AddBalancingPayment { get; }
        public MvxCommand<CashierBalancePaymentFormModel> SelectPayment { get; set; }
        public MvxCommand<string> TreatmentValueCommand { get; set; }
        public MvxCommand TreatmentValuesCommand { get; set; }
        public MvxAsyncCommand ConfirmTotalPaymentForm { get; }

        #endregion

        #region Command Functions

        /// <summary>
        /// Two-step closure. The first call fills in the reported values and sets
        /// ConfirmationReportedValue; a later call goes to ConfirmClosure.
        /// </summary>
        private async Task ExecuteConfirmTotalPaymentForm()
        {
            IsLoading = true;
            await Task.Delay(5);
            // With no payment forms the closure goes ahead with no confirmation step. A null list
            // skips this branch, because null < 1 is false.
            // A second confirm, once the reported values are shown, closes the cashier.
            if (_cashierClosure.CashierBalancingPaymentForms?.Count < 1 || ConfirmationReportedValue)
            {
                await ConfirmClosure();
                return;
            }

            FillsReportedValues();
            IsLoading = false;
            ConfirmationReportedValue = true;
            await Task.Delay(5);
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Copies the balancing lists into the closure records and stores them in OperationState.
        /// It then takes a snapshot through PreResetOperationState and prints the closure from that
        /// snapshot. Saving happens only after a successful print.
        /// </summary>
        private async Task ConfirmClosure()
        {
            IsLoading = true;
            await Task.Delay(5);

            FillsReportedValues();

            // ToList copies the collections, so later edits to the bound collections do not change
            // the stored closure.
            _cashierClosure.CashierBalancingPaymentForms = CashierBalancingPayments.ToList();
            _cashierClosureCustomerCredit.CashierBalancingCustomerCreditPaymentForms = CashierBalancingCustomerCreditPayments.ToList();

            // Movement types are looked up by code; a missing code leaves Guid.Empty.
            _cashierClosure.MovementTypeId = OperationState.MovementTypes.Find(n => n.Code == "104")?.Id ?? Guid.Empty;
            _cashierClosureCustomerCredit.MovementTypeId = OperationState.MovementTypes.Find(n => n.Code == "204")?.Id ?? Guid.Empty;

            OperationState.CurrentCashierClosure = _cashierClosure;
            OperationState.CurrentCashierClosureCustomerCredit = _cashierClosureCustomerCredit;

            // The snapshot is kept in _oldOperationState, so printing reads this copy rather than
            // the live state.
            _oldOperationState = PreResetOperationState();

            if (!await _posPrinterService.PrintCashierClosure(_oldOperationState.Company,
                _oldOperationState.Pos, _oldOperationState.CurrentCollaborator,
                _oldOperationState.CurrentCashierOpening, _oldOperationState.CurrentCashierClosure, 
                _oldOperationState.CurrentCashierClosureCustomerCredit))
            {
                ShowPrintError();
                return;
            }

            await SaveCashierBalancing();
        }

        #endregion

        #endregion
    }
}
