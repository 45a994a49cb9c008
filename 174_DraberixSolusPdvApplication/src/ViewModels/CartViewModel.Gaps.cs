using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using MvvmCross.Commands;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    /// <summary>
    /// Members the cart pieces call but no piece declares, written from their callers.
    /// </summary>
    public partial class CartViewModel
    {
        public enum PrintersCategory
        {
            Remote
        }

        private bool _permissionFailed;
        private bool _needToRefreshMap;
        private bool _newCustomerIsVisible;
        private ObservableCollection<PrinterModel> _printers;
        private MvxAsyncCommand _printOrderCommand;

        public bool NeedToRefreshMap
        {
            get => _needToRefreshMap;
            set => SetProperty(ref _needToRefreshMap, value);
        }

        public bool NewCustomerIsVisible
        {
            get => _newCustomerIsVisible;
            set => SetProperty(ref _newCustomerIsVisible, value);
        }

        public ObservableCollection<PrinterModel> Printers
        {
            get => _printers;
            set => SetProperty(ref _printers, value);
        }

        /// <summary>
        /// Prints the list of the current order check on the chosen printer (the payment list, sent with that printer).
        /// </summary>
        public MvxAsyncCommand PrintOrderCommand => _printOrderCommand ??= new MvxAsyncCommand(ExecuteSaveOrderCheckPaymentList);

        /// <summary>
        /// Adds one line of the product to the cart and recalculates the totals.
        /// </summary>
        private async Task ExecuteAddItemToCart(ProductModel product)
        {
            if (product == null)
                return;

            CartItems ??= new CustomObservableCollection<CartModel>();
            // A combo opens its steps (the combo of the product's Id) instead of adding a line.
            if (product.ProductTypeName?.ToUpper() == "COMBO")
            {
                ComboGrid = true;
                NoCombo = false;
                CartComboItems?.Clear();
                ComboSelected = OperationState.CurrentComboProducts?.FirstOrDefault(n => n.Id == product.Id);
                if (ComboSelected != null)
                {
                    ComboSelected.ProductName = product.ShortName;
                    QuantityItemSelected = 1;
                    await ExecuteFilterItemsToCombo(ComboSelected);
                }
                CanExecuteRemoveQuantityFromComboCommand();
                CanExecuteGoNextStep();
                CanExecuteAddComboToCart();
                return;
            }
            // Without a seller asked for by PIN the operator sells, as on the order-check path.
            if (OperationState.Pos.AskSeller != true)
                OperationState.CurrentSeller ??= OperationState.CurrentCollaborator;
            AddToCart(product);
            ProductSelected = null;
            await RefreshValues();
            CanExecuteConfirmOperationCommand();
        }

        /// <summary>
        /// Opens the payment screen with the payment groups that have forms, for the total of the cart.
        /// </summary>
        private async Task ExecuteGoToPaymentCommand()
        {
            if (CartItems == null || CartItems.Count == 0)
                return;

            OperationState.CartItems ??= new List<CartModel>();
            OperationState.CartItems.Clear();
            CartItems.Where(n => n.IsActive && !n.IsCanceled).ToList().ForEach(OperationState.CartItems.Add);
            OperationState.CurrentPayments ??= new List<PaymentModel>();

            PaymentGroups ??= new CustomObservableCollection<PaymentFormGroupModel>();
            PaymentGroups.Clear();
            PaymentGroups.AddRange(OperationState.PaymentGroups ?? new List<PaymentFormGroupModel>());
            CheckPaymentGroups(OperationState.PaymentGroups, false, false);

            CartViewIsVisible = false;
            PaymentIsVisible = true;
            ChoosePaymentIsVisible = true;
            FillPaymentConfirmedView();
            await Task.CompletedTask;
        }

        /// <summary>
        /// Chooses a payment group: its forms are offered and the missing value is proposed.
        /// </summary>
        private async Task ExecuteAddPaymentCommand(PaymentFormGroupModel paymentGroup)
        {
            if (paymentGroup == null)
                return;

            CurrentSelectedPaymentFormGroup = paymentGroup;
            PaymentForms ??= new CustomObservableCollection<PaymentFormModel>();
            PaymentForms.Clear();
            PaymentForms.AddRange(OperationState.PaymentForms?.Where(n => n.Groups?.Any(g => g.PaymentFormGroupId == paymentGroup.Id) == true) ?? Enumerable.Empty<PaymentFormModel>());
            SelectPaymentForm = PaymentForms.FirstOrDefault();
            ChoosePaymentIsVisible = true;
            FillPaymentConfirmedView();
            await Task.CompletedTask;
        }

        /// <summary>
        /// The notification's "Sim" runs the cart's confirmation handler (CartViewModel.ConfirmMessageBox).
        /// </summary>
        private Task ExecuteConfirmNotificationCommand() => ((MvxAsyncCommand)OpenConfirmMessageBoxCommand).ExecuteAsync();

        /// <summary>
        /// Shows the map of order checks (tables) with every check.
        /// </summary>
        private async Task ExecuteGoToOrderCheckMapCommand()
        {
            CartViewIsVisible = false;
            OrderCheckMapIsVisible = true;
            OperationState.Status = OperationStateStatus.OrderCheckMap;
            await FillOrderCheckMap(string.Empty);
        }

        /// <summary>
        /// Fills the order check map with the given status filter ("" or "All" for every check):
        /// the checks are loaded, then the filter picks the ones the map shows.
        /// </summary>
        private async Task<bool> FillOrderCheckMap(string filter)
        {
            if (!await FillOrderCheckMapData(filter))
                return false;
            CurrentOrderChecks?.Clear();
            SetOrderCheckFilter(filter);
            return true;
        }

        /// <summary>
        /// Empties the map so it is rebuilt at the next visit.
        /// </summary>
        private void ResetOrderCheckMap()
        {
            CurrentOrderChecksMap?.Clear();
            NeedToRefreshMap = true;
        }

        /// <summary>
        /// Confirms the order password of the selected checks and sends them to the printers.
        /// </summary>
        private async Task ExecuteConfirmPasswordCommand()
        {
            ExecutePrintListCommand(OrderChecksSelected?.Count > 1);
            await Task.CompletedTask;
        }

        /// <summary>
        /// Confirms the destination check of a transfer.
        /// </summary>
        private async Task ExecuteConfirmTransferDestinationCommand()
        {
            if (OrderCheckDestination != null)
                await LoadOrderChecksDestination(OrderCheckDestination.OrderCheckCode, false);
        }

        /// <summary>
        /// Loads the source check of a transfer from the order-check service.
        /// </summary>
        private async Task LoadOrderCheckSource(int orderCheckCode, bool isGroup)
        {
            OrderCheckSource = await _orderCheckService.GetOrderCheckMovement(orderCheckCode, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);
        }

        /// <summary>
        /// Loads the destination check of a transfer from the order-check service; a check without movement is the map's
        /// one, NotFound, so the transfer opens it (as a check picked from the map).
        /// </summary>
        private async Task LoadOrderChecksDestination(int orderCheckCode, bool isGroup)
        {
            var orderCheck = await _orderCheckService.GetOrderCheckMovement(orderCheckCode, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);
            OrderCheckDestination = orderCheck.OrderCheckCode > 0 ? orderCheck : OperationState.CurrentOrderChecks?.FirstOrDefault(n => n.OrderCheckCode == orderCheckCode);
            if (orderCheck.OrderCheckCode == 0 && OrderCheckDestination != null)
                OrderCheckDestination.Status = Status.NotFound;
        }

        /// <summary>
        /// Unlocks the selected checks one by one through the order-check service.
        /// </summary>
        private async Task UnlockAllChecks(bool isMultiple)
        {
            _permissionFailed = false;
            var codes = isMultiple && OrderChecksSelected != null ? OrderChecksSelected.Select(n => n.OrderCheckCode).ToList() : new List<int>();
            if (!isMultiple && OperationState.CurrentOrderCheck != null)
                codes.Add(OperationState.CurrentOrderCheck.OrderCheckCode);

            foreach (var code in codes)
            {
                var request = _orderCheckService.FillOrderCheckStatusRequest(code, Status.Available, false, !string.IsNullOrEmpty(OperationState.Company.Parameterization?.TicketGateModelId));
                if (!await _orderCheckService.SaveOrderCheckStatus(request, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService))
                    _permissionFailed = true;
            }
        }

        /// <summary>
        /// Loads the printers of the category from the printers kept with the current connection.
        /// </summary>
        private Task LoadPrintersFromLocalDatabase(PrintersCategory category)
        {
            LoadPrinters(OperationState.CurrentInternetConnectionPrinters);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Loads the printers of the category from the company's printers.
        /// </summary>
        private Task LoadPrintersFromProvider(PrintersCategory category)
        {
            LoadPrinters(OperationState.PrinterModels);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Reloads the marketing classifications after a partial payment.
        /// </summary>
        private async Task GetMarketingClassificationAsync()
        {
            var classifications = await _productService.GetAllClassifications(OperationState.Company.SimplifiedId.GetValueOrDefault());
            if (classifications != null)
                LoadMarketingClassifications(classifications);
        }

        /// <summary>
        /// Prints the takeout ticket of the sale just completed.
        /// </summary>
        private Task<bool> OnPrintOut()
            => _posPrinterService.PrintItemsTicket(OperationState.CurrentSale.MovementDate, OperationState.Company.TradingName,
                OperationState.Pos.Code, OperationState.Pos.PosVersion, OperationState.CurrentCollaborator.OperatorLogin, OperationState.CurrentSale.Items);

        /// <summary>
        /// The completed sale is stored and, while the connection limit allows, sent to the API at once
        /// (as the order-center sale does); the finished screen then shows.
        /// </summary>
        private async Task OnCompleteSale()
        {
            await _saleService.SaveSale(OperationState.CurrentSale);
            if (await CheckConnectionLimit() && !OperationState.ReprocessingSales)
                await _syncManagerService.RunSyncManager(OperationState.Company.Id ?? Guid.Empty, OperationState.Company.SimplifiedId.GetValueOrDefault(), false, true,
                    OperationState.Pos.IsNfceInstalled.GetValueOrDefault(), OperationState.Pos.IntCode.GetValueOrDefault());
        }

        /// <summary>
        /// Checks the CPF/CNPJ of the customer read from the card before the customer is used.
        /// </summary>
        private async Task CpfConfirm(CustomerModel customer)
        {
            var document = customer?.Document;
            var valid = !string.IsNullOrEmpty(document)
                && (document.Length > 11 ? _cnPjValidator.Validate(document) : _cpfValidator.Validate(document));
            if (valid)
            {
                OperationState.CurrentConsumer = new ConsumerModel { CpfCnpj = document, Name = customer.Name };
            }
            else
            {
                AlertMessage = "CPF/CNPJ do cliente inválido!";
                TemporaryAlert = true;
            }
            await Task.CompletedTask;
        }
    }
}
