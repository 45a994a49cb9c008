/*
 * Drives the waiter PIN keypad and opens an order check (comanda or table) in the cart view.
 * SellerIdentify either shows the PIN panel or goes straight to OrderCheckPrepare. On the PIN
 * path, ExecuteAddNumber masks each digit, stores it privately and runs CheckPinCommand on the
 * fourth one; ExecuteCheckPinCommand then sets the seller and calls OrderCheckPrepare.
 * OrderCheckPrepare loads the selected check, links its customer, sets menus, flags, head count
 * and table password, and copies the check's items into CartItems on the main thread. The
 * ShowAlert and ShowPrintError methods fill the shared TypedMessage, QuestionMessage and
 * ApplicationError fields that drive the confirmation and error dialogs.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels
{
    using Draberix.Solus.Pdv.Application.ViewModels.Enums;
    using Draberix.Solus.Pdv.Application.ViewModels.Models;
    using MvvmCross;
    using MvvmCross.Base;
    using MvvmCross.Commands;
    using MvvmCross.Plugin.Messenger;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;

    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        /// <summary>
        /// Keypad digit command. It stays executable only while the fourth masked slot is empty, so
        /// a fifth digit cannot be entered before the PIN is checked.
        /// </summary>
        public MvxCommand<string> AddNumber { get; }
        public MvxAsyncCommand CheckPinCommand { get; }
        /// <summary>
        /// Shows the invalid-PIN message. It is set after a failed check and cleared again each
        /// time AddNumber's can-execute state is evaluated.
        /// </summary>
        public bool SellerPinErrorVisible
        {
            get { return _sellerPinErrorVisible; }
            set
            {
                SetProperty(ref _sellerPinErrorVisible, value);
                RaisePropertyChanged(() => SellerPinErrorVisible);
            }
        }
        /// <summary>
        /// Labels for the ten keypad buttons, bound by the view.
        /// </summary>
        public string FirstKeyboardText
        {
            get { return _firstKeyboardText; }
            set { SetProperty(ref _firstKeyboardText, value); }
        }
        public string SecondKeyboardText
        {
            get { return _secondKeyboardText; }
            set { SetProperty(ref _secondKeyboardText, value); }
        }
        public string ThirdKeyboardText
        {
            get { return _thirdKeyboardText; }
            set { SetProperty(ref _thirdKeyboardText, value); }
        }
        public string FourthKeyboardText
        {
            get { return _fourthKeyboardText; }
            set { SetProperty(ref _fourthKeyboardText, value); }
        }
        public string FifthKeyboardText
        {
            get { return _fifthKeyboardText; }
            set { SetProperty(ref _fifthKeyboardText, value); }
        }
        public string SixthKeyboardText
        {
            get { return _sixthKeyboardText; }
            set { SetProperty(ref _sixthKeyboardText, value); }
        }
        public string SeventhKeyboardText
        {
            get { return _seventhKeyboardText; }
            set { SetProperty(ref _seventhKeyboardText, value); }
        }
        public string EighthKeyboardText
        {
            get { return _eightKeyboardText; }
            set { SetProperty(ref _eightKeyboardText, value); }
        }
        public string NinthKeyboardText
        {
            get { return _ninthKeyboardText; }
            set { SetProperty(ref _ninthKeyboardText, value); }
        }
        public string TenthKeyboardText
        {
            get { return _tenthKeyboardText; }
            set { SetProperty(ref _tenthKeyboardText, value); }
        }

        /// <summary>
        /// Each of the four typed slots holds "*" once its digit is entered, or empty otherwise.
        /// Every set refreshes the backspace and AddNumber can-execute state, so the keypad
        /// disables itself as soon as the fourth slot fills.
        /// </summary>
        public string FirstTypedNumber
        {
            get { return _firstTypedNumber; }
            set { SetProperty(ref _firstTypedNumber, value); CanExecuteBackspaceCommand(); AddNumber.RaiseCanExecuteChanged(); }
        }

        public string SecondTypedNumber
        {
            get { return _secondTypedNumber; }
            set { SetProperty(ref _secondTypedNumber, value); CanExecuteBackspaceCommand(); AddNumber.RaiseCanExecuteChanged(); }
        }

        public string ThirdTypedNumber
        {
            get { return _thirdTypedNumber; }
            set { SetProperty(ref _thirdTypedNumber, value); CanExecuteBackspaceCommand(); AddNumber.RaiseCanExecuteChanged(); }
        }

        public string ForthTypedNumber
        {
            get { return _forthTypedNumber; }
            set { SetProperty(ref _forthTypedNumber, value); CanExecuteBackspaceCommand(); AddNumber.RaiseCanExecuteChanged(); }
        }

        /// <summary>
        /// Joins the four privately held digits in entry order and asks the login service to match
        /// the result against the operation's collaborators. For example, keys 4, 0, 7, 1 give
        /// "4071".
        /// </summary>
        private async Task ExecuteCheckPinCommand()
        {
            IsLoading = true;
            string enteredPin = _internalFirstNumber + _internalSecondNumber + _internalThirdNumber + _internalFourthNumber;
            CollaboratorModel selectedcollaborator = await _loginService.ConfirmPinForVendor(enteredPin, OperationState.Collaborators);
            // A match makes that collaborator the current seller. OrderCheckPrepare(true) then
            // keeps this seller instead of replacing it with the logged-in collaborator.
            if (selectedcollaborator != null)
            {
                OperationState.CurrentSeller = selectedcollaborator;
                await OrderCheckPrepare(true);
            }
            else
            {
                // On no match, the masks are cleared for a new attempt and the error is shown.
                // Only the display slots are reset; the private digits are overwritten as new keys
                // are pressed.
                Clean();
                IsLoading = false;

                SellerPinErrorVisible = true;
            }
        }

        /// <summary>
        /// Returns true until the fourth slot is filled. It also hides the PIN error, so the
        /// message disappears when the keypad state is next evaluated.
        /// </summary>
        private bool CanExecuteAddNumber(string arg)
        {
            SellerPinErrorVisible = false;
            return string.IsNullOrEmpty(ForthTypedNumber);
        }

        /// <summary>
        /// Empties all four masked slots. Each setter refreshes the commands, which re-enables
        /// AddNumber.
        /// </summary>
        private void Clean()
        {
            FirstTypedNumber = string.Empty;
            SecondTypedNumber = string.Empty;
            ThirdTypedNumber = string.Empty;
            ForthTypedNumber = string.Empty;
        }

        /// <summary>
        /// Fills the first empty slot from left to right, keeping the real digit in the matching
        /// private field and showing only "*".
        /// </summary>
        private void ExecuteAddNumber(string value)
        {
            if (string.IsNullOrEmpty(FirstTypedNumber))
            {
                FirstTypedNumber = "*";
                _internalFirstNumber = value;
            }
            else if (string.IsNullOrEmpty(SecondTypedNumber))
            {
                SecondTypedNumber = "*";
                _internalSecondNumber = value;
            }
            else if (string.IsNullOrEmpty(ThirdTypedNumber))
            {
                ThirdTypedNumber = "*";
                _internalThirdNumber = value;
            }
            else
            {
                // The fourth digit completes the PIN, so the check runs immediately without a
                // confirm button.
                ForthTypedNumber = "*";
                _internalFourthNumber = value;
                CheckPinCommand.Execute();
            }
        }

        /// <summary>
        /// Loads the selected order check and switches the screen from the map or seller panel to
        /// the order-check view. The sellerIdentified flag decides whether the PIN-chosen seller is
        /// kept. Nothing below runs if FillSelectedOrderChecksItems reports failure; in that case
        /// only IsLoading is reset.
        /// </summary>
        private async Task OrderCheckPrepare(bool sellerIdentified)
        {
            IsLoading = true;
            Task.Delay(5);
            if (await FillSelectedOrderChecksItems(false, true))
            {
                // A customer's name can be changed only on individual checks, not on group (table)
                // checks.
                ChangeCustomerNameIsEnable = !OperationState.CurrentOrderCheck.IsGroupCheck;
                CloseOrderCheckByNameIsEnable = GetCloseOrderCheckByNameIsEnable();
                // Links the first customer that has a card whose OrderCheckNumber equals this
                // check's code. The card's id is then copied onto the check. With no such
                // customer, LinkedCustomer and credit consultation are both false.
                var customer = OperationState.Customers?.FirstOrDefault(n => n.Cards?.Any(c => c.OrderCheckNumber == OperationState.CurrentOrderCheck.OrderCheckCode) == true);
                Customer = customer;
                OperationState.CurrentOrderCheck.LinkedCustomer = customer != null;
                if (OperationState.CurrentOrderCheck.LinkedCustomer)
                    OperationState.CurrentOrderCheck.CardId = Customer.Cards.FirstOrDefault(n => n.OrderCheckNumber == OperationState.CurrentOrderCheck.OrderCheckCode).CardId;
                ConsultCreditCustomerIsEnable = customer != null;
                // Without a PIN, the logged-in collaborator becomes the seller for this check.
                OperationState.CurrentSeller = sellerIdentified ? OperationState.CurrentSeller : OperationState.CurrentCollaborator;
                // Hides the map, seller panel and cart, and disables mode-switch menus while the
                // check is open.
                OrderCheckMapIsVisible = false;
                SellerIsVisible = false;
                MenuToOrderModeIsEnable = false;
                MenuToFiscalModeIsEnable = false;
                MenuToOrderCheckMapIsEnable = false;
                MenuToOrderCenterIsEnable = false;
                CartViewIsVisible = false;
                OrderCheckIsVisible = true;
                ItemsChange = false;
                ChangeExists = false;
                ChangeNotExists = !OperationState.PosOnlyOrderCheck;
                DigitVisible = false;
                AlphaDigitVisible = false;
                Clean();
                SetOrderCheckTitle();
                // For group checks, collects the distinct non-null client names on the items.
                // Individual checks get an empty list.
                var checkCustomerNames = OperationState.CurrentOrderCheck.IsGroupCheck ? OperationState.CurrentOrderCheck.Items?.Where(n => n.ClientName != null)?.Select(n => n.ClientName).Distinct().ToList() : new List<string>();
                // The shown head count is the larger of the distinct-name count and the stored
                // HeadCount, but only when more than one name exists. Example: 3 names and a
                // stored HeadCount of 2 give "3". With 1 name and a HeadCount of 4, the result is
                // "4".
                HeadCount = checkCustomerNames?.Count > 1 ? (checkCustomerNames.Count > OperationState.CurrentOrderCheck.HeadCount ? checkCustomerNames.Count.ToString() : OperationState.CurrentOrderCheck.HeadCount.ToString()) : OperationState.CurrentOrderCheck.HeadCount.ToString();
                // Adding people is offered for group checks and for checks linked to a table.
                HeadAdd = OperationState.CurrentOrderCheck.IsGroupCheck || OperationState.CurrentOrderCheck.TableNumber > 0;
                // The transfer menu text takes its plural form when this check has linked check
                // codes. Otherwise it uses OrderCheckLabel.
                TransferMenuText = OperationState.CurrentOrderCheck.OrderCheckCodesLinked != null && OperationState.CurrentOrderCheck.OrderCheckCodesLinked.Any() ? "Transferir comandas" : $"Transferir " + OrderCheckLabel;
                TransferTitle = $"Digite a " + OrderCheckLabel;
                // Individual checks offer to change or link a table depending on whether
                // TableNumber is above zero. Group checks offer to link checks.
                OrderCheckLink = !OperationState.CurrentOrderCheck.IsGroupCheck ? (OperationState.CurrentOrderCheck.TableNumber > 0 ? " Alterar mesa" : " Vincular mesa"): (" Vincular comandas");
                TableIslLinked = OperationState.CurrentOrderCheck.TableNumber > 0;
                TableNumber = OperationState.CurrentOrderCheck.TableNumber.GetValueOrDefault();
                // A new check starts in change mode. A new group check also gets a generated table
                // password.
                if (OperationState.CurrentOrderCheck.Status == Models.OrderCheckModels.Status.New)
                {
                    if (OperationState.CurrentOrderCheck.IsGroupCheck)
                      OperationState.CurrentOrderCheck.TablePassword = await _orderCheckService.GenerateOrderCheckPassword();
                    ChangeNotExists = false;
                    ChangeExists = true;
                    ItemsChange = true;
                }
                else if(string.IsNullOrEmpty(OperationState.CurrentOrderCheck.TablePassword) && OperationState.CurrentOrderCheck.IsGroupCheck)
                    OperationState.CurrentOrderCheck.TablePassword = await _orderCheckService.GenerateOrderCheckPassword();
                TransferMenuIsEnabled = OperationState.CurrentOrderCheck.Items?.Count > 0;
                // The stored password is encrypted. The decrypted form is what the screen shows,
                // and the field is empty when no password exists.
                TablePasswordConsult = string.IsNullOrEmpty(OperationState.CurrentOrderCheck.TablePassword) ? "" : _encryptionValidator.DecryptString(OperationState.CurrentOrderCheck.TablePassword);
                CurrentOrderTablePasswordIsVisible = !string.IsNullOrEmpty(TablePasswordConsult) && OrderCheckIsVisible;
                // && binds tighter than ||. Linking is therefore enabled for individual checks,
                // for checks whose Items count is below 1, or for group checks that have a
                // password and null Items. A null Items list makes the Count comparison false, not
                // true.
                OrderCheckLinkIsEnable = (OperationState.CurrentOrderCheck.IsGroupCheck && !string.IsNullOrEmpty(OperationState.CurrentOrderCheck.TablePassword) && OperationState.CurrentOrderCheck.Items == null || OperationState.CurrentOrderCheck.Items?.Count < 1 || !OperationState.CurrentOrderCheck.IsGroupCheck);
                // Re-evaluates the can-execute state of the check commands now that the check and
                // flags are set.
                CanExecutePartialPaymentOrderCheckCommand();
                CanExecutePrintListCommand();
                CanExecuteBlockOrderCheckCommand();
                CanExecuteTransferOrderCheckCommand();
                CanExecuteConfirmOperationCommand();
                FillCouvert(CartItemsCurrentOrderCheck);
                // CartItemsCopy receives a clone of each current item, so later edits to CartItems
                // do not change the check's originals. The copy is appended to, not cleared, here.
                foreach (var cartItem in CartItemsCurrentOrderCheck)
                {
                    var cart = (CartModel)cartItem.Clone();
                    CartItemsCopy.Add(cart);
                }
                if (OrderCheckIsVisible)
                {
                    // CartItems is bound to the view, so it is rebuilt on the main thread. Every
                    // item is marked as already added and hidden. All is used only to visit each
                    // item; its lambda always returns true.
                    Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                    {
                        CartItems?.Clear();
                        CartItemsCopy.ToList().ForEach(CartItems.Add);
                        CartItems.All(c =>
                        {
                            c.IsItemAlreadyAdded = true;
                            c.IsItemVisible = false;
                            return true;
                        });
                    });
                    // Sums TotalValue of active, uncanceled items that are not composition
                    // members, then subtracts the check discount. Example: items of 10, 5
                    // (canceled) and 8 with a discount of 2 give 18 − 2 = 16.
                    TotalCartValue = CartItemsCopy.Where(x => x.IsActive && !x.IsCanceled && !x.ProductIsCompositionMember).ToList().Sum(n => n.TotalValue) - OperationState.CurrentOrderCheck.DiscountValue;
                    // A brand-new, empty group or table check whose HeadCount is at most 1
                    // immediately opens the add-people entry, with the typed value preselected.
                    if (HeadAdd && OperationState.CurrentOrderCheck.HeadCount <= 1 && CartItemsCurrentOrderCheck.Count < 1)
                    {
                        if (OperationState.CurrentOrderCheckItens?.Count < 1 && OperationState.CurrentOrderCheck.Status == Models.OrderCheckModels.Status.New)
                        {
                            TypedValueSelected = true;
                            ExecuteAddHeadToOrderCheckCommand();
                        }
                    }

                    // LoadData is queued on the main thread without being awaited, so loading is
                    // switched off before it finishes.
                    var dispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
                    _ = Task.Run(() => dispatcher.ExecuteOnMainThreadAsync(() =>
                    {
                        LoadData();
                    })).ConfigureAwait(false);
                    IsLoading = false;

                    // Runs the couvert consumption check against the opened check after the total
                    // and loading flag are set.
                    ValidateCouvertConsummation(OperationState.CurrentOrderCheck);

                    // The discount menu is enabled only when there are items and the check has an
                    // initialized but empty linked-codes list. A null list makes the comparison
                    // false.
                    DiscountMenuIsEnabled = OperationState.CurrentOrderCheck.OrderCheckCodesLinked?.Count < 1 && CartItemsCurrentOrderCheck.Count > 0;
                }
                else
                {
                    // Shows a temporary alert that the tables server could not be reached. The
                    // thread is then blocked for two one-second sleeps before the alert is hidden.
                    AlertMessage = "Sem conexão com o servidor de mesas!\n A operação não  foi concluida!";
                    await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);
                    for (int i = 0; i < 2; i++)
                        Thread.Sleep(1000);
                    TemporaryAlert = false;
                }
            }
            IsLoading = false;
            Task.Delay(5);
        }
        /// <summary>
        /// Entry point for opening a check. Checks already in payment are not reopened here; an
        /// alert is shown instead.
        /// </summary>
        private async Task SellerIdentify()
        {
            if (OperationState.CurrentOrderCheck?.Status == Models.OrderCheckModels.Status.InPayment)
            {
                await ShowAlertReopenOrderCheckInPayment();
                return;
            }
            // When the POS requires a seller, the PIN panel is shown with the CanPosWaiter
            // permission type. ExecuteAddNumber and ExecuteCheckPinCommand then carry on to
            // OrderCheckPrepare(true). Otherwise the check opens directly with the logged-in
            // collaborator as seller.
            if (OperationState.Pos.AskSeller == true)
            {
                Title = "Confirme seu login e senha";
                OperatorPermissionIsVisible = true;
                SellerPinErrorVisible = false;
                CartViewIsVisible = false;
                ChangeNotExists = !OperationState.PosOnlyOrderCheck;
                DigitVisible = false;
                AlphaDigitVisible = false;
                IsLoading = false;
                TypePermissionSelected = CollaboratorPermissionType.CanPosWaiter;

            }
            else
            {
                await OrderCheckPrepare(false);
            }
        }

        /// <summary>
        /// Reuses the current Title as the dialog text and asks to confirm blocking.
        /// ApplicationError is the flag that opens the confirmation dialog.
        /// </summary>
        private void ShowAlertBlockCurrentOrder()
        {
            OperatorPermissionIsVisible = false;
            IsLoading = false;
            TypedMessage = Title;
            QuestionMessage = $"Confirma o bloqueio ?";
            ApplicationError = true;
            DigitVisible = false;
            AlphaDigitVisible = false;
        }

        /// <summary>
        /// Sets the pending action to OrderCheckAction.Block, which is also used for unlocking. The
        /// text names the linked checks of a table when there are any, otherwise the single table
        /// or comanda code.
        /// </summary>
        private void ShowAlertUnlockCurrentOrder()
        {
            OrderCheckAction = OrderCheckAction.Block;
            TypedMessage = OperationState.CurrentOrderCheck.OrderCheckCodesLinked?.Count > 0 ? $" Desbloquear comandas vinculadas a Mesa {OperationState.CurrentOrderCheck.OrderCheckCode}" : "Desbloquear " + (OperationState.CurrentOrderCheck.IsGroupCheck ? "Mesa: " : "Comanda: ") + OperationState.CurrentOrderCheck.OrderCheckCode;
            QuestionMessage = $"Confirma o desbloqueio ?";
            IsLoading = false;
            OrderChecksLinkedIsVisible = false;
            ApplicationError = true;
            DigitVisible = false;
            AlphaDigitVisible = false;
        }

        /// <summary>
        /// Builds the cancel confirmation text. With 1 to 5 linked codes, each code is listed
        /// followed by ", " (codes 12 and 15 give "12, 15, "). With 6 or more, only the count is
        /// shown. With none, OrderCheckTitle is used.
        /// </summary>
        private void ShowAlertCancelOrderCheck()
        {
            SetOrderCheckTitle();
            OperatorPermissionIsVisible = false;
            IsLoading = false;
            if (OperationState.CurrentOrderCheck?.OrderCheckCodesLinked?.Count > 0)
            {
                if (OperationState.CurrentOrderCheck?.OrderCheckCodesLinked.Count < 6)
                {
                    string orderCheckNumbers = "";
                    foreach (var orderLinked in OperationState.CurrentOrderCheck?.OrderCheckCodesLinked)
                    {
                        orderCheckNumbers = orderCheckNumbers + orderLinked + ", ";
                    }
                    TypedMessage = $"Cancelamento das comandas: {orderCheckNumbers} vinculadas a mesa {OperationState.CurrentOrderCheck?.OrderCheckCode}";
                }
                else
                    TypedMessage = $"Cancelamento de {OperationState.CurrentOrderCheck?.OrderCheckCodesLinked.Count} comandas vinculadas a mesa {OperationState.CurrentOrderCheck?.OrderCheckCode}";
            }
            else
                TypedMessage = "Cancelamento " + OrderCheckTitle;
            QuestionMessage = $"Confirma o cancelamento ?";
            ApplicationError = true;
            DigitVisible = false;
            AlphaDigitVisible = false;
        }

        /// <summary>
        /// Builds the bill-print confirmation. A multi-check selection takes precedence over linked
        /// checks, and linked checks take precedence over the single current check. Linked codes
        /// use the same rule: up to 5 are listed, otherwise only the count is shown.
        /// </summary>
        private void ShowAlertPrintListOrderCheck()
        {
            QuestionMessage = $"Confirma a emissão da conta ?";
            if (OperationState.CurrentOrderChecksSelected?.Count > 0)
            {
                IsLoading = false;
                TypedMessage = "Impressão múltipla de conta";
                ApplicationError = true;
                DigitVisible = false;
                AlphaDigitVisible = false;
                MultipleOrdersSelectIsVisible = false;
                CanExecuteConfirmOperationCommand();
            }
            else if (OperationState.CurrentOrderCheck?.OrderCheckCodesLinked?.Count > 0)
            {
                IsLoading = false;
                if (OperationState.CurrentOrderCheck?.OrderCheckCodesLinked.Count < 6)
                {
                    string orderCheckNumbers = "";
                    foreach (var orderLinked in OperationState.CurrentOrderCheck?.OrderCheckCodesLinked)
                    {
                        orderCheckNumbers = orderCheckNumbers + orderLinked + ", ";
                    }
                    TypedMessage = $"Emissão de conta das comandas: {orderCheckNumbers}vinculadas a mesa {OperationState.CurrentOrderCheck?.OrderCheckCode} {OperationState.CurrentOrderCheck?.PosDescription}";
                }
                else
                    TypedMessage = $"Emissão de conta de {OperationState.CurrentOrderCheck?.OrderCheckCodesLinked.Count} comandas vinculadas a mesa " + OperationState.CurrentOrderCheck?.OrderCheckCode + " " + OperationState.CurrentOrderCheck?.PosDescription;
                ApplicationError = true;
                DigitVisible = false;
                AlphaDigitVisible = false;
                MultipleOrdersSelectIsVisible = false;
            }
            else
            {
                SetOrderCheckTitle();
                IsLoading = false;
                TypedMessage = "Emissão de conta " + OrderCheckTitle;
                ApplicationError = true;
                DigitVisible = false;
                AlphaDigitVisible = false;
            }
        }

        /// <summary>
        /// Reports a printer with no communication. During a reprint, the retry question dialog is
        /// shown and reprint mode is turned off. Otherwise the sale is reported as done with only
        /// the printing having failed, through the plain message box.
        /// </summary>
        private void ShowPrintError(bool cancel)
        {
            IsLoading = false;
            if (ReprintSalesVisible)
            {
                QuestionMessage = "Tentar novamente?";
                TypedMessage = $"{(OperationState.IsOrderMode ? "Erro ao reimprimir pedido! \n" : "Erro ao reimprimir venda! \n")}Impressora sem comunicação.";
                ApplicationError = true;
                ReprintSalesVisible = false;
            }
            else
            {
                Title = "Venda efetuada com sucesso";
                TypedMessage = "Erro na impressão \n Impressora sem comunicação.";
                MessageBoxError = true;
            }
        }

        /// <summary>
        /// Cloned items of the open check that feed CartItems and TotalCartValue in
        /// OrderCheckPrepare.
        /// </summary>
        public CustomObservableCollection<CartModel> CartItemsCopy { get; set; }

        /// <summary>
        /// Items loaded for the open check; OrderCheckPrepare clones them into CartItemsCopy and
        /// uses their count.
        /// </summary>
        public CustomObservableCollection<CartModel> CartItemsCurrentOrderCheck { get; set; }

        public ProductModel ProductSelected
        {
            get { return _productSelected; }
            set
            {
                SetProperty(ref _productSelected, value);
                RaisePropertyChanged(() => ProductSelected);
            }
        }

        /// <summary>
        /// Besides notifying, switches TextSelectColor between transparent and a highlight color,
        /// so the view marks the typed value as selected.
        /// </summary>
        public bool TypedValueSelected
        {
            get { return _typedValueSelected; }
            set
            {
                SetProperty(ref _typedValueSelected, value);
                RaisePropertyChanged(() => TypedValueSelected);
                TextSelectColor = !value ? "Transparent" : "#B3D7F2";
            }
        }

        public bool HeadAdd
        {
            get { return _headAdd; }
            set
            {
                SetProperty(ref _headAdd, value);
                RaisePropertyChanged(() => HeadAdd);
            }
        }

        public double TotalCartValueCurrent
        {
            get { return _totalCartValueCurrent; }
            set
            {
                SetProperty(ref _totalCartValueCurrent, value);
                RaisePropertyChanged(() => TotalCartValueCurrent);
            }
        }

        public int CurrentComboId
        {
            get { return _currentComboId; }
            set
            {
                SetProperty(ref _currentComboId, value);
            }
        }

        public int TableNumber
        {
            get { return _tableNumber; }
            set
            {
                SetProperty(ref _tableNumber, value);
                RaisePropertyChanged(() => TableNumber);
            }
        }

        /// <summary>
        /// Kept as text because it is bound directly to the display. OrderCheckPrepare fills it
        /// from the larger of the distinct client names and the stored count.
        /// </summary>
        public string HeadCount
        {
            get { return _headCount; }
            set
            {
                SetProperty(ref _headCount, value);
                RaisePropertyChanged(() => HeadCount);
            }
        }

        public string CurrentOpenOrderTablePassword
        {
            get { return _currentOpenOrderTablePassword; }
            set
            {
                SetProperty(ref _currentOpenOrderTablePassword, value);
                RaisePropertyChanged(() => CurrentOpenOrderTablePassword);
            }
        }

        /// <summary>
        /// Decrypted table password shown to the user; it is empty when the check has none.
        /// </summary>
        public string TablePasswordConsult
        {
            get { return _tablePasswordConsult; }
            set
            {
                SetProperty(ref _tablePasswordConsult, value);
                RaisePropertyChanged(() => TablePasswordConsult);
            }
        }
    }
}
