/*
 * Drives the cart screen's item grid, combo steps, totals and confirmation dialogs. Navigation
 * fills CurrentItems with a classification's subclassifications and products and records it in
 * NavigationStack. Removal rebuilds the cart list with renumbered item ids and ends in
 * RefreshValues, which recomputes totals and labels, resets the consumer when the cart is empty
 * and saves OperationState. The alert methods share TypedMessage, QuestionMessage and
 * ApplicationError, and set _removeCombo or _transferCombo to carry the pending action to whatever
 * handles the confirmation; the removal methods clear _removeCombo afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using MvvmCross;
using MvvmCross.Base;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel
    {
        /// <summary>
        /// Shows the children of a classification: its subclassifications first, then its products.
        /// Both are appended to CurrentItems through the main thread dispatcher, and the
        /// classification is pushed onto NavigationStack at most once.
        /// </summary>
        private void NavigateToMarketingClassification(MarketingClassificationModel marketingClassification)
        {
            List<MarketingClassificationModel> childMarketingClassifications;
            List<ProductModel> childProducts;
            // Because && binds tighter than ||, the filter is on when none of the three Pos
            // installation flags is set, or in order mode, or while the order check is visible.
            // For example, with only IsNfceInstalled true and neither mode active it is false, so
            // favourites must also pass IsFiscalOk.
            var menuFilterIsEnabled = OperationState.Pos.IsSatDeviceInstalled is false
                                      && OperationState.Pos.IsDraberixServiceInstalled is false
                                      && OperationState.Pos.IsNfceInstalled is false
                                      || OperationState.IsOrderMode
                                      || OrderCheckIsVisible;

            ExecuteFilterCommand(marketingClassification);


            childMarketingClassifications = _allMarketingClassifications
                .Where(n => n.ParentId == marketingClassification.Id)
                .OrderBy(x => x.Order)
                .ToList();
            // CurrentItems is cleared synchronously, while both refills below are queued on the
            // dispatcher; the subclassification block is queued before the product block.
            CurrentItems?.Clear();
            var dispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
            _ = dispatcher.ExecuteOnMainThreadAsync(() =>
            {
                childMarketingClassifications
                    .ForEach(n => CurrentItems
                        .Add(new CartItemModel
                        {
                            Type = CartItemModel.CartItemType.MarketingClassification,
                            BackGroundColor = n.BackgroundColor,
                            Reference = n,
                            SellPrice = null,
                            ShortName = n.Name,
                            TextColor = n.TextColor,
                        }));
            }, true);

            FillPriceProducts();

            // The favourites branch is taken only when the classification has no
            // subclassifications and its lowercased name equals "favoritos". Products are then
            // picked by IsFavorite, and when the filter is off they must also be IsFiscalOk. The
            // else branch selects by MarketingClassificationId in either filter state, ordered by
            // ShortName.
            if (childMarketingClassifications.Count == 0 && marketingClassification.Name.ToLower() == "favoritos")
                childProducts = menuFilterIsEnabled
                    ? _allProducts
                        .Where(n => n.IsFavorite)
                        .OrderBy(x => x.ShortName)
                        .ToList()
                    : _allProducts
                        .Where(n => n.IsFiscalOk && n.IsFavorite)
                        .OrderBy(x => x.ShortName)
                        .ToList();
            else
                childProducts = menuFilterIsEnabled
                    ? _allProducts
                        .Where(n => n.MarketingClassificationId == marketingClassification.Id)
                        .OrderBy(x => x.ShortName)
                        .ToList()
                    : _allProducts
                        .Where(n => n.MarketingClassificationId == marketingClassification.Id)
                        .OrderBy(x => x.ShortName)
                        .ToList();

            _ = dispatcher.ExecuteOnMainThreadAsync(() =>
            {
                childProducts
                    .ForEach((n) => CurrentItems.Add(new CartItemModel()
                    {
                        Type = CartItemModel.CartItemType.Product,
                        BackGroundColor = marketingClassification.BackgroundColor,
                        Reference = n,
                        ImageUrl = n.MainSmallImageUrl,
                        Image = n.Image,
                        SellPrice = n.SellPrice,
                        ShortName = n.ShortName,
                        TextColor = marketingClassification.TextColor
                    }));

            }, true);

            // Contains keeps a revisited classification from being added twice. The two flags
            // below are always set to opposite values: the icon shows while the stack has entries.
            if (!NavigationStack.Contains(marketingClassification))
                NavigationStack.Add(marketingClassification);

            FilterAllClassificationsIcon = NavigationStack.Any();
            FilterAllClassifications = !NavigationStack.Any();
            
        }
        /// <summary>
        /// Opens the edit panel for a combo step, fills its choices and refreshes the next-step and
        /// add-to-cart command states. The step is recorded in ComboSteps once; RefreshValuesItems
        /// clears that list.
        /// </summary>
        private void NavigateToComboStep(ProductComboStep step)
        {
            CurrentAlterComboStep = step;
            ComboStepEditIsVisible = true;

            FillAlterComboStep(step);

            CanExecuteGoNextStep();
            CanExecuteAddComboToCart();

            if (!ComboSteps.Contains(step))
                ComboSteps.Add(step);
        }

        /// <summary>
        /// Recomputes totals and labels after a cart change, then saves OperationState on a worker
        /// thread.
        /// </summary>
        private async Task RefreshValues()
        {
            CanExecuteMenuCustomerCreditIsEnabled();

            // Composition members are not counted, and a null CartItems gives 0. Example: items
            // with quantities 2 and 1 plus a composition member give 3.
            TotalCartItems = CartItems?.Where(c => !c.ProductIsCompositionMember).ToList().Sum(n => n.Quantity) ?? 0;
            // The current value is taken from CartItemsCopy and counts only active, uncanceled,
            // non-composition items.
            TotalCartValueCurrent = CartItemsCopy?.Where(x => x.IsActive && !x.IsCanceled && !x.ProductIsCompositionMember).ToList().Sum(n => n.TotalValue) ?? 0;
            CanExecuteGoToPaymentCommand();
            NameFilteredProduct = "";
            ProductNameToFilter = "";

            OperationState.CurrentOrderCheckItens = CartItemsCurrentOrderCheck?.ToList();
            // Canceled, composition and already-added items are excluded. The sum is rounded to 2
            // decimals and made positive, so a sum of -12.346 becomes 12.35.
            TotalCartValue = Math.Abs(Math.Round(CartItems?.Where(x => !x.IsCanceled && !x.ProductIsCompositionMember && !x.IsItemAlreadyAdded).ToList().Sum(n => n.TotalValue) ?? 0, 2));

            if (OrderCheckIsVisible && OperationState.CurrentOrderCheck != null)
                UpdateCartConsummationValue();

            // The lifted comparison is false when CartItems is null, so the consumer is reset only
            // for an existing empty cart. The labels are then rebuilt from the new empty consumer.
            if (CartItems?.Count < 1)
            {
                OperationState.CurrentConsumer = new ConsumerModel();
                SetConsumerCpfCnPj();
                SetConsumerName();
            }

            // Example: in order mode with a total of 25.5 the text is "Fechar", three spaces, then
            // 25.50 in the current culture's N format.
            PaymentConfirmText = (OperationState.IsOrderMode ? "Fechar" : "Pagar") + $"   {TotalCartValue:N}";

            // ConfigureAwait(false) lets callers continue off the UI thread after the save.
            await Task.Run(() => _operationStateService.SaveOperationState(OperationState)).ConfigureAwait(false);
        }


        
        /// <summary>
        /// Clears the filter texts and all combo-building state after items change, and advances
        /// CurrentComboId by one. Task.Delay(1) only makes the method asynchronous.
        /// </summary>
        private async Task RefreshValuesItems()
        {
            NameFilteredProduct = "";
            BarcodeFilterProduct = "";
            ProductNameToFilter = "";
            SelectItemToComboCart.CanExecute();
            SelectItemToComboCart.RaiseCanExecuteChanged();
            ItemsChange = true;
            ChangeBlock = false;
            ChangeExists = true;
            ChangeNotExists = false;
            CanExecutePartialPaymentOrderCheckCommand();
            CanExecutePrintListCommand();
            CanExecuteBlockOrderCheckCommand();
            CanExecuteTransferOrderCheckCommand();
            CurrentComboId++;
            ComboGrid = false;
            NoCombo = true;
            ComboOk = false;
            AddObservationItemComboCart = false;
            QuantityItemStepCombo = false;
            CurrentProductComboStep = null;
            ProductsComboStepItemList?.Clear();
            ComboSteps?.Clear();
            CartComboItems?.Clear();
            QuantityItemSelected = 0;
            CanExecuteGoToPaymentCommand();
            await Task.Delay(1);
        }
        /// <summary>
        /// Cancels the selected combo. On the order check screen, items already added stay in both
        /// lists and are marked canceled, inactive, modified and due for printing, matched by
        /// ComboId. In every other case they are removed through RemoveItemsToCartItems.
        /// </summary>
        private async Task RemoveCombo()
        {
            if (OrderCheckIsVisible)
            {
                if (ItemCartModelSelected.IsItemAlreadyAdded)
                {
                    // ToList takes a snapshot, so the matching set is fixed before the items are
                    // changed.
                    foreach (var item in CartItemsCurrentOrderCheck.Where(c => c.ComboId == ItemCartModelSelected.ComboId).ToList())
                    {
                        item.PrintOut = true;
                        item.StatusColor = "#DE2025";
                        item.IsActive = false;
                        item.IsCanceled = true;
                        item.Modified = true;
                    }

                    foreach (var item in CartItems.Where(c => c.ComboId == ItemCartModelSelected.ComboId).ToList())
                    {
                        item.PrintOut = true;
                        item.StatusColor = "#DE2025";
                        item.IsActive = false;
                        item.IsCanceled = true;
                        item.Modified = true;
                    }
                }
                else
                {
                    await RemoveItemsToCartItems(ItemCartModelSelected, true).ConfigureAwait(false);
                }
            }
            else
            {
                await RemoveItemsToCartItems(ItemCartModelSelected, true).ConfigureAwait(false);
            }

            // Clears the pending-removal flag set by ShowAlertRemoveCombo or
            // ShowAlertRemoveItemComposition and closes the dialog state.
            _removeCombo = false;
            ApplicationError = false;
            ItemCartModelSelected = null;
            await RefreshValues().ConfigureAwait(false);
            CanExecuteGoToPaymentCommand();
        }

        /// <summary>
        /// Rebuilds the cart instead of removing in place: every remaining item is cloned and
        /// renumbered from 1, so ItemId stays a dense sequence. With isCombo, all items sharing the
        /// ComboId are dropped; otherwise only the matching ItemId. Example: removing item 2 from
        /// ids 1, 2, 3 leaves clones with ids 1 and 2.
        /// </summary>
        private async Task RemoveItemsToCartItems(CartModel itemCartModel, bool isCombo)
        {
            int newId = 1;
            var cartItems = new List<CartModel>();

            if (isCombo)
            {
                foreach (var item in CartItems)
                {
                    if (item.ComboId != itemCartModel.ComboId)
                    {
                        var newItem = (CartModel)item.Clone();
                        newItem.ItemId = newId;
                        cartItems.Add(newItem);
                        newId++;
                    }
                }
            }
            else
            {
                // Removing the product currently chosen as service charge also clears
                // SelectServiceCharge.
                if (itemCartModel.ProductId == SelectServiceCharge?.ProductId)
                {
                    SelectServiceCharge = null;
                }

                foreach (var item in CartItems)
                {
                    if (item.ItemId != itemCartModel.ItemId)
                    {
                        var newItem = (CartModel)item.Clone();
                        newItem.ItemId = newId;
                        cartItems.Add(newItem);
                        newId++;
                    }
                }
            }

            // The clones are gathered first because CartItems is cleared before it is refilled.
            // OperationState.CartItems is then replaced with a new list of the same items.
            CartItems?.Clear();
            OperationState.CartItems?.Clear();
            cartItems.ForEach(CartItems.Add);

            OperationState.CartItems = CartItems?.ToList();

            _removeCombo = false;
            ApplicationError = false;
            ItemCartModelSelected = null;
            await RefreshValues().ConfigureAwait(false);
            CanExecuteGoToPaymentCommand();
        }

        public void ResetProductPressed()
        {
            PressedProduct = null;
        }

        /// <summary>
        /// Falls back to the prompt text when there is no consumer or the CpfCnpj is null or empty;
        /// a real value gets a leading space.
        /// </summary>
        private void SetConsumerCpfCnPj()
        {
            CpfAdded = OperationState.CurrentConsumer is null
                ? " Informe o CPF/CNPJ"
                : string.IsNullOrEmpty(OperationState.CurrentConsumer.CpfCnpj) ? " Informe o CPF/CNPJ" : $" {OperationState.CurrentConsumer.CpfCnpj}";
        }

        /// <summary>
        /// Same rule as the CPF/CNPJ label, applied to the consumer's Name.
        /// </summary>
        private void SetConsumerName()
        {
            ConsumerNameCoupon = OperationState.CurrentConsumer is null
                ? " Informe o Nome"
                : string.IsNullOrEmpty(OperationState.CurrentConsumer?.Name) ? " Informe o Nome" : $" {OperationState.CurrentConsumer?.Name}";
        }

        public void ShowConfigurationView()
        {
            ConfigurationIsVisible = true;
            IsLoading = false;
        }

        /// <summary>
        /// Restores the default screen before hiding the configuration view.
        /// </summary>
        public void CloseConfigurationView()
        {
            SetDefaultScreen();
            ConfigurationIsVisible = false;
            IsLoading = false;
        }
        /// <summary>
        /// Does nothing on a POS that is order-check-only. Otherwise it marks ReprocessingSales in
        /// OperationState and raises the confirmation dialog. When the order check is visible, it
        /// also refreshes that view and the totals.
        /// </summary>
        public async Task SetReprocessingSales()
        {
            if (!OperationState.PosOnlyOrderCheck)
            {
                OperationState.ReprocessingSales = true;
                IsNotReprocessingSales = false;
                TypedMessage = "Reprocessamento de vendas \nVocê será redirecionado para o login de colaborador";
                QuestionMessage = " Confirma a operação?";
                ApplicationError = true;
                IsLoading = false;

                if (OrderCheckIsVisible)
                {
                    RefreshOrderCheckView();
                    await RefreshValues().ConfigureAwait(false);
                }
            }
        }


        /// <summary>
        /// Needs CurrentCollaborator and CurrentCashierOpening to be set. Date and time use the
        /// current culture's short formats.
        /// </summary>
        private void ShowAlertCashierOpen()
        {
            IsLoading = false;
            var nomeUsuarioCaixa = OperationState.CurrentCollaborator.Name;
            var dataAberturaCaixa = OperationState.CurrentCashierOpening.OpeningDateTime.ToShortDateString();
            var horaAberturaCaixa = OperationState.CurrentCashierOpening.OpeningDateTime.ToShortTimeString();
            var messageText = "O caixa foi aberto em " + dataAberturaCaixa + " as " + horaAberturaCaixa + " por " + nomeUsuarioCaixa;

            TypedMessage = messageText;
            QuestionMessage = "Deseja fechar o caixa?";
            ApplicationError = true;
        }
        /// <summary>
        /// The discount warning is chosen only on the order check screen, when the current order
        /// check has a positive discount and ShowAlertCancelDiscountOrder accepts the selected
        /// item. Short-circuiting means CurrentOrderCheck is read only when OrderCheckIsVisible is
        /// true.
        /// </summary>
        private void ShowAlertRemoveCombo()
        {
            IsLoading = false;
            _removeCombo = true;
            QuestionMessage = "Deseja cancelar o combo?";
            ApplicationError = true;

            if (OrderCheckIsVisible && OperationState.CurrentOrderCheck.DiscountValue > 0 && ShowAlertCancelDiscountOrder(ItemCartModelSelected))
            {
                TypedMessage = $"Este item pertence a uma Embalagem.\n Confirmando o cancelamento do item o desconto também será cancelado";
            }
            else
            {
                TypedMessage = $"Este item pertence a um combo.";
            }
        }
        /// <summary>
        /// Sets the same _removeCombo flag as combo removal, so a composition is confirmed and
        /// removed along the same path.
        /// </summary>
        private void ShowAlertRemoveItemComposition()
        {
            IsLoading = false;
            _removeCombo = true;
            QuestionMessage = "Deseja cancelar a Embalagem ?";
            ApplicationError = true;

            if (OrderCheckIsVisible && OperationState.CurrentOrderCheck.DiscountValue > 0 && ShowAlertCancelDiscountOrder(ItemCartModelSelected))
            {
                TypedMessage = $"Este item pertence a uma Embalagem.\n Confirmando o cancelamento do item o desconto também será cancelado";
            }
            else
            {
                TypedMessage = $"Este item pertence a uma Embalagem.";
            }
        }
        /// <summary>
        /// Marks a pending combo transfer for whatever handles the confirmation.
        /// </summary>
        public void ShowAlertTransferCombo()
        {
            IsLoading = false;
            _transferCombo = true;
            TypedMessage = $"Este item pertence a um combo.";
            QuestionMessage = "Deseja Transferir o combo?";
            ApplicationError = true;
        }
        private void ShowAlertRemoveItemsOrderCheck()
        {
            IsLoading = false;
            TypedMessage = $"Existem itens pertencentes ao fechamento de Comanda/mesa!";
            QuestionMessage = "Deseja cancelar o fechamento do Comanda/mesa?";
            ApplicationError = true;
        }
        private void ShowAlertOrderChecksOpen()
        {
            IsLoading = false;
            TypedMessage = $"Existem Comandas/mesas que não foram fechadas!";
            QuestionMessage = "Deseja fechar o caixa mesmo assim?";
            ApplicationError = true;
        }

        /// <summary>
        /// Returns true only when order checks are enabled and at least one current order check is
        /// Idle, Busy or InPayment. A null Parameterization or null CurrentOrderChecks gives false.
        /// IsLoading is set here and left set, and Task.Delay(1) yields once before the scan.
        /// </summary>
        private async Task<bool> CheckOpenOrderChecks()
        {
            if (OperationState.Company.Parameterization?.IsOrderCheckEnabled == true)
            {

                IsLoading = true;
                await Task.Delay(1);
                return CurrentOrderChecks?.Where(n => n.Status == Status.Idle
                                                                   || n.Status == Status.Busy
                                                                   || n.Status == Status.InPayment)
                                                       .ToList().Count > 0;
            }
            return false;
        }
    }
}
