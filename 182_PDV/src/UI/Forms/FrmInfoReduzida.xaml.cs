/*
 * Shows a small message window with a title and a text, and can close itself after a countdown.
 * ExibirTime runs the countdown on a background thread, which sends each text update and the final
 * Close back through the window's Dispatcher. While PermiteSair is true, the Closing handler
 * cancels any close; the countdown clears it before closing. Input that FNC reports as blocked is
 * unblocked when the window loads and blocked again when it closes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using PDV.BL;
using PDV.UI.Forms;
using PDV.UI.Information;

namespace PDV.UI.Forms
{
    public partial class FrmInfoReduzida : Window
    {
        /// <summary>
        /// Keeps the constructor's message so the countdown can rebuild the text with the remaining
        /// count; with the parameterless constructor it stays empty.
        /// </summary>
        private readonly string msg = "";
        /// <summary>
        /// Set in Loaded only when input was blocked on entry, so Closing blocks it again.
        /// </summary>
        private bool _blooquearTeclado = false;

        /// <summary>
        /// Starting count for ExibirTime. It must be above zero, because the timer constructor
        /// rejects zero or negative intervals and the thread then ends in its catch without closing
        /// the window.
        /// </summary>
        public double Tempo { get; set; }
        public System.Threading.Thread ThreadAguarde { get; set; }
        public bool PermiteSair { get; set; }

        public FrmInfoReduzida()
        {
            InitializeComponent();
            this.Title = "";
            txtMensagem.Text = "";
            txtTitulo.Text = "";
        }
        public FrmInfoReduzida(string titulo, string mensagem)
        {
            InitializeComponent();
            this.Title = "";
            this.txtTitulo.Text = titulo;
            this.txtMensagem.Text = mensagem;
            msg = mensagem;
        }

        public void ExibirTime()
        {
            // Counts down one step per second. For example, Tempo 5 shows 5, 4, 3, 2 and 1, then
            // closes after about five seconds.
            ThreadAguarde = new System.Threading.Thread(delegate ()
            {
                try
                {
                    // The timer gets no Elapsed handler and serves only as the counter; Enabled
                    // stays true after Start, so the loop ends through the break or an exception.
                    System.Timers.Timer time = new System.Timers.Timer(Tempo);
                    time.Start();
                    while (time.Enabled)
                    {
                        this.Dispatcher.BeginInvoke(
                            () => { txtMensagem.Text = msg + "\n Processando... " + time.Interval.ToString(); });
                        System.Threading.Thread.Sleep(1000);
                        if (time.Interval > 1)
                        {
                            time.Interval = time.Interval - 1;
                        }
                        else
                        {
                            ThreadAguarde.Interrupt();
                            // Cleared before Close so the Closing handler does not cancel this
                            // close.
                            PermiteSair = false;
                            this.Dispatcher.BeginInvoke(() => { Close(); });
                            break;
                        }
                    }
                }
                catch
                {
                    ThreadAguarde.Interrupt();
                }
            });
            ThreadAguarde.Start(); ;
        }

        #region Eventos
        private void frmInfo_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Alt+F4 and Escape (or the configured Esc key) are swallowed, so the keyboard cannot
            // close the window.
            if (Keyboard.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.F4)
            {
                e.Handled = true;
            }
            else if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                e.Handled = true;
            }
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }

        private void frmMensagem_Closing(object sender, CancelEventArgs e)
        {
            if (PermiteSair)
                e.Cancel = true;
            if (_blooquearTeclado)
                FNC.BlockInput(true);
        }

        private void frmMensagem_Loaded(object sender, RoutedEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (FNC.TecladoBloqueado)
            {
                FNC.BlockInput(false);
                _blooquearTeclado = true;
            }
        }

        #endregion
    }
}
