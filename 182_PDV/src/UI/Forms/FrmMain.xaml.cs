/*
 * Hosts the point-of-sale startup sequence and hands control to the sales screen. On Loaded it
 * creates the terminal record, sets up logging and error handling, writes the build title, starts
 * a background thread and plugs UI screens into delegate slots on bsPdv, FNC and PDV_DAO, so the
 * business layer can open dialogs without referencing WPF. WPF raises Loaded before
 * ContentRendered, so that wiring is in place when the splash dialog opens. Closing and keyboard
 * input are passed on to shared GBL handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PDV.BL;
using PDV.DL;
using System.Security.Principal;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmMain.xaml
    /// </summary>
    public partial class FrmMain : Window
    {
        /// <summary>
        /// Passed to GBL.ClosingTela when this window is closing.
        /// </summary>
        public Window TelaOwnerFocus;

        public Tempo DescansoTela;
        public struct Tempo
        {
            public int Descanso;
            public bool MudouSeg;
            public bool ExibeDescanso;
        }

        public bool descansar = false;

        /// <summary>
        /// Only subscribes to the two lifecycle events; all setup waits until the window has loaded
        /// and then rendered.
        /// </summary>
        public FrmMain()
        {
            InitializeComponent();
            this.Loaded += frmMain_Loaded;
            ContentRendered += FrmMain_ContentRendered;
        }

        private void FrmMain_ContentRendered(object sender, EventArgs e)
        {
            CarregarSplashScreen();
        }

        /// <summary>
        /// Checks whether the current Windows identity is in the built-in Administrators role; any
        /// exception while reading the identity gives false instead of propagating.
        /// </summary>
        public bool IsUserAdministrator()
        {
            try
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Fills the delegate slots the business layer calls to show screens or ask for input, then
        /// clears the content grid and applies screen layout and default colours; any exception
        /// only shows its message in a MessageBox.
        /// </summary>
        private void Iniciar_UI()
        {
            try
            {
                bsPdv.REFERENCIA_Repaint = GBL.Repaint;
                FNC.REFERENCIA_ExibeTelaPesagem = GBL.ExibeTelaPesagem;
                bsPdv.REFERENCIA_PedeValor = GBL.PedeValor;
                // Several numbered slots receive the same GBL method, so a prompt raised through
                // any of them opens the same screen.
                bsPdv.REFERENCIA_PedeValor2 = GBL.PedeValor;
                bsPdv.REFERENCIA_PedeValor3 = GBL.PedeValor;
                bsPdv.REFERENCIA_PedeValor4 = GBL.PedeValor;
                bsPdv.REFERENCIA_PedeValor5 = GBL.PedeValor;
                bsPdv.REFERENCIA_PedeValor6 = GBL.PedeValor;
                bsPdv.REFERENCIA_TelaUltimasVendas = GBL.TelaUltimasVendas;
                bsPdv.REFERENCIA_ModoTreinamentoEntrar = GBL.ModoTreinamentoEntrar;
                bsPdv.REFERENCIA_ModoTreinamentoSair = GBL.ModoTreinamentoSair;
                bsPdv.REFERENCIA_PedeStringR = GBL.PedeStringR;
                bsPdv.REFERENCIA_PedeVendedor = GBL.PedeVendedor;
                bsPdv.REFERENCIA_ExibirTelaMsg1 = GBL.ExibirTelaMsg;
                bsPdv.REFERENCIA_ExibirTelaMsg2 = GBL.ExibirTelaMsg;
                bsPdv.REFERENCIA_ExibirTelaMsg3 = GBL.ExibirTelaMsg;
                bsPdv.REFERENCIA_ExibirTelaMsg4 = GBL.ExibirTelaMsg;
                bsPdv.REFERENCIA_ExibirTelaMsg5 = GBL.ExibirTelaMsg;
                bsPdv.REFERENCIA_ExibirTelaMsg6 = GBL.ExibirTelaMsg;
                bsPdv.REFERENCIA_ExibirTelaMsg7 = GBL.ExibirTelaMsg;
                bsPdv.REFERENCIA_ExibirTelaMsg8 = GBL.ExibirTelaMsg;
                bsPdv.REFERENCIA_ExibirTelaMsg9 = GBL.ExibirTelaMsg;
                bsPdv.REFERENCIA_ExibirTelaMsg10 = GBL.ExibirTelaMsg;
                bsPdv.REFERENCIA_ExibirTelaMsg11 = GBL.ExibirTelaMsg;
                bsPdv.REFERENCIA_ExibirTelaMsg12 = GBL.ExibirTelaMsg;
                bsPdv.REFERENCIA_ExibirTelaPergunta = GBL.ExibeTelaPergunta;
                bsPdv.REFERENCIA_ExibirTelaPerguntaCustom = GBL.ExibeTelaPergunta;
                bsPdv.REFERENCIA_ExibirTelaPergunta3Btn = GBL.ExibeTelaPergunta3Btn;
                bsPdv.REFERENCIA_ExibirTelaPermissaoOperador = GBL.ExibeTelaPermissaoOperador;
                bsPdv.REFERENCIA_ExibirTelaPermissaoOperador2 = GBL.ExibeTelaPermissaoOperador;
                bsPdv.REFERENCIA_ExibirTelaPermissaoOperador3 = GBL.ExibeTelaPermissaoOperador;
                // The TEF message slot also reuses the generic message screen.
                bsPdv.REFERENCIA_ExibirTelaMsgTef = GBL.ExibirTelaMsg;
                bsPdv.REFERENCIA_ExibirTelaProcesso = GBL.ExibirTelaProcesso;
                bsPdv.REFERENCIA_GravarErroExibirTela = GBL.GravarErroExibirTela;
                bsPdv.REFERENCIA_GravarErroExibirTela2 = GBL.GravarErroExibirTela;
                bsPdv.REFERENCIA_ExibirTelaControleSerieNfce = GBL.ExibirTelaControleSerieNfce;
                bsPdv.REFERENCIA_FechaTelaProcesso = GBL.FechaTelaProcesso;
                bsPdv.REFERENCIA_ImpRemotaCancelaVenda = Classes.ImpressaoRemota.Cancelamento;
                bsPdv.REFERENCIA_ExibirTelaJustificativaCancelamento = GBL.ExibirTelaJustificativaCancelamento;
                FNC.ExibeTelaPerguntaDesconto = GBL.ExibeTelaPerguntaDesconto;
                FNC.VlrDesconto = GBL.VlrDesconto;
                FNC.ValidarDescontoCartaoPromo = GBL.ValidarDescontoCartaoPromo;
                bsPdv.REFERENCIA_IdentificaConsumidor = GBL.IdentificaConsumidor;
                FNC.ExibeTelaPagamento = GBL.ExibeTelaPagamento;
                
                // Wrapped in a lambda so the owner argument can be cast to Window; a null owner
                // stays null, but an owner of another type throws InvalidCastException when the
                // delegate is called.
                FNC.ExibeTelaSimulacaoPgto = (forma, valor, semCond, transparente, owner) => GBL.ExibeTelaSimulacaoPpgto(forma, valor, semCond, transparente, (Window)owner);
                FNC.ExibeListaFormaPgto = GBL.ExibeListaFormaPgto;
                FNC.ExibeListaAdministradoras = GBL.ExibeListaAdministradoras;
                FNC.ExibeTelaCheque = GBL.ExibeTelaCheque;
                FNC.ExibeListaCheque = GBL.ExibeListaCheque;
                FNC.ExibeDataVencimento = GBL.ExibeDataVencimento;
                FNC.ExibePesquisaCliente = GBL.PesquisaCliente;
                FNC.ExibeTelaPedeSenha = GBL.PedeSenha;
                FNC.PedeCliBanco = GBL.PedeCliBanco;
                FNC.ExibeTelaTef = GBL.ExibeTelaTef;
                // ID generation for the data layer goes through FNC rather than a UI method.
                PDV_DAO.GeraID = FNC.GenerateID;
                FNC.PedeCli = GBL.PedeCli;
                FNC.PedeFrmCliente = GBL.PedeFrmCliente;

                // Removes whatever the content grid holds before the screen is configured.
                grdContent.Children.Clear();

                GBL.ConfigurarTela();
                GBL.ConfigurarCorPadrao();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Shows the splash modally, owned by the window GBL supplies when there is one; the sales
        /// screen is created only when the splash closes with a true dialog result.
        /// </summary>
        private void CarregarSplashScreen()
        {
            try
            {
                GBL.FrmSplashREF = new FrmSplashScreen();

                Window owner = GBL.GetOwnerWindow();
                if (owner != null)
                    GBL.FrmSplashREF.Owner = owner;

                bool? dial = GBL.FrmSplashREF.ShowDialog();

                if (dial == true)
                {
                    // Input is blocked through FNC before the sales screen opens modally, so this
                    // handler stays inside ShowDialog until the sales screen closes.
                    FNC.BlockInput(true);

                    GBL.FrmVendaREF = new FrmVenda();
                    GBL.FrmVendaREF.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Errors from the splash or the sales screen are recorded and shown through GBL.
                GBL.GravarErroExibirTela(ex);
            }
        }

        /// <summary>
        /// Stops and disposes the splash startup timer before closing the application; if the
        /// splash was never created, the resulting exception is recorded and shown.
        /// </summary>
        private void Fechar()
        {
            try
            {
                GBL.FrmSplashREF.TimerInicio.Stop();
                GBL.FrmSplashREF.TimerInicio.Dispose();
                FNC.FecharAplicacao();
            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
            }
        }

        /// <summary>
        /// Loads assembly metadata through FNC, then sets the window title on the UI thread.
        /// </summary>
        private void CarregarAssExe()
        {
            FNC.CarregarAssExe(Application.ResourceAssembly);
                
            this.frmMain.Dispatcher.Invoke(() =>
            {
                this.Title = bsPdv.AssExe.Title + " - " + bsPdv.AssExe.Description + " - versão " + bsPdv.AssFileVersion;
            });
        }

        /// <summary>
        /// Runs the startup steps in order: the server and file delegates are set before the
        /// running-instance check, the window is registered in GBL before logging and error
        /// handling are set, and the thread starts before the UI delegates are wired.
        /// </summary>
        private void frmMain_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                bsPdv.Pdv = new CadPdv();

                FNC.ExecutaPdvSrv = GBL.ExecutaPdvSrv;

                FNC.ExecutaPdvArq = GBL.ExecutaPdvArq;

                FNC.ValidarInstanciaEmExecucao();

                GBL.FrmMainREF = this;

                FNC.DefinirLog();
                FNC.DefinirTrataErro();

                CarregarAssExe();

                GBL.IniciaThread();

                Iniciar_UI();
            }
            catch (Exception ex)
            {
                // Any failure in the sequence only shows its message and skips the steps after it.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Closing is decided by GBL, which receives the cancel arguments together with
        /// TelaOwnerFocus.
        /// </summary>
        private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.KeyDownTela(sender, e);
        }

        private void frmMain_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Key-up and key-down previews both go to GBL.PreviewKeyDown with a null sender; calling
        /// the base method afterwards keeps normal event routing.
        /// </summary>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.PreviewKeyDown(null, e);

            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.PreviewKeyDown(null, e);
            
            base.OnPreviewKeyDown(e);
        }
    }
}
