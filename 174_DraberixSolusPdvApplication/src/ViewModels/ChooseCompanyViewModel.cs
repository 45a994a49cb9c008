/*
 * Runs a two-step picker: the operator chooses a company, then a point-of-sale terminal, and the
 * chosen pair is saved and passed to the cache-loading screen. Prepare stores the incoming
 * operation state. Initialize then either lists the companies or, when a company is already set
 * without a POS, confirms that company at once. PopulateCompanies and PopulatePos fill the bound
 * lists and can confirm a lone entry automatically, which skips that list. Boolean flags pick the
 * panel the view shows, and the message-box commands check Title to decide whether to retry or
 * leave.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Akavache;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core.Validators;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    /// <summary>
    /// Supplies two dialogs: the error box behind ConfirmMessageBoxCommand and
    /// CancelMessageBoxCommand, and the company-change warning behind ConfirmNotificationCommand
    /// and CancelNotificationCommand.
    /// </summary>
    public class ChooseCompanyViewModel : BaseViewModel<OperationStateModel>, IMessageBox<string>,
        INotificationScreen<string>
    {
        /// <summary>
        /// Used in one place: decrypting the POS SAT device activation code before the state is
        /// saved.
        /// </summary>
        private readonly IEncryptionValidator _encryptionValidator;
        private readonly ICompanyService _companyService;
        private readonly ILogService _logService;
        private readonly IMvxNavigationService _navigationService;
        private readonly IOperationStateService _operationStateService;

        public ChooseCompanyViewModel(ICompanyService companyService, IEncryptionValidator encryptionValidator,
            ILogService logService, IMvxNavigationService navigationService, IOperationStateService operationStateService)
        {
            _companyService = companyService;
            _encryptionValidator = encryptionValidator;
            _logService = logService;
            _navigationService = navigationService;
            _operationStateService = operationStateService;

            // PopulateCompanies and PopulatePos later replace these instances with new ones, so
            // bindings must follow the property rather than hold this object.
            PosList = new CustomObservableCollection<PosModel>();
            Companies = new CustomObservableCollection<CompanyModelView>();

            ConfirmCompanyCommand = new MvxAsyncCommand<CompanyModelView>(ExecuteConfirmCompanyCommand);
            GoBackCommand = new MvxAsyncCommand(ExecuteGoBackCommand);
            ConfirmPdv = new MvxAsyncCommand<PosModel>(ExecuteConfirmPdvCommand);
            ConfirmMessageBoxCommand = new MvxAsyncCommand(ExecuteConfirmMessageBoxCommand);
            CancelMessageBoxCommand = new MvxAsyncCommand(ExecuteCancelMessageBoxCommand);
            CancelNotificationCommand = new MvxAsyncCommand(ExecuteCancelNotificationCommand);
            ConfirmNotificationCommand = new MvxAsyncCommand(ExecuteConfirmNotificationCommand);
            RefreshPosListCommand = new MvxAsyncCommand(ExecuteRefreshPosListCommand);
            RefreshCompaniesCommand = new MvxAsyncCommand(ExecuteRefreshCompaniesCommand);
            CleanSearchFilter = new MvxCommand(ExecuteCleanSearchFilter);

            // Keeps the "no POS" panel hidden until a POS lookup actually returns nothing.
            NoPos = false;
        }

        public MvxAsyncCommand<PosModel> ConfirmPdv { get; }
        public MvxAsyncCommand<CompanyModelView> ConfirmCompanyCommand { get; set; }
        public CustomObservableCollection<CompanyModelView> Companies { get; set; }
        /// <summary>
        /// Holds the name matches for the search box. It is created in Prepare, not in the
        /// constructor, which is why later uses guard it with null-conditional calls.
        /// </summary>
        public CustomObservableCollection<CompanyModelView> CompanyFilterList { get; set; }
        private CustomObservableCollection<PosModel> _posList;

        public CustomObservableCollection<PosModel> PosList
        {
            get => _posList;
            set
            {
                SetProperty(ref _posList, value);
                // SetProperty only notifies when the value changes, so this extra notification
                // fires even when the same collection instance is assigned again.
                RaisePropertyChanged(() => PosList);
            }
        }

        public MvxAsyncCommand GoBackCommand { get; }

        private PosModel _pdv;

        /// <summary>
        /// Keeps OperationState in step with the chosen POS, either by replacing the state or by
        /// updating it in place.
        /// </summary>
        public PosModel SelectedPos
        {
            get => _pdv;
            set
            {
                SetProperty(ref _pdv, value);
                if (OperationState != null)
                {
                    // A different POS code while no company change is pending clears the
                    // user-account cache and starts a fresh state. For example, state POS "A" and
                    // pick "B" gives a new state with only Company and Pos, so Companies and other
                    // fields are dropped. The back command's null assignment also takes this path
                    // whenever the state holds a POS with a code.
                    if (SelectedPos?.Code != OperationState?.Pos?.Code &&
                        !OperationState.CompanyChange)
                    {
                        BlobCache.UserAccount.InvalidateAll();
                        OperationState = new OperationStateModel
                        {
                            Company = SelectedCompanyParent,
                            Pos = SelectedPos
                        };
                        return;
                    }
                }

                // Reached when the POS code is unchanged or a confirmed company change is pending.
                // The existing state is updated in place, so its CompanyChange flag and cached
                // company list survive.
                if (OperationState != null)
                {
                    OperationState.Company = SelectedCompanyParent;
                    OperationState.Pos = SelectedPos;
                }
            }
        }

        private CompanyModelView _company;

        public CompanyModelView SelectedCompany
        {
            get => _company;
            set => SetProperty(ref _company, value);
        }

        /// <summary>
        /// Full company model returned by the service; SelectedCompany is the lighter list row
        /// rebuilt from it.
        /// </summary>
        private CompanyModel _selectCompanyFull;

        public CompanyModel SelectedCompanyParent
        {
            get => _selectCompanyFull;
            set => SetProperty(ref _selectCompanyFull, value);
        }

        private OperationStateModel _operationState;

        public OperationStateModel OperationState
        {
            get => _operationState;
            set => SetProperty(ref _operationState, value);
        }

        public MvxAsyncCommand RefreshPosListCommand { get; }
        public MvxAsyncCommand RefreshCompaniesCommand { get; }
        public MvxAsyncCommand ConfirmMessageBoxCommand { get; }
        public MvxAsyncCommand CancelMessageBoxCommand { get; }
        public MvxAsyncCommand ConfirmNotificationCommand { get; }
        public MvxAsyncCommand CancelNotificationCommand { get; }
        public MvxCommand CleanSearchFilter { get; }

        private string _typedMessage;

        public string TypedMessage
        {
            get => _typedMessage;
            set => SetProperty(ref _typedMessage, value);
        }

        private string _title;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private bool _companiesVisible;

        public bool CompaniesVisible
        {
            get => _companiesVisible;
            set => SetProperty(ref _companiesVisible, value);
        }

        private bool _showCleanSearch;

        public bool ShowCleanSearch
        {
            get => _showCleanSearch;
            set
            {
                SetProperty(ref _showCleanSearch, value);
                RaisePropertyChanged(() => ShowCleanSearch);
            }
        }

        private string _nameFilteredCompany;

        public string NameFilteredCompany
        {
            get => _nameFilteredCompany;
            set
            {
                SetProperty(ref _nameFilteredCompany, value);
                // The clear-search button is shown only while there is filter text.
                ShowCleanSearch = !string.IsNullOrEmpty(value);

                Task.Delay(5);
                // An empty value hides the filtered list. The CleanSearchFilter call does nothing
                // here because that command only acts on non-empty text, so the two never recurse.
                if (string.IsNullOrEmpty(value))
                {
                    CleanSearchFilter.Execute();
                    FilterCompanies = false;
                    return;
                }

                // Filtering changes a bound collection, so it runs on the main thread. The
                // dispatch is not awaited, so it finishes after the setter returns.
                Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(ExecuteFilterCompanies);
            }
        }

        private bool _filterCompanies;

        public bool FilterCompanies
        {
            get => _filterCompanies;
            set
            {
                SetProperty(ref _filterCompanies, value);
                RaisePropertyChanged(() => FilterCompanies);
            }
        }

        private bool _filterCompaniesChange;

        /// <summary>
        /// Set instead of LoadedCompanies when the company list has 25 or more entries.
        /// </summary>
        public bool FilterCompaniesChange
        {
            get => _filterCompaniesChange;
            set => SetProperty(ref _filterCompaniesChange, value);
        }

        private bool _posVisible;

        public bool PosVisible
        {
            get => _posVisible;
            set => SetProperty(ref _posVisible, value);
        }

        private bool _noPos;

        public bool NoPos
        {
            get => _noPos;
            set => SetProperty(ref _noPos, value);
        }

        private bool _loadedPos;

        public bool LoadedPos
        {
            get => _loadedPos;
            set => SetProperty(ref _loadedPos, value);
        }

        private bool _noCompanies;

        public bool NoCompanies
        {
            get => _noCompanies;
            set => SetProperty(ref _noCompanies, value);
        }

        private bool _loadedCompanies;

        public bool LoadedCompanies
        {
            get => _loadedCompanies;
            set
            {
                SetProperty(ref _loadedCompanies, value);
                RaisePropertyChanged(() => LoadedCompanies);
            }
        }

        private bool _applicationError;

        public bool ApplicationError
        {
            get => _applicationError;
            set => SetProperty(ref _applicationError, value);
        }

        private bool _applicationWarning;

        public bool ApplicationWarning
        {
            get => _applicationWarning;
            set => SetProperty(ref _applicationWarning, value);
        }

        private string _questionMessage;

        public string QuestionMessage
        {
            get => _questionMessage;
            set => SetProperty(ref _questionMessage, value);
        }

        /// <summary>
        /// The operator declined the company-change warning, so the view returns to the company
        /// panel and the list is rebuilt.
        /// </summary>
        private async Task ExecuteCancelNotificationCommand()
        {
            ApplicationWarning = false;
            PosVisible = false;
            NoPos = false;
            LoadedPos = false;
            CompaniesVisible = true;
            IsLoading = true;
            await PopulateCompanies();
            IsLoading = false;
        }

        /// <summary>
        /// The operator accepted the company change. The operation is logged, the user-account
        /// cache is cleared, the company is fetched again, and the POS list for it is loaded.
        /// </summary>
        private async Task ExecuteConfirmNotificationCommand()
        {
            _logService.LogOperatorPermission("Invalidate Cache", "não atribuido", "Usuario administrador");
            BlobCache.UserAccount.InvalidateAll();

            // If the company has no Id, Guid.Empty is sent. If the service returns null, the
            // previous full company is kept.
            SelectedCompanyParent = await _companyService.GetCompany
                (SelectedCompany.Id ?? Guid.Empty) ?? SelectedCompanyParent;

            // Rebuilds the list row from the fresh full model so that SimplifiedId and the other
            // fields used by PopulatePos match the server.
            SelectedCompany = SelectedCompanyParent == null ? SelectedCompany : new CompanyModelView
            {
                Name = SelectedCompanyParent.Name,
                SimplifiedId = SelectedCompanyParent.SimplifiedId,
                IsActive = SelectedCompanyParent.IsActive,
                TradingName = SelectedCompanyParent.TradingName,
                DocumentNumber = SelectedCompanyParent.DocumentNumber,
                Id = SelectedCompanyParent.Id,
                IsPhysicalPerson = SelectedCompanyParent.IsPhysicalPerson
            };

            // A blank state flagged CompanyChange makes the SelectedPos setter update this state
            // in place instead of resetting it again. Company stays null until a POS is chosen.
            OperationState = new OperationStateModel
            {
                CompanyChange = true
            };

            ApplicationWarning = false;

            IsLoading = false;
            NoPos = false;
            LoadedPos = false;

            await PopulatePos();
            // Re-evaluates the refresh command's CanExecute now that a company is selected.
            RefreshPosListCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Returns to the company panel and clears the selection and the search. Assigning "" to
        /// NameFilteredCompany runs its setter, which hides the filtered list.
        /// </summary>
        private async Task ExecuteGoBackCommand()
        {
            PosVisible = false;
            NoPos = false;
            LoadedPos = false;
            CompaniesVisible = true;
            IsLoading = true;

            SelectedCompany = null;
            SelectedPos = null;
            FilterCompanies = false;
            NoCompanies = false;
            FilterCompaniesChange = false;
            NameFilteredCompany = "";
            CompanyFilterList?.Clear();

            await PopulateCompanies();
            IsLoading = false;
        }

        /// <summary>
        /// The order matters: the SelectedPos setter first puts the POS into OperationState. Then
        /// the activation code is decrypted, the link is posted, binding fields are stamped, the
        /// state is saved, and navigation happens last.
        /// </summary>
        public async Task ExecuteConfirmPdvCommand(PosModel obj)
        {
            try
            {
                SelectedPos = obj;
                ApplicationError = false;
                IsLoading = true;

                // Decrypts in place on the POS object, so the saved state carries the plain
                // activation code.
                if (OperationState.Pos.SatDeviceActivationCode != null)
                    OperationState.Pos.SatDeviceActivationCode =
                        _encryptionValidator.DecryptString(OperationState.Pos.SatDeviceActivationCode);

                // A new GUID names this binding. It is sent to the service and stored as
                // BindedPosId.
                var id = Guid.NewGuid().ToString();

                _operationState.Company = SelectedCompanyParent;
                // A missing POS Id becomes Guid.Empty, and a missing SimplifiedId becomes 0.
                await _companyService.PostPosLinked(id, OperationState.Pos.Id ?? Guid.Empty,
                    OperationState.Company.SimplifiedId ?? 0);
                OperationState.Pos.BindedPosId = id;
                OperationState.Pos.IsPosBinded = true;
                OperationState.Pos.BindDate = DateTime.Now;

                // The state is saved before navigating, so the binding persists even if the next
                // screen fails.
                await _operationStateService.SaveOperationState(OperationState);

                await _navigationService.Navigate<LoadCacheViewModel, OperationStateModel>(OperationState);
            }
            catch (Exception ex)
            {
                // Failures are logged with the POS code, and the user stays on this screen.
                _logService.LogException(ex, OperationState.Pos.Code,
                    $"{nameof(ChooseCompanyViewModel)}.{nameof(ExecuteConfirmPdvCommand)}()");
            }
        }

        /// <summary>
        /// Opens the POS panel for the chosen company. A null argument does nothing.
        /// </summary>
        public async Task ExecuteConfirmCompanyCommand(CompanyModelView obj)
        {
            try
            {
                SelectedCompany = obj;

                if (SelectedCompany != null)
                {
                    PosVisible = true;
                    CompaniesVisible = false;
                    LoadedCompanies = false;
                    ApplicationError = false;
                    IsLoading = true;

                    await Task.Delay(500);

                    // Guards against switching companies. For example, if the state holds
                    // SimplifiedId 10 and the operator picks 12, CompanyChange is set and the
                    // warning is shown; picking 10 continues. The flow then resumes in the
                    // notification commands.
                    if (OperationState.Company != null &&
                        SelectedCompany.SimplifiedId != OperationState?.Company?.SimplifiedId)
                    {
                        OperationState.CompanyChange = true;

                        IsLoading = false;
                        Title = "EMPRESA";
                        TypedMessage =
                            "Empresa selecionada diverge da empresa vinculada anteriormente, os dados serão apagados de forma IRREVERSÍVEL!";
                        QuestionMessage = "Confirma a operação?";

                        ApplicationWarning = true;

                        return;
                    }

                    // Fetches the full company, which PopulatePos and ExecuteConfirmPdvCommand
                    // later use for its parameterization and SimplifiedId.
                    SelectedCompanyParent = await _companyService.GetCompany
                        (SelectedCompany.Id ?? Guid.Empty);

                    // The list row is replaced only when the fetch succeeded; otherwise the passed
                    // row stays selected.
                    SelectedCompany = _selectCompanyFull == null ? SelectedCompany : new CompanyModelView
                    {
                        Name = SelectedCompanyParent.Name,
                        SimplifiedId = SelectedCompanyParent.SimplifiedId,
                        IsActive = SelectedCompanyParent.IsActive,
                        TradingName = SelectedCompanyParent.TradingName,
                        DocumentNumber = SelectedCompanyParent.DocumentNumber,
                        Id = SelectedCompanyParent.Id,
                        IsPhysicalPerson = SelectedCompanyParent.IsPhysicalPerson
                    };

                    await PopulatePos();
                    RefreshPosListCommand.RaiseCanExecuteChanged();
                }
            }
            catch (Exception ex)
            {
                _logService.LogException(ex, OperationState?.Pos?.Code,
                    $"{nameof(ChooseCompanyViewModel)}.{nameof(ExecuteConfirmCompanyCommand)}()");
            }
        }

        /// <summary>
        /// Acts only on non-empty text. Setting empty text re-enters the NameFilteredCompany
        /// setter, which calls this again and stops here.
        /// </summary>
        private void ExecuteCleanSearchFilter()
        {
            if (!string.IsNullOrEmpty(NameFilteredCompany))
            {
                NameFilteredCompany = string.Empty;
            }
        }

        /// <summary>
        /// Stores the state in the backing field without notification. This must run before
        /// Initialize, which reads OperationState.Company.
        /// </summary>
        public override void Prepare(OperationStateModel parameter)
        {
            IsLoading = true;
            _operationState = parameter;
            FilterCompanies = false;
            NoCompanies = false;
            FilterCompaniesChange = false;
            // Creates the search result list once, since ExecuteFilterCompanies fills it.
            CompanyFilterList = new CustomObservableCollection<CompanyModelView>();
        }

        public override async Task Initialize()
        {
            LoadedCompanies = false;
            LoadedPos = false;

            // The company list is shown when no company is set, or when both a company and a POS
            // already exist. Only a company without a POS is confirmed directly.
            if (OperationState.Company == null || OperationState.Pos != null)
            {
                CompaniesVisible = true;
                PosVisible = false;
                await PopulateCompanies();
            }
            else
            {
                SelectedCompany = new CompanyModelView
                {
                    Name = OperationState.Company.Name,
                    SimplifiedId = OperationState.Company.SimplifiedId,
                    IsActive = OperationState.Company.IsActive,
                    TradingName = OperationState.Company.TradingName,
                    DocumentNumber = OperationState.Company.DocumentNumber,
                    Id = OperationState.Company.Id,
                    IsPhysicalPerson = OperationState.Company.IsPhysicalPerson
                };
                await ExecuteConfirmCompanyCommand(SelectedCompany);
            }

            IsLoading = false;
        }

        /// <summary>
        /// Uses the company list already cached in OperationState when present, so refreshing
        /// reuses it. Otherwise the list is fetched from the service and cached.
        /// </summary>
        private async Task PopulateCompanies()
        {
            try
            {
                FilterCompaniesChange = false;
                Companies = new CustomObservableCollection<CompanyModelView>();

                if (OperationState.Companies != null)
                {
                    var companiesListFiltered = OperationState.Companies.OrderBy(n => n.Name)
                        .ToList();

                    // With the cached list: 0 entries shows "no companies", 1 is confirmed at
                    // once, 2 to 24 are listed with LoadedCompanies, and 25 or more are listed
                    // with FilterCompaniesChange.
                    if (companiesListFiltered.Count < 1)
                        NoCompanies = true;
                    else if (companiesListFiltered.Count == 1)
                        await ExecuteConfirmCompanyCommand(companiesListFiltered.FirstOrDefault());
                    else
                    {
                        if (companiesListFiltered.Count >= 25)
                        {
                            companiesListFiltered.ForEach(Companies.Add);
                            FilterCompaniesChange = true;
                        }
                        else
                        {
                            companiesListFiltered.ForEach(Companies.Add);
                            LoadedCompanies = true;
                        }
                    }
                }
                else
                {
                    // With a freshly fetched list, even a single company is listed rather than
                    // auto-confirmed.
                    var senior = (await _companyService.GetCompanies()).ToList();

                    if (senior.Count > 0)
                    {
                        OperationState.Companies = senior.OrderBy(n => n.Name).ToList();

                        if (OperationState.Companies.Count >= 25)
                        {
                            OperationState.Companies.ForEach(Companies.Add);
                            FilterCompaniesChange = true;
                        }
                        else
                        {
                            OperationState.Companies.ForEach(Companies.Add);
                            LoadedCompanies = true;
                        }
                    }
                    else
                    {
                        NoCompanies = true;
                    }
                }

                // Each path, including both error paths, clears IsLoading, so callers such as the
                // refresh command do not reset it themselves.
                IsLoading = false;
            }
            catch (Exception ex)
            {
                // A message containing "malformed" gets the local-database error text; any other
                // failure gets the connection error text. Both use Title "EMPRESA", so the
                // message-box commands act on companies.
                if (ex.Message.Contains("malformed"))
                {
                    IsLoading = false;

                    Title = "EMPRESA";
                    TypedMessage = "Ocorreu um erro no banco de dados local, procure o suporte técnico!";
                    ApplicationError = true;
                    return;
                }

                IsLoading = false;

                Title = "EMPRESA";
                TypedMessage = "Erro ao buscar empresas.Verifique a conexão!";
                ApplicationError = true;
            }
        }


        /// <summary>
        /// Loads the POS list for SelectedCompany.SimplifiedId, sending 0 when it is missing, and
        /// sorts it by name.
        /// </summary>
        private async Task PopulatePos()
        {
            IsLoading = true;
            PosList = new CustomObservableCollection<PosModel>();

            try
            {
                // ConfigureAwait(false) lets later code resume off the UI thread, which is why
                // list additions are dispatched to the main thread below.
                var senior = await _companyService.GetPosListForCompany
                    (SelectedCompany.SimplifiedId ?? 0).ConfigureAwait(false);

                var filteredPosList = senior.OrderBy(n => n.Name).ToList();

                // 0 entries shows "no POS", 1 is linked and confirmed automatically, and more are
                // listed for the operator to choose.
                if (filteredPosList.Count < 1)
                {
                    NoPos = true;
                }
                else if (filteredPosList.Count == 1)
                {
                    var allPosList = await _companyService.GetAllPosLinked
                        (SelectedCompany.SimplifiedId ?? 0).ConfigureAwait(false);

                    var buffer = allPosList?.ToList();

                    // True only when the linked-POS list came back non-null and empty and the
                    // company has order check enabled. A null list gives null == 0, which is
                    // false.
                    OperationState.IsLocalOrderCheckService = buffer?.Count == 0 &&
                                                              SelectedCompanyParent.Parameterization
                                                                  ?.IsOrderCheckEnabled == true;

                    // ExecuteConfirmPdvCommand catches its own exceptions, so a failure there does
                    // not reach the error branch below.
                    await ExecuteConfirmPdvCommand(filteredPosList.FirstOrDefault());
                }
                else
                {
                    LoadedPos = true;

                    // Awaited so that IsLoading is cleared only after every POS has been added on
                    // the main thread.
                    await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>()
                        .ExecuteOnMainThreadAsync(() =>
                        {
                            filteredPosList.ForEach(PosList.Add);
                        });
                }

                IsLoading = false;
            }
            catch
            {
                IsLoading = false;

                // Title "POS" makes the message-box commands retry the POS list or go back, rather
                // than act on companies.
                Title = "POS";
                TypedMessage = "Erro ao buscar POS.";
                ApplicationError = true;
            }
        }

        private async Task ExecuteRefreshCompaniesCommand()
        {
            IsLoading = true;
            NoCompanies = false;
            LoadedCompanies = false;
            // A new collection replaces the old one. PopulateCompanies replaces it again before
            // filling it.
            Companies = new CustomObservableCollection<CompanyModelView>();
            await PopulateCompanies();
        }

        private async Task ExecuteRefreshPosListCommand()
        {
            IsLoading = true;
            NoPos = false;
            LoadedPos = false;
            await PopulatePos();
        }


        /// <summary>
        /// Retries the list named by Title and clears the error flag after the retry finishes.
        /// </summary>
        private async Task ExecuteConfirmMessageBoxCommand()
        {
            if (Title.Contains("EMPRESA"))
                await ExecuteRefreshCompaniesCommand();
            else
                await ExecuteRefreshPosListCommand();

            ApplicationError = false;
        }

        /// <summary>
        /// Cancelling a company error leaves for administrator login; cancelling a POS error
        /// returns to the company list.
        /// </summary>
        private async Task ExecuteCancelMessageBoxCommand()
        {
            if (Title.Contains("EMPRESA"))
                await _navigationService.Navigate<AdministratorLoginViewModel>();
            else
                await ExecuteGoBackCommand();

            ApplicationError = false;
        }

        /// <summary>
        /// Matches case-insensitively by upper-casing both sides of a substring test on Name, over
        /// the currently loaded Companies. For example, filter "abc" matches "XABCY". Only the
        /// empty check trims the text; matching uses it as typed.
        /// </summary>
        private void ExecuteFilterCompanies()
        {
            IsLoading = true;
            CompanyFilterList?.Clear();
            if (!string.IsNullOrEmpty(NameFilteredCompany?.Trim()))
            {
                Companies.Where(x => x.Name.ToUpper().Contains(NameFilteredCompany.ToUpper())).ToList()
                    .ForEach(CompanyFilterList.Add);

                IsLoading = false;

                FilterCompanies = true;
                return;
            }

            FilterCompanies = false;
        }
    }
}
