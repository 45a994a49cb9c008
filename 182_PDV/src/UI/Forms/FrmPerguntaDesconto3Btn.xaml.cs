/*
 * Asks how a discount is applied through three buttons, Valor, Percentual and Fixo, and returns
 * the choice from Exibir as a TipoAplicacao. Exibir shows the window modally. A button click or
 * Esc stores the result in the static tipoAplicacao, puts back the GBL.TelaOwner saved at load and
 * closes the window. The constructor flags decide on load which buttons are enabled and focused,
 * and the up and down keys move focus between buttons while redrawing the reduced-keyboard
 * display. Input sets DescansoTela.Descanso to -1, and the Esc and button paths set it back to 0.
 */
using PDV.BL;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmPerguntaDesconto3Btn.xaml
    /// </summary>
    public partial class FrmPerguntaDesconto3Btn : Window
    {
        /// <summary>
        /// GBL.TelaOwner as it was on load; the Esc and button handlers put it back before closing.
        /// </summary>
        public Window TelaOwnerFocus;

        #region Properties
        /// <summary>
        /// Static, so it is shared by all instances and never reset for a new dialog; Exibir
        /// returns whatever was stored last, even by an earlier dialog if this one closes another
        /// way.
        /// </summary>
        public static TipoAplicacao tipoAplicacao { get; set; }
        
        /// <summary>
        /// When true, only the Fixo button stays enabled.
        /// </summary>
        public bool preDescAtivo { get; set; }

        /// <summary>
        /// Read only when preDescAtivo is false; then true disables the Fixo button.
        /// </summary>
        public bool possuiDesconto { get; set; }

        #endregion

        #region Construtor
        public FrmPerguntaDesconto3Btn(bool predesc, bool possuiDesc)
        {
            this.InitializeComponent();

            this.possuiDesconto = possuiDesc;

            this.preDescAtivo = predesc;
            
            this.Loaded += new RoutedEventHandler(FrmPerguntaDesconto3Btn_Loaded);
        }
        #endregion

        /// <summary>
        /// Blocks until the window closes, then returns the static result.
        /// </summary>
        public TipoAplicacao Exibir()
        {
            var _owner = GBL.GetOwnerWindow();

            if (_owner != null)
                this.Owner = _owner;
            
            this.ShowDialog();
            return tipoAplicacao;
        }

        private void FrmPerguntaDesconto3Btn_Loaded(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;

            GBL.TelaOwner = this.frmPerguntaDesconto3Btn;
            // Descanso is set to -1 only once the sale form reports PDVIniciado.
            if (GBL.FrmVendaREF.PDVIniciado) GBL.FrmMainREF.DescansoTela.Descanso = -1;

            // Example: predesc false and possuiDesc true leave Valor and Percentual enabled,
            // disable Fixo and focus Percentual. predesc true disables Valor and Percentual
            // whatever possuiDesc is.
            if (preDescAtivo)
            {
                this.btnValor.IsEnabled = false;
                this.btnPercentual.IsEnabled = false;
                this.btnFixo.Focus();
            }
            else
            {
                if (possuiDesconto)
                {
                    this.btnPercentual.Focus();
                    this.btnFixo.IsEnabled = false;
                }
                else
                {
                    this.btnPercentual.Focus();
                }
            }
        }

        /// <summary>
        /// Both key directions set Descanso to -1 before the shared GBL.PreviewKeyDown.
        /// </summary>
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
        /// <summary>
        /// Esc cancels. Up and down act only when one of the buttons tested below has keyboard
        /// focus; otherwise the key is left unhandled.
        /// </summary>
        private void frmPerguntaDesconto3Btn_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
            //ESC           
            if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                GBL.TelaOwner = TelaOwnerFocus;
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
                this.Close();
                tipoAplicacao = TipoAplicacao.Cancelado;
                e.Handled = true;
            }//Seta para cima
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaCima.Value))
            {
                // Up from Valor moves right and shows DescontoPre, and up from Percentual moves
                // right and shows InformaDescVlr. The second test is a separate if, so it sees the
                // focus as the first move left it in the same key press.
                if (this.btnValor.IsKeyboardFocused)
                {
                    TraversalRequest tReq = new TraversalRequest(System.Windows.Input.FocusNavigationDirection.Right);
                    UIElement elementWithFocus = Keyboard.FocusedElement as UIElement;
                    if (elementWithFocus != null)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirTexto(BL.Enumerados.TipoOperacaoDisplay.DescontoPre);
                        }
                        elementWithFocus.MoveFocus(tReq);
                    }
                    e.Handled = true;
                }

                if (this.btnPercentual.IsKeyboardFocused)
                {
                    TraversalRequest tReq = new TraversalRequest(System.Windows.Input.FocusNavigationDirection.Right);
                    UIElement elementWithFocus = Keyboard.FocusedElement as UIElement;
                    if (elementWithFocus != null)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirTexto(BL.Enumerados.TipoOperacaoDisplay.InformaDescVlr);
                        }
                        elementWithFocus.MoveFocus(tReq);
                    }
                    e.Handled = true;
                }
                
            }//Seta para baixo
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaBaixo.Value))
            {
                // Down from Valor moves left and shows DescontoPre, down from Fixo moves left and
                // shows InformaDescVlr, and down from Percentual does nothing.
                if (this.btnValor.IsKeyboardFocused)
                {
                    TraversalRequest tReq = new TraversalRequest(System.Windows.Input.FocusNavigationDirection.Left);
                    UIElement elementWithFocus = Keyboard.FocusedElement as UIElement;
                    if (elementWithFocus != null)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirTexto(BL.Enumerados.TipoOperacaoDisplay.DescontoPre);
                        }
                        elementWithFocus.MoveFocus(tReq);
                    }
                    e.Handled = true;
                }
                else
                {
                    if (this.btnFixo.IsKeyboardFocused)
                    {
                        TraversalRequest tReq = new TraversalRequest(System.Windows.Input.FocusNavigationDirection.Left);
                        UIElement elementWithFocus = Keyboard.FocusedElement as UIElement;
                        if (elementWithFocus != null)
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.LimpaDisplay();
                                bsPdv.TECBLO.ExibirTexto(BL.Enumerados.TipoOperacaoDisplay.InformaDescVlr);
                            }
                            elementWithFocus.MoveFocus(tReq);
                        }
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// A leading "&gt;" marks the focused button; each GotFocus handler rewrites all three
        /// labels so only one carries it.
        /// </summary>
        private void btnValor_GotFocus(object sender, RoutedEventArgs e)
        {
            this.btnValor.Content = ">Valor $";
            this.btnFixo.Content = "Pré %";
            this.btnPercentual.Content = "Perc %";
        }

        /// <summary>
        /// Each click handler sets Descanso to 0, stores its TipoAplicacao, puts back the saved
        /// owner and closes.
        /// </summary>
        private void btnValor_Click(object sender, RoutedEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            tipoAplicacao = TipoAplicacao.Valor;
            GBL.TelaOwner = TelaOwnerFocus;
            this.Close();
        }

        private void btnPercentual_GotFocus(object sender, RoutedEventArgs e)
        {
            this.btnValor.Content = "Valor $";
            this.btnFixo.Content = "Pré %";
            this.btnPercentual.Content = ">Perc %";
        }

        private void btnPercentual_Click(object sender, RoutedEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            tipoAplicacao = TipoAplicacao.Percentual;
            GBL.TelaOwner = TelaOwnerFocus;
            this.Close();
        }

        /// <summary>
        /// Mouse activity keeps Descanso at -1 while the dialog is open.
        /// </summary>
        private void frmPerguntaDesconto3Btn_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }

        private void frmPerguntaDesconto3Btn_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }

        /// <summary>
        /// The Fixo button maps to TipoAplicacao.Pre.
        /// </summary>
        private void btnFixo_Click(object sender, RoutedEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            tipoAplicacao = TipoAplicacao.Pre;
            GBL.TelaOwner = TelaOwnerFocus;
            this.Close();
        }

        private void btnFixo_GotFocus(object sender, RoutedEventArgs e)
        {
            this.btnValor.Content = "Valor $";
            this.btnPercentual.Content = "Perc %";
            this.btnFixo.Content = ">Pré %";
        }
    }
}
