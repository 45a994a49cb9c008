/*
 * Asks for a justification text, either typed or completed from a grid of predefined entries
 * loaded from the local table cad_justificativas_cancelamento once the window has rendered. Enter
 * in the text box checks the text against MinCaracteres, and Enter on a grid row appends that
 * row's description; either path ends the dialog with DialogResult true. Escape first returns from
 * the grid to the text box and only then ends the dialog with false. On load the window saves
 * GBL.TelaOwner and puts itself there, and it restores the saved value before each DialogResult is
 * set. The text is held to 400 characters through the key handlers.
 */
using Draberix.Automacao.ECF;
using PDV.BL;
using PDV.UI.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmJustificativa.xaml
    /// </summary>

    [Serializable]
    public partial class FrmJustificativa : Window
    {
        /// <summary>
        /// Holds the GBL.TelaOwner value found at load, written back to GBL.TelaOwner just before
        /// the dialog ends.
        /// </summary>
        public Window TelaOwnerFocus;

        /// <summary>
        /// With the default 0, any text passes the length check, including an empty one when the
        /// grid has no rows.
        /// </summary>
        private int _minCaracteres = 0;
        public int MinCaracteres
        {
            get
            {
                return _minCaracteres;
            }
            set
            {
                _minCaracteres = value;
            }
        }

        public string Justificativa
        {
            get
            {
                return txtJustificativa.Text;
            }
            set
            {
                txtJustificativa.Text = value;
            }
        }


        /// <summary>
        /// Backs the grid's ItemsSource, so a grid row index is also an index into this list.
        /// </summary>
        private List<Opcoes> lstJust = new List<Opcoes>();

        public FrmJustificativa()
        {
            InitializeComponent();

            txtJustificativa.Focus();
        }
        /// <summary>
        /// Moves the keyboard to the first grid row when there are rows. With an empty grid it
        /// clears the selection and returns focus to the text box.
        /// </summary>
        private void FocaGrid()
        {
            if (dtgJustificativa.Items.Count > 0)
            {
                Keyboard.Focus(dtgJustificativa);
                dtgJustificativa.SelectedItem = dtgJustificativa.Items[0];
                dtgJustificativa.CurrentCell = new DataGridCellInfo(dtgJustificativa.Items[0], dtgJustificativa.Columns[0]);
            }
            else
            {
                dtgJustificativa.SelectedIndex = -1;
                txtJustificativa.Focus();
                Keyboard.Focus(txtJustificativa);
            }
        }

        /// <summary>
        /// Loads every row's JUSTIFICATIVA_DESCRICAO into lstJust, and binds the grid only when at
        /// least one row came back. It returns true also for an empty table. On any exception it
        /// shows a message, records the error and returns false.
        /// </summary>
        private bool CarregarListaJustificativas()
        {
            try
            {
                DataSet dsJusSql = bsPdv.dbLocal.GetDataSet("SELECT * FROM cad_justificativas_cancelamento");
                if (dsJusSql.Tables.Count > 0 && dsJusSql.Tables[0].Rows.Count>0 )
                {
                    for(int i =0; i < dsJusSql.Tables[0].Rows.Count; i++)
                    {
                        Opcoes op = new Opcoes();
                        op.descricao = dsJusSql.GetRowCell<string>(i, "JUSTIFICATIVA_DESCRICAO");
                        op.habilitado = true;
                        lstJust.Add(op);
                    }

                    dtgJustificativa.ItemsSource = lstJust;
                }


                return true;
            }
            catch (Exception ex)
            {
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Erro ao carregar justificativas" });
                bsPdv.GravarErroExibirTela(ex);
                return false;
            }
        }

        /// <summary>
        /// Decides whether Enter in the text box may end the dialog. If the text is empty and the
        /// grid has rows, focus moves to the grid. If the text is shorter than MinCaracteres, a
        /// message appears and the text is selected for retyping. Otherwise it returns true. For
        /// example, with MinCaracteres 10, "abc" is refused and "0123456789" passes.
        /// </summary>
        public bool VerificaTextoEnter()
        {
            bool retorno = false;
            if (txtJustificativa.Text.Length < 1 && dtgJustificativa.Items.Count > 0)
            {
                FocaGrid();
                retorno = false;
            }
            else if (txtJustificativa.Text.Length < MinCaracteres)
            {
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Texto deve conter no mínimo " + MinCaracteres.ToString() + " caracteres" });
                txtJustificativa.SelectAll();
                retorno = false;
            }
            else
            {
                this.Justificativa = txtJustificativa.Text;
                retorno = true;
            }
            return retorno;
        }

        private void FrmJustificativa_ContentRendered(object sender, EventArgs e)
        {
            CarregarListaJustificativas();
        }

        /// <summary>
        /// Return accepts the text, and Tab moves to the grid when it has rows. Any other key
        /// except Backspace is swallowed once the text reaches 400 characters.
        /// </summary>
        private void txtJustificativa_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Key == Key.Return)
            {

                if (VerificaTextoEnter())
                {
                    GBL.TelaOwner = TelaOwnerFocus;
                    this.DialogResult = true;
                }
                e.Handled = true;
            }
            else if (e.Key == Key.Tab)
            {
                //focariza na listview
                if (dtgJustificativa.Items.Count > 0)
                {
                    dtgJustificativa.Focus();
                    dtgJustificativa.SelectedIndex = 0;
                    e.Handled = true;
                }
                else
                {
                    txtJustificativa.Focus();
                    txtJustificativa.SelectionStart = txtJustificativa.Text.Length;
                    dtgJustificativa.SelectedIndex = -1;
                    e.Handled = true;
                }
            }
            else
            {
                if (txtJustificativa.Text.Length == 400 && e.Key != Key.Back)
                {
                    e.Handled = true;
                }

            }
        }//Fim txtJustificativa_PreviewKeyDown

        /// <summary>
        /// Any typing keeps the caret at the end of the text and drops the grid selection, so a
        /// later Enter is handled as text entry.
        /// </summary>
        private void txtJustificativa_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            txtJustificativa.Focus();
            txtJustificativa.SelectionStart = txtJustificativa.Text.Length;
            dtgJustificativa.SelectedIndex = -1;
        }

        private void txtJustificativa_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            txtJustificativa.Focus();
            txtJustificativa.SelectionStart = txtJustificativa.Text.Length;
            dtgJustificativa.SelectedIndex = -1;
        }

        private void dtgJustificativa_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Appends the selected description after a space. The length check leaves out that
            // space, so the result is at most 400 characters: 150 characters of text plus a
            // 249-character description give 399 < 400, and 400 with the space. Longer
            // combinations send focus back to the text box without ending the dialog.
            if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                if ((Justificativa + lstJust[dtgJustificativa.SelectedIndex].descricao).Length < 400)
                {
                    Justificativa = Justificativa + " " + lstJust[dtgJustificativa.SelectedIndex].descricao;
                    GBL.TelaOwner = TelaOwnerFocus;
                    e.Handled = true;
                    this.DialogResult = true;
                }
                else
                {
                    txtJustificativa.Focus();
                    txtJustificativa.SelectionStart = txtJustificativa.Text.Length;
                    dtgJustificativa.SelectedIndex = -1;
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                txtJustificativa.Focus();
                txtJustificativa.SelectionStart = txtJustificativa.Text.Length;
                dtgJustificativa.SelectedIndex = -1;
                e.Handled = true;
            }
            else if (e.Key == Key.Tab)
            {
                txtJustificativa.Focus();
                dtgJustificativa.SelectedIndex = -1;
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaCima.Value))
            {
                // Moves the selection one row up, or reselects the first row when already at the
                // top.
                if (dtgJustificativa.SelectedIndex > 0)
                {
                    dtgJustificativa.Focus();
                    Keyboard.Focus(dtgJustificativa);
                    dtgJustificativa.SelectedItem = dtgJustificativa.Items[dtgJustificativa.SelectedIndex - 1];
                    dtgJustificativa.ScrollIntoView(dtgJustificativa.SelectedItem);
                    dtgJustificativa.CurrentCell = new DataGridCellInfo(dtgJustificativa.Items[dtgJustificativa.SelectedIndex], dtgJustificativa.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    dtgJustificativa.Focus();
                    Keyboard.Focus(dtgJustificativa);
                    dtgJustificativa.SelectedItem = dtgJustificativa.Items[0];
                    dtgJustificativa.ScrollIntoView(dtgJustificativa.SelectedItem);
                    dtgJustificativa.CurrentCell = new DataGridCellInfo(dtgJustificativa.Items[dtgJustificativa.SelectedIndex], dtgJustificativa.Columns[0]);
                    e.Handled = true;
                }

            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaBaixo.Value))
            {
                // Moves the selection one row down, or keeps the last row. With no selection
                // (index -1), the first row is chosen, since -1 + 1 is 0.
                if (dtgJustificativa.Items.Count > dtgJustificativa.SelectedIndex + 1)
                {
                    dtgJustificativa.Focus();
                    Keyboard.Focus(dtgJustificativa);
                    dtgJustificativa.SelectedItem = dtgJustificativa.Items[dtgJustificativa.SelectedIndex + 1];
                    dtgJustificativa.ScrollIntoView(dtgJustificativa.SelectedItem);
                    dtgJustificativa.CurrentCell = new DataGridCellInfo(dtgJustificativa.Items[dtgJustificativa.SelectedIndex], dtgJustificativa.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    dtgJustificativa.Focus();
                    Keyboard.Focus(dtgJustificativa);
                    dtgJustificativa.SelectedItem = dtgJustificativa.Items[dtgJustificativa.SelectedIndex];
                    dtgJustificativa.ScrollIntoView(dtgJustificativa.SelectedItem);
                    dtgJustificativa.CurrentCell = new DataGridCellInfo(dtgJustificativa.Items[dtgJustificativa.SelectedIndex], dtgJustificativa.Columns[0]);
                    e.Handled = true;
                }

            }
        }

        private void dtgJustificativa_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void frmJustificativa_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                // Escape with a grid row selected only returns to the text box; a second Escape
                // ends the dialog with false.
                if (dtgJustificativa.SelectedItems.Count > 0)
                {
                    txtJustificativa.Focus();
                    txtJustificativa.SelectionStart = txtJustificativa.Text.Length;
                    dtgJustificativa.SelectedIndex = -1;
                    e.Handled = true;
                }
                else
                {
                    e.Handled = true;
                    GBL.TelaOwner = TelaOwnerFocus;
                    this.DialogResult = false;
                }
            }
        } // Fim frmJustificativa_PreviewKeyDown

        /// <summary>
        /// Saving the current GBL.TelaOwner before replacing it lets each exit path restore it.
        /// </summary>
        private void frmJustificativa_Loaded(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this;

            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(this.grdBarraInfo);
        }

        private void frmJustificativa_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }


        private void frmJustificativa_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
    }
}
