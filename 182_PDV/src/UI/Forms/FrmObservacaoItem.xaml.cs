/*
 * Collects a free-text observation for a sale item and offers a grid of predefined observations,
 * loaded from the local database for the item's group and genre. The constructor fills the grid.
 * In the text box, Enter closes the window with DialogResult true once the length rules pass, and
 * Esc closes it with false; the caller then reads the text through ObservacaoItem. Tab moves focus
 * between the text box and the grid, and Enter in the grid appends the selected observation to the
 * text. On load the window makes itself GBL.TelaOwner and keeps the previous owner in
 * TelaOwnerFocus, which closing passes back to GBL.ClosingTela.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PDV.BL;
using System.Data;


namespace PDV.UI.Forms
{

    [Serializable()]
    public partial class FrmObservacaoItem : Window
    {
        /// <summary>
        /// Reads and writes the text box directly, so the caller gets the typed text by reading
        /// this after the dialog closes.
        /// </summary>
        public string ObservacaoItem
        {
            get { return txtObservacaoItem.Text; }
            set { txtObservacaoItem.Text = value; }
        }


        /// <summary>
        /// The owner window that was in place when this window loaded, kept so it can be handed to
        /// GBL.ClosingTela on close.
        /// </summary>
        public Window TelaOwnerFocus;


        /// <summary>
        /// Zero turns off the minimum-length check in the Enter handler of the text box.
        /// </summary>
        private int _minCaracteres = 0;
        public int MinCaracteres
        {
            get { return _minCaracteres; }
            set { _minCaracteres = value; }
        }
        /// <summary>
        /// The maximum-length check runs only when this equals 350. Any other value, including the
        /// default zero, leaves it off.
        /// </summary>
        private int _maxCaracteres = 0;
        public int MaxCaracteres
        {
            get { return _maxCaracteres; }
            set { _maxCaracteres = value; }
        }

        /// <summary>
        /// msg is shown in txtMensagem, and idGrupo and idGenero choose which predefined
        /// observations are listed in the grid.
        /// </summary>
        public FrmObservacaoItem(string msg, int idGrupo, int idGenero)
        {
            InitializeComponent();
            
            txtObservacaoItem.Focus();
            txtMensagem.Text = msg;

            preencheObsCadastradas(idGrupo, idGenero);
            
        }
        /// <summary>
        /// Holds the last row built by preencheObsCadastradas. Each row gets a new instance, so the
        /// entries in listObs are distinct objects.
        /// </summary>
        public ObsItem observacao;
        /// <summary>
        /// The grid's items source, in the same order as the grid rows. The grid's Enter handler
        /// depends on this, because it looks up descricao by the grid's SelectedIndex.
        /// </summary>
        public List<ObsItem> listObs = new List<ObsItem>();
        public class ObsItem
        {
            public int id { get; set; }
            public string descricao { get; set; }
        }
        /// <summary>
        /// Joins the observations with their group link table, keeps rows matching the group and
        /// genre, orders them by observation id and turns each row into an ObsItem. Any exception
        /// is only logged, and the window then opens with whatever was loaded before the failure.
        /// </summary>
        public void preencheObsCadastradas(int codGrupo, int codGenero)
        {
            try
            {
                var sql = "select * from cad_observacao_prod o inner join " +
                    " cad_observacao_prod_grupo g " +
                    " on o.id_observacao_prod =  g.id_observacao_prod where cod_grupo = " + codGrupo + " and cod_genero = " + codGenero + " order by o.id_observacao_prod";

                DataTable dtbObs = bsPdv.dbLocal.GetDataTable(sql);
                
                if (!dtbObs.IsNull())
                {
                    if (dtbObs.Rows.Count > 0)
                    {
                        foreach (DataRow row in dtbObs.Rows)
                        {
                            observacao = new ObsItem();
                            observacao.id = Convert.ToInt32(row["id_observacao_prod"]);
                            observacao.descricao = row["descricao"].ToString();
                            listObs.Add(observacao);
                        }
                    }
                }
                // The items source is set only when at least one row was found, so an empty result
                // leaves the grid with no source.
                if (listObs.Count > 0)
                {
                    dtgObservacaoItem.ItemsSource = listObs;
                }

            }
            catch (Exception ex)
            {
                FNC.GravaLogInfo("Erro ao selecionar observações do produto: " + ex.Message);
            }
        }

        /// <summary>
        /// The current owner must be saved before this window replaces it, or closing would restore
        /// the wrong window. The handler then resets the idle counter and fills the info bar.
        /// </summary>
        private void frmObservacaoItem_Loaded(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmObservacaoItem;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(grdBarraInfo);
        }

        private void txtObservacaoItem_KeyUp(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmObservacaoItem_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        private void txtObservacaoItem_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Esc and Enter come from the configured keyboard codes through GBL.ConverteTeclas, so
            // the physical keys depend on that setup.
            if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value))
            {
                this.DialogResult = false;
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value))
            {
                // With either Shift key held, Enter is left unhandled here and passes on to the
                // text box.
                if (!(Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)))
                {
                    // For example, with MinCaracteres 10 and 7 characters typed, a message is
                    // shown and the window stays open.
                    if (MinCaracteres != 0 && txtObservacaoItem.Text.Length < MinCaracteres)
                    {
                        GBL.ExibirTelaMsg(new List<string> { "Esta observação não é suficiente. Mínimo de 5 caracteres." });
                    }
                    else if (MaxCaracteres == 350 && txtObservacaoItem.Text.Length > 350)
                    {
                        GBL.ExibirTelaMsg(new List<string> { "Esta observação ultrapassou o maximo permitido. Maximo de 350 caracteres." });
                    }
                    else
                    {
                        this.DialogResult = true;
                    }
                    
                    // This is set in all three outcomes, so a plain Enter never reaches the text
                    // box, even when validation fails.
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Tab)
            {
                // Tab jumps to the grid and selects its first row, ready for the arrow keys and
                // Enter.
                dtgObservacaoItem.Focus();
                dtgObservacaoItem.SelectedIndex = 0;
                e.Handled = true;
            }
            else
            {
                // Keys other than Esc, Enter, Tab, Backspace and Delete are swallowed while the text
                // is exactly 350 characters long, which stops typing at that length.
                if(txtObservacaoItem.Text.Length == 350 && e.Key != Key.Back && e.Key != Key.Delete)
                {
                    e.Handled = true;
                }
            }
        }

        private void frmObservacaoItem_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        /// <summary>
        /// Typing while the grid has focus sends focus back to the text box, moves the caret to the
        /// end and clears the grid selection, so typing goes on in the text.
        /// </summary>
        private void dtgObservacaoItem_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            txtObservacaoItem.Focus();
            txtObservacaoItem.SelectionStart = txtObservacaoItem.Text.Length;
            dtgObservacaoItem.SelectedIndex = -1;
        }

        private void dtgObservacaoItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
        /// <summary>
        /// Tab and Esc both return to the text box and clear the selection, and Enter appends the
        /// selected observation. Up and down move the selection one row at a time.
        /// </summary>
        private void dtgObservacaoItem_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == Key.Tab)
            {
                txtObservacaoItem.Focus();
                dtgObservacaoItem.SelectedIndex = -1;
                e.Handled = true;

            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value))
            {
                txtObservacaoItem.Focus();
                txtObservacaoItem.SelectionStart = txtObservacaoItem.Text.Length;
                dtgObservacaoItem.SelectedIndex = -1;
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value))
            {
                if (dtgObservacaoItem.Items.Count > 0)
                {
                    // For example, text of 300 characters plus a 60-character observation gives
                    // 360, which is over 350, so nothing is appended and focus simply returns to
                    // the text box.
                    if (txtObservacaoItem.Text.Length + listObs[dtgObservacaoItem.SelectedIndex].descricao.ToString().Length > 350)
                    {
                        txtObservacaoItem.Focus();
                        txtObservacaoItem.SelectionStart = txtObservacaoItem.Text.Length;
                        dtgObservacaoItem.SelectedIndex = -1;
                    }
                    else
                    {
                        // Adds a space before the observation and puts the caret at the end, so
                        // the user can keep typing after it.
                        txtObservacaoItem.Text = txtObservacaoItem.Text + " "  + listObs[dtgObservacaoItem.SelectedIndex].descricao.ToString();
                        txtObservacaoItem.Focus();
                        txtObservacaoItem.SelectionStart = txtObservacaoItem.Text.Length;
                        dtgObservacaoItem.SelectedIndex = -1;
                    }
                }
                e.Handled = true;
            }

            // Up selects the row above. From the first row, or with nothing selected, it selects
            // row 0.
            if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodSetaCima.Value))
            {
                if (dtgObservacaoItem.SelectedIndex > 0)
                {
                    dtgObservacaoItem.Focus();
                    Keyboard.Focus(dtgObservacaoItem);
                    dtgObservacaoItem.SelectedItem = dtgObservacaoItem.Items[dtgObservacaoItem.SelectedIndex - 1];
                    dtgObservacaoItem.ScrollIntoView(dtgObservacaoItem.SelectedItem);
                    // Moves the current cell to the first column of the newly selected row, so the
                    // grid's keyboard position follows the selection.
                    dtgObservacaoItem.CurrentCell = new DataGridCellInfo(dtgObservacaoItem.Items[dtgObservacaoItem.SelectedIndex], dtgObservacaoItem.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    dtgObservacaoItem.Focus();
                    Keyboard.Focus(dtgObservacaoItem);
                    dtgObservacaoItem.SelectedItem = dtgObservacaoItem.Items[0];
                    dtgObservacaoItem.ScrollIntoView(dtgObservacaoItem.SelectedItem);
                    dtgObservacaoItem.CurrentCell = new DataGridCellInfo(dtgObservacaoItem.Items[dtgObservacaoItem.SelectedIndex], dtgObservacaoItem.Columns[0]);
                    e.Handled = true;
                }
            }

            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodSetaBaixo.Value))
            {
                // Down moves one row while one exists. For example, with 4 items and SelectedIndex
                // 3, 4 > 4 is false, so the else branch reselects row 3.
                if (dtgObservacaoItem.Items.Count > dtgObservacaoItem.SelectedIndex + 1)
                {
                    dtgObservacaoItem.Focus();
                    Keyboard.Focus(dtgObservacaoItem);
                    dtgObservacaoItem.SelectedItem = dtgObservacaoItem.Items[dtgObservacaoItem.SelectedIndex + 1];
                    dtgObservacaoItem.ScrollIntoView(dtgObservacaoItem.SelectedItem);
                    dtgObservacaoItem.CurrentCell = new DataGridCellInfo(dtgObservacaoItem.Items[dtgObservacaoItem.SelectedIndex], dtgObservacaoItem.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    dtgObservacaoItem.Focus();
                    Keyboard.Focus(dtgObservacaoItem);
                    dtgObservacaoItem.SelectedItem = dtgObservacaoItem.Items[dtgObservacaoItem.SelectedIndex];
                    dtgObservacaoItem.ScrollIntoView(dtgObservacaoItem.SelectedItem);
                    dtgObservacaoItem.CurrentCell = new DataGridCellInfo(dtgObservacaoItem.Items[dtgObservacaoItem.SelectedIndex], dtgObservacaoItem.Columns[0]);
                    e.Handled = true;
                }
            }
        }


        /// <summary>
        /// Both preview overrides reset the idle counter and send the key to GBL.PreviewKeyDown
        /// before base handling. Because they run on the window, this happens before the text box
        /// and grid handlers see the key.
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
        /// Clicking the text box clears any grid selection and puts the caret at the end, matching
        /// the other paths that return focus to the text.
        /// </summary>
        private void txtObservacaoItem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            txtObservacaoItem.Focus();
            txtObservacaoItem.SelectionStart = txtObservacaoItem.Text.Length;          
            dtgObservacaoItem.SelectedIndex = -1;

        }
    }
}
