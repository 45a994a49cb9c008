/*
 * Drives the administrator sign-in screen: the Email and Password setters re-evaluate the login
 * command, which is enabled only for a non-empty, well-formed email and a non-empty password. A
 * login checks connectivity, authenticates, then loads companies into both the bound collection
 * and the OperationStateModel received in Prepare. With exactly one company it fetches that
 * company's POS list, and a single POS is decrypted, linked, saved and opens LoadCacheViewModel.
 * Other counts, and exceptions while loading companies or POS, send the state to
 * ChooseCompanyViewModel. One fixed demo email skips this and loads a preset company and POS.
 */
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core.Validators;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using System.Linq;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public class AdministratorLoginViewModel : BaseViewModel<OperationStateModel>
	{
		private readonly IEmailValidator _emailValidator;
		private readonly ILoginService _loginService;
		private readonly IMvxNavigationService _navigationService;
		private readonly ICompanyService _companyService;
		private readonly IConnectivityService _connectivityService;
		private readonly IEncryptionValidator _encryptionValidator;
		private readonly IOperationStateService operationStateService;
		private string _email;
		private string _password;
		private bool _loginError;
		private string _messageError;
		/// <summary>
		/// Holds the result of the last CanExecuteDoLoginCommand call, so the view can bind the
		/// button state to DoLoginEnable.
		/// </summary>
		private bool _doLoginEnable;
		private OperationStateModel _operationState;

        public AdministratorLoginViewModel(
			ILoginService loginService, 
			IMvxNavigationService navigationService,
			ICompanyService companyService,
			IConnectivityService connectivityService,
			IEncryptionValidator encryptionValidator,
			IOperationStateService operationStateService,
			IEmailValidator emailValidator)
		{
			_emailValidator = emailValidator;
			PosList = new CustomObservableCollection<PosModel>();
			Companies = new CustomObservableCollection<CompanyModelView>();
			this._loginService = loginService;
			this._navigationService = navigationService;
			this._companyService = companyService;
			this._connectivityService = connectivityService;
			this._encryptionValidator = encryptionValidator;
			this.operationStateService = operationStateService;
			// The command polls these CanExecute delegates; the Email and Password setters call
			// RaiseCanExecuteChanged to make it poll again.
			this.DoLoginCommand = new MvxAsyncCommand(this.ExecuteDoLoginCommand, this.CanExecuteDoLoginCommand);
			this.ForgotPasswordCommand = new MvxAsyncCommand(this.ExecuteForgotPasswordCommand, this.CanExecuteForgotPasswordCommand);
		}

		public CustomObservableCollection<CompanyModelView> Companies { get;  set;}
		public CustomObservableCollection<PosModel> PosList { get; set; }
		public OperationStateModel OperationState 
		{
			get => _operationState;
			set
			{
				SetProperty(ref _operationState, value);
			}
		}

		public string Email
		{
			get => _email;
			set
			{
				SetProperty(ref _email, value);
				// RaiseCanExecuteChanged lets bound controls re-query, and the direct CanExecute
				// call runs CanExecuteDoLoginCommand right away so DoLoginEnable is refreshed even
				// with no listener.
				DoLoginCommand.RaiseCanExecuteChanged();
                DoLoginCommand.CanExecute();
				ForgotPasswordCommand.RaiseCanExecuteChanged();
			}
		}

		public bool LoginError
		{
			get => _loginError;
			set
			{
				SetProperty(ref _loginError, value);
			}
		}

		public string MessageError
		{
			get => _messageError;
			set
			{
				SetProperty(ref _messageError, value);
			}
		}

		public bool DoLoginEnable
		{
			get => _doLoginEnable;
			set
			{
				SetProperty(ref _doLoginEnable, value);
			}
		}

		public string Password 
		{
			get => _password;
			set
			{
				SetProperty(ref _password, value);
				// Password affects only the login command, so ForgotPasswordCommand is not
				// re-evaluated here.
				DoLoginCommand.RaiseCanExecuteChanged();
                DoLoginCommand.CanExecute();
            }
		}

		public MvxAsyncCommand DoLoginCommand { get; }

		public MvxAsyncCommand ForgotPasswordCommand { get; }

		public override void Prepare(OperationStateModel parameter)
		{
			// Writes the field directly, so no PropertyChanged is raised; this same object is
			// filled in later and passed to the next screen.
			_operationState = parameter;
		}

		private bool CanExecuteForgotPasswordCommand()
        {
			// Forgot password needs only a non-empty email, not one that passes the validator.
			return !string.IsNullOrEmpty(Email);
        }

		private async Task ExecuteForgotPasswordCommand()
		{
			IsLoading = true;

			await _loginService.ForgotPassword(Email)
				.ConfigureAwait(false);

			IsLoading = false;
		}

        private bool CanExecuteDoLoginCommand()
        {
			// The empty checks come first and short-circuit, so the validator never sees a null or
			// empty email; for example Email "a@b" with Password "x" enables login only if
			// IsValidEmail accepts "a@b".
			DoLoginEnable = !string.IsNullOrEmpty(Email) && !string.IsNullOrEmpty(Password) && _emailValidator.IsValidEmail(Email);
			return DoLoginEnable;
        }

		private async Task ExecuteDoLoginCommand()
        {
			// Clears any error from the previous attempt before trying again.
			LoginError = false;
			IsLoading = true;

			// Checked first so an offline attempt shows a connection message without calling the
			// login service.
			if (await _connectivityService.IsConnected())
			{
				if (await _loginService.DoLogin(Email, Password)
					.ConfigureAwait(false))
				{
					// ToUpper makes the match case-insensitive; a null Email gives null and takes
					// the normal company path.
					if (Email?.ToUpper() == "TESTE@DEMO.EXAMPLE")
					{
						await SetPosTest();
					}
					else
					{
						await PopulateCompanies();
					}
				}
				else
				{
					// Both failure branches stop the loading flag themselves; the success paths
					// leave it set while navigating.
					IsLoading = false;
					LoginError = true;
					MessageError = "Usuário e/ou senha inválidos";
				}
			}
			else
			{
				IsLoading = false;
				LoginError = true;
				MessageError = "Verifique a conexão e tente novamente.";
			}
        }

		private async Task PopulateCompanies()
		{
			try
			{
				// Replaced on each login so a repeated attempt does not append the same companies
				// twice.
				OperationState.Companies = new System.Collections.Generic.List<CompanyModelView>();
				Companies?.Clear();
				// A null result stays null through the ?. chain, and companies?.Count >= 1 is then
				// false, so it is handled like an empty list.
				var companies = (await _companyService.GetCompanies())
					?.OrderBy(n => n.Name)
					.ToList();

				if (companies?.Count >= 1)
				{
					companies.ForEach(Companies.Add);
					companies.ForEach(OperationState.Companies.Add);

					// A single company needs no chooser, so the POS is picked automatically if
					// possible.
					if (companies.Count == 1)
					{
						await PopulatePos();
						return;
					}
				}
				
				// Reached with zero or several companies.
				await this._navigationService.Navigate<ChooseCompanyViewModel, OperationStateModel>(_operationState);
			}
			catch
			{
				await this._navigationService.Navigate<ChooseCompanyViewModel, OperationStateModel>(_operationState);
			}
		}

		private async Task PopulatePos()
        {
			PosList = new CustomObservableCollection<PosModel>();
			try
			{
				if (Companies != null)
				{
					// Missing ids fall back to Guid.Empty and 0; if GetCompany returns null, the
					// existing OperationState.Company is kept.
					OperationState.Company = await _companyService.GetCompany(Companies?.FirstOrDefault()?.Id ?? System.Guid.Empty)
						?? OperationState.Company;

					// A null list from the service leaves allPos null, so the Count check throws
					// and control lands in the catch below.
					var allPos = (await _companyService.GetPosListForCompany(Companies?.FirstOrDefault()?.SimplifiedId ?? 0).ConfigureAwait(false))
						?.OrderBy(n => n.Name)
						.ToList();

					if (allPos.Count == 1)
					{
						OperationState.Pos = allPos.FirstOrDefault();
						if(OperationState.Pos?.SatDeviceActivationCode != null)
						{
							// Decrypted before the state is saved, so the saved POS holds the
							// decrypted activation code.
							OperationState.Pos.SatDeviceActivationCode = _encryptionValidator.DecryptString(OperationState.Pos.SatDeviceActivationCode);
						}
						
						// The same new id is sent with the link request and recorded on the POS as
						// BindedPosId.
						var id = System.Guid.NewGuid().ToString();
						if (OperationState.Pos != null)
						{
							await _companyService.PostPosLinked(
								id,
								OperationState.Pos.Id ?? System.Guid.Empty,
								OperationState.Company.SimplifiedId ?? 0);

							OperationState.Pos.BindedPosId = id;
							OperationState.Pos.IsPosBinded = true;
							OperationState.Pos.BindDate = System.DateTime.Now;
						}

						// Persisted before navigating so the next screen starts from the stored
						// state.
						await operationStateService.SaveOperationState(OperationState);

						await this._navigationService.Navigate<LoadCacheViewModel, OperationStateModel>(OperationState);
						return;
					}
				}
				// Reached when the POS count is not exactly one or Companies is null.
				await this._navigationService.Navigate<ChooseCompanyViewModel, OperationStateModel>(_operationState);
			}
			catch
			{
				await this._navigationService.Navigate<ChooseCompanyViewModel, OperationStateModel>(_operationState);
			}
		}

		private async Task SetPosTest()
		{
			// The demo path uses fixed company and linked-POS identifiers and has no try/catch, so
			// its errors reach the login command.
			OperationState.Company = await _companyService.GetCompany(System.Guid.Parse("1a849459-e9e1-4211-9318-5797e838b5b4"));
			var allPos = (await _companyService.GetAllPosLinked(OperationState.Company.SimplifiedId.GetValueOrDefault())).ToList();

			// Pos stays null when no linked POS has this id; the state is still saved and
			// navigation still happens.
			OperationState.Pos = allPos.FirstOrDefault(n => n.BindedPosId == "b2ba1ec8-10b7-449b-824b-fe3c3d5b2d61");
			if (OperationState.Pos != null)
			{
				OperationState.Pos.IsPosBinded = true;
			}

			await operationStateService.SaveOperationState(OperationState);

			await this._navigationService.Navigate<LoadCacheViewModel, OperationStateModel>(OperationState);
		}
	}
}
