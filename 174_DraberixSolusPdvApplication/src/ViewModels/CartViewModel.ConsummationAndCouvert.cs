/*
 * Works out the consummation and couvert amounts for order checks and turns them into cart lines,
 * then exposes bindable state for choosing items by customer name. For consummation, a check's
 * value is read from the order-check register whose number range contains the check code, the
 * total of its non-canceled items is subtracted, and any positive remainder becomes a one-unit
 * cart item built from _productConsummation. A couvert line is added to a check's items once, sent
 * through _orderCheckService, and followed by a consummation refresh. GetProductCouvert loads
 * _productCouvert and _isCouvertOnConsummationEnabled, which the calculations read to decide
 * whether couvert items count toward the spent total.
 */
#region Usings


using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using MvvmCross.Commands;
using OrderCheckModel = Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.OrderCheckModel;
using PrinterModel = Draberix.Solus.Pdv.Application.ViewModels.Models.PrinterModel;
#endregion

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
        /// Chooses one source of checks in priority order: the codes linked to the current check (a
        /// grouped table), then the selected checks, then the single current check. Each check
        /// awaits its own service lookup in turn, so the cart items are added in that order.
        /// </summary>
        private async Task FillConsummationToSale()
        {
            //verifica se consumação para todos os pedidos abertos
	         
            if (OperationState.CurrentOrderCheck?.OrderCheckCodesLinked?.Count > 0)
            {
                foreach (var orderCheckCode in OperationState.CurrentOrderCheck?.OrderCheckCodesLinked)
                {
                    // A linked code with no loaded order check is skipped rather than stopping the
                    // loop.
                    var orderCheckToCalculateTotalConsumation = OperationState.CurrentOrderChecks .FirstOrDefault(n => n.OrderCheckCode == orderCheckCode);
                    if (orderCheckToCalculateTotalConsumation == null)
                        continue;

                    double consummationValue = await GetConsummationValue(orderCheckToCalculateTotalConsumation);

                    FillCartItem(orderCheckCode, consummationValue);
                }
                
               
            }
			else if (OperationState.CurrentOrderChecksSelected?.Count > 0)
			{
				foreach (OrderCheckModel order in OperationState.CurrentOrderChecksSelected)
				{
					double consummationValue = await GetConsummationValue(order);
					FillCartItem(order.OrderCheckCode, consummationValue);
				}
			}
			else // consumação de um pedido apenas
            {
                // The value is requested only when a current order check exists.
				if (OperationState.CurrentOrderCheck != null)
				{
					double consummationValue = await GetConsummationValue(OperationState.CurrentOrderCheck);
					FillCartItem(OperationState.CurrentOrderCheck.OrderCheckCode, consummationValue);
				}
            }
        }
        /// <summary>
        /// Adds a cart line only for a positive remainder, so a fully spent consummation adds
        /// nothing. Quantity is 1, so SellValue and TotalValue are the same amount. ItemId is the
        /// next position: with 3 cart items already present the new one gets 4.
        /// </summary>
        private void FillCartItem(int orderCode, double consummationValue)
        {
            var consumacaoProduto = _productConsummation;

            if (consummationValue > 0)
            {
                OperationState.CartItems.Add(new CartModel
                {
                    ProductName = consumacaoProduto.ShortName,
                    ProductGoalName = consumacaoProduto.ProductGoalName,
                    CestCode = consumacaoProduto.CestCode,
                    SellValue = consummationValue,
                    RootMarketingClassificationName = consumacaoProduto.RootMarketingClassificationName,
                    NcmCode = consumacaoProduto.NcmCode,
                    MainBarcode = consumacaoProduto.MainBarcode,
                    TotalValue = consummationValue,
                    IsCanceled = false,
                    MarketingClassificationId = consumacaoProduto.MarketingClassificationId,
                    CostValue = consumacaoProduto.MainPrice?.Cost,
                    ProductFiscalRule = consumacaoProduto.MainFiscalRule,
                    Id = Guid.NewGuid(),
                    IsActive = true,
                    ItemId = OperationState.CartItems.Count + 1,
                    IsCombo = false,
                    IsOrderCheckItem = true,
                    ProductId = consumacaoProduto.Id,
                    PrintOut = false,
                    OrderCheckCode = orderCode,
                    ProductUnitAcronym = consumacaoProduto.ProductUnitAcronym,
                    Quantity = 1
                });
            }
        }

        /// <summary>
        /// Being async void, callers cannot await it; UpdateConsummationValue runs only after the
        /// awaited service calls in this method finish.
        /// </summary>
        private async void FillCouvert(CustomObservableCollection<CartModel> orderCheckItems)
        {
            // An existing couvert is found by barcode, so a check that already has one does not
            // get a second.
            var couvert = orderCheckItems.FirstOrDefault(n => n.MainBarcode == _productCouvert?.MainBarcode);

            if (couvert == null && _productCouvert != null && OperationState.CurrentOrderCheck.CouvertValue != null
                                && OperationState.CurrentOrderCheck.CouvertValue > 0)
            {
                var cartProductCouvert = await FillProductCouvert(_productCouvert);
                // ItemId is set from the count before the Add, making it the new item's 1-based
                // position.
                cartProductCouvert.ItemId = orderCheckItems.Count + 1;
                cartProductCouvert.SellValue = (double)OperationState.CurrentOrderCheck.CouvertValue;
                cartProductCouvert.TotalValue = (double)OperationState.CurrentOrderCheck.CouvertValue;

                orderCheckItems.Add(cartProductCouvert);

                // Only items not yet marked as added are sent. The login is the seller's when the
                // POS asks for a seller, otherwise the current collaborator's.
                var orderCheckItemsToCart = await _orderCheckService.FillOrderCheckNewItems(orderCheckItems.Where(c => !c.IsItemAlreadyAdded), OperationState.CurrentProducts,
                                    OperationState.Pos.AskSeller == true ? OperationState.CurrentSeller?.OperatorLogin : OperationState.CurrentCollaborator.OperatorLogin, OperationState.CurrentOrderCheck.OrderCheckId);

                if (OperationState.CurrentOrderCheck.Items == null)
                    OperationState.CurrentOrderCheck.Items = new List<OrderCheckItemModel>();

                // Only the last returned item is appended to the current check's Items.
                OperationState.CurrentOrderCheck.Items.Add(orderCheckItemsToCart.LastOrDefault());
            }

            // Runs whether or not a couvert was added, so the consummation value is refreshed on
            // every call.
            UpdateConsummationValue();
        }
        public double CouvertValue
        {
            get => _couvertValue;
            set { SetProperty(ref _couvertValue, value); RaisePropertyChanged(() => CouvertValue); }
        }

        /// <summary>
        /// Caches the couvert-on-consummation flag and resolves the couvert product by id from
        /// _allProducts. The product is null when no id is configured or no product matches, and
        /// the calculations below then count every non-canceled item.
        /// </summary>
        private void GetProductCouvert()
        {
            _isCouvertOnConsummationEnabled = OperationState.Company.Parameterization.IsCouvertOnConsummationEnabled;
            _productCouvert = OperationState.Company.Parameterization.ProductCouvertId.HasValue
                ? _allProducts.FirstOrDefault(n => n.Id == OperationState.Company.Parameterization.ProductCouvertId)
                : null;
        }

        /// <summary>
        /// Builds a one-unit cart line from a product's descriptive and fiscal data. Prices fall
        /// back to 0 when MainPrice or its Sell is null, and the result is an already completed
        /// task. FillCouvert overwrites both values with the check's couvert value and sets ItemId
        /// itself.
        /// </summary>
        public Task<CartModel> FillProductCouvert(ProductModel obj)
        {
            var cartModel = new CartModel
            {
                IsCombo = false,
                IsActive = true,
                Quantity = 1,
                TotalValue = obj.MainPrice?.Sell ?? 0,
                StatusColor = "#FF373737",
                CestCode = obj.CestCode,
                ApplyServiceCharge = obj.ApplyServiceCharge,
                ProductUnitAcronym = obj.ProductUnitAcronym,
                MainBarcode = obj.MainBarcode,
                ProductName = obj.ShortName,
                ProductGoalName = obj.ProductGoalName,
                RootMarketingClassificationName = obj.RootMarketingClassificationName,
                ProductUnitCanBeFractioned = obj.ProductUnitCanBeFractioned ?? false,
                NcmCode = obj.NcmCode,
                CostValue = obj.MainPrice?.Cost,
                MarketingClassificationId = obj.MarketingClassificationId,
                ProductFiscalRule = obj.MainFiscalRule,
                SellValue = obj.MainPrice?.Sell ?? 0,
                ProductId = obj.Id
            };

            return Task.FromResult(cartModel);
        }

        /// <summary>
        /// Skips a null order and grouped checks, whose OrderCheckCodesLinked is non-null. Messages
        /// are concatenated, and the fiscal warning is appended only when an NFC-e or SAT device is
        /// installed and a configured product has no fiscal rule id.
        /// </summary>
        private void ValidateCouvertConsummation(OrderCheckModel order)
        {
            var message = "";

            if (order != null && order.OrderCheckCodesLinked == null) //mesa agrupada já validou esses produtos neste ponto deve-se pular essa validação para mesas agrupadas
            {
                if (order.ConsumptionValue > 0 && _productConsummation == null)
                    message += "Produto Consumação não configurado ";

                if (order.CouvertValue > 0 && _productCouvert == null)
                {
                    // If the consummation message is already present, both notices are replaced by
                    // one combined sentence instead of being appended.
                    if (message.Contains("configurado"))
                        message = "Produtos Consumação e Couvert não configurados ";
                    else
                        message += "Produto Couvert não configurado ";
                }

                if ((OperationState.Pos.IsNfceInstalled == true || OperationState.Pos.IsSatDeviceInstalled == true) &&
                    ((_productConsummation != null && !_productConsummation.MainFiscalRule.Id.HasValue) ||
                     (_productCouvert != null && !_productCouvert.MainFiscalRule.Id.HasValue)))
                {
                    message += "Produto consumação / couvert sem tributação, adicionar na venda, pode gerar erro fiscal.";
                }

                // Nothing is shown when every check passed.
                if (message != "")
                    ShowCouvertConsummationError(message);
            }
        }

        /// <summary>
        /// Link visibility is decided by searching the text. "sem tributação" shows the app store
        /// link and "não configurado" shows the platform link; the combined message "não
        /// configurados" also contains that second text. Loading is switched off so the warning is
        /// not hidden behind it.
        /// </summary>
        public void ShowCouvertConsummationError(string errorMessage)
        {
            WarningMessage = errorMessage;
            HyperlinkMessageAlert = false;
            HyperlinkAppStoreIsVisible = errorMessage.Contains("sem tributação");
            HyperlinkPlatformIsVisible = errorMessage.Contains("não configurado");
            WarningAlert = true;
            IsLoading = false;
        }

        /// <summary>
        /// Takes the first register whose inclusive StartNumber–EndNumber range contains the code.
        /// For a register 1–50, code 12 gets that register's ConsumptionValue, and a code outside
        /// every range gets 0.
        /// </summary>
        private double GetOriginalConsummationValue(int orderCheckCodeToFind)
        {
            return OperationState.CurrentOrderCheckRegisters
                .FirstOrDefault(n => n.StartNumber <= orderCheckCodeToFind && n.EndNumber >= orderCheckCodeToFind)?
                .ConsumptionValue ?? 0;
        }

        /// <summary>
        /// Unlike GetConsummationValue, this uses items already in memory rather than calling the
        /// service. For a single check, totalCartValue is added to its item total before comparing
        /// with the register value.
        /// </summary>
        private double GetUpdatedConsummationValue(OrderCheckModel order, List<OrderCheckModel> orderCheckModels, double totalCartValue = 0)
        {
            var updatedConsummationValue = 0.0;
            var aux = totalCartValue;
            double originalTotal = GetOriginalConsummationValue(order.OrderCheckCode);

            if (order.OrderCheckCodesLinked == null)
            {
                if (order.Items?.Count > 0)
                {
                    // Couvert items are left out of the spent total unless couvert-on-consummation
                    // is enabled; they are matched by ProductBarCode against the couvert's
                    // barcode.
                    aux += _isCouvertOnConsummationEnabled
                        ? order.Items.Where(n => n.IsCanceled == false).Sum(n => n.SellValue * n.Quantity)
                        : order.Items.Where(n => n.IsCanceled == false && n.ProductBarCode != _productCouvert?.MainBarcode).Sum(n => n.SellValue * n.Quantity);
                }
                
                // Example: original 100, items 70 gives 30. Items of 120 are not zero, so the
                // result is 0.
                updatedConsummationValue = aux <= originalTotal ? originalTotal - aux 
                                                                : aux == 0? originalTotal : 0;
            }
            else
            {
                // For a grouped table each linked check is compared with its own register value
                // and the remainders are summed. Codes 5 (original 50, items 20) and 6 (original
                // 50, items 70) give 30 + 0 = 30. Checks that are not found, or whose register
                // value is not positive, add nothing.
                foreach (var orderCode in order.OrderCheckCodesLinked)
                {
                    originalTotal = GetOriginalConsummationValue(orderCode);
                    
                    var orderCheckFound = orderCheckModels.FirstOrDefault(n => n.OrderCheckCode == orderCode);
                    if (orderCheckFound != null && originalTotal > 0)
                    {
                        var auxInsideMethod = _isCouvertOnConsummationEnabled 
                            ? orderCheckFound.Items
                                .Where(n => n.IsCanceled == false)
                                .Sum(n => n.SellValue * n.Quantity) 
                            : orderCheckFound.Items
                                .Where(n => n.IsCanceled == false && n.ProductBarCode != _productCouvert?.MainBarcode)
                                .Sum(n => n.SellValue * n.Quantity);
                        
                        aux += auxInsideMethod;
                        
                        updatedConsummationValue += auxInsideMethod <= originalTotal ? originalTotal - auxInsideMethod 
                                                                                     : auxInsideMethod == 0? originalTotal : 0;
                    }
                }
            }

            // Rounds to two decimals with banker's rounding, so 0.125 becomes 0.12. Abs keeps the
            // returned value non-negative.
            return Math.Abs(Math.Round(updatedConsummationValue, 2, MidpointRounding.ToEven));
        }

        /// <summary>
        /// Reads the check's stored movement from the service, local or remote by OperationState,
        /// so the result reflects persisted items rather than order.Items.
        /// </summary>
        private async Task<double> GetConsummationValue(OrderCheckModel order)
        {
            var updatedConsummationValue = 0.0;
            double originalTotal = GetOriginalConsummationValue(order.OrderCheckCode);

            var orderCheckMovement = await _orderCheckService.GetOrderCheckMovement(order.OrderCheckCode, OperationState.UrlOrderCheckApi, OperationState.IsLocalOrderCheckService);

            // A movement with null Items counts as 0 spent, giving the full register value.
            var totalWithoutCouvert = (!_isCouvertOnConsummationEnabled
                ? orderCheckMovement.Items?.Where(n => n.IsCanceled == false && n.ProductBarCode != _productCouvert?.MainBarcode)
                    .Sum(n => n.SellValue * n.Quantity)
                : orderCheckMovement.Items?.Where(n => n.IsCanceled == false)
                    .Sum(n => n.SellValue * n.Quantity)) ?? 0;
            
            // Uses the same rule as the in-memory version: a remainder when the spent total does
            // not exceed the register value, otherwise 0 unless nothing was spent.
            updatedConsummationValue += totalWithoutCouvert <= originalTotal
                ? originalTotal - totalWithoutCouvert
                : totalWithoutCouvert == 0 ? originalTotal : 0;

            return Math.Abs(Math.Round(updatedConsummationValue, 2, MidpointRounding.ToEven));
        }

        /// <summary>
        /// Returns a fresh level-1 "Favoritos" category with a new Guid on each call, so two calls
        /// never share an id.
        /// </summary>
        private MarketingClassificationModel FillMarketingClassificationFavorites()
        {
            var marketingClassification = new MarketingClassificationModel()
            {
                Id = Guid.NewGuid(),
                Name = "Favoritos",
                ParentId = null,
                Order = 1,
                BackgroundColor = "Blue",
                TextColor = "White",
                IsFavorite = null,
                RootId = null,
                Level = 1,
                HasChild = false,
                HasProduct = false,
                ProductNotes = null
            };

            return marketingClassification;
        }

        #region Propriedades Ajustar desconto
        /// <summary>
        /// Set to true by SetOrderCheckCustomerNameList when the list of customer names is built.
        /// </summary>
        private bool CloseOrderCheckByCustomerName { get; set; }
        #endregion
        #region Mesa
		/// <summary>
		/// These bindable properties store through SetProperty and then raise the change
		/// notification explicitly.
		/// </summary>
		public bool AlphaDigitVisible
        {
            get => _alphaDigitVisible;
            set
            {
                SetProperty(ref _alphaDigitVisible, value);
                RaisePropertyChanged(() => AlphaDigitVisible);
            }
        }
		public bool OrderCheckCustomerNameListIsVisible {
            get => _orderCheckCustomerNameListIsVisible;
            set
            {
                SetProperty(ref _orderCheckCustomerNameListIsVisible, value);
                RaisePropertyChanged(() => OrderCheckCustomerNameListIsVisible);
            }
        }
        public bool ChangeCustomerNameIsEnable {
            get => _changeCustomerNameIsEnable;
            set
            {
                SetProperty(ref _changeCustomerNameIsEnable, value);
                RaisePropertyChanged(() => ChangeCustomerNameIsEnable);
            }
        }
        public bool CloseOrderCheckByNameIsEnable {
            get => _closeOrderCheckByNameIsEnable;
            set
            {
                SetProperty(ref _closeOrderCheckByNameIsEnable, value);
                RaisePropertyChanged(() => CloseOrderCheckByNameIsEnable);
            }
        }
        public bool RemoveItemIsEnable {
            get => _removeItemIsEnable;
            set
            {
                SetProperty(ref _removeItemIsEnable, value);
                RaisePropertyChanged(() => RemoveItemIsEnable);
            }
        }
        
        
        public string AlphaDigitTitle
        {
            get => _alphaDigitTitle;
            set
            {
                SetProperty(ref _alphaDigitTitle, value);
                RaisePropertyChanged(() => AlphaDigitTitle);
            }
        }

        public string AlphaDigitViewMessage
        {
            get => _alphaDigitViewMessage;
            set
            {
                SetProperty(ref _alphaDigitViewMessage, value);
                RaisePropertyChanged(() => AlphaDigitViewMessage);
            }
        }

        public string AlphaTypedValue {
            get => _alphaTypedValue;
            set
            {
                SetProperty(ref _alphaTypedValue, value);
                RaisePropertyChanged(() => AlphaTypedValue);
                // Each keystroke re-evaluates whether the confirm command can run.
                CanExecuteConfirmOperationCommand();
            }
        }

        public string SelectedOrderCheckCustomerName
        {
            get => _selectedOrderCheckCustomerName;
            set
            {
                SetProperty(ref _selectedOrderCheckCustomerName, value);
                RaisePropertyChanged(() => SelectedOrderCheckCustomerName);
                // Every assignment, including one with the same name, re-filters the items by that
                // customer.
                OrderCheckItemsByCustomerName();
            }
        }

        /// <summary>
        /// The list is a plain List, so only assigning a new list notifies the view; adding to the
        /// existing instance does not.
        /// </summary>
        public List<string> CustomerNameList
        {
            get => _customerNameList;
            set
            {
                SetProperty(ref _customerNameList, value);
                RaisePropertyChanged(() => CustomerNameList);
            }
        }
        #endregion
        
        #region Comandos
        public MvxCommand ChangeCustomerNameCommand { get; }
        public MvxCommand<string> AddAlphaNumericCommand { get; }
        #endregion

        #region Metodos
        public void SetOrderCheckCustomerNameList()
        {
            if (OperationState.CurrentOrderCheck != null)
            {
                // Clearing first keeps repeated calls from adding the copied cart items twice.
                CustomerNameList?.Clear();
                _cartItemsCopyForChooseByName?.Clear();

                CloseOrderCheckByCustomerName = true;
                var customerNameList = OperationState.CurrentOrderCheck.Items.Where(n => n.ClientName != null)
                    .Select(n => n.ClientName).Distinct().ToList();

                var orderCheckCode = OperationState.CurrentOrderCheck.OrderCheckCode;

                customerNameList.Insert(0, "Todos os itens");
                CustomerNameList = customerNameList;

                // Every mapped cart item is tagged with the current check code so filtering by
                // name stays within that check.
                foreach (var item in CartItemsOrderCheckMap)
                    item.OrderCheckCode = orderCheckCode;

                CartItemsCopy.ToList().ForEach(_cartItemsCopyForChooseByName.Add);

                if (CustomerNameList != null)
                    OrderCheckCustomerNameListIsVisible = CustomerNameList.Count > 0;
            }
        }
        #endregion
    }
}
