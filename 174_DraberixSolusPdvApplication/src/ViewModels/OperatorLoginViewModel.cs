/*
 * Drives the operator login screen of the POS client. It loads the collaborator list, checks a
 * typed login and password against it, checks company, POS and payment setup, and then navigates
 * to the cart with the shared OperationStateModel. Prepare stores that model and passes this
 * instance as an observer to the collaborator service, so operators come back through OnNext and
 * fill Operators on the main thread. Initialize then checks offline age, cloud data, sync,
 * reprocessing and the WebView requirement. Outcomes reach the view only through bound flags and
 * message text, and the warning, confirm and cancel commands re-enter the login flow after the
 * user answers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Draberix.Printer.Application.Services;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core.Validators;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using ILogService = Draberix.Solus.Pdv.Application.Services.ILogService;
using IPrinterInjectionService = Draberix.Solus.Pdv.Application.Services.IPrinterInjectionService;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    /// <summary>
    /// Besides being the login view model, it is the observer handed to GetAllCollaborators in
    /// Prepare, and it exposes the message box commands the view binds to.
    /// </summary>
    public class OperatorLoginViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<CollaboratorModel>>, IMessageBox<string>   
    {
        /// <summary>
        /// Services injected by the container and only read after construction; each Fill method
        /// and the sync, printer and logging steps use one of them.
        /// </summary>
        private readonly IMvxNavigationService _navigationService;
        private readonly IEncryptionValidator _encryptionValidator;
        private readonly IPosPaymentService _paymentService;
        private readonly ILogService _logService;
        private readonly IConnectivityService _connectivityService;
        private readonly IMovementTypeService _movementTypeService;
        private readonly ISyncManagerService _syncManagerService;
        private readonly IPrinterModelService _printerModelService;
        private readonly IFiscalFilesJobService _filesJobService;
        private readonly ICompanyService _companyService;
        private readonly IWebViewInstallService _webViewInstallService;
        private readonly ICollaboratorService _collaboratorService;
        private readonly IOperationReasonService _operationReasonService;

        /// <summary>
        /// Wires all four commands. DoLoginCommand is gated by CanExecuteDoLoginCommand, so it
        /// stays disabled until both Username and Password hold text.
        /// </summary>
        public OperatorLoginViewModel(IMvxNavigationService navigationService,
            IEncryptionValidator encryptionValidator,
            IPosPaymentService paymentService,
            ILogService logService,
            IConnectivityService connectivityService,
            IMovementTypeService movementTypeService,
            ISyncManagerService syncManagerService,
            IPrinterModelService printerModelService,
            IFiscalFilesJobService filesJobService,
            ICompanyService companyService,
            IWebViewInstallService webViewInstallService,
            ICollaboratorService collaboratorService,
            IOperationReasonService operationReasonService)
        {
            _navigationService = navigationService;
            _encryptionValidator = encryptionValidator;
            _movementTypeService = movementTypeService;
            _syncManagerService = syncManagerService;
            _printerModelService = printerModelService;
            _filesJobService = filesJobService;
            _companyService = companyService;
            _webViewInstallService = webViewInstallService;
            _collaboratorService = collaboratorService;
            _operationReasonService = operationReasonService;
            _connectivityService = connectivityService;
            // Operators starts empty and is filled by LoadOperators; the login wait loop watches
            // its count to know whether the observer has delivered yet.
            Operators = new CustomObservableCollection<CollaboratorModel>();
            DoLoginCommand = new MvxAsyncCommand(ExecuteDoLoginCommand, CanExecuteDoLoginCommand);
            _paymentService = paymentService;
            ConfirmMessageBoxCommand = new MvxAsyncCommand(ExecuteConfirmMessageBoxCommand);
            CancelMessageBoxCommand = new MvxAsyncCommand(ExecuteCancellationMessageBoxCommand);
            ConfirmWarningCommand = new MvxAsyncCommand(ExecuteConfirmWarningCommand);
            _logService = logService;
            _viewModelInitialize = false;
        }
        
        public OperationStateModel OperationState
        {
            get { return _operationState; }
            set { SetProperty(ref _operationState, value); }
        }
        /// <summary>
        /// Each change re-raises CanExecuteChanged on the main thread and calls CanExecute, which
        /// has the side effect of refreshing DoLoginEnable for the view.
        /// </summary>
        public string Username
        {
            get => _username;
            set
            {
                SetProperty(ref _username, value);
                Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                {
                    DoLoginCommand.RaiseCanExecuteChanged();
                    DoLoginCommand.CanExecute();
                });
            }
        }
        public string Password
        {
            get => _password;
            set
            {
                SetProperty(ref _password, value);
                Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                {
                    DoLoginCommand.RaiseCanExecuteChanged();
                    DoLoginCommand.CanExecute();
                });
            }
        }
        
        /// <summary>
        /// SetProperty already raises the change notification when the value differs; the extra
        /// RaisePropertyChanged also notifies when the same value is assigned again.
        /// </summary>
        public bool HyperlinkAppStoreIsVisible
        {
            get => _hyperlinkAppStoreIsVisible;
            set
            {
                SetProperty(ref _hyperlinkAppStoreIsVisible, value);
                RaisePropertyChanged(() => HyperlinkAppStoreIsVisible);
            }
        }
        public bool HyperlinkPlatformIsVisible
        {
            get => _hyperlinkPlatformIsVisible;
            set
            {
                SetProperty(ref _hyperlinkPlatformIsVisible, value);
                RaisePropertyChanged(() => HyperlinkPlatformIsVisible);
            }
        }
        
        /// <summary>
        /// Set to true when the login is not found or the password does not match, and cleared at
        /// the start of every login attempt.
        /// </summary>
        public bool HasInvalidLogin
        {
            get => _hasInvalidLogin;
            set => SetProperty(ref _hasInvalidLogin, value);
        }
        public string WarningMessage
        {
            get => _warningMessage; 
            set => SetProperty(ref _warningMessage, value);
        }
        /// <summary>
        /// Written only by CanExecuteDoLoginCommand, so it mirrors the command's enabled state for
        /// bindings that cannot use the command itself.
        /// </summary>
        public bool DoLoginEnable
        {
            get => _doLoginEnable;
            set => SetProperty(ref _doLoginEnable, value);
        }
        public MvxAsyncCommand DoLoginCommand { get; protected set; }
        /// <summary>
        /// Filled by LoadOperators from the observer callback and also by
        /// ExecuteConfirmWarningCommand after a manual refetch.
        /// </summary>
        public CustomObservableCollection<CollaboratorModel> Operators { get; set; }
        public MvxAsyncCommand ConfirmMessageBoxCommand { get; }
        public MvxAsyncCommand CancelMessageBoxCommand { get; }
        public MvxAsyncCommand ConfirmWarningCommand { get; }
        /// <summary>
        /// Holds the value Initialize copies into OperationState.PlatformName.
        /// </summary>
        private string Platform { get; set; }
        public string TypedMessage
        {
            get => _typedMessage;
            set
            {
                SetProperty(ref _typedMessage, value);
            }
        }
        public string Title
        {
            get => _title;
            set
            {
                SetProperty(ref _title, value);
            }
        }
        /// <summary>
        /// True while a configuration error box is shown. Confirm retries the login, cancel clears
        /// the username and this flag.
        /// </summary>
        public bool ApplicationError
        {
            get => _applicationError;
            set
            {
                SetProperty(ref _applicationError, value);
            }
        }
        public bool PosIsNotLinkedOrLoginError
        {
            get => _posIsNotLinkedOrLoginError;
            set
            {
                SetProperty(ref _posIsNotLinkedOrLoginError, value);
            }
        }
        /// <summary>
        /// True while the warning box is shown; WarningMessage decides which branch
        /// ExecuteConfirmWarningCommand takes when it is confirmed.
        /// </summary>
        public bool WarningAlert
        {
            get => _warningAlert;
            set
            {
                SetProperty(ref _warningAlert, value);
            }
        }
        public bool HyperlinkMessageAlert
        {
            get => _hyperlinkMessageAlert;
            set
            {
                SetProperty(ref _hyperlinkMessageAlert, value);
                RaisePropertyChanged(() => HyperlinkMessageAlert);
            }
        }
        /// <summary>
        /// The login flow sets the backing field directly around navigation, so those changes raise
        /// no notification.
        /// </summary>
        public bool ViewModelInitialize
        {
            get => _viewModelInitialize;
            set
            {
                SetProperty(ref _viewModelInitialize, value);
                RaisePropertyChanged(() => ViewModelInitialize);
            }
        }
        public string CurrentTime
        {
            get => _currentTime;
            set => SetProperty(ref _currentTime, value);
        }        
        private OperationStateModel _operationState;
        private string _password;
        private string _username;
        private string _typedMessage;
        private string _title;
        private bool _applicationError;
        private bool _posIsNotLinkedOrLoginError;
        private bool _warningAlert;
        private bool _hyperlinkMessageAlert;
        private string _warningMessage;
        private bool _hasInvalidLogin;
        private bool _doLoginEnable;
        private string _currentTime;
        private bool _hyperlinkAppStoreIsVisible;
        private bool _hyperlinkPlatformIsVisible;
        private bool _viewModelInitialize;        
        /// <summary>
        /// Tries to log the operator in and either sets an error or warning state and returns, or
        /// prepares OperationState and navigates to CartViewModel. Any exception is logged and
        /// clears the busy and alert flags.
        /// </summary>
        private async Task ExecuteDoLoginCommand()        
        {
            try
            {
                HasInvalidLogin = false;
                IsLoading = true;
                // The short delay yields so the busy indicator can render before the checks run.
                await Task.Delay(5);
                var tim = 0;
                var hasOperators = true;
                // Waits up to three seconds, one per pass, for the observer to fill Operators.
                // Despite its name, hasOperators becomes false as soon as Operators has items,
                // which selects the fresh list below.
                while (tim < 3)
                {
                    if (Operators?.Count == 0)
                    {
                        await Task.Delay(1000); tim++;
                    }
                    else
                    {
                        hasOperators = false;
                        break;
                    }
                }                
                // With a filled Operators list, it also replaces OperationState.Collaborators.
                // Otherwise the earlier Collaborators list is searched. Matching upper-cases both
                // sides, so "ana" finds "ANA".
                if (!hasOperators)
                {
                    OperationState.Collaborators = Operators?.ToList();
                    OperationState.CurrentCollaborator = Operators?.ToList()
                        .FirstOrDefault(n => n.OperatorLogin.ToUpper() == Username.ToUpper());
                }
                else
                {
                    OperationState.CurrentCollaborator = OperationState.Collaborators
                        ?.FirstOrDefault(n => n.OperatorLogin.ToUpper() == Username.ToUpper());
                }
                
                if (OperationState.CurrentCollaborator != null)
                {
                    var isValid = _encryptionValidator.ValidatePasswordOperator(_password, OperationState.CurrentCollaborator?.OperatorPassword);
                    if (isValid)
                    {
                        // Example: a waiter POS gives true; a non-waiter POS with order checks
                        // enabled and a collaborator with CanSell false also gives true; every
                        // other case gives false.
                        OperationState.PosOnlyOrderCheck = OperationState.Pos.IsPosWaiter || (
                                                                (OperationState.CurrentCollaborator.CanSell == false) &&
                                                                OperationState.Company.Parameterization?.IsOrderCheckEnabled == true);
                        // A waiter POS without order checks enabled is rejected first, before the
                        // company parameterization is checked for null.
                        if (OperationState.Pos.IsPosWaiter && OperationState.Company.Parameterization?.IsOrderCheckEnabled != true)
                        {
                            Title = "Configuração";
                            TypedMessage = "Parâmetro 'Comanda/Mesa' não habilitado e Pos configurado como garçon eletrônico." +
                                           "Modifique o cadastro!";
                            ApplicationError = true;
                            IsLoading = false;
                            return;
                        }
                        if (OperationState.Company.Parameterization == null)
                        {
                            Title = "Empresa - Cadastro Base";
                            TypedMessage = "Informações da Empresa não foram carregadas." +
                                           "Verifique o conexão!";
                            ApplicationError = true;
                            IsLoading = false;
                            return;
                        }
                        // The sale-related checks below run only when order checks are not enabled
                        // for the company.
                        if (OperationState.Company.Parameterization?.IsOrderCheckEnabled != true)
                        {
                            if (OperationState.CurrentCollaborator.CanSell != true)
                            {
                                Title = "PDV - Cadastro Base";
                                TypedMessage = "colaborador sem permissão de venda." +
                                               "Verifique o cadastro!";
                                ApplicationError = true;
                                IsLoading = false;
                                return;
                            }
                            // Stops the login unless movement types, payment forms, payment groups
                            // and company parameterization are all loaded.
                            if (!ChecksOperationStateFullLoaded())
                            {
                                Title = "PDV - Configurações";
                                TypedMessage = "Informações necessárias não foram carregadas. Verifique a conexão!";
                                ApplicationError = true;
                                IsLoading = false;
                                return;
                            }
                            // Requires a payment form named "DINHEIRO" in any case whose first
                            // group id appears in PaymentGroups. If none matches, or PaymentForms
                            // is null, setup is reported as incomplete.
                            var moneyForm = OperationState.PaymentForms?.FirstOrDefault(n =>
                                n.Name.ToUpper() == "DINHEIRO" && n.Groups != null);
                            var containsGroup = OperationState.PaymentGroups?.Any(n =>
                                n.Id == moneyForm?.Groups?.FirstOrDefault()?.PaymentFormGroupId) == true;
                            if (!containsGroup || OperationState.PaymentForms == null)
                            {
                                Title = "PDV - Configurações";
                                TypedMessage = "Verifique o cadastro da forma de pagamento 'Dinheiro' marque as opções 'ativa' e 'mostrar no PDV'";
                                ApplicationError = true;
                                IsLoading = false;
                                return;
                            }
                            // This warning is raised only while WarningMessage is empty. After the
                            // user confirms, ExecuteConfirmWarningCommand reruns this method with
                            // the message still set, so the second pass goes past it.
                            if (OperationState.Pos.IsSatDeviceInstalled != true && 
                                OperationState.Pos.IsNfceInstalled != true && 
                                OperationState.Pos.IsDraberixServiceInstalled != true && 
                                string.IsNullOrEmpty(WarningMessage) &&
                                !OperationState.PosOnlyOrderCheck)
                            { 
                                IsLoading = false;
                                WarningAlert = true;
                                WarningMessage = "Este POS não possui SAT / NFC-e configurado, uso restrito para empresas sem a obrigatoriedade de emissão de documentos fiscais.\n O estabelecimento é responsável de forma irrevogável pelo uso.";
                                return;
                            }
                            // The "Colaborador sem permissão" text check plays the same role, so
                            // that warning is also shown once per message before the login
                            // continues.
                            if (WarningMessage?.Contains("Colaborador sem permissão") != true && OperationState.PosOnlyOrderCheck && OperationState.CurrentCollaborator.CanSell == false)
                            {
                                IsLoading = false;
                                WarningAlert = true;
                                WarningMessage = "Colaborador sem permissão para Venda!\n POS funcionará no modo Garçom Eletrônico.";
                                return;
                            }
                        }
                        // The printer service is registered only while the POS is not yet
                        // initialized.
                        if (!OperationState.PosInitialized)
                        {
                            SetPrinterDevice();
                        }
                        // Permission logging runs on a pool thread. Because of
                        // ConfigureAwait(false), the steps that follow may continue off the main
                        // thread.
                        await Task.Run(() =>
                        {
                            _logService.LogOperatorPermission("CanInitialize",
                                OperationState.Pos.Code,
                                OperationState.CurrentCollaborator.OperatorLogin);
                        }).ConfigureAwait(false);

                        CheckOpeningDate();
                        OperationState.ApiDisconnected = false;
                        ApplicationError = false;
                        IsLoading = true;
                        await Task.Delay(5);
                        // Order mode is derived from the current status just before the cart
                        // screen receives the state.
                        OperationState.IsOrderMode = OperationState.Status == OperationStateStatus.CartOrder;
                        // The field stays true only for the duration of the navigation call and
                        // goes back to false once it returns.
                        _viewModelInitialize = true;
                        await _navigationService.Navigate<CartViewModel, OperationStateModel>(OperationState);
                        _viewModelInitialize = false;
                    }
                    else
                    {
                        // Wrong password: the invalid-login state is shown, and when online the
                        // collaborator list is refetched so a later attempt uses current
                        // passwords.
                        HyperlinkMessageAlert = false;
                        HasInvalidLogin = true;
                        WarningAlert = false;
                        IsLoading = false;
                        if (await _connectivityService.IsConnected().ConfigureAwait(false))
                        {
                            var operators = await _collaboratorService
                                .GetAllCollaborators(OperationState.Company.SimplifiedId ?? 0, null)
                                .ConfigureAwait(false);
                            if (operators != null)
                                OperationState.Collaborators = operators.ToList();
                            await Task.Delay(5);
                        }
                    }
                }
                else
                {
                    // Unknown login takes the same path as a wrong password, refetching
                    // collaborators when connected.
                    HyperlinkMessageAlert = false;
                    HasInvalidLogin = true;
                    WarningAlert = false;
                    IsLoading = false;
                    if (await _connectivityService.IsConnected().ConfigureAwait(false))
                    {
                        var operators = await _collaboratorService
                            .GetAllCollaborators(OperationState.Company.SimplifiedId ?? 0, null)
                            .ConfigureAwait(false);
                        if (operators != null)
                            OperationState.Collaborators = operators.ToList();
                    }
                }
                // Reached only by paths that did not return early, so a warning raised above stays
                // visible.
                WarningAlert = false;
            }
            catch (Exception e)
            {
                HyperlinkMessageAlert = false;
                WarningAlert = false;
                ApplicationError = false;
                IsLoading = false;
                _logService.LogException(e, OperationState.Pos.Code, "LoginViewModel.ExecuteDoLoginCommand()");
            }
        }
        /// <summary>
        /// Also updates DoLoginEnable as a side effect, so each CanExecute call keeps the bound
        /// flag in step with the command.
        /// </summary>
        private bool CanExecuteDoLoginCommand()
        {
            DoLoginEnable = !string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password);
            return DoLoginEnable;
        }
        /// <summary>
        /// Picks the action from the text of the current warning, testing substrings in a fixed
        /// order. The texts set elsewhere must contain these substrings exactly, because
        /// string.Contains compares ordinally.
        /// </summary>
        private async Task ExecuteConfirmWarningCommand()
        {
            if (WarningMessage.Contains("Ultima Transação TEF não foi efetuada"))
            {
                IsLoading = false;
                WarningAlert = false;
                WarningMessage = "";
                await Task.Delay(100);
                return;
            }
            // While still offline after the ten-day limit, the warning stays open: a one-second
            // busy pulse is shown and the user has to confirm again.
            if (!await _connectivityService.IsConnected() &&
                WarningMessage.Contains("Tempo limite de 10 dias sem conexão atingido"))
            {
                IsLoading = true;
                await Task.Delay(1000);
                IsLoading = false;
                return;
            }

            // Once connectivity is back, the ten-day warning is simply dismissed.
            if (WarningMessage.Contains("Tempo limite de 10 dias sem conexão atingido"))
            {
                IsLoading = false;
                WarningAlert = false;
                WarningMessage = "";
                return;
            }
            // Starts the WebView runtime install, then keeps the screen busy for 30 seconds so the
            // setup can run before a login is tried.
            if (WarningMessage.Contains("Para visualização da Central de pedidos"))
            {
                await _webViewInstallService.InstallWebViewRuntime();
                IsLoading = true;
                WarningAlert = false;
                WarningMessage = "";
                await Task.Delay(30000);
                IsLoading = false;
                return;
            }
            // A null Collaborators list does not count as empty here, since a lifted comparison
            // with null is false, so that case falls through to the login retry.
            if (OperationState.Collaborators?.Count <= 0)
            {
                var operators = await _collaboratorService.GetAllCollaborators(
                    _operationState.Company.SimplifiedId ?? 0, null);
                if (operators != null)
                {
                    var operatorsList = operators.ToList();
                    if (operatorsList.Any())
                    {
                        // Refetched operators go into Operators, which the next login attempt
                        // reads after its wait loop.
                        operatorsList.ToList().ForEach(Operators.Add);
                        IsLoading = false;
                        WarningAlert = false;
                        WarningMessage = "";
                        await Task.Delay(100);
                        return;
                    }
                }

                // No operators could be loaded, so the hyperlink alert is shown instead of
                // retrying the login.
                HyperlinkMessageAlert = true;
                IsLoading = false;
                return;                
            }
            
            // Any other warning, including the fiscal-device and permission ones, counts as
            // accepted and the login is retried with the message still set.
            IsLoading = true;
            await Task.Delay(5);
            await ExecuteDoLoginCommand();
            IsLoading = false;
        }
        /// <summary>
        /// Clears the busy indicator that Prepare turned on, once the view is on screen.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            IsLoading = false;     
        }
        /// <summary>
        /// Runs before Initialize. It stores the shared state, stamps the POS version from the
        /// executing assembly, and starts the collaborator fetch with this instance as observer.
        /// Results arrive later through OnNext.
        /// </summary>
        public override void Prepare(OperationStateModel parameter)
        {
            HyperlinkMessageAlert = false;
            HyperlinkAppStoreIsVisible = false;
            HyperlinkPlatformIsVisible = false;
            IsLoading = true;
            Task.Delay(5);
            OperationState = parameter;
            // The current time is formatted with pt-BR culture and upper-cased for display.
            CurrentTime = DateTime.Now.ToString(new CultureInfo("pt-BR")).ToUpper();
            OperationState.Pos.PosVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            PosIsNotLinkedOrLoginError = false;
            _collaboratorService.GetAllCollaborators(OperationState.Company.SimplifiedId ?? 0, this);
        }
        /// <summary>
        /// Replaces Operators with the received list and copies it into
        /// OperationState.Collaborators, so both hold the same operators; then ends the busy state.
        /// </summary>
        private void LoadOperators(IEnumerable<CollaboratorModel> operators)
        {
            Operators?.Clear();
            operators.ToList().ForEach(Operators.Add);
            OperationState.Collaborators = Operators?.ToList();
            IsLoading = false;
        }
        /// <summary>
        /// Sets the platform name, enforces the offline limit, loads cloud data and sync, builds
        /// the order-check API address and handles reprocessing. It returns early when no
        /// collaborators exist or the WebView must be installed.
        /// </summary>
        public override async Task Initialize()
        {
            Platform = Environment.OSVersion.ToString();
            // On Windows a fixed client name is used; elsewhere the process command line becomes
            // the platform name.
            if (Platform.ToLower().Contains("microsoft windows")) Platform = "Draberix.Solus.Pdv.Client.Wpf";
            else Platform = Environment.CommandLine;
            OperationState.PlatformName = Platform;
            if (!await _connectivityService.IsConnected())
            {
                // A last-connection time more than two years old, such as an unset default, is
                // reset to now so the ten-day check does not fire at once.
                if (OperationState.LastConnectionDateTime < DateTime.Now.AddYears(-2))
                {
                    OperationState.LastConnectionDateTime = DateTime.Now;
                }
                // Example: a last connection eleven days ago plus ten days is still before now, so
                // the warning appears; one nine days ago does not trigger it.
                if (OperationState.LastConnectionDateTime.AddDays(10) < DateTime.Now)
                {
                    IsLoading = false;
                    WarningAlert = true;
                    WarningMessage = "Tempo Limite de 10 dias sem conexão atingido...\n Verifique sua conexão e pressione 'OK' para tentar novamente";
                    Task.Delay(500);
                }
            }
            else
            {
                OperationState.LastConnectionDateTime = DateTime.Now;
            }
            // Cloud data is refreshed here only when a collaborator is already set in the state.
            if (OperationState.CurrentCollaborator != null)
            {
                await FillDataCloud().ConfigureAwait(false);
            }
            await Task.Run(() => StartSync()).ConfigureAwait(false);
            
            // With the local flag set, a fixed local service address is used. Otherwise the
            // configured address is used as is when it already contains "5005", and gets ":5005"
            // appended when it does not.
            if(OperationState.Company.Parameterization?.OrderCheckApiUrl != null)
            {
                OperationState.UrlOrderCheckApi = _operationState.IsLocalOrderCheckService
                    ? "http://localhost:5005"
                    : OperationState.Company.Parameterization.OrderCheckApiUrl.Contains("5005")
                        ? OperationState.Company.Parameterization.OrderCheckApiUrl
                        : OperationState.Company.Parameterization.OrderCheckApiUrl + ":5005";
            }
                
            // The flag is cleared before reprocessing starts. StartSync above skips syncing while
            // the flag is set, so no sync ran in this pass.
            if (OperationState.ReprocessingSales)
            {
                OperationState.ReprocessingSales = false;
                await Task.Run(() => _filesJobService.ReprocessingSales().ConfigureAwait(false)).ConfigureAwait(false);
                await Task.Run(() => _filesJobService.ReprocessingCashierClosures(OperationState.Company.SimplifiedId
                                        ?? 0,
                        OperationState.Pos.IntCode ?? 0)
                    .ConfigureAwait(false)).ConfigureAwait(false);
            }
            // With no collaborators, the hyperlink and warning alerts are shown and the WebView
            // check is skipped.
            if (OperationState.Collaborators?.Count <= 0)
            {
                HyperlinkMessageAlert = true;
                WarningAlert = true;
                IsLoading = false;
                return;
            }
            if (OperationState.Company.OrderCenterConfig != null && OperationState.Company.OrderCenterConfig.IsEnabled)
            {
                try
                {
                    // A failure while checking the WebView install is logged, and loading then
                    // finishes as if it were installed.
                    if (!_webViewInstallService.WebViewIsInstalled())
                    {
                        WarningAlert = true;
                        WarningMessage = " Detectamos que sua Central de pedidos está habilitada. \n Para visualização da Central de pedidos neste POS, precisaremos instalar/Atualizar o Microsoft.WebView! \n É rapido , basta seguir o Setup e logo após, realizar o login do colaborador";
                        IsLoading = false;
                        return;
                    }
                }
                catch (Exception e)
                {
                    _logService.LogException(e, OperationState.Pos.Code, "_webViewInstallService.WebViewIsInstalled");
                }
            }
            IsLoading = false;            
        }
        public void OnCompleted()
        {
        }
        public void OnError(Exception error)
        {
        }
        /// <summary>
        /// Service callbacks may arrive on any thread, so the list is applied on the main thread,
        /// where the bound collection is changed.
        /// </summary>
        public void OnNext(IEnumerable<CollaboratorModel> value)
        {
            Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
            {
                LoadOperators(value);
            });
        }
        /// <summary>
        /// Reloads cloud data only when part of the required state is missing, then retries the
        /// login.
        /// </summary>
        private async Task ExecuteConfirmMessageBoxCommand()
        {
            if (!ChecksOperationStateFullLoaded())
            {
                await FillDataCloud();
            }
            IsLoading = true;
            await Task.Delay(5);
            await ExecuteDoLoginCommand();
            IsLoading = false;            
        }
        /// <summary>
        /// Clearing Username also disables DoLoginCommand through the setter's CanExecute refresh.
        /// </summary>
        private async Task ExecuteCancellationMessageBoxCommand()
        {
            IsLoading = true;
            await Task.Delay(5);
            Username = string.Empty;
            IsLoading = false;
            ApplicationError = false;
        }
        /// <summary>
        /// Syncs only when connected, not marked API-disconnected and not reprocessing sales.
        /// Missing ids are passed as Guid.Empty or 0.
        /// </summary>
        public async Task StartSync()
        {
            if (await _connectivityService.IsConnected() &&
                !OperationState.ApiDisconnected && !OperationState.ReprocessingSales)
            {
                await _syncManagerService.RunSyncManager(OperationState.Company.Id ?? Guid.Empty,
                    OperationState.Company.SimplifiedId ?? 0,
                    true, false, OperationState.Pos.IsNfceInstalled == true,
                    OperationState.Pos.IntCode ?? 0).ConfigureAwait(false);
            }
        }
        /// <summary>
        /// Flags balancing when an open cashier was opened before today's midnight. Example: opened
        /// the previous day at 22:00, today's date at 00:00 is later, so balancing is required;
        /// opened today at 08:00 it is not.
        /// </summary>
        private void CheckOpeningDate()
        {
            if (OperationState.CurrentCashierOpening != null && OperationState.CurrentCashierOpening.Status == CashierOpeningModel.CashierStatus.Open)
            {
                DateTime currentDate = DateTime.Now.Date;
                DateTime openingDate = OperationState.CurrentCashierOpening.OpeningDateTime;
                OperationState.CurrentCashierOpening.CashierBalancingRequired = currentDate > openingDate;
            }
        }
        /// <summary>
        /// The login path and the confirm command both rely on this test before treating the state
        /// as usable.
        /// </summary>
        private bool ChecksOperationStateFullLoaded()
        {
            return OperationState.MovementTypes != null &&
                   OperationState.PaymentForms != null &&
                   OperationState.PaymentGroups != null &&
                   OperationState.Company.Parameterization != null;
        }
        /// <summary>
        /// Builds the printer setup from the POS's printer id, or passes null when no printer is
        /// installed. It registers the result as the IPrinterService singleton, so later resolves
        /// get this instance.
        /// </summary>
        private void SetPrinterDevice()
        {
            var printerInjectionService = Mvx.IoCProvider.Resolve<IPrinterInjectionService>();
            var printerInjectionModel = printerInjectionService.PrinterConfiguration(
                OperationState.Pos.IsPrinterInstalled, OperationState.Pos.IsPrinterInstalled
                    ? OperationState.PrinterModels?.FirstOrDefault(n => n.Id == OperationState.Pos.PrinterId)
                    : null);
            Mvx.IoCProvider.RegisterSingleton<IPrinterService>(printerInjectionModel);
        }
        /// <summary>
        /// The company is fetched first, and only when online. The other lists load one after
        /// another on pool threads, each keyed by the company's SimplifiedId.
        /// </summary>
        private async Task FillDataCloud()
        {
            if(await _connectivityService.IsConnected()) await FillCompany();
            await Task.Run(() => FillMovementTypes()).ConfigureAwait(false);
            await Task.Run(() => FillPrinters()).ConfigureAwait(false);
            await Task.Run(() => FillPaymentForms()).ConfigureAwait(false);
            await Task.Run(() => FillPaymentGroups()).ConfigureAwait(false);
            await Task.Run(() => FillPaymentTerms()).ConfigureAwait(false);
            await Task.Run(() => FillOperationReasons()).ConfigureAwait(false);
        }
        private async Task FillCompany()
        {
            var company = await _companyService.GetCompany(OperationState.Company.Id ?? Guid.Empty); 
            // Keeps the current company when the fetched one has no parameterization, so an
            // incomplete reply does not erase loaded settings.
            OperationState.Company = company.Parameterization != null ? company : OperationState.Company;
        }
        private async Task FillPaymentForms()
        {
            // Like the other Fill methods, it reads the service task through Result, which blocks
            // until the call completes. An empty or null reply keeps the previous list.
            var paymentFormsTask = _paymentService.GetAllPaymentForms(OperationState.Company.SimplifiedId ?? 0);
            await Task.Factory.StartNew(() => paymentFormsTask);

            OperationState.PaymentForms = paymentFormsTask.Result?.ToList().Count > 0 
                ? paymentFormsTask.Result?.ToList() 
                : OperationState.PaymentForms;

            // Keeps only forms with at least one group, sorted by name, and then refills the
            // existing list in place. The filtered copy is taken before Clear, so clearing does
            // not lose it.
            var itens = OperationState.PaymentForms
                .Where(n => n.Groups != null && n.Groups?.Count() > 0)
                .OrderBy(x => x.Name).ToList();
            
            OperationState.PaymentForms?.Clear();
            itens.ForEach(OperationState.PaymentForms.Add);
        }
        private async Task FillPaymentGroups()
        {
            var paymentGroupsTask = _paymentService.GetPaymentGroups(OperationState.Company.SimplifiedId ?? 0);
            await Task.Factory.StartNew(() => paymentGroupsTask);
            
            // Example: a reply with zero groups leaves the earlier PaymentGroups untouched.
            OperationState.PaymentGroups = paymentGroupsTask.Result?.ToList().Count > 0 
                ? paymentGroupsTask.Result?.ToList() 
                : OperationState.PaymentGroups;
        }
        private async Task FillPaymentTerms()
        {
            var paymentTermsTask = _paymentService.GetPaymentTerms(OperationState.Company.SimplifiedId ?? 0);
            await Task.Factory.StartNew(() => paymentTermsTask);
            
            OperationState.PaymentTerms = paymentTermsTask.Result?.ToList().Count > 0 
                ? paymentTermsTask.Result?.ToList() 
                : OperationState.PaymentTerms;
        }
        private async Task FillMovementTypes()
        {
            var movementTypeTask = _movementTypeService.GetMovementTypes(OperationState.Company.SimplifiedId ?? 0);
            await Task.Factory.StartNew(() => movementTypeTask);
            
            OperationState.MovementTypes = movementTypeTask.Result?.ToList().Count > 0 
                ? movementTypeTask.Result?.ToList() 
                : OperationState.MovementTypes;
        }
        private async Task FillPrinters()
        {
            var printersTask = _printerModelService.GetPrinters(_operationState.Company.SimplifiedId ?? 0, null);
            await Task.Factory.StartNew(() => printersTask);
            
            OperationState.PrinterModels = printersTask.Result?.ToList().Count > 0 
                ? printersTask.Result?.ToList() 
                : OperationState.PrinterModels;
            
            // Remote printers are the models whose type name contains ETHERNET, WINDOWS or LOCAL
            // in any case, sorted by name.
            if (OperationState.PrinterModels != null)
                OperationState.RemotePrinters = OperationState.PrinterModels
                    .Where(n => n.PrinterTypeName.ToUpper().Contains("ETHERNET") ||
                                 n.PrinterTypeName.ToUpper().Contains("WINDOWS") || 
                                 n.PrinterTypeName.ToUpper().Contains("LOCAL"))
                    .OrderBy(n => n.Name).ToList();           
        }
        private async Task FillOperationReasons()
        {
            var operationReasonTask = _operationReasonService.GetAllOperationReason(OperationState.Company.SimplifiedId ?? 0, null);
            await Task.Factory.StartNew(() => operationReasonTask);
            
            // Operation reasons follow the same keep-previous-on-empty rule as the other lists.
            OperationState.OperationReasons = operationReasonTask.Result?.ToList().Count > 0 
                ? operationReasonTask.Result?.ToList() 
                : OperationState.OperationReasons;
        }
    }
}
