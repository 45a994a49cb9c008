/*
 * Shows a list of installments in a grid, lets the operator change the value of any one of them,
 * and closes with success only when the installments add up to the amount to be received. The
 * caller fills Parcelas and VlrTotalPagar, and the grid stays empty until AdicionaParcelaGrid
 * copies each MdParcela's sequence number and total into a new DataTable and refreshes both total
 * boxes. Enter on a selected row asks for a new value, writes it back into the same MdParcela and
 * rebuilds the grid. Enter with no row selected checks the totals, and Esc cancels. Loaded and
 * Closing swap GBL.TelaOwner, and every input handler resets the idle counter
 * DescansoTela.Descanso to 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Draberix.Framework.Windows;
using Draberix.Framework.Windows.Enumerates;
using Draberix.Solus.GB;
using Draberix.Framework.Core;
using Draberix.Solus.GF;
using PDV.BL;
using PDV.BL.Enumerados;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmListaDadosParcelas.xaml
    /// </summary>
    public partial class FrmListaDadosParcelas : Window
    {
        /// <summary>
        /// The GBL.TelaOwner that was active when this window loaded, handed back to
        /// GBL.ClosingTela when the window closes.
        /// </summary>
        public Window TelaOwnerFocus;
        /// <summary>
        /// Grid row i is built from Parcelas[i] in the same order, so the key handlers use the
        /// selected index directly as an index into this list.
        /// </summary>
        public List<MdParcela> Parcelas { get; set; }
        /// <summary>
        /// Amount the installments must add up to before Enter with no selection will confirm.
        /// </summary>
        public decimal VlrTotalPagar { get; set; }

        //Financeiro
        public BsLancFinanceiro Financeiro { get; set; }

        /// <summary>
        /// Focus goes to the grid before any rows exist; rows only appear after AdicionaParcelaGrid
        /// runs.
        /// </summary>
        public FrmListaDadosParcelas()
        {
            InitializeComponent();
            dtGrdParcelas.Focus();
            Inicia();
        }

        #region Métodos

        /// <summary>
        /// On the reduced keypad, shows the confirm-installments message on its display; otherwise
        /// does nothing.
        /// </summary>
        public void Inicia()
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.ConfirmarParcelas);
            }
        }

        /// <summary>
        /// Rebuilds the grid from Parcelas on every call and sums VlrTotalParcela along the way,
        /// e.g. 100.00 + 50.00 shows 150.00. Both totals are formatted to 2 decimals, rounded away
        /// from zero when SYS_REGRA_IAT is Arredonda and truncated otherwise.
        /// </summary>
        public void AdicionaParcelaGrid()
        {
            decimal valorTotalParcelas = 0;

            List<Parcela> parc = new List<Parcela>();

            foreach (MdParcela parcela in Parcelas)
            {
                Parcela p = new Parcela();
                p.idxParcela = parcela.NrSequenciaParcela;
                p.vlrParcela = parcela.VlrTotalParcela;
                parc.Add(p);
                valorTotalParcelas += parcela.VlrTotalParcela;
            }
           
            Tabela = parc.ConvertTo<DataTable>();

            // When Parcelas is empty, the total boxes and the grid keep whatever they showed
            // before.
            if (Tabela.Rows.Count > 0)
            {
                txtVlrTotal.Text = VlrTotalPagar.ToDecimalFormat(2, bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda ? RoundingRule.AwayFromZero : RoundingRule.Truncate);
                txtVlrTotalParcelas.Text = valorTotalParcelas.ToDecimalFormat(2, bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda ? RoundingRule.AwayFromZero : RoundingRule.Truncate);

                dtGrdParcelas.ItemsSource = null;
                dtGrdParcelas.ItemsSource = Tabela.DefaultView;
            }
               
        }

        /// <summary>
        /// Row shape for the grid, holding only the sequence number and the value.
        /// </summary>
        public class Parcela
        {
            public int idxParcela { get; set; }
            public decimal vlrParcela { get; set; }
        }

        protected DataTable Tabela { get; set; }

        #endregion

        #region Eventos

        private void frmListaDadosParcelas_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);  
        }

        private void frmListaDadosParcelas_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Any key resets the idle-screen counter.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            // TECLA ENTER
            if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                // With a row selected, Enter edits that installment instead of confirming.
                if (dtGrdParcelas.SelectedIndex != -1)
                {
                    e.Handled = true;
                    int i = dtGrdParcelas.SelectedIndex;

                    MdParcela parc = Parcelas[i];
                    // The prompt starts from VlrParcelaFin, while the grid shows VlrTotalParcela;
                    // both are set to the new value below.
                    decimal VlrParcela = parc.VlrParcelaFin;

                    GBL.PedeValor("Parcela", ref VlrParcela, 2, NumberType.Quantidade, RoundingRule.ToEven, true, 0.01M, true, false,
                                      "", "Valor Parcela", "", false);
                    // A value of 0 or less leaves the old value in place, so an installment cannot
                    // be zeroed here.
                    Parcelas[i].VlrParcelaFin = VlrParcela > 0 ? VlrParcela : Parcelas[i].VlrParcelaFin;
                    Parcelas[i].VlrTotalParcela = VlrParcela > 0 ? VlrParcela : Parcelas[i].VlrTotalParcela;

                    AdicionaParcelaGrid();
                }
                else
                {
                    // The sum is read back from the formatted text, so the check uses the rounded
                    // or truncated sum. For example, with VlrTotalPagar 150.00 and a displayed sum
                    // of "149.99", the "less than" message appears and the window stays open.
                    if (VlrTotalPagar > txtVlrTotalParcelas.Text.ToDecimal(2))
                    {
                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, "Valor total das parcelas é inferior ao valor de recebimento.", String.Empty);
                        e.Handled = true;
                        return;
                    }
                    else if (VlrTotalPagar < txtVlrTotalParcelas.Text.ToDecimal(2))
                    {
                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, "Valor total das parcelas é superior ao valor de recebimento.", String.Empty);
                        e.Handled = true;
                        return;
                    }

                    // Reached only when both totals are equal.
                    DialogResult = true;
                    e.Handled = true;
                }
            }
            // TECLA ESC
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                DialogResult = false;
                e.Handled = true;
            }
            // TECLA SETA CIMA
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaCima.Value))
            {
                // Up arrow moves the selection one row up and sets the current cell to the first
                // column.
                if (dtGrdParcelas.SelectedIndex > 0)
                {
                    dtGrdParcelas.Focus();
                    Keyboard.Focus(dtGrdParcelas);

                    dtGrdParcelas.SelectedItem = dtGrdParcelas.Items[dtGrdParcelas.SelectedIndex - 1];
                    dtGrdParcelas.ScrollIntoView(dtGrdParcelas.SelectedItem);
                    dtGrdParcelas.CurrentCell = new DataGridCellInfo(dtGrdParcelas.Items[dtGrdParcelas.SelectedIndex], dtGrdParcelas.Columns[0]);
                    e.Handled = true;
                }
                else if (dtGrdParcelas.Items.Count > 0)
                {
                    dtGrdParcelas.Focus();
                    Keyboard.Focus(dtGrdParcelas);
                    // Reached at the first row or with nothing selected (-1); Math.Max turns -1
                    // into 0, so row 0 is selected.
                    dtGrdParcelas.SelectedItem = dtGrdParcelas.Items[Math.Max(dtGrdParcelas.SelectedIndex, 0)];
                    dtGrdParcelas.ScrollIntoView(dtGrdParcelas.SelectedItem);
                    dtGrdParcelas.CurrentCell = new DataGridCellInfo(dtGrdParcelas.Items[dtGrdParcelas.SelectedIndex], dtGrdParcelas.Columns[0]);
                    e.Handled = true;
                }
            }
            // TECLA SETA BAIXO
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaBaixo.Value))
            {
                // Parcelas.Count serves as the row count because rows mirror Parcelas one to one.
                // With nothing selected, -1 + 1 = 0 and row 0 is selected.
                if (Parcelas.Count > dtGrdParcelas.SelectedIndex + 1)
                {
                    dtGrdParcelas.Focus();
                    Keyboard.Focus(dtGrdParcelas);

                    dtGrdParcelas.SelectedItem = dtGrdParcelas.Items[dtGrdParcelas.SelectedIndex + 1];
                    dtGrdParcelas.ScrollIntoView(dtGrdParcelas.SelectedItem);
                    dtGrdParcelas.CurrentCell = new DataGridCellInfo(dtGrdParcelas.Items[dtGrdParcelas.SelectedIndex], dtGrdParcelas.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    // At the last row the same row is selected again.
                    dtGrdParcelas.Focus();
                    Keyboard.Focus(dtGrdParcelas);
                    dtGrdParcelas.SelectedItem = dtGrdParcelas.Items[dtGrdParcelas.SelectedIndex];
                    dtGrdParcelas.ScrollIntoView(dtGrdParcelas.SelectedItem);
                    dtGrdParcelas.CurrentCell = new DataGridCellInfo(dtGrdParcelas.Items[dtGrdParcelas.SelectedIndex], dtGrdParcelas.Columns[0]);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Tab)
            {
                // Tab switches between selecting row 0 and clearing the selection with focus on
                // the window. Clearing the selection changes Enter from editing to confirming, and
                // Tab is not marked handled.
                if (dtGrdParcelas.SelectedIndex == -1)
                {
                    dtGrdParcelas.SelectedIndex = 0;
                }
                else
                {
                    dtGrdParcelas.SelectedIndex = -1;
                    frmListaDadosParcelas.Focus();
                }
            }
        }

        private void dtGrdParcelas_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            Keyboard.Focus(dtGrdParcelas);
        } 

        /// <summary>
        /// Preview events tunnel from the window down, so on a click in the grid this clears the
        /// selection before dtGrdParcelas_PreviewMouseDown focuses the grid.
        /// </summary>
        private void frmListaDadosParcelas_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            frmListaDadosParcelas.Focus();
            dtGrdParcelas.SelectedIndex = -1;
        }

        #endregion

        #region Funções do Form

        /// <summary>
        /// Both key overrides pass each key event to GBL.PreviewKeyDown with a null sender before
        /// the normal handling runs.
        /// </summary>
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

        /// <summary>
        /// Remembers the previous owner window for Closing, registers this window as the current
        /// owner and loads the info bar.
        /// </summary>
        private void frmListaDadosParcelas_Loaded(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(grdBarraInfo);
        }

        private void frmListaDadosParcelas_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        #endregion

    }
}
