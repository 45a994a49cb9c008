using Draberix.OrderCheck.Application.Contracts;
using Draberix.OrderCheck.Application.Services;
using Draberix.OrderCheck.Core.Helper;
using System;
using System.Windows;

namespace Draberix.Installer.SetupConfig
{
    /// <summary>
    /// Administrator sign-in: on success the companies of the account are listed in
    /// ChooseCompanyWindow, which binds the installer to the chosen one.
    /// </summary>
    public partial class AdministratorLoginWindow : Window
    {
        private readonly ILoginService _loginService;
        private readonly IOrderCheckServiceApplication _orderCheckServiceApplication;
        private readonly IUtility _utility;

        public AdministratorLoginWindow(ILoginService loginService, IOrderCheckServiceApplication orderCheckServiceApplication, IUtility utility)
        {
            _loginService = loginService;
            _orderCheckServiceApplication = orderCheckServiceApplication;
            _utility = utility;
            InitializeComponent();
        }

        private async void BtnLogin_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!await _loginService.DoLogin(TxtEmail.Text, TxtPassword.Password))
                {
                    MessageBox.Show("Usuário ou senha inválidos!", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                var companies = await _orderCheckServiceApplication.GetCompanies();
                this.Hide();
                new ChooseCompanyWindow(companies, _utility) { UserName = TxtEmail.Text, IsTestVersion = ChkTestVersion.IsChecked == true }.ShowDialog();
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Houve um erro ao entrar: " + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
