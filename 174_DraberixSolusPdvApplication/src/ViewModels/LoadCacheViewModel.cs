/*
 * Loads the company's reference data into the OperationStateModel received on navigation, recovers
 * pending sales when needed, checks whether SITEF card payment (TEF) can be used, saves the state
 * and always ends by navigating to OperatorLoginViewModel. Prepare stores the model, and
 * Initialize then runs FillOutOperationState through LinkedPosVerification. FillOutOperationState
 * starts every fetch together with a timed title animation and copies the results into the state.
 * It then either renames fiscal files, when the company changed, or tries to restore sales from
 * local files or from the cloud. Messenger LoadingMessage events change the subtitle while this
 * runs, and TefServiceAvailable sets the TEF flags just before navigation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.Messages;
using Draberix.Payment.Application.Models;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Navigation;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public class LoadCacheViewModel : BaseViewModel<OperationStateModel>
    {
        #region Fields

        /// <summary>
        /// Service dependencies, each assigned once in the constructor and never replaced.
        /// </summary>
        private readonly IProductService _productService;
        private readonly IPosPaymentService _paymentService;
        private readonly ILoginService _loginService;
        private readonly IMovementTypeService _movementTypeService;
        private readonly IPromotionService _promotionService;
        private readonly IMvxNavigationService _navigationService;
        private readonly IPrinterModelService _printerModelService;
        private readonly IFiscalFilesJobService _fiscalFilesJobService;
        private readonly IServiceChargeService _serviceCharge;
        private readonly IOperationStateService _operationStateService;
        private readonly ILogService _logService;
        private readonly ICollaboratorService _collaboratorService;
        private readonly ISaleService _saleService;
        /// <summary>
        /// Backing field for LoadingMessage, the subtitle set by ReceiveLoadingMessage and cleared
        /// when the TEF check begins.
        /// </summary>
        private string _message;
        private string _titleMessage;
        private bool _messageLoaded;
        private readonly IPaymentBaseService _paymentTefService;
        /// <summary>
        /// Holding the token in a field keeps the subscription alive for as long as the view model
        /// exists.
        /// </summary>
        private readonly MvxSubscriptionToken _loadingSubscription;

        #endregion Fields

        #region Properties

        public string LoadingMessage
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public string TitleMessage
        {
            get => _titleMessage;
            set => SetProperty(ref _titleMessage, value);
        }

        /// <summary>
        /// True when LoadingMessage is not null or empty, as computed at the end of
        /// ReceiveLoadingMessage.
        /// </summary>
        public bool MessageLoaded
        {
            get => _messageLoaded;
            set => SetProperty(ref _messageLoaded, value);
        }

        /// <summary>
        /// The field is used directly in several places because FillOperationStateRecovery takes it
        /// by ref and may replace the instance.
        /// </summary>
        private OperationStateModel _operationState;
        public OperationStateModel OperationState
        {
            get => _operationState;
            set => SetProperty(ref _operationState, value);
        }

        #endregion

        #region Constructor

        public LoadCacheViewModel(
            IProductService productService,
            IMvxMessenger messenger,
            IPosPaymentService paymentService,
            ILoginService loginService,
            IMovementTypeService movementTypeService,
            IOperationStateService operationStateService,
            ILogService logService,
            IPromotionService promotionService,
            IMvxNavigationService navigationService,
            IPrinterModelService printerModelService,
            IFiscalFilesJobService fiscalFilesJobService,
            IServiceChargeService serviceCharge,
            IPaymentBaseService paymentTefService,
            ICollaboratorService collaboratorService,
            ISaleService saleService)
        {
            _collaboratorService = collaboratorService;
            _saleService = saleService;
            _productService = productService;
            _paymentService = paymentService;
            _loginService = loginService;
            _movementTypeService = movementTypeService;
            _promotionService = promotionService;
            _navigationService = navigationService;
            _printerModelService = printerModelService;
            _fiscalFilesJobService = fiscalFilesJobService;
            _serviceCharge = serviceCharge;
            _operationStateService = operationStateService;
            _logService = logService;
            _paymentTefService = paymentTefService;

            // The subscription token is kept in a field, since MvvmCross Messenger subscriptions
            // are weak by default and would otherwise be collected.
            _loadingSubscription = messenger.Subscribe<LoadingMessage>(ReceiveLoadingMessage);
        }

        #endregion

        #region Methods

        /// <summary>
        /// MvvmCross calls Prepare before Initialize, so the company and POS data are in place
        /// before FillOutOperationState reads them.
        /// </summary>
        public override void Prepare(OperationStateModel parameter)
        {
            OperationState = parameter;
        }

        public override async Task Initialize()
        {
            TitleMessage = "Abastecendo os Motores...";
            await LinkedPosVerification();
        }

        public async Task LinkedPosVerification()
        {
            await FillOutOperationState();
        }

        /// <summary>
        /// Changes the title twice, two seconds apart, so it finishes after about four seconds;
        /// because FillOutOperationState awaits it with the fetches, the loading screen shows for
        /// at least that long.
        /// </summary>
        public async Task ChangeTitleMessage()
        {
            await Task.Delay(2000);
            TitleMessage = "Ligando os Motores...";
            await Task.Delay(2000);
            TitleMessage = "Acelerando!!!";
        }

        /// <summary>
        /// Any exception from the fetches, the recovery branches or the save jumps to the outer
        /// catch, which still saves the state and navigates, so the user always reaches operator
        /// login.
        /// </summary>
        public async Task FillOutOperationState()
        {
            try
            {
                // Started first and not awaited here, so the title animation runs while the data
                // loads.
                var changeTitleTask = ChangeTitleMessage();
                // Every fetch uses the same company id, and a null SimplifiedId becomes 0 through
                // GetValueOrDefault.
                var classificationsTask = _productService.GetAllClassifications(_operationState.Company.SimplifiedId.GetValueOrDefault());
                var paymentFormsTask = _paymentService.GetAllPaymentForms(_operationState.Company.SimplifiedId.GetValueOrDefault());
                var paymentGroupsTask = _paymentService.GetPaymentGroups(_operationState.Company.SimplifiedId.GetValueOrDefault());
                var paymentTermsTask = _paymentService.GetPaymentTerms(_operationState.Company.SimplifiedId.GetValueOrDefault());
                var operatorsTask = _collaboratorService.GetAllCollaborators(_operationState.Company.SimplifiedId.GetValueOrDefault());
                var movementTypeTask = _movementTypeService.GetMovementTypes(_operationState.Company.SimplifiedId.GetValueOrDefault());
                var promotionTask = _promotionService.GetPromotions(_operationState.Company.SimplifiedId.GetValueOrDefault());
                var printersTask = _printerModelService.GetPrinters(_operationState.Company.SimplifiedId.GetValueOrDefault());
                var serviceChargeTask = _serviceCharge.GetServiceCharge(OperationState.Company.SimplifiedId.GetValueOrDefault());

                // If any task faults, this await throws the first exception into the outer catch;
                // ConfigureAwait(false) means the code after it is not sent back to the captured
                // context.
                await Task.WhenAll(new Task[]
                {
                    operatorsTask,
                    paymentFormsTask,
                    changeTitleTask,
                    paymentGroupsTask,
                    paymentTermsTask,
                    promotionTask,
                    movementTypeTask,
                    printersTask,
                    classificationsTask,
                    serviceChargeTask
                }).ConfigureAwait(false);
                // The tasks have all finished by now, so GetResult returns at once; the ?. keeps a
                // null result as a null list instead of throwing.
                OperationState.PaymentForms = paymentFormsTask.GetAwaiter().GetResult()?.ToList();
                OperationState.PaymentGroups = paymentGroupsTask.GetAwaiter().GetResult()?.ToList();
                OperationState.PaymentTerms = paymentTermsTask.GetAwaiter().GetResult()?.ToList();
                OperationState.MovementTypes = movementTypeTask.GetAwaiter().GetResult()?.ToList();
                OperationState.PrinterModels = printersTask.GetAwaiter().GetResult()?.ToList();
                OperationState.Collaborators = operatorsTask.GetAwaiter().GetResult()?.ToList();
                OperationState.ServiceCharges = serviceChargeTask.GetAwaiter().GetResult()?.ToList();
                // After a company change the fiscal files are renamed, the flag is cleared and
                // sales recovery is skipped.
                if (_operationState.CompanyChange)
                {
                    await Task.Run(() => { _fiscalFilesJobService.RenamePathFiles(); }).ConfigureAwait(false);
                    _operationState.CompanyChange = false;
                }
                else
                {
                    // Sales recovery needs the "ABERTURA DE CAIXA" movement type, matched without
                    // regard to case; if there are no movement types or none matches, nothing is
                    // recovered.
                    var aberturaDeCaixa = _operationState.MovementTypes?.FirstOrDefault(n => n.Name.ToUpper() == "ABERTURA DE CAIXA");
                    if (aberturaDeCaixa != null)
                    {
                        // A null Id is passed on as Guid.Empty.
                        var localSales = _fiscalFilesJobService.RecoverLocalSales(aberturaDeCaixa.Id ?? Guid.Empty);
                        if (localSales != null)
                        {
                            // Only the first recovered sale's PointOfSaleId is compared with this
                            // POS. An empty list gives null, which matches only when Pos.Id is
                            // also null.
                            if (localSales.FirstOrDefault()?.PointOfSaleId == _operationState.Pos.Id)
                            {
                                // Passed by ref so the service can rebuild the state from the
                                // recovered sales and the loaded movement types.
                                _operationStateService.FillOperationStateRecovery(localSales, _operationState.MovementTypes, ref _operationState);
                                // Keeps only the sales whose movement type is the one named
                                // "VENDA"; the lookup is repeated for each sale, and if no such
                                // type exists only sales with a null MovementTypeId remain.
                                var saleOperationState = localSales
                                    .Where(n => n.MovementTypeId ==
                                    _operationState.MovementTypes?.FirstOrDefault(x => x.Name.ToUpper() == "VENDA")?.Id)
                                    .ToList();
                                await _saleService.SaveOperationStateSales(saleOperationState);
                            }
                            else
                            {
                                // Local sales belonging to another POS are not restored; the files
                                // are renamed and the flag cleared instead.
                                await Task.Run(() =>
                                {
                                    _fiscalFilesJobService.RenamePathFiles();
                                }).ConfigureAwait(false);
                                _operationState.CompanyChange = false;
                            }
                        }
                        else
                        {
                            // With no local sales the files are renamed first, and then the cloud
                            // is asked for sales. An exception anywhere in this block is caught
                            // and dropped, so saving and navigation still happen.
                            try
                            {
                                await Task.Run(() =>
                                {
                                    _fiscalFilesJobService.RenamePathFiles();
                                }).ConfigureAwait(false);
                                _operationState.CompanyChange = false;
                                // Null company id, POS id and NFC-e flag fall back to 0,
                                // Guid.Empty and false; the current NFC-e number, series and the
                                // payment forms just loaded are passed as they are.
                                var sales = _fiscalFilesJobService.RecoverCloudSales(
                                    _operationState.Company.SimplifiedId ?? 0,
                                    _operationState.Pos.Id ?? Guid.Empty,
                                    OperationState.Pos.IsNfceInstalled ?? false,
                                    OperationState.CurrentNfceReceiptNumber,
                                    OperationState.CurrentNfceReceiptSeries,
                                    OperationState.PaymentForms);
                                // A null or empty result gives null here, so the state is restored
                                // only when the first sale belongs to this POS.
                                if (sales?.FirstOrDefault()?.PointOfSaleId == _operationState.Pos.Id)
                                {
                                    _operationStateService.FillOperationStateRecovery(sales, _operationState.MovementTypes, ref _operationState);
                                    var saleOperationState = sales
                                        .Where(n => n.MovementTypeId ==
                                        _operationState.MovementTypes?.FirstOrDefault(x => x.Name.ToUpper() == "VENDA")?.Id)
                                        .ToList();
                                    await _saleService.SaveOperationStateSales(saleOperationState);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // Saved after recovery so that the restored sales data is part of the stored
                // state.
                var operationStateTask = _operationStateService.SaveOperationState(OperationState);

                // The save is awaited so it has finished before navigation starts.
                await operationStateTask.ConfigureAwait(false);
                _loginService.PosBindId = _operationState.Pos.BindedPosId;

                // The TEF check runs before navigation so the login screen gets the final
                // TefIsEnabled, TefServiceError and message values.
                await TefServiceAvailable();
                await _navigationService.Navigate<OperatorLoginViewModel, OperationStateModel>(OperationState);
            }
            catch (Exception e)
            {
                // The failure is logged under this POS code, then the state is saved and
                // navigation happens anyway.
                _logService.LogException(e, _operationState.Pos.Code, "LoadingScreenViewModel.FillOutOperationState()");
                var operationStateTask = _operationStateService.SaveOperationState(OperationState);
                _loginService.PosBindId = _operationState.Pos.BindedPosId;
                // A failing save is logged separately here, so it cannot stop the navigation
                // below.
                try
                {
                    await operationStateTask.ConfigureAwait(false);
                }
                catch (Exception saveException)
                {
                    _logService.LogException(saveException, _operationState.Pos.Code, "LoadingScreenViewModel.FillOutOperationState()");
                }
                await _navigationService.Navigate<OperatorLoginViewModel, OperationStateModel>(OperationState);
            }
        }

        /// <summary>
        /// Maps the entity of each published LoadingMessage to a subtitle.
        /// </summary>
        private void ReceiveLoadingMessage(LoadingMessage message)
        {
            // Messenger Subscribe delivers on the publishing thread, so the property change is
            // posted to the main thread for the bindings.
            Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
            {
                switch (message.Entity)
                {
                    case Entity.Product:
                        LoadingMessage = "Carregando Produtos";
                        break;
                    case Entity.Collaborator:
                        LoadingMessage = "Carregando Colaboradores";
                        break;
                    case Entity.MarketingClassification:
                        LoadingMessage = "Carregando Classificações";
                        break;
                    case Entity.PosConfiguration:
                        LoadingMessage = "Carregando Configurações";
                        break;
                    case Entity.PaymentTerm:
                        LoadingMessage = "Carregando Condições de Pagamento";
                        break;
                    case Entity.PaymentForm:
                        LoadingMessage = "Carregando Formas de Pagamento";
                        break;
                    case Entity.PaymentGroup:
                        LoadingMessage = "Carregando Grupos de Pagamento";
                        break;
                    case Entity.Promotions:
                        LoadingMessage = "Carregando Promoções";
                        break;
                    case Entity.Combo:
                        LoadingMessage = "Carregando Combos";
                        break;
                    case Entity.MovementType:
                        LoadingMessage = "Carregando Tipos de Movimento de Caixa";
                        break;
                    case Entity.Printer:
                        LoadingMessage = "Carregando Impressoras";
                        break;
                    // An entity not listed above throws inside the dispatched action, not in the
                    // caller of this method.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            });
            // Reads LoadingMessage when this method returns, independent of when the dispatched
            // switch runs.
            MessageLoaded = !string.IsNullOrEmpty(LoadingMessage);
        }

        /// <summary>
        /// Decides whether TEF is usable and records the result and any error in OperationState;
        /// the return value repeats TefIsEnabled.
        /// </summary>
        public async Task<bool> TefServiceAvailable()
        {
            // All three must hold: the company has a payment mode config named SITEF, the POS has
            // a payment mode configured, and its mode name is SITEF. For example, a company with a
            // SITEF config and a POS set to "Sitef" passes, because both sides are upper-cased
            // before comparing.
            OperationState.TefIsEnabled = (OperationState.Company.Parameterization.PaymentModeConfigs
                ?.Any(n => n.PaymentModeName.ToUpper() == "SITEF") ?? false)
                && (OperationState.Pos.IsPaymentModeConfigured ?? false)
                && OperationState.Pos.PaymentModeName.ToUpper() == "SITEF";
            if (OperationState.TefIsEnabled)
            {
                LoadingMessage = "";
                TitleMessage = "Conectando Servidor SITEF...";
                Task.Delay(5);
                // Only payment groups with AllowTef set to true are counted, and that count is
                // sent to CheckListTef together with the pinpad port (0 when not set).
                var formsTef = OperationState.PaymentGroups
                    .Where(n => n.AllowTef ?? false)
                    .ToList();

                if (await _paymentTefService.CheckListTef(OperationState.Pos.PinpadPort ?? 0,formsTef.Count()))
                {
                    // The identifier comes from the first config whose name contains "sitef" in
                    // any case, so "12" becomes 12 and a null or empty identifier becomes 0; a
                    // non-numeric text makes Convert.ToInt32 throw a FormatException.
                    var identifierTef = OperationState.Company.Parameterization?.PaymentModeConfigs
                        ?.FirstOrDefault(n => n.PaymentModeName.ToLower().Contains("sitef"))
                        ?.Identifier;
                    var identifierTefInt = !string.IsNullOrEmpty(identifierTef)
                        ? Convert.ToInt32(OperationState.Company.Parameterization.PaymentModeConfigs
                            .FirstOrDefault(n => n.PaymentModeName.ToLower().Contains("sitef"))
                            .Identifier)
                        : 0;
                    var paymentResult = await _paymentTefService.InitPaymentTef(
                       OperationState.Company.SimplifiedId ?? 0,
                       OperationState.Company.DocumentNumber,
                       OperationState.Pos.Code,
                       OperationState.Pos.PinpadPort ?? 0,
                       OperationState.Company.Parameterization?.PaymentModeConfigs?.FirstOrDefault(n => n.PaymentModeName.ToLower().Contains("sitef"))?.IpAddress,
                       identifierTefInt, true);
                    // On success TefIsEnabled stays true unless the pinpad steps below change it.
                    if (paymentResult.ReturnMessage.Code == ReturnCode.Success)
                    {
                        // Pinpad checks run only for a configured, non-zero port; without one TEF
                        // remains enabled as set above.
                        if (OperationState.Pos.PinpadPort != null && OperationState.Pos.PinpadPort != 0)
                        {
                            TitleMessage = "Carregando configuração SITEF...";
                            var paymentOLesyPad = await _paymentTefService.CheckPinPad();

                            if (paymentOLesyPad.ReturnMessage.Code == ReturnCode.Success)
                            {
                                TitleMessage = "Conectando PinPad...";
                                var resultResponse = await _paymentTefService.GetPinPadInfo();

                                // A failed info request sets the error flag and appends its
                                // message on a new line.
                                if (resultResponse.ReturnMessage.Code != ReturnCode.Success)
                                {
                                    OperationState.TefServiceError = true;
                                    OperationState.TefServerErrorMessage += "\n" + resultResponse.ReturnMessage.Message;
                                }
                                // TEF stays enabled only when the pinpad info succeeded and the
                                // TEF server is reported available.
                                OperationState.TefIsEnabled = (resultResponse.ReturnMessage.Code == ReturnCode.Success
                                    && _paymentTefService.IsPaymentsTefServerAvailable);
                            }
                            else
                            {
                                OperationState.TefIsEnabled = false;
                            }
                            // The service's own error flag and message then overwrite the values
                            // set just above.
                            OperationState.TefServiceError = _paymentTefService.ServiceError;
                            OperationState.TefServerErrorMessage = _paymentTefService.MessageError;
                        }
                    }
                    else
                    {
                        // The init code is not Success on this branch, so this always evaluates to
                        // false.
                        OperationState.TefIsEnabled = paymentResult.ReturnMessage.Code == ReturnCode.Success && _paymentTefService.IsPaymentsTefServerAvailable;
                        OperationState.TefServiceError = true;
                        OperationState.TefServerErrorMessage = _paymentTefService.MessageError;
                    }
                }
                else
                {
                    // A failed TEF check clears the loading flag and disables TEF.
                    IsLoading = false;
                    OperationState.TefIsEnabled = false;
                }
            }
            // FillOutOperationState ignores this value and relies on the flags already stored in
            // OperationState.
            return OperationState.TefIsEnabled;
        }

        #endregion
    }
}
