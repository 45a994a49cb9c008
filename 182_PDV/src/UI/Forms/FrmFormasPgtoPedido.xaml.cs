/*
 * Shows the payment entries held in bsPdv.listaDadosFormaImp in a grid and closes with a true or
 * false dialog result. On load it records the current GBL.TelaOwner and takes that role, and on
 * closing hands the recorded screen to GBL.ClosingTela. Built with pagamento true, it asks for
 * confirmation at once and closes with the answer; with no entries it closes with false; otherwise
 * Escape closes it with true.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para FrmFormasPgtoPedido.xaml
    /// </summary>
    public partial class FrmFormasPgtoPedido : Window
    {
        /// <summary>
        /// Owner screen in effect before this window loaded; passed to GBL.ClosingTela when the
        /// window closes.
        /// </summary>
        public Window TelaOwnerFocus;

        /// <summary>
        /// When true, Window_Loaded turns the window into a confirmation step whose answer becomes
        /// the dialog result.
        /// </summary>
        public bool paga = false;

        public FrmFormasPgtoPedido(bool pagamento)
        {
            paga = pagamento;
            InitializeComponent();
        }

        private void PesquisaListaFormas()
        {
            if (PDV.BL.bsPdv.listaDadosFormaImp.Count > 0)
            {
                // Clearing first makes the grid rebind even when the same list instance is
                // assigned again.
                this.dtgPgtosNegociados.ItemsSource = null;
                this.dtgPgtosNegociados.ItemsSource = PDV.BL.bsPdv.listaDadosFormaImp;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmFormasPgtoPedido;

            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(grdBarraInfo);

            if (PDV.BL.bsPdv.listaDadosFormaImp != null)
            {
                if (PDV.BL.bsPdv.listaDadosFormaImp.Count > 0)
                {
                    this.dtgPgtosNegociados.ItemsSource = PDV.BL.bsPdv.listaDadosFormaImp;

                    // Assigning DialogResult during load closes the dialog at once with the user's
                    // answer.
                    if (paga)
                        this.DialogResult = GBL.ExibeTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_PDV, "Confirma os pagamentos negociados ?", true);
                }
                else
                {
                    // No entries: the window closes with false before the user can act.
                    this.DialogResult = false;
                }
            }
            else
            {
                this.DialogResult = false;
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.KeyDownTela(sender, e);

            if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodEsc))
            {
                // Escape means done here, not cancel: the dialog reports true.
                this.DialogResult = true;
                e.Handled = true;
            }
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
    }
}
