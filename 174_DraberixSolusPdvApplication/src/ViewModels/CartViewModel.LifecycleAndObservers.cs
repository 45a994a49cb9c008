/*
 * Runs the cart screen's startup and data feeds. MvvmCross calls Prepare with the shared operation
 * state and then Initialize. Initialize resets the screen flags, fills the payment lists, sets the
 * order-check title and starts further loading in the background without awaiting it. The observer
 * callbacks receive product, category, promotion, combo, printer and service-charge lists and pass
 * each one to a loader on the main thread. LoadData rebuilds the product and category caches from
 * the operation state. A retry routine reprints sales whose printing failed and schedules itself
 * again on a timer.
 */
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;
using Draberix.Printer.Application;
using Draberix.Printer.Application.Models;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ServiceChargeModel = Draberix.Solus.Pdv.Application.ViewModels.Models.ServiceChargeModel;
using PrinterModel = Draberix.Solus.Pdv.Application.ViewModels.Models.PrinterModel;
using OrderCheckModel = Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.OrderCheckModel;
using OrderCheckItemModel = Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.OrderCheckItemModel;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>,
    IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>
        , IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        /// <summary>
        /// Retries printing each sale in UnprintedSales and decides whether another attempt is
        /// needed. cont starts at 1 and goes up once per successful print. If the first sale fails,
        /// the loop stops at once, the list is left as it is and a 6-second retry is scheduled.
        /// Once at least one sale has printed, later failures are collected and the loop goes on.
        /// Example: with sales A, B and C, where A prints and B fails, cont ends at 3 and
        /// UnprintedSales becomes [B].
        /// </summary>
        private async Task TryToUnprintedSalesAgain()
        {
            var newUnprintedSales = new List<SaleModel>();

            // Stays at 1 until a print succeeds, so the checks below can tell whether anything
            // printed at all. With an empty UnprintedSales it also stays at 1, which leads to a
            // retry timer.
            var cont = 1;

            foreach (SaleModel sale in UnprintedSales)
            {
                // Each sale is printed with the current company, POS, collaborator and cashier
                // opening, and with a consumer built only from the sale's CpfCnpj.
                var retorno = await _posPrinterService.PrintSale(sale, OperationState.Company, OperationState.Pos, OperationState.CurrentCollaborator, new ConsumerModel { CpfCnpj = sale.CpfCnpj },
                    OperationState.CurrentCashierOpening);

                if (!retorno)
                {
                    newUnprintedSales.Add(sale);

                    if (cont == 1)
                    {
                        break;
                    }

                    continue;
                }
                cont++;
            }

            // Nothing printed, either because the first sale failed or because the list was empty,
            // so the pending list is kept unchanged and checked again later.
            if (cont == 1)
            {
                TimerUnprintedSales.CreateTimer(TimeSpan.FromSeconds(6), async () => { CheckNotificationUnprintedSalesError(); });
            }
            else
            {
                // A new list replaces the old one, so the sales that printed are dropped. Only the
                // failures collected during this pass are added back.
                UnprintedSales = new List<SaleModel>();
                if (newUnprintedSales.Count > 0)
                {
                    newUnprintedSales.ForEach(UnprintedSales.Add);
                    TimerUnprintedSales.CreateTimer(TimeSpan.FromSeconds(6), async () => { CheckNotificationUnprintedSalesError(); });
                }
            }
        }

        /// <summary>
        /// Returns true only when combos are loaded, the product matches a combo and every step of
        /// that combo has items. In that case the product's sell price becomes the sum of the
        /// steps' MinValue, with null counted as 0. Example: MinValue of 10, null and 5.5 gives a
        /// price of 15.5. When no combos are loaded, it returns false and leaves logProductMessage
        /// unchanged.
        /// </summary>
        public bool ValidateCombo(ProductModel product, ref string logProductMessage)
        {
            if (OperationState.CurrentComboProducts?.Count > 0)
            {
                var findProductCombo = OperationState.CurrentComboProducts.FirstOrDefault(n => n.ProductId == product.Id);

                // Reached both when the product has no matching combo (findProductCombo is null)
                // and when the combo has no steps. Both go to the else branch with a message. With
                // no match, the name in that message is empty.
                if (findProductCombo?.Steps != null)
                {
                    foreach (var step in findProductCombo.Steps)
                    {
                        if (step.Items == null)
                        {
                            logProductMessage = $" Produto combo {findProductCombo.ProductName} não possui cadastro de items em um ou mais passos ";
                            return false;
                        }

                        // The sum covers all steps, so each pass through the loop writes the same
                        // total. If the combo has zero steps, the loop does not run, the price is
                        // left unchanged and the method still returns true.
                        product.MainPrice.Sell = findProductCombo.Steps.Sum(n => n.MinValue.GetValueOrDefault());
                    }
                }
                else
                {
                    logProductMessage = $" Produto combo {findProductCombo?.ProductName} não possui cadastro de items ";
                    return false;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Puts the screen into its starting state. Every popup and panel flag is cleared, menu
        /// enablement and colors are worked out from company and POS settings, the URLs are stored,
        /// payment collections are filled and order-check state is reset. It finishes by calling
        /// PrepareViewModel.
        /// </summary>
        private void PrepareViewModelInitialize()
        {
            HyperlinkMessageAlert = false;
            ServiceChargeIsVisible = false;
            LinkCardIsVisible = false;
            CreditValueIsVisible = false;
            CreditViewIsVisible = false;
            CustomerViewIsVisible = false;
            NumericConfirmContent = "Confirmar";
            OrderCenterIsVisible = false;
            PaymentEditIsVisible = false;
            PaymentTermEditIsVisible = false;
            MessageOrderCheckNotExists = false;
            ConfirmButtonText = "Confirmar";
            LogOutRequested = false;
            IsPopupOpen = false;
            ApplyDiscount = false;
            PaymentIsVisible = false;
            PaymentChosen = false;
            PaymentChoice = false;
            ChoosePaymentTermIsVisible = false;
            PaymentTermChosen = false;
            PaymentTermChoice = false;
            ChoosePaymentIsVisible = false;
            OptionScreenIsVisible = false;
            SupplyIsVisible = false;
            ObservationScreen = false;
            WithdrawalIsVisible = false;
            CashierClosureIsVisible = false;
            CashierOpeningIsVisible = false;
            CancelSaleIsVisible = false;
            WarningAlert = false;
            IsRightMenuOpen = false;
            OperatorLoginEnabled = false;
            InvalidLogin = false;
            NoOrderCheck = false;
            FilterNotVisible = true;
            FilterVisible = false;
            DigitVisible = false;
            AlphaDigitVisible = false;
            SellerIsVisible = false;
            OrderCheckIsVisible = false;
            ChangeConsult = false;
            ConsultOrderVisible = false;
            ChangeBlock = true;
            OperationReasonIsVisible = false;
            WarningPaymentTransactionCloudIsVisible = false;
            InProcessOfPaymentTransactionCloud = false;
            _processPaymentCloudFailed = false;
            _paymentFailureContainsTef = false;

            // Read before the URLs are assigned further down. It is false the first time this runs
            // and true on later runs, once UrlOrderCenter has been set.
            FirstInitiationAlReadPerformed = OperationState.UrlOrderCenter != null;
            CartItems?.Clear();

            // The order-center menu is enabled only when the company config turns it on, the POS
            // allows it and the POS is not limited to order checks. UpdatesMenu applies the same
            // rule.
            MenuToOrderCenterIsEnable = (OperationState.Company.OrderCenterConfig?.IsEnabled ?? false) &&
                OperationState.Pos.IsOrderCenterEnabled && !OperationState.PosOnlyOrderCheck;

            MenuOrderCheckMapColor = "#FF373737";
            CartViewBackColor = "#4267B2";
            TextSelectColor = "Transparent";

            // Uses the lighter color string unless the order center is both enabled for the
            // company and enabled on this menu.
            OrderCenterColor = OperationState.Company.OrderCenterConfig?.IsEnabled ?? false
                ? (MenuToOrderCenterIsEnable ? "#FF777777" : "#FFCDCDCD")
                : "#FFCDCDCD";

            OrderCheckColor = OperationState.Company.Parameterization?.IsOrderCheckEnabled ?? false ? "#FF777777" : "#FFCDCDCD";

            OrderColor = OperationState.Pos.IsOrderModeEnabled && !OperationState.PosOnlyOrderCheck ? "#FF777777" : "#FFCDCDCD";

            MenuBottomColor = OperationState.PosOnlyOrderCheck ? "#FFCDCDCD" : "#FF777777";

            PaymentConfirmTextWpf = OperationState.IsOrderMode ? "Fechar" : "Pagar";

            OperationState.UrlOrderCenter = $"https://app.pos-cloud.example/centralpedidospos/{OperationState.Pos.BindedPosId}/{OperationState.Company.SimplifiedId}";
            OperationState.UrlCustomerRegistration = "http://app.pos-cloud.example/clientepos/" + OperationState.Pos.BindedPosId + "/";
            OperationState.UrlHubOrderCenter = "https://ordercenter-hub.example/ordercenter";
            OperationState.UrlHubCustomer = "https://menu-hub.example/MenuService";
            OperationState.UrlHubPaymentCloud = "https://payment-cloud-api.example/CloudPayment";
            
            ChangeNotExists = !OperationState.PosOnlyOrderCheck;

            OperationState.Status = OperationStateStatus.Cart;
            IsOrderModeSelected = false;
            IsNotReadOnly = true;
            PdvMode = !OperationState.PosMode;
            ProductFilterErrorIsVisible = false;

            ExecuteChangePdvModeCommand();

            IsNotReprocessingSales = !OperationState.ReprocessingSales && !OperationState.PosOnlyOrderCheck;
            CurrentTime = DateTime.Now;
            // A cashier opening that is missing or closed means the next cashier action is an
            // opening, and the label text follows from that.
            OpenCashier = OperationState.CurrentCashierOpening == null || OperationState.CurrentCashierOpening?.Status == CashierOpeningModel.CashierStatus.Close;
            OpenOrCloseCash = OpenCashier ? " Abertura de caixa" : " Fechamento de caixa";
            OperationState.CurrentPayments = new List<PaymentModel>();

            Payments?.Clear();
            // The current payments are replaced with an empty list before the payment groups are
            // checked.
            CheckPaymentGroups(OperationState.PaymentGroups.ToList(), false, true);
            
            // Only payment forms that have Groups are added, in name order.
            OperationState.PaymentForms.Where(n => n.Groups != null).OrderBy(x => x.Name).ToList()
                .ForEach(PaymentForms.Add);
            OperationState.PaymentTerms?.ForEach(PaymentTerms.Add);

            // Takes the text before the first space as the first name, but only when that space is
            // at index 2 or later. For "Ana Souza" the space is at index 3, so the result is
            // "Ana". For "A B" the space is at index 1, so the whole name is kept.
            OperatorFirstName = OperationState.CurrentCollaborator.Name.IndexOf(' ') > 1 ?
                            OperationState.CurrentCollaborator.Name.Substring(0, OperationState.CurrentCollaborator.Name.IndexOf(' '))
                            : OperationState.CurrentCollaborator.Name;

            LastSales = new CustomObservableCollection<SaleModel>();

            OperatorFirstName = OperationState.CurrentCollaborator.Name.IndexOf(' ') > 1 ?
                OperationState.CurrentCollaborator.Name.Substring(0, OperationState.CurrentCollaborator.Name.IndexOf(' '))
                : OperationState.CurrentCollaborator.Name;
            // For example, code 3 gives "POS 3 - ". The trailing separator is part of the text.
            PosNumber = $"POS {OperationState.Pos.Code} - ";

            RootClassificationText = "Categorias";
            FilterAvailable = true;

            // COMANDA -> Resetar campos prenchidos de comandas antigas na copia do principal para evitar bugs
            _operationState.CurrentOrderChecksSelected = new CustomObservableCollection<OrderCheckModel>();
            OperationState.CurrentOrderCheck = new OrderCheckModel();

            // Lists that already exist are kept, so their contents are carried over. A new list is
            // created only when the value is null.
            if (OperationState.CurrentOrderCheckItens == null)
            {
                OperationState.CurrentOrderCheckItens = new List<CartModel>();
            }

            if (OperationState.ClosingOrderCheckByNameList == null)
            {
                OperationState.ClosingOrderCheckByNameList = new List<int>();
            }
            OrderCheckDestinationItemsIsVisible = false;
            OrderCheckSourceItemsIsVisible = false;
            TransferOrderCheckViewIsVisible = false;
            TransferOrderChecksIsVisible = false;
            ThereIsItemTransfer = false;

            // Fresh source and destination collections for the order-check transfer views, so
            // items from an earlier transfer are not shown again.
            ObservableOrderCheckItemsSource = new CustomObservableCollection<OrderCheckItemModel>();
            ObservableOrderCheckItemsDestination = new CustomObservableCollection<OrderCheckItemModel>();

            PrepareViewModel();
        }

        /// <summary>
        /// Syncs the cart and the order-check context with the operation state. Calls can happen
        /// more than once, for example at the end of PrepareViewModelInitialize. It recomputes
        /// read-only mode, reloads or resets the cart items, starts a background refresh of the
        /// totals, and sets the order-check title or clears the discounts.
        /// </summary>
        private void PrepareViewModel()
        {
            ConfirmButtonText = "Confirmar";
            OperationState.CustomerCreditInProgress = false;
            IsNotReadOnly = !IsOrderModeSelected;
            OrderModeColor = IsNotReadOnly ? "#4267B2" : "#FFCDCDCD";
            SetConsumerCpfCnPj();
            SetConsumerName();

            CurrentOrderTablePasswordIsVisible = false;
            CurrentOrderTablePasswordMobileIsVisible = false;

            // && binds tighter than ||. The cart is reset when there are no items, when an order
            // check is being closed and its code is below 1, or when an order check is in use. A
            // null CurrentOrderCheck makes the middle test false.
            if (OperationState.CartItems == null || OperationState.OrderCheckInClosing && OperationState.CurrentOrderCheck?.OrderCheckCode < 1 ||
                OperationState.OrderCheckInUse)
            {
                OperationState.CartItems = new List<CartModel>();
            }
            else
            {
                // The bound CartItems collection is filled on the main thread from
                // OperationState.CartItems. The work is dispatched and not awaited.
                Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                {
                    CartItems?.Clear();
                    OperationState.CartItems?.ForEach(CartItems.Add);
                });
            }

            // RefreshValues runs on the thread pool without being awaited, so this method returns
            // before the totals are updated.
            Task.Run(() => RefreshValues().ConfigureAwait(false)).ConfigureAwait(false);

            // Puts in a closed placeholder opening, so later code can read the cashier status
            // without a null check.
            if (OperationState.CurrentCashierOpening == null)
            {
                OperationState.CurrentCashierOpening = new CashierOpeningModel
                {
                    Status = CashierOpeningModel.CashierStatus.Close
                };
            }

            // A single order check with a positive code takes precedence over a multi-check
            // selection. Either case marks the order check as closing.
            if (OperationState.CurrentOrderCheck?.OrderCheckCode > 0)
            {
                OrderCheckTitleIsVisible = true;
                OrderChecksTitle = OperationState.CurrentOrderCheck.OrderCheckCode.ToString();
                OperationState.OrderCheckInClosing = true;
            }
            else if (OperationState.CurrentOrderChecksSelected?.Count > 0)
            {
                OrderChecksTitle = string.Empty;
                foreach (var check in OperationState.CurrentOrderChecksSelected)
                {
                    // Appends to the title text, which starts empty. Each code is followed by ", ", and the
                    // last two characters are trimmed below. For example, codes 12 and 15 give
                    // "12, 15".
                    OrderChecksTitle += check.OrderCheckCode + ", ";
                }

                OrderCheckTitleIsVisible = true;
                // Removes the final ", " that was appended after the last code.
                OrderChecksTitle = OrderChecksTitle.Substring(0, OrderChecksTitle.Length - 2);
                OperationState.OrderCheckInClosing = true;
            }
            else
            {
                // With no order check involved, every coupon, order-check and promotion discount
                // is reset to 0.
                OperationState.OrderCheckInClosing = false;
                OrderCheckTitleIsVisible = false;
                OperationState.CurrentDiscountCoupon = 0;
                OperationState.CurrentDiscountOrderChecks = 0;
                OperationState.CurrentPercentDiscountCoupon = 0;
                OperationState.PromotionsDiscount = 0;
            }

            // The count is read at this point, while the copy into CartItems may still be waiting
            // on the main thread.
            GoToPaymentEnabled = CartItems.Count > 0;
        }

        /// <summary>
        /// Works out the menu enable flags and cart visibility from the POS-only-order-check
        /// setting, the order-check map and order-check visibility, and company and POS options.
        /// The cart view is hidden while a customer credit is in progress or the map is showing.
        /// </summary>
        private void UpdatesMenu()
        {
            CartViewIsVisible = !OperationState.CustomerCreditInProgress && !OrderCheckMapIsVisible;
            MenuToFiscalModeIsEnable = !OperationState.PosOnlyOrderCheck;
            MenuToOrderModeIsEnable = !OperationState.PosOnlyOrderCheck && OperationState.Pos.IsOrderModeEnabled;
            MenuPdvModeIsEnable = !OperationState.PosOnlyOrderCheck && !OrderCheckMapIsVisible && !OrderCheckIsVisible;
            MenuToOrderCenterIsEnable = (OperationState.Company.OrderCenterConfig?.IsEnabled ?? false) &&
                OperationState.Pos.IsOrderCenterEnabled && !OperationState.PosOnlyOrderCheck;
            MenuToOrderCheckMapIsEnable = (OperationState.Company.Parameterization?.IsOrderCheckEnabled ?? false) && !OrderCheckMapIsVisible;
        }
        
        /// <summary>
        /// MvvmCross runs Prepare before this method, so OperationState is already set when
        /// PrepareViewModelInitialize reads it. InitializeCartViewModel is started on the thread
        /// pool without being awaited, so Initialize returns while loading continues.
        /// </summary>
        public override async Task Initialize()
        {
            IsLoading = true;

            await Task.Delay(5);

            await base.Initialize();

            PrepareViewModelInitialize();

            Task.Run(() => InitializeCartViewModel().ConfigureAwait(false)).ConfigureAwait(false);
        }
        
        /// <summary>
        /// Stores the shared operation state passed in at navigation and builds the six order-check
        /// map filters. The first filter, "Filtrar", is selected by default.
        /// </summary>
        public override void Prepare(OperationStateModel parameter)
        {
            OperationState = parameter;

            OrderCheckFilter = new CustomObservableCollection<OrderCheckFilterModel>()
            {
                new OrderCheckFilterModel { FilterName = "Filtrar", FilterIndex = 0, FilterBorderColor = "Transparent" },
                new OrderCheckFilterModel { FilterName = "Todas", FilterIndex = 1, FilterBorderColor = "Transparent" },
                new OrderCheckFilterModel { FilterName = "Disponiveis", FilterIndex = 2, FilterBorderColor = "#FF6bc729" },
                new OrderCheckFilterModel { FilterName = "Consumindo", FilterIndex = 3, FilterBorderColor = "#DE2025" },
                new OrderCheckFilterModel { FilterName = "Ociosas", FilterIndex = 4, FilterBorderColor = "#ff8100" },
                new OrderCheckFilterModel { FilterName = "Pagando", FilterIndex = 5, FilterBorderColor = "#E5BF00" }
            };

            Filter = OrderCheckFilter[0];

            // Both flags are the negation of IsPosNano(), so they are always equal.
            NeedToFillOrdercheckMovimentData = !IsPosNano();
            NeedToShowOrdercheckMovimentData = !IsPosNano();
        }

        #region OBSERVER METHODS

        public void OnCompleted()
        {
        }

        /// <summary>
        /// Errors from any of the observed sources only clear the loading indicator. Nothing is
        /// logged or rethrown.
        /// </summary>
        public void OnError(Exception error)
        {
            IsLoading = false;
        }

        /// <summary>
        /// The loader runs on the main thread because it updates collections bound to the UI. The
        /// dispatch is not awaited, so OnNext returns at once. The other OnNext overloads below
        /// follow the same pattern.
        /// </summary>
        public void OnNext(IEnumerable<PrinterModel> value)
        {
            Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
            {
                LoadPrinters(value);
            });
        }

        public void OnNext(IEnumerable<ProductModel> value)
        {
            Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
            {
                LoadProducts(value);
            });
        }

        public void OnNext(IEnumerable<MarketingClassificationModel> value)
        {
            Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
            {
                LoadMarketingClassifications(value);
            });
        }

        public void OnNext(IEnumerable<PromotionModel> value)
        {
            Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
            {
                LoadPromotions(value);
            });
        }

        public void OnNext(IEnumerable<ProductComboModel> value)
        {
            Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
            {
                LoadProductsCombo(value);
            });
        }

        public void OnNext(IEnumerable<ServiceChargeModel> value)
        {
            Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
            {
                LoadServiceCharge(value);
            });
        }

        #endregion OBSERVER METHODS

        /// <summary>
        /// Rebuilds the local product and category caches from the operation state. NavigationStack
        /// is cleared, so category browsing starts again from "Categorias".
        /// </summary>
        public async Task LoadData()
        {
            // The caption puts the cart total after the action word, using the "N" number format.
            // For example, a total of 1234.5 shows as "Pagar   1,234.50" under an English culture.
            // In order mode the action word is "Fechar".
            PaymentConfirmText = (OperationState.IsOrderMode ? "Fechar   " : "Pagar   ") + $"{TotalCartValue:N}";
            PaymentConfirmTextWpf = OperationState.IsOrderMode ? "Fechar" : "Pagar";
            OrderModeColor = IsNotReadOnly ? "#4267B2" : "#FFCDCDCD";

            _allProducts = new List<ProductModel>();
            // OperationState.AllProducts points to the same list as _allProducts, so the products
            // added next can be seen through both.
            OperationState.AllProducts = _allProducts;
            _allMarketingClassifications = new List<MarketingClassificationModel>();
            FilterAllClassificationsIcon = false;
            FilterAllClassifications = true;
            NavigationStack?.Clear();
            RootClassificationText = "Categorias";

            OperationState.CurrentProducts?.ForEach(_allProducts.Add);
            OperationState.CurrentMarketingClassifications?.ForEach(_allMarketingClassifications.Add);
            // Categories are sorted by Order once here. The null-conditional has no effect,
            // because the list was just created.
            _allMarketingClassifications = _allMarketingClassifications?.OrderBy(n => n.Order).ToList();
            _allComboMarketingClassifications = new List<MarketingClassificationModel>();
            OperationState.CurrentComboMarketingClassifications?.ForEach(_allComboMarketingClassifications.Add);

            CheckReloading(true);

            // The 1 ms delay is the method's only await.
            await Task.Delay(1);
        }

        #region OrderCheckMap

        /// <summary>
        /// A get-only property, so it can only be assigned in a constructor or initializer. The
        /// same applies to every command here that has no setter.
        /// </summary>
        public MvxCommand<OrderCheckModel> RemoveFromOrderCheckSelectedCommand { get; }

        /// <summary>
        /// Confirma a comanda escolhida no MAPA
        /// </summary>
        public MvxAsyncCommand<bool> ConsultOrderCheckCommand { get; }

        /// <summary>
        /// Confirma o fechamento da comanda
        /// </summary>
        public MvxAsyncCommand<bool> CloseOrderCheckCommand { get; }

        public MvxCommand<bool> PartialPaymentOrderCheckCommand { get; }

        public MvxCommand<bool> PrintListCommand { get; }

        /// <summary>
        /// Has a public setter, so it can be replaced after construction, unlike the get-only
        /// commands.
        /// </summary>
        public MvxAsyncCommand GoBackRemotePrintersCommand { get; set; }

        /// <summary>
        /// Comando para digitar
        /// </summary>
        public MvxAsyncCommand DigitCodeCommand { get; }

        /// <summary>
        /// Comando para voltar para o Card de Codigo
        /// </summary>
        public MvxCommand GoToEnterCodeCommand { get; }

        /// <summary>
        /// Comando para voltar para o mapa
        /// </summary>
        public MvxCommand CloseConsultCommand { get; }

        /// <summary>
        /// Confirma a comanda escolhida no PdvMode
        /// </summary>
        public MvxAsyncCommand ConfirmAlterOrderCheckCommand { get; }

        /// <summary>
        /// Confirma os itens das comandas selecionadas
        /// </summary>
        public MvxAsyncCommand ConfirmOrderChecksCommand { get; }

        /// <summary>
        /// Confirma a comanda em transferencia
        /// </summary>
        public MvxAsyncCommand ConfirmWarningCommand { get; set; }

        /// <summary>
        /// Seleciona a comanda
        /// </summary>
        public MvxAsyncCommand<OrderCheckMapModel> SelectOrderCheckCommand { get; }

        /// <summary>
        /// Bloqueia a comanda
        /// </summary>
        public MvxAsyncCommand<bool> BlockOrderCheckCommand { get; }

        /// <summary>
        /// Cancela a comanda
        /// </summary>
        public MvxAsyncCommand<bool> CancelOrderCheckCommand { get; }

        public MvxAsyncCommand RefreshMapCommand { get; set; }

        /// <summary>
        /// Confirma o processamento das impressoras remotas
        /// </summary>
        public MvxAsyncCommand ConfirmRemotePrinter { get; }

        /// <summary>
        /// Seleciona no filtro a opção de todas as comandas
        /// </summary>
        public MvxAsyncCommand FilterAllCommand { get; }

        /// <summary>
        /// Seleciona no filtro a opção de todas as comandas disponiveis
        /// </summary>
        public MvxAsyncCommand FilterAvailableCommand { get; }

        /// <summary>
        /// Seleciona no filtro a opção de todas as comandas em consumo
        /// </summary>
        public MvxAsyncCommand FilterConsumingCommand { get; }

        /// <summary>
        /// Seleciona no filtro a opção de todas as comandas em inativas
        /// </summary>
        public MvxAsyncCommand FilterIdleCommand { get; }

        /// <summary>
        /// Seleciona no filtro a opção de todas as comandas em pagamento
        /// </summary>
        public MvxAsyncCommand FilterInPaymentStatusCommand { get; }

        /// <summary>
        /// SetProperty raises a change notification only when the value changes. The explicit
        /// RaisePropertyChanged that follows raises it again on every assignment, even when the
        /// value is the same.
        /// </summary>
        public CustomObservableCollection<OrderCheckModel> CurrentOrderChecks
        {
            get => _currentOrderChecks;
            set
            {
                SetProperty(ref _currentOrderChecks, value);
                RaisePropertyChanged(() => CurrentOrderChecks);
            }
        }

        /// <summary>
        /// Follows the same pattern as CurrentOrderChecks: a change notification is raised on every
        /// set, whether or not the value changed.
        /// </summary>
        public CustomObservableCollection<OrderCheckMapModel> CurrentOrderChecksMap
        {
            get => _currentOrderChecksMap;
            set
            {
                SetProperty(ref _currentOrderChecksMap, value);
                RaisePropertyChanged(() => CurrentOrderChecksMap);
            }
        }

        /// <summary>
        /// A plain auto-property, so assigning a new collection raises no property-change
        /// notification.
        /// </summary>
        public CustomObservableCollection<OrderCheckMapModel> CurrentOrderChecksLinked { get; set; }

        /// <summary>
        /// SetProperty raises a notification only when a different timer instance is assigned.
        /// </summary>
        public ITimerService Timer
        {
            get => _timer;
            set => SetProperty(ref _timer, value);
        }

        #endregion
    }
}
