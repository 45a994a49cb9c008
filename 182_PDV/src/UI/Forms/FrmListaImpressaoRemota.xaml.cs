/*
 * Shows the remote printers that are active and allowed to close (INATIVO = 'N', PERM_FECHAR =
 * 'S') and returns the chosen one in impressoraSelecionada. The constructor reads CDIMP_REMOTA
 * into a list of ImpressorasRemotas and binds it to dtgImpressoras. The operator either types a
 * printer code in ucDisplayOperador and presses Enter, or moves through the grid with the mapped
 * arrow keys and presses Enter; both close with DialogResult true. Esc from the display closes
 * with false, and so does an empty list once content renders. Loaded and Closing save and restore
 * GBL.TelaOwner around the dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Draberix.Framework.Windows.Enumerates;
using PDV.BL;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Linq;
using Draberix.Framework.Core;
using System.Windows.Input;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para FrmListaImpressaoRemota.xaml
    /// </summary>
    public partial class FrmListaImpressaoRemota : Window
    {
        /// <summary>
        /// Holds the previous GBL.TelaOwner saved by Window_Loaded and passed to GBL.ClosingTela on
        /// closing.
        /// </summary>
        public Window TelaOwnerFocus;
        private List<ImpressorasRemotas> _impressoras;

        /// <summary>
        /// Exposes the same list that PreencherLista builds and binds to the grid. Assigning a new
        /// list replaces the reference but does not rebind dtgImpressoras.
        /// </summary>
        public List<ImpressorasRemotas> Impressoras
        {
            get { return _impressoras; }
            set { _impressoras = value; }
        }

        /// <summary>
        /// Result of the dialog. It can be null even when DialogResult is true (see both Enter
        /// handlers), so callers must check it.
        /// </summary>
        public ImpressorasRemotas impressoraSelecionada {get; set;}

        /// <summary>
        /// The list is loaded right after InitializeComponent because PreencherLista writes to
        /// dtgImpressoras.
        /// </summary>
        public FrmListaImpressaoRemota()
        {
            this.InitializeComponent();
            PreencherLista();
        }

        /// <summary>
        /// Builds a new list with one ImpressorasRemotas per returned row. If GetDataTable returns
        /// null, the list stays empty and is still bound to the grid.
        /// </summary>
        private void PreencherLista()
        {
            try
            {
                string vSql = "SELECT CODIMP_REMOTA, DESCRICAO, PORTA, INTERPRETADOR FROM CDIMP_REMOTA "+
                                   "WHERE  INATIVO = 'N' "+
                                     "AND PERM_FECHAR = 'S'";

                DataTable dtLocaisCobranca = bsPdv.dbLegacy.GetDataTable(vSql);

                _impressoras = new List<ImpressorasRemotas>();

                if (dtLocaisCobranca != null)
                {
                    foreach (DataRow dr in dtLocaisCobranca.Rows)
                    {
                        ImpressorasRemotas imp = new ImpressorasRemotas();

                        imp.Codigo = ConvertType.ToInt32(dr["CODIMP_REMOTA"]);
                        imp.Descricao = dr["DESCRICAO"].AsString();
                        imp.Porta = dr["PORTA"].AsString();
                        imp.Interpretador = dr["INTERPRETADOR"].AsString();
                        
                        _impressoras.Add(imp);
                    }
                }

                // Clearing ItemsSource before assigning makes the grid rebind to the new list.
                dtgImpressoras.ItemsSource = null;
                dtgImpressoras.ItemsSource = _impressoras;
            }
            catch
            {
                // On any exception, only a warning is logged and the grid keeps whatever source it
                // had.
                FNC.GravaLogAviso("Não foi possível recuperar a lista de impressoras remotas.");
            }
        }

        private void ucDisplayOperador_GotFocus(object sender, RoutedEventArgs e)
        {
            dtgImpressoras.SelectedIndex = -1;
        }

        /// <summary>
        /// Evento responsável em capturar o pressionar da tecla enter.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucDisplayOperador_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Esc and Enter here are only the keys mapped from bsPdv.Teclado through
            // GBL.ConverteTeclas, besides Key.Tab. When bsPdv.Pdv.UsaTecladoReduzido is set, the
            // key is first passed to GBL.ExibirDigito with the display.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (bsPdv.Pdv.UsaTecladoReduzido)
                GBL.ExibirDigito(ucDisplayOperador, e, true);

            if (e.Key == Key.Tab)
            {
                FocarGrid();
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                // Closes with false without marking the key handled.
                this.DialogResult = false;

            }
        
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                if (string.IsNullOrEmpty(ucDisplayOperador.DisplayInput))
                {
                    //Caso o usuario tenha digitado algum valor, mas essa celula não tenha um item valido, 
                    //volta pro posicionamento no datagrid
                    FocarGrid();
                }
                else
                {
                    // The typed text is parsed with ConvertType.ToInt32 and matched against
                    // Codigo. FirstOrDefault gives null when nothing matches and the dialog still
                    // closes with true, so typing 7 with no printer coded 7 returns true with
                    // impressoraSelecionada null.
                    string codigo = ucDisplayOperador.DisplayInput;

                    if (!string.IsNullOrEmpty(codigo))
                    {
                         impressoraSelecionada = Impressoras.FirstOrDefault(i => i.Codigo.Equals(ConvertType.ToInt32(codigo)));

                        DialogResult = true;
                    }
                    else
                    {
                        FocarGrid();
                    }
                    
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Gives keyboard focus to the grid and selects its first row and cell. It reads Items[0]
        /// and Columns[0] directly, so it needs at least one printer in the list, which
        /// Window_ContentRendered supports by closing the dialog when the list is empty.
        /// </summary>
        private void FocarGrid()
        {
            Keyboard.Focus(dtgImpressoras);
            dtgImpressoras.SelectedItem = dtgImpressoras.Items[0];
            dtgImpressoras.CurrentCell = new DataGridCellInfo(dtgImpressoras.Items[0], dtgImpressoras.Columns[0]);
        }

        /// <summary>
        /// Evento responsável em capturar o pressionar da tecla enter no datagrid e retornar o valor.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtgListasRecarga_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Tab and the mapped Esc return focus to the display. The mapped Enter takes the
            // selected row and closes with true whenever the grid has any rows.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == Key.Tab)
            {
                {
                    ucDisplayOperador.Focus();
                    e.Handled = true;
                }
            }
         
            else if (e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodEsc.Value))
            {
                {
                    ucDisplayOperador.Focus();
                    e.Handled = true;
                }
            }
            else if (e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodEnter.Value))
            {
                if (dtgImpressoras.Items.Count > 0)
                {
                    // SelectedValue is cast with as, so no selection or a value of another type
                    // gives null while the dialog still closes with true.
                    impressoraSelecionada = dtgImpressoras.SelectedValue as ImpressorasRemotas;
                    DialogResult = true;
                }
                e.Handled = true;
            }

            // This is a separate if rather than part of the chain above, so arrow keys are tested
            // after Tab, Esc and Enter. Each branch focuses the grid, selects a row, scrolls it
            // into view and makes its first cell current.
            if (e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodSetaCima.Value))
            {
                // Moves up one row; from the first row, or with no selection (-1), it selects row
                // 0. With SelectedIndex 3, the new item is Items[2].
                if (dtgImpressoras.SelectedIndex > 0)
                {
                    dtgImpressoras.Focus();
                    Keyboard.Focus(dtgImpressoras);
                    dtgImpressoras.SelectedItem = dtgImpressoras.Items[(dtgImpressoras.SelectedIndex - 1)];
                    dtgImpressoras.ScrollIntoView(dtgImpressoras.SelectedItem);
                    // CurrentCell is built from SelectedIndex after SelectedItem is assigned, so
                    // it points at the newly chosen row.
                    dtgImpressoras.CurrentCell = new DataGridCellInfo(dtgImpressoras.Items[dtgImpressoras.SelectedIndex], dtgImpressoras.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    dtgImpressoras.Focus();
                    Keyboard.Focus(dtgImpressoras);
                    dtgImpressoras.SelectedItem = dtgImpressoras.Items[0];
                    dtgImpressoras.ScrollIntoView(dtgImpressoras.SelectedItem);
                    dtgImpressoras.CurrentCell = new DataGridCellInfo(dtgImpressoras.Items[dtgImpressoras.SelectedIndex], dtgImpressoras.Columns[0]);
                    e.Handled = true;
                }
            }
            else if (e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodSetaBaixo.Value))
            {
                //Tecla Seta pra Baixo
                if (dtgImpressoras.Items.Count > dtgImpressoras.SelectedIndex + 1)
                {
                    dtgImpressoras.Focus();
                    Keyboard.Focus(dtgImpressoras);
                    dtgImpressoras.SelectedItem = dtgImpressoras.Items[(dtgImpressoras.SelectedIndex + 1)];
                    dtgImpressoras.ScrollIntoView(dtgImpressoras.SelectedItem);
                    dtgImpressoras.CurrentCell = new DataGridCellInfo(dtgImpressoras.Items[dtgImpressoras.SelectedIndex], dtgImpressoras.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    dtgImpressoras.Focus();
                    Keyboard.Focus(dtgImpressoras);
                    dtgImpressoras.SelectedItem = dtgImpressoras.Items[(dtgImpressoras.SelectedIndex)];
                    dtgImpressoras.ScrollIntoView(dtgImpressoras.SelectedItem);
                    dtgImpressoras.CurrentCell = new DataGridCellInfo(dtgImpressoras.Items[dtgImpressoras.SelectedIndex], dtgImpressoras.Columns[0]);
                    e.Handled = true;
                }
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, this.TelaOwnerFocus);
        }

        /// <summary>
        /// Sets the display to text input with TextType.Change and focuses it. An empty printer
        /// list closes the dialog at once with false, leaving impressoraSelecionada null.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            ucDisplayOperador.DInputMode = Helpers.Enumerates.DisplayInputMode.Text;
            ucDisplayOperador.txtDisplayInput.TextType = TextType.Change;
            ucDisplayOperador.Focus();

            if (Impressoras.Count == 0)
            {
                DialogResult = false;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Saves the current owner for Window_Closing and makes this window's
            // frmListaImpressaoRemota element the new GBL.TelaOwner.
            this.TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this.frmListaImpressaoRemota;

            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(grdBarraInfo);
        }
        
        private void Window_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
        
        private void Window_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        /// <summary>
        /// One row of CDIMP_REMOTA as read by PreencherLista: Codigo comes from CODIMP_REMOTA, and
        /// Descricao, Porta and Interpretador come from their columns as strings. Codigo is the
        /// value a typed code is compared against.
        /// </summary>
        public class ImpressorasRemotas
        {
            public int Codigo
            {
                get;
                set;
            }

            public string Descricao
            {
                get;
                set;
            }

            public string Porta
            {
                get;
                set;
            }

            public string Interpretador
            {
                get;
                set;
            }
        }
    }
}
