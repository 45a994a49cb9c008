/*
 * Dialog that asks the operator to choose a print mode (Individual, Consolidada or Detalhada),
 * either by typing the option number into ucDisplayOperador and pressing Enter, or by moving
 * through the dtgImpressao grid with the configured arrow keys and pressing Enter there. A valid
 * choice is stored in TipoRetorno and DialogResult is set to true, while Esc from the display sets
 * it to false. Tab moves focus back and forth between the display and the grid. Key, mouse and
 * load handlers reset GBL.FrmMainREF.DescansoTela.Descanso to zero. On load the window saves the
 * current GBL.TelaOwner and takes its place, and on closing it passes the saved window to
 * GBL.ClosingTela.
 */
using Draberix.Framework.Core;
using PDV.BL;
using PDV.DL;
using PDV.UI.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para FrmTipoImpressao.xaml
    /// </summary>
    public partial class FrmTipoImpressao : Window
    {
        #region PROPRIEDADE

        /// <summary>
        /// Meaningful only after DialogResult becomes true. It is rebuilt from an option's
        /// descricao with Enum.Parse, so every descricao must be an exact member name of
        /// TipoImpressao.
        /// </summary>
        public FrmMenuComanda.TipoImpressao TipoRetorno { get; set; }

        /// <summary>
        /// Rows of the grid and the lookup table for typed numbers; ids 1 to 3 map to the three
        /// print modes.
        /// </summary>
        private List<Opcoes> Opcoes = new List<Opcoes>();

        #endregion PROPRIEDADE

        /// <summary>
        /// The GBL.TelaOwner value that was current before this dialog loaded, handed to
        /// GBL.ClosingTela when the window closes.
        /// </summary>
        public Window TelaOwnerFocus;

        public FrmTipoImpressao()
        {
            InitializeComponent();
            // descricao comes from the enum's ToString, so the later Enum.Parse returns the same
            // member; id is the number the operator types.
            Opcoes.Add(new Opcoes
            {
                id = 1,
                descricao = FrmMenuComanda.TipoImpressao.Individual.ToString(),
                habilitado = true
            });
            Opcoes.Add(new Opcoes
            {
                id = 2,
                descricao = FrmMenuComanda.TipoImpressao.Consolidada.ToString(),
                habilitado = true
            });

            Opcoes.Add(new Opcoes
            {
                id = 3,
                descricao = FrmMenuComanda.TipoImpressao.Detalhada.ToString(),
                habilitado = true
            });

            dtgImpressao.ItemsSource = Opcoes;
            // Sets the display to number input mode, since options are chosen by number.
            ucDisplayOperador.DInputMode = Helpers.Enumerates.DisplayInputMode.Number;
        }

        /// <summary>
        /// Selects the first row and makes its first column the current cell, so arrow navigation
        /// starts from row 0, then clears any typed digits. It assumes the grid has at least one
        /// row and one column.
        /// </summary>
        private void FocarGrid()
        {
            Keyboard.Focus(dtgImpressao);
            dtgImpressao.SelectedItem = dtgImpressao.Items[0];
            dtgImpressao.CurrentCell = new DataGridCellInfo(dtgImpressao.Items[0], dtgImpressao.Columns[0]);
            ucDisplayOperador.DisplayInput = "";
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Focuses the display once the content has rendered, so typing goes to the number
            // entry first.
            ucDisplayOperador.Focus();
        }

        private void ucDisplayOperador_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (bsPdv.Pdv.UsaTecladoReduzido)
                GBL.ExibirDigito(ucDisplayOperador, e, true, 0);

            if (e.Key == Key.Tab)
            {
                FocarGrid();
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value)) //Esc
            {
                // Esc from the display closes the dialog as cancelled.
                DialogResult = false;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value)) //Enter
            {
                // Enter with nothing typed moves into the grid instead of choosing.
                if (string.IsNullOrEmpty(ucDisplayOperador.DisplayInput))
                {
                    FocarGrid();
                }
                else
                {
                    string strTipo = ucDisplayOperador.DisplayInput;

                    if (!string.IsNullOrEmpty(strTipo))
                    {
                        var id = ConvertType.ToInt32(strTipo);
                        // For example, typing 2 finds the Consolidada option, while 7 finds
                        // nothing and tipo is null.
                        var tipo = Opcoes.FirstOrDefault(o => o.id == id);

                        if (tipo == null)
                        {
                            // On an unknown number the dialog stays open, the display is cleared
                            // and refocused, and the return skips the e.Handled assignment below.
                            GBL.ExibirTelaMsg("Erro", new List<string> { "Opção inválida" });
                            ucDisplayOperador.DisplayInput = "";
                            ucDisplayOperador.Focus();
                            return;
                        }

                        TipoRetorno = (FrmMenuComanda.TipoImpressao)Enum.Parse(typeof(FrmMenuComanda.TipoImpressao), tipo.descricao);
                        DialogResult = true;
                    }
                    else
                    {
                        FocarGrid();
                    }
                }

                // Marks Enter as handled so it does not travel on to other handlers.
                e.Handled = true;
            }
        }

        private void ucDisplayOperador_GotFocus(object sender, RoutedEventArgs e)
        {
            // Clearing the grid selection when the display gains focus leaves only the typed
            // number as a possible choice.
            dtgImpressao.SelectedIndex = -1;
        }

        private void dtgImpressao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Key == Key.Tab)
            {
                // Both Tab and Esc in the grid return to the display rather than closing the
                // dialog.
                ucDisplayOperador.Focus();
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                ucDisplayOperador.Focus();
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                if (dtgImpressao.Items.Count > 0)
                {
                    // If no row is selected, tipo is null and Enter is marked handled without
                    // closing.
                    Opcoes tipo = dtgImpressao.SelectedValue as Opcoes;
                    if (tipo != null)
                    {
                        TipoRetorno = (FrmMenuComanda.TipoImpressao)Enum.Parse(typeof(FrmMenuComanda.TipoImpressao), tipo.descricao);
                        DialogResult = true;
                    }
                }
                e.Handled = true;
            }

            // The arrow keys are checked in a separate if, after the Tab/Esc/Enter chain. Up moves
            // one row higher; at row 0, or with no selection (-1), it selects the first row.
            if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaCima.Value))
            {
                if (dtgImpressao.SelectedIndex > 0)
                {
                    dtgImpressao.Focus();
                    Keyboard.Focus(dtgImpressao);
                    dtgImpressao.SelectedItem = dtgImpressao.Items[dtgImpressao.SelectedIndex - 1];
                    dtgImpressao.ScrollIntoView(dtgImpressao.SelectedItem);
                    // SelectedIndex is read after SelectedItem was changed, so the current cell
                    // follows the new row. For example, index 2 becomes 1 and the cell is placed
                    // on Items[1].
                    dtgImpressao.CurrentCell = new DataGridCellInfo(dtgImpressao.Items[dtgImpressao.SelectedIndex], dtgImpressao.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    dtgImpressao.Focus();
                    Keyboard.Focus(dtgImpressao);
                    dtgImpressao.SelectedItem = dtgImpressao.Items[0];
                    dtgImpressao.ScrollIntoView(dtgImpressao.SelectedItem);
                    dtgImpressao.CurrentCell = new DataGridCellInfo(dtgImpressao.Items[dtgImpressao.SelectedIndex], dtgImpressao.Columns[0]);
                    e.Handled = true;
                }
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaBaixo.Value))
            {
                // With three rows, index 1 moves to 2. At index 2 the test 3 > 3 fails, so the
                // else branch keeps the last row. With no selection (-1), 3 > 0 holds and row 0 is
                // selected.
                if (dtgImpressao.Items.Count > dtgImpressao.SelectedIndex + 1)
                {
                    dtgImpressao.Focus();
                    Keyboard.Focus(dtgImpressao);
                    dtgImpressao.SelectedItem = dtgImpressao.Items[dtgImpressao.SelectedIndex + 1];
                    dtgImpressao.ScrollIntoView(dtgImpressao.SelectedItem);
                    dtgImpressao.CurrentCell = new DataGridCellInfo(dtgImpressao.Items[dtgImpressao.SelectedIndex], dtgImpressao.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    dtgImpressao.Focus();
                    Keyboard.Focus(dtgImpressao);
                    dtgImpressao.SelectedItem = dtgImpressao.Items[dtgImpressao.SelectedIndex];
                    dtgImpressao.ScrollIntoView(dtgImpressao.SelectedItem);
                    dtgImpressao.CurrentCell = new DataGridCellInfo(dtgImpressao.Items[dtgImpressao.SelectedIndex], dtgImpressao.Columns[0]);
                    e.Handled = true;
                }
            }
        }

        private void dtgImpressao_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Choosing a row clears any typed digits, so a later Enter in the display cannot act
            // on a stale number.
            ucDisplayOperador.DisplayInput = "";
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The previous owner must be saved before it is replaced, because Window_Closing hands
            // it back through TelaOwnerFocus.
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmTipoImpressao;

            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(grdBarraInfo);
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
