/*
 * Drives card (TEF) payments at the point of sale and holds a few bindable operation-reason
 * properties. ExecutePaymentTef charges the last entry of CurrentPayments and, when approved,
 * records one pending log entry in OperationState.CurrentPaymentsTefTransactions and a separate
 * matching one on the payment itself. ExecuteConfirmPaymentTef then confirms those entries and
 * copies them onto CurrentSale.PaymentForms, which PrintTefTransactionCoupons reads. Cancellation
 * goes through ExecuteCancelPrePaymentTef, and CancelCouponsTef keeps both copies of each log
 * entry in step by matching on Nsu. The shared OperationState carries the TEF flags, error message
 * and pending list between these calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Draberix.Payment.Application.Enums;
using Draberix.Payment.Application.Models;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core.Helpers;
using PaymentModel = Draberix.Solus.Pdv.Application.ViewModels.Models.PaymentModel;
using PaymentResult = Draberix.Payment.Application.Models.PaymentResult;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>
        , IObserver<IEnumerable<ProductComboModel>>
        , IObserver<IEnumerable<MarketingClassificationModel>>
        , IObserver<IEnumerable<ProductModel>>
        , IObserver<IEnumerable<PromotionModel>>
        , IObserver<IEnumerable<PrinterModel>>
        , IObserver<IEnumerable<ServiceChargeModel>>
        , INotificationScreen<string>
    {
        #region TEF_Methods

        /// <summary>
        /// When TEF is enabled but the service reported an error, rewrites the error text, shows it
        /// as a warning and turns TEF off in the operation state. The check is case-insensitive
        /// through ToLower. A message that does not mention "serviço" gets a pin pad configuration
        /// hint prefixed. One that does gets instructions appended, ending with a note that the TEF
        /// service is disabled.
        /// </summary>
        void ShowIfTefNotOK()
        {
            if (OperationState.TefIsEnabled && OperationState.TefServiceError)
            {
                if (OperationState.TefServerErrorMessage != null)
                {
                    if (!OperationState.TefServerErrorMessage.ToLower().Contains("serviço"))
                    {
                        OperationState.TefServerErrorMessage = "Verifique a configuração e conexão com o Pin Pad " +
                                                               OperationState.TefServerErrorMessage;
                    }
                    else
                    {
                        OperationState.TefServerErrorMessage += "\n\n" + 
                                                               "Por Favor, verificar as configurações.\n" + 
                                                               "\n" + "Serviço Tef Desabilitado!";
                    }
                    
                }

                // If TefServerErrorMessage was null, the warning is raised with a null message.
                WarningMessage = OperationState.TefServerErrorMessage;
                WarningAlert = true;
                OperationState.TefIsEnabled = false;
            }
            // Whenever the error branch ran, OperationState.TefIsEnabled was just cleared, so the
            // bindable flag always ends false in that case.
            TefIsEnabled = OperationState.TefIsEnabled && !OperationState.TefServiceError;
        }

        /// <summary>
        /// Setting each delegate to null before adding the handler leaves exactly one subscription
        /// per event, however often this is called. Without the reset, repeated calls would stack
        /// duplicate handlers and every TEF message would be handled several times.
        /// </summary>
        void SetSitefRegularActions()
        {
            _paymentTefService.PaymentConfiguration.MessagesFromTef = null;
            _paymentTefService.PaymentConfiguration.MessagesFromTefWithAcknowledge = null;
            _paymentTefService.PaymentConfiguration.GetFieldTefYesOrNo = null;
            _paymentTefService.PaymentConfiguration.MessagesFromTef += ExecuteMessageFromPaymentTef;
            _paymentTefService.PaymentConfiguration.MessagesFromTefWithAcknowledge += ExecuteTefMessageWithAcknowledge;
            _paymentTefService.PaymentConfiguration.GetFieldTefYesOrNo += ExecuteGetTefFieldYesOrNo;
        }

        /// <summary>
        /// Requires CurrentPayments to be non-empty and its last entry to have a Value: Last()
        /// throws on an empty sequence and .Value throws on null. The service result is returned
        /// whether or not the transaction was approved.
        /// </summary>
        async Task<Draberix.Payment.Application.Models.PaymentResult> ExecutePaymentTef()
        {
            var currentPayment = OperationState.CurrentPayments.Last();
            // The payment type comes from the normalized, lowercased payment name. "debito" is
            // tested first, then "credito", then "voucher", which maps to QrCodeTransfer; anything
            // else becomes Other. A name containing both "debito" and "credito" therefore resolves
            // to DebitCard.
            _currentPaymentType = _stringHelper.NormalizeAccentedChars(currentPayment.PaymentTypeName).ToLower()
            .Contains("debito") ? PaymentType.DebitCard : _stringHelper.NormalizeAccentedChars(currentPayment.PaymentTypeName).ToLower().Contains("credito") ? PaymentType.CreditCard : _stringHelper.NormalizeAccentedChars(currentPayment.PaymentTypeName).ToLower().Contains("voucher") ? PaymentType.QrCodeTransfer : PaymentType.Other;
            var amount = (decimal)OperationState.CurrentPayments.Last().Value.Value;
            // Uses the next coupon number as the order code: LastCooOrder + 1 in order mode,
            // otherwise LastCooSale + 1. For example, LastCooSale 41 gives "42". Confirmation and
            // cancellation later send this same code.
            var currentSaleNumberString = (OperationState.IsOrderMode ? OperationState.LastCooOrder + 1 : OperationState.LastCooSale + 1).ToString();
            var operatorString = OperationState.CurrentCollaborator.Name;

            // The confirm command stays disabled after this method returns; nothing here
            // re-enables it.
            ConfirmTefCommandIsEnabled = false;
            PaymentTransaction currentTefTransaction = new Draberix.Payment.Application.Models.PaymentTransaction();
            // The payment runs on the thread pool. The empty transaction created above is replaced
            // by the service's current transaction once StartPayment completes.
            await Task.Run(async () =>
            {
                _currentPaymentResult = await _paymentTefService.StartPayment(_currentPaymentType, amount, currentSaleNumberString, DateTime.Now, operatorString);
                currentTefTransaction = _paymentTefService.GetCurrentTransaction();
            }).ConfigureAwait(false);

            // The result message is shown before the approval check, so declined and cancelled
            // payments are also reported to the operator.
            ProcessTefErrors(_currentPaymentResult);
            if (currentTefTransaction.Approved)
            {
                currentPayment.Nsu = currentTefTransaction.TefUniqueSequentialNumber;
                currentPayment.AdministratorTefName = currentTefTransaction.Administrator.TrimEnd();
                // The shared log list is created lazily on the first approved payment.
                if (OperationState.CurrentPaymentsTefTransactions == null)
                {
                    OperationState.CurrentPaymentsTefTransactions = new List<LogTefTransactionModel>();
                }
                // This entry goes into the shared pending list with status TransactionPending, so
                // CancelCouponsTef can find it if the sale is never confirmed.
                OperationState.CurrentPaymentsTefTransactions.Add(new LogTefTransactionModel()
                {
                    Amount = (double)OperationState.CurrentPayments.Last().Value.Value,
                    TransactionStatus = TefTransactionStatus.TransactionPending,
                    PaymentType = currentTefTransaction.PaymentOption, 
                    OperationOrderCode = currentSaleNumberString,
                    Nsu = currentTefTransaction.TefUniqueSequentialNumber,
                    Administrator = currentTefTransaction.Administrator.TrimEnd(),
                    TaxDateTime = currentTefTransaction.Date,
                    InformedValue = currentTefTransaction.InformedValue, 
                    BillOfSaleClientCopy = currentTefTransaction.BillOfSaleClientCopy, 
                    BillOfSaleStoreCopy = currentTefTransaction.BillOfSaleStoreCopy
                });

                // A second, distinct object with the same values is attached to the payment.
                // Status changes on one are not seen on the other, which is why confirm and cancel
                // update both by matching Nsu.
                OperationState.CurrentPayments.Last().TefTransaction = new LogTefTransactionModel()
                {
                    Amount = (double)OperationState.CurrentPayments.Last().Value.Value,
                    TransactionStatus = TefTransactionStatus.TransactionPending,
                    PaymentType = currentTefTransaction.PaymentOption,
                    OperationOrderCode = currentSaleNumberString,
                    Nsu = currentTefTransaction.TefUniqueSequentialNumber,
                    Administrator = currentTefTransaction.Administrator.TrimEnd(),
                    TaxDateTime = currentTefTransaction.Date,
                    InformedValue = currentTefTransaction.InformedValue, 
                    BillOfSaleClientCopy = currentTefTransaction.BillOfSaleClientCopy, 
                    BillOfSaleStoreCopy = currentTefTransaction.BillOfSaleStoreCopy,
                    
                };
                
                ExecuteMessageFromPaymentTefWithDelay("Transação Confirmada com Sucesso!", true);
                // The state is saved after the pending entry is added, so a restored state still
                // lists the transaction for CheckPendingTransactionsTef to cancel.
                await Task.Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false)).ConfigureAwait(false);
            }

            IsLoading = true;
            return _currentPaymentResult;
        }

        /// <summary>
        /// Confirms every current payment that carries a TEF Nsu, making at most two attempts each.
        /// A code of 1 removes the entry from the shared pending list and marks the payment's copy
        /// done. Any other code marks both copies failed and counts a retry.
        /// </summary>
        async Task<bool> ExecuteConfirmPaymentTef()
        {
            var paymentToBeConfirm = OperationState.CurrentPayments.Where(n => !string.IsNullOrEmpty(n.TefTransaction?.Nsu));
            foreach (var currentPayment in paymentToBeConfirm)
            {
                var error = true;
                var cont = 0;
                do
                {
                    // The false first argument selects confirmation; ExecuteCancelPrePaymentTef
                    // passes true with the same order code and tax date to cancel.
                    var confirmPaymentResult = await _paymentTefService.ConfirmPayment(false, String.Format("{0:000000}", currentPayment.TefTransaction.OperationOrderCode), currentPayment.TefTransaction.TaxDateTime);
                    if (confirmPaymentResult.ReturnMessage.Code == 1)
                    {
                        OperationState.CurrentPaymentsTefTransactions.RemoveAll(n => n.Nsu == currentPayment.TefTransaction.Nsu);
                        currentPayment.TefTransaction.TransactionStatus = TefTransactionStatus.TransactionDone;
                        error = false;
                    }
                    else
                    {
                        currentPayment.TefTransaction.TransactionStatus = TefTransactionStatus.TransactionFailed;
                        OperationState.CurrentPaymentsTefTransactions.FirstOrDefault(n => n.Nsu == currentPayment.TefTransaction.Nsu).TransactionStatus = TefTransactionStatus.TransactionFailed;
                        cont++;
                    }
                } while (error && cont < 2);

                // After two failed attempts cont is 2, the loop ends with error still true, and
                // the method returns false at once. Later payments are then left unconfirmed and
                // PaymentForms is not updated.
                if (error)
                {
                    return false;
                }

            }

            // Copies each payment's log entry onto the sale payment form with the same Id, so
            // receipt printing sees the confirmed transactions. Every payment form needs a
            // CurrentPayments entry with a matching Id.
            foreach (var currentSalePaymentForm in OperationState.CurrentSale.PaymentForms)
            {
                currentSalePaymentForm.TefTransaction = OperationState.CurrentPayments
                .FirstOrDefault(n => n.Id == currentSalePaymentForm.Id)
                .TefTransaction;
            }

            return true;
        }

        /// <summary>
        /// This returns true only when the service accepts the cancel with return code 1; the outcome
        /// is also shown through ProcessTefErrors.
        /// </summary>
        async Task<bool> ExecuteCancelPrePaymentTef(LogTefTransactionModel chosedPaymentToCancel)
        {
            var tefReturn = new PaymentResult();
            var taxDateTime = chosedPaymentToCancel.TaxDateTime;
            // These two fields describe the cancellation in progress while the service call runs;
            // both are cleared once it returns.
            _currentCancelTransaction = chosedPaymentToCancel;
            IsLoading = false;
            ConfirmTefCommandIsEnabled = false;

            await Task.Run(async () =>
            {
                _cancelTransactionProcessOn = true; 
                ExecuteMessageFromPaymentTefWithDelay("Processando...");
                // The tax date was captured before the task starts and is sent along with the
                // order code.
                tefReturn = await _paymentTefService.ConfirmPayment(true, String.Format("{0:000000}", chosedPaymentToCancel.OperationOrderCode), taxDateTime);                
                ProcessTefErrors(tefReturn);
                _cancelTransactionProcessOn = false;
                _currentCancelTransaction = null;
            }).ConfigureAwait(false);

                return tefReturn.ReturnMessage.Code == 1;
        }

        /// <summary>
        /// Returns true only when the name is non-null, TEF is enabled on the view model, the
        /// caller's flag is set, and the normalized lowercase name contains "credito", "debito" or
        /// "voucher". These are the same keywords ExecutePaymentTef uses to pick the card type.
        /// </summary>
        private bool IsTefPaymentForm(bool isTefPaymentForm, string paymentTypeName)
        {
            var isTefForm = false;
            if (paymentTypeName != null && TefIsEnabled && isTefPaymentForm)
            {
                if (
        _stringHelper.NormalizeAccentedChars(paymentTypeName).ToLower()
        .Contains("credito") ||
        _stringHelper.NormalizeAccentedChars(paymentTypeName).ToLower()
        .Contains("debito") ||
        _stringHelper.NormalizeAccentedChars(paymentTypeName).ToLower()
        .Contains("voucher"))
                {
                    isTefForm = true;
                }
            }
            return isTefForm;
        }

        /// <summary>
        /// Maps a service result to an on-screen message. For code 0, a non-zero PinPadError shows
        /// a generic pin pad error instead of the service text. Codes -23 (cancelled by the POS
        /// user) and -22 (cancelled by the customer on the pin pad) use the acknowledge dialog.
        /// Every other code, including 1, shows the service message as a plain notification.
        /// </summary>
        void ProcessTefErrors(PaymentResult paymentResult)
        {
            if (paymentResult.ReturnMessage.Code == 0)
            {
                if (paymentResult.PinPadError != 0)
                {
                    ExecuteMessageFromPaymentTef("Erro no PinPad!");
                    return;
                }
                ExecuteMessageFromPaymentTef(paymentResult.ReturnMessage.Message);
                return;
            }

            if (paymentResult.ReturnMessage.Code == -23)
            {
                ExecuteTefMessageWithAcknowledge("Cancelado pelo Usuário POS!");
                return;
            }

            if (paymentResult.ReturnMessage.Code == -22)
            {
                ExecuteTefMessageWithAcknowledge("Cancelado pelo Cliente no PinPad!");
                return;
            }

            ExecuteMessageFromPaymentTef(paymentResult.ReturnMessage.Message);
        }

        /// <summary>
        /// Returns false for codes -22, -23 and -12, and for code 1 when TextByStore is exactly
        /// empty. For example, code 1 with TextByStore null still returns true, because only ""
        /// counts.
        /// </summary>
        private bool IsNecessaryTryAgain(PaymentResult paymentResult, PaymentTransaction paymentTransaction)
        {
            var serverClose = false;
            if (paymentResult.ReturnMessage.Code == 1 && paymentTransaction.TextByStore == "")
            {
                serverClose = true;
            }
            return paymentResult.ReturnMessage.Code != -22 && paymentResult.ReturnMessage.Code != -23 && paymentResult.ReturnMessage.Code != -12 && !serverClose;
        }

        /// <summary>
        /// Case-insensitive substring test: any non-empty message containing "aprov" or "ativo" is
        /// treated as delayed.
        /// </summary>
        bool IsTefIssuesDelayedToShow(string message)
        {
            if (!string.IsNullOrEmpty(message) && (message.ToLower().Contains("aprov") || message.ToLower().Contains("ativo")))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds PaymentGroups from the given groups according to the configured payment mode. A
        /// TEF mode shows all groups, or only non-TEF groups while the TEF service has an error. A
        /// Stone mode shows only non-TEF groups. No configured mode shows only groups allowing
        /// neither. A configured mode matching neither name leaves the list empty.
        /// </summary>
        void FilterPaymentsTefOptions(List<PaymentFormGroupModel> paymentGroupModels)
        {
            PaymentGroups?.Clear();
            if (OperationState.Pos.IsPaymentModeConfigured.Value)
            {
                if (OperationState.Pos.PaymentModeName.ToLower().Contains("tef"))
                {

                    if (!OperationState.TefServiceError)
                    {
                        paymentGroupModels.ToList()
                            .ForEach(PaymentGroups.Add);
                    }
                    else // On Tef service error, hide the Tef payment groups
                    {

                        paymentGroupModels.Where(n=>n.AllowTef == false)
                           .ToList().ForEach(PaymentGroups.Add);
                    }

                   
                }
                else if (OperationState.Pos.PaymentModeName.ToLower().Contains("stone"))
                {
                    paymentGroupModels.Where(n => n.AllowTef == false)
                    .ToList().ForEach(PaymentGroups.Add);
                }
            }
            else
            {
                paymentGroupModels.Where(n => n.AllowStone == false && n.AllowTef == false)
                    .ToList().ForEach(PaymentGroups.Add);
            }
        }

        /// <summary>
        /// Reads CurrentSale.PaymentForms, so ExecuteConfirmPaymentTef must have copied the
        /// transactions there first. For each TEF payment, the store copy is printed before the
        /// client copy, split into lines on '\n'. The result is true regardless of what the printer
        /// calls do.
        /// </summary>
        async Task<bool> PrintTefTransactionCoupons()
        {
            var result = true;
            var paymentToBeConfirm = OperationState.CurrentSale.PaymentForms.Where(n => !string.IsNullOrEmpty(n.TefTransaction?.Nsu));

            if(paymentToBeConfirm != null && paymentToBeConfirm.Any())
            {
                foreach (var currentPayment in paymentToBeConfirm)
                {
                    if (!string.IsNullOrEmpty(currentPayment?.TefTransaction?.BillOfSaleStoreCopy))
                    {
                        var storeCoupon = currentPayment?.TefTransaction?.BillOfSaleStoreCopy?.Split('\n');
                        if (storeCoupon != null && storeCoupon.Count() > 0)
                        {
                            // The print-error flag is reset before each receipt is sent.
                            _showTefPrintError = false;
                            await _posPrinterService.PrintTefReceipt(storeCoupon?.ToList());
                        }

                    }

                    if (!string.IsNullOrEmpty(currentPayment?.TefTransaction?.BillOfSaleClientCopy))
                    {
                        var clientCoupon = currentPayment?.TefTransaction?.BillOfSaleClientCopy?.Split('\n');
                        if (clientCoupon != null && clientCoupon.Count() > 0)
                        {
                            _showTefPrintError = false;
                            await _posPrinterService.PrintTefReceipt(clientCoupon?.ToList());
                        }    
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// With a payment, cancels only that payment's transaction and updates both its own log
        /// object and the shared entry with the same Nsu. Without one, cancels every shared entry
        /// that is still pending, failed, cancel-pending or cancel-failed. Does nothing when TEF is
        /// disabled on the view model.
        /// </summary>
        async Task CancelCouponsTef(bool isGobackCart = false, PaymentModel payment = null)
        {
            if (TefIsEnabled)
            { 
                if(payment != null)
                {
                    var logPayment = payment.TefTransaction;
                    if (await ExecuteCancelPrePaymentTef(logPayment))
                    {
                        logPayment.TransactionStatus = TefTransactionStatus.CancelDone;
                        // A successful cancel drops the entry from the shared list. A refused one
                        // stays there as CancelPending for a later retry.
                        OperationState.CurrentPaymentsTefTransactions.RemoveAll(n => n.Nsu == logPayment.Nsu);
                    }
                    else
                    {
                        logPayment.TransactionStatus = TefTransactionStatus.CancelPending;
                        OperationState.CurrentPaymentsTefTransactions.FirstOrDefault(n => n.Nsu == logPayment.Nsu).TransactionStatus = TefTransactionStatus.CancelPending;

                    }
                }
                else
                {
                    // The Where is lazy, so it is evaluated for Any and again for the foreach
                    // below.
                    var paymentToBeCanceled = OperationState.CurrentPaymentsTefTransactions.Where(n => n.TransactionStatus == TefTransactionStatus.TransactionPending
                            || n.TransactionStatus == TefTransactionStatus.TransactionFailed || n.TransactionStatus == TefTransactionStatus.CancelPending
                            || n.TransactionStatus == TefTransactionStatus.CancelFailed);
                    // The recovered-sale notice appears only when something is pending and the
                    // caller is not returning to the cart. It is then held for about three
                    // seconds: three one-second sleeps for i = 1, 2, 3.
                    if (paymentToBeCanceled.Any() && isGobackCart == false)
                    {
                        AlertMessage = "Venda recuperada! /n Pagamentos TEF Pendentes serão cancelados ";
                        await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);
                        for (int i = 1; i < 4; i++)
                        {
                            Thread.Sleep(1000);
                        }

                    }
                    isGobackCart = false;
                    TemporaryAlert = false;
                    foreach (var onepaymentToBeCanceled in paymentToBeCanceled)
                    {
                        if (await ExecuteCancelPrePaymentTef(onepaymentToBeCanceled))
                        {
                            onepaymentToBeCanceled.TransactionStatus = TefTransactionStatus.CancelDone;
                        }
                        else
                        {
                            onepaymentToBeCanceled.TransactionStatus = TefTransactionStatus.CancelPending;
                        }
                    }

                    // Only CancelDone entries are removed; CancelPending ones stay so the next
                    // call can try again.
                    OperationState.CurrentPaymentsTefTransactions.RemoveAll(n => n.TransactionStatus == TefTransactionStatus.CancelDone);

                    TemporaryAlert = false;
                } 
                      

            }
        }

        /// <summary>
        /// Used when TEF is enabled in the operation state, to cancel leftover transactions through
        /// the no-payment path, with the recovered-sale notice.
        /// </summary>
        private async Task CheckPendingTransactionsTef()
        {
            if (OperationState.TefIsEnabled)
            {
                await CancelCouponsTef();
            }
        }

        #endregion
        #region Reasons
        /// <summary>
        /// Bindable list of operation reasons. Like the properties below, its setter stores the
        /// value through SetProperty and then raises the change notification explicitly by property
        /// expression.
        /// </summary>
        public List<OperationReasonModel> CurrentOperationReasons
        {
            get
            {
                return _currentOperationReasons;
            }

            set
            {
                this.SetProperty(ref _currentOperationReasons, value);
                RaisePropertyChanged(() => CurrentOperationReasons);
            }
        }
        #endregion

        #region OperationReasonPos
        /// <summary>
        /// Bindable list of POS operation reasons for the sale, following the same setter pattern.
        /// </summary>
        public List<OperationReasonPos> CurrentOperationReasonsPosSale
        {
            get
            {
                return _currentOperationReasonsPosSale;
            }

            set
            {
                this.SetProperty(ref _currentOperationReasonsPosSale, value);
                RaisePropertyChanged(() => CurrentOperationReasonsPosSale);
            }
        }
        #endregion

        #region OperationReason
        /// <summary>
        /// Bindable flags for the operation-reason screen: its visibility and whether its confirm
        /// and select actions are enabled.
        /// </summary>
        public bool OperationReasonIsVisible
        {
            get
            {
                return _operationReasonIsVisible;
            }

            set
            {
                this.SetProperty(ref _operationReasonIsVisible, value);
                RaisePropertyChanged(() => OperationReasonIsVisible);
            }
        }
        public bool ConfirmOperationReasonIsEnabled
        {
            get
            {
                return _confirmOperationReasonIsEnabled;
            }

            set
            {
                this.SetProperty(ref _confirmOperationReasonIsEnabled, value);
                RaisePropertyChanged(() => ConfirmOperationReasonIsEnabled);
            }
        }
        public bool SelectOperationReasonIsEnabled
        {
            get
            {
                return _selectOperationReasonIsEnabled;
            }

            set
            {
                this.SetProperty(ref _selectOperationReasonIsEnabled, value);
                RaisePropertyChanged(() => SelectOperationReasonIsEnabled);
            }
        }
        /// <summary>
        /// Bindable flag named for screens that are not for an operation reason, set through the
        /// same SetProperty pattern.
        /// </summary>
        public bool IsNotForOperationReason
        {
            get
            {
                return _isNotForOperationReason;
            }

            set
            {
                this.SetProperty(ref _isNotForOperationReason, value);
                RaisePropertyChanged(() => IsNotForOperationReason);
            }
        }

        #endregion
    }
}
