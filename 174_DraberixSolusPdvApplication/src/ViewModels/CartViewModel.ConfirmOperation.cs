/*
 * Routes the point-of-sale confirm key through one async method whose branch depends on the
 * visible panel: card linking, customer credit, cashier opening or closing, supply, payments and
 * sale completion, order-check linking and editing, the order-check map, or a cart quantity
 * change. The payment path adds a payment, possibly through a cloud terminal, a non-stop payment
 * service or TEF. It then either returns for the remaining amount, or builds and fiscally
 * completes the sale, confirms external payments, prints, closes order checks and calls
 * OnCompleteSale. State lives in OperationState and bound view-model flags, and branches that
 * don't return early end in a shared input reset.
 */
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;
using Draberix.Solus.Pdv.Core;
using MvvmCross.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OrderCheckModels = Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;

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
        /// Single entry point for the confirm key. The first visible-panel flag that is set decides
        /// the branch, so the order of the else-if chain sets the priority between panels. Branches
        /// that return early keep the typed inputs. Every branch of the second half that falls
        /// through reaches the final block, which zeroes TypValue, PaymentTypValue and
        /// AddSellPriceTypValue, clears the typed strings and re-evaluates
        /// CanExecuteConfirmOperationCommand. The card-link branch sits outside that block and
        /// never reaches the reset.
        /// </summary>
        public async Task ExecuteConfirmOperationCommand()
        {
            // Card-link panel: the card in RfIdValue is attached to the current order check when
            // ValidateLinkOrderCheck accepts it.
            if (this.LinkCardIsVisible)
            {
                // A false validation result shows the not-exists message and drops
                // CurrentOrderCheck.
                if (await this.ValidateLinkOrderCheck())
                {
                    // With IsEasyChoppEnabled and IsPosPaidEasyChoppEnabled both set, the card is
                    // bound on the server and the order check is saved open at once. With either
                    // flag off, the card instead starts a customer-credit entry.
                    if (this.OperationState.Company.Parameterization.IsEasyChoppEnabled &&
                        this.OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled)
                    {
                        // The card is linked first, so the order check saved open in the next
                        // steps already belongs to it. A missing SimplifiedId is sent as its
                        // default value.
                        await _customerService.PostLinkOrderCheck(this.OperationState.Company.SimplifiedId.GetValueOrDefault(),
                            this.RfIdValue, this.OperationState.CurrentOrderCheck.OrderCheckCode);

                        // Builds the open-order-check request. The printer passed is the first one
                        // marked default or PDV, or null when none is. A non-empty
                        // TicketGateModelId is reduced to a boolean flag.
                        var orderCheckRequestModel = _orderCheckService.FillOrderCheckRequest(
                       this.OperationState.CurrentOrderCheck, null,
                       this.OperationState.PrinterModels.FirstOrDefault(t => t.PrinterDefault || t.IsPdv),
                       this.OperationState.Pos.OrderOriginName,
                       this.OperationState.Company.TradingName,
                       this.OperationState.Pos.Code, this.OperationState.CurrentCollaborator.OperatorLogin,
                       !string.IsNullOrEmpty(this.OperationState.Company.Parameterization.TicketGateModelId),
                       this.OperationState.Company.Parameterization.IsEasyChoppEnabled,
                       this.OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled
                       );
                        // A missing POS id is sent as Guid.Empty.
                        await _orderCheckService.SaveOrderCheckOpen(orderCheckRequestModel,
                                            this.OperationState.Company.SimplifiedId.GetValueOrDefault(),
                                            this.OperationState.Pos.Id ?? Guid.Empty,
                                            this.OperationState.UrlOrderCheckApi, null, this.OperationState.IsLocalOrderCheckService);

                        // All card, credit and customer panels close together, leaving the cart
                        // screen.
                        this.LinkCardIsVisible = false;
                        this.CreditValueIsVisible = false;
                        this.CreditViewIsVisible = false;
                        this.CustomerViewIsVisible = false;
                    }
                    else
                    {
                        // Customer-credit path: the typed value goes back to the zero amount text
                        // and the credit-value panel opens. The card id is kept in OperationState.
                        // CustomerCreditInProgress later makes a completed sale advance
                        // CurrentSaleCustomerCreditId instead of CurrentSaleId, and it also keeps
                        // order checks from being closed.
                        this.LinkCardIsVisible = false;
                        this.TypedValue = "0,00";
                        this.CreditValueIsVisible = true;
                        this.OperationState.CustomerCreditInProgress = true;
                        this.OperationState.CustomerCardId = this.RfIdValue;
                        this.CanExecuteConfirmOperationCommand();
                    }
                }
                else
                {
                    // Failed validation: the message is shown, the typed text is cleared and
                    // CurrentOrderCheck is dropped, so the rejected check is not carried into the
                    // next attempt.
                    this.MessageOrderCheckNotExists = true;
                    this.TypedValue = "";
                    this.OperationState.CurrentOrderCheck = null;
                    this.CanExecuteConfirmOperationCommand();
                }

            }
            else
            {
                // Parses the typed amount once for every branch below, and text that doesn't parse
                // becomes 0. Example: "3" gives 3.0, "abc" gives 0. The order-check map and cart
                // quantity branches also read this value.
                double dTypedValue = !double.TryParse(this.TypedValue, out dTypedValue) ? 0 : Convert.ToDouble(this.TypedValue);
                // The panel flags are tested in this order, and the first visible one wins.
                if (this.CreditValueIsVisible)
                {
                    // The customer-credit entry uses the parsed value as the credit amount. The
                    // spinner is cleared here, after the call returns.
                    await this.ConfirmCustomerCreditCommand(dTypedValue);
                    this.IsLoading = false;
                }
                else if (this.CashierClosureIsVisible)
                {
                    // The cashier-closure panel confirms the typed payment value through
                    // ExecuteConfirmValuePayment.
                    await ExecuteConfirmValuePayment();
                }
                else if (this.CashierOpeningIsVisible)
                {
                    await ExecuteConfirmCashOpening();
                }
                else if (this.WithdrawalIsVisible)
                {
                    // Withdrawal does not finish here. It opens the observation screen and returns
                    // before the final reset, so the typed amount stays in place for the next
                    // step.
                    ObservationScreen = true;
                    return;
                }
                else if (this.SupplyIsVisible)
                {
                    // Supply entries are confirmed by ExecuteConfirmSupplier.
                    await ExecuteConfirmSupplier();
                }
                else if (this.PaymentConfirmedIsVisible
                || this.ChoosePaymentIsVisible
                || this.ChoosePaymentTermIsVisible
                || this.ApplyDiscount
                || this.ApplyDiscountItem)
                {
                    // The whole payment path runs inside this try. An exception anywhere is
                    // logged, sets _paymentFailure and is reported through TryAgainSaleComplete
                    // with Code -1.
                    try
                    {
                        // CurrentPayments is created on demand so the sums and Last() calls below
                        // have a list to work on.
                        if (this.OperationState.CurrentPayments == null)
                            this.OperationState.CurrentPayments = new List<PaymentModel>();

                        // _paymentFailureContainsTef is set when the previous fiscal completion
                        // failed after a TEF payment was approved. In that case this block is
                        // skipped: no new payment is added, the sale-building block is skipped
                        // too, and the CurrentSale from the failed attempt goes back to fiscal
                        // completion, so the approved TEF payment is not charged again.
                        if (this._paymentFailureContainsTef == false)
                        {
                            // ApplyTipToWaiter is set when the tip question was shown on an
                            // earlier pass. The payment was already added then, so this pass skips
                            // adding it and only works out the tip further down.
                            if (!ApplyTipToWaiter)
                            {
                                // A PaymentTypedValue that doesn't parse leaves the amount at 0.
                                double.TryParse(this.PaymentTypedValue, out double dPaymentTypedValue);

                                // Discount entry: the typed value is turned into a percentage and
                                // compared with MaximumDiscountPercentage. Above the limit, an
                                // operator without CanReleaseDiscount gets the permission panel
                                // and the method returns. Otherwise ExecuteReleasedDiscount
                                // applies the discount. Either way the method returns before any
                                // payment is added.
                                if (this.ApplyDiscount)
                                {
                                    // In percentage mode the typed value is already a percent.
                                    // Otherwise it is an amount, turned into a percent of
                                    // TotalCartValue and rounded to two places. Example: 10 off a
                                    // cart of 200 gives (10 * 100) / 200 = 5.
                                    double discountValue = this.PercentageDiscount ? dPaymentTypedValue : Math.Round((dPaymentTypedValue * 100) / this.TotalCartValue, 2);
                                    // CheckTheOperatorPermission is awaited only when the limit is
                                    // exceeded, because && short-circuits.
                                    if (discountValue > this.OperationState.Company.Parameterization.MaximumDiscountPercentage &&
                                        !await this._operatorPermissionService.CheckTheOperatorPermission(this.OperationState.CurrentCollaborator, CollaboratorPermissionType.CanReleaseDiscount))
                                    {
                                        // TypePermissionSelected records which permission the
                                        // panel is asking for, and the title shows the configured
                                        // limit.
                                        this.TypePermissionSelected = CollaboratorPermissionType.CanReleaseDiscount;
                                        this.Title = $"Liberar desconto acima de {this.OperationState.Company.Parameterization.MaximumDiscountPercentage}%";
                                        this.OperatorPermissionIsVisible = true;
                                        this.IsLoading = false;
                                        return;
                                    }
                                    else
                                    {
                                        this.ExecuteReleasedDiscount();
                                        return;
                                    }
                                }
                                else if (this.ApplyDiscountItem)
                                {
                                    // Item discounts work the same way, measured against the
                                    // selected item's TotalValue and checked with
                                    // CanReleaseDiscountItem. Example: 3 off an item totalling 12
                                    // gives (3 * 100) / 12 = 25 percent.
                                    double discountValue = this.PercentageDiscount ? dPaymentTypedValue : Math.Round((dPaymentTypedValue * 100) / this.ItemCartModelSelected.TotalValue, 2);
                                    if (discountValue > this.OperationState.Company.Parameterization.MaximumDiscountPercentage &&
                                        !await this._operatorPermissionService.CheckTheOperatorPermission(this.OperationState.CurrentCollaborator, CollaboratorPermissionType.CanReleaseDiscountItem))
                                    {
                                        this.TypePermissionSelected = CollaboratorPermissionType.CanReleaseDiscountItem;
                                        this.Title = $"Liberar desconto acima de {this.OperationState.Company.Parameterization.MaximumDiscountPercentage}%";
                                        this.OperatorPermissionIsVisible = true;
                                        this.IsLoading = false;
                                        return;
                                    }
                                    else
                                    {
                                        // ExecuteReleasedDiscountItem applies the item discount
                                        // when it is within the limit or the operator holds the
                                        // permission.
                                        this.ExecuteReleasedDiscountItem();
                                        return;
                                    }
                                }

                                // Marks a payment confirmation as running. The partial-payment
                                // path and the TEF decline paths clear the flag again.
                                this.ConfirmOperationPaymentinProcess = true;

                                //SEMPARAR
                                if (this.OperationState.Company.Parameterization?.IsSemPararIntegrationEnabled == true &&
                                    this.CurrentSelectedPaymentFormGroup.IsSemParar)
                                {
                                    // Non-stop payment branch, taken when the company enables the
                                    // integration and the chosen group is flagged IsSemParar.
                                    // teste collects a trace of each step. The trace is written to
                                    // the log only if an exception reaches this branch's catch,
                                    // and it is discarded afterwards.
                                    var teste = "inicio";
                                    // Exceptions here are logged and swallowed, so the method goes
                                    // on to add the payment. Unless OperationState already holds a
                                    // confirm response with a TransactionID and both return codes
                                    // 0, the confirmation check after fiscal completion then
                                    // cancels the sale.
                                    try
                                    {
                                        this.AlertMessage = $"Aguardando confirmação de pagamento SEM PARAR !";
                                        await Task.Factory.StartNew(() => { return true; }).ConfigureAwait(false);

                                        // Step one asks the local API to authorize the full
                                        // TotalCartValue, sent as text, for this POS code.
                                        var nonStopPaymentResponse = await _nonStopPaymentService.
                                            AuthorizeLocalPayment(this.OperationState.Company.Parameterization?.SemPararLocalApiUrl,
                                            this.OperationState.Pos.Code, this.TotalCartValue.ToString());

                                        var nonStopCloudPrePaymentResponse = nonStopPaymentResponse;

                                        teste += $"Autorizado, ";
                                        // The temporary alert opened above is dismissed once the
                                        // local call returns.
                                        this.TemporaryAlert = false;
                                        // A null local response, or one that fails the test below,
                                        // skips the cloud steps without any warning. The payment
                                        // is still added, and the confirmation check after fiscal
                                        // completion decides the sale's outcome.
                                        if (nonStopCloudPrePaymentResponse != null)
                                        {

                                            // The pre-payment counts as authorized only with
                                            // return code 0 and a non-empty plate and token,
                                            // because both are sent in the cloud receive request.
                                            if (nonStopCloudPrePaymentResponse.CodigoRetorno == 0 &&
                                                !string.IsNullOrEmpty(nonStopCloudPrePaymentResponse.Placa) &&
                                                !string.IsNullOrEmpty(nonStopCloudPrePaymentResponse.Token))
                                            {
                                                // The pre-payment is kept in OperationState, and the
                                                // receive request reads the plate, device and token
                                                // from it.
                                                this.OperationState.NonStopPrePaymentResponse = nonStopCloudPrePaymentResponse;
                                                // The last NSU saved for this company and POS is
                                                // fetched. GenerateNsuCode then combines it with
                                                // SemPararCompanyCode to make the NSU code for this
                                                // transaction.
                                                var savedNonStopNsu = await _nonStopPaymentService.
                                                    GetNonStopNsuCloud(this.OperationState.Company.SimplifiedId.GetValueOrDefault(), this.OperationState.Pos.Id ?? Guid.Empty);

                                                teste += $"placa:" + nonStopCloudPrePaymentResponse?.Placa + $"retorno:" + nonStopCloudPrePaymentResponse?.CodigoRetorno + $"mensagem:" + nonStopCloudPrePaymentResponse?.Mensagem + $"token:" + nonStopCloudPrePaymentResponse?.Token;
                                                var nonStopCloudCode = _nonStopPaymentService.GenerateNsuCode(this.OperationState.Company.Parameterization?.SemPararCompanyCode, savedNonStopNsu);

                                                // Step two registers the payment with the cloud API.
                                                // The entry date comes from
                                                // OperationState.NonStopEntryDate, the exit date is
                                                // now, and the value is the typed payment amount,
                                                // not the cart total used for authorization.
                                                var nonStopCloudResponse = await _nonStopPaymentService.
                                                    ReceivePayment(this.OperationState.Company.Parameterization?.SemPararCloudApiUrl,
                                                    this.OperationState.Company.Parameterization?.SemPararApiKey,
                                                    this.OperationState.Company.Parameterization?.SemPararCompanyCode,
                                                    new NonStopReceivePaymentRequestModel
                                                    {
                                                        cdNSU = nonStopCloudCode,
                                                        dataEntrada = this.OperationState.NonStopEntryDate,
                                                        dataSaida = DateTime.Now,
                                                        placaVeiculo = this.OperationState.NonStopPrePaymentResponse?.Placa,
                                                        sticker = this.OperationState.NonStopPrePaymentResponse?.Dispositivo,
                                                        token = this.OperationState.NonStopPrePaymentResponse?.Token,
                                                        valorTransacao = dPaymentTypedValue
                                                    });

                                                teste += $"Nsu = " + nonStopCloudCode;
                                                teste += $"Sticker = " + nonStopCloudResponse?.Dados?.Sticker;
                                                teste += $"SemPararCloudApiUrl = " + this.OperationState.Company.Parameterization?.SemPararCloudApiUrl;
                                                teste +=
                                                $"RECEBENDO CODIGO= " + nonStopCloudResponse?.Dados?.CodigoRetorno +
                                                $"DescricaoAnalise = " + nonStopCloudResponse?.Dados?.DescricaoAnalise +
                                                $"ResultadoAnalise = " + nonStopCloudResponse?.Dados?.ResultadoAnalise +
                                                $"TransactionID = " + nonStopCloudResponse?.Dados?.TransactionID +
                                                $"Status?.CodigoRetorno = " + nonStopCloudResponse?.Status?.CodigoRetorno +
                                                $"Status?.Detalhe = " + nonStopCloudResponse?.Status?.Detalhe +
                                                $"Status?.Mensagem = " + nonStopCloudResponse?.Status?.Mensagem;

                                                // An incomplete response (null, no Dados, no Status,
                                                // or an empty TransactionID) first logs which part
                                                // is missing, tested in that order.
                                                if (nonStopCloudResponse == null || nonStopCloudResponse.Dados == null ||
                                                nonStopCloudResponse.Status == null || string.IsNullOrEmpty(nonStopCloudResponse.Dados?.TransactionID))
                                                {
                                                    if (nonStopCloudResponse == null)
                                                        _logService.LogOperatorPermission($" SEM PARAR ERRO", this.OperationState.Pos.Code,
                                                            $"nonStopCloudResponse = null");
                                                    else if (nonStopCloudResponse.Dados == null)
                                                        _logService.LogOperatorPermission($" SEM PARAR ERRO", this.OperationState.Pos.Code,
                                                            $"nonStopCloudResponse.Dados = null");
                                                    else if (nonStopCloudResponse.Status == null)
                                                        _logService.LogOperatorPermission($" SEM PARAR ERRO", this.OperationState.Pos.Code,
                                                            $"nonStopCloudResponse.Status = null");
                                                    else
                                                        _logService.LogOperatorPermission($" SEM PARAR ERRO", this.OperationState.Pos.Code,
                                                            $"nonStopCloudResponse.Dados.TransactionID = null");

                                                    // The sale stops here when the response is null or
                                                    // either return code is not 0. A null Dados or
                                                    // Status makes its code compare as not 0. The flow
                                                    // falls through to the success log only when both
                                                    // codes are 0 but TransactionID is empty, and the
                                                    // later confirmation then rejects the empty id and
                                                    // cancels the sale.
                                                    if (nonStopCloudResponse == null ||
                                                        (nonStopCloudResponse.Dados?.CodigoRetorno != 0 || nonStopCloudResponse.Status?.CodigoRetorno != 0))
                                                    {
                                                        // The service's detail message is appended to the
                                                        // warning when present, otherwise a single space.
                                                        this.WarningMessage = $"Erro no pagamento \n Escolha outra Forma de pagamento ou tente novamente \n" +
                                                            (!string.IsNullOrEmpty(nonStopCloudResponse?.Status?.Detalhe?.Mensagem) ? nonStopCloudResponse?.Status?.Detalhe?.Mensagem : " ");

                                                        _logService.LogOperatorPermission($" SEM PARAR ERRO", this.OperationState.Pos.Code,
                                                            nonStopCloudResponse?.Status?.Detalhe?.Mensagem);
                                                        this.WarningAlert = true;
                                                        this.IsLoading = false;
                                                        // Both stored responses are replaced with empty
                                                        // models, so the failed attempt cannot pass the
                                                        // confirmation check on a retry.
                                                        nonStopCloudResponse = new NonStopConfirmPaymentResponseModel();
                                                        this.OperationState.NonStopConfirmPaymentResponse = nonStopCloudResponse;

                                                        this.OperationState.NonStopPrePaymentResponse = new NonStopPrePaymentResponseModel();
                                                        return;
                                                    }
                                                }

                                                _logService.LogOperatorPermission($" SEM PARAR SUCESSO ", this.OperationState.Pos.Code,
                                                    nonStopCloudResponse?.Status?.Detalhe?.Mensagem);

                                                // The confirm response is stored for the
                                                // ConfirmPayment call made after fiscal completion,
                                                // which needs its TransactionID.
                                                this.OperationState.NonStopConfirmPaymentResponse = nonStopCloudResponse;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        _logService.LogOperatorPermission($" SEM PARAR EXCECAO ", this.OperationState.Pos.Code, teste);
                                        _logService.LogException(ex, this.OperationState.Pos.Code, $" SEM PARAR EXCECAO");
                                    }
                                    teste = null;
                                }
                                else if (!this.InProcessOfPaymentTransactionCloud && this.CurrentSelectedPaymentFormGroup.AllowStone &&
                                this.OperationState.Pos.PaymentModeName == "Stone Connect")
                                {
                                    // Cloud-terminal branch: taken when no cloud transaction is in
                                    // progress, the group allows it and the POS payment mode name
                                    // matches. It sends a pre-transaction and always returns. On
                                    // success it leaves InProcessOfPaymentTransactionCloud set, so
                                    // a later pass skips this branch and adds the payment under
                                    // the cloud transaction id.
                                    this.IsLoading = true;
                                    // InstallmentsAmount is the number of installments of the
                                    // matching term. With no selected or matching term it defaults
                                    // to 1.
                                    var paymentTerm = this.PaymentTerms?.FirstOrDefault(x => x.Id.Equals(this.SelectPaymentTerm?.PaymentTermId));

                                    // Value is the absolute typed amount rounded half to even, so
                                    // 10.125 becomes 10.12. PaymentTransactionType is 1 when the
                                    // payment type name is null or contains "DÉBITO", 2 when it
                                    // contains "CRÉDITO", otherwise 3. A missing payment-form id
                                    // is replaced by a new Guid.
                                    var paymentTransactionRequest = new PaymentTransactionCloudRequestModel
                                    {
                                        PosCode = this.OperationState.Pos.Code,
                                        PointOfSaleId = this.OperationState.Pos.Id ?? Guid.Empty,
                                        EstablishmentId = this.OperationState.Pos.PaymentModeEstablishmentId,
                                        TerminalId = this.OperationState.Pos.CloudPaymentTerminalId,
                                        Value = Math.Abs(Math.Round(Convert.ToDouble(this.PaymentTypedValue), 2, MidpointRounding.ToEven)),
                                        InstallmentsAmount = paymentTerm?.Installments?.Count() ?? 1,
                                        PaymentTransactionType = this.SelectPaymentForm.PaymentTypeName == null ? 1 :
                                                                this.SelectPaymentForm.PaymentTypeName.ToUpper().Contains("DÉBITO") ? 1 :
                                                                this.SelectPaymentForm.PaymentTypeName.ToUpper().Contains("CRÉDITO") ? 2 : 3,
                                        WithInterest = false,
                                        Title = $"POS {this.OperationState.Pos.Code}",
                                        CompanyId = this.OperationState.Company.SimplifiedId.GetValueOrDefault(),
                                        OperatorId = this.OperationState.CurrentCollaborator.Id ?? Guid.Empty,
                                        PaymentFormId = this.SelectPaymentForm.Id ?? Guid.NewGuid(),
                                        PaymentFormName = this.SelectPaymentForm.Name,
                                        PointOfSaleVersion = this.OperationState.Pos.PosVersion
                                    };


                                    // The pre-transaction is sent for the bound POS at the
                                    // payment-mode IP address.
                                    var paymentTransactionCloudApiResult = await _paymentTransactionCloudApiService.PreTransaction(this.OperationState.Pos.BindedPosId, paymentTransactionRequest, this.OperationState.Pos.PaymentModeIpAddress);

                                    // A non-null result stores the cloud transaction id, marks the
                                    // cloud transaction as in progress and shows the waiting
                                    // warning. PaymentTypValue takes the typed amount if it was
                                    // still 0 or less.
                                    if (paymentTransactionCloudApiResult != null)
                                    {
                                        this.IsLoading = false;
                                        this._paymentTransactionCloudId = paymentTransactionCloudApiResult.Result.PaymentTransactionId;
                                        this.InProcessOfPaymentTransactionCloud = true;

                                        if (this.PaymentTypValue <= 0)
                                            this.PaymentTypValue = Convert.ToDouble(this.PaymentTypedValue);

                                        this.WarningPaymentTransactionCloudIsVisible = true;
                                    }
                                    else
                                    {
                                        // A null result clears the in-progress flag and sets
                                        // _processPaymentCloudFailed. It reports through
                                        // TryAgainSaleComplete with Code 0, and because the result
                                        // is null the default error text is the one used.
                                        this.InProcessOfPaymentTransactionCloud = false;
                                        this._processPaymentCloudFailed = true;
                                        this.WarningPaymentTransactionCloudIsVisible = false;
                                        this.Title = "Venda";
                                        this.TryAgainSaleComplete(new FiscalResult
                                        {
                                            Code = 0,
                                            ErrorMessage = string.IsNullOrEmpty(paymentTransactionCloudApiResult?.Errors)
                                                ? "Erro ao efetuar pagamento através da Stone Connect!"
                                                : paymentTransactionCloudApiResult.Errors,
                                            Message = string.IsNullOrEmpty(paymentTransactionCloudApiResult?.Errors)
                                                ? "Erro ao efetuar pagamento através da Stone Connect!"
                                                : paymentTransactionCloudApiResult.Errors
                                        });

                                        this.IsLoading = false;
                                    }
                                    // Both outcomes return here, so the payment is added only on a
                                    // later pass.
                                    return;
                                }
                                // Adds the payment. While a cloud transaction is in progress, its
                                // id is parsed into the payment Id, so the payment and the cloud
                                // transaction share one identifier. Otherwise the payment gets a
                                // new Guid.
                                this.IsLoading = true;
                                await Task.Delay(10);
                                // Value is rounded half to even and made positive, as in the cloud
                                // request. Installments are copied from the term matching
                                // SelectPaymentTerm, or left null when no term is selected.
                                this.OperationState.CurrentPayments.Add(new PaymentModel
                                {
                                    Name = this.SelectPaymentForm.Name,
                                    PaymentGroupName = this.CurrentSelectedPaymentFormGroup.Name,
                                    PaymentFormId = this.SelectPaymentForm.Id,
                                    Id = !this.InProcessOfPaymentTransactionCloud ? Guid.NewGuid() : Guid.Parse(this._paymentTransactionCloudId),
                                    Value = Math.Abs(Math.Round(Convert.ToDouble(this.PaymentTypedValue), 2, MidpointRounding.ToEven)),
                                    PostExpenseFinanceAccount = this.SelectPaymentForm.PostExpenseFinanceAccount,
                                    PostIncomeFinanceAccount = this.SelectPaymentForm.PostIncomeFinanceAccount,
                                    PaymentTermId = this.SelectPaymentTerm?.PaymentTermId,
                                    PaymentTermName = this.SelectPaymentTerm?.PaymentTermName,
                                    PaymentGroupId = this.CurrentSelectedPaymentFormGroup?.Id,
                                    Nsu = this.NsuPaymentTransactionCloud,
                                    AllowStone = this.CurrentSelectedPaymentFormGroup.AllowStone,
                                    AllowTef = this.CurrentSelectedPaymentFormGroup.AllowTef ?? false,
                                    IsSemParar = this.CurrentSelectedPaymentFormGroup.IsSemParar,
                                    PaymentTypeName = this.SelectPaymentForm.PaymentTypeName,
                                    Installments = this.SelectPaymentTerm == null ? null : this.PaymentTerms?
                                                    .FirstOrDefault(i => i.Id == this.SelectPaymentTerm.PaymentTermId)?.Installments?.Select(i => new PaymentTermInstallmentModel
                                                    {
                                                        Id = i.Id,
                                                        DueDay = i.DueDay,
                                                        Number = i.Number,
                                                        Quota = i.Quota
                                                    }).ToList()
                                });
                            }
                            // The cloud flag is cleared after the payment is added, so the next
                            // payment starts a new cloud transaction.
                            this.InProcessOfPaymentTransactionCloud = false;

                            // The group name is passed through NormalizeAccentedChars after the
                            // payment has already taken the original name.
                            this.CurrentSelectedPaymentFormGroup.Name = this._stringHelper.NormalizeAccentedChars(this.CurrentSelectedPaymentFormGroup.Name);
                        }

                        // The total paid so far, rounded to two places half to even and made
                        // positive.
                        double payment = Math.Abs(Math.Round(this.OperationState.CurrentPayments.Sum(n => n.Value.GetValueOrDefault()), 2, MidpointRounding.ToEven));
                        // When the cart total exceeds what is paid, this is a partial payment. A
                        // TEF payment is run now, the payment screen is reset for the next form,
                        // and the method returns without building the sale. Example: a total of
                        // 100 with 60 paid leaves 40 still due.
                        if (this.TotalCart > payment)
                        {
                            // The TEF test looks at the payment just added, which is the last one
                            // in the list.
                            if (this.IsTefPaymentForm(this.OperationState.CurrentPayments.Last()?.AllowTef ?? false,
                               this.OperationState.CurrentPayments.Last()?.PaymentTypeName))
                            {
                                var payRes = await this.ExecutePaymentTef();
                                var lastTransaction = this._paymentTefService.GetCurrentTransaction();

                                // A declined TEF payment is rolled back. The alert shows the TEF
                                // return message for about three seconds, the TEF grid closes, and
                                // the payment is marked not finalized and removed. The
                                // confirmed-payments view is then refilled.
                                if (!lastTransaction.Approved)
                                {
                                    await Task.Factory.StartNew(() => { return true; }).ConfigureAwait(false);
                                    await Task.Factory.StartNew(() => { return true; }).ConfigureAwait(false);
                                    this.AlertMessage = payRes.ReturnMessage.Message;
                                    await Task.Factory.StartNew(() => { return true; }).ConfigureAwait(false);
                                    for (int alertSeconds = 0; alertSeconds < 3; alertSeconds++)
                                        System.Threading.Thread.Sleep(1000);

                                    this.OperationState.CurrentPayments.Last().Finalized = false;
                                    this.ShowTefInteractionGrid(-2, false);
                                    this.MessageBoxError = false;
                                    this.OperationState.CurrentPayments.Remove(this.OperationState.CurrentPayments.Last());
                                    this.IsLoading = false;
                                    this.FillPaymentConfirmedView();
                                    this.ConfirmOperationPaymentinProcess = false;

                                    return;

                                }
                                this.AlertMessage = "";
                                TemporaryAlert = false;
                                payRes = null;
                            }

                            // The payment panels close, and PaymentIsVisible reopens the choice of
                            // the next payment form.
                            this.AlertMessage = "";
                            TemporaryAlert = false;
                            this.SelectPaymentForm = null;
                            this.PaymentIsVisible = true;
                            this.IsLoading = false;
                            this.PaymentConfirmedIsVisible = false;
                            this.MoneyChangeSuggestionsIsVisible = false;
                            this.PaymentEditIsVisible = false;
                            this.PaymentTermEditIsVisible = false;
                            this.ChoosePaymentIsVisible = false;
                            this.ChoosePaymentTermIsVisible = false;

                            // Payments, the bound list, is rebuilt from CurrentPayments so the
                            // screen shows every form paid so far, and the newest payment is
                            // marked finalized.
                            if (this.Payments != null)
                                this.Payments.Clear();

                            this.OperationState.CurrentPayments.ForEach(this.Payments.Add);
                            this.OperationState.CurrentPayments.Last().Finalized = true;
                            this.ConfirmOperationPaymentinProcess = false;

                            // GetMarketingClassificationAsync runs on the thread pool and is
                            // awaited before the totals are recalculated.
                            await Task.Run(() =>
                            {
                                return GetMarketingClassificationAsync();
                            }).ConfigureAwait(false);

                            // Discount state is restored from the coupon. A discount whose
                            // absolute value is under 1 forces percentage mode, otherwise the
                            // stored mode is kept.
                            this.Discount = this.OperationState.CurrentDiscountCoupon;
                            this.DiscountApplied = this.Discount > 0;
                            this.OperationState.CurrentTypeDiscountApplied = Math.Abs(this.Discount) < 1 ? true : this.OperationState.CurrentTypeDiscountApplied;
                            this.PercentageDiscount = this.OperationState.CurrentTypeDiscountApplied;
                            // The cart total is the sum of the item totals minus the promotion
                            // discount. It stops at zero, so a promotion larger than the items
                            // leaves nothing to pay.
                            this.TotalCartValue = Math.Max(0, Math.Round(this.CartItems.Sum(n => n.TotalValue) - this.PromotionDiscount, 2, MidpointRounding.ToEven));
                            // The subtotal is the addition plus the cart total minus the coupon
                            // discount, made positive, and MissingValue is what remains after
                            // payments. Example: addition 5, cart 100 and coupon 10 give 95, and
                            // with 60 paid, 35 is missing.
                            this.TotalPayments = this.Payments.Sum(n => n.Value.GetValueOrDefault());
                            this.SubtotalValue = Math.Abs(Math.Round(this.OperationState.CurrentAddition + this.TotalCartValue - this.OperationState.CurrentDiscountCoupon, 2, MidpointRounding.ToEven));
                            this.PaymentTypedValue = this.PercentageDiscount ? this.OperationState.CurrentPercentDiscountCoupon.ToString() : this.OperationState.CurrentDiscountCoupon.ToString();
                            this.MissingValue = this.SubtotalValue - this.TotalPayments;

                            this.TypValue = 0;
                            this.PaymentTypValue = 0;
                            this.AddSellPriceTypValue = 0;
                            this.TypedValue = "0";
                            this.AlphaTypedValue = "";
                            this.PaymentTypedValue = "0";
                            this.CanExecuteConfirmOperationCommand();
                            return;

                        }

                        // The sale is built only when there is no pending TEF retry. On a retry,
                        // the CurrentSale from the failed attempt is reused as it is.
                        if (!this._paymentFailureContainsTef)
                        {
                            // Change is the absolute difference between the cart total and the
                            // amount paid. Example: a total of 50 paid with 70 gives 20.
                            this.Change = Math.Abs(Math.Round((this.TotalCart - payment), 2));
                            // The tip question is asked only when the POS allows tips, no tip is
                            // pending, the group isn't the non-stop one, there is change, and a
                            // current order check or selected checks exist. The method returns
                            // with ApplyTipToWaiter set and the change preloaded as the tip
                            // amount.
                            if (this.OperationState.Pos.AllowTipToWaiter &&
                                !ApplyTipToWaiter && !this.CurrentSelectedPaymentFormGroup.IsSemParar && this.Change > 0 &&
                                (this.OperationState.CurrentOrderCheck?.OrderCheckCode > 0 || this.OperationState.CurrentOrderChecksSelected?.Count() > 0))
                            {
                                this.TypedMessage = "Deseja destinar um valor para repique?";
                                this.QuestionMessage = "";
                                this.IsLoading = false;
                                // ApplicationError shows the question dialog, and the next pass
                                // reads its state below.
                                this.ApplicationError = true;
                                this.ApplyTipToWaiter = true;
                                this.PaymentTypValue = this.Change;
                                return;
                            }

                            // On the pass after the question, with the dialog closed, the typed
                            // tip is added to the difference before the absolute value is taken,
                            // which lowers the change. Example: total 50, paid 70, tip 5 gives
                            // |-20 + 5| = 15. The tip also raises CurrentAddition and TotalCart.
                            if (ApplyTipToWaiter && !this.ApplicationError)
                            {
                                double.TryParse(this.PaymentTypedValue, out double tipToWaiterValue);
                                this.Change = Math.Abs(Math.Round((this.TotalCart - payment) + tipToWaiterValue, 2));
                                this.OperationState.CurrentPayments.Last().ChangeValue = this.Change;


                                this.TipToWaiterValue = tipToWaiterValue;
                                this.OperationState.CurrentAddition += this.TipToWaiterValue;
                                this.TotalCart += this.TipToWaiterValue;
                            }
                            else
                            {
                                // Without a tip to apply, the dialog state is cleared and the
                                // plain change is recorded on the last payment.
                                this.ApplicationError = false;
                                this.QuestionMessage = "";
                                this.TypedMessage = "";
                                this.OperationState.CurrentPayments.Last().ChangeValue = this.Change;
                            }
                            this.IsLoading = true;

                            // GetSale builds the sale from OperationState. The service charge,
                            // tip, taxes and observation are then set on it.
                            this.OperationState.CurrentSale = await this._saleService.
                            GetSale(this.OperationState).ConfigureAwait(false);

                            this.OperationState.CurrentSale.ServiceChargeId = this.SelectServiceCharge?.Id;
                            this.OperationState.CurrentSale.ServiceChargeProductId = this.SelectServiceCharge?.ProductId;
                            // Without a selected service charge, its value and percentage are 0
                            // and its ids are null.
                            this.OperationState.CurrentSale.ServiceChargeValue = this.SelectServiceCharge?.CalculatedValue ?? 0;
                            this.OperationState.CurrentSale.ServiceChargePercentage = this.SelectServiceCharge?.Value ?? 0;
                            this.OperationState.CurrentSale.TipToWaiterValue = this.TipToWaiterValue;

                            // A null tax calculation gives 0 taxes, and the tax message is still
                            // built from it.
                            var ibptCalculation = await this._calculationService.IbPtTaxesCalculation(this.OperationState.CurrentSale.Items);
                            this.OperationState.CurrentSale.IbptTotalValue = ibptCalculation != null ? ibptCalculation.TotalTaxesValue : 0;
                            this.OperationState.CurrentSale.IbptMessage = await this._calculationService.FillMessageIbPt(ibptCalculation);

                            this.OperationState.CurrentSale.Observation = this.OperationState.CurrentObservationSale;
                            // The sale's last payment form goes through TEF when it is a TEF form.
                            // A decline removes the payment and returns, as on the partial path,
                            // leaving the sale unfinished.
                            if (this.IsTefPaymentForm(this.OperationState.CurrentSale.PaymentForms.Last().AllowTef,
                                this.OperationState.CurrentSale.PaymentForms.Last().PaymentTypeName))
                            {
                                var payRes = await this.ExecutePaymentTef();
                                var lastTransaction = this._paymentTefService.GetCurrentTransaction();

                                if (!lastTransaction.Approved)
                                {
                                    await Task.Factory.StartNew(() => { return true; }).ConfigureAwait(false);
                                    await Task.Factory.StartNew(() => { return true; }).ConfigureAwait(false);
                                    this.AlertMessage = payRes.ReturnMessage.Message;
                                    await Task.Factory.StartNew(() => { return true; }).ConfigureAwait(false);
                                    for (int alertSeconds = 0; alertSeconds < 3; alertSeconds++)
                                        System.Threading.Thread.Sleep(1000);
                                    this.TemporaryAlert = false;
                                    this.OperationState.CurrentPayments.Last().Finalized = false;
                                    this.ShowTefInteractionGrid(-2, false);
                                    this.MessageBoxError = false;
                                    this.OperationState.CurrentPayments.Remove(this.OperationState.CurrentPayments.Last());
                                    this.IsLoading = false;
                                    this.FillPaymentConfirmedView();
                                    this.ConfirmOperationPaymentinProcess = false;

                                    return;

                                }
                                payRes = null;
                            }
                            this.AlertMessage = "";
                            this.TemporaryAlert = false;
                            // The last payment is marked finalized before its data is copied into
                            // the sale's payment forms.
                            this.OperationState.CurrentPayments.Last().Finalized = true;
                            // Each payment form of the sale receives the NSU, TEF administrator
                            // name and group name of the CurrentPayments entry with the same Id.
                            foreach (var paymentForm in this.OperationState.CurrentSale.PaymentForms)
                            {
                                paymentForm.CdNsu = this.OperationState.CurrentPayments.
                                                    Where(n => n.Id == paymentForm.Id).
                                                    FirstOrDefault().Nsu;
                                paymentForm.AdministratorTefName = this.OperationState.CurrentPayments.
                                                    Where(n => n.Id == paymentForm.Id).
                                                    FirstOrDefault().AdministratorTefName;
                                paymentForm.PaymentGroupName = this.OperationState.CurrentPayments.
                                                    Where(n => n.Id == paymentForm.Id).
                                                    FirstOrDefault().PaymentGroupName;
                            }
                        }
                        FiscalResult fiscalResult;
                        // Order mode has no fiscal document, so a completed result with Code 1 is
                        // created here. Otherwise CompleteSale issues the fiscal document for the
                        // sale, the consumer and the promotion discount.
                        if (this.OperationState.IsOrderMode)
                        {
                            fiscalResult = new FiscalResult { Code = 1, Completed = true };
                        }
                        else
                        {
                            fiscalResult = await this._posFiscalService
                                    .CompleteSale(this.OperationState.Company,
                                        this.OperationState.Pos,
                                        this.OperationState.CurrentSale,
                                        this.OperationState.CurrentConsumer,
                                        this.OperationState.PromotionsDiscount);
                        }



                        // A completed fiscal result finishes the sale. An incomplete one goes to
                        // the retry path at the end.
                        if (fiscalResult.Completed)
                        {
                            // OperationReasons is created if missing. The reasons gathered during
                            // the sale are moved into it, and the gathering list is reset.
                            this.OperationState.CurrentSale.OperationReasons = this.OperationState.CurrentSale.OperationReasons ?? new List<OperationReasonPos>();

                            if (this.CurrentOperationReasonsPosSale?.Count > 0)
                            {
                                this.CurrentOperationReasonsPosSale?.ForEach(this.OperationState.CurrentSale.OperationReasons.Add);
                                this.CurrentOperationReasonsPosSale = new List<OperationReasonPos>();
                            }

                            // A completed sale ends any pending TEF retry.
                            this._paymentFailureContainsTef = false;
                            await Task.Run(() =>
                            {
                                return GetMarketingClassificationAsync();
                            }).ConfigureAwait(false);
                            this.SelectPaymentForm = null;

                            var saleIndex = this.OperationState.CurrentSale.SaleIndex;
                            saleIndex.ToString();

                            if (fiscalResult.NfceReturn != null)
                            {
                                // The inquiry address is the QR code text up to its last '?',
                                // followed by "qrcode". For example, the text 'A/B?x=1' becomes
                                // 'A/Bqrcode'.
                                this.OperationState.CurrentNfceQrCodeAddressForInquiry = $"{fiscalResult.NfceReturn.QrCode.Substring(0, fiscalResult.NfceReturn.QrCode.LastIndexOf('?')) }qrcode";
                            }

                            // Counters: a customer-credit sale advances
                            // CurrentSaleCustomerCreditId. Any other sale advances CurrentSaleId
                            // and, only when an NFC-e was returned, takes its receipt number.
                            this.OperationState.IsCurrentSaleInContingency = false;
                            if (this.OperationState.CustomerCreditInProgress)
                            {
                                ++this.OperationState.CurrentSaleCustomerCreditId;
                            }
                            else
                            {
                                ++this.OperationState.CurrentSaleId;

                                this.OperationState.CurrentNfceReceiptNumber =
                                    fiscalResult.NfceReturn == null ? this.OperationState.CurrentNfceReceiptNumber : fiscalResult.NfceReceiptNumber;
                            }

                            this.ApplyTipToWaiter = false;
                            this._paymentFailure = false;
                            MessageBoxError = false;

                            #region FillOrderCheckCodes
                            // Order-check codes and head count: a single current check contributes
                            // its code, head count and reasons. Several selected checks have their
                            // codes joined with ", " and their head counts summed. With neither,
                            // the head count is 1.
                            if (this.OperationState.CurrentOrderCheck?.OrderCheckCode > 0)
                            {
                                this.OperationState.CurrentSale.OrderCheckCodes = $"{this.OperationState.CurrentOrderCheck.OrderCheckCode}";
                                this.OperationState.CurrentSale.HeadCount = this.OperationState.CurrentOrderCheck.HeadCount;
                                this.OperationState.CurrentOrderCheck.OperationReasons?.ForEach(this.OperationState.CurrentSale.OperationReasons.Add);
                            }
                            else if (this.OperationState.CurrentOrderChecksSelected?.Count > 0)
                            {
                                foreach (var item in this.OperationState.CurrentOrderChecksSelected)
                                {
                                    // Example: codes 12 and 15 build "12, 15, ", and the last two
                                    // characters are then cut, giving "12, 15". HeadCount adds to
                                    // the value GetSale put on the sale.
                                    this.OperationState.CurrentSale.OrderCheckCodes = $"{this.OperationState.CurrentSale.OrderCheckCodes}{item.OrderCheckCode}, ";
                                    this.OperationState.CurrentSale.HeadCount += item.HeadCount;
                                    item.OperationReasons?.ForEach(this.OperationState.CurrentSale.OperationReasons.Add);
                                }

                                this.OperationState.CurrentSale.OrderCheckCodes = this.OperationState.CurrentSale.OrderCheckCodes.Substring(0, this.OperationState.CurrentSale.OrderCheckCodes.Length - 2);
                            }

                            else
                            {
                                this.OperationState.CurrentSale.HeadCount = 1;
                            }
                            #endregion FillOrderCheckCodes

                            // With a fiscal document, FillCompleteFiscalSale copies the result
                            // into the sale. A SAT coupon also gets the POS's device name, serial
                            // number and model. An NFC-e makes the receipt number the operation
                            // code.
                            if (fiscalResult.Coupon != null || fiscalResult.NfceReturn != null)
                            {
                                this.OperationState.CurrentSale = await this._saleService
                                        .FillCompleteFiscalSale(fiscalResult, this.OperationState.CurrentSale);

                                if (fiscalResult.Coupon != null)
                                {
                                    this.OperationState.CurrentSale.Coupon.SatDeviceName = this.OperationState.Pos.SatDeviceName;
                                    this.OperationState.CurrentSale.Coupon.SatDeviceSerialNumber = this.OperationState.Pos.SatDeviceSerialNumber;
                                    this.OperationState.CurrentSale.Coupon.SatModelName = this.OperationState.Pos.SatModelName;
                                }
                                else if (fiscalResult.NfceReturn != null)
                                {
                                    this.OperationState.CurrentSale.OperationOrderCode = this.OperationState.CurrentNfceReceiptNumber;
                                }
                            }
                            else
                            {
                                // Without a fiscal document, the operation code comes from local
                                // counters. In order mode, a credit sale uses its SaleIndex and
                                // other orders advance LastCooOrder. Outside order mode,
                                // LastCooSale advances. Example: LastCooSale 41 becomes 42, which
                                // is used as the code.
                                if (this.OperationState.IsOrderMode)
                                {
                                    if (this.OperationState.CustomerCreditInProgress)
                                        this.OperationState.CurrentSale.OperationOrderCode = this.OperationState.CurrentSale.SaleIndex;
                                    else
                                    {
                                        ++this.OperationState.LastCooOrder;
                                        this.OperationState.CurrentSale.OperationOrderCode = this.OperationState.LastCooOrder;
                                    }
                                }
                                else
                                {
                                    ++this.OperationState.LastCooSale;
                                    this.OperationState.CurrentSale.OperationOrderCode = OperationState.LastCooSale;
                                }
                            }

                            // When the POS has a password configuration, GeneratePassword returns
                            // the updated list of used passwords. The newest one is formatted as
                            // three digits, so 7 becomes "007".
                            if (!string.IsNullOrEmpty(this.OperationState.Pos.PasswordConfig.ToString()))
                            {
                                this.OperationState.PasswordsUsed = await this._passwordService.GeneratePassword(this.OperationState.Pos.PasswordConfig, this.OperationState.PasswordsUsed);
                                this.OperationState.CurrentSale.PasswordOrder = this.OperationState.PasswordsUsed.Last().ToString("000");
                            }

                            // Every reason is stamped with the sale's operation code, or 0 when
                            // there is none. This has to run after the code was assigned above.
                            if (this.OperationState.CurrentSale.OperationReasons?.Count > 0)
                                foreach (var operationReasonsPos in this.OperationState.CurrentSale.OperationReasons)
                                {
                                    operationReasonsPos.OperationOrderCode = this.OperationState.CurrentSale.OperationOrderCode ?? 0;
                                }

                            // The consumer's document and name are copied, and both stay null when
                            // there is no consumer.
                            this.OperationState.CurrentPayments.Last().Finalized = true;
                            this.OperationState.CurrentSale.CpfCnpj = this.OperationState.CurrentConsumer?.CpfCnpj;
                            this.OperationState.CurrentSale.Name = this.OperationState.CurrentConsumer?.Name;

                            // Non-stop payments are confirmed only after fiscal completion. A
                            // stored response with a TransactionID and both return codes 0 is
                            // confirmed with the cloud API. Any other stored state cancels the
                            // sale.
                            if (this.OperationState.Company.Parameterization?.IsSemPararIntegrationEnabled == true)
                                if (this.CurrentSelectedPaymentFormGroup.IsSemParar)
                                    if (!string.IsNullOrEmpty(this.OperationState.NonStopConfirmPaymentResponse?.Dados?.TransactionID) &&
                                        this.OperationState.NonStopConfirmPaymentResponse?.Dados?.CodigoRetorno == 0 &&
                                        this.OperationState.NonStopConfirmPaymentResponse?.Status?.CodigoRetorno == 0)
                                    {
                                        var nonStopConfirmPaymentRes = await _nonStopPaymentService.
                                            ConfirmPayment(this.OperationState.Company.Parameterization?.SemPararCloudApiUrl,
                                            this.OperationState.Company.Parameterization?.SemPararApiKey,
                                            this.OperationState.Company.Parameterization?.SemPararCompanyCode,
                                            this.OperationState.NonStopConfirmPaymentResponse?.Dados?.TransactionID);

                                        // A null confirmation or a non-zero return code cancels
                                        // the completed sale. SelectSale points at it, the stored
                                        // responses are emptied, the last sales are reloaded,
                                        // ExecuteConfirmSale runs, and the screen starts over.
                                        if (nonStopConfirmPaymentRes == null ||
                                            nonStopConfirmPaymentRes.Dados?.CodigoRetorno != 0)
                                        {
                                            this.WarningMessage = $"Venda será cancelada \n Erro na autorização do pagamento \n" +
                                                (!string.IsNullOrEmpty(this.OperationState.NonStopConfirmPaymentResponse?.Status?.Detalhe?.Mensagem) ?
                                                this.OperationState.NonStopConfirmPaymentResponse?.Status?.Detalhe?.Mensagem : " ");
                                            this.WarningAlert = true;
                                            this.SelectSale = this.OperationState.CurrentSale;
                                            this.OperationState.NonStopConfirmPaymentResponse = new NonStopConfirmPaymentResponseModel();
                                            this.OperationState.NonStopPrePaymentResponse = new NonStopPrePaymentResponseModel();
                                            await this.LoadLastSales();
                                            await this.ExecuteConfirmSale();
                                            await MvvmCross.Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                                            {
                                                return this.ExecuteStartOverCommand();
                                            });
                                            this.PaymentEditIsVisible = false;
                                            this.PaymentTermEditIsVisible = false;
                                            this.PaymentConfirmedIsVisible = false;
                                            this.MoneyChangeSuggestionsIsVisible = false;
                                            this.ApplicationTefError = false;
                                            this.PaymentChosen = false;
                                            this.PaymentChoice = false;
                                            this.PaymentIsVisible = false;
                                            this.IsLoading = false;
                                            this.ExecuteStartOverCommand();
                                            return;
                                        }
                                        // The successful confirmation is kept on the sale.
                                        this.OperationState.CurrentSale.NonStopPaymentResponse = nonStopConfirmPaymentRes;
                                    }
                                    else
                                    {
                                        // No usable stored response, so the sale is cancelled the
                                        // same way.
                                        this.WarningMessage = $"Venda será cancelada \n Erro na confirmação do pagamento \n";
                                        this.WarningAlert = true;
                                        this.SelectSale = this.OperationState.CurrentSale;
                                        this.OperationState.NonStopConfirmPaymentResponse = new NonStopConfirmPaymentResponseModel();
                                        this.OperationState.NonStopPrePaymentResponse = new NonStopPrePaymentResponseModel();
                                        await this.LoadLastSales();
                                        await this.ExecuteConfirmSale();
                                        await MvvmCross.Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                                        {
                                            return this.ExecuteStartOverCommand();
                                        });
                                        this.PaymentEditIsVisible = false;
                                        this.PaymentTermEditIsVisible = false;
                                        this.PaymentConfirmedIsVisible = false;
                                        this.MoneyChangeSuggestionsIsVisible = false;
                                        this.ApplicationTefError = false;
                                        this.PaymentChosen = false;
                                        this.PaymentChoice = false;
                                        this.PaymentIsVisible = false;
                                        this.IsLoading = false;
                                        this.ExecuteStartOverCommand();
                                        return;
                                    }

                            // TEF payments, found by a non-empty NSU, are confirmed after fiscal
                            // completion. If confirmation fails, the sale is cancelled with
                            // ExecuteConfirmSale(true) and its TEF coupons are cancelled. The cart
                            // is then cleared and the inputs are reset.
                            if (this.OperationState.CurrentPayments.Any(n => !string.IsNullOrEmpty(n.TefTransaction?.Nsu)))
                            {
                                if (!await this.ExecuteConfirmPaymentTef())
                                {
                                    this.WarningMessage = $"Venda será cancelada \n Erro na confirmação do pagamento TEF ";
                                    this.WarningAlert = true;
                                    this.SelectSale = this.OperationState.CurrentSale;
                                    await this.LoadLastSales();
                                    await this.ExecuteConfirmSale(true);
                                    await this.CancelCouponsTef(true);
                                    await MvvmCross.Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                                    {
                                        return this.ExecuteStartOverCommand();
                                    });
                                    this.TipToWaiterIsVisible = false;
                                    this.PaymentEditIsVisible = false;
                                    this.PaymentTermEditIsVisible = false;
                                    this.TemporaryAlert = false;
                                    this.TemporaryAlertIconIsVisible = true;
                                    this.PaymentConfirmedIsVisible = false;
                                    this.MoneyChangeSuggestionsIsVisible = false;
                                    this.ApplicationTefError = false;
                                    this.IsLoading = false;
                                    this.PaymentChosen = false;
                                    this.PaymentChoice = false;
                                    this.IsLoading = false;
                                    this.OperationState.CartItems?.Clear();
                                    await this.ExecuteStartOverCommand();
                                    this.TypValue = 0;
                                    this.PaymentTypValue = 0;
                                    this.AddSellPriceTypValue = 0;
                                    this.TypedValue = "0";
                                    this.AlphaTypedValue = "";
                                    this.PaymentTypedValue = "0";
                                    this.CanExecuteConfirmOperationCommand();
                                    return;

                                }
                            }

                            // Printing and order-check closing run inside this try. An exception
                            // is logged, the print error is shown, and the method returns before
                            // the sale is completed.
                            try
                            {
                                // For SAT sales with IsOmieIntegrationEnabled set, the coupon
                                // discount, promotion discount and addition are copied onto the
                                // sale.
                                if (this.OperationState.CurrentSale.IsSat &&
                                this.OperationState.Company.Parameterization.IsOmieIntegrationEnabled)
                                {
                                    this.OperationState.CurrentSale.DiscountValue = this.OperationState.CurrentDiscountCoupon;
                                    this.OperationState.CurrentSale.DiscountPromotionValue = this.OperationState.PromotionsDiscount;
                                    this.OperationState.CurrentSale.AdditionValue = this.OperationState.CurrentAddition;
                                }

                                await Task.Run(() =>
                                {
                                    return this.GetMarketingClassificationAsync();
                                }).ConfigureAwait(false);

                                // GetMarketingClassificationAsync runs again when
                                // CheckConnectionLimit is true and sales aren't being reprocessed.
                                if (await this.CheckConnectionLimit() && !this.OperationState.ReprocessingSales)
                                    await Task.Run(() =>
                                    {
                                        return GetMarketingClassificationAsync();
                                    }).ConfigureAwait(false);

                                // PrintSale reports whether printing succeeded. On false, the
                                // remaining work still runs: remote and kitchen packages, TEF
                                // coupons, the takeout ticket and order-check closing. The print
                                // error is then shown and the method returns without
                                // OnCompleteSale and without clearing the cart.
                                var printerTask = await _posPrinterService
                                    .PrintSale(this.OperationState.CurrentSale, this.OperationState.Company, this.OperationState.Pos,
                                    this.OperationState.CurrentCollaborator, this.OperationState.CurrentConsumer, this.OperationState.CurrentCashierOpening);

                                if (!printerTask)
                                {
                                    if (this.OperationState.Pos.AllowRemotePrinting ?? false)
                                    {
                                        // Remote, kitchen and KDS packages are built from cart
                                        // items that are not yet printed and don't come from an
                                        // order check.
                                        var remotePrinterTask = _remotePrintingService.
                                                    GenerateRemotePrintingPackages(
                                                        this.OperationState.CartItems?.Where(n => !n.PrintOut && !n.IsOrderCheckItem).ToList(),
                                                        this.OperationState.PrinterModels,
                                                        this.OperationState.Pos,
                                                        this.OperationState.CurrentCollaborator,
                                                        this.OperationState.CurrentCashierOpening.MovementDate,
                                                        this.OperationState.CurrentSale.OperationOrderCode.GetValueOrDefault(),
                                                        this.OperationState.CurrentSale.IsOrder,
                                                        this.OperationState.CurrentSale.Observation,
                                                        this.OperationState.CurrentSale.PasswordOrder,
                                                        this.OperationState.CurrentConsumer?.Name);
                                        await Task.Run(() => { return remotePrinterTask.ConfigureAwait(false); }).ConfigureAwait(false);

                                        var kitchenOrderTask = _orderKitchenService.
                                                                GenerateOrderKitchenPackages(
                                                                    this.OperationState.CurrentSale,
                                                                    this.OperationState.CartItems?.Where(n => !n.PrintOut && !n.IsOrderCheckItem).ToList(),
                                                                    this.OperationState.PrinterModels,
                                                                    this.OperationState.Pos,
                                                                    this.OperationState.CurrentConsumer?.Name,
                                                                    this.OperationState.CurrentCollaborator.OperatorLogin);
                                        await Task.Run(() => { return kitchenOrderTask.ConfigureAwait(false); }).ConfigureAwait(false);

                                        var sendOrderTask = _orderKdsLegacyService.
                                            GenerateOrderKdsLegacyPackages(
                                            this.OperationState.CartItems?.Where(n => !n.PrintOut && !n.IsOrderCheckItem).ToList(),
                                            this.OperationState.PrinterModels,
                                            this.OperationState.Pos,
                                            this.OperationState.CurrentCollaborator,
                                            this.OperationState.CurrentSale.Observation,
                                            this.OperationState.CurrentSale.OperationOrderCode.GetValueOrDefault(),
                                            this.OperationState.CurrentSale.IsOrder,
                                            this.OperationState.CurrentSale.PasswordOrder);
                                        await Task.Run(() => { return sendOrderTask.ConfigureAwait(false); }).ConfigureAwait(false);
                                    }

                                    // TEF transaction coupons are printed after the packages.
                                    await this.PrintTefTransactionCoupons();

                                    if (this.OperationState.Pos.PrintTakeoutTicket)
                                    {
                                        // The takeout ticket is started on the thread pool, and
                                        // the method goes on without waiting for it.
                                        var printOutTask = Task.Run(() =>
                                        {
                                            return OnPrintOut();
                                        }).ConfigureAwait(false);

                                    }

                                    // Order checks are closed only for sales that aren't customer
                                    // credit, and only when a single check has cart items or
                                    // several checks were selected.
                                    if ((this.OperationState.CustomerCreditInProgress == false) &&
                                    ((this.OperationState.CurrentOrderCheck?.OrderCheckCode > 0 && this.CartItems.Count > 0) ||
                                    (this.OperationState.CurrentOrderChecksSelected?.Count > 0)))
                                    {
                                        // error records whether saving the order-check history
                                        // threw. The exception itself is discarded.
                                        int error = 0;

                                        try
                                        {
                                            // With selected checks, the history request lists
                                            // their codes. Otherwise it lists the current check's
                                            // linked codes. With AskSeller true, the seller's
                                            // login and name are sent, otherwise the
                                            // collaborator's.
                                            if (this.OperationState.CurrentOrderChecksSelected?.Count > 0)
                                                _ = await _orderCheckService
                                                .SaveOrderCheckHistoric(_orderCheckService.FillOrderCheckListRequest(this.OperationState.CurrentOrderCheck,
                                                this.OperationState.CurrentOrderChecksSelected.Select(n => n.OrderCheckCode).ToList(),
                                                this.OperationState.PrinterModels?.FirstOrDefault(p => p.PrinterDefault),
                                                this.OperationState.Company.TradingName,
                                                this.OperationState.Company.DocumentNumber,
                                                this.OperationState.Pos.Code, this.OperationState.Pos.AskSeller == true ?
                                                        this.OperationState.CurrentSeller?.OperatorLogin :
                                                        this.OperationState.CurrentCollaborator.OperatorLogin,
                                                this.OperationState.Pos.AskSeller == true ? this.OperationState.CurrentSeller?.Name : this.OperationState.CurrentCollaborator.Name,
                                                this.OperationState.ServiceCharges, true,
                                                !string.IsNullOrEmpty(this.OperationState.Company.Parameterization.TicketGateModelId),
                                                this.OperationState.Company.Parameterization.IsEasyChoppEnabled, this.OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled),
                                                this.OperationState.UrlOrderCheckApi, this.OperationState.IsLocalOrderCheckService);
                                            else
                                            {
                                                _ = await _orderCheckService
                                                .SaveOrderCheckHistoric(_orderCheckService
                                                .FillOrderCheckListRequest(this.OperationState.CurrentOrderCheck,
                                                this.OperationState.CurrentOrderCheck?.OrderCheckCodesLinked,
                                                this.OperationState.PrinterModels?.FirstOrDefault(p => p.PrinterDefault),
                                                this.OperationState.Company.TradingName,
                                                this.OperationState.Company.DocumentNumber,
                                                this.OperationState.Pos.Code, this.OperationState.Pos.AskSeller == true ? this.OperationState.CurrentSeller?.OperatorLogin : this.OperationState.CurrentCollaborator.OperatorLogin,
                                                this.OperationState.Pos.AskSeller == true ? this.OperationState.CurrentSeller?.Name : this.OperationState.CurrentCollaborator.Name,
                                                this.OperationState.ServiceCharges, true,
                                                !string.IsNullOrEmpty(this.OperationState.Company.Parameterization.TicketGateModelId),
                                                this.OperationState.Company.Parameterization.IsEasyChoppEnabled, this.OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled),
                                                this.OperationState.UrlOrderCheckApi, this.OperationState.IsLocalOrderCheckService);

                                                // A check being closed by name is removed from
                                                // ClosingOrderCheckByNameList and from the four
                                                // lists that hold it.
                                                if (this.OperationState.ClosingOrderCheckByNameList.Contains(this.OperationState.CurrentOrderCheck.OrderCheckCode))
                                                {
                                                    this.OperationState.ClosingOrderCheckByNameList.Remove(this.OperationState.CurrentOrderCheck.OrderCheckCode);
                                                    this.OperationState.CurrentOrderChecks?.Remove(this.OperationState.CurrentOrderChecks.First(
                                                        t => t.OrderCheckCode == this.OperationState.CurrentOrderCheck.OrderCheckCode));
                                                    this.CurrentOrderChecksMap?.Remove(this.CurrentOrderChecksMap.First(t => t.OrderCheckCode == this.OperationState.CurrentOrderCheck.OrderCheckCode));
                                                    this.CurrentOrderChecks?.Remove(this.CurrentOrderChecks.First(t => t.OrderCheckCode == this.OperationState.CurrentOrderCheck.OrderCheckCode));
                                                    this.OrderCheckModelList?.Remove(this.OrderCheckModelList.First(t => t.OrderCheckCode == this.OperationState.CurrentOrderCheck.OrderCheckCode));
                                                }
                                            }

                                        }
                                        catch
                                        {
                                            error = 1;
                                        }

                                        // A failed close keeps the sale but shows the failing
                                        // codes for about two seconds.
                                        if (error == 1)
                                        {
                                            this.AlertMessage = $"Erro ao  tentar fechar as comandas/mesas: {this.OperationState.CurrentSale.OrderCheckCodes}";
                                            await Task.Factory.StartNew(() => { return true; }).ConfigureAwait(false);
                                            for (int alertSeconds = 0; alertSeconds < 2; alertSeconds++)
                                                System.Threading.Thread.Sleep(1000);
                                            this.TemporaryAlert = false;
                                            this.IsLoading = false;
                                        }
                                    }

                                    // The print error is shown only after the order checks are
                                    // closed.
                                    this.ShowPrintError(false);
                                    return;
                                }

                                // The same package generation as in the print-failure branch, here
                                // on the normal path after a successful print.
                                if (this.OperationState.Pos.AllowRemotePrinting ?? false)
                                {
                                    var remotePrinterTask = _remotePrintingService.
                                                GenerateRemotePrintingPackages(
                                                    this.OperationState.CartItems?.Where(n => !n.PrintOut && !n.IsOrderCheckItem).ToList(),
                                                    this.OperationState.PrinterModels,
                                                    this.OperationState.Pos,
                                                    this.OperationState.CurrentCollaborator,
                                                    this.OperationState.CurrentCashierOpening.MovementDate,
                                                    this.OperationState.CurrentSale.OperationOrderCode.GetValueOrDefault(),
                                                    this.OperationState.CurrentSale.IsOrder,
                                                    this.OperationState.CurrentSale.Observation,
                                                    this.OperationState.CurrentSale.PasswordOrder,
                                                    this.OperationState.CurrentConsumer?.Name);
                                    await Task.Run(() => { return remotePrinterTask.ConfigureAwait(false); }).ConfigureAwait(false);

                                    var kitchenOrderTask = _orderKitchenService.
                                                            GenerateOrderKitchenPackages(
                                                                this.OperationState.CurrentSale,
                                                                this.OperationState.CartItems?.Where(n => !n.PrintOut && !n.IsOrderCheckItem).ToList(),
                                                                this.OperationState.PrinterModels,
                                                                this.OperationState.Pos,
                                                                this.OperationState.CurrentConsumer?.Name,
                                                                this.OperationState.CurrentCollaborator.OperatorLogin);
                                    await Task.Run(() => { return kitchenOrderTask.ConfigureAwait(false); }).ConfigureAwait(false);

                                    var sendOrderTask = _orderKdsLegacyService.
                                        GenerateOrderKdsLegacyPackages(
                                        this.OperationState.CartItems?.Where(n => !n.PrintOut && !n.IsOrderCheckItem).ToList(),
                                        this.OperationState.PrinterModels,
                                        this.OperationState.Pos,
                                        this.OperationState.CurrentCollaborator,
                                        this.OperationState.CurrentSale.Observation,
                                        this.OperationState.CurrentSale.OperationOrderCode.GetValueOrDefault(),
                                        this.OperationState.CurrentSale.IsOrder,
                                        this.OperationState.CurrentSale.PasswordOrder);
                                    await Task.Run(() => { return sendOrderTask.ConfigureAwait(false); }).ConfigureAwait(false);
                                }

                                await this.PrintTefTransactionCoupons();

                                if (this.OperationState.Pos.PrintTakeoutTicket)
                                {
                                    var printOutTask = Task.Run(() =>
                                    {
                                        return OnPrintOut();
                                    }).ConfigureAwait(false);

                                }
                            }
                            catch (Exception ex)
                            {
                                this.IsLoading = false;

                                _logService.LogException(ex, this.OperationState.Pos.Code, "CarPaymentViewModel.ExecuteConfirmPayment() - _posPrinterService.PrintSale");
                                this.ShowPrintError(false);
                                return;
                            }

                            this.ApplicationTefError = false;

                            // The final change is recomputed from all payments against TotalCart,
                            // which includes any tip, and kept in CurrentChange. Example: a total
                            // of 50 plus a tip of 5 paid with 70 gives 15, matching the tip pass.
                            this.Change = Math.Abs(Math.Round((this.TotalCart - this.OperationState.CurrentPayments.Sum(n => n.Value.GetValueOrDefault())), 2));
                            this.OperationState.CurrentChange = this.Change;

                            // The cart is cleared and the payment panels are closed before order
                            // checks are closed and OnCompleteSale runs.
                            this.OperationState.CartItems?.Clear();
                            this.TipToWaiterIsVisible = false;
                            this.PaymentEditIsVisible = false;
                            this.PaymentTermEditIsVisible = false;
                            this.TemporaryAlert = false;
                            this.TemporaryAlertIconIsVisible = true;
                            this.PaymentConfirmedIsVisible = false;
                            this.MoneyChangeSuggestionsIsVisible = false;
                            this.ApplicationTefError = false;
                            this.IsLoading = false;

                            // The same order-check closing rules as in the print-failure branch.
                            if ((this.OperationState.CustomerCreditInProgress == false) &&
                                ((this.OperationState.CurrentOrderCheck?.OrderCheckCode > 0 && this.CartItems.Count > 0) ||
                                (this.OperationState.CurrentOrderChecksSelected?.Count > 0)))
                            {
                                int error = 0;
                                try
                                {
                                    if (this.OperationState.CurrentOrderChecksSelected?.Count > 0)
                                        _ = await _orderCheckService
                                        .SaveOrderCheckHistoric(_orderCheckService.FillOrderCheckListRequest(this.OperationState.CurrentOrderCheck,
                                        this.OperationState.CurrentOrderChecksSelected.Select(n => n.OrderCheckCode).ToList(),
                                        this.OperationState.PrinterModels?.FirstOrDefault(p => p.PrinterDefault),
                                        this.OperationState.Company.TradingName,
                                        this.OperationState.Company.DocumentNumber,
                                        this.OperationState.Pos.Code, this.OperationState.Pos.AskSeller == true ?
                                                this.OperationState.CurrentSeller?.OperatorLogin :
                                                this.OperationState.CurrentCollaborator.OperatorLogin,
                                        this.OperationState.Pos.AskSeller == true ? this.OperationState.CurrentSeller?.Name : this.OperationState.CurrentCollaborator.Name,
                                        this.OperationState.ServiceCharges, true,
                                        !string.IsNullOrEmpty(this.OperationState.Company.Parameterization.TicketGateModelId),
                                        this.OperationState.Company.Parameterization.IsEasyChoppEnabled, this.OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled),
                                        this.OperationState.UrlOrderCheckApi, this.OperationState.IsLocalOrderCheckService);
                                    else
                                    {
                                        _ = await _orderCheckService.SaveOrderCheckHistoric(_orderCheckService.
                                        FillOrderCheckListRequest(this.OperationState.CurrentOrderCheck,
                                        this.OperationState.CurrentOrderCheck?.OrderCheckCodesLinked,
                                        this.OperationState.PrinterModels?.FirstOrDefault(p => p.PrinterDefault),
                                        this.OperationState.Company.TradingName,
                                        this.OperationState.Company.DocumentNumber, this.OperationState.Pos.Code,
                                        this.OperationState.Pos.AskSeller == true ? this.OperationState.CurrentSeller?.OperatorLogin :
                                            this.OperationState.CurrentCollaborator.OperatorLogin,
                                        this.OperationState.Pos.AskSeller == true ? this.OperationState.CurrentSeller?.Name : this.OperationState.CurrentCollaborator.Name,
                                        this.OperationState.ServiceCharges, true,
                                        !string.IsNullOrEmpty(this.OperationState.Company.Parameterization.TicketGateModelId),
                                        this.OperationState.Company.Parameterization.IsEasyChoppEnabled, this.OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled),
                                        this.OperationState.UrlOrderCheckApi, this.OperationState.IsLocalOrderCheckService);

                                        if (this.OperationState.ClosingOrderCheckByNameList.Contains(this.OperationState.CurrentOrderCheck.OrderCheckCode))
                                        {
                                            this.OperationState.ClosingOrderCheckByNameList.Remove(this.OperationState.CurrentOrderCheck.OrderCheckCode);
                                            this.OperationState.CurrentOrderChecks?.Remove(this.OperationState.CurrentOrderChecks.First(
                                                t => t.OrderCheckCode == this.OperationState.CurrentOrderCheck.OrderCheckCode));
                                            this.CurrentOrderChecksMap?.Remove(this.CurrentOrderChecksMap.First(t => t.OrderCheckCode == this.OperationState.CurrentOrderCheck.OrderCheckCode));
                                            this.CurrentOrderChecks?.Remove(this.CurrentOrderChecks.First(t => t.OrderCheckCode == this.OperationState.CurrentOrderCheck.OrderCheckCode));
                                            this.OrderCheckModelList?.Remove(this.OrderCheckModelList.First(t => t.OrderCheckCode == this.OperationState.CurrentOrderCheck.OrderCheckCode));
                                        }
                                    }

                                }
                                catch
                                {
                                    error = 1;
                                }

                                if (error == 1)
                                {
                                    this.AlertMessage = $"Erro ao  tentar fechar as comandas/mesas: {this.OperationState.CurrentSale.OrderCheckCodes}";
                                    await Task.Factory.StartNew(() => { return true; }).ConfigureAwait(false);
                                    for (int alertSeconds = 0; alertSeconds < 2; alertSeconds++)
                                        System.Threading.Thread.Sleep(1000);
                                    this.TemporaryAlert = false;
                                    this.IsLoading = false;
                                }
                            }

                            // OnCompleteSale runs on the main thread through the MvvmCross
                            // dispatcher and is awaited before the finished panel shows.
                            this.IsLoading = true;

                            await MvvmCross.Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                            {
                                return this.OnCompleteSale();
                            });
                            this.PaymentFinishedIsVisible = true;
                            this.IsLoading = false;

                            // When TEF invoices exist, the operator is asked to print the
                            // establishment copy, and _invoiceCount starts at 0.
                            if (this.OperationState.TefInvoices?.Count > 0)
                            {
                                this.TypedMessage = "Comprovante TEF";
                                this.QuestionMessage = "Pressione 'Ok' para imprimir via estabelecimento!";
                                this.TefMessage = true;
                                this._invoiceCount = 0;
                            }

                        }
                        else
                        {
                            // Failure path: _paymentFailureContainsTef is set when any payment has
                            // a TEF NSU. A later confirm on the payment panels then skips adding a
                            // payment and retries completion of the same sale.
                            this._paymentFailureContainsTef = this.OperationState.CurrentPayments?.Any(n =>
    !string.IsNullOrEmpty(n.TefTransaction?.Nsu)) ?? false;

                            // The error is logged together with the sale, and TryAgainSaleComplete
                            // then reports it.
                            this._logService.LogSatSaleError(this.OperationState.CurrentSale, this.OperationState.Pos.Code, fiscalResult.ErrorMessage);

                            this._paymentFailure = true;
                            this.TipToWaiterIsVisible = false;
                            this.Title = "Venda";

                            this.TryAgainSaleComplete(fiscalResult);

                            this.IsLoading = false;
                            // When the error dialog is showing, NFC-e is installed and the error
                            // text reports an invalid service address or a communication failure,
                            // the NFC-e contingency is prepared.
                            if (this.MessageBoxError && this.OperationState.Pos.IsNfceInstalled == true &&
                                    (fiscalResult.ErrorMessage.Contains("Endereço do Serviço inválido ou sem comunicação")
                                    || fiscalResult.ErrorMessage.Contains("Falha na comunicação com o serviço")))
                            {
                                await this.PrepareContingencyNfCe(fiscalResult);
                            }
                            return;
                        }
                        fiscalResult = null;
                    }
                    catch (Exception ex)
                    {
                        // Any exception in the payment path ends here. It is logged and reported
                        // through TryAgainSaleComplete with Code -1.
                        _logService.LogException(ex, this.OperationState.Pos.Code, "CarPaymentViewModel.ExecuteConfirmPayment()");

                        this._paymentFailure = true;
                        this.Title = "Venda";

                        var fisRes = new FiscalResult { Code = -1, Completed = false, ErrorMessage = "Erro na finalização da Venda" };
                        this.TryAgainSaleComplete(fisRes);

                        this.IsLoading = false;
                        return;
                    }
                }
                else if (this.LinkOrderCheckIsVisible)
                {
                    // Link-order-check panel: the typed code is matched as text against each
                    // check's code in the local list.
                    var order = this.OperationState.CurrentOrderChecks?.FirstOrDefault(x => x.OrderCheckCode.ToString().
                                                Equals(this.TypedIntValue));

                    if (order != null)
                    {
                        // The server copy replaces the local one only when it carries a code above
                        // 0. When the server can't be reached, the local copy is used after a
                        // two-second alert.
                        var orderCheck = await this._orderCheckService.GetOrderCheckMovement(order.OrderCheckCode,
                            this.OperationState.UrlOrderCheckApi, this.OperationState.IsLocalOrderCheckService);
                        if (!orderCheck.ResultOk)
                        {
                            this.AlertMessage = "Sem conexão com o servidor de mesas!\n A operação pode ser concluida!";

                            await Task.Factory.StartNew(() => { return true; }).ConfigureAwait(false);
                            for (int alertSeconds = 0; alertSeconds < 2; alertSeconds++)
                                System.Threading.Thread.Sleep(1000);
                            this.TemporaryAlert = false;
                        }
                        else if (orderCheck.OrderCheckCode > 0)
                        {
                            order = orderCheck;
                        }
                    }

                    // Neither copy was found, so the typed code is cleared and the not-exists
                    // message is shown.
                    if (order == null)
                    {
                        this.TypedIntValue = "";
                        this.MessageOrderCheckNotExists = true;
                        this.CanExecuteConfirmOperationCommand();
                        return;
                    }

                    // Group checks cannot be linked here.
                    if (order.IsGroupCheck)
                    {
                        this.MessageOrderCheckNotExists = true;
                        this.CanExecuteConfirmOperationCommand();
                    }
                    else
                    {
                        // A check is refused when it is canceled, in payment or closed, already
                        // selected, or tied to a table.
                        if ((order.Status == OrderCheckModels.Status.Canceled ||
                            order.Status == OrderCheckModels.Status.InPayment ||
                            order.Status == OrderCheckModels.Status.Closed) ||
                            this.OrderChecksSelected.Any(t => t.OrderCheckCode == order.OrderCheckCode) ||
                            order.TableNumber > 0)
                        {
                            this.WarningMessage = $"Comanda não pode ser selecionada, verifique seu status ou vinculo";
                            this.WarningAlert = true;
                        }
                        else
                        {
                            // An accepted check is added to OrderChecksSelected with its totals,
                            // and TotalOrdersValue grows by the check's total.
                            this.OrderChecksSelected.Add(new OrderCheckModel { OrderCheckCode = order.OrderCheckCode, TotalValue = order.TotalValue, SubTotalValue = order.SubTotalValue });
                            this.TotalOrdersValue += order.TotalValue;
                            this.CanConfirmOrderChecksCommand();
                        }
                    }

                    // The panel returns with confirm disabled until a new code is typed.
                    this.TypedIntValue = "";
                    this.ConfirmOperationEnabled = false;
                    return;
                }

                else if (this.OrderCheckIsVisible)
                {
                    // Rename: the typed name goes onto the current check and onto its entries in
                    // both check lists. The title is then refreshed and the check is confirmed.
                    if (this.ChangeCustomerName == true)
                    {
                        this.ChangeCustomerName = false;
                        if (this.OperationState != null)
                        {
                            if (this.OperationState.CurrentOrderCheck != null)
                            {
                                this.OperationState.CurrentOrderCheck.CustomerName = this.AlphaTypedValue;

                                if (this.OperationState.CurrentOrderChecks?.FirstOrDefault(a => a.OrderCheckCode == this.OperationState.CurrentOrderCheck.OrderCheckCode) != null)
                                {
                                    this.OperationState.CurrentOrderChecks.FirstOrDefault(a => a.OrderCheckCode == this.OperationState.CurrentOrderCheck.OrderCheckCode).CustomerName = this.AlphaTypedValue;
                                }
                                if (this.CurrentOrderChecks?.FirstOrDefault(a => a.OrderCheckCode == this.OperationState.CurrentOrderCheck.OrderCheckCode) != null)
                                {
                                    this.CurrentOrderChecks.FirstOrDefault(a => a.OrderCheckCode == this.OperationState.CurrentOrderCheck.OrderCheckCode).CustomerName = this.AlphaTypedValue;
                                }

                                this.SetOrderCheckTitle();

                                await this.ExecuteConfirmOrderCheckCommand();
                                return;
                            }
                        }
                    }

                    // Head-count entry: TypedValue becomes the check's head count, and the
                    // order-check commands are re-evaluated before the totals refresh.
                    if (this.DigitQuantityHead)
                    {
                        this.DigitQuantityHead = false;
                        this.ChangeExists = true;
                        this.ChangeNotExists = false;
                        this.OperationState.CurrentOrderCheck.HeadCount = Convert.ToInt32(this.TypedValue);
                        this.HeadCount = this.TypedValue;

                        this.CanExecutePartialPaymentOrderCheckCommand();
                        this.CanExecutePrintListCommand();
                        this.CanExecuteBlockOrderCheckCommand();
                        this.CanExecuteTransferOrderCheckCommand();
                        await this.RefreshValues().ConfigureAwait(false);
                        this.TypedIntValue = "";
                        this.AlphaTypedValue = "";
                        return;
                    }
                    else if (this.ShowGroupOrderCheck)
                    {
                        // Table linking: typing the current table number returns without a change.
                        // An empty entry or an ineligible table ends at the table error.
                        if (!string.IsNullOrEmpty(this.TypedValue))
                        {
                            var tableNum = Convert.ToInt32(this.TypedValue);
                            if (tableNum == this.OperationState.CurrentOrderCheck.TableNumber)
                            {
                                this.IsLoading = false;
                                this.TypedIntValue = "";
                                return;
                            }

                            // The server result is used when it is a group check with a code of 1
                            // or more. Otherwise the local list is tried.
                            var tableOrderCheck = await this._orderCheckService.GetOrderCheckMovement(tableNum, this.OperationState.UrlOrderCheckApi, this.OperationState.IsLocalOrderCheckService);

                            if (tableOrderCheck.OrderCheckCode < 1 || !tableOrderCheck.IsGroupCheck)
                            {
                                // A local check with the same code replaces the server result when
                                // present. If the result is still not a group check with a
                                // positive code, the table-not-found error is shown.
                                tableOrderCheck = this.OperationState.CurrentOrderChecks.Any(t => t.OrderCheckCode == tableNum)
                                    ? this.OperationState.CurrentOrderChecks?.FirstOrDefault(t => t.OrderCheckCode == tableNum)
                                    : tableOrderCheck;
                                if (tableOrderCheck.OrderCheckCode < 1 || !tableOrderCheck.IsGroupCheck)
                                {
                                    this.MessageTableError = "Mesa não encontrada, Verifique o cadastro!";
                                    this.AddTableError = true;
                                    this.IsLoading = false;
                                    this.TypedIntValue = "";
                                    return;
                                }
                            }

                            // A table can be linked only when it is a group check, not blocked,
                            // without items, and Available, Busy or Idle.
                            if (tableOrderCheck.IsGroupCheck && !tableOrderCheck.IsBlocked &&
                                (tableOrderCheck.Items == null || tableOrderCheck.Items?.Count < 1) &&
                                (tableOrderCheck.Status == OrderCheckModels.Status.Available ||
                                tableOrderCheck.Status == OrderCheckModels.Status.Busy ||
                                tableOrderCheck.Status == OrderCheckModels.Status.Idle))
                            {
                                this.ShowGroupOrderCheck = false;
                                this.AddTableError = false;
                                this.IsLoading = false;

                                this.TableIslLinked = true;
                                // A stored table password is decrypted for display, and a missing
                                // one gives an empty string.
                                this.TablePasswordConsult = string.IsNullOrEmpty(tableOrderCheck.TablePassword) ? "" : this._encryptionValidator.DecryptString(tableOrderCheck.TablePassword);


                                // During a table transfer, the operator is asked to confirm and
                                // the method returns after asking.
                                if (this.TransferTableIsVisible)
                                {
                                    this.TypedMessage = $"Deseja realmente Transferir a comanda da mesa {this.TableNumber} para a mesa {tableNum}?";
                                    this.QuestionMessage = "";
                                    this.ApplicationError = true;
                                    return;
                                }

                                // Otherwise the table number is set on the check and the check is
                                // confirmed.
                                this.TypedIntValue = "";
                                this.TableNumber = tableNum;
                                this.OperationState.CurrentOrderCheck.TableNumber = this.TableNumber;
                                await this.ExecuteConfirmOrderCheckCommand();
                                return;
                            }
                            else
                            {
                                // The error text says the table is in payment when its status is
                                // InPayment, and otherwise that it has items.
                                this.MessageTableError = $"Mesa {tableOrderCheck.OrderCheckCode} " +
                                    $"{(tableOrderCheck.Status == OrderCheckModels.Status.InPayment ? "está em cobrança e não pode ser vinculada," : "possui itens e não pode ser vinculada,")}";
                                this.AddTableError = true;
                                this.IsLoading = false;
                                this.TypedIntValue = "";
                            }
                        }

                        // Reached for an empty entry or an ineligible table. After the message
                        // above it sets the same error flags again.
                        this.AddTableError = true;
                        this.IsLoading = false;
                        this.TypedIntValue = "";
                        return;
                    }
                    else
                    {
                        // Item editing inside an order check. With the Transfer action, the check
                        // of the selected item is the destination.
                        this.DigitQuantityItemCart = false;
                        this.AddRemoveItemCart = false;
                        if (this.OrderCheckAction == OrderCheckAction.Transfer)
                        {
                            this.IsLoading = true;
                            var orderCheck = this.OperationState.CurrentOrderChecks?.FirstOrDefault(y => y.OrderCheckCode == this.ItemCartModelSelected.OrderCheckCode);

                            if (orderCheck != null)
                            {
                                // The destination is read again from the server. If the server
                                // can't be reached, the transfer stops after a two-second alert.
                                var orderCheckRequested = await this._orderCheckService.
                                    GetOrderCheckMovement(orderCheck.OrderCheckCode, this.OperationState.UrlOrderCheckApi, this.OperationState.IsLocalOrderCheckService);
                                if (!orderCheckRequested.ResultOk)
                                {
                                    this.AlertMessage = $"Serviço de comanda/mesa não encontrado em {this.OperationState.UrlOrderCheckApi} \n A operação pode ser concluida!";

                                    await Task.Factory.StartNew(() => { return true; }).ConfigureAwait(false);
                                    for (int alertSeconds = 0; alertSeconds < 2; alertSeconds++)
                                        System.Threading.Thread.Sleep(1000);
                                    this.TemporaryAlert = false;
                                    this.IsLoading = false;
                                    return;
                                }
                                this.OrderCheckSource = this.OperationState.CurrentOrderCheck;
                                // The server copy becomes the destination only with a code above
                                // 0, and the current check is the source. Choosing the same check
                                // does nothing.
                                this.OrderCheckDestination = orderCheckRequested.OrderCheckCode > 0 ? orderCheckRequested : orderCheck;
                                if (this.OperationState.CurrentOrderCheck.OrderCheckCode != orderCheck.OrderCheckCode)
                                {
                                    // A source with linked checks is a table. The destination must
                                    // be an empty, unblocked group check that is Available, Busy
                                    // or Idle, and then only the transfer-table confirmation is
                                    // offered. Anything else gets the warning, including an
                                    // eligible table when the transfer-table panel isn't visible.
                                    if (this.OperationState.CurrentOrderCheck?.OrderCheckCodesLinked != null &&
                                        this.OperationState.CurrentOrderCheck.OrderCheckCodesLinked.Any())
                                    {
                                        if (this.OrderCheckDestination.IsGroupCheck && !this.OrderCheckDestination.IsBlocked &&
                                            (this.OrderCheckDestination.Items == null || this.OrderCheckDestination.Items?.Count < 1) &&
                                            (this.OrderCheckDestination.Status == OrderCheckModels.Status.Available ||
                                            this.OrderCheckDestination.Status == OrderCheckModels.Status.Busy ||
                                            this.OrderCheckDestination.Status == OrderCheckModels.Status.Idle))
                                        {
                                            this.ShowGroupOrderCheck = false;
                                            this.AddTableError = false;
                                            this.IsLoading = false;

                                            this.TableIslLinked = true;
                                            this.TablePasswordConsult = string.IsNullOrEmpty(this.OrderCheckDestination.TablePassword) ? ""
                                                : this._encryptionValidator.DecryptString(this.OrderCheckDestination.TablePassword);


                                            if (this.TransferTableIsVisible)
                                            {
                                                this.TypedMessage = $"Deseja realmente Transferir as comandas da mesa {this.OperationState.CurrentOrderCheck.OrderCheckCode} para a mesa {this.OrderCheckDestination.OrderCheckCode}?";
                                                this.QuestionMessage = "";
                                                this.ApplicationError = true;
                                                return;
                                            }
                                        }
                                        this.WarningMessage = $"Mesa não pode ser selecionada, verifique seu status ou vinculo";
                                        this.WarningAlert = true;
                                        this.IsLoading = false;
                                        return;
                                    }

                                    // A plain check can't receive the transfer when it is
                                    // canceled, in payment, closed, blocked or linked to other
                                    // checks.
                                    if ((this.OrderCheckDestination.Status == OrderCheckModels.Status.Canceled ||
                                        this.OrderCheckDestination.Status == OrderCheckModels.Status.InPayment ||
                                        this.OrderCheckDestination.Status == OrderCheckModels.Status.Closed) ||
                                        this.OrderCheckDestination.IsBlocked ||
                                        (this.OrderCheckDestination.OrderCheckCodesLinked != null && this.OrderCheckDestination.OrderCheckCodesLinked.Any()))
                                    {
                                        this.WarningMessage = $"Comanda não pode ser selecionada, verifique seu status ou vinculo";
                                        this.WarningAlert = true;
                                        this.IsLoading = false;
                                        return;
                                    }

                                    // ExecuteTransferOrderCheckCommand runs once the destination
                                    // passes these tests.
                                    await this.ExecuteTransferOrderCheckCommand();
                                }
                                else
                                {
                                    this.IsLoading = false;
                                    return;
                                }
                            }
                            else
                            {
                                // No check with that code exists in the local list.
                                this.MessageOrderCheckNotExists = true;
                            }
                            this.IsLoading = false;
                            return;
                        }

                        // A quantity whose line value is at least 0.01 updates the selected item.
                        // Anything else removes it, including a null SellValue, which makes the
                        // comparison false. Example: 2 × 5.50 = 11.00 keeps the item, while 0
                        // removes it.
                        if (dTypedValue * this.ItemCartModelSelected?.SellValue >= 0.01)
                        {
                            if (this.CartItems != null)
                            {
                                // The update is queued only when the cart holds an order-check
                                // item or the same product. hasInCart and the selected item are
                                // captured before dispatch, and the queued work uses those
                                // captured values.
                                if (this.CartItems.FirstOrDefault(n => n.IsOrderCheckItem || n.ProductId == ItemCartModelSelected.ProductId) != null)
                                {
                                    var hasInCart = this.CartItems.Any(n => n.ProductId == ItemCartModelSelected.ProductId);
                                    var selectedItem = this.ItemCartModelSelected;
                                    MvvmCross.Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                                    {
                                        if (hasInCart)
                                        {
                                            var itemFilho = this.CartItems.Where(n => n == selectedItem)?.ToList();
                                            if (itemFilho?.Count > 0)
                                            {
                                                itemFilho?.ForEach(item =>
                                                {
                                                    // The update applies to every cart entry that is the
                                                    // selected item itself, matched by reference.
                                                    // Example: quantity 3 at 2.50 gives 7.50.
                                                    item.SetQuantity(dTypedValue);
                                                    // The quantity and total of the selected
                                                    // cart line are overwritten.
                                                    // This runs on the main thread because CartItems is
                                                    // bound to the view.
                                                    item.TotalValue = Math.Abs(Math.Round(dTypedValue * item.SellValue, 2, MidpointRounding.ToEven));
                                                });
                                            }
                                        }

                                    }, true);
                                }
                            }
                            // Flags mark the items as changed, and the order-check commands are
                            // re-evaluated.
                            this.ItemsChange = true;
                            this.ChangeBlock = false;
                            this.ChangeExists = true;
                            this.ChangeNotExists = false;
                            this.CanExecutePartialPaymentOrderCheckCommand();
                            this.CanExecutePrintListCommand();
                            this.CanExecuteBlockOrderCheckCommand();
                            this.CanExecuteTransferOrderCheckCommand();
                        }
                        else
                        {
                            this.CartItems.Remove(this.ItemCartModelSelected);
                        }
                        // Totals are refreshed after either the update or the removal.
                        await this.RefreshValues().ConfigureAwait(false);
                    }
                }
                else if (this.OrderCheckMapIsVisible)
                {
                    // Order-check map search: a non-zero typed number finds a check by table
                    // number. Otherwise AlphaTypedValue is used, as a code when it is all digits
                    // or as part of a customer name, ignoring case.
                    this.IsLoading = true;
                    var orderCheckModel = new OrderCheckModel();
                    if (dTypedValue != 0)
                    {
                        orderCheckModel = this.OperationState.CurrentOrderChecks?.FirstOrDefault(t => t.TableNumber == dTypedValue);
                    }
                    else
                    {
                        // An empty search shows the not-exists message and clears the current
                        // check.
                        if (string.IsNullOrEmpty(this.AlphaTypedValue))
                        {
                            this.MessageOrderCheckNotExists = true;
                            this.OperationState.CurrentOrderCheck = null;
                            this.CanExecuteConfirmOperationCommand();
                            this.IsLoading = false;
                            return;
                        }

                        if (this.AlphaTypedValue.All(char.IsNumber))
                        {
                            var alphaTypedValueInt = Convert.ToInt64(this.AlphaTypedValue);
                            orderCheckModel = this.OrderCheckModelList?.FirstOrDefault(t => t.OrderCheckCode == alphaTypedValueInt);
                        }
                        else
                        {
                            orderCheckModel = this.OrderCheckModelList?.FirstOrDefault(t =>
                            t.CustomerName != null && t.CustomerName.ToLower().Contains(this.AlphaTypedValue.ToLower()));

                            if (orderCheckModel != null)
                            {
                                var code = orderCheckModel.OrderCheckCode;
                                // A name match is swapped for the OperationState entry with the
                                // same code.
                                orderCheckModel = this.OperationState.CurrentOrderChecks?.FirstOrDefault(n => n.OrderCheckCode == Convert.ToInt32(code));
                            }
                        }
                    }



                    // Only a found check with a positive code is read from the server. If the
                    // server can't be reached, a two-second alert is shown and no action is taken.
                    if (orderCheckModel?.OrderCheckCode > 0)
                    {
                        var orderCheckRequested = await this._orderCheckService.GetOrderCheckMovement(orderCheckModel.OrderCheckCode,
                            this.OperationState.UrlOrderCheckApi, this.OperationState.IsLocalOrderCheckService);

                        if (!orderCheckRequested.ResultOk)
                        {

                            this.AlertMessage = $"Falha na comunicação com o serviço de Cartão/Mesa!\n A operação pode ser concluida!";
                            await Task.Factory.StartNew(() => { return true; }).ConfigureAwait(false);
                            for (int alertSeconds = 0; alertSeconds < 2; alertSeconds++)
                                System.Threading.Thread.Sleep(1000);
                            this.TemporaryAlert = false;
                        }
                        else
                        {
                            // Transfer from the map: the destination must be a group check that
                            // isn't canceled, in payment or closed. The current check becomes the
                            // source for ExecuteTransferTableCommand.
                            if (this.OrderCheckAction == OrderCheckAction.Transfer)
                            {
                                this.OrderCheckDestination = orderCheckRequested.OrderCheckCode > 0 ? orderCheckRequested : orderCheckModel;
                                if (!this.OrderCheckDestination.IsGroupCheck ||
                                    (this.OrderCheckDestination.Status == OrderCheckModels.Status.Canceled ||
                                    this.OrderCheckDestination.Status == OrderCheckModels.Status.InPayment ||
                                    this.OrderCheckDestination.Status == OrderCheckModels.Status.Closed))
                                {
                                    this.WarningMessage = $"Comanda não pode ser selecionada, verifique seu status ou vinculo";
                                    this.WarningAlert = true;
                                    this.IsLoading = false;
                                    return;
                                }

                                this.OrderCheckSource = this.OperationState.CurrentOrderCheck;
                                await this.ExecuteTransferTableCommand();
                                return;
                            }
                            else
                            {
                                // The server copy becomes current when it has a positive code. The
                                // description is the POS description for group checks, and
                                // otherwise the customer name, falling back to the POS
                                // description. Consumption and couvert values come from the map
                                // entry.
                                this.OperationState.CurrentOrderCheck = orderCheckRequested.OrderCheckCode > 0 ? orderCheckRequested : orderCheckModel;
                                this.OperationState.CurrentOrderCheck.PosDescription = !string.IsNullOrEmpty(orderCheckRequested.PosDescription) ?
                                    orderCheckRequested.PosDescription : orderCheckModel.PosDescription;
                                this.OperationState.CurrentOrderCheck.Description = this.OperationState.CurrentOrderCheck.IsGroupCheck ? this.OperationState.CurrentOrderCheck.PosDescription
                                    : string.IsNullOrEmpty(this.OperationState.CurrentOrderCheck.CustomerName) ? this.OperationState.CurrentOrderCheck.PosDescription
                                    : this.OperationState.CurrentOrderCheck.CustomerName;
                                this.OperationState.CurrentOrderCheck.ConsumptionValue = orderCheckModel.ConsumptionValue;
                                this.OperationState.CurrentOrderCheck.CouvertValue = orderCheckModel.CouvertValue;

                                // isGroupCheck here means the check has linked checks, not its
                                // IsGroupCheck flag. It is passed to the commands below.
                                var isGroupCheck = this.OperationState.CurrentOrderCheck?.OrderCheckCodesLinked?.Count > 0;

                                // A blocked check opens the unlock flow first.
                                if (this.OperationState.CurrentOrderCheck != null && this.OperationState.CurrentOrderCheck.IsBlocked)
                                {
                                    await this.ExecuteUnlockOrderCheckCommand(isGroupCheck);
                                    return;
                                }

                                // Multi-select: checks with linked checks, Available checks
                                // without couvert, and checks already chosen are refused. In that
                                // case the last previously selected check becomes current again,
                                // or null when there is none.
                                if (this.MultipleOrdersSelectIsVisible)
                                {
                                    if (isGroupCheck ||
                                        (this.OperationState.CurrentOrderCheck?.Status == OrderCheckModels.Status.Available &&
                                        this.OperationState.CurrentOrderCheck?.CouvertValue <= 0) ||
                                        this.OrderChecksSelected.Any(n => n.OrderCheckCode == orderCheckModel.OrderCheckCode))
                                    {
                                        this.OperationState.CurrentOrderCheck = this.OperationState.CurrentOrderChecksSelected?.Count > 0 ?
                                        this.OperationState.CurrentOrderChecksSelected?.Last() : null;
                                        this.TypedIntValue = "";
                                        this.WarningMessage = $"Comanda/Mesa não pode ser selecionada, verifique seu status ou vinculo";
                                        this.WarningAlert = true;
                                    }
                                    else
                                    {
                                        if (this.OperationState.CurrentOrderCheck != null)
                                        {
                                            // With a consumption value, UpdateConsummationValue
                                            // runs and the check's TotalValue is raised in place
                                            // by the value read afterwards, before it is copied.
                                            // Example: 40 plus 10 of consumption stores 50 on both
                                            // the check and the selection.
                                            if (this.OperationState.CurrentOrderCheck.ConsumptionValue != null &&
                                                this.OperationState.CurrentOrderCheck.ConsumptionValue > 0)
                                            {
                                                this.UpdateConsummationValue();
                                                var consumptionValue = this.OperationState.CurrentOrderCheck.ConsumptionValue;
                                                if (consumptionValue != null)
                                                {
                                                    this.OrderChecksSelected.Add(new OrderCheckModel
                                                    {
                                                        OrderCheckCode = this.OperationState.CurrentOrderCheck.OrderCheckCode,
                                                        HeadCount = this.OperationState.CurrentOrderCheck.HeadCount,
                                                        SubTotalValue = this.OperationState.CurrentOrderCheck.SubTotalValue,
                                                        TotalValue = this.OperationState.CurrentOrderCheck.TotalValue += consumptionValue.GetValueOrDefault()
                                                    });
                                                }
                                            }
                                            else
                                            {
                                                // A check in InputPos with a couvert takes the
                                                // couvert as its total and subtotal.
                                                if (this.OperationState.CurrentOrderCheck.Status == OrderCheckModels.Status.InputPos)
                                                {
                                                    if (this.OperationState.CurrentOrderCheck.CouvertValue > 0)
                                                    {
                                                        this.OperationState.CurrentOrderCheck.TotalValue = (double)this.OperationState.CurrentOrderCheck.CouvertValue;
                                                        this.OperationState.CurrentOrderCheck.SubTotalValue = (double)this.OperationState.CurrentOrderCheck.CouvertValue;
                                                    }
                                                }
                                                this.OrderChecksSelected.Add(new OrderCheckModel
                                                {
                                                    OrderCheckCode = this.OperationState.CurrentOrderCheck.OrderCheckCode,
                                                    HeadCount = this.OperationState.CurrentOrderCheck.HeadCount,
                                                    TotalValue = this.OperationState.CurrentOrderCheck.TotalValue,
                                                    SubTotalValue = this.OperationState.CurrentOrderCheck.SubTotalValue,
                                                    DiscountValue = this.OperationState.CurrentOrderCheck.DiscountValue,
                                                    CouvertValue = this.OperationState.CurrentOrderCheck.CouvertValue,
                                                    Status = this.OperationState.CurrentOrderCheck.Status
                                                });
                                            }

                                            this.TypedIntValue = "";
                                            // TotalOrdersValue grows by the check's total, which
                                            // already includes any consumption.
                                            this.TotalOrdersValue += this.OperationState.CurrentOrderCheck.TotalValue;
                                        }

                                        // The current check is cleared after it is added to the
                                        // selection.
                                        this.OperationState.CurrentOrderCheck = null;
                                        this.CanConfirmOrderChecksCommand();
                                        this.CanExecuteConfirmOperationCommand();
                                    }
                                }
                                else
                                {
                                    // With the right menu closed, confirming opens the check. An
                                    // empty filter text gives OrderCheckMap status, and anything
                                    // else, including null, gives the filter status. A table with
                                    // linked checks shows their list; otherwise SellerIdentify
                                    // continues.
                                    if (!this.IsRightMenuOpen)
                                    {
                                        this.OperationState.Status = !(this.AlphaTypedValue != "") ?
                                            OperationStateStatus.OrderCheckMap : OperationStateStatus.OrderCheckMapFilter;

                                        if (orderCheckRequested?.OrderCheckCodesLinked?.Count > 0)
                                        {
                                            this.OperationState.CurrentOrderCheck = orderCheckRequested;
                                            await this.FillOrderChecksLinked();
                                            this.OrderCheckTitle = $"Comandas vinculadas a Mesa: {orderCheckRequested.OrderCheckCode}";
                                            this.OrderChecksLinkedIsVisible = true;
                                            this.DigitVisible = false;
                                            this.AlphaDigitVisible = false;
                                            this.AlphaTypedValue = "";
                                            this.IsLoading = false;
                                            return;
                                        }

                                        await this.SellerIdentify();
                                        return;
                                    }


                                    // Password generation is refused for checks with linked checks
                                    // or checks that aren't group checks. Otherwise the generator
                                    // opens and the filter index resets to 0.
                                    if (this.OrderCheckAction == OrderCheckAction.Password)
                                    {
                                        if (isGroupCheck ||
                                            (this.OperationState.CurrentOrderCheck != null && !this.OperationState.CurrentOrderCheck.IsGroupCheck))
                                        {
                                            this.TypedIntValue = "";
                                            this.WarningMessage = $"Senha não pode ser gerada, verifique o status ou vinculo da Mesa";
                                            this.WarningAlert = true;
                                        }
                                        else
                                        {
                                            this.OperationState.Status = OperationStateStatus.PasswordGenerator;
                                            await this.ExecutePasswordGeneratorCommand();
                                            await this.SetFilterIndex(0);
                                            return;
                                        }
                                    }
                                    else if (this.OperationState.CurrentOrderCheck?.Status == OrderCheckModels.Status.Available
                                        && this.OrderCheckAction != OrderCheckAction.Block)
                                    {
                                        this.MessageOrderCheckNotExists = true;
                                        this.OperationState.CurrentOrderCheck = null;
                                        this.TypedIntValue = "";
                                        this.IsLoading = false;
                                        return;
                                    }

                                    // Inputs are cleared and the map status is restored before the
                                    // chosen action runs.
                                    this.DigitVisible = false;
                                    this.AlphaDigitVisible = false;
                                    this.AlphaTypedValue = "";
                                    this.TypedIntValue = "";
                                    this.IsLoading = false;
                                    this.OperationState.Status = OperationStateStatus.OrderCheckMap;
                                    this.CanExecuteConfirmOperationCommand();
                                    // Dispatches the action chosen on the map, passing
                                    // isGroupCheck to each.
                                    switch (this.OrderCheckAction)
                                    {
                                        case OrderCheckAction.Close:
                                            this.OperationState.Status = OperationStateStatus.OrderCheckClose;
                                            // Closing loads the checks' items and then the service
                                            // charges. A failed load shows a two-second
                                            // no-connection alert.
                                            if (await this.FillSelectedOrderChecksItems(isGroupCheck))
                                            {
                                                await this.FillServiceCharges(isGroupCheck);
                                            }
                                            else
                                            {
                                                this.AlertMessage = "Sem conexão com o servidor de mesas!\n A operação não  foi concluida!";

                                                await Task.Factory.StartNew(() => { return true; }).ConfigureAwait(false);
                                                for (int alertSeconds = 0; alertSeconds < 2; alertSeconds++)
                                                    System.Threading.Thread.Sleep(1000);
                                                this.TemporaryAlert = false;
                                            }

                                            break;

                                        case OrderCheckAction.Consult:
                                            await this.ExecuteConsultOrderCheckCommand(isGroupCheck);
                                            break;

                                        case OrderCheckAction.Cancel:
                                            await this.ExecuteCancelOrderCheckCommand(isGroupCheck);
                                            break;

                                        case OrderCheckAction.ListEmission:
                                            this.ExecutePrintListCommand(isGroupCheck);
                                            break;

                                        case OrderCheckAction.Block:
                                            await this.ExecuteBlockOrderCheckCommand(isGroupCheck);
                                            break;

                                        case OrderCheckAction.Unlock:
                                            await this.ExecuteUnlockOrderCheckCommand(isGroupCheck);
                                            break;

                                        case OrderCheckAction.Payment:
                                            this.ExecutePartialPaymentOrderCheckCommand(isGroupCheck);
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // No check matched the search.
                        this.MessageOrderCheckNotExists = true;
                        this.OperationState.CurrentOrderCheck = null;
                        this.CanExecuteConfirmOperationCommand();
                    }
                    this.IsLoading = false;
                }
                else
                {
                    // Default branch: quantity entry for the selected cart item on the sale
                    // screen.
                    if (this.ItemCartModelSelected != null)
                    {
                        if (dTypedValue * this.ItemCartModelSelected?.SellValue >= 0.01)
                        {
                            if (this.CartItems != null)
                            {
                                // The item is added if no non-order-check line has its product.
                                // That line then gets the quantity, total, observation and price.
                                // Example: quantity 3 at 2.50 gives a total of 7.50.
                                if (!this.CartItems.Any(n => n.ProductId == this.ItemCartModelSelected.ProductId && n.IsOrderCheckItem == false))
                                    this.CartItems.Add(this.ItemCartModelSelected);

                                this.CartItems.FirstOrDefault(n => n.ProductId == this.ItemCartModelSelected.ProductId && n.IsOrderCheckItem == false).Quantity = dTypedValue;
                                this.CartItems.FirstOrDefault(n => n.ProductId == this.ItemCartModelSelected.ProductId && n.IsOrderCheckItem == false).TotalValue = Math.Abs(Math.Round(dTypedValue * this.ItemCartModelSelected.SellValue, 2, MidpointRounding.ToEven));
                                this.CartItems.FirstOrDefault(n => n.ProductId == this.ItemCartModelSelected.ProductId && n.IsOrderCheckItem == false).Observation = this.ItemObservation;
                                this.CartItems.FirstOrDefault(n => n.ProductId == this.ItemCartModelSelected.ProductId && n.IsOrderCheckItem == false).SellValue = this.ItemCartModelSelected.SellValue;
                            }
                        }
                        else
                        {
                            // Below 0.01, the selected item is removed.
                            this.CartItems.Remove(this.ItemCartModelSelected);
                        }
                    }
                    this.DigitQuantityItemCart = false;
                    this.AddRemoveItemCart = false;
                    // Payment availability and totals are refreshed after the change.
                    this.CanExecuteGoToPaymentCommand();
                    await this.RefreshValues().ConfigureAwait(false);
                }

                // Shared reset for every branch of this section that didn't return: numeric and
                // text inputs go back to zero or empty, and the confirm command is re-evaluated.
                this.TypValue = 0;
                this.PaymentTypValue = 0;
                this.AddSellPriceTypValue = 0;
                this.TypedValue = "0";
                this.AlphaTypedValue = "";
                this.PaymentTypedValue = "0";
                this.CanExecuteConfirmOperationCommand();
            }
        }
    }
}
