/*
 * Hosts the WPF main window of the concentrator. The constructor refuses a second running
 * instance, checks the installed .NET Framework, wires the exception handler and log, then builds
 * the controls. On Loaded it reads the database configuration, retries a server date query until
 * the server answers, hands the connection to the service user control and may cap SQL Server
 * memory. On ContentRendered it starts the SYNOZA service. The user control calls back through two
 * delegates, one to reload the database config and one to redraw the tray icon, and every close
 * path asks for a login or a confirmation before the process is killed.
 */
using Akavache;
using IWshRuntimeLibrary;
using Draberix.Database;
using Draberix.Framework.Core;
using Draberix.Framework.Core.Reflection;
using Draberix.Framework.Core.Util;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.IO;
using Draberix.Framework.Log;
using Draberix.Framework.Windows;
using Draberix.Framework.Windows.Management;
using Draberix.Framework.Windows.Update;
using Draberix.Solus;
using Draberix.Solus.GB;
using Draberix.Solus.SRV.Host;
using Draberix.Solus.Windows;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Resources;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using Application = System.Windows.Application;
using Brush = System.Windows.Media.Brush;
using Button = System.Windows.Controls.Button;
using ColorConverter = System.Windows.Media.ColorConverter;
using ContextMenu = System.Windows.Forms.ContextMenu;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using KeyEventHandler = System.Windows.Input.KeyEventHandler;
using MenuItem = System.Windows.Controls.MenuItem;
using MessageBox = System.Windows.MessageBox;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using Window = System.Windows.Window;
using DatabaseConnection = Draberix.Database.DatabaseConnection;

