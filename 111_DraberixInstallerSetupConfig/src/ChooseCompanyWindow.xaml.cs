/*
 * Lets the user pick a company from a list that filters by name as they type, then binds the
 * installer to that company on this machine. The window is its own data context, so the filter
 * text and filtered list reach the view through change notifications. Choosing a company, by click
 * or automatically when there is only one, runs SaveCompanyId. That call checks for a bind on
 * another machine, may ask the user to confirm, sends a bind request and closes the window on
 * success. Closing is refused while no company is selected.
 */
using Draberix.Installer.Infrastructure.RequestModels;
using Draberix.Installer.Infrastructure.Services;
using Draberix.OrderCheck.Application.Model;
using Draberix.OrderCheck.Core.Helper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Draberix.Installer.SetupConfig
{
    /// <summary>
    /// Lógica interna para ChooseCompanyWindow
    /// </summary>
    public partial class ChooseCompanyWindow : Window, INotifyPropertyChanged
    {
        private readonly IUtility _utility;
        private string _nameFilteredCompany;
        public bool IsTestVersion { get; set; }
        public string UserName { get; set; }
        public CompanyModel SelectedCompany { get; set; }
        public IEnumerable<CompanyModel> Companies { get; set; }
        /// <summary>
        /// The null check covers filter changes that arrive before the constructor assigns
        /// Companies.
        /// </summary>
        public string NameFilteredCompany
        {
            get => _nameFilteredCompany;
            set
            {
                SetProperty(ref _nameFilteredCompany, value);
                Task.Delay(5);
                if (this.Companies != null)
                {
                    ExecuteFilterCompanies();
                }
            }
        }
        public bool FilterAvailable { get; set; } = true;
        public ObservableCollection<CompanyModel> CompanyFilterList { get; set; } = new ObservableCollection<CompanyModel>();

        public ChooseCompanyWindow(IEnumerable<CompanyModel> companies, IUtility utility)
        {
            _utility = utility;
            InitializeComponent();
            this.DataContext = this;
            this.Companies = companies;
            // With exactly one company, the choice is automatic and the bind is attempted at once;
            // otherwise the full list is shown and the window stays above others.
            if (companies.Count() == 1)
            {
                this.SelectedCompany = companies.First();
                SaveCompanyId(companies.First().SimplifiedId ?? 0);
            }
            else
            {
                this.ExecuteFilterCompanies();
                this.Topmost = true;
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // A declined or failed bind leaves SelectedCompany null through the click handler, so
            // the window keeps refusing to close.
            if (this.SelectedCompany == null)
            {
                MessageBox.Show("Nenhuma empresa foi selecionada!", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                e.Cancel = true;
            }
        }

        private void TxtFilterCompany_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            this.NameFilteredCompany = (sender as Xceed.Wpf.Toolkit.WatermarkTextBox)?.Text;
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Maps the clicked grid back to its ListViewItem to reach the bound CompanyModel; a
            // click outside any item gives null and is ignored.
            var company = ((System.Windows.Controls.ListViewItem)CompanyListView.ContainerFromElement((System.Windows.Controls.Grid)sender))
                ?.Content;
            if (company != null)
            {
                this.SelectedCompany = (CompanyModel)company;
                SaveCompanyId(SelectedCompany.SimplifiedId ?? 0);
                // Still visible means SaveCompanyId did not close the window (id 0, declined
                // prompt, failed bind or error), so the selection is dropped.
                if (this.IsVisible)
                {
                    this.SelectedCompany = null;
                }
            }
        }

        private void ExecuteFilterCompanies()
        {
            this.CompanyFilterList.Clear();
            // A null, empty or whitespace-only filter shows every company; otherwise ToUpper makes
            // the substring test case-insensitive, e.g. filter "ph" keeps "Alpha".
            if (!string.IsNullOrEmpty(NameFilteredCompany?.Trim()))
            {
                foreach (var company in new ObservableCollection<CompanyModel>(this.Companies.Where(x => x.Name.ToUpper().Contains(NameFilteredCompany.ToUpper()))))
                {
                    this.CompanyFilterList.Add(company);
                }
            }
            else
            {
                foreach (var company in this.Companies)
                {
                    this.CompanyFilterList.Add(company);
                }
            }
        }

        #region Binding

        protected bool SetProperty<T>(ref T backingStore, T value,
           [CallerMemberName] string propertyName = "",
           Action onChanged = null)
        {
            // An unchanged value returns false and raises no event.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        private void SaveCompanyId(int companyId)
        {
            try
            {
                // A null SimplifiedId arrives here as 0 and is treated as no company, so nothing
                // is bound.
                if (companyId == 0) return;

                if(CheckInstallerBind(companyId))
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown and swallowed, leaving the window open for another choice.
                MessageBox.Show("Houve um erro ao salvar os dados: " + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private bool CheckInstallerBind(int companyId)
        {
            var removeExternals = InstallerConfigService.GetInstallerBindStatusByCompanyId(companyId);

            // If another machine is already bound, only a Yes answer continues; any other answer
            // returns false before any request is built.
            if (removeExternals && (MessageBox.Show(
                this,
                "Fui detectado uma instalação anterior em um outro computador. \nAo continuar com a instalação, os serviços dos demais computadores serão removidos. \nDeseja continuar?",
                "", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes))
            {
                return false;
            }

            var encodedCompanyId = _utility.EncodeText(companyId.ToString());
            int architecture = Environment.Is64BitOperatingSystem ? 64 : 32;
            // MachineName takes the form DOMAIN-user/HOST, and a new BindedId is generated on
            // every call.
            var installerBind = new SetInstallerBindRequest()
            {
                CompanyId = companyId,
                EncodedCompanyId = encodedCompanyId,
                BindedBy = this.UserName,
                BindedId = Guid.NewGuid(),
                IsTestVersion = this.IsTestVersion,
                MachineName = Environment.UserDomainName + "-" + Environment.UserName + "/" + Environment.MachineName,
                MachineInfo = string.Format("OS: {0} ({1} bits)", Environment.OSVersion, architecture)
            };

            // This result decides whether SaveCompanyId closes the window.
            return InstallerConfigService.BindInstaller(installerBind);
        }
    }
}
