/*
 * Main configuration window that edits pdvconfig.xml in the working directory. On load it sets up
 * exception handling and selects a configuration type, which fills default values. It locks the
 * fields when the file already exists, then replaces the fields with the file's contents. Saving
 * validates every field, builds Globals.arquivo with CarregarParamentros and writes it through
 * Globals.SalvaArquivo, closing the window on success. The test buttons open a connection-test
 * dialog for the local Firebird file or for the SQL Server settings, and F2, F3 and F4 act as
 * shortcuts for the buttons.
 */
using System;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Draberix.Framework.Data;
using Draberix.Framework.IO;
using Draberix.Solus.GB;
using Draberix.Solus.Windows;
using PDV.BL;
using TextBox = System.Windows.Controls.TextBox;
using MessageBox = System.Windows.MessageBox;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;


namespace pdvconfig
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Each property reads or writes its control directly, so the controls are the only store
        /// of the values until CarregarParamentros copies them.
        /// </summary>
        public string CodPdv
        {
            get => txtCodPdv.Text;
            set => txtCodPdv.Text = value;
        }

        public string IdEmpresa
        {
            get => txtIdEmpresa.Text;
            set => txtIdEmpresa.Text = value;
        }

        public string UrlSynoza
        {
            get => txtUrlSrvSynoza.Text;
            set => txtUrlSrvSynoza.Text = value;
        }

        public string DiretorioUpdate
        {
            get => txtCaminhoUpdate.Text;
            set => txtCaminhoUpdate.Text = value;
        }

        public string LocalBanco
        {
            get => txtNomeBancoLocal.Text;
            set => txtNomeBancoLocal.Text = value;
        }

        public string NomeBanco
        {
            get => txtNomeServidor.Text;
            set => txtNomeServidor.Text = value;
        }

        public string Host
        {
            get => txtNomeHostServer.Text;
            set => txtNomeHostServer.Text = value;
        }

        public string Usuario
        {
            get => txtUserServer.Text;
            set => txtUserServer.Text = value;
        }

        /// <summary>
        /// Holds the decrypted password; it is encrypted only when copied into Globals.arquivo.
        /// </summary>
        public string Senha
        {
            get => txtSenhaServer.Password;
            set => txtSenhaServer.Password = value;
        }

        public MainWindow()
        {
            InitializeComponent();
            // Setup waits for Loaded so that the controls exist before the combo box and the file
            // are touched.
            Loaded += MainWindow_Loaded;
        }

        private void CarregarParamentros()
        {
            Globals.arquivo = new ArquivoConfigPdv
            {
                CodigoPdv = CodPdv,
                IdEmpresa = IdEmpresa.ToInt32(),
                UrlSrvSynoza = "net.tcp://" + UrlSynoza,
                LocalDbName = LocalBanco,
                LocalDbUserName = "",
                LocalDbPassword = "",
                LocalDbHostName = "localhost",
                LocalDbProviderName = "Firebird",
                ServerDbProviderName = "SqlServer",
                ServerDbName = NomeBanco,
                ServerDbHostName = Host,
                ServerDbUserName = Usuario,
                ServerDbPassword = bsSeguranca.Encriptar(Senha),
                DiretorioUpdate = DiretorioUpdate
            };
        }

        /// <summary>
        /// Fills the form from pdvconfig.xml when the file exists; otherwise it builds
        /// Globals.arquivo from the defaults already on the form. Any exception raised while
        /// reading goes to Globals.Handle.
        /// </summary>
        private void CarregarArquivo()
        {
            try
            {
                var arquivo = Directory.GetCurrentDirectory() + "\\pdvconfig.xml";

                if (File.Exists(arquivo))
                {

                    //Carregar o arquivo
                    Globals.arquivo = XmlFileHelper.Deserialize<ArquivoConfigPdv>(arquivo);
                    CodPdv          = Globals.arquivo.CodigoPdv;
                    IdEmpresa       = Globals.arquivo.IdEmpresa.ToString();
                    Globals.arquivo.UrlSrvSynoza = Globals.arquivo.UrlSrvSynoza.AsString().Replace("net.tcp://", "");
                    UrlSynoza                    = Globals.arquivo.UrlSrvSynoza;
                    LocalBanco                = Globals.arquivo.LocalDbName;
                    // A server name containing "cloud" in any letter case is shown as
                    // supervisor_pdv, so the next save rewrites it; a missing server name throws
                    // at ToLower and ends in Globals.Handle.
                    NomeBanco = Globals.arquivo.ServerDbName.ToLower().Contains("cloud")
                        ? "supervisor_pdv"
                        : Globals.arquivo.ServerDbName;
                    Host       = Globals.arquivo.ServerDbHostName;
                    // Decrypts the stored password for editing; Encriptar in CarregarParamentros
                    // encrypts it again on save.
                    Senha      = bsSeguranca.Decriptar(Globals.arquivo.ServerDbPassword);
                    Usuario    = Globals.arquivo.ServerDbUserName;
                    DiretorioUpdate = Globals.arquivo.DiretorioUpdate;
                    // Repeats the same test to tell the user that the name shown differs from the
                    // one in the file.
                    if (Globals.arquivo.ServerDbName.ToLower().Contains("cloud"))
                        MessageBox.Show("Banco DBSOLUS_CLOUD configurado, salve as alterações para o banco supervisor_pdv");
                }
                else
                {
                    CarregarParamentros();
                }
            }
            catch (Exception e)
            {
                Globals.Handle(e);
            }

        }

        /// <summary>
        /// Every field is checked even after a failure, because &amp;= does not short-circuit. For
        /// example, with CodPdv and DiretorioUpdate empty, two messages appear and false is
        /// returned.
        /// </summary>
        private bool ValidarEntrada()
        {
            bool result = true;

            //valor esta em true para ser validado a alteração em true

            result &= ValidarCampo(CodPdv, "Cod. Pdv.");
            result &= ValidarCampo(IdEmpresa, "ID. Empresa");
            result &= ValidarCampo(UrlSynoza, "SYNOZA (IP/Host:Porta)");
            result &= ValidarCampo(NomeBanco, "Nome do banco de dados.");
            result &= ValidarCampo(Host, "Nome do Host.");
            result &= ValidarCampo(Usuario, "Nome do Usuário.");
            result &= ValidarCampo(Senha, "Senha.");
            result &= ValidarCampo(DiretorioUpdate, "Pasta de atualização");

            return result;
        }

        private static bool ValidarCampo(string text, string campo)
        {
            if (string.IsNullOrEmpty(text))
            {
                MessageBox.Show(
                    $"Preencha o campo {campo}",
                    bsPdv.MSG_TITULO_PDV,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resets the form to the defaults for the selected type, discarding anything typed. An
        /// item whose text is "PDV" points the host, URL and update folder at the server machine;
        /// any other item points them at the local machine.
        /// </summary>
        private void PreencheCamposCombo()
        {
            txtCodPdv.Text         = "";
            txtIdEmpresa.Text      = "1";
            txtUserServer.Text     = "USUARIO_PDV";
            txtSenhaServer.Password = "<senha-padrao>";

            txtNomeServidor.Text = "supervisor_pdv";

            // The selected item is read as a ComboBoxItem, and its Content is compared as text.
            string valor = (cbxTipoConfiguracao.Items[cbxTipoConfiguracao.SelectedIndex] as ComboBoxItem).Content.AsString();

            if(valor == "PDV")
            {
                txtNomeHostServer.Text = "SERVIDOR\\SQLEXPRESS";
                txtUrlSrvSynoza.Text = "servidor:8986";
                txtCaminhoUpdate.Text = "\\\\SERVIDOR\\UPDATES\\";
            }
            else
            {
                txtNomeHostServer.Text = "(LOCAL)\\SQLEXPRESS";
                txtUrlSrvSynoza.Text = "localhost:8986";
                txtCaminhoUpdate.Text = "D:\\UPDATES\\";
            }
        }

        /// <summary>
        /// View mode for an existing file: the path and connection controls and their labels are
        /// locked, OK is hidden, and Editar and Salvar are shown; the PDV code and company ID boxes
        /// are not touched here.
        /// </summary>
        private void DesabilitarCampos()
        {
            txtUrlSrvSynoza.IsEnabled = false;
            txtNomeBancoLocal.IsEnabled = false;
            txtNomeServidor.IsEnabled = false;
            txtNomeHostServer.IsEnabled = false;
            txtUserServer.IsEnabled = false;
            txtSenhaServer.IsEnabled = false;
            txtCaminhoUpdate.IsEnabled = false;
            lblEndSynoza.IsEnabled = false;
            lblLocalNome.IsEnabled = false;
            lblNomeServidor.IsEnabled = false;
            lblHost.IsEnabled = false;
            lblUser.IsEnabled = false;
            lblSenha.IsEnabled = false;
            lblAtualizacao.IsEnabled = false;
            btnBuscarPasta.IsEnabled = false;
            btnDefaultFolder.IsEnabled = false;
            btnOk.Visibility = Visibility.Hidden;
            btnEditar.Visibility = Visibility.Visible;
            btnSalvar.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Edit mode: unlocks the controls, collapses Salvar, hides Editar and shows OK, which is
        /// labelled "Salvar e Fechar F3" when pdvconfig.xml exists and "Salvar" for a first setup.
        /// </summary>
        private void HabilitaCampos()
        {
            txtUrlSrvSynoza.IsEnabled = true;
            txtNomeServidor.IsEnabled = true;
            txtNomeHostServer.IsEnabled = true;
            txtUserServer.IsEnabled = true;
            txtSenhaServer.IsEnabled = true;
            txtCaminhoUpdate.IsEnabled = true;
            lblEndSynoza.IsEnabled = true; ;
            lblLocalNome.IsEnabled = true;
            lblNomeServidor.IsEnabled = true;
            lblHost.IsEnabled = true;
            lblUser.IsEnabled = true;
            lblSenha.IsEnabled = true;
            lblAtualizacao.IsEnabled = true;
            btnBuscarPasta.IsEnabled = true;
            btnDefaultFolder.IsEnabled = true;
            btnSalvar.Visibility = Visibility.Collapsed;
            var arquivo = Directory.GetCurrentDirectory() + "\\pdvconfig.xml";
            btnOk.Content = File.Exists(arquivo) ? "Salvar e Fechar F3" : "Salvar" ;
            btnOk.Visibility = Visibility.Visible;
            btnEditar.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Order matters here. The handler is created first because Handle needs WinHandler.
        /// Setting SelectedIndex can fire SelectionChanged, which fills in defaults, and
        /// CarregarArquivo then replaces them with any saved values.
        /// </summary>
        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Globals.DefinirTratamentoExcecao();
            cbxTipoConfiguracao.SelectedIndex = 1;
            var arquivo = Directory.GetCurrentDirectory() + "\\pdvconfig.xml";
            if (File.Exists(arquivo))
                DesabilitarCampos();
            else
                HabilitaCampos();

            CarregarArquivo();
            txtIdEmpresa.SelectAll();
            cbxTipoConfiguracao.Focus();
        }

        /// <summary>
        /// The window closes only when SalvaArquivo returns true, so a failed save leaves the form
        /// open with its values intact.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (ValidarEntrada())
            {
                CarregarParamentros();

                //Gerar o arquivo
                if (Globals.SalvaArquivo())
                {
                    MessageBox.Show("Arquivo gerado com sucesso!", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    Close();
                }
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #region "Eventos de botões"
        /// <summary>
        /// The selected path is passed by ref to FNC.VerificaBarraDir, so it can be changed before
        /// it fills the update folder box.
        /// </summary>
        private void btnBuscarPasta_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                DialogResult result = folderBrowserDialog.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    string folderPath = folderBrowserDialog.SelectedPath;
                    FNC.VerificaBarraDir(ref folderPath);
                    txtCaminhoUpdate.Text = folderPath;
                }
            }
            catch (Exception ex)
            {
                Globals.Handle(ex);
            }
        }

        #endregion

        private void btnEditar_Click(object sender, RoutedEventArgs e)
        {
            HabilitaCampos();
        }

        /// <summary>
        /// Opens a Firebird connection to the file in LocalBanco on localhost port 3050 with no
        /// user or password and reports the resulting state; any exception goes to Globals.Handle.
        /// </summary>
        private void TestarConexaoLocal()
        {
            try
            {
                DatabaseConnection pdvConexao = new DatabaseConnection("Firebird",
                    "localhost",
                    LocalBanco,
                    "",
                    "",
                    "3050");

                pdvConexao.DbConnection.Open();

                if (pdvConexao.DbConnection.State == ConnectionState.Open)
                {
                    MessageBox.Show(
                        "Conexão ao banco realizada com sucesso.",
                        bsPdv.MSG_TITULO_PDV,
                        MessageBoxButton.OK,
                        MessageBoxImage.Asterisk);
                }
                else
                {
                    MessageBox.Show(
                        "Não foi possível conectar-se com o banco.",
                        bsPdv.MSG_TITULO_PDV,
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                }
            }
            catch (Exception e)
            {
                Globals.Handle(e);
            }
        }

        #region "Eventos do Campo Local"
        /// <summary>
        /// Checks that the file exists, then passes Firebird settings for it to FrmConfigDbTeste,
        /// shown modally with this window as its owner.
        /// </summary>
        private void btnLocal_Click(object sender, RoutedEventArgs e)
        {
            if (File.Exists(txtNomeBancoLocal.Text))
            {
                DbConfigFile configuracoesBancoDeDadosAtuais = new DbConfigFile
                {
                    DbProvider   = "Firebird",
                    DbName       = LocalBanco,
                    DbPassword   = "",
                    DbServerName = "localhost",
                    DbUserName   = "",
                    DbServerPort = ""
                };

                FrmConfigDbTeste cfgDb =
                    new FrmConfigDbTeste(configuracoesBancoDeDadosAtuais) {Owner = this};

                cfgDb.ShowDialog();
            }
            else
            {
                MessageBox.Show(
                    "Não foi possível encontrar o arquivo do banco de dados.",
                    bsPdv.MSG_TITULO_PDV,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
            }
        }


        private void btnServer_Click(object sender, RoutedEventArgs e)
        {
            // ValidarEntrada checks the whole form, not only the server fields, so an empty PDV
            // code also blocks the test.
            if (ValidarEntrada())
            {
                var dataProvider = "SqlServer";
                DbConfigFile configuracoesBancoDeDadosAtuais = new DbConfigFile
                {
                    DbProvider   = dataProvider,
                    DbName       = NomeBanco,
                    DbPassword   = Senha,
                    DbServerName = Host,
                    DbUserName   = Usuario,
                    DbServerPort = ""
                };

                FrmConfigDbTeste cfgDb =
                    new FrmConfigDbTeste(configuracoesBancoDeDadosAtuais) { Owner = this };

                cfgDb.ShowDialog();
            }
        }

        #endregion

        /// <summary>
        /// F3 follows the visible button: it saves through btnOK_Click in edit mode and switches to
        /// edit mode otherwise. F4 closes the window. F2 calls btnSalvar_Click in either mode, so
        /// it validates and saves even while the fields are locked.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (btnOk.Visibility == Visibility.Visible)
            {
                if (e.Key == Key.F3)
                {
                    btnOK_Click(sender, e);
                }
            }
            else
            {
                if (e.Key == Key.F3)
                {
                    btnEditar_Click(sender, e);
                }
            }

            if (e.Key == Key.F4)
            {
                btnCancel_Click(sender, e);
            }

            if (e.Key == Key.F2)
            {
                btnSalvar_Click(sender, e);
            }
        }

        /// <summary>
        /// Fills the update folder with a fixed shared path without checking that the path exists.
        /// </summary>
        private void btnDefaultFolder_Click(object sender, RoutedEventArgs e)
        {
            txtCaminhoUpdate.Text = "\\\\Servidor\\Updates\\";
        }

        /// <summary>
        /// Every change of type resets the form through PreencheCamposCombo, overwriting values
        /// loaded from the file.
        /// </summary>
        private void cbxTipoConfiguracao_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PreencheCamposCombo();
        }

        /// <summary>
        /// Filters keys for the PDV code box by setting Handled, which stops further processing of
        /// the key. Tab is tested first, so Shift+Tab still moves focus, while other Shift
        /// combinations are blocked. Comma, decimal, number-pad digits, Enter and Escape pass. Any
        /// other key is blocked unless its KeyConverter text starts with a digit, so a letter key
        /// such as A is blocked.
        /// </summary>
        private void txtCodPdv_KeyDown(object sender, KeyEventArgs e)
        {
            KeyConverter keyConverter = new KeyConverter();
            if(e.Key == Key.Tab)
            {

            }
            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
            {
                e.Handled = true;
            }
            else if(e.Key == Key.OemComma || e.Key == Key.Decimal || e.Key == Key.NumPad0 || e.Key == Key.NumPad1 || e.Key == Key.NumPad2 || e.Key == Key.NumPad3 || e.Key == Key.NumPad4 || e.Key == Key.NumPad5 || e.Key == Key.NumPad6 || e.Key == Key.NumPad7 || e.Key == Key.NumPad8 || e.Key == Key.NumPad9 || e.Key == Key.Return || e.Key == Key.Tab || e.Key == Key.Escape)
            {

            }
            else if (!char.IsNumber(keyConverter.ConvertTo(e.Key, typeof(string)) as string, 0))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same steps as btnOK_Click; this is the save button shown in view mode, and F2 also calls
        /// it.
        /// </summary>
        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            if (ValidarEntrada())
            {
                CarregarParamentros();

                //Gerar o arquivo
                if (Globals.SalvaArquivo())
                {
                    MessageBox.Show("Arquivo gerado com sucesso!", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    Close();
                }
            }
        }
    }
}
