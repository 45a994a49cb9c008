/*
 * Edits database connection settings and persists them as an XML DbConfigFile at DiretorioArquivo
 * plus NomeArquivo. On load, the provider list is filled from the DbConnectionProvider enum and
 * any saved file populates the fields. Salvar validates the input, builds a new DbConfigFile and
 * serializes it. TestarConexao validates the input and runs the check through FrmConfigDbTeste,
 * with or without showing it. Errors go to WinHandler, so SetHandler must be called first, and the
 * password is stored through bsSeguranca.Encriptar and read back through Decriptar.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.IO;
using Draberix.Framework.Windows.Handling;
using Draberix.Solus.GB;
using Draberix.Framework.Windows.Controls;

namespace Draberix.Solus.Windows
{
    public partial class UcConfigDb : UserControl
    {
        /// <summary>
        /// When false, CarregarArquivo loads nothing, and Salvar writes nothing and returns false.
        /// </summary>
        public bool UsaArquivo { get; set; }
        /// <summary>
        /// Becomes the owner of the test dialog when set; left null, the dialog is shown without an
        /// owner.
        /// </summary>
        public Window Owner { get; set; }

        /// <summary>
        /// Shows or hides the driver row by sizing grid rows row0 and row1: 24 and 4 pixels when
        /// shown, 0 and 0 when hidden.
        /// </summary>
        public bool ShowDriverOption
        {
            get
            {
                return _showDriver;

            }
            set
            {
                _showDriver = value;

                if (_showDriver)
                {
                    row0.Height = new GridLength(24);
                    row1.Height = new GridLength(4);                    
                }
                else
                {
                    row0.Height = new GridLength(0);
                    row1.Height = new GridLength(0);                   
                }
            }
        }
        private bool _showDriver = true;

        public UcConfigDb()
        {
            InitializeComponent();

            // Defaults to dbconfig.xml in the current directory. A failure here is swallowed,
            // leaving UsaArquivo false.
            try
            {
                this.DiretorioArquivo = DirectoryHelper.GetCurrentDirectoryPath();
                this.NomeArquivo = "dbconfig.xml";
                this.UsaArquivo = true;
            }
            catch
            { }
        }

        /// <summary>
        /// Both properties receive the same object: WinHandler is what this control's catch blocks
        /// call, while Handler exposes it as an ExceptionHandler.
        /// </summary>
        public void SetHandler(WindowExceptionHandler handler)
        {
            this.WinHandler = handler;
            this.Handler = handler;
        }

        public string NomeArquivo { get; set; }

        public string DiretorioArquivo { get; set; }

        public WindowExceptionHandler WinHandler { get; set; }

        public ExceptionHandler Handler { get; set; }     

        private DbConfigFile ArquivoConfig { get; set; }

        /// <summary>
        /// The Default* properties read and write the input fields directly, so setting one after
        /// the saved file is loaded overwrites the loaded value.
        /// </summary>
        public string DefaultDbName
        {
            get { return this.txtNomeBanco.Text; }
            set { this.txtNomeBanco.Text = value; }
        }

        public string DefaultDbUser
        {
            get { return this.txtUsuario.Text; }
            set { this.txtUsuario.Text = value; }
        }

        public string DefaultDbPath
        {
            get { return this.txtNomeHost.Text; }
            set { this.txtNomeHost.Text = value; }
        }
        
        public string DefaultDbType
        {
            get { return this.cmbProvedores.SelectedValue.AsString(); }
            set {this.cmbProvedores.SelectedValue = value;}
        }


        public string DbPassword
        {
            get { return this.txtSenha.Password; }
            set { this.txtSenha.Password = value;  }
        }

        public bool IsConnected { get; set; }

        /// <summary>
        /// Items is cleared first because WPF refuses an ItemsSource while the Items collection
        /// holds entries; the combo then lists the enum member names.
        /// </summary>
        private void CarregarProvedores()
        {
            cmbProvedores.Items.Clear();

            string[] items = Enum.GetNames(typeof(DbConnectionProvider));

            cmbProvedores.ItemsSource = items;
        }

        /// <summary>
        /// Joins directory and name by plain concatenation, so DiretorioArquivo must end with a
        /// path separator. Any read or parse error returns null instead of throwing.
        /// </summary>
        public DbConfigFile GetDbConfigFile()
        {
            try
            {
                string nomeArq = this.DiretorioArquivo + this.NomeArquivo;

                return XmlFileHelper.Deserialize<DbConfigFile>(nomeArq);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void CarregarArquivo()
        {
            try
            {
                if (UsaArquivo)
                {
                    ArquivoConfig = GetDbConfigFile();

                    // A null result leaves the current field values untouched; the provider is
                    // never restored from the file.
                    if (ArquivoConfig != null)
                    {
                        this.txtNomeHost.Text = ArquivoConfig.DbServerName.AsString();
                        this.txtNomeBanco.Text = ArquivoConfig.DbName.AsString();
                        this.txtSenha.Password = bsSeguranca.Decriptar(ArquivoConfig.DbPassword);
                        this.txtUsuario.Text = ArquivoConfig.DbUserName.AsString();
                    }
                }
            }
            catch (Exception ex)
            {
                this.WinHandler.Handle(ex);
            }
        }

        /// <summary>
        /// Requires database, server and user; the password may be empty. Each missing field adds
        /// its label's text on its own line, so a blank database and user give two lines. Any
        /// message shows the warning and returns false.
        /// </summary>
        public bool ValidarEntrada()
        {
            bool ret = true;

            try
            {
                StringBuilder stb = new StringBuilder();

                if (string.IsNullOrEmpty(this.txtNomeBanco.Text))
                {
                    stb.Append(" - " + this.lblBancoDados.Content.AsString());
                    stb.Append(Environment.NewLine);
                }

                if (string.IsNullOrEmpty(this.txtNomeHost.Text))
                {
                    stb.Append(" - " + this.lblServidor.Content.AsString());
                    stb.Append(Environment.NewLine);
                }

                if (string.IsNullOrEmpty(this.txtUsuario.Text))
                {
                    stb.Append(" - " + this.lblUser.Content.AsString());        
                    stb.Append(Environment.NewLine);
                }

                string txtMsg = stb.ToString();
                ret = txtMsg.Length == 0;

                if (!ret)
                {
                    MessageBox.Show("Preencha o(s) campo(s): " + Environment.NewLine + txtMsg, "Atenção!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception ex)
            {
                this.WinHandler.Handle(ex);
            }

            return ret;
        }

        /// <summary>
        /// Returns true only when validation passes, UsaArquivo is set and Serialize reports
        /// success. Each call replaces ArquivoConfig with a new object holding an empty port and
        /// the encrypted password.
        /// </summary>
        public bool Salvar()
        {
            bool ret = false;

            try
            {
                if (this.ValidarEntrada())
                {
                    if (this.UsaArquivo)
                    {
                        this.ArquivoConfig = new DbConfigFile();
                        this.ArquivoConfig.DbServerName = this.txtNomeHost.Text;
                        this.ArquivoConfig.DbServerPort = "";
                        this.ArquivoConfig.DbName = this.txtNomeBanco.Text;
                        this.ArquivoConfig.DbProvider = this.cmbProvedores.SelectedValue.AsString();
                        this.ArquivoConfig.DbUserName = this.txtUsuario.Text;
                        this.ArquivoConfig.DbPassword = bsSeguranca.Encriptar(this.txtSenha.Password);

                        string nomeArq = this.DiretorioArquivo + this.NomeArquivo;

                        bool sct = XmlFileHelper.Serialize<DbConfigFile>(nomeArq, ArquivoConfig);

                        ret = sct;
                    }
                }
            }
            catch (Exception ex)
            {
                this.WinHandler.Handle(ex);
            }

            return ret;
        }

        private void btnServer_Click(object sender, RoutedEventArgs e)
        {
            this.TestarConexao(true);
        }

        /// <summary>
        /// Uses the password as typed and saves nothing, and returns false if validation fails.
        /// With showWindow true, it shows FrmConfigDbTeste modally and returns its IsConnected.
        /// Otherwise, the form is only constructed and its TestarConexao is called directly.
        /// </summary>
        public bool TestarConexao(bool showWindow)
        {
            if (this.ValidarEntrada())
            {
                string provider = this.cmbProvedores.SelectedValue.AsString();

                DbConfigFile file = new DbConfigFile();
                file.DbProvider = provider;
                file.DbName = this.txtNomeBanco.Text;
                file.DbPassword = this.txtSenha.Password;
                file.DbServerName = this.txtNomeHost.Text;
                file.DbUserName = this.txtUsuario.Text;
                file.DbServerPort = "";

                FrmConfigDbTeste frm = new FrmConfigDbTeste(file);

                if (showWindow)
                {
                    if (this.Owner != null)
                    {
                        frm.Owner = this.Owner;
                    }

                    frm.ShowDialog();

                    return frm.IsConnected;
                }
                else
                {
                    string msgErro = "";

                    return frm.TestarConexao(out msgErro);
                }
            }

            return false;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Providers must be listed before SelectedItem is set; the selection takes effect
                // only if an enum name equals SqlServer exactly.
                this.CarregarProvedores();
                this.CarregarArquivo();

                // Forced after the file loads, whatever provider the file held.
                this.cmbProvedores.SelectedItem = "SqlServer";
            }
            catch(Exception)
            { }
        }

        /// <summary>
        /// Selecting all on focus lets typing replace the existing password.
        /// </summary>
        private void txtSenha_GotFocus(object sender, RoutedEventArgs e)
        {
            this.txtSenha.SelectAll();
        }
    }
}
