/*
 * Handles the cart's order-center (delivery) orders, the completion of order-center sales, and the
 * customer card and credit flow. An order-center action gets the company and a default printer
 * attached to it. Delivery printing packages are then generated, followed by kitchen and KDS
 * packages for live orders or cancellation packages for cancelled ones, and a notification check
 * runs on the main thread. Completing a sale checks the items, gets a fiscal result, numbers and
 * saves the sale, prints it and may trigger a sync. On the card path, typed characters build
 * RfIdValue, confirming loads the customer, and the flow then either links an order check or asks
 * for a credit value; both routes open the order check and go to payment, using the shared
 * OperationState and the visibility flags.
 */
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Plugin.Messenger;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Core;
using Newtonsoft.Json;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Base;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>
        , IObserver<IEnumerable<ProductComboModel>>,
        IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>,
        IObserver<IEnumerable<PromotionModel>>,
        IObserver<IEnumerable<PrinterModel>>,
        IObserver<IEnumerable<ServiceChargeModel>>,
        INotificationScreen<string>
    {
        #region Commands
        /// <summary>
        /// Changes the passed model in place, attaching the company and a default printer, before
        /// the printing, kitchen and KDS services receive it. Because it is async void, callers
        /// cannot await it, and exceptions do not come back to them.
        /// </summary>
        public async void ExecuteOrderCenterServiceActionsCommand(OrderCenterModel deliveryOrderModel)
        {
            deliveryOrderModel.Company = this.OperationState.Company;
            // The printer is copied field by field from OrderCenterConfig. When that config is
            // null, every field ends up null, including Name, so local delivery printing below is
            // skipped.
            deliveryOrderModel.PrinterDefault = new PrinterModel
            {
                Name = OperationState.Company.OrderCenterConfig?.PrinterName,
                Id = OperationState.Company.OrderCenterConfig?.PrinterId,
                IpAddress = OperationState.Company.OrderCenterConfig?.PrinterIpAddress,
                MonitorCode = OperationState.Company.OrderCenterConfig?.PrinterMonitorCode,
                Port = OperationState.Company.OrderCenterConfig?.PrinterPort,
                PrinterModelIsPanel = OperationState.Company.OrderCenterConfig?.PrinterModelIsPanel,
                PrinterModelName = OperationState.Company.OrderCenterConfig?.PrinterModelName,
                PrinterTypeName = OperationState.Company.OrderCenterConfig?.PrinterTypeName,
                WindowsPrinterName = OperationState.Company.OrderCenterConfig?.PrinterWindowsPrinterName,
            };

            // The local delivery package is produced only when a printer name is configured. The
            // remote packages that follow are generated in every case, cancelled or not.
            if (!string.IsNullOrEmpty(deliveryOrderModel.PrinterDefault?.Name))
            {
                var deliveryTask = this._remotePrintingService.GenerateDeliveryPrintingPackage(deliveryOrderModel, this.OperationState.Pos);
                // Task.Run here wraps an already started task, and awaiting it waits for the
                // inner work to complete.
                await Task.Run(() => deliveryTask).ConfigureAwait(false);
            }

            var deliveryRemoteTask = this._remotePrintingService.GenerateDeliveryRemotePrintingPackages(deliveryOrderModel, this.OperationState.Pos.OrderOriginName);
            await Task.Run(() => deliveryRemoteTask).ConfigureAwait(false);

            // For a live order, kitchen packages are generated and awaited before KDS legacy
            // packages are started.
            if (!deliveryOrderModel.IsCancelled)
            {
                var kitchenOrderTask = this._orderKitchenService.GenerateOrderKitchenPackages(deliveryOrderModel, this.OperationState.PrinterModels, this.OperationState.Pos);
                await Task.Run(() => kitchenOrderTask).ConfigureAwait(false);

                var sendOrderTask = this._orderKdsLegacyService.GenerateOrderCenterKdsLegacyPackages(deliveryOrderModel, this.OperationState.PrinterModels, this.OperationState.Pos);
                await Task.Run(() => sendOrderTask).ConfigureAwait(false);
            }
            else if (deliveryOrderModel.IsCancelled && deliveryOrderModel.StepCode > 1)
            {
                var kitchenCanceledOrderTask = this._orderKitchenService.GenerateCanceledOrderKitchenPackages(deliveryOrderModel, this.OperationState.PrinterModels, this.OperationState.Pos);
                await Task.Run(() => kitchenCanceledOrderTask).ConfigureAwait(false);

                var sendCanceledOrderTask = this._orderKdsLegacyService.GenerateCanceledOrderKdsLegacyPackages(deliveryOrderModel, this.OperationState.PrinterModels, this.OperationState.Pos);
                await Task.Run(() => sendCanceledOrderTask).ConfigureAwait(false);
            }

            IsLoading = false;
            // The earlier awaits use ConfigureAwait(false) and may resume on a pool thread, so the
            // error notification check is dispatched to the main thread.
            await Task.Run(() => Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(async () => await CheckNotificationOrderCenterError(), true)).ConfigureAwait(false);
        }

        public async void ExecuteOrderCenterNewOrderCommand()
        {
            // The new-order notification is shown through the main-thread dispatcher, so callers
            // on any thread can raise it.
            await Task.Run(() => Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(async () => await CheckNotificationNewOrderCenter(), true)).ConfigureAwait(false);
        }

        /// <summary>
        /// Completes the current sale from the order center and reports failures through
        /// TryAgainSaleComplete. The two flags are reset so they describe only this attempt: print
        /// failure versus fiscal failure.
        /// </summary>
        private async Task OrderCenterCompleteSale()
        {
            _orderCenterPrintFailure = false;
            _orderCenterSaleFailure = false;

            try
            {
                // Any item without a barcode aborts the attempt before any fiscal call is made, so
                // nothing is saved or printed.
                if (OperationState.CurrentSale.Items.Any(n => string.IsNullOrEmpty(n.ProductBarCode)))
                {
                    TryAgainSaleComplete(new FiscalResult
                    {
                        Code = -1,
                        Completed = false,
                        ErrorMessage = "Erro ao efetuar a venda \n O pedido contem produtos não cadastrados na base de dados"
                    });
                    return;
                }

                // An order skips the fiscal service and gets a successful result that sets only
                // Code and Completed. It therefore falls into the local numbering branch below
                // rather than the coupon or NFC-e branch.
                var result = OperationState.CurrentSale.IsOrder ?
                    new FiscalResult() { Code = 1, Completed = true } : await _posFiscalService.CompleteSale(OperationState.Company, OperationState.Pos, OperationState.CurrentSale, OperationState.CurrentConsumer);

                if (result.Completed)
                {
                    // Banker's rounding applied to the absolute value. For example, a TotalValue
                    // of -10.125 rounds to -10.12, so TotalCart becomes 10.12.
                    TotalCart = Math.Abs(Math.Round(OperationState.CurrentSale.TotalValue, 2, MidpointRounding.ToEven));

                    Change = OperationState.CurrentSale.ChangeValue;

                    // Incremented for every completed sale, but written to SaleIndex only in the
                    // branch without a fiscal document.
                    OperationState.CurrentSaleId += 1;

                    // When a fiscal document came back, the sale is rebuilt from the result. A SAT
                    // coupon takes its device details from the POS, while an NFC-e uses its
                    // receipt number as the operation order code.
                    if (result.Coupon != null || result.NfceReturn != null)
                    {
                        OperationState.CurrentSale = await _saleService.FillCompleteFiscalSale(result, OperationState.CurrentSale);
                        if (result.Coupon != null)
                        {
                            OperationState.CurrentSale.Coupon.SatDeviceName = OperationState.Pos.SatDeviceName;
                            OperationState.CurrentSale.Coupon.SatDeviceSerialNumber = OperationState.Pos.SatDeviceSerialNumber;
                            OperationState.CurrentSale.Coupon.SatModelName = OperationState.Pos.SatModelName;
                        }
                        else if (result.NfceReturn != null)
                        {
                            OperationState.CurrentNfceReceiptNumber = result.NfceReceiptNumber;
                            OperationState.CurrentSale.OperationOrderCode = OperationState.CurrentNfceReceiptNumber;
                        }
                    }
                    else
                    {
                        // Orders and sales keep separate counters. For example, with LastCooOrder
                        // at 41 the next order gets code 42, and LastCooSale is left unchanged.
                        if (OperationState.CurrentSale.IsOrder)
                        {
                            OperationState.LastCooOrder += 1;
                            OperationState.CurrentSale.OperationOrderCode = OperationState.LastCooOrder;
                        }
                        else
                        {
                            OperationState.LastCooSale += 1;
                            OperationState.CurrentSale.OperationOrderCode = OperationState.LastCooSale;
                        }

                        OperationState.CurrentSale.SaleIndex = OperationState.CurrentSaleId;
                    }

                    // The save is awaited before printing, so a print failure still leaves the
                    // sale stored.
                    var saveSaleTask = _saleService.SaveSale(OperationState.CurrentSale);
                    await Task.Run(() => saveSaleTask).ConfigureAwait(false);

                    // On a print failure the method returns early. Sync, the IsLoading reset and
                    // the fiscal-mode change are all skipped here, and only the print flag is set.
                    if (!await _posPrinterService.PrintSale(OperationState.CurrentSale, OperationState.Company, OperationState.Pos, OperationState.CurrentCollaborator, OperationState.CurrentConsumer, OperationState.CurrentCashierOpening))
                    {
                        _orderCenterPrintFailure = true;
                        OrderCenterIsVisible = false;
                        ShowPrintError(false);
                        return;
                    }

                    // Sync runs only when the connection-limit check passes and sales are not
                    // being reprocessed. A missing company Id becomes Guid.Empty, and missing
                    // numeric values default to zero or false.
                    if ((await CheckConnectionLimit()) && !OperationState.ReprocessingSales)
                    {
                        await Task.Run(() => _syncManagerService.RunSyncManager(OperationState.Company.Id ?? Guid.Empty, OperationState.Company.SimplifiedId.GetValueOrDefault(), false, true, OperationState.Pos.IsNfceInstalled.GetValueOrDefault(), OperationState.Pos.IntCode.GetValueOrDefault()).ConfigureAwait(false));
                    }

                    IsLoading = false;
                    OrderCenterDeliveryImportIsVisible = false;
                    // Passes true after a regular sale and false after an order.
                    await ExecuteChangeFiscalModeCommand(!OperationState.CurrentSale.IsOrder);
                }
                else
                {
                    // A fiscal rejection hides the order center, sets the sale-failure flag and
                    // hands the service's own result to the retry prompt.
                    OrderCenterIsVisible = false;
                    _orderCenterSaleFailure = true;
                    TryAgainSaleComplete(result);
                }

            }
            catch (Exception e)
            {
                // An exception sets neither failure flag, so both stay false after the reset at
                // the start of the method.
                TryAgainSaleComplete(new FiscalResult
                {
                    Code = -1,
                    Completed = false,
                    ErrorMessage = "Erro ao efetuar a venda \n  " + e.Message,
                    Message = e.Message
                });
            }
        }

        /// <summary>
        /// As with the other properties below, the explicit RaisePropertyChanged notifies bindings
        /// again even when SetProperty found the value unchanged.
        /// </summary>
        public CustomerModel Customer
        {
            get { return _customer; }
            set
            {
                SetProperty(ref _customer, value);
                RaisePropertyChanged(() => Customer);
            }
        }

        /// <summary>
        /// Built up one character at a time by ExecuteAddCharCommand and cleared whenever the
        /// credit view is hidden.
        /// </summary>
        public string RfIdValue
        {
            get { return _rfIdValue; }
            set
            {
                SetProperty(ref _rfIdValue, value);
                RaisePropertyChanged(() => RfIdValue);
            }
        }

        /// <summary>
        /// Showing the credit view starts a customer refresh that is not awaited, so the setter
        /// returns at once, and sets the registration address from a fixed base plus BindedPosId.
        /// Hiding it empties RfIdValue so the next card entry starts fresh.
        /// </summary>
        public bool CreditViewIsVisible
        {
            get { return _creditViewIsVisible; }
            set
            {
                SetProperty(ref _creditViewIsVisible, value);
                RaisePropertyChanged(() => CreditViewIsVisible);
                if (value)
                {
                    Task.Factory.StartNew(() => CustomersUpdate().ConfigureAwait(false)).ConfigureAwait(false);
                    OperationState.UrlCustomerRegistration = "https://app.pos-vendor.example/clientepos/" + OperationState.Pos.BindedPosId + "/";
                }
                else
                {
                    RfIdValue = "";
                }
            }
        }

        public bool ConsultCreditViewIsVisible
        {
            get { return _consultCreditViewIsVisible; }
            set
            {
                SetProperty(ref _consultCreditViewIsVisible, value);
                RaisePropertyChanged(() => ConsultCreditViewIsVisible);
            }
        }

        public bool CustomerViewIsVisible
        {
            get { return _customerViewIsVisible; }
            set
            {
                SetProperty(ref _customerViewIsVisible, value);
                RaisePropertyChanged(() => CustomerViewIsVisible);
            }
        }

        public bool LinkCardIsVisible
        {
            get { return _linkCardIsVisible; }
            set
            {
                SetProperty(ref _linkCardIsVisible, value);
                RaisePropertyChanged(() => LinkCardIsVisible);
                // Hiding the link-card panel also clears the missing-order-check message, so it
                // does not reappear the next time the panel opens.
                if (!value)
                {
                    MessageOrderCheckNotExists = false;
                }
            }
        }

        public bool CreditValueIsVisible
        {
            get { return _creditValueIsVisible; }
            set
            {
                SetProperty(ref _creditValueIsVisible, value);
                RaisePropertyChanged(() => CreditValueIsVisible);
            }
        }

        public bool RfIdConfirmIsEnable
        {
            get { return _rfIdConfirmIsEnable; }
            set
            {
                SetProperty(ref _rfIdConfirmIsEnable, value);
                RaisePropertyChanged(() => RfIdConfirmIsEnable);
            }
        }

        public bool CustomerCreditMenuIsEnable
        {
            get { return _customerCreditMenuIsEnable; }
            set
            {
                SetProperty(ref _customerCreditMenuIsEnable, value);
                RaisePropertyChanged(() => CustomerCreditMenuIsEnable);
            }
        }

        public bool ConsultCreditCustomerIsEnable
        {
            get { return _consultCreditCustomerIsEnable; }
            set
            {
                SetProperty(ref _consultCreditCustomerIsEnable, value);
                RaisePropertyChanged(() => ConsultCreditCustomerIsEnable);
            }
        }

        /// <summary>
        /// Incremental customer sync. It loads local customers, reads the company's last-update
        /// record, and lets VerifyUpdate decide whether to fetch. If so, it downloads customers
        /// starting from that record's Id, saves them, and stores the first returned customer's Id
        /// as the new marker. When nothing is returned, the marker is left as it was.
        /// </summary>
        public async Task CustomersUpdate()
        {
            await _customerService.GetLocalCustomers();

            var update = await _customerService.CheckLastIdUpdate(OperationState.Company.Id.GetValueOrDefault());

            var idCustomer = update.FirstOrDefault()?.Id;

            var validate = await _customerService.VerifyUpdate(update?.FirstOrDefault());

            if (validate)
            {
                var customers = await _customerService.GetCustomerByCompanyId(OperationState.Company.Id.GetValueOrDefault(), OperationState.Company.SimplifiedId.GetValueOrDefault(), idCustomer);
                await _customerService.SaveCustomers(customers);

                if (customers?.FirstOrDefault()?.Id != null)
                {
                    await _customerService.SaveLastIdUpdate(OperationState.Company.Id.GetValueOrDefault(), customers.FirstOrDefault()?.Id);
                }
            }
        }

        /// <summary>
        /// Enabled only when the cart is empty, the POS is not order-check-only, the configured
        /// credit product exists in AllProducts, and the cashier is open. A null CartItems makes
        /// the comparison false, so the menu stays disabled.
        /// </summary>
        private void CanExecuteMenuCustomerCreditIsEnabled()
            => CustomerCreditMenuIsEnable = (CartItems?.Count < 1 && !OperationState.PosOnlyOrderCheck) && OperationState.Company.Parameterization?.ProductCreditId!= null && OperationState.AllProducts?.Any(n => n.Id == OperationState.Company.Parameterization?.ProductCreditId) == true && OperationState.CurrentCashierOpening?.Status == CashierOpeningModel.CashierStatus.Open;

        public MvxAsyncCommand ConfirmRfIdCommand { get; }

        public MvxCommand<string> AddCharCommand { get; }

        /// <summary>
        /// Resolves the order check that the credit goes on. The card selected by
        /// CurrentCustomerCardId supplies the order number, which is then matched in
        /// CurrentOrderChecks.
        /// </summary>
        private async Task ConfirmCustomerCreditCommand(double creditValue)
        {
            IsLoading = true;

            var productCredit = OperationState.AllProducts?.FirstOrDefault(n => n.Id == OperationState.Company.Parameterization?.ProductCreditId);

            var orderCode = Customer.Cards.FirstOrDefault(n => n.Id == OperationState.CurrentCustomerCardId)?.OrderCheckNumber;

            var order = OperationState.CurrentOrderChecks?.FirstOrDefault(n => n.OrderCheckCode == orderCode);

            // The fallback to CurrentOrderCheck applies only when the selected card has no order
            // number and the current check's code is positive. A card number with no match in
            // CurrentOrderChecks leaves order null.
            if (!orderCode.HasValue && OperationState.CurrentOrderCheck != null)
            {
                if (OperationState.CurrentOrderCheck?.OrderCheckCode > 0)
                {
                    order = OperationState.CurrentOrderCheck;
                }
            }

            if (order != null)
            {
                // Panels are hidden on the main thread before the order-check calls, so the
                // chained assignment sets every flag to false.
                await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => CreditViewIsVisible = CustomerCreditMenuIsEnable = LinkCardIsVisible = CreditValueIsVisible = CustomerViewIsVisible = MessageOrderCheckNotExists = false, true).ConfigureAwait(true);

                // The cart is copied into OperationState before the order check is opened and
                // payment starts.
                OperationState.CartItems = CartItems.ToList();

                // The fetched movement is used only if its OrderCheckCode is above 0. Otherwise
                // the locally known order is kept.
                OperationState.CurrentOrderCheck = await _orderCheckService.GetOrderCheckMovement(order.OrderCheckCode, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService) is { OrderCheckCode: > 0 } orderCheck ? orderCheck : order;

                var requestModel = _orderCheckService.FillOrderCheckRequest(OperationState.CurrentOrderCheck, null, OperationState.PrinterModels.FirstOrDefault(n => n.IsPrintingMaster), OperationState.Pos.OrderOriginName, OperationState.Company.TradingName, OperationState.Pos.Code, OperationState.CurrentCollaborator.OperatorLogin, !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId), OperationState.Company.Parameterization.IsEasyChoppEnabled, OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled, false);

                // Opened without a card id. The link path in ExecuteLinkOrderCheck passes the
                // matched card id instead.
                await _orderCheckService.SaveOrderCheckOpen(requestModel, OperationState.Company.SimplifiedId.GetValueOrDefault(), OperationState.Pos.Id ?? Guid.Empty, OperationState.UrlOrderCheckApi, null, OperationState.IsLocalOrderCheckService);

                // Recomputed from the cart lines with the same absolute, banker's-rounded rule
                // used for TotalCart.
                TotalCartValue = Math.Abs(Math.Round(CartItems.Sum(n => n.TotalValue), 2, MidpointRounding.ToEven));

                await ExecuteGoToPaymentCommand();
            }
            else
            {
                IsLoading = false;
                // Interpolating a null orderCode produces an empty string, so the message then
                // shows no number. The credit flow is marked as no longer in progress.
                Title = $"Comanda {orderCode} inválida";
                TypedMessage = "Verifique o cadastro na plataforma.";
                WarningMessage = $"Comanda {orderCode} inválida \n Verifique o cadastro na plataforma.";
                WarningAlert = true;
                OperationState.CustomerCreditInProgress = false;
            }

            // Runs after either branch, including after payment navigation returns. Order mode is
            // switched on and the credit panels are closed.
            OperationState.IsOrderMode = true;
            CreditValueIsVisible = false;
            CreditViewIsVisible = false;
            CustomerViewIsVisible = false;
            OrderCheckMapIsVisible = false;
        }

        /// <summary>
        /// Looks up the customer by the typed card value, plus a key built from the same value. A
        /// customer without cards is treated as unregistered.
        /// </summary>
        private async Task ExecuteConfirmRfIdCommand()
        {
            IsLoading = true;

            Customer = await _customerService.GetCustomer(RfIdValue, OperationState.Pos.BindedPosId, OperationState.Company.Id.GetValueOrDefault(), $"comanda.{RfIdValue}");

            if (Customer?.Cards?.Any() == true)
            {
                // Under the fidelity setting, a customer without a document goes to CPF
                // confirmation, and this method stops there.
                if (OperationState.Company.Parameterization.IsCustomerFidelity && Customer.Document == null)
                {
                    await CpfConfirm(Customer);
                    return;
                }

                await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => CreditViewIsVisible = CustomerCreditMenuIsEnable = LinkCardIsVisible = MessageOrderCheckNotExists = false, true).ConfigureAwait(true);

                // A non-null but empty map shows the link prompt with the missing message, then
                // fills the map from the order-check service. A null map skips this step.
                if (Customer.OrderCheckMap is { Count: 0 })
                {
                    await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => { LinkCardIsVisible = MessageOrderCheckNotExists = true; OrderCheckMapIsVisible = OperationState.IsTableOrder; }, true).ConfigureAwait(true);

                    var orderCheckMap = await _orderCheckService.FillOrderCheckMapConsumer(Customer, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);

                    Customer.OrderCheckMap.AddRange(orderCheckMap);
                }

                // Once the map has entries, it becomes CurrentOrderChecks. A table order with
                // exactly one entry links immediately, but the validation still matches the check
                // against TypedValue.
                if (Customer.OrderCheckMap is { Count: > 0 })
                {
                    OperationState.CurrentOrderChecks = Customer.OrderCheckMap;

                    await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => { LinkCardIsVisible = MessageOrderCheckNotExists = false; OrderCheckMapIsVisible = OperationState.IsTableOrder; }, true).ConfigureAwait(true);

                    if (OperationState.IsTableOrder && Customer.OrderCheckMap is { Count: 1 })
                    {
                        await ExecuteLinkOrderCheck().ConfigureAwait(false);
                        return;
                    }
                }

                // The credit path requires a credit in progress, a gift-card customer and at least
                // one card that is not voided. A zero balance only raises a warning.
                if (OperationState.CustomerCreditInProgress && Customer.IsGiftCardConsumer && Customer.Cards.Any(n => !n.IsVoided))
                {
                    if (Customer.CreditBalance == 0)
                    {
                        WarningMessage = $"Cartão {RfIdValue} sem saldo!";
                        WarningAlert = true;
                    }
                    else
                    {
                        CreditValueIsVisible = true;
                        _ = TypedValue.ToDouble();
                        RaisePropertyChanged(() => TypedValue);
                        await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => LinkCardIsVisible = CustomerViewIsVisible = false).ConfigureAwait(true);
                        await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => ConsultCreditCustomerIsEnable = CartItems?.Any() != true).ConfigureAwait(true);
                    }
                }
                else
                {
                    // For a plain customer identification, every panel is closed and
                    // CurrentConsumer is copied into Consumer.
                    await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => { NewCustomerIsVisible = false; LinkCardIsVisible = CreditViewIsVisible = CustomerViewIsVisible = CreditValueIsVisible = CreditViewIsVisible = false; }, true).ConfigureAwait(true);
                    OperationState.Consumer = OperationState.CurrentConsumer;
                }
            }
            else
            {
                // Customer is cleared so later steps do not act on a previous lookup.
                Customer = null;
                WarningMessage = $"Cartão {RfIdValue} não cadastrado!";
                WarningAlert = true;
            }

            // Reached on every path except the early returns for CPF confirmation and the
            // immediate link. Those leave IsLoading as they found it.
            await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => IsLoading = false, true).ConfigureAwait(true);
        }

        /// <summary>
        /// Each key press appends to the card value, then re-evaluates both confirm buttons.
        /// </summary>
        private void ExecuteAddCharCommand(string value)
        {
            RfIdValue += value;
            CanExecuteConfirmRfIdCommand();
            CanExecuteConfirmOperationCommand();
        }

        /// <summary>
        /// Any non-empty value enables confirmation. Content is checked only by the customer
        /// lookup.
        /// </summary>
        private void CanExecuteConfirmRfIdCommand()
            => RfIdConfirmIsEnable = !string.IsNullOrEmpty(RfIdValue);

        /// <summary>
        /// Does nothing unless validation passes. It reloads the movement for the current check
        /// without the positive-code fallback, finds the card whose OrderCheckNumber matches (null
        /// if none) and opens the check with that card id as a string.
        /// </summary>
        private async Task ExecuteLinkOrderCheck()
        {
            if (await ValidateLinkOrderCheck())
            {
                IsLoading = true;

                await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => { LinkCardIsVisible = CustomerViewIsVisible = false; }, true).ConfigureAwait(true);

                OperationState.CartItems = CartItems.ToList();

                OperationState.CurrentOrderCheck = await _orderCheckService.GetOrderCheckMovement(OperationState.CurrentOrderCheck.OrderCheckCode, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);

                var requestModel = _orderCheckService.FillOrderCheckRequest(OperationState.CurrentOrderCheck, null, OperationState.PrinterModels.FirstOrDefault(n => n.IsPrintingMaster), OperationState.Pos.OrderOriginName, OperationState.Company.TradingName, OperationState.Pos.Code, OperationState.CurrentCollaborator.OperatorLogin, !string.IsNullOrEmpty(OperationState.Company.Parameterization.TicketGateModelId), OperationState.Company.Parameterization.IsEasyChoppEnabled, OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled, false);

                OperationState.CurrentCustomerCardId = Customer.Cards.FirstOrDefault(n => n.OrderCheckNumber == OperationState.CurrentOrderCheck.OrderCheckCode)?.Id;

                await _orderCheckService.SaveOrderCheckOpen(requestModel, OperationState.Company.SimplifiedId.GetValueOrDefault(), OperationState.Pos.Id.GetValueOrDefault(), OperationState.UrlOrderCheckApi, OperationState.CurrentCustomerCardId?.ToString(), OperationState.IsLocalOrderCheckService);

                TotalCartValue = Math.Abs(Math.Round(CartItems.Sum(n => n.TotalValue), 2, MidpointRounding.ToEven));

                await ExecuteGoToPaymentCommand();
            }

        }

        /// <summary>
        /// Returns true only if the check typed in TypedValue is in CurrentOrderChecks, no known
        /// customer already holds a card for it, and it is open, not a group check and has no
        /// table. A null Customers list makes the `== false` comparison false, so validation fails.
        /// A TableNumber of 5 also fails, while null or 0 passes.
        /// </summary>
        private async Task<bool> ValidateLinkOrderCheck()
        {
            var order = OperationState.CurrentOrderChecks?.FirstOrDefault(n => n.OrderCheckCode == Convert.ToInt32(TypedValue));

            if (order != null)
            {
                OperationState.CurrentOrderCheck = await _orderCheckService.GetOrderCheckMovement(order.OrderCheckCode, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService) is { OrderCheckCode: > 0 } orderCheck ? orderCheck : order;

                return OperationState.Customers?.Any(n => n?.Cards?.Any(c => c?.OrderCheckNumber == OperationState.CurrentOrderCheck.OrderCheckCode) == true) == false && OperationState.CurrentOrderCheck.Status == Models.OrderCheckModels.Status.Open && !OperationState.CurrentOrderCheck.IsGroupCheck && (OperationState.CurrentOrderCheck.TableNumber == null || OperationState.CurrentOrderCheck.TableNumber == 0);
            }

            return false;
        }

        /// <summary>
        /// Picking a customer from the list closes the list and opens the link-card prompt for that
        /// customer.
        /// </summary>
        public void ExecuteGetCustomerActionCommand(CustomerModel customer)
        {
            Customer = customer;
            CustomerViewIsVisible = false;
            LinkCardIsVisible = true;
        }
        #endregion
    }
}
