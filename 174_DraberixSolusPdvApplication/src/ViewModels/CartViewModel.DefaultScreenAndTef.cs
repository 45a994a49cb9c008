/*
 * Chooses and applies the start screen and drives the TEF prompt panels of the cart view model.
 * Four radio-style flags record which default screen is chosen and write it into OperationState.
 * SetDefaultScreen resolves that choice, navigates to the chosen screen and persists the state.
 * Public handlers take TEF prompts (text fields, yes/no questions, option menus and messages), set
 * the question text and input mask, and switch panels through ShowTefInteractionGrid. User
 * commands send answers back through _paymentTefService. The fields _goBackMenu,
 * _cancelTransactionProcessOn and _currentCancelTransaction are shared across these handlers and
 * change how later prompts are answered or shown.
 */
using Draberix.Payment.Application.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System;
using System.Linq;
using System.Threading.Tasks;
using PaymentResult = Draberix.Payment.Application.Models.PaymentResult;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel :
        BaseViewModel<OperationStateModel>,
        System.IObserver<System.Collections.Generic.IEnumerable<ProductComboModel>>,
        System.IObserver<System.Collections.Generic.IEnumerable<MarketingClassificationModel>>,
        System.IObserver<System.Collections.Generic.IEnumerable<ProductModel>>,
        System.IObserver<System.Collections.Generic.IEnumerable<PromotionModel>>,
        System.IObserver<System.Collections.Generic.IEnumerable<PrinterModel>>,
        System.IObserver<System.Collections.Generic.IEnumerable<ServiceChargeModel>>,
        INotificationScreen<string>
    {
        /// <summary>
        /// Forced to false whenever the POS is in waiter mode, whatever value is assigned. The
        /// explicit RaisePropertyChanged notifies bindings even when SetProperty found no change.
        /// The default-screen flags and SetDefaultScreen read this value to decide whether CartView
        /// may be chosen.
        /// </summary>
        public bool IsOperatorSellEnabled
        {
            get => _isOperatorSellEnabled;
            set
            {
                value = OperationState.Pos.IsPosWaiter ? false : value;
                SetProperty(ref _isOperatorSellEnabled, value);
                RaisePropertyChanged(() => IsOperatorSellEnabled);
            }
        }

        /// <summary>
        /// Gates both order-check default screens (check digit and close) and the waiter fallback
        /// in SetDefaultScreen.
        /// </summary>
        public bool IsOrderMapEnabled
        {
            get => _isOrderMapEnabled;
            set
            {
                SetProperty(ref _isOrderMapEnabled, value);
                RaisePropertyChanged(() => IsOrderMapEnabled);
            }
        }

        /// <summary>
        /// Setting true writes CartView into OperationState.DefaultScreen only when operator
        /// selling is enabled. Otherwise the stored choice is kept, so the flag can show true while
        /// the saved screen differs. Setting true also clears the other three flags. Their setters
        /// receive false, which leaves DefaultScreen untouched and skips their own clearing, so the
        /// calls do not bounce back here. Setting false never changes DefaultScreen.
        /// </summary>
        public bool IsDefaultScreenCartView
        {

            get => _isDefaultScreenCartView;
            set
            {
                OperationState.DefaultScreen = value && IsOperatorSellEnabled ?
                    Enums.DefaultScreenOptions.CartView : OperationState.DefaultScreen;

                if (value)
                {
                    IsDefaultScreenOrderCenter = false;
                    IsDefaultScreenOrderCheckDigit = false;
                    IsDefaultScreenCloseOrderCheck = false;
                }

                SetProperty(ref _isDefaultScreenCartView, value);
                RaisePropertyChanged(() => IsDefaultScreenCartView);
            }
        }

        /// <summary>
        /// Same radio behaviour as IsDefaultScreenCartView, but OrderCenter is written only when
        /// IsOrderCenterEnabled is true.
        /// </summary>
        public bool IsDefaultScreenOrderCenter
        {

            get => _isDefaultScreenOrderCenter;
            set
            {
                OperationState.DefaultScreen = value && IsOrderCenterEnabled ?
                    Enums.DefaultScreenOptions.OrderCenter : OperationState.DefaultScreen;

                if (value)
                {
                    IsDefaultScreenCartView = false;
                    IsDefaultScreenOrderCheckDigit = false;
                    IsDefaultScreenCloseOrderCheck = false;
                }

                SetProperty(ref _isDefaultScreenOrderCenter, value);
                RaisePropertyChanged(() => IsDefaultScreenOrderCenter);
            }
        }

        /// <summary>
        /// Same radio behaviour, writing OrderCheckDigit only while IsOrderMapEnabled is true.
        /// </summary>
        public bool IsDefaultScreenOrderCheckDigit
        {

            get => _isDefaultScreenOrderCheckDigit;
            set
            {
                OperationState.DefaultScreen = value && IsOrderMapEnabled ?
                    Enums.DefaultScreenOptions.OrderCheckDigit : OperationState.DefaultScreen;

                if (value)
                {
                    IsDefaultScreenCartView = false;
                    IsDefaultScreenOrderCenter = false;
                    IsDefaultScreenCloseOrderCheck = false;
                }

                SetProperty(ref _isDefaultScreenOrderCheckDigit, value);
                RaisePropertyChanged(() => IsDefaultScreenOrderCheckDigit);
            }
        }

        /// <summary>
        /// Same radio behaviour, writing CloseOrderCheck only while IsOrderMapEnabled is true. It
        /// shares that gate with the check-digit option.
        /// </summary>
        public bool IsDefaultScreenCloseOrderCheck
        {

            get => _isDefaultScreenCloseOrderCheck;
            set
            {
                OperationState.DefaultScreen = value && IsOrderMapEnabled ?
                    Enums.DefaultScreenOptions.CloseOrderCheck : OperationState.DefaultScreen;

                if (value)
                {
                    IsDefaultScreenCartView = false;
                    IsDefaultScreenOrderCenter = false;
                    IsDefaultScreenOrderCheckDigit = false;
                }

                SetProperty(ref _isDefaultScreenCloseOrderCheck, value);
                RaisePropertyChanged(() => IsDefaultScreenCloseOrderCheck);
            }
        }

        /// <summary>
        /// Resolves the stored default screen, opens it, then saves OperationState. When nothing is
        /// chosen yet, a non-waiter POS gets CartView. A waiter POS gets OrderCheckDigit if the
        /// order map is enabled, otherwise OrderCenter. Each case falls back to the cart flag when
        /// its feature is disabled.
        /// </summary>
        public async Task SetDefaultScreen()
        {
            if (OperationState.DefaultScreen == Enums.DefaultScreenOptions.None)
            {
                OperationState.DefaultScreen = !OperationState.Pos.IsPosWaiter ?
                    Enums.DefaultScreenOptions.CartView : IsOrderMapEnabled ?
                    Enums.DefaultScreenOptions.OrderCheckDigit :
                    Enums.DefaultScreenOptions.OrderCenter;
            }

            switch (OperationState.DefaultScreen)
            {
                case Enums.DefaultScreenOptions.CartView:
                    // For a waiter POS, nothing is opened here. The choice is rewritten to
                    // OrderCheckDigit and saved at the end, so the next call opens the check-digit
                    // screen. A non-waiter POS without operator selling stays where it is.
                    if (!OperationState.Pos.IsPosWaiter)
                    {
                        if (IsOperatorSellEnabled)
                        {
                            ChangeFiscalModeCommand.Execute(true);
                            IsDefaultScreenCartView = true;
                            AlphaDigitVisible = false;
                        }
                    }
                    else
                    {
                        OperationState.DefaultScreen = Enums.DefaultScreenOptions.OrderCheckDigit;
                    }
                    break;

                case Enums.DefaultScreenOptions.OrderCenter:

                    if (IsOrderCenterEnabled)
                    {
                        GoToOrderCenterViewCommand.Execute();
                        IsDefaultScreenOrderCenter = true;
                        AlphaDigitVisible = false;
                    }
                    else
                    {
                        // The fallback goes through the cart flag setter. That setter only stores
                        // CartView when operator selling is enabled, so on a waiter POS the stored
                        // choice stays OrderCenter.
                        IsDefaultScreenCartView = true;
                    }
                    break;

                case Enums.DefaultScreenOptions.OrderCheckDigit:
                    if (IsOrderMapEnabled)
                    {
                        GoToOrderCheckMapCommand.Execute();
                        ExecuteGoToEnterCodeCommand();
                        IsDefaultScreenOrderCheckDigit = true;
                    }
                    else
                    {
                        IsDefaultScreenCartView = true;
                    }
                    break;

                // Title, action and status are set before DigitCodeCommand executes, so the
                // code-entry step already runs in close mode.
                case Enums.DefaultScreenOptions.CloseOrderCheck:
                    if (IsOrderMapEnabled)
                    {
                        GoToOrderCheckMapCommand.Execute();

                        DigitTitle = "Fechar";

                        OrderCheckAction = Enums.OrderCheckAction.Close;

                        OperationState.Status = OperationStateStatus.OrderCheckAlphaDigit;

                        DigitCodeCommand.Execute();

                        IsDefaultScreenCloseOrderCheck = true;
                    }
                    else
                    {
                        IsDefaultScreenCartView = true;
                    }
                    break;

                case Enums.DefaultScreenOptions.None:
                    AlertMessage = "Modo Garçon Ativado & Comanda e Mesa não Habilitado!";
                    // Raises the alert and then blocks the running thread for about three seconds,
                    // which keeps the message on screen before the state is saved.
                    await System.Threading.Tasks.Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);

                    for (int n = 0; n < 3; n++)
                        System.Threading.Thread.Sleep(1000);
                    break;
            }

            // Persists whatever DefaultScreen the switch left, including the waiter rewrite to
            // OrderCheckDigit.
            await Task.Run(() => _operationStateService.SaveOperationState(OperationState).ConfigureAwait(false)).ConfigureAwait(false);
        }

        /// <summary>
        /// Showing an acknowledge message also hides the interaction panel. TefInteractionIsVisible
        /// refuses true while this flag is set, so the two are never both shown.
        /// </summary>
        public bool TefMessageWithAcnowledgeIsVisible
        {
            get => _tefMessageWithAcnowledgeIsVisible;
            set
            {
                SetProperty(ref _tefMessageWithAcnowledgeIsVisible, value);
                RaisePropertyChanged(() => TefMessageWithAcnowledgeIsVisible);
                TefInteractionIsVisible = TefInteractionIsVisible && !value;
            }
        }

        public bool TemporaryAlertIconIsVisible
        {
            get => _temporaryAlertIconIsVisible;
            set
            {
                SetProperty(ref _temporaryAlertIconIsVisible, value);
                RaisePropertyChanged(() => TemporaryAlertIconIsVisible);
            }
        }

        public bool YesOrNoQuestionIsVisible
        {
            get => _yesOrNoQuestionIsVisible;
            set
            {
                SetProperty(ref _yesOrNoQuestionIsVisible, value);
                RaisePropertyChanged(() => YesOrNoQuestionIsVisible);
                // Re-evaluates the confirm command whenever the yes/no panel toggles.
                CanExecuteConfirmOperationCommand();
            }
        }

        /// <summary>
        /// The assigned value is ignored. The flag is recomputed from OperationState.TefIsEnabled
        /// and TefServiceError on every assignment. After ExecuteTefMessageWithAcknowledge records
        /// a connection error, the next assignment yields false.
        /// </summary>
        public bool TefIsEnabled
        {
            get => _tefIsEnabled;
            set
            {
                SetProperty(ref _tefIsEnabled, OperationState.TefIsEnabled && !OperationState.TefServiceError);
                RaisePropertyChanged(() => TefIsEnabled);
            }
        }

        public bool TefTestIsEnable
        {
            get => _tefTestIsEnable;
            set
            {
                SetProperty(ref _tefTestIsEnable, value);
                RaisePropertyChanged(() => TefTestIsEnable);
            }
        }

        public bool ConfirmTefCommandIsEnabled
        {
            get => _confirmTefCommandIsEnabled;
            set
            {
                SetProperty(ref _confirmTefCommandIsEnabled, value);
                RaisePropertyChanged(() => ConfirmTefCommandIsEnabled);
            }
        }

        public bool TefMenuVisible
        {
            get => _tefMenuIsVisible;
            set
            {
                SetProperty(ref _tefMenuIsVisible, value);
                RaisePropertyChanged(() => TefMenuVisible);
            }
        }

        public bool TefQuestionIsVisible
        {
            get => _tefQuestionIsVisible;
            set
            {
                SetProperty(ref _tefQuestionIsVisible, value);
                RaisePropertyChanged(() => TefQuestionIsVisible);
            }
        }

        /// <summary>
        /// The requested value is masked by the acknowledge flag. Every assignment, even one that
        /// keeps the value, disables the confirm button, so each panel switch must re-enable it
        /// through a selection or typed input.
        /// </summary>
        public bool TefInteractionIsVisible
        {
            get => _tefInteractionIsVisible;
            set
            {
                value = value && !TefMessageWithAcnowledgeIsVisible;
                SetProperty(ref _tefInteractionIsVisible, value);
                ConfirmTefCommandIsEnabled = false;
                RaisePropertyChanged(() => TefInteractionIsVisible);
            }
        }

        public bool TefInteractionBaseIsVisible
        {
            get => _tefInteractionBaseIsVisible;
            set
            {
                SetProperty(ref _tefInteractionBaseIsVisible, value);
                RaisePropertyChanged(() => TefInteractionBaseIsVisible);
            }
        }

        /// <summary>
        /// Holds "data", "monetary", "onlynumbers" or "", set by ExecuteGetTefField. It is read by
        /// EvaluateConfirmTefCommandIsEnabled and ExecuteConfirmTefDataCommand.
        /// </summary>
        public string TefFieldMask { get; set; }

        public System.Collections.Generic.List<string> TefManagerMenuOptionList
        {
            get => _tefManagerMenuOptionList;
            set
            {
                SetProperty(ref _tefManagerMenuOptionList, value);
                RaisePropertyChanged(() => TefManagerMenuOptionList);
                CanExecuteConfirmOperationCommand();
            }
        }

        public string TefCurrentQuestion
        {
            get => _tefCurrentQuestion;
            set
            {
                SetProperty(ref _tefCurrentQuestion, value);
                RaisePropertyChanged(() => TefCurrentQuestion);
            }
        }

        public string TefCurrentSpecificQuestion
        {
            get => _tefCurrentSpecificQuestion;
            set
            {
                SetProperty(ref _tefCurrentSpecificQuestion, value);
                RaisePropertyChanged(() => TefCurrentSpecificQuestion);
            }
        }

        public string AlphaTypedTefValue
        {
            get => _alphaTypedTefValue;
            set
            {
                SetProperty(ref _alphaTypedTefValue, value);
                RaisePropertyChanged(() => AlphaTypedTefValue);
                CanExecuteConfirmOperationCommand();
            }
        }

        /// <summary>
        /// Confirm becomes enabled as soon as a non-empty menu entry is picked, and disabled when
        /// the selection is cleared to null.
        /// </summary>
        public string SelectedItemTefMenu
        {
            get => _selectedItemTefMenu;
            set
            {
                SetProperty(ref _selectedItemTefMenu, value);
                ConfirmTefCommandIsEnabled = !string.IsNullOrEmpty(_selectedItemTefMenu);
                RaisePropertyChanged(() => SelectedItemTefMenu);
            }
        }

        public MvxAsyncCommand ConfirmTefDataCommand { get; }

        public MvxAsyncCommand GoBackTefCommand { get; }

        public MvxAsyncCommand TefMenuCommand { get; }

        public MvxCommand<string> TefYesOrNoCommand { get; }

        /// <summary>
        /// Marks _goBackMenu first. ExecuteTefMenuCommand then skips its error message, and a
        /// following supervisor-code prompt steps back instead of being answered. A visible menu
        /// outside payment asks for the previous menu, and a visible question asks for the previous
        /// field. All panels and messages are then reset. While the payment screen is visible, a
        /// payment reversal is started without being awaited.
        /// </summary>
        private async Task ExecuteGoBackTefCommand()
        {
            AlphaTypedTefValue = "";
            _goBackMenu = true;

            if ((TefMenuVisible) && (!PaymentIsVisible))
            {
                await _paymentTefService.RequestPreviousMenu();
                ShowTefInteractionGrid(-1);
            }
            else if (TefQuestionIsVisible)
            {
                await _paymentTefService.RequestPreviousField();
                TefInteractionIsVisible = false;
                ShowTefInteractionGrid(-1);
            }

            // Runs after the -1 call above, so the "Processando..." alert raised there is cleared
            // again along with every panel.
            ShowTefInteractionGrid(-2);
            WarningMessage = "";
            TefMessageWithAcnowledgeIsVisible = false;
            TypedMessage = null;
            SelectedItemTefMenu = null;
            IsLoading = false;
            TefQuestionIsVisible = false;
            TefMenuVisible = false;
            YesOrNoQuestionIsVisible = false;
            TefInteractionBaseIsVisible = false;
            TefInteractionIsVisible = false;
            TemporaryAlert = false;

            if (PaymentIsVisible)
                System.Threading.Tasks.Task.Run(() => _paymentTefService.ReversePayment()).ConfigureAwait(false);
        }

        /// <summary>
        /// Acts only while the interaction panel is visible. A question sends the typed text. A
        /// menu sends the part of the selected entry before its first colon. Both then switch to
        /// the "Processando..." state.
        /// </summary>
        private async Task ExecuteConfirmTefDataCommand()
        {
            if (TefInteractionIsVisible)
            {
                if (TefQuestionIsVisible)
                {
                    // A monetary answer typed without a comma gets cents appended: "25" becomes
                    // "25,00", while "25,5" is sent unchanged.
                    if (TefFieldMask == "monetary")
                    {
                        int count = AlphaTypedTefValue.Count(n => n == ',');
                        AlphaTypedTefValue = (count == 0) ? (AlphaTypedTefValue + ",00") : AlphaTypedTefValue;
                    }

                    await _paymentTefService.SendAnswerToQuestion(AlphaTypedTefValue);
                    AlphaTypedTefValue = "";

                    ShowTefInteractionGrid(-1);
                }
                else if (TefMenuVisible)
                {
                    // The menu entry's code is the text before the first ':', so "2:Cancel" sends
                    // "2". An entry with no colon sends nothing and leaves the panel open.
                    var index = SelectedItemTefMenu.IndexOf(":");
                    if (index != -1)
                    {
                        var subString = SelectedItemTefMenu.Substring(0, index);
                        await _paymentTefService.SendAnswerToQuestion(subString);
                        ShowTefInteractionGrid(-1);
                    }
                }
            }
        }

        /// <summary>
        /// Any answer other than "yes" (case-insensitive) counts as no. Yes sends "S" and closes
        /// every panel. No sends "N" and shows "Processando...". The send is not awaited, so the
        /// panels change before the service receives the answer.
        /// </summary>
        private void ExecuteTefYesOrNoCommand(string answerPressed)
        {
            if (answerPressed.ToLower() == "yes")
            {
                System.Threading.Tasks.Task.Run(() => _paymentTefService.SendAnswerToQuestion("S")).ConfigureAwait(false);
                ShowTefInteractionGrid(-2);
                return;
            }
            System.Threading.Tasks.Task.Run(() => _paymentTefService.SendAnswerToQuestion("N")).ConfigureAwait(false);
            ShowTefInteractionGrid(-1, true);
        }

        public async Task ExecuteTefMenuCommand()
        {
            // The sale index is zero-padded to six digits: 42 becomes "000042", and a missing
            // state or sale gives "000000".
            string operationOrderCode = $"{(OperationState?.CurrentSale?.SaleIndex).GetValueOrDefault():000000}";

            TefInteractionIsVisible = true;
            ConfirmTefCommandIsEnabled = false;
            // Reset before the management menu runs, so only a back press during this run
            // suppresses the error message below.
            _goBackMenu = false;
            PaymentResult paymentCurrentResult = new PaymentResult();

            await System.Threading.Tasks.Task.Run(async () =>
            {
                paymentCurrentResult = await _paymentTefService.ManagementMenuTransactions(operationOrderCode);

            }).ConfigureAwait(false);

            // An error is shown when the result code is not 1 and the user did not go back, or
            // when the pin pad reports any error. The message uses the timer and icon, so it
            // blocks for about three seconds.
            if ((paymentCurrentResult.ReturnMessage.Code != 1 && _goBackMenu == false) ||
                                (paymentCurrentResult.PinPadError != 0))//Operação encerrada no "Voltar".
            {
                ExecuteMessageFromPaymentTefWithDelay(paymentCurrentResult.ReturnMessage.Message, true, true);
            }
            else
            {
                // Matches the prompt text that ExecuteGetTefField rewrites outside a cancel
                // process. When the last question was that cancel prompt, both receipt copies of
                // the current transaction are reprinted, each only if present.
                if (TefCurrentQuestion.Contains("Forneca o numero 'Host' do documento a ser cancelado"))
                {
                    var paymentTransaction = _paymentTefService.GetCurrentTransaction();

                    if (!string.IsNullOrEmpty(paymentTransaction.BillOfSaleClientCopy))
                        ExecuteRePrintBillFromTef(paymentTransaction.BillOfSaleClientCopy);

                    if (!string.IsNullOrEmpty(paymentTransaction.BillOfSaleStoreCopy))
                        ExecuteRePrintBillFromTef(paymentTransaction.BillOfSaleStoreCopy);
                }
            }

            TemporaryAlert = false;
            IsLoading = false;

            TefInteractionIsVisible = false;
            IsLoading = false;
        }

        /// <summary>
        /// Messages that are null or at most five characters are ignored. Any message containing
        /// "conf." is replaced by a reprint notice. An "Insira" message is dropped while the
        /// current alert still contains "Retire", so the removal prompt stays until something else
        /// replaces it.
        /// </summary>
        public void ExecuteMessageFromPaymentTef(string message)
        {
            if ((!string.IsNullOrEmpty(message)) && (message.Length > 5))
            {
                if (message.ToLower().Contains("conf."))
                    message = "Reimpressão!";

                if ((!string.IsNullOrEmpty(AlertMessage)) && (AlertMessage.Contains("Retire")) && (message.Contains("Insira")))
                    return;

                ExecuteMessageFromPaymentTefWithDelay(message, IsTefIssuesDelayedToShow(message));
            }
        }

        /// <summary>
        /// Shows the alert at once. With timer set, the caller is blocked for about three seconds.
        /// Messages containing "insira ou passe", "senha" or "retire" are never held, so the
        /// terminal can keep prompting. Without the timer the method returns immediately.
        /// </summary>
        public void ExecuteMessageFromPaymentTefWithDelay(string message, bool timer = false, bool iconIsVisible = false)
        {
            int count = 0;

            if ((!string.IsNullOrEmpty(message)))
            {
                AlertMessage = message;
                TemporaryAlertIconIsVisible = iconIsVisible;
                TemporaryAlert = true;

                System.Threading.Tasks.Task.Delay(10);

                if ((message.ToLower().Contains("insira ou passe")) && (_cancelTransactionProcessOn))
                {
                    // During a cancel process, the card-insert prompt gets the NSU of the
                    // transaction being cancelled appended to the local message.
                    message += "\nNSU -> " + _currentCancelTransaction.Nsu;
                }

                if (timer && ((!message.ToLower().Contains("insira ou passe")) && (!message.ToLower().Contains("senha")) && (!message.ToLower().Contains("retire"))))
                    for (; count < 3; count++)//TEMPO DE TELA DA MENSAGEM
                        System.Threading.Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Prepares a free-text TEF field. The supervisor-code prompt is either stepped back from
        /// (after a back press) or answered "1" automatically without showing anything. Other
        /// titles pick an input mask from keywords. Outside a cancel process the question panel is
        /// shown. During a cancel process the known fields are answered from
        /// _currentCancelTransaction and only the rest are shown.
        /// </summary>
        public void ExecuteGetTefField(string title)
        {
            ConfirmTefCommandIsEnabled = false;

            if (title.Contains("Forneca o codigo do supervisor"))
            {
                if (_goBackMenu)
                {
                    _paymentTefService.RequestPreviousMenu().ConfigureAwait(false);
                    ShowTefInteractionGrid(-1);
                    _goBackMenu = false;
                }
                else
                {
                    ExecuteSendAutomaticAnswer("1");
                    return;
                }
            }
            else
            {
                // Keywords are tested in this order, so a title containing both "data" and "valor"
                // gets the date mask. Titles with "numero" or "codigo" accept digits only.
                if (title.ToLower().Contains("data"))
                    TefFieldMask = "data";
                else if (title.ToLower().Contains("valor"))
                    TefFieldMask = "monetary";
                else if ((title.ToLower().Contains("numero")) || (title.ToLower().Contains("codigo")))
                    TefFieldMask = "onlynumbers";
                else
                    TefFieldMask = "";
            }

            TemporaryAlert = false;
            CancelSaleIsVisible = false;
            AlphaTypedTefValue = "";
            TefCurrentQuestion = title;
            TefCurrentSpecificQuestion = "";

            if (!_cancelTransactionProcessOn)
            {
                // These rewrites add 'Host' to the prompt. ExecuteTefMenuCommand later looks for
                // the cancel wording to decide whether to reprint receipts.
                if (title.Contains("Forneca o numero do documento a ser cancelado"))
                    TefCurrentQuestion = "Forneca o numero 'Host' do documento a ser cancelado";
                else if (title.Contains("Forneca o documento a ser re-impresso"))
                    TefCurrentQuestion = "Forneca o numero 'Host' do documento a ser re-impressoo";

                ShowTefInteractionGrid(0, true);
            }
            else
            {
                if (title.ToLower().Contains("valor da transação"))
                {
                    // This removes the currency symbol and surrounding spaces from the
                    // currency-formatted value and sends the rest as the amount answer. The result
                    // depends on the current culture's currency format.
                    var value = _currentCancelTransaction.InformedValue.ToString("C2");
                    value = value.Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol, "").Trim();
                    ExecuteSendAutomaticAnswer(value);
                }
                else if (title.ToLower().Contains("documento a ser cancelado"))
                {
                    ExecuteSendAutomaticAnswer(_currentCancelTransaction.Nsu);
                }
                else if (title.ToLower().Contains("data da transacao"))
                {
                    // The transaction date is sent as day, month and four-digit year with no
                    // separators.
                    ExecuteSendAutomaticAnswer(_currentCancelTransaction.TaxDateTime.ToString("ddMMyyyy"));
                }
                else
                {
                    // Card prompts during cancellation show the NSU, so the operator can match the
                    // card to the transaction.
                    if ((title.ToLower().Contains("cartão")) && (_cancelTransactionProcessOn))
                        TefCurrentQuestion = TefCurrentQuestion + ", NSU -> " + _currentCancelTransaction.Nsu;

                    ShowTefInteractionGrid(0, true);
                }
            }
        }

        /// <summary>
        /// The titles "conf.reimpressao" and "confirma cancelamento" (compared case-insensitively)
        /// are answered "S" automatically and never displayed. Any other title goes to the yes/no
        /// panel, with " ?" appended when it lacks a question mark: "Confirma" becomes "Confirma
        /// ?".
        /// </summary>
        public void ExecuteGetTefFieldYesOrNo(string title)
        {
            CancelSaleIsVisible = false;
            AlphaTypedTefValue = "";

            if (title.ToLower() == "conf.reimpressao")
            {
                title = "Confirma a Reimpressão?";
                ExecuteSendAutomaticAnswer("S");
            }
            else if (title.ToLower() == "confirma cancelamento")
            {
                title = "Confirma Cancelamento?";
                ExecuteSendAutomaticAnswer("S");
            }
            else
            {
                TemporaryAlert = false;
                TefCurrentQuestion = "Aguardando resposta";
                TefCurrentSpecificQuestion = title.Contains("?") ? title : title + " ?";

                ShowTefInteractionGrid(2, true);
            }
        }

        public void ExecuteOptionsMenuTef(string title, string options)
        {
            TemporaryAlert = false;
            ConfirmTefCommandIsEnabled = false;
            SelectedItemTefMenu = null;
            _goBackMenu = false;

            // Options arrive separated by ';'. Known menus are cut to their first three, two or
            // one entries. Any other menu loses its last element: "1:A;2:B;" splits into "1:A",
            // "2:B" and "", and the empty entry is dropped.
            var optionsMenuTefList = options.Split(';').ToList();

            if (title.Contains("Selecione a opcao desejada"))
                optionsMenuTefList.RemoveRange(3, optionsMenuTefList.Count - 3);
            else if (title.Contains("Selecione a forma de pagamento"))
                optionsMenuTefList.RemoveRange(3, optionsMenuTefList.Count - 3);
            else if (title.Contains("Selecione o tipo de cancelamento"))
                optionsMenuTefList.RemoveRange(2, optionsMenuTefList.Count - 2);
            else if (title.Contains("Selecione Cartao"))
                optionsMenuTefList.RemoveRange(1, optionsMenuTefList.Count - 1);
            else
                optionsMenuTefList.RemoveAt(optionsMenuTefList.Count - 1);

            TefManagerMenuOptionList = optionsMenuTefList;
            AlphaTypedTefValue = "";

            if (!_cancelTransactionProcessOn)
            {
                // Each " - " in the title becomes a line break on screen.
                TefCurrentQuestion = title.Replace(" - ", "\n");
            }
            else
            {
                // During a cancel process the card-type prompt is replaced by a text carrying the
                // NSU being cancelled.
                if (title.ToLower().Contains("selecione o tipo do cartao"))
                    TefCurrentQuestion = "Selecione o Cartao, NSU -> " + _currentCancelTransaction.Nsu;
                else
                    TefCurrentQuestion = title.Replace(" - ", "\n");
            }

            ShowTefInteractionGrid(1, true);
        }

        /// <summary>
        /// Splits the receipt text into lines and prints them, blocking on the printer task's
        /// result. Null or empty text prints nothing and returns false. A failed print shows an
        /// error alert only when _showTefPrintError is set.
        /// </summary>
        public bool ExecuteRePrintBillFromTef(string dataToRePrint)
        {
            var printResult = false;
            if (!string.IsNullOrEmpty(dataToRePrint))
            {
                var billOfSaleOnLines = dataToRePrint.Split('\n');

                if (billOfSaleOnLines.Count() > 0)
                {
                    printResult = _posPrinterService.PrintTefReceipt(billOfSaleOnLines.ToList()).Result;
                } else
                {
                    printResult = false;
                }

                if (_showTefPrintError && !printResult)
                {
                    ExecuteMessageFromPaymentTefWithDelay("Erro na Impressão do cupom TEF!");
                }
            }
            return printResult;
        }

        /// <summary>
        /// Appends each typed key to the answer and re-checks whether it can be confirmed.
        /// </summary>
        public void ExecuteTefAddAlphaNumericCommand(string value)
        {
            if (AlphaTypedTefValue == "")
                AlphaTypedTefValue = value;
            else
                AlphaTypedTefValue += value;

            EvaluateConfirmTefCommandIsEnabled();
        }

        /// <summary>
        /// Enables confirm based on the mask. Digit fields need any input. Dates need 8 characters
        /// when the question mentions DDMMAAAA, otherwise 4. Amounts must parse as a positive
        /// double under the current culture, so "0,00" stays disabled. An empty or unknown mask
        /// always allows confirm.
        /// </summary>
        public void EvaluateConfirmTefCommandIsEnabled()
        {
            switch (TefFieldMask)
            {
                case "onlynumbers":
                    ConfirmTefCommandIsEnabled = !string.IsNullOrEmpty(AlphaTypedTefValue);
                    break;

                case "data":
                    if (TefCurrentQuestion.Contains("DDMMAAAA"))
                        ConfirmTefCommandIsEnabled = AlphaTypedTefValue.Length == 8;
                    else
                        ConfirmTefCommandIsEnabled = AlphaTypedTefValue.Length == 4;
                    break;

                case "monetary":
                    double valid;
                    double value = double.TryParse(AlphaTypedTefValue, out valid) ? Convert.ToDouble(AlphaTypedTefValue) : 0;
                    ConfirmTefCommandIsEnabled = (!string.IsNullOrEmpty(AlphaTypedTefValue)) && (value > 0);
                    break;

                default:
                    ConfirmTefCommandIsEnabled = true;
                    break;
            }
        }

        /// <summary>
        /// Switches TEF panels by code. -2 hides everything and clears the alert. -1 hides
        /// everything and shows "Processando...". 0 is the text question, 1 the option menu and 2
        /// the yes/no question. For codes 0 to 2, show controls only the specific sub-panel, while
        /// the base and interaction panels are always turned on.
        /// </summary>
        private void ShowTefInteractionGrid(int tefSubPanel, bool show = false)
        {
            switch (tefSubPanel)
            {
                case -2:
                    {
                        TefQuestionIsVisible = false;
                        TefMenuVisible = false;
                        YesOrNoQuestionIsVisible = false;
                        TefInteractionBaseIsVisible = false;
                        TefInteractionIsVisible = false;
                        TemporaryAlert = false;
                        IsLoading = false;
                    }
                    break;

                case -1: //Desativa todos os paineis do TEF . Comanda apenas o principal para exibição.
                    {
                        TefQuestionIsVisible = false;
                        TefMenuVisible = false;
                        YesOrNoQuestionIsVisible = false;
                        TefInteractionBaseIsVisible = false;
                        TefInteractionIsVisible = false;
                        IsLoading = false;
                        ExecuteMessageFromPaymentTefWithDelay("Processando...");
                    }
                    break;

                case 0: //Ativa o painel de pergunta de texto puro.
                    {
                        TefQuestionIsVisible = show;
                        TefMenuVisible = false;
                        YesOrNoQuestionIsVisible = false;
                        TefInteractionBaseIsVisible = true;
                        TefInteractionIsVisible = true;
                        IsLoading = false;
                    }
                    break;

                case 1: //Ativa o painel de menu com opções.
                    {
                        TefInteractionIsVisible = true;
                        TefInteractionBaseIsVisible = true;
                        TefMenuVisible = show;
                        TefQuestionIsVisible = false;
                        YesOrNoQuestionIsVisible = false;
                        IsLoading = false;
                    }
                    break;

                case 2: //Ativa o painel de pergunta de resposta SIM ou NÃO.
                    {
                        YesOrNoQuestionIsVisible = show;
                        TefInteractionBaseIsVisible = true;
                        TefInteractionIsVisible = true;
                        TefMenuVisible = false;
                        TefQuestionIsVisible = false;
                        IsLoading = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Sends "S" only for titles mentioning "servidor", without waiting for the send; any other
        /// title gets no answer.
        /// </summary>
        private void ExecuteAlwaysYes(string title)
        {
            if (title.ToLower().Contains("servidor"))
                System.Threading.Tasks.Task.Run(() => _paymentTefService.SendAnswerToQuestion("S").ConfigureAwait(false)).ConfigureAwait(false);
        }

        private void ExecuteTefMessageNoEcho(string title)
        {

        }

        /// <summary>
        /// One-answer messages are handled only through the "servidor" auto-confirm.
        /// </summary>
        private void ExecuteTefMessageOneAnswer(string title)
        {
            ExecuteAlwaysYes(title);
        }

        /// <summary>
        /// Connection failures ("sem conexao" or "tcp:") set TefServiceError and store the message,
        /// so the next assignment of TefIsEnabled turns TEF off. A cancel message stores "Operação
        /// Cancelada". Only titles matching none of these keywords are displayed, using the timer
        /// and icon.
        /// </summary>
        private void ExecuteTefMessageWithAcknowledge(string title)
        {
            if (!string.IsNullOrEmpty(title) && title.ToLower() == "excede parcelas")
            {
                title = "Excede o número máximo de parcelas permitido!";
                return;
            }

            if (title.ToLower().Contains("sem conexao"))
            {
                OperationState.TefServiceError = true;
                OperationState.TefServerErrorMessage = title;
                title += "\nServiço Tef Desabilitado!";
            }
            else if (title.ToLower().Contains("tcp:"))
            {
                title = "Sem conexão com o servidor Tef, " + title + "!\nServiço Tef Desabilitado!";
                OperationState.TefServiceError = true;
                OperationState.TefServerErrorMessage = title;
            }
            else if (title.ToLower().Contains("cancelado"))
            {
                title = "Operação Cancelada";
                OperationState.TefServerErrorMessage = title;
            }
            else
            {
                ExecuteMessageFromPaymentTefWithDelay(title, true, true);
            }
        }

        /// <summary>
        /// Starts the answer on the thread pool and returns at once. Callers such as
        /// ExecuteGetTefField continue before the service has received the value.
        /// </summary>
        private void ExecuteSendAutomaticAnswer(string value)
        {
            System.Threading.Tasks.Task.Run(() => _paymentTefService.SendAnswerToQuestion(value).ConfigureAwait(false)).ConfigureAwait(false);
        }
    }

}
