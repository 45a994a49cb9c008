/*
 * Shows a modal prompt asking whether a discount is applied as a value or as a percentage, and
 * returns the choice through Exibir. Exibir sets the owner window and blocks in ShowDialog; the
 * button clicks or the configured Esc key then store the answer in the static tipoAplicacao and
 * close the window. While open, the window stands in as GBL.TelaOwner, and the previous owner is
 * restored on each of those close paths. Keyboard and mouse input set
 * GBL.FrmMainREF.DescansoTela.Descanso to -1, and closing sets it to 0.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using PDV.BL;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmPerguntaDesconto.xaml
    /// </summary>
    public partial class FrmPerguntaDesconto : Window
    {
        /// <summary>
        /// Static, so the value outlives each dialog: if the window closes by a path that assigns
        /// nothing, Exibir returns whatever the last dialog stored.
        /// </summary>
        public static TipoAplicacao tipoAplicacao { get; set; }

        /// <summary>
        /// Holds the GBL.TelaOwner that was current before this dialog loaded, so Esc and both
        /// buttons can put it back.
        /// </summary>
        public Window TelaOwnerFocus;

        public FrmPerguntaDesconto()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(FrmPerguntaDesconto_Loaded);
        }

        public TipoAplicacao Exibir()
        {
            Window owner = GBL.GetOwnerWindow();
            // The owner is set only if GBL returns one, and it must be set before ShowDialog shows
            // the window.
            if (owner != null)
                Owner = owner;

            ShowDialog();
            return tipoAplicacao;
        }

        void FrmPerguntaDesconto_Loaded(object sender, RoutedEventArgs e)
        {
            // Saved before overwriting, otherwise the previous owner would be lost.
            this.TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this.frmPerguntaDesconto;

            if (GBL.FrmVendaREF.PDVIniciado)
                GBL.FrmMainREF.DescansoTela.Descanso = -1;
            // Starts on the percentage button, so the Down arrow is the first one that does
            // anything.
            this.btnPercentual.Focus();
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
            // Both key-up and key-down are also forwarded to GBL.PreviewKeyDown with a null
            // sender.
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }

        private void frmPerguntaDesconto_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
            // The key codes come from the configurable bsPdv.Teclado mapping via ConverteTeclas,
            // not from fixed WPF keys.
            if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                GBL.TelaOwner = this.TelaOwnerFocus;
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
                this.Close();
                tipoAplicacao = TipoAplicacao.Cancelado;
                e.Handled = true;
            }
            else
            {
                if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaCima.Value))
                {
                    // Up only acts when Valor has focus, and it moves focus with Next rather than
                    // Up.
                    if (btnValor.IsKeyboardFocused)
                    {
                        var tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                        var uiElement = Keyboard.FocusedElement as UIElement;
                        if (uiElement != null)
                        {
                            // With the reduced keyboard, the external TECBLO display is cleared
                            // and shows the operation for the new selection.
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.LimpaDisplay();
                                bsPdv.TECBLO.ExibirTexto(BL.Enumerados.TipoOperacaoDisplay.DescontoTipoPerc);
                            }
                            uiElement.MoveFocus(tRequest);
                        }
                        // Marked handled only when the button had focus; otherwise the arrow key
                        // continues to other handlers.
                        e.Handled = true;
                    }
                }
                else
                {
                    if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaBaixo.Value))
                    {
                        if (btnPercentual.IsKeyboardFocused)
                        {
                            var tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                            var uiElement = Keyboard.FocusedElement as UIElement;
                            if (uiElement != null)
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.LimpaDisplay();
                                    bsPdv.TECBLO.ExibirTexto(BL.Enumerados.TipoOperacaoDisplay.DescontoPerc);
                                }
                                uiElement.MoveFocus(tRequest);
                            }
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        private void btnValor_GotFocus(object sender, RoutedEventArgs e)
        {
            // The ">" prefix marks the focused option in the captions.
            btnValor.Content = ">Valor $";
            btnPercentual.Content = "Perc %";
        }

        private void btnValor_Click(object sender, RoutedEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Each button stores its choice, restores the saved owner and sets Descanso to 0
            // before closing.
            tipoAplicacao = TipoAplicacao.Valor;
            GBL.TelaOwner = this.TelaOwnerFocus;
            this.Close();
        }

        private void btnPercentual_GotFocus(object sender, RoutedEventArgs e)
        {
            btnValor.Content = "Valor $";
            btnPercentual.Content = ">Perc %";
        }

        private void btnPercentual_Click(object sender, RoutedEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            tipoAplicacao = TipoAplicacao.Percentual;
            GBL.TelaOwner = this.TelaOwnerFocus;
            this.Close();
        }

        private void frmPerguntaDesconto_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }

        private void frmPerguntaDesconto_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }
    }
}
