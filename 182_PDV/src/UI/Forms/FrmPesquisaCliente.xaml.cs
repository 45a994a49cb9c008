/*
 * A WPF dialog where the operator picks a customer from the local database. The constructor
 * registers the searchable columns in Configuracoes. Loaded restores the last chosen column index
 * from a per-PDV file. The operator picks a column in cmbValue and types in txtValue, and Enter
 * runs Pesquisar, which builds the SQL, fills Dados, binds the grid (at most 500 rows) and
 * rebuilds listaCliente to match it. Enter on a grid row turns the matching cad_cliente into
 * Cliente and sets DialogResult, after an NFC-e recipient check when that is enabled. Closed
 * writes the chosen column index back to the file.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.IO;
using System.Data;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using PDV.BL;
using PDV.BL.Classes;
using PDV.BL.Enumerados;
using PDV.DL;
using PDV.DL.Tabelas;
using System.Linq;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmPesquisaCliente.xaml
    /// </summary>
    public partial class FrmPesquisaCliente : Window
    {

        /// <summary>
        /// Holds the GBL.TelaOwner value found when the window loaded, so GBL.ClosingTela can
        /// return focus to it on closing.
        /// </summary>
        public Window TelaOwnerFocus;
        CadCliente _cliente = new CadCliente();
        /// <summary>
        /// Last query result. Retorno reads it, and Pesquisar also fills it with its probe queries
        /// before the main query replaces it.
        /// </summary>
        private DataTable Dados;
        /// <summary>
        /// Typed copy of the rows bound to the grid. Lookups by id_cliente on Enter search this
        /// list, so it must match what the grid shows, including the 500-row cut.
        /// </summary>
        List<cad_cliente> listaCliente = new List<cad_cliente>();
        public CadCliente Cliente { get => _cliente; set => _cliente = value; }
        public Type Tipo { get => _tipo; set => _tipo = value; }
        Type _tipo = typeof(string);
        public PesquisaFormataCondicional[] FormataCondicional { get; set; }
        public TipoComparacao TipoComparacao { get; set; }
        public PesquisaConfiguracao Configuracoes { get => _configuracoes; set => _configuracoes = value; }
        PesquisaConfiguracao _configuracoes = new PesquisaConfiguracao();
        public Color Cor { get => _cor; set => _cor = value; }
        Color _cor = Color.White;
        /// <summary>
        /// Per-PDV file in the working directory that holds only the combo index as text. For
        /// example, a CodPdv of " 3 " gives "...\PDV3BUSCACLIENTE.log".
        /// </summary>
        private string nomeArquivo = Directory.GetCurrentDirectory() + "\\PDV" + bsPdv.Pdv.CodPdv.Trim() + "BUSCACLIENTE.log";

        public FrmPesquisaCliente()
        {
            // Publishes this instance through GBL before the window's controls are built.
            GBL.FrmPesquisaClienteREF = this;
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(PesquisaCliente_Loaded);
            // Runs before Loaded, so Campos is filled before the saved combo index is applied.
            AddCamposPesquisa();
            frmPesquisaCliente.Focus();
        }
        public void AddCamposPesquisa()
        {
            // Pesquisar indexes Campos by cmbValue.SelectedIndex, so this order must match the
            // combo items. Index 3 is CPF, 5 is CNPJ and 7 is NUM_CARTAO, which FormataCpfCnpj and
            // txtValue_KeyDown also hard-code.
            AddCampo("ID_CLIENTE");
            AddCampo("NOME");
            AddCampo("NUMERO_CONTATO");
            AddCampo("CPF");
            AddCampo("RG");
            AddCampo("CNPJ");
            AddCampo("IE");
            AddCampo("NUM_CARTAO");
            // Base query with no filter; Pesquisar appends WHERE and ORDER BY to it.
            Configuracoes.SQL = $"SELECT * FROM CAD_CLIENTE";


        }

        private void frmPesquisaCliente_Closing(object sender, CancelEventArgs e)
        {

            GBL.ClosingTela(sender, e, TelaOwnerFocus);

        }
        /// <summary>
        /// Puts a scanned code in the search box and runs the search on the currently chosen
        /// column. The grid is unbound first so old rows are not shown while it runs.
        /// </summary>
        public void CodBarraLeitor(string codigo)
        {
            txtValue.Text = codigo;
            dtGrdPesquisaCliente.ItemsSource = null;
            txtValue.SelectAll();
            Pesquisar();

        }
        /// <summary>
        /// FNome keeps only the text after the first dot, and only when that dot is not the first
        /// character. For example, "C.NOME" gives FNome "NOME", "A.B.C" gives "B.C", and ".X" stays
        /// ".X". Nome is never changed.
        /// </summary>
        public void AddCampo(string Nome)
        {
            PesquisaCampos param = new PesquisaCampos();
            param.Nome = Nome;
            param.FNome = Nome;
            if (param.FNome.IndexOf(".") > 0)
                param.FNome = param.FNome.Remove(0, param.FNome.IndexOf(".") + 1);
            Configuracoes.Campos.Add(param);
        }
        public string Retorno(string Campo)
        {
            try
            {
                // Treats the first selected grid item as a row index into Dados. Any exception (no
                // selection, failed cast or unknown column) makes the method return an empty
                // string.
                return Dados.Rows[(int)dtGrdPesquisaCliente.SelectedItems[0]][Campo].ToString();
            }
            catch
            {
                return "";
            }
        }
        public void Pesquisar()
        {
            try
            {
                string Sql;
                // An empty box or a lone "%" lists all customers, sorted by the chosen column.
                if (txtValue.Text == "" || txtValue.Text == "%")
                {
                    Sql = Configuracoes.SQL + " ORDER BY " + Configuracoes.Campos[cmbValue.SelectedIndex].Nome;

                    // Probes whether any customer has a non-empty contact number. If none does,
                    // the list is sorted by ID_CLIENTE instead. The probe result in Dados is
                    // overwritten by the main query below.
                    if (Configuracoes.Campos[cmbValue.SelectedIndex].Nome == "NUMERO_CONTATO")
                    {
                        string SQLtel = $"select NUMERO_CONTATO from cad_cliente where NUMERO_CONTATO <> ''";
                        Dados = bsPdv.dbLocal.GetDataTable(SQLtel);
                        if (Dados.Rows.Count == 0)
                        {
                            Sql = Configuracoes.SQL + " ORDER BY ID_CLIENTE ";
                        }
                    }
                    // Same fallback for card numbers: with no non-empty NUM_CARTAO, the list is
                    // sorted by ID_CLIENTE.
                    if (Configuracoes.Campos[cmbValue.SelectedIndex].Nome == "NUM_CARTAO")
                    {
                        string SQLcard = $"select NUM_CARTAO from cad_cliente where NUM_CARTAO <> ''";
                        Dados = bsPdv.dbLocal.GetDataTable(SQLcard);
                        if (Dados.Rows.Count == 0)
                        {
                            Sql = Configuracoes.SQL + " ORDER BY ID_CLIENTE ";
                        }
                    }
                }
                else
                {
                    if ((Configuracoes.Campos[cmbValue.SelectedIndex].Nome == "NUM_CARTAO") && (txtValue.Text != "" && txtValue.Text != "%"))
                    {
                        // Card numbers need an exact match, ignoring case, with single quotes
                        // doubled. For example, typing ab'1 produces '= 'AB''1''.
                        Sql = Configuracoes.SQL + " WHERE upper (NUM_CARTAO) =  '" + txtValue.Text.ToUpper().Replace("'", "''") + "'  ORDER BY " + Configuracoes.Campos[cmbValue.SelectedIndex].Nome;

                    }
                    else
                    if (Configuracoes.Campos[cmbValue.SelectedIndex].Nome == "ID_CLIENTE")
                    {
                        if (txtValue.Text != "")
                            Sql = Configuracoes.SQL + " WHERE upper (id_cliente) =  '" + txtValue.Text.ToUpper().Replace("'", "''") + "'";
                        else
                            Sql = Configuracoes.SQL;
                    }
                    else
                    {
                        // Other columns use a prefix match: typing "Jo" matches values whose upper
                        // form starts with "JO" or whose lower form starts with "jo".
                        Sql = Configuracoes.SQL + " WHERE upper (" + Configuracoes.Campos[cmbValue.SelectedIndex].Nome +
                            ") LIKE  UPPER('" + txtValue.Text.ToUpper().Replace("'", "''") + "%') OR LOWER(" +
                            Configuracoes.Campos[cmbValue.SelectedIndex].Nome +
                            ") LIKE LOWER ('" + txtValue.Text.ToLower().Replace("'", "''") + "%') ORDER BY "
                            + Configuracoes.Campos[cmbValue.SelectedIndex].Nome;
                    }
                }
                Dados = bsPdv.dbLocal.GetDataTable(Sql);

                // An id search that finds exactly one row picks that customer and sets
                // DialogResult true, which closes a dialog opened with ShowDialog. The code below
                // still runs and binds the grid.
                if (Configuracoes.Campos[cmbValue.SelectedIndex].Nome == "ID_CLIENTE")
                {
                    listaCliente = Dados.ToList<cad_cliente>();
                    if (Dados.Rows.Count == 1)
                    {
                        int id_cliente = (Convert.ToInt32( Dados.Rows.GetRowCell(0, "id_cliente")));
                        Cliente = FNC.Converte(listaCliente.Find(x => x.id_cliente == id_cliente));
                        DialogResult = true;
                    }
                }


                // Shows only the first 500 rows and builds listaCliente from that same copy so row
                // lookups match the grid. CopyToDataTable fails on an empty sequence, but this
                // branch only runs with more than 500 rows.
                if (Dados.Rows.Count > 500)
                {
                    DataTable DadosTemp = Dados.Rows.Cast<DataRow>().Take(500).CopyToDataTable();
                    dtGrdPesquisaCliente.ItemsSource = DadosTemp.DefaultView;
                    txbLimite.Text =
                        "A PESQUISA ULTRAPASSOU O LIMITE DE 500 REGISTROS";
                    listaCliente = DadosTemp.ToList<cad_cliente>();
                }
                else
                {
                    listaCliente = Dados.ToList<cad_cliente>();
                    dtGrdPesquisaCliente.ItemsSource = Dados.DefaultView;
                    txbLimite.Text =
                        "A pesquisa retornou " + Dados.Rows.Count.ToString() + " registros";
                }
                // When rows were found, focus moves to the grid with the first row selected and
                // its first cell current. Otherwise focus goes back to the search box with its
                // text selected so it can be retyped.
                if (Dados.Rows.Count > 0)
                {
                    if (dtGrdPesquisaCliente.Focus())
                    {
                        dtGrdPesquisaCliente.SelectedItem = true;
                        dtGrdPesquisaCliente.Focus();
                        Keyboard.Focus(dtGrdPesquisaCliente);
                        dtGrdPesquisaCliente.SelectedItem = dtGrdPesquisaCliente.Items[0];
                        dtGrdPesquisaCliente.CurrentCell = new DataGridCellInfo(dtGrdPesquisaCliente.Items[0], dtGrdPesquisaCliente.Columns[0]);

                    }
                }
                else
                {
                    if (txtValue.Focus())
                        txtValue.SelectAll();
                }
            }
            catch (Exception ex)
            {
                // Query and binding errors go to FNC.TratarErro and are not rethrown, so the grid
                // may be left unbound.
                FNC.TratarErro(ex);
            }
        }
        /// <summary>
        /// Inserts mask characters as the operator types. It runs from KeyDown, before the pressed
        /// character is added, and looks only at the current length, whatever key was pressed. For
        /// CPF, "123" becomes "123." and the next digit follows, ending as 999.999.999-99 (14
        /// characters). For CNPJ, the breaks at lengths 2, 6, 10 and 15 give 99.999.999/9999-99 (18
        /// characters).
        /// </summary>
        public void FormataCpfCnpj()
        {
            if (cmbValue.SelectedIndex == 3) // Cpf
            {

                txtValue.MaxLength = 14;
                if (txtValue.Text.Length == 3)
                {
                    txtValue.Text += ".";
                }
                else if (txtValue.Text.Length == 7)
                {
                    txtValue.Text += ".";
                }
                else if (txtValue.Text.Length == 11)
                {
                    txtValue.Text += "-";
                }
            }
            else if (cmbValue.SelectedIndex == 5) //cnpj
            {
                txtValue.MaxLength = 18;
                if (txtValue.Text.Length == 2)
                {
                    txtValue.Text += ".";
                }
                else if (txtValue.Text.Length == 6)
                {
                    txtValue.Text += ".";
                }
                else if (txtValue.Text.Length == 10)
                {
                    txtValue.Text += "/";
                }
                else if (txtValue.Text.Length == 15)
                {
                    txtValue.Text += "-";
                }
            }
        }
        public void PesquisaCliente_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Keeps the previous owner for closing, then makes this window the current owner.
                TelaOwnerFocus = GBL.TelaOwner;
                GBL.TelaOwner = frmPesquisaCliente;

                // Resets the idle counter. Most input handlers below do the same.
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
                GBL.CarregaBarraInfo(grdBarraInfo);
                string txt = File.ReadAllText(nomeArquivo);
                // Only the first character of the file is read, which covers indexes 0 to 7. A
                // missing file or bad content falls to the catch block, which resets the index to
                // 0 and clears the box.
                cmbValue.SelectedIndex = txt.Substring(0, 1).ToInt32();
            }
            catch
            {
                cmbValue.SelectedIndex = 0;
                txtValue.Text = "";
            }
            txtValue.SelectAll();
            // Keyboard work starts on the column selector.
            cmbValue.Focus();
        }

        private void dtGrdPesquisaCliente_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value))
            {
                DialogResult = true;
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value))
            {
                // Esc on the grid clears the status text and the selection and returns to the
                // column selector.
                txbLimite.Text = "";
                dtGrdPesquisaCliente.SelectedIndex = -1;
                cmbValue.Focus();
                e.Handled = true;
            }
        }

        private void cmbValue_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Enter on the selector moves to the search box. Esc closes the dialog with
            // DialogResult false.
            if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value))
            {
                txtValue.SelectAll();
                txtValue.Focus();
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value))
            {
                DialogResult = false;
                e.Handled = true;
            }
        }
        private void frmPesquisaCliente_Closed(object sender, EventArgs e)
        {
            // Deletes the file and writes it again with the current combo index, which Loaded
            // reads the next time the window opens.
            string txt = cmbValue.SelectedIndex.ToString();
            Draberix.Framework.IO.FileHelper.Delete(nomeArquivo);
            Draberix.Framework.IO.FileHelper.Write(nomeArquivo, txt, true, System.Text.Encoding.UTF8, true);
        }

        private void dtGrdPesquisaCliente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Tab leaves the grid for the column selector and clears the selection.
            if (e.Key.Equals(Key.Tab))
            {
                cmbValue.Focus();
                dtGrdPesquisaCliente.SelectedIndex = -1;
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value))
            {
                if (dtGrdPesquisaCliente.Items.Count > 0 && dtGrdPesquisaCliente.SelectedItem != null)
                {
                    DataRowView drv = dtGrdPesquisaCliente.SelectedItem.ConvertTo<DataRowView>();
                    // Takes the customer id from the second column of the row, so it depends on
                    // the column order that SELECT * returns for CAD_CLIENTE.
                    int id_cliente = drv.Row.ItemArray[1].ToString().ToInt32();
                    // With NFC-e in use, the customer must pass bsNfce.ValidaDestinatário. If the
                    // check fails, the errors are shown, the dialog stays open and focus returns
                    // to the selector.
                    if (bsPdv.Pdv.UsaNFCE)
                    {
                        CadCliente valida = FNC.Converte(listaCliente.Find(x => x.id_cliente == id_cliente));
                        string erros = "";
                        if (bsNfce.ValidaDestinatário(valida, out erros))
                        {
                            Cliente = valida;
                            DialogResult = true;
                        }
                        else
                        {
                            bsPdv.ExibirTelaMsg(new List<string>() { "Cliente invalido ", erros });
                            cmbValue.Focus();
                            dtGrdPesquisaCliente.SelectedIndex = -1;
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        Cliente = FNC.Converte(listaCliente.Find(x => x.id_cliente == id_cliente));
                        DialogResult = true;

                    }

                }
                // Enter is always consumed here, so the DataGrid's default Enter move to the next
                // row never happens.
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodSetaCima.Value))
            {
                if (dtGrdPesquisaCliente.Items.Count > 0)
                {
                    if (dtGrdPesquisaCliente.SelectedIndex > 0)
                    {
                        dtGrdPesquisaCliente.Focus();
                        Keyboard.Focus(dtGrdPesquisaCliente);
                        dtGrdPesquisaCliente.SelectedItem = dtGrdPesquisaCliente.Items[dtGrdPesquisaCliente.SelectedIndex - 1];
                        dtGrdPesquisaCliente.ScrollIntoView(dtGrdPesquisaCliente.SelectedItem);
                        dtGrdPesquisaCliente.CurrentCell = new DataGridCellInfo(dtGrdPesquisaCliente.Items[dtGrdPesquisaCliente.SelectedIndex], dtGrdPesquisaCliente.Columns[0]);
                        e.Handled = true;
                    }
                    else
                    {
                        dtGrdPesquisaCliente.Focus();
                        Keyboard.Focus(dtGrdPesquisaCliente);
                        dtGrdPesquisaCliente.SelectedItem = dtGrdPesquisaCliente.Items[0];
                        dtGrdPesquisaCliente.ScrollIntoView(dtGrdPesquisaCliente.SelectedItem);
                        dtGrdPesquisaCliente.CurrentCell = new DataGridCellInfo(dtGrdPesquisaCliente.Items[dtGrdPesquisaCliente.SelectedIndex], dtGrdPesquisaCliente.Columns[0]);
                        e.Handled = true;
                    }
                }
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodSetaBaixo.Value))
            {
                // Down arrow moves the selection down by one; with nothing selected, -1 + 1
                // selects row 0. On the last row the same row is selected again. The current cell
                // follows and the key is consumed.
                if (dtGrdPesquisaCliente.Items.Count > 0)
                {
                    if (dtGrdPesquisaCliente.Items.Count > dtGrdPesquisaCliente.SelectedIndex + 1)
                    {
                        dtGrdPesquisaCliente.Focus();
                        Keyboard.Focus(dtGrdPesquisaCliente);
                        dtGrdPesquisaCliente.SelectedItem = dtGrdPesquisaCliente.Items[dtGrdPesquisaCliente.SelectedIndex + 1];
                        dtGrdPesquisaCliente.ScrollIntoView(dtGrdPesquisaCliente.SelectedItem);
                        dtGrdPesquisaCliente.CurrentCell = new DataGridCellInfo(dtGrdPesquisaCliente.Items[dtGrdPesquisaCliente.SelectedIndex], dtGrdPesquisaCliente.Columns[0]);
                        e.Handled = true;
                    }
                    else
                    {
                        dtGrdPesquisaCliente.Focus();
                        Keyboard.Focus(dtGrdPesquisaCliente);
                        dtGrdPesquisaCliente.SelectedItem = dtGrdPesquisaCliente.Items[dtGrdPesquisaCliente.SelectedIndex];
                        dtGrdPesquisaCliente.ScrollIntoView(dtGrdPesquisaCliente.SelectedItem);
                        dtGrdPesquisaCliente.CurrentCell = new DataGridCellInfo(dtGrdPesquisaCliente.Items[dtGrdPesquisaCliente.SelectedIndex], dtGrdPesquisaCliente.Columns[0]);
                        e.Handled = true;
                    }
                }
            }

        }
        private void txtValue_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            KeyConverter keyConverter = new KeyConverter();
            if (e.Key != Key.Tab)
            {
                // For the card column, the listed keys pass. For any other key, the key's name
                // from KeyConverter must start with a digit, or the key is swallowed.
                if (cmbValue.SelectedIndex == 7)
                {
                    if ((e.Key == Key.OemComma || e.Key == Key.Decimal
                        || e.Key == Key.NumPad0 || e.Key == Key.NumPad1
                        || e.Key == Key.NumPad2 || e.Key == Key.NumPad3 || e.Key == Key.NumPad4
                         || e.Key == Key.NumPad5 || e.Key == Key.NumPad6 || e.Key == Key.NumPad7
                         || e.Key == Key.NumPad8 || e.Key == Key.NumPad9 || e.Key == Key.Return || e.Key == Key.Tab) || e.Key == Key.Escape)
                    {
                    }
                    else
                    {
                        if (!char.IsNumber(keyConverter.ConvertTo(e.Key, typeof(string)) as string, 0))
                        {
                            e.Handled = true;
                        }
                    }
                }
                else if (cmbValue.SelectedIndex == 3)
                {
                    // After the mask is applied, the caret moves to the end so the typed character
                    // lands after the inserted separator.
                    FormataCpfCnpj();
                    txtValue.SelectionStart = txtValue.Text.Length;
                }
                else if (cmbValue.SelectedIndex == 5)
                {
                    FormataCpfCnpj();
                    txtValue.SelectionStart = txtValue.Text.Length;
                }
            }
            if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value))
            {
                // Enter unbinds the grid and runs a new search; Esc goes back to the selector.
                dtGrdPesquisaCliente.ItemsSource = null;
                txtValue.SelectAll();
                Pesquisar();
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value))
            {
                cmbValue.Focus();
                e.Handled = true;
            }
            else if (e.Key == Key.Tab)
            {
                // Tab selects the first row when there is one. The key is not consumed, so focus
                // still moves normally.
                if (dtGrdPesquisaCliente.Items.Count > 0)
                {
                    dtGrdPesquisaCliente.SelectedIndex = 0;
                }
            }
        }

        private void dtGrdPesquisaCliente_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Clicking the grid gives it keyboard focus so the arrow and Enter handling above
            // applies.
            Keyboard.Focus(dtGrdPesquisaCliente);
        }

        private void txtValue_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Clicking the search box or the selector clears the grid selection.
            dtGrdPesquisaCliente.SelectedIndex = -1;
        }

        private void cmbValue_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            dtGrdPesquisaCliente.SelectedIndex = -1;
        }

        /// <summary>
        /// Typing a printable character in the grid sends it to the search box. The box's text is
        /// replaced by that one character, in the case set by CapsLock (Shift is ignored), and the
        /// caret goes to the end. Backspace is passed through to the grid.
        /// </summary>
        private void dtGrdPesquisaCliente_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Text != "\b")
            {
                dtGrdPesquisaCliente.SelectedIndex = -1;
                if (Keyboard.IsKeyToggled(Key.CapsLock))
                {
                    txtValue.Text = e.Text.ToUpper();
                }
                else
                {
                    txtValue.Text = e.Text.ToLower();
                }
                txtValue.Focus();
                txtValue.SelectionStart = txtValue.Text.Length;

                e.Handled = true;

            }
        }

        private void frmPesquisaCliente_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Every key release, and every key press below, is handed to GBL.PreviewKeyDown with a
            // null sender before the window's base handling and before child controls see it.
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }
    }
}
