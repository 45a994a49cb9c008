/*
 * Lets the operator pick a comanda either by typing or scanning its number into
 * ucDisplayConsComanda or by choosing a row in dtGrdConsultaComanda. Both routes write the number
 * and the two Bloq flags into FrmMenuComanda's static fields and then run
 * FrmMenuComanda.ValidarComanda and EditarItensComanda; the keyboard routes also run
 * ValidaComandaFech in between. The window closes with DialogResult true once EditarItensComanda
 * accepts. The display and the grid take turns: focusing or clicking the display clears the grid
 * selection, changing the grid selection clears the display, and Tab moves between them. Every
 * keyboard and mouse handler zeroes GBL.FrmMainREF.DescansoTela.Descanso.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Draberix.Framework.Core;
using PDV.BL;
using PDV.UI.Helpers;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interação lógica para frmConsultaComanda.xaml
    /// </summary>
    public partial class FrmConsultaComanda : Window
    {
        /// <summary>
        /// Holds the window that was GBL.TelaOwner before this one loaded;
        /// frmConsultaComanda_Closing hands it back to GBL.ClosingTela.
        /// </summary>
        public Window TelaOwnerFocus;
        public static int codigoComanda;

        /// <summary>
        /// Stores this instance in GBL.FrmConsultaComandaREF before InitializeComponent runs,
        /// switches the display to numeric input, and leaves focusing the text box to
        /// ContentRendered.
        /// </summary>
        public FrmConsultaComanda()
        {
            GBL.FrmConsultaComandaREF = this;

            this.InitializeComponent();

            ucDisplayConsComanda.DInputMode = Helpers.Enumerates.DisplayInputMode.Number;
            ucDisplayConsComanda.GotFocus += new RoutedEventHandler(ucDisplayConsComanda_GotFocus);

            this.ContentRendered += new EventHandler(frmConsultaComanda_ContentRendered);
        }

        /// <summary>
        /// Takes a code as a string and runs the same steps as Enter in the display. An empty
        /// display moves focus to the grid. For input "15", codigoComanda becomes 15, and if
        /// ValidarComanda and EditarItensComanda both return true the dialog closes with true. The
        /// display is cleared at the end in every case.
        /// </summary>
        public void CodBarraLeitor(string codigo)
        {
            ucDisplayConsComanda.DisplayInput = codigo;

            if (ucDisplayConsComanda.txtNumberInput.Text.Length == 0)
            {
                this.FocaGrid();
            }
            else
            {
                // ValidarComanda takes no arguments, so the number and both Bloq flags are written
                // to FrmMenuComanda's static fields first, overwriting whatever earlier callers
                // left there.
                FrmMenuComanda.codigoComanda = ConvertType.ToInt16(ucDisplayConsComanda.DisplayInput);
                FrmMenuComanda.BloqComandaFechada = true;
                FrmMenuComanda.BloqComandaSemItens = true;

                if (FrmMenuComanda.ValidarComanda())
                {
                    if (FrmMenuComanda.EditarItensComanda(ConvertType.ToInt16(ucDisplayConsComanda.DisplayInput)))
                    {
                        // Setting DialogResult closes the modal window and makes ShowDialog return
                        // true.
                        this.DialogResult = true;
                    }
                }
                else
                {
                    ucDisplayConsComanda.Focus();
                }
            }
            ucDisplayConsComanda.DisplayInput = "";
        }

        /// <summary>
        /// Queries CMTCOMANDAS for the given number through bsPdv.dbLegacy. It returns false, after
        /// showing the "Comanda / Mesa Inexistente" notice, only when GetDataTable returns null;
        /// any non-null table yields true, whatever its rows hold. An exception goes to
        /// FNC.TratarErro and leaves the result true.
        /// </summary>
        public static Boolean ComandaExiste(int codigoComanda)
        {
            Boolean retorno = true;
            try
            {
                string vSql = @"SELECT HABILITADO FROM CMTCOMANDAS WHERE CODCOMANDA = " + codigoComanda;
                DataTable dtNrResultados = bsPdv.dbLegacy.GetDataTable(vSql);

                if (dtNrResultados != null)
                {
                }
                else
                {
                    retorno = false;
                    GBL.ExibirTelaMsg("Aviso", new List<string> { " Comanda / Mesa Inexistente." });
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
            return retorno;
        }

        /// <summary>
        /// Moves keyboard focus to the grid and, when it has rows, selects the first row and makes
        /// its first cell current. With no rows, only the focus moves.
        /// </summary>
        private void FocaGrid()
        {
            dtGrdConsultaComanda.Focus();
            if (dtGrdConsultaComanda.Items.Count > 0)
            {
                dtGrdConsultaComanda.SelectedItem = dtGrdConsultaComanda.Items[0];
                dtGrdConsultaComanda.CurrentCell = new DataGridCellInfo(dtGrdConsultaComanda.Items[0], dtGrdConsultaComanda.Columns[0]);
            }
        }

        /// <summary>
        /// Clears the grid selection (-1) before returning focus to the display, so no row stays
        /// chosen while a number is typed.
        /// </summary>
        private void SaiGrid()
        {
            dtGrdConsultaComanda.SelectedIndex = -1;
            ucDisplayConsComanda.Focus();
        }

        private void frmConsultaComanda_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, this.TelaOwnerFocus);
        }

        /// <summary>
        /// Together with dtGrdConsultaComanda_SelectionChanged clearing the display, this keeps a
        /// typed number and a selected row from standing together.
        /// </summary>
        private void ucDisplayConsComanda_GotFocus(object sender, RoutedEventArgs e)
        {
            if (dtGrdConsultaComanda.Items.Count > 0)
                dtGrdConsultaComanda.SelectedIndex = -1;
        }

        /// <summary>
        /// Enter is either Key.Return or the key mapped from bsPdv.Teclado.CodEnter through
        /// GBL.ConverteTeclas, and Esc works the same way. An empty display sends focus to the grid
        /// instead of validating.
        /// </summary>
        private void ucDisplayConsComanda_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == System.Windows.Input.Key.Return || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                if (ucDisplayConsComanda.txtNumberInput.Text.Length == 0)
                {
                    FocaGrid();
                    e.Handled = true;
                }
                else
                {
                    FrmMenuComanda.codigoComanda = ConvertType.ToInt16(ucDisplayConsComanda.DisplayInput);
                    FrmMenuComanda.BloqComandaFechada = true;
                    FrmMenuComanda.BloqComandaSemItens = true;

                    // The chain is ValidarComanda, then ValidaComandaFech with the same number as
                    // Int32, then EditarItensComanda. A failure in either of the first two keeps
                    // focus in the display and marks the key handled.
                    if (FrmMenuComanda.ValidarComanda())
                    {
                        if (FrmMenuComanda.ValidaComandaFech(ucDisplayConsComanda.DisplayInput.ToInt32()))
                        {
                            if (FrmMenuComanda.EditarItensComanda(ConvertType.ToInt16(ucDisplayConsComanda.DisplayInput)))
                            {
                                this.DialogResult = true;
                            }
                        }
                        else
                        {
                            ucDisplayConsComanda.Focus();
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        ucDisplayConsComanda.Focus();
                        e.Handled = true;
                    }
                }
                // Runs after every Enter, whether accepted or not, so the next entry starts from
                // an empty display.
                ucDisplayConsComanda.DisplayInput = "";
            }
            else if (e.Key == System.Windows.Input.Key.Escape || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                // Esc from the display closes the dialog with false; Esc inside the grid only
                // returns to the display through SaiGrid.
                this.DialogResult = false;
                e.Handled = true;
            }
            else if (e.Key == System.Windows.Input.Key.Tab)
            {
                //Tecla Tab
                FocaGrid();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Enter takes the selected ListaComanda row and runs the same three-step chain using the
        /// row's Comanda value. With no selected row, the key passes through unhandled. Tab and Esc
        /// leave the grid through SaiGrid.
        /// </summary>
        private void dtGrdConsultaComanda_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == System.Windows.Input.Key.Return || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                //Tecla Enter
                ListaComanda vListaComanda = dtGrdConsultaComanda.SelectedItem as ListaComanda;
                
                if (vListaComanda == null)
                    return;

                FrmMenuComanda.codigoComanda = vListaComanda.Comanda;

                if (dtGrdConsultaComanda.SelectedIndex >= 0)
                {
                    if (FrmMenuComanda.ValidarComanda())
                    {
                        if (FrmMenuComanda.ValidaComandaFech(FrmMenuComanda.codigoComanda))
                        {
                            if (FrmMenuComanda.EditarItensComanda(vListaComanda.Comanda))
                            {
                                this.DialogResult = true;
                            }
                        }
                        else
                        {
                            ucDisplayConsComanda.Focus();
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        ucDisplayConsComanda.Focus();
                        e.Handled = true;
                    }
                }
            }
            else if (e.Key == System.Windows.Input.Key.Tab)
            {
                //Tecla Tab
                SaiGrid();
                e.Handled = true;
            }
            else if (e.Key == System.Windows.Input.Key.Escape || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                //Tecla Esc
                SaiGrid();
                e.Handled = true;
            }
        }

        private void dtGrdConsultaComanda_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ucDisplayConsComanda.DisplayInput = "";
        }

        /// <summary>
        /// Focus goes to the inner txtNumberInput after the first render, not in the constructor.
        /// </summary>
        private void frmConsultaComanda_ContentRendered(object sender, EventArgs e)
        {
            ucDisplayConsComanda.txtNumberInput.Focus();
        }

        private void frmConsultaComanda_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.KeyDownTela(sender, e); 
        }

        private void ucDisplayConsComanda_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            dtGrdConsultaComanda.SelectedIndex = -1;
            ucDisplayConsComanda.Focus();
        }

        private void frmConsultaComanda_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

       /// <summary>
       /// Saves the current GBL.TelaOwner in TelaOwnerFocus and installs this window's
       /// frmConsultaComanda element as the new owner. Closing passes the saved value back.
       /// </summary>
       private void frmConsultaComanda_Loaded(object sender, RoutedEventArgs e)
        {
            this.TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this.frmConsultaComanda;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.CarregaBarraInfo(grdBarraInfo);
        }

        private void frmConsultaComanda_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        /// <summary>
        /// Key-up and key-down previews both forward the event to GBL.PreviewKeyDown with a null
        /// sender before the base implementation runs.
        /// </summary>
        protected override void OnPreviewKeyUp(System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }
    }
}
