/*
 * Holds the cart screen's bound collections and command properties, and the handlers for
 * classification and combo-step navigation, catalog item selection, supply, withdrawal, logout,
 * drawer opening, help and transfer. Selecting a catalog entry either drills into a marketing
 * classification or adds a product to the cart. In order-check mode, adding a product can first
 * require a customer credit check. The operator actions share one sequence: set
 * TypePermissionSelected, ask _operatorPermissionService whether
 * OperationState.CurrentCollaborator holds it, and on denial show the permission screen under a
 * title. Otherwise they call ExecuteSaveOperationEvent before the action's own preparation.
 * IsLoading is raised and cleared around most of this work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross.Commands;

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

        /// <summary>
        /// Breadcrumb of the classifications the operator has drilled into;
        /// ExecuteGoToMarketingClassificationCommand trims it from the end.
        /// </summary>
        public CustomObservableCollection<MarketingClassificationModel> NavigationStack
        {
            get => _navigationStack;
            set
            {
                // MvvmCross SetProperty raises a change only when the reference differs, while the
                // RaisePropertyChanged after it fires every time, so bindings hear about even a
                // reassignment of the same instance; the other collection properties here repeat
                // this pattern.
                SetProperty(ref _navigationStack, value);
                RaisePropertyChanged(() => NavigationStack);
            }
        }
        
        public CustomObservableCollection<CartModel> CartItems
        {
            get => _cartItems;
            set
            {
                SetProperty(ref _cartItems, value);
                RaisePropertyChanged(() => CartItems);
            }
        }

        public CustomObservableCollection<ProductComboStepItem> CartComboItems
        {
            get => _cartComboItems;
            set
            {
                SetProperty(ref _cartComboItems, value);
                RaisePropertyChanged(() => CartComboItems);
            }
        }
        
        public CustomObservableCollection<ProductComboStepItem> CartComboStepItems
        {
            get => _cartComboStepItems;
            set
            {
                SetProperty(ref _cartComboStepItems, value);
                RaisePropertyChanged(() => CartComboStepItems);
            }
        }

        public CustomObservableCollection<ProductNoteTypeObject> ProductNoteTypeObserver
        {
            get => _productNoteTypeObserver;
            set
            {
                SetProperty(ref _productNoteTypeObserver, value);
                RaisePropertyChanged(() => ProductNoteTypeObserver);
            }
        }
        /// <summary>
        /// CurrentItems and CurrentItemsBkp are plain auto-properties, so assigning a new
        /// collection raises no property change; only changes made inside the collection reach
        /// bindings.
        /// </summary>
        public CustomObservableCollection<CartItemModel> CurrentItems { get; set; }
        public CustomObservableCollection<CartItemModel> CurrentItemsBkp { get; set; }

        public CustomObservableCollection<ProductComboStepItem> ProductsComboStepItemList
        {
            get => _productsComboStepItemList;
            set
            {
                SetProperty(ref _productsComboStepItemList, value);
                RaisePropertyChanged(() => ProductsComboStepItemList);
            }
        }
        
        public CustomObservableCollection<ProductComboStepItem> ProductsAlterComboStepItemList
        {
            get => _productsAlterComboStepItemList;
            set
            {
                SetProperty(ref _productsAlterComboStepItemList, value);
                RaisePropertyChanged(() => ProductsAlterComboStepItemList);
            }
        }
        public CustomObservableCollection<ProductComboStep> ComboSteps
        {
            get => _comboSteps;
            set
            {
                SetProperty(ref _comboSteps, value);
                RaisePropertyChanged(() => ComboSteps);
            }
        }
        #endregion

        #region Command

        /// <summary>
        /// Get-only command properties can be assigned only in a constructor or initializer; the
        /// few with setters (such as ConfirmOpenOrderCheckCommand and GoToComboStepCommand) can be
        /// replaced later, again without change notification.
        /// </summary>
        public MvxAsyncCommand AddComboToCart { get; }
        public MvxCommand AddCommaCommand { get; }
        public MvxCommand AddConsumerCommand { get; }
        public MvxCommand AddConsumerNameCommand { get; }
        public MvxAsyncCommand<ProductModel> AddItemToCart { get; }
        public MvxAsyncCommand<ProductComboStepItem> AddItemToComboCart { get; }
        public MvxAsyncCommand<ProductComboStepItem> AddItemToAlterComboCart { get; }
        public MvxAsyncCommand ConfirmAlterStepCombo { get; }
        public MvxCommand AddQuantityFromCartCommand { get; }
        public MvxCommand AddQuantityFromComboCommand { get; }
        public MvxCommand<int> AddNumberCommand { get; }
        public MvxCommand<int> AddNumberConsumerCommand { get; }
        public MvxCommand BackspaceCommand { get; }
        public MvxCommand BackspaceConsumerCommand { get; }
        public MvxCommand CancelCommand { get; }
        public MvxAsyncCommand CancelNotificationCommand { get; }
        public MvxAsyncCommand<bool> ChangeFiscalModeCommand { get; }
        public MvxCommand ClearConsumerCommand { get; }
        public MvxCommand CleanSearchFilter { get; }
        public MvxCommand ClearCommand { get; }
        public MvxAsyncCommand ConfirmAddOrRemoveItemCommand { get; }
        public MvxAsyncCommand ConfirmObservationItemComboCommand { get; }
        public MvxCommand ControlVisibleCartItems { get; }
        public MvxCommand ControlVisibleOrderCheckCartItems { get; }
        public MvxAsyncCommand ConfirmNotificationCommand { get; }
        public MvxAsyncCommand ConfirmOpenOrderCheckCommand { get; set; }
        public MvxCommand EnterQuantityItemCart { get; }
        public MvxAsyncCommand FilterProductNameCommand { get; }
        public MvxAsyncCommand GoBackCommand { get; }
        public MvxCommand GoBackMarketingClassificationCommand { get; }
        public MvxCommand GoBackOperatorCommand { get; set; }
        public MvxAsyncCommand GoNextStep { get; }
        public MvxAsyncCommand OpenDrawerCommand { get; }
        public MvxCommand RemoveQuantityFromCartCommand { get; }
        public MvxCommand RemoveQuantityFromComboCommand { get; }
        public MvxAsyncCommand<CartItemModel> SelectItemCommand { get; }
        public MvxAsyncCommand<CartModel> SelectItemToCart { get; }
        public MvxAsyncCommand<ProductNote> SelectNote { get; }
        public MvxCommand<ProductNoteType> SelectNoteType { get; }
        public MvxAsyncCommand<ProductComboStepItem> SelectItemToComboCart { get; }
        public MvxAsyncCommand<ProductComboStepItem> SelectItemToComboStepCart { get; }
        public MvxAsyncCommand CleanCartCommand { get; }
        public MvxAsyncCommand ConfirmOperationCommand { get; }
        public MvxAsyncCommand ConfirmOperationConsumerCommand { get; }
        public MvxAsyncCommand ConfirmConsumerNameCommand { get; }
        public MvxAsyncCommand GoToOrderCheckMapCommand { get; set; }
        public MvxAsyncCommand GoToCashierOpenOrCloseCommand { get; }
        public MvxAsyncCommand GoToChooseSaleToCancelCommand { get; }
        public MvxAsyncCommand GoToPaymentCommand { get; }
        public MvxAsyncCommand GoToSupplierCommand { get; }
        public MvxAsyncCommand GoToWithdrawalCommand { get; }
        public MvxAsyncCommand LogOutCommand { get; }
        public MvxAsyncCommand OpenHelpBrowser { get; }
        public MvxAsyncCommand OperatorLoginCommand { get; }
        public MvxAsyncCommand RemoveItemFromCartCommand { get; }
        public MvxAsyncCommand<CartModel> RemoveFromCartCommand { get; }
        public MvxCommand<ProductComboStepItem> RemoveFromAlterStepComboCartCommand { get; }
        public MvxAsyncCommand<ProductComboStepItem> RemoveFromStepComboCartCommand { get; }
        public MvxCommand< MarketingClassificationModel> GoToMarketingClassificationCommand { get; set; }
        
        
        public MvxCommand<ProductComboStep> GoToComboStepCommand { get; set; }

        /// <summary>
        /// Drops the chosen classification and everything above it from NavigationStack, then
        /// navigates to it. For example, with stack [A, B, C, D] and B chosen (index 1), D, C and B
        /// are removed, leaving [A] before NavigateToMarketingClassification(B) runs.
        /// </summary>
        private void ExecuteGoToMarketingClassificationCommand(MarketingClassificationModel classification)
        {
            // A classification not on the stack is ignored, and IsLoading is left untouched.
            if (!NavigationStack.Contains(classification)) return;
            var index = NavigationStack.IndexOf(classification);
            IsLoading = true;
            // The condition i > index - 1 includes the chosen index itself. Walking from the end
            // keeps the lower indices valid while entries are removed.
            for (var i = NavigationStack.Count - 1; i > index - 1; i--)
            {
                NavigationStack.Remove(NavigationStack[i]);
            }
            NavigateToMarketingClassification(classification);
            // The null-conditional lets this run when MoneyChangeButtonList has never been
            // created.
            MoneyChangeButtonList?.Clear();
            IsLoading = false;
           
        } 
        
        private void ExecuteGoToComboStepCommand(ProductComboStep step)
        {
            IsLoading = true;
            Task.Delay(5);
            // Only steps listed in ComboSteps are navigated to.
            if (!ComboSteps.Contains(step)) return;
            NavigateToComboStep(step);
            IsLoading = false;
            Task.Delay(5);
        }
        
        /// <summary>
        /// Picks one of three paths by item type and mode: a classification opens, a product in
        /// order-check mode goes through the customer credit check, and any other product needs an
        /// open cashier.
        /// </summary>
        private async Task ExecuteSelectItemCommand(CartItemModel item)
        {
            if (item.Type == CartItemModel.CartItemType.MarketingClassification)
            {
                var classification = (MarketingClassificationModel)item.Reference;
                NavigateToMarketingClassification(classification);
            }
            else if (OperationState.PosOnlyOrderCheck || OrderCheckIsVisible)              
            {                    
                var product = (ProductModel)item.Reference;
                // Finds the first customer holding a card whose OrderCheckNumber matches the
                // current check's code. A null Customers list gives no consumer, and customers
                // with null Cards are skipped through the == true comparison.
                var consumer = OperationState.Customers?.FirstOrDefault(n => n.Cards?.Any(c => c.OrderCheckNumber == OperationState.CurrentOrderCheck.OrderCheckCode) == true);
                // The credit check runs only when IsPosPaidEasyChoppEnabled is off and a consumer
                // was found; otherwise the product is added without it.
                if (!OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled && consumer != null)
                {
                    // The card id is written to the current check before the credit check, so it
                    // stays set even when the item is then refused.
                    OperationState.CurrentOrderCheck.CardId = consumer.Cards.FirstOrDefault(n => n.OrderCheckNumber == OperationState.CurrentOrderCheck.OrderCheckCode)?.CardId;
                    // The ?? binds looser than +, so the whole sum falls back to 0 only when
                    // MainPrice is null. For example, TotalCartValue 50, TotalCartValueCurrent 30
                    // and a sell price of 8 check a credit of 28.
                    if (!_customerService.CheckCustomerCredit(TotalCartValue - TotalCartValueCurrent + product.MainPrice?.Sell ?? 0, consumer))
                    {
                        AlertMessage = "Não foi possível adicionar o item. \n Saldo do cliente insuficiente!";
                        // After ConfigureAwait(false) the rest may run off the calling context.
                        // The two one-second sleeps hold the alert for about two seconds by
                        // blocking that thread, and then the method returns without adding the
                        // item.
                        await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);
                        for (var i = 0; i < 2; i++)
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                        TemporaryAlert = false;
                        return;
                    }
                }
                // This branch adds the product without calling CheckCashierIsOpen.
                await ExecuteAddItemToCart(product);
            }
            else
            {
               // Outside order-check mode a closed cashier stops the add.
               if (!CheckCashierIsOpen()) return;
                var product = (ProductModel)item.Reference;
                await ExecuteAddItemToCart(product);
            }  
                           
        }
        
        /// <summary>
        /// Runs the supply flow: permission, then the operation event, then SupplyPrepare. A closed
        /// cashier stops it after the permission check passes.
        /// </summary>
        private async Task ExecuteGoToSupplierCommand()
        {
            TypePermissionSelected = CollaboratorPermissionType.CanSupply;
            // On denial the permission screen opens under the supply title, and
            // TypePermissionSelected remains set to CanSupply.
            if (!await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, TypePermissionSelected))
            {
                Title = "Suprimento";
                OperatorPermissionIsVisible = true;
                IsLoading = false;
                return;
            }

            // The operation event is saved only once permission is granted and the cashier is
            // open.
            if (CheckCashierIsOpen())
            {
                await ExecuteSaveOperationEvent();
                SupplyPrepare();
            }
        }
                
        /// <summary>
        /// Same sequence as supply but with the CanWithdraw permission, and WithdrawalPrepare is
        /// awaited.
        /// </summary>
        private async Task ExecuteGoToWithdrawalCommand()
        {
            TypePermissionSelected = CollaboratorPermissionType.CanWithdraw;
            if (!await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, TypePermissionSelected))
            {
                Title = "Sangria";
                OperatorPermissionIsVisible = true;
                IsLoading = false;
                return;
            }

            if (CheckCashierIsOpen())
            {
                await ExecuteSaveOperationEvent();
                await WithdrawalPrepare();
            }
        }
        
        /// <summary>
        /// Only sets the confirmation prompt and the LogOutRequested flag; no logout happens here.
        /// QuestionMessage is emptied so no earlier question text remains. With no await inside, it
        /// completes synchronously.
        /// </summary>
        private async Task ExecuteLogOutCommand()
        {
            LogOutRequested = true;
            TypedMessage = "Deseja realmente sair do POS?";
            QuestionMessage = "";
            ApplicationError = true;
            IsLoading = false;
        }
                
        /// <summary>
        /// Unlike supply and withdrawal, this flow does not consult CheckCashierIsOpen before
        /// saving the event and opening the drawer.
        /// </summary>
        public async Task ExecuteOpenDrawerCommand()
        {
                IsLoading = true; 
                TypePermissionSelected = CollaboratorPermissionType.CanOpenDrawer;
                if (!await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, TypePermissionSelected))
                {
                    Title = "Abertura de gaveta";
                    OperatorPermissionIsVisible = true;
                    IsLoading = false;
                    return;
                }
                await ExecuteSaveOperationEvent();
                // A failed open sets OpenDrawerError and asks whether to retry through the
                // ApplicationError prompt; a successful one resets the screen state through
                // InitializeProperty.
                if (!await _posPrinterService.OpenDrawer(OperationState.Pos))
                {
                    OpenDrawerError = true;
                    TypedMessage = $"Erro ao abrir gaveta.";
                    QuestionMessage = "Deseja tentar novamente?";
                    ApplicationError = true;
                }
                else
                {
                    InitializeProperty();
                }
                // Reached on both drawer outcomes, so loading is cleared either way; only the
                // denial path returns earlier.
                IsLoading = false;
        }
        
        /// <summary>
        /// Shows the loading state for one second, then returns to the default screen.
        /// </summary>
        private async Task ExecuteOpenHelpBrowser()
        {
            IsLoading = true;
            await Task.Delay(1000);
            IsLoading = false;
            SetDefaultScreen();
        }
                
        public async Task ExecuteTransferCommand(bool isTransferItems)
        {
            // true asks for the item-transfer permission and false for the check-transfer one; the
            // reason step reads it to pick the item or the whole-check transfer.
            TypePermissionSelected =
                isTransferItems ? CollaboratorPermissionType.CanTransferOrderCheckItem : CollaboratorPermissionType.CanTransferOrderCheck;
            if (!await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, TypePermissionSelected))
            {
                Title = "Transferencia";
                OperatorPermissionIsVisible = true;
                IsLoading = false;
                return;
            }
            // The operation event is saved only after permission is granted, and before the reason
            // selection starts.
            await ExecuteSaveOperationEvent();
            if (isTransferItems)
            {
                PrepareOperationReasonSelect(OperationReasonType.Transfer);
            }
            else
            {
                PrepareOperationReasonSelect(OperationReasonType.Transfer);
            }
        }

        #endregion
    }
}
