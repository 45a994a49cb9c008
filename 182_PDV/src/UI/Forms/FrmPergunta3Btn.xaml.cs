/*
 * Shows a modal question with Sim, Não and Reimprime buttons and reports the choice through
 * DialogResult and the Reimpressao flag. On load it records the previous GBL.TelaOwner, takes that
 * role and focuses Sim; each button click writes the recorded owner back and clears the
 * reduced-keyboard display, and Sim and Reimprime also close with true. Focus handlers prefix the
 * focused button's caption with '>', and the key handler moves focus between buttons only for
 * arrow codes mapped from the configured Teclado.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para FrmPergunta3Btn.xaml
    /// </summary>
    public partial class FrmPergunta3Btn : Window
    {
        public Window TelaOwnerFocus;
        /// <summary>
        /// Set true only by the Reimprime button, just before DialogResult true, so a caller can
        /// tell a reprint from a plain yes.
        /// </summary>
        public bool Reimpressao { get; set; }

        public FrmPergunta3Btn()
        {
            
            InitializeComponent();
            Title = "";
            txtMensagem.Text = "";
            txtTitulo.Text = "";
            // Loaded is attached here so both constructors get the handler, the text constructor
            // through this().
            this.Loaded += new System.Windows.RoutedEventHandler(FrmPergunta3Btn_Loaded);
        }

        public FrmPergunta3Btn(string titulo, string mensagem, bool exibeBtnNao)
            : this()
        {
            Title = "";
            txtTitulo.Text = titulo;
            txtMensagem.Text = mensagem;

            // Without the No button, Não is collapsed and Sim and Reimprime get left margins of
            // 107 and 262.
            if (!exibeBtnNao)
            {
                btnEnter.Margin = new System.Windows.Thickness(107,0,0,10);
                btnReimpressao.Margin = new System.Windows.Thickness(262, 0, 0, 10);
                btnEsc.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void FrmPergunta3Btn_Loaded(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmPergunta3Btn;

            // Writes -1 to Descanso while the question is open; every button click writes 0 back.
            GBL.FrmMainREF.DescansoTela.Descanso = -1;

            frmPergunta3Btn.Focus();
            // Sim receives focus unless Sim or Não already holds keyboard focus.
            if (!this.btnEnter.IsKeyboardFocused && !this.btnEsc.IsKeyboardFocused)
            { 
                this.btnEnter.Focus();
            }
            // Calls BlockInput(false) when FNC.TecladoBloqueado is set.
            if (PDV.BL.FNC.TecladoBloqueado)
            {
                PDV.BL.FNC.BlockInput(false);
            }
        }

        private void btnEsc_GotFocus(object sender, RoutedEventArgs e)
        {
            btnEnter.Content = "Sim";
            // The '>' marker sits on the focused button; the other two captions are reset to plain
            // text.
            btnEsc.Content = ">Não";
            btnReimpressao.Content = "Reimprime";
        }

        private void btnEnter_GotFocus(object sender, RoutedEventArgs e)
        {
            btnEnter.Content = ">Sim";
            btnEsc.Content = "Não";
            btnReimpressao.Content = "Reimprime";
        }

        private void btnReimpressao_GotFocus(object sender, RoutedEventArgs e)
        {
            btnEnter.Content = "Sim";
            btnEsc.Content = "Não";
            btnReimpressao.Content = ">Reimprime";
        }

        private void btnEsc_Click(object sender, RoutedEventArgs e)
        {
            // Não restores the owner and clears the display but sets no DialogResult in this
            // handler.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.TelaOwner = TelaOwnerFocus;
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                PDV.BL.bsPdv.TECBLO.LimpaDisplay();
        }

        private void btnEnter_Click(object sender, RoutedEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.TelaOwner = TelaOwnerFocus;
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                PDV.BL.bsPdv.TECBLO.LimpaDisplay();
            DialogResult = true;
        }

        private void btnReimpressao_Click(object sender, RoutedEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.TelaOwner = TelaOwnerFocus;
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                PDV.BL.bsPdv.TECBLO.LimpaDisplay();
            // Set before DialogResult because assigning DialogResult closes the dialog.
            Reimpressao = true;
            DialogResult = true;
        }

        private void frmPergunta3Btn_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
            // Arrow and Escape handling applies only to the mapped Teclado codes; with no Teclado
            // configuration every key passes through.
            if (PDV.BL.bsPdv.Teclado != null)
            {
                // Up moves focus to the previous element from Não or Reimprime; from Sim the key
                // is left unhandled.
                if (e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodSetaCima))
                {
                    if (btnEsc.IsKeyboardFocused)
                    {
                        TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Previous);
                        UIElement elementWithFocus = Keyboard.FocusedElement as UIElement;
                        if (elementWithFocus != null)
                        {
                            elementWithFocus.MoveFocus(request);
                        }
                        e.Handled = true;         
                    }
                    else if (btnReimpressao.IsKeyboardFocused)
                    {
                        TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Previous);
                        UIElement elementWithFocus = Keyboard.FocusedElement as UIElement;
                        if (elementWithFocus != null)
                        {
                            elementWithFocus.MoveFocus(request);
                        }
                        e.Handled = true;
                    }
                    else if (btnEsc.IsKeyboardFocused && !btnReimpressao.IsEnabled)
                    {
                        e.Handled = true;
                    }
                }
                else if (e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodSetaBaixo))
                {
                    // Down moves from Sim to the next element, and from Não only while Reimprime
                    // is enabled; otherwise on Não the key is swallowed so focus stays.
                    if (btnEnter.IsKeyboardFocused)
                    {
                        TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);
                        UIElement elementWithFocus = Keyboard.FocusedElement as UIElement;
                        if (elementWithFocus != null)
                        {
                            elementWithFocus.MoveFocus(request);
                        }
                        e.Handled = true;
                    }
                    else if (btnEsc.IsKeyboardFocused && btnReimpressao.IsEnabled)
                    {
                        TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);
                        UIElement elementWithFocus = Keyboard.FocusedElement as UIElement;
                        if (elementWithFocus != null)
                        {
                            elementWithFocus.MoveFocus(request);
                        }
                        e.Handled = true;
                    }
                    else if (btnEsc.IsKeyboardFocused && !btnReimpressao.IsEnabled)
                    {
                        e.Handled = true;
                    }
                }
                else if (e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodEsc))
                {
                    // The mapped Escape key is only marked handled; it triggers nothing in this
                    // dialog.
                    e.Handled = true;
                }
            }
        }

        private void frmPergunta3Btn_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse movement keeps Descanso at -1 while the question is shown.
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }

        private void frmPergunta3Btn_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }

    }
}
