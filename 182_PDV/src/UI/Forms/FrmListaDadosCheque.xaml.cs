/*
 * Lists the cheques of a payment in a grid and lets the operator edit each one from the keyboard.
 * The caller sets Cheques, Condicao and VlrTotalPagar and then calls AdicionaChequeGrid, which
 * rebuilds the grid from each cheque's MdCheque and shows the amount due beside the sum of the
 * cheque values. Enter on a selected row opens the cheque editor, writes the returned cheque back
 * at the same index and rebuilds the grid. Enter with no row selected closes with DialogResult
 * true only when the two totals match. Every mouse and key handler resets the shared DescansoTela
 * counter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PDV.BL;
using PDV.DL;
using Draberix.Solus.GB;
using Draberix.Solus.GF;
using Draberix.Database;
using Draberix.Framework.Core;
using PDV.BL.Enumerados;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Tela que lista os cheques de um recebimento e permite editar os dados de cada cheque.
    /// </summary>
    public partial class FrmListaDadosCheque
    {
        #region PROPRIEDADES DA TELA

        /// <summary>
        /// Rebuilt on every AdicionaChequeGrid call; its rows follow the order of Cheques, so a
        /// grid index is also an index into Cheques.
        /// </summary>
        protected DataTable Tabela { get; set; }

     

        public List<BsCheque> Cheques { get; set; }

        public MdCondicaoPgto Condicao { get; set; }

        /// <summary>
        /// Holds GBL.TelaOwner as it was when this window loaded, and is handed to GBL.ClosingTela
        /// on closing.
        /// </summary>
        public System.Windows.Window TelaOwnerFocus = null;

        public decimal VlrTotalPagar { get; set; }
        #endregion

        #region CONSTRUTOR
        /// <summary>
        /// Construtor padrão, chama a função <see cref="Inicia"/>
        /// </summary>
        public FrmListaDadosCheque()
        {
            InitializeComponent();
            dtGrdCheques.Focus();
            Inicia();
        }
        #endregion

        #region INICIALIZAÇÃO
        /// <summary>
        /// Exibe no display do teclado reduzido a mensagem de entrada de dados, quando utilizado.
        /// </summary>
        public void Inicia()
        {
            // Any failure while writing to the reduced keyboard display is swallowed, so the
            // window still opens.
            try
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.ConfirmarCheque);
                }
            }
            catch { }

        }
        #endregion


        public void AdicionaChequeGrid()
        {
            decimal vlrFInanciadoParcelasRecebe = 0;
            List<MdCheque> listaCheques = new List<MdCheque>();
            foreach (var parc in Cheques)
            {
                // Each cheque gets 2 as its Formata value and the rounding rule from SYS_REGRA_IAT
                // (Trunca gives Truncate, anything else AwayFromZero), the same rule used for the
                // totals below.
                parc.MdCheque.Formata = 2;
                parc.MdCheque.iat = bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Trunca ? RoundingRule.Truncate : RoundingRule.AwayFromZero;

                listaCheques.Add(parc.MdCheque);
                vlrFInanciadoParcelasRecebe += parc.MdCheque.Valor;
            }

            Tabela = listaCheques.ConvertTo<DataTable>();

            // With an empty Cheques list, the totals text and the grid are left as they were.
            if (Tabela.Rows.Count > 0)
            {
                txtVlrTotal.Text = VlrTotalPagar.ToDecimalFormat(2, bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Trunca ? RoundingRule.Truncate : RoundingRule.AwayFromZero);
                txtVlrTotalParcelas.Text = vlrFInanciadoParcelasRecebe.ToDecimalFormat(2, bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Trunca ? RoundingRule.Truncate : RoundingRule.AwayFromZero);

                // Clearing ItemsSource first drops the previous view before binding the new
                // table's view.
                dtGrdCheques.ItemsSource = null;
                dtGrdCheques.ItemsSource = Tabela.DefaultView;
            }

        }

        private void frmListaDadosCheque_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

       

        private void frmListaDadosCheque_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Keys are matched against the configured key codes converted by GBL.ConverteTeclas,
            // not fixed WPF keys.
            if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value))
            {
                if (dtGrdCheques.SelectedIndex != -1)
                {
                    e.Handled = true;
                    var index = dtGrdCheques.SelectedIndex;
                    // The selected grid index is used directly as the Cheques index, relying on
                    // both having the same order.
                    var cheque = Cheques[index];
                    // Pago gets the displayed sum of all cheques parsed with 2 decimals, not this
                    // cheque's own value.
                    cheque.Pago = txtVlrTotalParcelas.Text.ToDecimal(2);
                    // The editor can replace the cheque through ref; it is stored back and the
                    // grid rebuilt, which also recomputes the displayed sum.
                    GBL.ExibeTelaCheque(ref cheque, Condicao);
                    Cheques[index] = cheque;
                    AdicionaChequeGrid();
                }
                else
                {
                    // Compares against the formatted sum; for example, with 150.00 due and cheques
                    // of 100.00 and 40.00 the sum is 140.00, so the message is shown and the
                    // window stays open. Any difference, above or below, blocks closing.
                    if(VlrTotalPagar != txtVlrTotalParcelas.Text.ToDecimal(2))
                    {
                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, "Valor total das parcelas é inferior ao valor de recebimento.", "");
                        e.Handled = true;
                    }
                    else
                    {
                        DialogResult = true;
                        e.Handled = true;
                    }
                }
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value))
            {
                // Esc with a row selected only clears the selection; a second Esc with nothing
                // selected closes with DialogResult false.
                if (dtGrdCheques.SelectedIndex < 0)
                {
                    DialogResult = false;
                }
                dtGrdCheques.SelectedIndex = -1;
                dtGrdCheques.Focus();
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodSetaCima.Value))
            {
                // Up moves one row up; on the first row, or with nothing selected, it selects row
                // 0.
                if (dtGrdCheques.SelectedIndex > 0)
                {
                    dtGrdCheques.Focus();
                    Keyboard.Focus(dtGrdCheques);
                    dtGrdCheques.SelectedItem = dtGrdCheques.Items[dtGrdCheques.SelectedIndex - 1];
                    dtGrdCheques.ScrollIntoView(dtGrdCheques.SelectedItem);
                    // CurrentCell is moved to the first column of the new row so the grid's
                    // keyboard position follows the selection.
                    dtGrdCheques.CurrentCell = new DataGridCellInfo(dtGrdCheques.Items[dtGrdCheques.SelectedIndex], dtGrdCheques.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    dtGrdCheques.Focus();
                    Keyboard.Focus(dtGrdCheques);
                    dtGrdCheques.SelectedItem = dtGrdCheques.Items[dtGrdCheques.SelectedIndex < 0 ? 0 : dtGrdCheques.SelectedIndex];
                    dtGrdCheques.ScrollIntoView(dtGrdCheques.SelectedItem);
                    dtGrdCheques.CurrentCell = new DataGridCellInfo(dtGrdCheques.Items[dtGrdCheques.SelectedIndex], dtGrdCheques.Columns[0]);
                    e.Handled = true;
                }
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodSetaBaixo.Value))
            {
                // Down moves one row down while a next cheque exists; with nothing selected (-1)
                // it selects row 0, and on the last row it keeps the current row.
                if (Cheques.Count > dtGrdCheques.SelectedIndex + 1)
                {
                    dtGrdCheques.Focus();
                    Keyboard.Focus(dtGrdCheques);
                    dtGrdCheques.SelectedItem = dtGrdCheques.Items[dtGrdCheques.SelectedIndex + 1];
                    dtGrdCheques.ScrollIntoView(dtGrdCheques.SelectedItem);
                    dtGrdCheques.CurrentCell = new DataGridCellInfo(dtGrdCheques.Items[dtGrdCheques.SelectedIndex], dtGrdCheques.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    dtGrdCheques.Focus();
                    Keyboard.Focus(dtGrdCheques);
                    dtGrdCheques.SelectedItem = dtGrdCheques.Items[dtGrdCheques.SelectedIndex];
                    dtGrdCheques.ScrollIntoView(dtGrdCheques.SelectedItem);
                    dtGrdCheques.CurrentCell = new DataGridCellInfo(dtGrdCheques.Items[dtGrdCheques.SelectedIndex], dtGrdCheques.Columns[0]);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Tab)
            {
                // Tab toggles between selecting the first row and clearing the selection with
                // focus on the window; the key is not marked handled, so normal Tab handling still
                // runs.
                if (dtGrdCheques.SelectedIndex == -1)
                {
                    dtGrdCheques.SelectedIndex = 0;
                }
                else
                {
                    frmListaDadosCheque.Focus();
                    dtGrdCheques.SelectedIndex = -1;
                }
            }
        }

        private void dtGrdCheques_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            Keyboard.Focus(dtGrdCheques);
        }

        /// <summary>
        /// A click on the window clears the row selection, so a later Enter takes the
        /// close-and-validate path.
        /// </summary>
        private void frmListaDadosCheque_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            frmListaDadosCheque.Focus();
            dtGrdCheques.SelectedIndex = -1;
        }

        /// <summary>
        /// Key up and key down are both passed to GBL.PreviewKeyDown with a null sender before the
        /// base handling.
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

        private void frmListaDadosCheque_Loaded(object sender, RoutedEventArgs e)
        {
            // Saves the current owner and registers this window as GBL.TelaOwner; Closing later
            // passes the saved owner back.
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmListaDadosCheque;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(grdBarraInfo);
        }

        private void frmListaDadosCheque_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
    }
}