namespace Concentrador
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        NotifyIcon myNotifyIcon;
        /// <summary>
        /// Tray icon for the SYNOZA service, created by the first ConfigurarSystemTray call and
        /// made visible only while the window is minimized to the tray.
        /// </summary>
        NotifyIcon myNotifyIconSYNOZA;
        /// <summary>
        /// Last update dialog opened, kept so SalvarConfiguracaoUpdate can read the settings edited
        /// in it.
        /// </summary>
        ManualUpdateWindow win;
        /// <summary>
        /// True only while the exit login dialog is open; ShowWindow and the tray exit item ignore
        /// clicks while it is set.
        /// </summary>
        private bool saindoAplicacao = false;
        /// <summary>
        /// Set when loading fails with a supervisor_pdv error, and cleared once the warning has
        /// been shown.
        /// </summary>
        public bool falhaBancoSupervisor = false;

        /// <summary>
        /// Order matters here: the handler and its output are set up before the try so that its
        /// catch can use Globals.WinHandler, and assData is set before the log and before
        /// InitControls, which reads it for the title and the About menu.
        /// </summary>
        public MainWindow()
        {
            if (Diagnostics.IsRunningInstance())
            {
                MessageBox.Show("Já existe uma instância deste programa em execução!", "Atenção", MessageBoxButton.OK, MessageBoxImage.Warning);
                FecharAplicacao();
                return;
            }


            ValidateDotFramework();


            BlobCache.ApplicationName = "DraberixConcentrador";
            var output = new HandlerOutput();
            output.WriteInTextFile = true;

            // WriteInWindows is turned on only when no debugger is attached; the text file is
            // always written.
            if (Debugger.IsAttached == false)
            {
                output.WriteInWindows = true;
            }

            Globals.WinHandler = new Draberix.Framework.Windows.Handling.WindowExceptionHandler();
            Globals.WinHandler.AddDraberixHandlerPolicies(output, null);
            Globals.WinHandler.Settings.POLICY = "Base";
            Globals.Handler = Globals.WinHandler;

            try
            {
                Globals.assData = new AssemblyData(Application.ResourceAssembly);
                Globals.Log = Globals.DefineLog();
                Globals.GravaLog(TraceLogEventType.Information, "Iniciou aplicação às " + SystemDateTimeExtensions.ToShortDateTimeString(DateTime.Now));

                // InitializeComponent must run before InitControls, which touches the named
                // controls it creates.
                InitializeComponent();
                InitControls();

                // The callback is added for every ServicePointManager connection in the process,
                // and it accepts a server certificate only when the check reported no SSL policy
                // errors.
                ServicePointManager.ServerCertificateValidationCallback +=
                (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            }
            catch (Exception ex)
            {
                // Any start-up failure is reported and then kills the process, so a half-built
                // window is never left running.
                Globals.WinHandler.Handle(ex);
                FecharAplicacao();
            }
        }

        /// <summary>
        /// Compares the installed framework with a minimum release value, whose display name comes
        /// from Utils.GetDotVersion. When the check fails, both names are shown and the process is
        /// killed. Any exception thrown by the check itself is swallowed, so start-up then
        /// continues unchecked.
        /// </summary>
        private void ValidateDotFramework()
        {
            try
            {
                int minNetFx45 = 394802;
                string minNetFx45Name = Utils.GetDotVersion(minNetFx45);
                string currentNetFx45Name;

                var result = Utils.CheckFor45DotVersion(minNetFx45, out currentNetFx45Name);
                if (result == false)
                {
                    MessageBox.Show("Currently installed: " + currentNetFx45Name + Environment.NewLine + "Minimum required: " + minNetFx45Name, ".NET Framework", MessageBoxButton.OK, MessageBoxImage.Error);
                    FecharAplicacao();
                }
            }
            catch { }
        }

        /// <summary>
        /// Draws the inactive tray icon first (red-red.ico or the fallback) and fixes the window at
        /// 1028 by 720. It then hooks the lifecycle events whose handlers do the real loading and
        /// closing.
        /// </summary>
        private void InitControls()
        {
            try
            {
                tbiServicoDraberix.IsSelected = true;

                this.Title = Globals.assData.Name + " - " + Globals.assData.Description + " - versão " + Globals.assData.FileVersion;
                mnuiAbout.Header = "Sobre " + Globals.assData.Name;

                txtLogonInfo.Text = "";

                ConfigurarSystemTray(false, false);
                Width = 1028;
                Height = 720;

                Loaded += MainWindow_Loaded;
                ContentRendered += MainWindow_ContentRendered;
                Closing += MainWindow_Closing;

                ShowBottomMessage(DialogBoxImage.Information, null);

                // Gives ConfigurarSystemTray to the service control, so the control can redraw the
                // tray icon when its state changes.
                ucServicoDraberix.EditIcon = ConfigurarSystemTray;
            }
            catch (Exception ex)
            {
                Globals.Handler.Handle(ex);
            }
        }

        /// <summary>
        /// Decides whether the app may exit. When the Solus database answers a connection test, a
        /// login against it is required. Otherwise ConfirmOnExit chooses between a Yes/No prompt
        /// and plain consent.
        /// </summary>
        private bool SairAplicacao()
        {
            bool permitir = false;

            if (ucServicoDraberix.UcIntegracao.Config.ConfigSolus.TestarConexao(false) == true)
            {
                var conexao = new DatabaseConnection("S", ucServicoDraberix.UcIntegracao.Config.ConfigSolus.DefaultDbName, ucServicoDraberix.UcIntegracao.Config.ConfigSolus.DefaultDbPath, ucServicoDraberix.UcIntegracao.Config.ConfigSolus.DefaultDbUser, ucServicoDraberix.UcIntegracao.Config.ConfigSolus.DbPassword);

                saindoAplicacao = true;
                if (Draberix.Solus.frmLogin.Login(conexao) == true)
                {
                    permitir = true;
                }
                saindoAplicacao = false;
            }
            else
            {
                if (Globals.ArquivoConfig.ConfirmOnExit)
                {
                    var result = MessageBox.Show("Tem certeza que deseja encerrar o programa?", "Atenção", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    permitir = result == MessageBoxResult.Yes;
                }
                else
                {
                    permitir = true;
                }
            }

            return permitir;
        }

        /// <summary>
        /// Every close request passes here, including the tray exit item. A refused exit cancels
        /// the close. A granted one kills the process, so no later closing events run.
        /// </summary>
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var permitirFechamento = SairAplicacao();

            e.Cancel = !permitirFechamento;

            if (permitirFechamento)
            {
                FecharAplicacao();
            }
        }

        /// <summary>
        /// WPF raises ContentRendered after Loaded, so the database configuration set by
        /// LoadApplication is already in place when the SYNOZA service starts.
        /// </summary>
        private void MainWindow_ContentRendered(object sender, EventArgs e)
        {
            try
            {
                ucServicoDraberix.IniciarServicoSynozaAutomaticamente(Globals.ArquivoConfig.SetMaxMemorySQL);
            }
            catch (Exception ex)
            {
                Globals.WinHandler.Handle(ex);
            }
        }

        private void CarregarDadosTelas()
        {
            try
            {
            }
            catch (Exception ex)
            {
                Globals.WinHandler.Handle(ex);
            }
        }

        /// <summary>
        /// Reloads the database config file. When testaConexao is set and a server object exists,
        /// it also waits for the server to answer and then hands the connection to the service
        /// control. The file is loaded before the try, so a failure there goes to the caller rather
        /// than to the local catch. With testaConexao false, only the file load happens.
        /// </summary>
        private void CarregarArquivoConfigDb(bool testaConexao)
        {
            var resultado = Globals.LoadDbConfigFile();

            try
            {
                if (testaConexao && (Globals.DbServer != null))
                {
                    if (Globals.CarregarArquivoDbConfig())
                    {
                        int tentativas = 8;
                        // The attempt budget is 30 tries, cut to 10 when the last login was at
                        // least 3 minutes ago, and set to 0 when that time cannot be read, which
                        // skips the loop. With 3 s between tries, 30 tries wait up to 87 s and 10
                        // tries up to 27 s.
                        tentativas = 30;

                        try
                        {
                            var uptime = Hardware.GetLastLoginToMachine();
                            if ((DateTime.Now - uptime.Value).TotalMinutes >= 3)
                            {
                                tentativas = 10;
                            }
                        }
                        catch { tentativas = 0; }


                        // Each pass spends one try on GetDateTimeServer. A reply ends the loop; a
                        // failure is swallowed and waits 3 s, unless it was the last try.
                        while (tentativas > 0)
                        {
                            try
                            {
                                tentativas--;

                                try
                                {
                                    var result = Globals.DbServer.GetDateTimeServer();
                                    break;
                                }
                                catch
                                {
                                    // NO CAS SUCEDE UMA EXCEPTION AQUI
                                    // CONTINUA O PROCESSAMENTO NORMAL
                                    // NÃO FACE NADA A NÃO SER TENTAR RECONECTAR
                                }

                                if (tentativas > 0)
                                {
                                    Thread.Sleep(3000);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Only an error raised outside the query itself, and only on the
                                // last try, reaches the outer catch.
                                if (tentativas == 0) throw ex;
                            }
                        }

                        // The hand-over depends only on the file load result, so it still happens
                        // when every try failed.
                        if (resultado == true)
                        {
                            ucServicoDraberix.SetDbConn(Globals.DbServer);
                            setarMemoriaMaxSQL();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The config is saved before the error is reported.
                Globals.TrySaveData();
                Globals.WinHandler.Handle(ex);
            }
        }

        /// <summary>
        /// Runs on Loaded. It first registers the reload delegate on the service control, then
        /// loads the config with the connection wait; a failure there is reported, but loading goes
        /// on.
        /// </summary>
        private void LoadApplication()
        {
            try
            {
                ucServicoDraberix.CarregarArquivoConfigDb = CarregarArquivoConfigDb;

                try
                {
                    CarregarArquivoConfigDb(true);
                }
                catch (Exception oex) { Globals.Handler.Handle(oex); }

                // This second load result, not the first one, decides whether MinimizeOnStart
                // applies. Minimizing fires Window_StateChanged, which may hide the window to the
                // tray.
                var result = Globals.TryCarregarArquivoDbConfig();

                WindowState = WindowState.Normal;
                if (result == true)
                {
                    if (Globals.ArquivoConfig.MinimizeOnStart)
                    {
                        WindowState = WindowState.Minimized;
                    }
                }

                txtLogonInfo.Text = "Usuário Windows: " + Hardware.GetSafeUserName().ToUpper() + " Entrada: " + SystemDateTimeExtensions.ToShortDateTimeString(DateTime.Now);

                // The service control's data is loaded last, after the connection has been handed
                // over to it.
                ucServicoDraberix.CarregarDadosDb(true);
            }
            catch (Exception ex)
            {
                // A failure naming supervisor_pdv is held back and shown on the next double-click
                // of the SYNOZA tray icon instead of at start-up.
                if (ex.Message.Contains("supervisor_pdv"))
                {
                    falhaBancoSupervisor = true;
                }
                else
                {
                    Globals.WinHandler.Handle(ex);
                }
            }
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            LoadApplication();
        }

        #region FUNCTIONS

        /// <summary>
        /// Writes message into the status text. Information and any unlisted value pass it through
        /// SystemStringExtensions.AsString first, which covers the null call from InitControls;
        /// Error and Success use it as given. Any error is swallowed.
        /// </summary>
        private void ShowBottomMessage(DialogBoxImage display, string message)
        {
            try
            {
                string cor = "";
                switch (display)
                {
                    case DialogBoxImage.Error:
                        cor = "#FFE51400"; // VERMELHO
                        break;
                    case DialogBoxImage.Information:
                    default:
                        message = SystemStringExtensions.AsString(message);
                        cor = "#FF007ACC"; // AZUL
                        break;
                    case DialogBoxImage.Success:
                        cor = "#FF368632"; // VERDE
                        break;
                }

                txbUserInfo.Text = message;

                var color = (System.Windows.Media.Color)ColorConverter.ConvertFromString(cor);

                BrushConverter conv = new BrushConverter();

                var asd = color.ToString();

                Brush brush = (Brush)conv.ConvertFromString(asd);
            }
            catch { }
        }

        /// <summary>
        /// Redraws the SYNOZA tray icon for the given state. The flags come from InitControls and
        /// from the service control through EditIcon.
        /// </summary>
        private void ConfigurarSystemTray(bool ativo, bool processamento)
        {
            try
            {
                // The icon file name follows the state. Processing gives yellow-yellow.ico, active
                // gives green-green.ico and inactive gives red-red.ico, all read from the current
                // directory; when that file is missing, concentrador_icon.ico is used instead.
                var normal = (ativo) ? "green" : "red";
                var balanca = (processamento) ? "yellow" : (ativo) ? "green" : "red";

                var icone = DirectoryHelper.GetCurrentDirectoryPath();
                icone = icone + ((processamento) ? "yellow-yellow.ico" : (normal + "-" + balanca + ".ico"));

                if (System.IO.File.Exists(icone) == false)
                {
                    icone = DirectoryHelper.GetCurrentDirectoryPath() + "concentrador_icon.ico";
                }

                {
                    // The tray icon is created once, on the first call, whichever icon file it uses.
                    if (myNotifyIconSYNOZA.IsNull())
                    {
                        myNotifyIconSYNOZA = new NotifyIcon();
                        myNotifyIconSYNOZA.Text = Globals.assData.Title + " SYNOZA";
                        myNotifyIconSYNOZA.MouseDoubleClick += MyNotifyIconSYNOZA_MouseDoubleClick;
                    }

                    // Errors from the tooltip and the icon are swallowed, so an unreadable icon
                    // file leaves the earlier icon in place.
                    try
                    {
                        myNotifyIconSYNOZA.Text = SetarTooltipIcone(myNotifyIconSYNOZA.Text, processamento, ativo);
                        myNotifyIconSYNOZA.Icon = new Icon(icone);
                    }
                    catch
                    { }
                }
            }
            catch (Exception ex)
            {
                Globals.WinHandler.Handle(ex);
            }
        }

        /// <summary>
        /// Strips any earlier status suffix before adding the new one, so repeated calls do not
        /// stack: "X SYNOZA - Ativo" becomes "X SYNOZA - Em processamento". The three branches cover
        /// every combination of the flags.
        /// </summary>
        private string SetarTooltipIcone(string textoIcone, bool processamento, bool ativo)
        {
            var icone = textoIcone.Replace(" - Inativo", "")
                .Replace(" - Em processamento", "")
                .Replace(" - Ativo", "");

            if (ativo == false)
            {
                return icone + " - Inativo";
            }
            else if (ativo && processamento)
            {
                return icone + " - Em processamento";
            }
            else if (ativo && processamento == false)
            {
                return icone + " - Ativo";
            }

            return "";
        }

        /// <summary>
        /// Kills the current process outright, so no closing events or other handlers run after it.
        /// It is static, so it needs no window instance.
        /// </summary>
        public static void FecharAplicacao()
        {
            var proc = Process.GetCurrentProcess();
            proc.Kill();
        }

        private void MyNotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowWindow(false);
        }

        /// <summary>
        /// Opens the window on the SYNOZA tab. A supervisor_pdv failure held back by
        /// LoadApplication is shown here once and then cleared.
        /// </summary>
        private void MyNotifyIconSYNOZA_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowWindow(true);

            if (falhaBancoSupervisor)
            {
                falhaBancoSupervisor = false;
                MessageBoxResult devSuporte = MessageBox.Show("Erro ao carregar banco supervisor_pdv", "Atenção", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
            }
        }

        /// <summary>
        /// Acts only once the config is loaded and ShowSystemTrayIcon is on. Minimizing hides the
        /// window and its taskbar entry, shows the tray icon and rebuilds its menu (open,
        /// separator, exit) each time. Returning to Normal hides the icon and shows the window
        /// again. Maximized changes nothing.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            if (Globals.ArquivoConfig != null)
                if (Globals.ArquivoConfig.ShowSystemTrayIcon)
                {
                    if (this.WindowState == WindowState.Minimized)
                    {
                        ShowInTaskbar = false;
                        WindowStyle = WindowStyle.None;
                        Hide();

                        myNotifyIconSYNOZA.Visible = true;
                        var menuItem = new System.Windows.Forms.MenuItem[3];

                        System.Windows.Forms.MenuItem item1 = new System.Windows.Forms.MenuItem("Abrir o " + Globals.assData.Name);
                        System.Windows.Forms.MenuItem item2 = new System.Windows.Forms.MenuItem("-");
                        System.Windows.Forms.MenuItem item3 = new System.Windows.Forms.MenuItem("Sair do " + Globals.assData.Name);

                        item1.Click += new EventHandler(item_ClickSYNOZA);
                        item3.Click += new EventHandler(item3_Click);

                        menuItem[0] = item1;
                        menuItem[1] = item2;
                        menuItem[2] = item3;

                        myNotifyIconSYNOZA.ContextMenu = new ContextMenu(menuItem);
                    }
                    else if (this.WindowState == WindowState.Normal)
                    {
                        myNotifyIconSYNOZA.Visible = false;
                        WindowStyle = WindowStyle.SingleBorderWindow;
                        this.Show();
                        ShowInTaskbar = true;
                    }
                }
        }

        /// <summary>
        /// The exit item goes through Close, so MainWindow_Closing still asks for a login or a
        /// confirmation. The item is ignored while that login is open.
        /// </summary>
        private void item3_Click(Object sender, EventArgs e)
        {
            if (saindoAplicacao == false)
            {
                Close();
            }
        }

        /// <summary>
        /// Restores the window from the tray. Setting Normal fires Window_StateChanged, which hides
        /// the tray icon and brings back the taskbar entry.
        /// </summary>
        private void ShowWindow(bool focoSynoza)
        {
            // Tab index 1 opens the SYNOZA page and index 0 the integration page.
            if (saindoAplicacao == false)
            {
                if (focoSynoza == true)
                {
                    ucServicoDraberix.tab.SelectedIndex = 1;
                    ucServicoDraberix.UcSynoza.tab.SelectedIndex = 1;
                }
                else
                {
                    ucServicoDraberix.tab.SelectedIndex = 0;
                    ucServicoDraberix.UcIntegracao.tab.SelectedIndex = 0;
                }

                this.Show();
                this.WindowState = WindowState.Normal;
                this.WindowStyle = WindowStyle.SingleBorderWindow;
            }
        }

        private void item_Click(Object sender, EventArgs e)
        {
            ShowWindow(false);
        }

        private void item_ClickSYNOZA(Object sender, EventArgs e)
        {
            ShowWindow(true);
        }

        private void mnuiCfgConexaoBd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var frm = new Draberix.Solus.Windows.FrmConfigBd(Globals.WinHandler);
                frm.Owner = this;
                frm.ShowDialog();

                // After the connection dialog closes, the config is reloaded without the
                // connection wait or the hand-over.
                CarregarArquivoConfigDb(false);
            }
            catch (Exception ex)
            {
                Globals.WinHandler.Handle(ex);
            }
        }
        #endregion

        private void mnuiAtualizacoes_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuiAbout_Click(object sender, RoutedEventArgs e)
        {
            var frm = new DraberixAboutBox(Globals.assData);
            frm.Owner = this;
            frm.ShowDialog();
        }

        private void mnuiCfgOpcoes_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var frm = new FrmOpcoes();
                frm.Owner = this;
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                Globals.WinHandler.Handle(ex);
            }
        }

        private void mnuiChecaAtulizacao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var carregaConfiguracoesRemotas = Globals.TryCarregarArquivoDbConfig();

                var setting = new Draberix.Framework.Update.Properties.UpdateSetting();
                setting.UPDATE_DOWNLOAD_PATH = Globals.ArquivoConfig.UpdateFolder;
                setting.UPDATE_SERVER_FILE_URL = Globals.ArquivoConfig.ServerFileUrl;
                setting.UPDATE_SERVER_USERNAME = Globals.ArquivoConfig.ServerUsername;
                // The server password is stored encrypted and is decrypted only to fill the
                // dialog.
                setting.UPDATE_SERVER_PASSWORD = bsSeguranca.Decriptar(Globals.ArquivoConfig.ServerPassword);
                setting.CAN_DOWNLOAD_LATEST_VERSION = true;

                win = new ManualUpdateWindow(setting);

                // win is kept in a field because the save handler reads the edited settings from
                // it.
                win.SaveClick += SalvarConfiguracaoUpdate;

                win.Owner = this;
                win.ShowDialog();
            }
            catch (Exception ex)
            {
                Globals.WinHandler.Handle(ex);
            }
        }

        /// <summary>
        /// Copies the dialog's settings back into the config, encrypting the password again, and
        /// reports whether TrySaveData succeeded.
        /// </summary>
        private void SalvarConfiguracaoUpdate(object sender, RoutedEventArgs e)
        {
            try
            {

                Globals.ArquivoConfig.UpdateFolder = win.Setting.UPDATE_DOWNLOAD_PATH;
                Globals.ArquivoConfig.ServerFileUrl = win.Setting.UPDATE_SERVER_FILE_URL;
                Globals.ArquivoConfig.ServerUsername = win.Setting.UPDATE_SERVER_USERNAME;
                Globals.ArquivoConfig.ServerPassword = bsSeguranca.Encriptar(win.Setting.UPDATE_SERVER_PASSWORD);

                var result = Globals.TrySaveData();
                if (result == true)
                {
                    MessageBox.Show("Configurações salvas com sucesso!", "Configurações de atualização", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    MessageBox.Show("Ocorreu um erro ao tentar salvar as configurações.", "Configurações de atualização", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                Globals.WinHandler.Handle(ex);
            }
        }

        /// <summary>
        /// Reload button: repeats the start-up sequence, a config load with the connection wait
        /// followed by the data load.
        /// </summary>
        private void btnRecarregarFormulario_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CarregarArquivoConfigDb(true);
                ucServicoDraberix.CarregarDadosDb(true);
            }
            catch (Exception ex)
            {
                Globals.WinHandler.Handle(ex);
            }
        }

        /// <summary>
        /// Runs after the connection hand-over, and only when SetMaxMemorySQL is on. The cap in MB
        /// is half the RAM above 2600 MB, 1300 from 1025 to 2600 MB, and 0 at or below 1024 MB. For
        /// example, 8192 MB gives 4096, 2048 gives 1300 and 1024 gives 0. A failed RAM read returns
        /// 0 and so also gives 0.
        /// </summary>
        private void setarMemoriaMaxSQL()
        {
            try
            {
                if (Globals.ArquivoConfig.SetMaxMemorySQL)
                {
                    var ram = GetRamMemory();
                    int memoriaSqlMax = 1300;
                    if (ram > (2600))
                    {
                        memoriaSqlMax = ram / 2;
                    }
                    else if (ram <= (1024))
                    {
                        memoriaSqlMax = 0;
                    }

                    // The batch turns on advanced options and then sets max server memory to the
                    // computed value, following each step with RECONFIGURE, all through
                    // sp_executesql.
                    string setarMemMaxSQL = " declare @memory sql_variant;  select @memory = value from sys.configurations where name Like '%max server memory%';  declare @query1 NVARCHAR(max) = 'sp_configure ''show advanced options'', 1;';  declare @query2 NVARCHAR(max) = 'RECONFIGURE;';  declare @query3 NVARCHAR(max) = 'sp_configure ''max server memory'', " + memoriaSqlMax + ";';  declare @query4 NVARCHAR(max) = 'RECONFIGURE;';  EXECUTE sp_executesql @query1  EXECUTE sp_executesql @query2  EXECUTE sp_executesql @query3  EXECUTE sp_executesql @query4 ";

                    Globals.DbServer.TryExecuteNonQuery(setarMemMaxSQL);
                }
            }
            catch (Exception ex)
            {
                Globals.WinHandler.Handle(ex);
            }
        }

        /// <summary>
        /// Returns total physical memory in MB, or 0 on any error. For example, 8589934592 bytes /
        /// 1024 = 8388608 KB, and / 1024 = 8192 MB.
        /// </summary>
        private int GetRamMemory()
        {
            int ram = 0;
            try
            {
                Microsoft.VisualBasic.Devices.ComputerInfo info = new Microsoft.VisualBasic.Devices.ComputerInfo();
                ulong totalRam = info.TotalPhysicalMemory;
                ulong megas = totalRam / 1024;
                ram = Convert.ToInt32(megas) / 1024;
            }
            catch { }

            return ram;
        }
    }
}
