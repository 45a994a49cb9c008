using System.Windows;
using System.Windows.Controls;
using Draberix.Framework.Update.Properties;

namespace Draberix.Framework.Windows.Update
{
    /// <summary>
    /// Edits the update settings (download folder, server file URL, user, password). Save copies the
    /// fields into Setting and raises SaveClick, whose handler stores them.
    /// </summary>
    public class ManualUpdateWindow : Window
    {
        private readonly TextBox txtPasta = new TextBox();
        private readonly TextBox txtUrl = new TextBox();
        private readonly TextBox txtUsuario = new TextBox();
        private readonly PasswordBox txtSenha = new PasswordBox();

        public UpdateSetting Setting { get; private set; }

        public event RoutedEventHandler SaveClick;

        public ManualUpdateWindow(UpdateSetting setting)
        {
            Setting = setting;
            Title = "Atualizações";
            Width = 460;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            txtPasta.Text = setting.UPDATE_DOWNLOAD_PATH;
            txtUrl.Text = setting.UPDATE_SERVER_FILE_URL;
            txtUsuario.Text = setting.UPDATE_SERVER_USERNAME;
            txtSenha.Password = setting.UPDATE_SERVER_PASSWORD ?? "";

            var btnSalvar = new Button { Content = "Salvar", Width = 100, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            btnSalvar.Click += (s, e) =>
            {
                Setting.UPDATE_DOWNLOAD_PATH = txtPasta.Text;
                Setting.UPDATE_SERVER_FILE_URL = txtUrl.Text;
                Setting.UPDATE_SERVER_USERNAME = txtUsuario.Text;
                Setting.UPDATE_SERVER_PASSWORD = txtSenha.Password;
                SaveClick?.Invoke(this, e);
            };

            var painel = new StackPanel { Margin = new Thickness(8) };
            painel.Children.Add(new Label { Content = "Pasta de download" });
            painel.Children.Add(txtPasta);
            painel.Children.Add(new Label { Content = "Endereço do arquivo no servidor" });
            painel.Children.Add(txtUrl);
            painel.Children.Add(new Label { Content = "Usuário" });
            painel.Children.Add(txtUsuario);
            painel.Children.Add(new Label { Content = "Senha" });
            painel.Children.Add(txtSenha);
            painel.Children.Add(btnSalvar);
            Content = painel;
        }
    }
}
