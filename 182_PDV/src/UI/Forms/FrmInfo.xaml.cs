/*
 * Shows a titled message window that can close itself after a countdown. ExibirTime starts a
 * worker thread that repaints the message with the remaining count through the Dispatcher once a
 * second, then closes the window when the count runs out. PermiteSair, read in the Closing
 * handler, blocks every other close until the countdown clears it. Each keyboard and mouse event
 * resets GBL.FrmMainREF.DescansoTela.Descanso, and Loaded and Closing lift and then restore the
 * FNC input block.
 */
using System;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PDV.BL;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmInfo.xaml
    /// </summary>
    public partial class FrmInfo : Window
    {
        /// <summary>
        /// Starting count for ExibirTime, which lowers it by one per second, so it works as a
        /// number of seconds; it must be positive for the timer to be created.
        /// </summary>
        public double Tempo
        {
            get;
            set;
        }
        public Thread ThreadAguarde
        {
            get;
            set;
        }

        /// <summary>
        /// While true, the Closing handler cancels every close; the countdown sets it false just
        /// before it closes the window.
        /// </summary>
        public bool PermiteSair
        {
            get;
            set;
        }
        
        readonly string msg = "";

        public FrmInfo()
        {
            InitializeComponent();
            this.Title = "";
            txtMensagem.Text = "";
            txtTitulo.Text = "";
        }
        public FrmInfo(string titulo, string mensagem)
        {
            InitializeComponent();
            this.Title = "";
            txtTitulo.Text = titulo;
            txtMensagem.Text = mensagem;
            msg = mensagem;
        }

        private bool _blooquearTeclado = false;

        public void ExibirTime()
        {

            ThreadAguarde = new Thread(() =>
            {
                try
                {
                    System.Timers.Timer time = new System.Timers.Timer(Tempo);
                    time.Start();
                    // Only Interval is used, as a counter, and the loop ends through the break.
                    // With Tempo 3 it shows 3, 2 and 1 one second apart; after the third sleep the
                    // value is 1, so the window closes about three seconds after the call.
                    while (time.Enabled)
                    {
                        // Controls can only be changed on the dispatcher thread, so the update is
                        // queued there.
                        this.Dispatcher.BeginInvoke(() =>
                        {
                            txtMensagem.Text = msg + "\n Processando... " + time.Interval.ToString();
                        });
                        Thread.Sleep(1000);


                        if (time.Interval > 1)
                        {
                            time.Interval = time.Interval - 1;
                        }
                        else
                        {
                            ThreadAguarde.Interrupt();
                            // Cleared first so the Closing handler does not cancel this close.
                            PermiteSair = false;
                            this.Dispatcher.BeginInvoke(() => this.Close());
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    ThreadAguarde.Interrupt(); 
                }

            });
            ThreadAguarde.Start();
        }

        private void frmInfo_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
            // While Alt is held, WPF reports the key in SystemKey, so this swallows Alt+F4; the
            // else branch likewise swallows Escape and the configured escape key.
            if ((Keyboard.Modifiers == ModifierKeys.Alt) && (e.SystemKey == Key.F4))
            {
                e.Handled = true;
            }
            else
            {
                if ((e.Key == Key.Escape) || (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value)))
                {
                    e.Handled = true;
                }
            }
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }

        private void frmMensagem_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (GBL.FrmVendaREF != null)
            {
                if (GBL.FrmVendaREF.PDVIniciado)
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
            }
            if (PermiteSair) e.Cancel = true;
            // Puts back the input block that Loaded lifted.
            if (_blooquearTeclado)
                FNC.BlockInput(true);
        }

        private void frmMensagem_Loaded(object sender, RoutedEventArgs e)
        {
            if (GBL.FrmDesacansoREF != null)
            {
                // When GBL.TelaDescansoAtiva is set, the sale is marked started, the flag is
                // cleared and GBL.newWindowThread is aborted before this message shows.
                if (GBL.TelaDescansoAtiva)
                {
                    GBL.FrmVendaREF.PDVIniciado = true;
                    GBL.TelaDescansoAtiva = false;
                    GBL.FrmMainREF.DescansoTela.Descanso = -1;
                    GBL.newWindowThread.Abort();
                }
            }
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
            // Lifts the block so the message can be answered, and records it so Closing can
            // re-apply it.
            if (FNC.TecladoBloqueado)
            {
                FNC.BlockInput(false);
                _blooquearTeclado = true;
            }

        }

        private void frmMensagem_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }

        private void frmMensagem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }
    }
}
