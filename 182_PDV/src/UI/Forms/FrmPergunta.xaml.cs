/*
 * Asks a two-button question. Confirming closes with DialogResult true, and the cancel path closes
 * without setting a result. Loaded saves the previous GBL.TelaOwner and installs this window, and
 * both exit paths put the saved value back. Keys are matched against the configured Teclado codes:
 * escape cancels unless a choice is forced, and the arrows move focus between the buttons. A
 * leading '>' marks the focused button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PDV.BL;
using static PDV.BL.bsPdv;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmPergunta.xaml
    /// </summary>
    public partial class FrmPergunta
    {

        private string _trueText = "Sim";
        private string _falseText = "Não";
        /// <summary>
        /// When true, the configured escape key no longer cancels, so one of the buttons has to be
        /// chosen.
        /// </summary>
        private bool _forceChooseOption = false;

        public Window TelaOwnerFocus;

        public FrmPergunta()
        {
            InitializeComponent();
            this.Title = "";
            txtMensagem.Text = "";
            txtTitulo.Text = "";
            btnEnter.Content = _trueText;
            btnEsc.Content = _falseText;
            this.Loaded += FrmPergunta_Loaded;
        }
        public FrmPergunta(string titulo, string mensagem) : this()
        {
            this.Title = "";
            txtTitulo.Text = titulo;
            txtMensagem.Text = mensagem;
        }
        /// <summary>
        /// The parameterless constructor has already written the default labels into the buttons.
        /// The new texts appear only when a GotFocus handler rewrites them, which Loaded brings
        /// about by focusing btnEnter when neither button has focus. Null texts keep the defaults.
        /// </summary>
        public FrmPergunta(string titulo, string mensagem, string trueText, string falseText, bool forceChooseOption) : this()
        {
            this.Title = "";
            txtTitulo.Text = titulo;
            txtMensagem.Text = mensagem;
            _trueText = trueText ?? _trueText;
            _falseText = falseText ?? _falseText;
            _forceChooseOption = forceChooseOption;
        }

        private void FrmPergunta_Loaded(object sender, RoutedEventArgs e)
        {
            // Keeps the previous owner so that ClickEsc and btnEnter_Click can restore it.
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this.frmPergunta;
            if (!GBL.FrmVendaREF.IsNull())
            {
                if (GBL.FrmVendaREF.PDVIniciado)
                GBL.FrmMainREF.DescansoTela.Descanso = -1;
            }

            frmPergunta.Focus();
            if (!btnEnter.IsKeyboardFocused
                && !btnEsc.IsKeyboardFocused)
            {
                btnEnter.Focus();
            }
            // Lifts the input block; unlike FrmInfo, this window does not re-apply it on close.
            if (FNC.TecladoBloqueado)
            {
                FNC.BlockInput(false);
            }

        }

        private void ClickEsc()
        {
            if (Pdv.UsaTecladoReduzido) TECBLO.LimpaDisplay();
            GBL.TelaOwner = TelaOwnerFocus;
            if (!GBL.FrmVendaREF.IsNull())
            {
                if (GBL.FrmVendaREF.PDVIniciado)
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
            }
            this.Close();
        }

        private void frmPergunta_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
            // Without a configured Teclado, only plain Escape is handled, and that path does not
            // check _forceChooseOption.
            if (Teclado != null)
            {
                if (e.Key == GBL.ConverteTeclas(Teclado.CodEsc.Value))
                {
                    if (!_forceChooseOption)
                    {
                        ClickEsc();
                    }
                }
                else if (e.Key == GBL.ConverteTeclas(Teclado.CodSetaCima.Value))
                {
                    // Up acts only from btnEsc and down only from btnEnter. Focus moves to the
                    // next element in tab order, and the key is marked handled so WPF's own arrow
                    // navigation does not move it again.
                    if (btnEsc.IsKeyboardFocused)
                    {
                        System.Windows.Input.TraversalRequest request = new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next);
                        (System.Windows.Input.Keyboard.FocusedElement as UIElement)?.MoveFocus(request);
                        e.Handled = true;
                    }
                }
                else if (e.Key == GBL.ConverteTeclas(Teclado.CodSetaBaixo.Value))
                {
                    if (btnEnter.IsKeyboardFocused)
                    {
                        System.Windows.Input.TraversalRequest request = new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next);
                        (System.Windows.Input.Keyboard.FocusedElement as UIElement)?.MoveFocus(request);
                        e.Handled = true;
                    }
                }
            }
            else
            {
                if (e.Key == Key.Escape)
                {
                    ClickEsc();  
                }
            }
        }

        private void btnEsc_GotFocus(object sender, RoutedEventArgs e)
        {
            btnEnter.Content = _trueText;
            // The '>' prefix marks the focused button.
            btnEsc.Content = ">" + _falseText;
        }

        private void btnEnter_GotFocus(object sender, RoutedEventArgs e)
        {
            btnEnter.Content = ">" + _trueText;
            btnEsc.Content = _falseText;
        }

        private void btnEsc_Click(object sender, RoutedEventArgs e)
        {
            ClickEsc();
        }

        private void btnEnter_Click(object sender, RoutedEventArgs e)
        {
            GBL.TelaOwner = TelaOwnerFocus;
            if (!GBL.FrmVendaREF.IsNull())
            {
                if (GBL.FrmVendaREF.PDVIniciado)
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
            }
            if (Pdv.UsaTecladoReduzido)
                TECBLO.LimpaDisplay();
            // Setting DialogResult closes a window opened with ShowDialog and makes that call
            // return true.
            DialogResult = true;
        }

        private void frmPergunta_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }

        private void frmPergunta_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }

        private void frmPergunta_PreviewKeyUp(object sender, KeyEventArgs e)
        {
        }
    }
}
