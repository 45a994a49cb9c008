/*
 * Decides where the point-of-sale app goes when the main screen appears: to operator login, to
 * administrator login, or to a warning that waits for the user. CheckLogin loads the saved
 * operation state. CheckPosBind then confirms that the bound terminal still exists on the server
 * and refreshes company and terminal data, or falls back to an offline grace period through
 * CheckLastDateConnection. When the TEF payment mode is configured, TefServiceAvailable starts the
 * payment service and pin pad before navigation. ConfirmWarningCommand reruns CheckLogin, and
 * 401/403 failures go through PosUnlinked to administrator login.
 */
using System;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using Newtonsoft.Json;
using MvvmCross;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using MvvmCross.ViewModels;
using Draberix.Solus.Pdv.Core.Validators;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public class MainViewModel : BaseViewModel
    {
        private readonly IOperationStateService _operationStateService;
        private readonly ICompanyService _companyService;
        private readonly IEncryptionValidator _encryptionValidator;
        private readonly IConnectivityService _connectivityService;
        private readonly ILogService _logService;
        private readonly IPasswordService _passwordService;
        private readonly IApiConnectService _apiConnectService;
        private readonly ISaleService _saleService;
        private readonly IBackupService _backupService;

        private OperationStateModel _operationState;
        private string _msgErrorPos;

        private bool _posIsNotLinkedOrLoginError;

        private bool _warningAlert;
        private string _warningMessage;
        private bool _hyperlinkMessageAlert;

        private bool _hyperlinkAppStoreIsVisible;
        private bool _hyperlinkPlatformIsVisible;

        private readonly IPaymentBaseService _paymentBaseService;

        /// <summary>
        /// Only assigns the services and command, except on Windows, where the process may end
        /// itself.
        /// </summary>
        public MainViewModel(IOperationStateService operationStateService, IMvxLogProvider logFactory,
            IMvxNavigationService navigationService, ICompanyService companyService,
            IEncryptionValidator encryptionValidator, IConnectivityService connectivityService, ILogService logService,
            IPasswordService passwordService, IPaymentBaseService paymentBaseService, IApiConnectService apiConnectService, ISaleService saleService, IBackupService backupService) : base(
            logFactory, navigationService)
        {
            _operationStateService = operationStateService;
            _companyService = companyService;
            _encryptionValidator = encryptionValidator;
            _connectivityService = connectivityService;
            _logService = logService;
            _passwordService = passwordService;
            _apiConnectService = apiConnectService;
            _saleService = saleService;
            _backupService = backupService;

            ConfirmWarningCommand = new MvxCommand(ExecuteConfirmWarningCommand);

            HyperlinkAppStoreIsVisible = false;
            HyperlinkPlatformIsVisible = false;

            _paymentBaseService = paymentBaseService;

            Platform = Environment.OSVersion.ToString();
            // On Windows, if another process with this process's name is already running, this
            // instance kills itself, so only one copy of the app stays open.
            if (Platform.ToLower().Contains("microsoft windows") && Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1) {
                Task.Delay(100);
                Process.GetCurrentProcess().Kill();
            }
        }

        public MvxCommand ConfirmWarningCommand { get; }

        public OperationStateModel OperationState
        {
            get => _operationState;
            set => SetProperty(ref _operationState, value);
        }

        /// <summary>
        /// Holds the OS version string; the "microsoft windows" tests on it gate both the
        /// single-instance check and the TEF warning in CheckLogin.
        /// </summary>
        private string Platform { get; set; }

        public string MsgErrorPos
        {
            get => _msgErrorPos;
            set => SetProperty(ref _msgErrorPos, value);
        }

        public bool PosIsNotLinkedOrLoginError
        {
            get => _posIsNotLinkedOrLoginError;
            set => SetProperty(ref _posIsNotLinkedOrLoginError, value);
        }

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

        public bool HyperlinkMessageAlert
        {
            get => _hyperlinkMessageAlert;
            set
            {
                SetProperty(ref _hyperlinkMessageAlert, value);
                RaisePropertyChanged(() => HyperlinkMessageAlert);
            }
        }


        public bool WarningAlert
        {
            get => _warningAlert;
            set => SetProperty(ref _warningAlert, value);
        }

        public string WarningMessage
        {
            get => _warningMessage;
            set => SetProperty(ref _warningMessage, value);
        }


        private string _message;

        public string Message
        {
            get => _message;
            set
            {
                SetProperty(ref _message, value);
                RaisePropertyChanged(() => Message);
            }
        }


        private string _platformName;

        /// <summary>
        /// Runs the login check only while no state is held, so a state restored by
        /// ReloadFromBundle skips it.
        /// </summary>
        public override async void ViewAppearing()
        {
            if (OperationState is null)
            {
                await CheckLogin();
            }
        }

        public override void ViewDisappearing()
        {
        }

        /// <summary>
        /// Bound to the warning's OK button; a rerun reuses the state already in memory while
        /// WarningMessage is non-empty.
        /// </summary>
        private async void ExecuteConfirmWarningCommand()
        {
            await CheckLogin();

        }

        /// <summary>
        /// Every path ends on another screen, a visible warning, or the unlink message; exceptions
        /// are caught here, including the 401/403 ones rethrown by CheckPosBind.
        /// </summary>
        public async Task CheckLogin()
        {
            try
            {
                IsLoading = true;

                // Yields briefly before the loading work starts.
                await Task.Delay(5);

                // A warning from an earlier attempt means the state is already loaded, so
                // reloading and deleting sale files are skipped on retries.
                if (string.IsNullOrEmpty(WarningMessage))
                {
                    // Writes the backing field directly, so no change notification is raised for
                    // OperationState here.
                    _operationState = await _operationStateService.LoadOperationState();

                    // Deletes sale files on the thread pool; ConfigureAwait(false) lets the rest
                    // of the method continue off the calling context.
                    await Task.Run(() => _saleService.DeleteSaleFiles()).ConfigureAwait(false);
                }

                if (_operationState != null)
                {
                    // Resets per-start flags before the terminal and TEF checks fill them again.
                    _operationState.PosInitialized = false;
                    _operationState.TefServerErrorMessage = null;
                    _operationState.PlatformName = _platformName;
                    
                    if (await CheckPosBind())
                    {
                        WarningAlert = false;

                        // After the user confirms the TEF warning, whose text contains "TEF", the
                        // check is skipped and login continues with TEF off.
                        if(string.IsNullOrEmpty(WarningMessage) || !WarningMessage.Contains("TEF"))
                        {
                            // TEF is on only when three conditions hold: the company's payment
                            // configs include the named mode, the terminal is marked as
                            // configured, and the terminal's own mode name matches. If the
                            // terminal has the mode but the company list lacks it, the result is
                            // false.
                            OperationState.TefIsEnabled = OperationState.Company.Parameterization.PaymentModeConfigs != null &&
                                                          OperationState.Company.Parameterization.PaymentModeConfigs.Any(n => n.PaymentModeName.ToUpper() == "SITEF") &&
                                                          (OperationState.Pos.IsPaymentModeConfigured ?? false) && OperationState.Pos.PaymentModeName.ToUpper() == "SITEF";

                            // Short-circuits, so TefServiceAvailable runs only when TEF is on. A
                            // failed check stops navigation only on Windows; other platforms go on
                            // to operator login with TEF disabled.
                            if (OperationState.TefIsEnabled && !await TefServiceAvailable().ConfigureAwait(false) && Platform.ToLower().Contains("microsoft windows"))
                            {
                                WarningAlert = true;
                                IsLoading = false;
                                WarningMessage = OperationState.TefServerErrorMessage + "\n" +
                                                 " As formas de pagamento que utilizam TEF estarão desabilitadas!";
                                await Task.Delay(5);
                                return;
                            }
                        }

                        await NavigationService.Navigate<OperatorLoginViewModel, OperationStateModel>(_operationState);
                        return;
                    }
                    // Keeps the screen when a warning or the unlink message is showing, so the
                    // user sees it instead of being redirected.
                    if (WarningAlert || PosIsNotLinkedOrLoginError)
                    {
                        return;
                    }
                    WarningAlert = false;
                    await NavigationService.Navigate<AdministratorLoginViewModel, OperationStateModel>(_operationState);
                    return;
                }

                // No saved state: starts administrator login with a new, empty state.
                await NavigationService.Navigate<AdministratorLoginViewModel, OperationStateModel>(new OperationStateModel());
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, OperationState?.Pos?.Code, "LoginViewModel.CheckPosBind()");
                // A 401 message is reported as an unlinked terminal and a 403 as an authentication
                // error; both clear the bind id.
                if (ex.Message.Contains("401 (Unauthorized)") || ex.Message.Contains("403"))
                {
                    await PosUnlinked(ex.Message.Contains("401 (Unauthorized)"), false).ConfigureAwait(false);
                    return;
                }
                // Any other failure counts as offline: the state is marked disconnected and
                // operator login opens anyway.
                if (_operationState != null)
                {
                    _operationState.ApiDisconnected = true;
                }

                await NavigationService.Navigate<OperatorLoginViewModel, OperationStateModel>(_operationState);

            }
        }

        /// <summary>
        /// Returns true when the server still lists the bound terminal, or when offline and within
        /// the eight-day grace. A missing bind id clears Pos and returns false.
        /// </summary>
        private async Task<bool> CheckPosBind()
        {
            try
            {
                if (_operationState.Pos?.BindedPosId != null)
                {
                    if (await _connectivityService.IsConnected())
                    {
                        // Any non-null result is checked first for authorization, then for
                        // connectivity. A null result skips both checks and keeps the cached
                        // company.
                        var apiUnauthorized = await _apiConnectService.ApiIsConnectedAndAuthorized(_operationState.Company.Id ?? Guid.Empty).ConfigureAwait(false);

                        if(apiUnauthorized != null)
                        {
                            if (apiUnauthorized.Unauthorized)
                            {
                                await PosUnlinked(true, false).ConfigureAwait(false);
                                return false;
                            } 

                            // Reachable but not connected: within the grace period, the online
                            // refresh below still runs.
                            if (!apiUnauthorized.Connected)
                            {
                                await Task.Delay(10);
                                if (!CheckLastDateConnection()) return false;
                            }
                        }

                        // The server's company data replaces the cached copy when present. The
                        // current time becomes the last connection time that
                        // CheckLastDateConnection measures from.
                        _operationState.Company = apiUnauthorized?.CompanyData ?? _operationState.Company;
                         _operationState.LastConnectionDateTime =  DateTime.Now; 

                        // A missing SimplifiedId is sent as 0.
                        var posList = (await _companyService
                            .GetAllPosLinked(OperationState.Company.SimplifiedId ?? 0))?.ToList();

                        var pdv = posList?.FirstOrDefault(n => n.BindedPosId == _operationState.Pos.BindedPosId);

                        // The bound terminal is no longer in the server list: shows a retry
                        // warning and returns false.
                        if (pdv is null)
                        {
                            WarningAlert = true;
                            IsLoading = false;
                            WarningMessage = "Foi detectado um problema ao acessar cadastro do POS..." + "\n" +
                                             " Verifique seu cadastro e pressione 'OK' para tentar novamente";
                            await Task.Delay(5);
                            return false;
                        }

                        // Starts a backup on the thread pool, passing true, before the terminal
                        // data is replaced.
                        await Task.Run(() => _backupService.ExecuteBackup(true).ConfigureAwait(false));

                        // The server copy's activation code is decrypted in place, so the stored
                        // Pos below holds the plain value.
                        if (pdv.SatDeviceActivationCode != null)
                        {
                            pdv.SatDeviceActivationCode = _encryptionValidator
                                .DecryptString(pdv.SatDeviceActivationCode, null);
                        }

                        // Compares the local and server password configurations; when
                        // CheckPasswords returns true, the list of used passwords starts again
                        // empty.
                        if (await _passwordService.CheckPasswords(_operationState.Pos.PasswordConfig, pdv.PasswordConfig))
                        {
                            _operationState.PasswordsUsed = new List<int>();
                        }

                        _operationState.Pos = pdv;
                        // True only with exactly one linked terminal and order checking enabled.
                        // For example, one terminal with the flag on gives true, and two terminals
                        // give false.
                        _operationState.IsLocalOrderCheckService = posList.Count() == 1 &&
                                                                   (_operationState.Company.Parameterization
                                                                        ?.IsOrderCheckEnabled ?? false);
                        // Counts only terminals that are not waiter terminals. For example, if the
                        // list holds cashier A and waiter B and the bound terminal is A, the
                        // result is true; if it is B, the result is false.
                        _operationState.SinglePosEnabled = posList.Count(n => !n.IsPosWaiter) == 1 && !pdv.IsPosWaiter;
                    }
                    else
                    {
                        // No network: the result depends only on how long ago the last connection
                        // was.
                        await Task.Delay(10);
                        return CheckLastDateConnection();
                    }
                }
                else
                {
                    _operationState.Pos = null;
                }

                return _operationState.Pos != null;
            }
            catch (Exception e)
            {
                _logService.LogException(e, OperationState?.Pos?.Code, "MainViewModel.CheckPosBind()");
                // Authorization errors go up to CheckLogin's catch, which shows the unlink
                // message; anything else falls back to the grace check.
                if (e.Message.Contains("401 (Unauthorized)") || e.Message.Contains("403"))
                {
                    throw;
                }

                return CheckLastDateConnection();
            }
        }

        /// <summary>
        /// Checks the flags in order: deadline first, then unlink, then authentication error. Every
        /// branch clears the login service's bind id.
        /// </summary>
        private async Task PosUnlinked(bool posUnlinked, bool deadlineForConnection)
        {
            if (deadlineForConnection)
            {
                MsgErrorPos = "Tempo Limite de 72 horas sem conexão atingido...";
                Mvx.IoCProvider.Resolve<ILoginService>().PosBindId = null;
            }
            else if (posUnlinked)
            {
                MsgErrorPos = "POS Desvinculado.Redirecionando...";
                Mvx.IoCProvider.Resolve<ILoginService>().PosBindId = null;
            }
            else
            {
                MsgErrorPos = "Erro de autenticação.Redirecionando...";
                Mvx.IoCProvider.Resolve<ILoginService>().PosBindId = null;
            }

            IsLoading = false;
            // CheckLogin reads this flag to stay on the screen; Prepare resets it.
            PosIsNotLinkedOrLoginError = true;
            // Leaves the message on screen for four seconds before redirecting to administrator
            // login.
            await Task.Delay(4000);
            await NavigationService.Navigate<AdministratorLoginViewModel, OperationStateModel>(_operationState);
        }

        /// <summary>
        /// Shows a warning and returns false once more than eight days have passed since the last
        /// connection. For example, 10 days ago gives false with the warning, and 5 days ago gives
        /// true.
        /// </summary>
        private bool CheckLastDateConnection()
        {
            // A timestamp older than two years, such as the default DateTime value, is reset to
            // now, so an unset date starts the grace period instead of failing at once.
            if (OperationState.LastConnectionDateTime < DateTime.Now.AddYears(-2)) OperationState.LastConnectionDateTime = DateTime.Now;

            if (OperationState.LastConnectionDateTime.AddDays(8) < DateTime.Now)
            {
                IsLoading = false;
                WarningAlert = true;
                WarningMessage = "Tempo Limite de 8 dias sem conexão atingido..." + "\n" +
                                 " Verifique sua conexão e pressione 'OK' para tentar novamente";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Assigns the backing field of PosIsNotLinkedOrLoginError directly, so that reset raises
        /// no change notification.
        /// </summary>
        public override void Prepare()
        {
            WarningAlert = false;
            _posIsNotLinkedOrLoginError = false;
        }

        /// <summary>
        /// Stores the state as JSON under "OperationState", marked as backgrounded. An empty model
        /// is created first, so a reload always finds a value.
        /// </summary>
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            OperationState = OperationState ?? new OperationStateModel();
            OperationState.PosIsBackground = true;
            bundle.Data["OperationState"] = JsonConvert.SerializeObject(OperationState);
        }

        /// <summary>
        /// Reads the same "OperationState" key, so the restored non-null state makes ViewAppearing
        /// skip CheckLogin.
        /// </summary>
        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            var stringOperationState = state.Data["OperationState"];
            OperationState = JsonConvert.DeserializeObject<OperationStateModel>(stringOperationState);
        }

        /// <summary>
        /// Returns false without any work when TEF is already off. Otherwise it checks the TEF
        /// list, starts the payment service, and probes the pin pad, switching TEF off and
        /// recording errors wherever a step fails.
        /// </summary>
        public async Task<bool> TefServiceAvailable()
        {
            if (OperationState.TefIsEnabled)
            {
                var paymentGroupsTef = OperationState.PaymentGroups.Where(n => (n.AllowTef ?? false)).ToList();

                await Task.Delay(5);

                // The TEF list check gets the pin pad port, 0 when unset, and the number of
                // payment groups that allow TEF. A failure shows a warning containing the
                // service's error and switches TEF off.
                if (! await _paymentBaseService.CheckListTef(OperationState.Pos.PinpadPort.GetValueOrDefault(), paymentGroupsTef.Count()))
                {

                    IsLoading = false;
                    WarningAlert = true;
                    WarningMessage = $"Falha no carregamento do Tef \n {_paymentBaseService.MessageError}";
                    OperationState.TefIsEnabled = false;
                }
                else
                {
                    var tefIP = OperationState.Company.Parameterization?.PaymentModeConfigs?.FirstOrDefault(n =>
                        n.PaymentModeName.ToLower().Contains("sitef"))?.Identifier;
                    // Converts the matching config's Identifier string to an int, or uses 0 when
                    // it is null or empty. A non-numeric value throws, and CheckLogin's catch then
                    // treats it as offline.
                    int identifier = !string.IsNullOrEmpty(tefIP)
                        ? Convert.ToInt32(OperationState.Company.Parameterization.PaymentModeConfigs.FirstOrDefault(n =>
                            n.PaymentModeName.ToLower().Contains("sitef")).Identifier)
                        : 0;
            
                    Message = "Conectando Servidor SITEF...";
                    var paymentResult = await _paymentBaseService.InitPaymentTef(OperationState.Company.SimplifiedId ?? 0,
                        OperationState.Company.DocumentNumber,
                        OperationState.Pos.Code, OperationState.Pos.PinpadPort.GetValueOrDefault(), OperationState.Company.Parameterization?.PaymentModeConfigs?.FirstOrDefault(n =>
                                n.PaymentModeName.ToLower().Contains("sitef"))?.IpAddress, identifier, true);

                    // In these service results, a code of 1 marks success.
                    if (paymentResult.ReturnMessage.Code == 1)
                    {
                        // The pin pad is probed only when a nonzero port is set; otherwise TEF
                        // stays on after a successful start.
                        if (OperationState.Pos.PinpadPort.HasValue && OperationState.Pos.PinpadPort.Value != 0)
                        {
                            Message = "Carregando configuração SITEF...";

                            Message = "Configurando PinPad...";
                            var pinpadVersion = await _paymentBaseService.CheckPinPad();

                            if (pinpadVersion.ReturnMessage.Code == 1)
                            {
                                Message = "Conectando PinPad...";
                                var pinpadInfo = await _paymentBaseService.GetPinPadInfo();

                                if (pinpadInfo.ReturnMessage.Code != 1)
                                {
                                    OperationState.TefServiceError = true;
                                    OperationState.TefServerErrorMessage += $"\n{pinpadInfo.ReturnMessage.Message}";
                                }

                                // TEF stays on only when the pin pad answers and the service
                                // reports its TEF server as available.
                                OperationState.TefIsEnabled =
                                    pinpadInfo.ReturnMessage.Code == 1 && _paymentBaseService.IsPaymentsTefServerAvailable;
                            }
                            else
                            {
                                OperationState.TefIsEnabled = false;
                            }

                            // The service's own error state and message are copied over whatever
                            // was recorded above.
                            OperationState.TefServiceError = _paymentBaseService.ServiceError;
                            OperationState.TefServerErrorMessage = _paymentBaseService.MessageError;
                        }
                    }
                    else
                    {
                        // Code is not 1 on this branch, so this always sets TEF off.
                        OperationState.TefIsEnabled = paymentResult.ReturnMessage.Code == 1 && _paymentBaseService.IsPaymentsTefServerAvailable;
                        OperationState.TefServiceError = true;
                        OperationState.TefServerErrorMessage = _paymentBaseService.MessageError;
                    }
                }
            }

            // Clears the status text shown during the TEF steps.
            Message = "";
            await Task.Delay(5);

            return OperationState.TefIsEnabled;
        }
    }
}
