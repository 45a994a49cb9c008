/*
 * Cancels completed sales, adds the chosen service charge as a cart line, and drives the order
 * center screen, where orders are imported into sales or printed. Cancelling a sale takes two
 * calls to ExecuteConfirmSale. The first, with isCancelMenu true, opens the reason picker. The
 * second, with false, cancels the sale in _selectSale, which must also appear in the LastSales
 * list that CancelSalePrepare loads. Most methods share OperationState, the loading and message
 * flags that the view binds to, and the sale, printing, fiscal and sync services. Long steps set
 * IsLoading first and clear it on each exit path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        /// <summary>
        /// Finds the product named by the selected service charge and appends it to the cart as one
        /// unit priced at the charge's CalculatedValue. The addition flags are reset first, so they
        /// are cleared even when no product matches and nothing is added.
        /// </summary>
        private void FillServiceChargeToSale()
        {

            var productValue = OperationState.AllProducts.FirstOrDefault(n => n.Id == SelectServiceCharge?.ProductId);
            AdditionApplied = false;
            OperationState.CurrentAddition = 0;
            if (productValue != null)
            {
                // The new line goes straight into the state's cart collection.
                var cartItems = OperationState.CartItems;
                // ItemId is computed while the initializer runs, before Add, so a cart holding 3
                // items gives the new line ItemId 4. Each product printer is mapped to a new
                // ProductPrinter. A product with null Printers leaves the line's Printers null.
                cartItems.Add(new CartModel
                {
                    ProductName = productValue.ShortName,
                    ProductGoalName = productValue.ProductGoalName,
                    CestCode = productValue.CestCode,
                    SellValue = SelectServiceCharge.CalculatedValue,
                    RootMarketingClassificationName = productValue.RootMarketingClassificationName,
                    NcmCode = productValue.NcmCode,
                    MainBarcode = productValue.MainBarcode,
                    Printers = productValue.Printers?.Select(p => new ProductPrinter
                    {
                        Id = p.Id,
                        IpAddress = p.IpAddress,
                        InitCommand = p.InitCommand,
                        MonitorCode = p.MonitorCode,
                        OrderOriginId = p.OrderOriginId,
                        OrderOriginName = p.OrderOriginName,
                        PrinterId = p.PrinterId,
                        PrinterModelId = p.PrinterModelId,
                        PrinterModelIsPanel = p.PrinterModelIsPanel,
                        PrinterModelName = p.PrinterModelName,
                        PrinterName = p.PrinterName,
                        PrinterTypeId = p.PrinterTypeId,
                        PrinterTypeName = p.PrinterTypeName,
                        PrintIndividual = p.PrintIndividual,
                        Port = p.Port,
                        PortSpeed = p.PortSpeed,
                        WindowsPrinterName = p.WindowsPrinterName
                    }).ToList(),
                    TotalValue = SelectServiceCharge.CalculatedValue,
                    IsCanceled = false,
                    MarketingClassificationId = productValue.MarketingClassificationId,
                    CostValue = productValue.MainPrice?.Cost,
                    ProductFiscalRule = productValue.MainFiscalRule,
                    Id = Guid.NewGuid(),
                    IsActive = true,
                    ItemId = OperationState.CartItems.Count + 1,
                    IsCombo = false,
                    IsOrderCheckItem = false,
                    ProductId = productValue.Id,
                    PrintOut = false,
                    ProductUnitAcronym = productValue.ProductUnitAcronym,
                    Quantity = 1
                });
            }
        }


        /// <summary>
        /// With isCancelMenu true, this only opens the cancel-sale reason selection. With false, it
        /// runs the whole cancellation. It cancels the sale fiscally, saves it and the operation
        /// state, and sends remote cancel packages. It then records the operation event, prints the
        /// cancel receipt and starts a sync.
        /// </summary>
        public async Task ExecuteConfirmSale(bool isCancelMenu = true)
        {
            if (isCancelMenu)
            {
                PrepareOperationReasonSelect(OperationReasonType.CancelSale);
            }
            else
            {
                IsLoading = true;

                // Yields for 5 ms right after IsLoading is set, before the rest of the work
                // continues.
                await Task.Delay(5);

                // Makes sure the sale has a reason list before reasons are appended to it.
                _selectSale.OperationReasons = _selectSale.OperationReasons is null
                    ? new List<OperationReasonPos>()
                    : _selectSale.OperationReasons;

                // Reasons are copied and the pending list is replaced only when it holds more than
                // one entry. A list with one entry, or none, is left as it is.
                if (CurrentOperationReasonsPosSale?.Count > 1)
                {
                    CurrentOperationReasonsPosSale.ForEach(_selectSale.OperationReasons.Add);
                    CurrentOperationReasonsPosSale = new List<OperationReasonPos>();
                }

                // The sale is marked cancelled before the fiscal call. The failure branch sets it
                // back to false.
                _selectSale.IsCancelled = true;


                if (LastSales != null)
                {
                    // The sale is matched by the string form of its Id. If it is not in LastSales,
                    // nothing else happens and IsLoading stays set.
                    var saleSelected = LastSales.FirstOrDefault(n => n.Id.ToString() == _selectSale.Id.ToString());

                    if (saleSelected != null)
                    {
                        saleSelected.IsCancelled = true;

                        // In order mode no fiscal call is made, and a result with Code 1 is built
                        // here. Otherwise, a POS with SAT or the local service cancels by the
                        // coupon's QueryKey, and any other POS cancels by the NFC-e access key.
                        // Each key falls back to an empty string when the coupon or NFC-e return
                        // is null.
                        var fiscalResult =
                            OperationState.IsOrderMode
                                ? new Fiscal.Application.Model.FiscalResult { Code = 1, Completed = true }
                                : (OperationState.Pos.IsSatDeviceInstalled.GetValueOrDefault() ||
                                   OperationState.Pos.IsDraberixServiceInstalled.GetValueOrDefault()
                                    ? await _posFiscalService
                                        .CancelSale(OperationState.Company, OperationState.Pos,
                                            _selectSale.Coupon != null ? _selectSale.Coupon.QueryKey : "")
                                        .ConfigureAwait(false)
                                    : await _posFiscalService
                                        .CancelSale(OperationState.Company, OperationState.Pos,
                                            _selectSale.NfceReturn != null ? _selectSale.NfceReturn.ChaveAcesso : "")
                                        .ConfigureAwait(false));
                      
                        // Code 1 is the only result treated as success. Any other code goes to the
                        // rollback branch below.
                        if (fiscalResult.Code == 1)
                        {
                            // A coupon result fills the cancel key, date and returned XML. An
                            // NFC-e result fills only the date and XML. The result built in order
                            // mode has neither, so only the operator and item flags below are set.
                            if (fiscalResult.Coupon != null)
                            {
                                if (_selectSale != null)
                                {
                                    _selectSale.CancelAccessKey = fiscalResult.Coupon.QueryKey;
                                    // The coupon's EmissionDate is converted and then copied onto
                                    // the coupon as its cancellation time.
                                    _selectSale.CancelDate = Convert.ToDateTime(fiscalResult.Coupon.EmissionDate);
                                    _selectSale.Coupon.CancelledDateTime = _selectSale.CancelDate;
                                    _selectSale.FiscalCouponXml = fiscalResult.Coupon.ReturnedFile;
                                }
                            }
                            else if (fiscalResult.NfceReturn != null)
                            {
                                _selectSale.CancelDate = fiscalResult.NfceReturn.CancelledDate;
                                _selectSale.FiscalCouponXml = fiscalResult.NfceReturn.xmlRetorno;
                            }
                            _selectSale.CancelOperatorId = OperationState.CurrentCollaborator.Id;

                            // Every item is flagged cancelled before saving, so the saved sale and
                            // the remote cancel packages both see cancelled items.
                            _selectSale.Items.ForEach(x => { x.IsCancelled = true; });

                            // The sale save and the state save start together, and the next step
                            // awaits both.
                            var saveCancelSaleTask = _saleService.SaveSale(_selectSale, "");

                            var operationStateTask = _operationStateService.SaveOperationState(OperationState);

                            // Save the state cancel
                            await Task.Run(() => Task.WhenAll(saveCancelSaleTask, operationStateTask))
                                .ConfigureAwait(false);

                            // Remote cancel packages are produced only when the POS allows remote
                            // printing. A null setting counts as false.
                            if (OperationState.Pos.AllowRemotePrinting.GetValueOrDefault())
                            {
                                var taskRemotePrinter = _remotePrintingService.GenerateRemoteCanceledPrintingPackages(
                                    _selectSale.Items.ToList(), OperationState.PrinterModels, OperationState.Pos,
                                    OperationState.CurrentCollaborator, _selectSale.MovementDate,
                                    _selectSale.OperationOrderCode.GetValueOrDefault(), _selectSale.IsOrder,
                                    _selectSale.Observation, _selectSale.PasswordOrder,
                                    OperationState.CurrentConsumer?.Name);

                                await Task.Run(() => taskRemotePrinter.ConfigureAwait(false)).ConfigureAwait(false);

                                var kitchenOrderTask = _orderKitchenService.GenerateCanceledOrderKitchenPackages(
                                    SelectSale, OperationState.PrinterModels, OperationState.Pos);

                                await Task.Run(() => kitchenOrderTask.ConfigureAwait(false))
                                    .ConfigureAwait(false);

                                var kdsLegacyTask = _orderKdsLegacyService.GenerateCanceledOrderKdsLegacyPackages(
                                    SelectSale, OperationState.PrinterModels, OperationState.Pos);

                                await Task.Run(() => kdsLegacyTask.ConfigureAwait(false))
                                    .ConfigureAwait(false);
                            }

                            // The operation event is saved before the receipt is printed, so it is
                            // recorded even if printing fails.
                            await ExecuteSaveOperationEvent();


                            // If the cancel receipt fails to print, ErrorSaleComplete false makes
                            // ShowPrintError report a successful cancellation with a printer
                            // error. The early return skips the sync and customer update, but the
                            // cancellation has already been saved.
                            if (!await _posPrinterService.PrintCancelSale(_selectSale, OperationState.Company,
                                OperationState.Pos, OperationState.CurrentCollaborator, OperationState.CurrentCashierOpening))
                            {
                                ErrorSaleComplete = false;
                                IsLoading = false;
                                ShowPrintError("");
                                return;
                            }

                            // Runs the sync manager with the company id, which becomes Guid.Empty
                            // when null, and with the POS NFC-e flag and code.
                            await Task.Run(() => _syncManagerService
                                .RunSyncManager(OperationState.Company.Id ?? Guid.Empty,
                                    OperationState.Company.SimplifiedId.GetValueOrDefault(), false, true,
                                    OperationState.Pos.IsNfceInstalled.GetValueOrDefault(),
                                    OperationState.Pos.IntCode.GetValueOrDefault()).ConfigureAwait(false)).ConfigureAwait(false);

                            // The customer update is started and not awaited.
                            Task.Run(() => CustomersUpdate().ConfigureAwait(false)).ConfigureAwait(false);

                            MessageBoxError = false;
                            CancelSaleIsVisible = false;
                            IsLoading = false;
                        }
                        else
                        {
                            // On fiscal failure, both the sale and its LastSales entry go back to
                            // not cancelled. ErrorSaleComplete true makes ShowPrintError show the
                            // fiscal error message.
                            _selectSale.IsCancelled = false;
                            if (LastSales.FirstOrDefault(n => n.Id.ToString() == _selectSale.Id.ToString()) != null)
                            {

                                LastSales.FirstOrDefault(n => n.Id.ToString() == _selectSale.Id.ToString())
                                    .IsCancelled = false;
                            }

                            ErrorSaleComplete = true;
                            ShowPrintError(fiscalResult.ErrorMessage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the cancel-sale panel ready. It logs the permission in use and replaces LastSales
        /// with an empty collection before loading the recent sales. It then sets the labels for
        /// the mode and shows the panel.
        /// </summary>
        private async Task CancelSalePrepare()
        {
            _logService.LogOperatorPermission(TypePermissionSelected.ToString(), OperationState.Pos.Code, OperationState.CurrentCollaborator.OperatorLogin);

            LastSales = new CustomObservableCollection<SaleModel>();

            // The identifier column label is "Numero" on NFC-e points of sale and "ID" on the
            // others.
            ParameterId = OperationState.Pos.IsNfceInstalled.GetValueOrDefault() ? "Numero" : "ID";


            MessageNotForSale = OperationState.IsOrderMode
                ? "Não existem pedidos a serem cancelados."
                : "Não existem vendas a serem canceladas.";
            // Sets only the text for the cancellation time limit: none in order mode, 24 hours on
            // NFC-e, and 30 minutes otherwise.
            MessageSatCancel = OperationState.IsOrderMode ? ""
                : OperationState.Pos.IsNfceInstalled.GetValueOrDefault()
                    ? "Somente é permitido o cancelamento em até 24 horas."
                    : "Somente é permitido o cancelamento em até 30 minutos.";

            await LoadLastSales();

            CancelSaleIsVisible = true;

            IsLoading = false;
        }

        /// <summary>
        /// True only when recent sales are loaded and the selected sale is not already cancelled. A
        /// null LastSales makes the comparison false. The result is also stored in
        /// ConfirmSaleEnabled for binding.
        /// </summary>
        public bool CanExecuteConfirmSale()
        {
            ConfirmSaleEnabled = LastSales?.Count > 0 && SelectSale != null && !SelectSale.IsCancelled;
            return ConfirmSaleEnabled;
        }

        /// <summary>
        /// Enables the service charge confirmation only when a charge is selected. The result is
        /// also kept in ConfirmServiceChargeEnabled.
        /// </summary>
        public bool CanExecuteServiceCharge()
        {
            ConfirmServiceChargeEnabled = SelectServiceCharge != null;
            return ConfirmServiceChargeEnabled;
        }

        /// <summary>
        /// ErrorSaleComplete picks the message. True means the fiscal cancellation failed and
        /// messageError is appended. False means the sale was cancelled but the printer did not
        /// respond. Both paths clear IsLoading and open the message box.
        /// </summary>
        private void ShowPrintError(string messageError)
        {
            if (ErrorSaleComplete)
            {
                IsLoading = false;
                Title = "Cancelamento de venda";
                TypedMessage = "Erro no cancelamento de venda \n " + messageError;
                MessageBoxError = true;
            }
            else
            {
                IsLoading = false;
                Title = "Venda cancelada com sucesso";
                TypedMessage = "Erro na impressão \n Impressora sem comunicação.";
                MessageBoxError = true;
            }
        }

        /// <summary>
        /// When the panel is shown, the beep timer stops and the notification hides, but only if
        /// the company's default order center POS is set, not empty, and equal to this POS.
        /// </summary>
        public bool OrderCenterIsVisible
        {
            get => _orderCenterIsVisible;
            set
            {
                SetProperty(ref _orderCenterIsVisible, value);
                // Raises the change notice again after SetProperty, so listeners are told even
                // when the value did not change.
                RaisePropertyChanged(() => OrderCenterIsVisible);
                if (value)
                {
                    IsLoading = false;
                    if (OperationState.Company.OrderCenterConfig.DefaultPosId != null && OperationState.Company.OrderCenterConfig.DefaultPosId != Guid.Empty && OperationState.Company.OrderCenterConfig.DefaultPosId == OperationState.Pos.Id)
                    {
                        TimerBeepOrderCenter.Stop(false);
                        ShowNotificationOrderCenter = false;
                    }
                }
            }
        }

        public bool MenuToOrderCenterIsEnable
        {
            get => _menuToOrderCenterIsEnable;
            set => SetProperty(ref _menuToOrderCenterIsEnable, value);
        }

        public MvxAsyncCommand GoToOrderCenterViewCommand { get; }

        /// <summary>
        /// Refuses to open the order center while the cart has items, and shows a question asking
        /// whether to cancel the sale. Otherwise it switches the state to OrderCenter, refreshes
        /// the order checks, shows the panel and saves the state. It then turns off order mode
        /// selection and editing.
        /// </summary>
        public async Task ExecuteGoToOrderCenterViewCommand()
        {
            if (CartItems.Count > 0)
            {
                TypedMessage = "Existem itens no carrinho!";
                QuestionMessage = "Deseja cancelar a venda?";
                ApplicationError = true;
            }
            else
            {
                // The status is set before the save below, so the saved state records the order
                // center status.
                OperationState.Status = OperationStateStatus.OrderCenter;
                RefreshOrderCheckView();
                OrderCenterIsVisible = true;

                // Save the app state ordercenter
                await Task.Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false)).ConfigureAwait(false);

                IsOrderModeSelected = false;

                IsNotReadOnly = false;
            }
        }

        public bool IsEnableOrderCenterImport
        {
            get => _isEnableOrderCenterImport;
            set
            {
                SetProperty(ref _isEnableOrderCenterImport, value);
                RaisePropertyChanged(() => IsEnableOrderCenterImport);
            }
        }
        /// <summary>
        /// Imports an order center order as a completed sale. The import button stays disabled
        /// until every path has finished, including the closed-cashier exit.
        /// </summary>
        public async void ExecuteOrderCenterServiceImportCommand(OrderCenterModel orderCenterModel)
        {
            IsEnableOrderCenterImport = false;

            // A missing or closed cashier opening stops the import before any sale is built.
            if (OperationState.CurrentCashierOpening is null || OperationState.CurrentCashierOpening.Status == CashierOpeningModel.CashierStatus.Close)
            {
                IsLoading = false;
                MessageClosedCashier();
                IsEnableOrderCenterImport = true;
                return;
            }

            IsLoading = true;
            await Task.Delay(5);
            OrderCenterDeliveryImportIsVisible = true;

            // The order's customer becomes the current consumer only when a document is present.
            // Otherwise a blank consumer is used.
            if (!string.IsNullOrEmpty(orderCenterModel.OrderCustomer?.Document))
            {
                OperationState.CurrentConsumer = new ConsumerModel { CpfCnpj = orderCenterModel.OrderCustomer.Document, Name = orderCenterModel.OrderCustomer.Name };
            }
            else
            {
                OperationState.CurrentConsumer = new ConsumerModel();
            }

            OperationState.IsOrderMode = orderCenterModel.IsOrder.GetValueOrDefault();

            var sale = await _saleService.OrderCenterFillSale(orderCenterModel, OperationState);

            // An empty validation string means every order item matched a known product. Anything
            // else sends the flow to the warning branch.
            var orderValidation = await _saleService.OrderItemsValidation(orderCenterModel.Items, OperationState.AllProducts);

            if (string.IsNullOrEmpty(orderValidation))
            {
                // The movement date is the cashier opening's date, or now when that date is
                // DateTime.MinValue. The cashier check above ensures an opening exists at this
                // point.
                sale.Items = await _saleService.OrderCenterFillProducts(orderCenterModel.Items, OperationState.AllProducts, OperationState.CurrentCashierOpening?.MovementDate == DateTime.MinValue ? DateTime.Now : OperationState.CurrentCashierOpening.MovementDate, sale.DiscountValue, sale.AdditionValue, sale.TotalValue,sale.IsNfce);

                // The expected total is the absolute value of the item totals rounded to 2
                // decimals with banker's rounding. For example, a sum of -0.125 rounds to -0.12
                // and is passed as 0.12.
                sale = await _saleService.OrderCenterCalculateTotalItemsValue(sale, OperationState.Company.Parameterization.IsOmieIntegrationEnabled, Math.Abs(Math.Round(orderCenterModel.Items.Sum(n => n.TotalValue), 2, MidpointRounding.ToEven)));

                IsLoading = true;

                OperationState.CurrentSale = sale;

                await OrderCenterCompleteSale();
            }
            else
            {
                // Unknown products close the order center and show a warning that stays on screen.
                OrderCenterIsVisible = false;
                TemporaryAlert = false;
                WarningMessage = "Erro ao efetuar a venda \n O pedido contém produtos não cadastrados na base de dados";
                WarningAlert = true;
            }
            // This cleanup runs on both branches, so an imported customer does not carry over into
            // the next sale.
            OperationState.CurrentConsumer = new ConsumerModel();
            OrderCenterDeliveryImportIsVisible = false;
            IsLoading = false;
            TemporaryAlert = false;
            IsEnableOrderCenterImport = true;
        }
        /// <summary>
        /// Prints an order center order. The delivery package goes to the company's configured
        /// order center printer. Kitchen, KDS and delivery remote packages are sent only when the
        /// order prints on remote printers. None of these jobs are awaited.
        /// </summary>
        public async void ExecuteOrderCenterServicePrintCommand(OrderCenterModel deliveryOrderModel)
        {
            IsLoading = true;
            await Task.Delay(5);
            OrderCenterDeliveryImportIsVisible = true;

            deliveryOrderModel.Company = OperationState.Company;
            // Each printer field is copied from the order center config and becomes null when the
            // config is null.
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
                WindowsPrinterName = OperationState.Company.OrderCenterConfig?.PrinterWindowsPrinterName
            };

            // The delivery print package is produced only when the configured printer has a name.
            if (!string.IsNullOrEmpty(deliveryOrderModel.PrinterDefault?.Name))
            {
                Task.Run(() => _remotePrintingService.GenerateDeliveryPrintingPackage(deliveryOrderModel, OperationState.Pos).ConfigureAwait(false)).ConfigureAwait(false);
            }

            if (deliveryOrderModel.PrintsOnRemotePrinters)
            {
                Task.Run(() => _orderKitchenService
                .GenerateOrderKitchenPackages(deliveryOrderModel, OperationState.PrinterModels,
                    OperationState.Pos).ConfigureAwait(false)).ConfigureAwait(false);

                Task.Run(() => _orderKdsLegacyService
                .GenerateOrderCenterKdsLegacyPackages(deliveryOrderModel, OperationState.PrinterModels,
                    OperationState.Pos).ConfigureAwait(false)).ConfigureAwait(false);

                Task.Run(() => _remotePrintingService.GenerateDeliveryRemotePrintingPackages(
                    deliveryOrderModel,
                    OperationState.Pos.OrderOriginName).ConfigureAwait(false)).ConfigureAwait(false);
            }

            OrderCenterDeliveryImportIsVisible = false;
            IsLoading = false;

            // Resolves the main-thread dispatcher and runs the order center notification error
            // check on the UI thread.
            await Task.Run(() => Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>()
                .ExecuteOnMainThreadAsync(async () => await CheckNotificationOrderCenterError(),true)).ConfigureAwait(false);
        }
    }
}
