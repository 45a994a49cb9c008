/*
 * Drives the cart screen's NFC-e contingency flow, the outcome of a cloud payment, sale reprinting
 * and several display toggles. PrepareContingencyNfCe fills the current sale with a locally
 * generated access key and QR code. EffectiveContingencyNFce queues that sale in the contingency
 * store and prints it. SendContingencyNfCeSales later replays queued sales through the fiscal
 * service, saving and syncing each success and then removing the successes from the queue.
 * OperationState carries the current sale, consumer, receipt counter and pending count between
 * these steps, and UpdateNfCeContingencySales keeps the menu flag in step with that count.
 */
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Core.Helpers;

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
        /// Receives the cloud payment outcome and an NSU. On failure it leaves the
        /// payment-in-progress state, sets the failure flag, restores the POS title and hands a
        /// Code 0 result to TryAgainSaleComplete, which treats it as unsuccessful
        /// (SendContingencyNfCeSales treats Code 1 as success). On success it shows an approval
        /// alert for about two seconds, stores the NSU and then confirms the operation.
        /// </summary>
        public async void ExecutePaymentCommand(bool paymentTransactionCloudHubResult, string nsu)
        {
            // The stored NSU and the warning are cleared first, so a failed result leaves no NSU
            // from an earlier transaction behind.
            NsuPaymentTransactionCloud = "";
            WarningPaymentTransactionCloudIsVisible = false;
            if (!paymentTransactionCloudHubResult)
            {
                InProcessOfPaymentTransactionCloud = false;
                _processPaymentCloudFailed = true;
                Title = "POS_" + OperationState.Pos.Code;
                IsLoading = false;
                TryAgainSaleComplete(new FiscalResult
                {
                    Code = 0,
                    ErrorMessage = "Erro ao efetuar pagamento através da Stone Connect!",
                    Message = "Erro ao efetuar pagamento através do da Stone Connect!"
                });
            }
            else
            {
                AlertMessage = "Transação aprovada!\n aguarde a finalização do cupom!";
                // Raises the temporary alert on a pool thread, and the two one-second sleeps below
                // keep it visible for about two seconds before it is cleared.
                await Task.Factory.StartNew(() =>
                {
                    return TemporaryAlert = true;
                }).ConfigureAwait(false);
                for (int i = 0; i < 2; i++)
                {
                    Thread.Sleep(1000);
                }
                // The NSU is stored only after the pause and just before confirmation, so the
                // confirm step sees the approved transaction's NSU.
                NsuPaymentTransactionCloud = nsu;
                TemporaryAlert = false;
                // ExecuteConfirmOperationCommand touches bound UI state, so it is dispatched
                // through the MvvmCross main-thread dispatcher instead of running on the current
                // pool thread.
                await Task.Run(() => Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(async () => await ExecuteConfirmOperationCommand())).ConfigureAwait(false);
            }
        }
                
        public MvxAsyncCommand CancelWarningPrePaymentCommand { get; }
        /// <summary>
        /// Cancels a pending pre-transaction at the cloud payment API for this POS's bound device
        /// and address, then returns the screen to the plain payment entry view with an empty typed
        /// value.
        /// </summary>
        private async Task ExecuteCancelWarningPrePaymentCommand()
        {
            IsLoading = true;

            // The cancel call is awaited before any visibility is reset, so the payment screen
            // does not reopen while the remote cancel is still running.
            await _paymentTransactionCloudApiService.CancelPreTransaction(OperationState.Pos.BindedPosId, _paymentTransactionCloudId, OperationState.Pos.PaymentModeIpAddress, OperationState.Company.SimplifiedId?.ToString());

            MessageBoxError = false;
            InProcessOfPaymentTransactionCloud = false;
            WarningPaymentTransactionCloudIsVisible = false;
            PaymentConfirmedIsVisible = false;
            MoneyChangeSuggestionsIsVisible = false;
            ChoosePaymentIsVisible = false;
            ChoosePaymentTermIsVisible = false;
            PaymentIsVisible = true;
            TypedValue = "";

            // Re-evaluates whether the go-to-payment command can run now that the in-progress flag
            // and the typed value have been cleared.
            CanExecuteGoToPaymentCommand();
            IsLoading = false;
        }
        
        /// <summary>
        /// Bound to the menu entry for resending contingency sales. UpdateNfCeContingencySales sets
        /// it from the pending count.
        /// </summary>
        public bool NfCeContingencySalesIsEnable
        {
            get => _nfceContingencySalesIsEnable;
            set => SetProperty(ref _nfceContingencySalesIsEnable, value);
        }
        public MvxAsyncCommand ReprocessNfFCeContingencySalesCommand { get; }
              
        /// <summary>
        /// With reprocessAll true, it sends every queued sale, and only when the cached pending
        /// count is above zero. Otherwise it clears the prompt state and sends one batch of at most
        /// 10. For example, with 25 queued sales and reprocessAll false, 10 are attempted and at
        /// least 15 stay queued.
        /// </summary>
        private async Task ReprocessNfCeContingencySales(bool reprocessAll = false)
        {
            if (reprocessAll)
            {
                if (OperationState.NfCeContingencySalesCount > 0)
                {
                    await SendContingencyNfCeSales(reprocessAll);
                }
            }
            else
            {
                TypedMessage = "";
                ApplicationError = false;
                // Sets the backing field directly, so the menu is marked closed without raising a
                // change notification for it.
                _isRightMenuOpen = false;
                IsLoading = false;

                await SendContingencyNfCeSales(reprocessAll).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Closes the permission, loading and popup states and then only shows the pending-notes
        /// question. The actual sending is done through ReprocessNfCeContingencySales.
        /// </summary>
        private async Task ExecuteReprocessNfCeContingencySalesCommand()
        {
            OperatorPermissionIsVisible = false;
            IsLoading = false;
            IsPopupOpen = false;
            ApplicationError = false;

            await ShowAlertNfCeContingencySales();
        }

        /// <summary>
        /// Enables the resend option only while OperationState reports at least one queued
        /// contingency sale.
        /// </summary>
        public void UpdateNfCeContingencySales()
        {
            NfCeContingencySalesIsEnable = OperationState.NfCeContingencySalesCount > 0 ? true : false;
        }

        /// <summary>
        /// Turns the current sale into a contingency NFC-e without contacting the fiscal service.
        /// It generates the access key for the next receipt number, stores the QR code and inquiry
        /// address, zeroes the tax values and marks the return as contingency.
        /// </summary>
        private async Task PrepareContingencyNfCe(FiscalResult result)
        {
            result.NfceReturn = new Fiscal.Application.Model.FiscalNfceReturn();

            // When no inquiry address is set yet, a fixed default is written into the operation
            // state, so later sales reuse it.
            if (OperationState.CurrentNfceQrCodeAddressForInquiry == null)
            {
                OperationState.CurrentNfceQrCodeAddressForInquiry = "https://Producao.nfce.fazenda.uf.gov.br/qrcode";
            }

            // The key is generated for CurrentNfceReceiptNumber + 1, and the counter is
            // incremented only further down. For example, with the counter at 150, the key is
            // built for 151 and the counter then becomes 151, so key and counter agree.
            result.NfceReturn.ChaveAcesso = await _nfCeContingencyService.GenerateAccessKey(9, OperationState.Company.DocumentNumber, OperationState.Company.MainAddress.StateCode, OperationState.CurrentNfceReceiptSeries, OperationState.CurrentNfceReceiptNumber + 1);
            result.NfceReturn.UrlConsultaNFCe = OperationState.CurrentNfceQrCodeAddressForInquiry;

            result.NfceReturn.QrCode = await _nfCeContingencyService.ReturnQrCodeString(result.NfceReturn.ChaveAcesso, "", "", OperationState.CurrentNfceQrCodeAddressForInquiry);

            // The sale shares this same return object, so the contingency flag and protocol set
            // below through the sale also appear on result.NfceReturn.
            OperationState.CurrentSale.NfceReturn = result.NfceReturn;
            OperationState.CurrentNfceReceiptNumber++;
            // ICMS, PIS and COFINS are set to zero on the locally issued sale.
            OperationState.CurrentSale.IcmsValue = 0;
            OperationState.CurrentSale.PisValue = 0;
            OperationState.CurrentSale.CofinsValue = 0;
            OperationState.CurrentSale.NfceReturn.Contingencia = true;
            OperationState.CurrentSale.NfceReturn.ProtocoloAut = "000";
            OperationState.CurrentSale.AccessKey = result.NfceReturn.ChaveAcesso;

            OperationState.IsCurrentSaleInContingency = true;
            if (!string.IsNullOrEmpty(OperationState.Pos.PasswordConfig.ToString()))
            {
                // Generates the next order password from the POS configuration and the list
                // already used. The last entry is formatted to three digits, so 7 becomes "007". A
                // null list leaves PasswordOrder null.
                OperationState.PasswordsUsed = await _passwordService.GeneratePassword(OperationState.Pos.PasswordConfig, OperationState.PasswordsUsed);
                OperationState.CurrentSale.PasswordOrder = OperationState.PasswordsUsed?.LastOrDefault().ToString("000");
            }
            OperationState.CurrentSale.PasswordOrder = OperationState.PasswordsUsed?.LastOrDefault().ToString("000");
            // Copies the consumer's CPF/CNPJ and name onto the sale, so the queued record keeps
            // them after the current consumer is cleared.
            OperationState.CurrentSale.CpfCnpj = OperationState.CurrentConsumer?.CpfCnpj;
            OperationState.CurrentSale.Name = OperationState.CurrentConsumer?.Name;
        }

        /// <summary>
        /// Finishes a contingency sale. TEF payments are confirmed first. The sale is then saved to
        /// the contingency queue, the menu flag is refreshed and the sale is printed with the
        /// sale's consumer data.
        /// </summary>
        private async Task EffectiveContingencyNFce()
        {
            // Only payments that carry a TEF NSU need confirmation. Without such a payment, the
            // sale goes straight to the queue.
            if (OperationState.CurrentPayments.Any(n => !string.IsNullOrEmpty(n.TefTransaction?.Nsu)))
            {
                // When TEF confirmation fails, the TEF coupons are cancelled and the operation
                // state is reset. The method returns before anything is queued or printed, so the
                // sale is dropped rather than stored.
                if (!await ExecuteConfirmPaymentTef())
                {
                    WarningMessage = "Venda será cancelada \n Erro na confirmação do pagamento TEF ";
                    WarningAlert = true;
                    await CancelCouponsTef(true);
                   
                    await ResetOperationState();

                    PaymentEditIsVisible = false;
                    PaymentTermEditIsVisible = false;
                    PaymentFinishedIsVisible = true;
                    PaymentConfirmedIsVisible = false;
                    MoneyChangeSuggestionsIsVisible = false;
                    ApplicationTefError = false;
                    IsLoading = false;
                    return;
                }
            }
            IsLoading = true;

            // The save call returns the new queue size, which becomes the pending count behind
            // NfCeContingencySalesIsEnable.
            OperationState.NfCeContingencySalesCount = await _nfCeContingencyService.SaveNfCeContingencySales(OperationState.CurrentSale);
            
            UpdateNfCeContingencySales();

            ApplicationError = false;
            TypedMessage = "";
            QuestionMessage = "";
            // The consumer's CPF/CNPJ and name are filled from the sale only for printing and are
            // cleared again on both the failure path and the success path, so they do not carry
            // over to the next sale.
            OperationState.CurrentConsumer.CpfCnpj = OperationState.CurrentSale.CpfCnpj;
            OperationState.CurrentConsumer.Name = OperationState.CurrentSale.Name;

            if (!await _posPrinterService.PrintSale(OperationState.CurrentSale, OperationState.Company, OperationState.Pos, OperationState.CurrentCollaborator, OperationState.CurrentConsumer, OperationState.CurrentCashierOpening))
            {
                ShowPrintError();
                OperationState.CurrentConsumer.CpfCnpj = null;
                OperationState.CurrentConsumer.Name = null;
                IsLoading = false;
                return;
            }
            OperationState.CurrentConsumer.CpfCnpj = null;
            OperationState.CurrentConsumer.Name = null;
            IsLoading = false;
        }

        /// <summary>
        /// Shows a loading state, waits briefly so it can render, then resends every queued sale
        /// and refreshes the cart values before hiding the loader.
        /// </summary>
        private async Task ShowReprocessNfCeContingencySales()
        {
            IsLoading = true;
            AlertMessage = "Reenviando Notas Pendentes";
            await Task.Delay(5);
            await ReprocessNfCeContingencySales(true);
            await RefreshValues().ConfigureAwait(false);
            IsLoading = false;
        }

        /// <summary>
        /// Only sets up the yes/no prompt: the message shows the pending count, with an exclamation
        /// mark when called for cashier closure, and ApplicationError is set to true to display it.
        /// No sale is sent here.
        /// </summary>
        private async Task ShowAlertNfCeContingencySales(bool isCashierClosure = false)
        {
            IsLoading = false;
            TypedMessage =
                isCashierClosure ?
                string.Format("Existem {0} Notas Pendentes!", OperationState.NfCeContingencySalesCount) :
                string.Format("Existem {0} Notas Pendentes", OperationState.NfCeContingencySalesCount);

            QuestionMessage = "Deseja retransmitir agora ?";
            ApplicationError = true;
            await Task.Delay(1);
        }

        /// <summary>
        /// Replays queued contingency sales in order through the fiscal service. Each success is
        /// saved and synced. The loop stops at the first failure or when
        /// StopProcessFromContingencyNfCeSales is set. Afterwards only the sales that succeeded are
        /// deleted from the queue, and the pending count is updated from the value the delete call
        /// returns.
        /// </summary>
        public async Task SendContingencyNfCeSales(bool reprocessAll = true)
        {
            var conti = await _nfCeContingencyService.GetNfCeContingencySales();
            List<SaleModel> nFCeContingencySalesList = conti?.ToList();

            if (nFCeContingencySalesList.Count > 0)
            {
                var nFCeSalesToDeleteList = new List<SaleModel>();
               
                // When reprocessAll is false, only the first 10 queued sales are attempted.
                var nfCeContingencySalesListTake = !reprocessAll
                    ? nFCeContingencySalesList.Take(10)
                    : nFCeContingencySalesList;
                
                int index = 1;
                // The total is the whole queue size, not the batch size, so a 10-sale batch from a
                // queue of 25 reports 25 as the total.
                int totalPendingSales = nFCeContingencySalesList.Count;
                
                var lastSale = (await _saleService.GetOperationStateSales())?.LastOrDefault();

                // Resent sales continue the index sequence of the stored sales. If the last stored
                // sale has SaleIndex 40, the first resent sale gets 41. With no stored sales,
                // numbering starts at 1.
                index = lastSale != null ? lastSale.SaleIndex + 1 : 1;
                foreach (var sale in nfCeContingencySalesListTake)
                {
                    // The index is assigned before the stop check and advances only on success, so
                    // a failed sale and the next attempted one would share the same number.
                    sale.SaleIndex = index;
                    if (StopProcessFromContingencyNfCeSales)
                    {
                        // The stop flag is cleared when it is honoured, so the next resend run is
                        // not stopped right away.
                        StopProcessFromContingencyNfCeSales = false;
                        break;
                    }
                    sale.EmissionDate = DateTime.Now;
                    // Each queued sale becomes the current sale, with a fresh emission time,
                    // before CompleteSale is called, so the fiscal and save calls below act on it.
                    OperationState.CurrentSale = sale;
                    OperationState.CurrentSale.ServiceChargeId = sale.ServiceChargeId;
                    OperationState.CurrentSale.IbptMessage = sale.IbptMessage;
                    OperationState.CurrentSale.Observation = sale.Observation;
                    OperationState.CurrentSale.ServiceChargeValue = sale.ServiceChargeValue;
                    OperationState.CurrentSale.ServiceChargePercentage = sale.ServiceChargePercentage;
                    var result = await _posFiscalService.CompleteSale(OperationState.Company, OperationState.Pos, sale, OperationState.CurrentConsumer, OperationState.PromotionsDiscount);
                    
                    #region show message caption
                   
                    // Code 1 is the success result: the sale is marked for deletion from the
                    // queue, gets the receipt number, has its fiscal data filled in when a return
                    // exists, and is saved and synced.
                    if (result.Code == 1)
                    {
                        AlertMessage = string.Format("Reenviando Notas Pendentes ({0}/{1})...", index, totalPendingSales);
                        TypedMessage = "";
                        QuestionMessage = "";
                        ApplicationError = false;
                        nFCeSalesToDeleteList.Add(sale);

                        #endregion

                        OperationState.CurrentSale.OperationOrderCode = result.NfceReceiptNumber;

                        if (result.NfceReturn is not null)
                        {
                            OperationState.CurrentSale = await _saleService.FillCompleteFiscalSale(result, OperationState.CurrentSale);
                        }

                        await _saleService.SaveSale(OperationState.CurrentSale, "");

                        // The sync runs on a pool thread but is awaited, so each sale is synced
                        // before the next one is sent.
                        await Task.Run(() => _syncManagerService.RunSyncManager(OperationState.Company.Id ?? Guid.Empty, OperationState.Company.SimplifiedId ?? 0, false, true, OperationState.Pos.IsNfceInstalled ?? false, OperationState.Pos.IntCode ?? 0).ConfigureAwait(false)).ConfigureAwait(false);
                        index++;
                    }
                    else
                    {
                        // The first failure is logged and ends the loop, so that sale and every
                        // later sale stay in the queue for the next attempt.
                        _logService.LogSatSaleError(OperationState.CurrentSale, OperationState.Pos.Code, result.ErrorMessage);
                        break;
                    }
                }

                // Runs after a break too, so sales that succeeded before a failure or a stop are
                // still removed from the queue.
                OperationState.NfCeContingencySalesCount = await _nfCeContingencyService.DeleteNfCeContingencySales(nFCeSalesToDeleteList.ToList());
            }
            // Also runs when the queue is empty, so the menu flag reflects the current count in
            // every case.
            UpdateNfCeContingencySales();
        }
        public MvxCommand<string> ChangePaymentTypedValueCommand { get; set; }

        private bool _moneyChangeSugestionsIsVisible;
        /// <summary>
        /// SetProperty raises a change only when the value differs, and the extra
        /// RaisePropertyChanged also notifies bindings when the same value is set again. The
        /// properties below follow the same pattern.
        /// </summary>
        public bool MoneyChangeSuggestionsIsVisible
        {
            get => _moneyChangeSugestionsIsVisible;
            set
            {
                SetProperty(ref _moneyChangeSugestionsIsVisible, value);
                RaisePropertyChanged(() => MoneyChangeSuggestionsIsVisible);
            }
        }

        private CustomObservableCollection<string> _moneyChangeButtonList;

        public CustomObservableCollection<string> MoneyChangeButtonList
        {
            get => _moneyChangeButtonList;

            set
            {
                SetProperty(ref _moneyChangeButtonList, value);

                RaisePropertyChanged(() => MoneyChangeButtonList);
            }
        }
        /// <summary>
        /// Sets the displayed payment text to the chosen change suggestion and parses it into the
        /// numeric value. double.Parse uses the current culture and throws FormatException on
        /// non-numeric text.
        /// </summary>
        public void ExecuteChangePaymentTypedValueCommand(string moneyChange)
        {
            PaymentTypedValue = moneyChange;

            PaymentTypValue = double.Parse(moneyChange);
        }

        private string _showHideIcon;

        public string ShowHideIcon
        {
            get => _showHideIcon;
            set
            {
                SetProperty(ref _showHideIcon, value);
                RaisePropertyChanged(() => ShowHideIcon);
            }
        }

        public MvxAsyncCommand ShowHideItemsAlreadyAddedToCartCommand { get; }
        /// <summary>
        /// Only while the order check is visible, it swaps the arrow glyph and flips visibility of
        /// the cart items marked as already added. New items are never hidden.
        /// </summary>
        private async Task ExecuteShowHideItemsAlreadyAddedToCartCommand()
        {
            if (OrderCheckIsVisible)
            {
                ShowHideIcon = ShowHideIcon == "\uF0D7" ? "\uF0D8" : "\uF0D7";

                foreach (var item in CartItems)
                {
                    if (item.IsItemAlreadyAdded)
                    {
                        item.IsItemVisible = !item.IsItemVisible;
                    }
                }
            }
            await Task.Delay(1);
        }

        public MvxAsyncCommand ConfirmReprintSale { get; }
        public MvxAsyncCommand ReprintSalesCommand { get; }

        private string _messageNothingForReprint;

        public string MessageNothingForReprint
        {
            get => _messageNothingForReprint;
            set
            {
                SetProperty(ref _messageNothingForReprint, value);
                RaisePropertyChanged(() => MessageNothingForReprint);
            }
        }

        private string _modeReprintText;

        public string ModeReprintText
        {
            get => _modeReprintText;
            set
            {
                SetProperty(ref _modeReprintText, value);
                RaisePropertyChanged(() => ModeReprintText);
            }
        }

        private bool _confirmReprintSaleEnabled;

        public bool ConfirmReprintSaleEnabled
        {
            get => _confirmReprintSaleEnabled;
            set
            {
                SetProperty(ref _confirmReprintSaleEnabled, value);
                RaisePropertyChanged(() => ConfirmReprintSaleEnabled);
            }
        }

        private SaleModel _selectReprintSale;
        /// <summary>
        /// Choosing a sale immediately re-evaluates whether the reprint confirmation button is
        /// enabled.
        /// </summary>
        public SaleModel SelectReprintSale
        {
            get => _selectReprintSale;
            set
            {
                SetProperty(ref _selectReprintSale, value);
                CanExecuteConfirmReprintSale();
                RaisePropertyChanged(() => SelectReprintSale);
            }
        }

        private bool _reprintSalesVisible;

        public bool ReprintSalesVisible
        {
            get => _reprintSalesVisible;
            set
            {
                SetProperty(ref _reprintSalesVisible, value);
                RaisePropertyChanged(() => ReprintSalesVisible);
            }
        }

        /// <summary>
        /// Closes other popups, clears and reloads the recent sales list, sets the search parameter
        /// and picks an empty-list message for order mode or sale mode before showing the reprint
        /// panel.
        /// </summary>
        private async Task ExecuteReprintSalesCommand()
        {
            IsLoading = false;
            IsPopupOpen = false;
            ApplicationError = false;
            LastSales = new CustomObservableCollection<SaleModel>();

            await LoadLastSales(true);
            ParameterId = "Numero";
            MessageNothingForReprint = OperationState.IsOrderMode ? "Não existem pedidos para reimpressão." : "Não existem vendas para reimpressão.";
            ReprintSalesVisible = true;
        }

        /// <summary>
        /// Disables the confirm button before printing, so a second tap cannot start another
        /// reprint. The short delay lets the loading indicator render first.
        /// </summary>
        public async Task ExecuteConfirmReprintSale()
        {
            ConfirmReprintSaleEnabled = false;
            IsLoading = true;
            await Task.Delay(5);

            await EffectiveReprintSale(_selectReprintSale);

            IsLoading = false;
        }
        /// <summary>
        /// Enabled only when the recent sales list has at least one entry and a sale is selected. A
        /// null list counts as empty.
        /// </summary>
        public bool CanExecuteConfirmReprintSale()
        {
            ConfirmReprintSaleEnabled = LastSales?.Count > 0 && SelectReprintSale != null;
            return ConfirmReprintSaleEnabled;
        }

        /// <summary>
        /// Reprints a stored sale with a consumer built from the CPF/CNPJ and name saved on that
        /// sale, not from the current consumer. On a print failure it shows the print error and
        /// stops.
        /// </summary>
        private async Task EffectiveReprintSale(SaleModel sale)
        {
            IsLoading = true;
            ApplicationError = false;
            TypedMessage = "";
            QuestionMessage = "";
            if (!await _posPrinterService.PrintSale(
                sale, 
                OperationState.Company,
                OperationState.Pos,
                OperationState.CurrentCollaborator,
                new ConsumerModel {
                    CpfCnpj = sale.CpfCnpj,
                    Name = sale.Name
                },
                OperationState.CurrentCashierOpening)
            )
            {

                ShowPrintError();
                IsLoading = false;
                return;
            }
            // The takeout items ticket is printed only when the POS option is on and the sale has
            // no OrderId.
            if (OperationState.Pos.PrintTakeoutTicket && string.IsNullOrEmpty(sale.OrderId))
            {
                // Started without being awaited, so the loader is cleared while the ticket may
                // still be printing, and errors from this print are not seen here.
                _ = Task.Run(() =>
                    _posPrinterService.PrintItemsTicket(
                        sale.MovementDate,
                        OperationState.Company.TradingName,
                        OperationState.Pos.Code,
                        OperationState.Pos.PosVersion,
                        OperationState.CurrentCollaborator.OperatorLogin,
                        sale.Items).ConfigureAwait(false)
                ).ConfigureAwait(false);
            }
            IsLoading = false;
        }

        private bool _menuPdvModeIsEnable = true;
        public bool MenuPdvModeIsEnable
        {
            get => _menuPdvModeIsEnable;
            set
            {
                SetProperty(ref _menuPdvModeIsEnable, value);
                RaisePropertyChanged(() => MenuPdvModeIsEnable);
            }
        }

        private bool _pdvMode;
        public bool PdvMode
        {
            get => _pdvMode;
            set
            {
                SetProperty(ref _pdvMode, value);
                RaisePropertyChanged(() => PdvMode);
            }
        }

        private string _pdvModeIcon;
        public string PdvModeIcon
        {
            get => _pdvModeIcon;
            set
            {
                SetProperty(ref _pdvModeIcon, value);
                RaisePropertyChanged(() => PdvModeIcon);
            }
        }

        private string _pdvModeText;
        public string PdvModeText
        {
            get => _pdvModeText;
            set
            {
                SetProperty(ref _pdvModeText, value);
                RaisePropertyChanged(() => PdvModeText);
            }
        }

        private string _pdvModeBackground;
        public string PdvModeBackground
        {
            get => _pdvModeBackground;
            set
            {
                SetProperty(ref _pdvModeBackground, value);
                RaisePropertyChanged(() => PdvModeBackground);
            }
        }

        private string _pdvModeColor;
        public string PdvModeColor
        {
            get => _pdvModeColor;
            set
            {
                SetProperty(ref _pdvModeColor, value);
                RaisePropertyChanged(() => PdvModeColor);
            }
        }

        private bool _productFilterErrorIsVisible;

        public bool ProductFilterErrorIsVisible
        {
            get => _productFilterErrorIsVisible;
            set
            {
                SetProperty(ref _productFilterErrorIsVisible, value);
                RaisePropertyChanged(() => ProductFilterErrorIsVisible);
            }
        }

        public MvxCommand ChangePdvModeCommand { get; private set; }

        /// <summary>
        /// Switches between POS mode and retail mode, updating the background, colour, icon and
        /// label to match. It then writes the new mode into OperationState and saves it, so the
        /// choice is kept.
        /// </summary>
        public void ExecuteChangePdvModeCommand()
        {
            if (PdvMode)
            {
                PdvModeBackground = "Transparent";
                PdvModeColor = "#FF777777";
                // Leaving POS mode sets PdvMode to false and shows the retail label. The other
                // branch sets it to true with the POS label.
                PdvMode = !PdvMode;
                PdvModeIcon = "\uF464";
                PdvModeText = "Modo Varejo";
            }
            else
            {
                PdvModeBackground = "#4267B2";
                PdvModeColor = "#4267B2";
                PdvModeText = "Modo POS ";
                PdvModeIcon = "\uF3FB";
                PdvMode = !PdvMode;
            }

            // The product filter error is hidden on every mode switch.
            ProductFilterErrorIsVisible = false;

            OperationState.PosMode = PdvMode;
            _operationStateService.SaveOperationState(OperationState);
        }

        private bool _hyperlinkAppStoreIsVisible;

        public bool HyperlinkAppStoreIsVisible
        {
            get => _hyperlinkAppStoreIsVisible;
            set
            {
                SetProperty(ref _hyperlinkAppStoreIsVisible, value);
                RaisePropertyChanged(() => HyperlinkAppStoreIsVisible);
            }
        }

        private bool _hyperlinkPlatformIsVisible;

        public bool HyperlinkPlatformIsVisible
        {
            get => _hyperlinkPlatformIsVisible;
            set
            {
                SetProperty(ref _hyperlinkPlatformIsVisible, value);
                RaisePropertyChanged(() => HyperlinkPlatformIsVisible);
            }
        }

        private bool _consummationValueIsVisible;

        public bool ConsummationValueIsVisible
        {
            get => _consummationValueIsVisible;
            set
            {
                SetProperty(ref _consummationValueIsVisible, value);
                RaisePropertyChanged(() => ConsummationValueIsVisible);
            }
        }

        /// <summary>
        /// Looks up the product set as the consumption product among the loaded products. It stays
        /// null when no id is configured or no loaded product matches.
        /// </summary>
        private void GetProductConsummation()
        {
            _productConsummation = OperationState.Company.Parameterization.ProductConsumptionId.HasValue
                ? _allProducts.FirstOrDefault(n => n.Id == OperationState.Company.Parameterization.ProductConsumptionId)
                : null;
        }

        /// <summary>
        /// Recalculates the current order check's consumption value with 0 as the cart amount, and
        /// shows the value only when it is above zero.
        /// </summary>
        private void UpdateConsummationValue()
        {
            OperationState.CurrentOrderCheck.ConsumptionValue = GetUpdatedConsummationValue(OperationState.CurrentOrderCheck, OperationState.CurrentOrderChecks, 0);
            ConsummationValueIsVisible = OperationState.CurrentOrderCheck.ConsumptionValue > 0;
        }

        /// <summary>
        /// Same as UpdateConsummationValue, except the current cart total is passed in, so items
        /// still in the cart count toward the consumption value.
        /// </summary>
        private void UpdateCartConsummationValue()
        {
            OperationState.CurrentOrderCheck.ConsumptionValue = GetUpdatedConsummationValue(OperationState.CurrentOrderCheck, OperationState.CurrentOrderChecks, TotalCartValue);
            ConsummationValueIsVisible = OperationState.CurrentOrderCheck.ConsumptionValue > 0;
        }
    }
}
