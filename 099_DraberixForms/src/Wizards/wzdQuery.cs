/*
 * A query-builder control that turns one field, one rule and one or two criteria into a SQL
 * condition. The host fills _Info with column metadata, loads cbCampo1 through ConfiguraCampos or
 * AdicionarCamposPesquisa, and may preselect with the AutoSelect methods. Changing the field or
 * the rule shows either a single text box, two text boxes, or one or two date pickers. A field
 * counts as a date when its field name starts with DATA or DT. Enter walks focus from field to
 * rule to criterion and finally raises OnToConsult. PrepareSql then appends the condition to a
 * caller string, quoting through dbUtils and formatting dates by db.BaseType.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Database;

namespace Draberix.Forms.Wizards
{
    public partial class wzdQuery : UserControl
    {
        /// <summary>
        /// Needed by GetValidatedDateField for BaseType, and used by PrepareSql to build a dbUtils
        /// when none was assigned.
        /// </summary>
        DatabaseConnection _db;
        public DatabaseConnection db
        {
            get { return _db; }
            set { _db = value; }
        }
        /// <summary>
        /// Cached once PrepareSql creates it from db, so later calls reuse the same instance.
        /// </summary>
        dbUtils _dbu;
        public dbUtils dbu
        {
            get { return _dbu; }
            set { _dbu = value; }
        }

        /// <summary>
        /// Column metadata: Title is what cbCampo1 shows, Fieldname goes into the SQL, and
        /// IsNumeric and Visible steer parsing and listing. Lookups match on Title, so with
        /// duplicate titles the first entry wins.
        /// </summary>
        public List<clsInfoColumns> _Info = new List<clsInfoColumns>();

        /// <summary>
        /// Delegate field that ToConsult invokes with this control as sender; it stays null, and
        /// consulting does nothing, until the host assigns a handler.
        /// </summary>
        public EventHandler OnToConsult;

        public wzdQuery()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Single exit point for every way of running the query: the button, and Enter in the last
        /// criterion input.
        /// </summary>
        public void ToConsult()
        {
            if (OnToConsult != null)
                OnToConsult(this, EventArgs.Empty);
        }

        /// <summary>
        /// Adds the Title of every Visible column in _Info order. Items is not cleared first, so a
        /// second call, or a later ConfiguraCampos, lists each title again.
        /// </summary>
        public void AdicionarCamposPesquisa()
        {
            for (int i = 0; i <= _Info.Count - 1; i += 1)
            {
                if (_Info[i].Visible)
                    cbCampo1.Items.Add(_Info[i].Title);
            }

        }

        /// <summary>
        /// Fills cbCampo1 like AdicionarCamposPesquisa and also returns the combo index of the
        /// first visible column titled "Descrição", "Nome", "Razão Social" or "Fantasia". For
        /// example, visible titles Código, Nome, Descrição give items 0 to 2 and return 1. It
        /// returns -1 when none match, which AutoSelectCampo treats as the first item.
        /// </summary>
        public int ConfiguraCampos()
        {
            bool find = false;
            int IndexFind = -1;

            for (int i = 0; i <= _Info.Count - 1; i += 1)
            {
                if (_Info[i].Visible)
                {
                    cbCampo1.Items.Add(_Info[i].Title);
                    if (!find)
                    {
                        if (_Info[i].Title == "Descrição" ||
                            _Info[i].Title == "Nome" ||
                            _Info[i].Title == "Razão Social" ||
                            _Info[i].Title == "Fantasia")
                        {
                            find = true;
                            // Index in the combo, not in _Info; hidden columns are skipped, so the
                            // two can differ.
                            IndexFind = cbCampo1.Items.Count - 1;
                        }
                    }
                }
            }

            return IndexFind;
        }

        public void AutoSelectCampo(int aValue)
        {
            try
            {
                // For -1, picks item 0, or no item when the list is empty. An index past the end
                // throws ArgumentOutOfRangeException and lands in the catch.
                cbCampo1.SelectedIndex = aValue != -1 ? aValue : cbCampo1.Items.Count > 0 ? 0 : -1;
            }
            catch (Exception)
            {
                // Fallback after an out-of-range index. For example, aValue 5 with 3 items fails
                // the first test, so item 0 is selected.
                if (cbCampo1.Items.Count == aValue + 1)
                    cbCampo1.SelectedIndex = aValue;
                else if (cbCampo1.Items.Count > 0)
                    cbCampo1.SelectedIndex = 0;
                else
                    cbCampo1.SelectedIndex = -1;
            }
        }

        public void AutoSelectRegra(int aValue)
        {
            // A -1 always passes this test and selects the last rule, which is "contendo" unless a
            // date field has removed it. An index at or past Count is ignored.
            if (cbRegra1.Items.Count > aValue)
                cbRegra1.SelectedIndex = aValue != -1 ? aValue : cbRegra1.Items.Count - 1;
        }

        public void AutoSelectCriterio(string aValue)
        {
            // Only the rules that read txtCriterio1 as a single value take a preset; for others
            // the call does nothing. A null value clears the box.
            if (cbRegra1.Text == "=" || cbRegra1.Text == "contendo")
            {
                if (aValue != null)
                    txtCriterio1.Text = aValue;
                else
                    txtCriterio1.Text = "";
            }
        }

        public void AutoPesquisa()
        {
            // PrepareSql treats a lone "%" as no filter, so this consults with an empty condition.
            txtCriterio1.Text = "%";
            ToConsult();
        }

        /// <summary>
        /// Maps the shown title back to its Fieldname by comparing against the trimmed combo text.
        /// It returns an empty string when nothing is selected or no title matches.
        /// </summary>
        public string ToField()
        {
            for (int i = 0; i <= _Info.Count - 1; i += 1)
            {
                if (_Info[i].Title == cbCampo1.Text.Trim())
                    return _Info[i].Fieldname;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same title lookup as ToField; an unmatched title counts as not numeric.
        /// </summary>
        public bool isNumeric()
        {
            for (int i = 0; i <= _Info.Count - 1; i += 1)
            {
                if (_Info[i].Title == cbCampo1.Text.Trim())
                    return _Info[i].IsNumeric;
            }

            return false;
        }

        /// <summary>
        /// Preenche o componente data com o valor correto da data, específico para o
        /// ambiente de processamento (servidor).
        /// 
        /// Esta função é dependente do servidor de processamento (instanceType).
        /// Caso um novo servidor seja adicionado ao programa, deve-se alterar o 
        /// case conforme requerido para que o mesmo tenha a funcionalidade escrita.
        /// Alterações no formato da data deverão ser implementadas a partir de desenvolvimento.
        /// </summary>
        private string GetValidatedDateField(DateTime date)
        {
            // Requires db to be set; a dbu assigned without db is not enough once a date field is
            // used. "Interbase" formats month first and "SqlServer" day first.
            switch (db.BaseType)
            {
                case "Interbase":
                    return date.ToString("MM/dd/yyyy");
                case "SqlServer":
                    return date.ToString("dd/MM/yyyy");
            }

            // Any other BaseType uses the same month-first format as "Interbase".
            return date.ToString("MM/dd/yyyy");
        }

        /// <summary>
        /// Appends a condition to value for the current field, rule and criterion. The value may be
        /// cleared, and it is left unchanged when no rule text matches or neither dbu nor db is
        /// available. Every branch except "contendo" passes literals through dbUtils.QuotedStr.
        /// </summary>
        public void PrepareSql(ref string value, bool QuotedStr)
        {

            // Creates dbUtils from db only once. With neither dbu nor db, the method returns
            // without touching value.
            if (_dbu == null)
                if (db != null)
                    _dbu = new dbUtils(db);
                else return;

            string strCampo = ToField();

            // Single quotes are doubled before use. For example, O'BRIEN becomes O''BRIEN.
            string strCriterio1 = txtCriterio1.Text.Replace("'", "''");
            // Numeric criteria swap a decimal comma for a point, so 1,5 is sent as 1.5.
            if (isNumeric())
                strCriterio1 = strCriterio1.Replace(",", ".");

            string strCriterio2 = txtCriterio2.Text.Replace("'", "''");
            string strCriterio3 = txtCriterio3.Text.Replace("'", "''");

            if (
            cbRegra1.Text.Trim() == "=" ||
            cbRegra1.Text.Trim() == ">" ||
            cbRegra1.Text.Trim() == "<"
            )
            {
                // Date fields ignore the text boxes and compare against DataInicio1. The DATA/DT
                // prefix test is case-sensitive.
                if (strCampo.StartsWith("DATA") || strCampo.StartsWith("DT"))
                    value = value + strCampo + " " + cbRegra1.Text.Trim() + " " + _dbu.QuotedStr(GetValidatedDateField(DataInicio1.Value));
                else
                {
                    // An empty criterion or a lone "%" replaces value with an empty string,
                    // dropping any prefix the caller passed in, rather than appending.
                    if (!string.IsNullOrEmpty(strCriterio1))
                    {
                        if (strCriterio1 != "%")
                            value = value + strCampo + " " + cbRegra1.Text.Trim() + " " + _dbu.QuotedStr(strCriterio1);
                        else value = "";
                    }

                    else
                        value = "";
                }
            }
            else if (cbRegra1.Text == "é nulo")
            {
                // Needs no criterion, so whatever is in the text boxes is ignored.
                value = value + strCampo + " is null ";
            }
            else if(cbRegra1.Text == "está entre")
            {
                if(strCampo.StartsWith("DATA") || strCampo.StartsWith("DT"))
                {
                    // Uses both date pickers, formatted for db.BaseType, as an inclusive between.
                    value = value + strCampo + " between " + _dbu.QuotedStr(GetValidatedDateField(DataInicio1.Value)) + " and " + _dbu.QuotedStr(GetValidatedDateField(DataTermino1.Value));
                }
                else
                {
                    // Both branches call QuotedStr on the same dbUtils instance, through the
                    // property and through the field.
                    if (!QuotedStr)
                        value = value + strCampo + " between " + dbu.QuotedStr(strCriterio2) + " and " + dbu.QuotedStr(strCriterio3);
                    else
                        value = value + strCampo + " between " + _dbu.QuotedStr(strCriterio2) + " and " + _dbu.QuotedStr(strCriterio3);
                }
            }
            else if(cbRegra1.Text == "contendo")
            {
                // Date fields never normally reach this, since selecting one removes "contendo"
                // from the rules. If it is reached, value is cleared.
                if (strCampo.StartsWith("DATA") || strCampo.StartsWith("DT")) { value = ""; }
                else
                {
                    if (!string.IsNullOrEmpty(strCriterio1))
                    {
                        // Wraps the escaped text in % on both sides inside a literal built here
                        // rather than by QuotedStr. For example, SILVA gives Field like '%SILVA%'.
                        if (strCriterio1 != "%")
                            value = value + strCampo + " like '%" + strCriterio1 + "%'";
                        else value = "";
                    }
                    else value = "";
                }
                    
            }
        }

        /// <summary>
        /// Wired to cbRegra1.SelectedValueChanged, and also called directly from
        /// Campo1SelectedValueChanged. It shows only the inputs the current rule and field type
        /// read, clearing text boxes and resetting pickers to today.
        /// </summary>
        private void RegrasChange(object sender, EventArgs e)
        {
            if (cbCampo1.Items.Count > 0)
            {
                string strCampo = ToField();

                // strCampo is not read again after this reset, so the rest of this call takes the
                // non-date path.
                if (string.IsNullOrEmpty(strCampo))
                    cbCampo1.SelectedIndex = 0;

                if (strCampo.StartsWith("DATA") || strCampo.StartsWith("DT"))
                {
                    txtCriterio1.Text = "";
                    txtCriterio1.Visible = false;
                    lblCriterio.Visible = false;
                    txtCriterio2.Text = "";
                    txtCriterio2.Visible = false;
                    txtCriterio3.Text = "";
                    txtCriterio3.Visible = false;

                    if (cbRegra1.Text == "está entre")
                    {
                        DataInicio1.Value = DateTime.Now.Date;
                        DataTermino1.Value = DateTime.Now.Date;
                        DataInicio1.Visible = true;
                        DataTermino1.Visible = true;
                        lblAte1.Visible = true;
                        // Date pickers need the "até" label between them at 357; the text-box
                        // range moves it to 408.
                        lblAte1.Location = new Point(357, 30);
                        lblCriterio.Visible = true;
                    }
                    else if (cbRegra1.Text != "é nulo")
                    {
                        DataInicio1.Value = DateTime.Now.Date;
                        DataInicio1.Visible = true;
                        DataTermino1.Visible = false;
                        lblAte1.Visible = false;
                        lblCriterio.Visible = true;
                    }
                    else
                    {
                        DataInicio1.Visible = false;
                        DataTermino1.Visible = false;
                        lblAte1.Visible = false;
                        lblCriterio.Visible = false;
                    }

                }
                else
                {
                    if (cbRegra1.Text == "está entre")
                    {
                        DataInicio1.Visible = false;
                        DataTermino1.Visible = false;
                        lblAte1.Visible = true;
                        lblAte1.Location = new Point(408, 30);
                        txtCriterio1.Visible = false;
                        lblCriterio.Visible = true;
                        txtCriterio2.Text = "";
                        txtCriterio2.Visible = true;
                        txtCriterio3.Text = "";
                        txtCriterio3.Visible = true;

                    }
                    else if (cbRegra1.Text != "é nulo")
                    {
                        DataInicio1.Visible = false;
                        DataTermino1.Visible = false;
                        lblAte1.Visible = false;
                        txtCriterio2.Visible = false;
                        txtCriterio3.Visible = false;
                        txtCriterio1.Text = "";
                        txtCriterio1.Visible = true;
                        lblCriterio.Visible = true;
                    }
                    else
                    {
                        DataInicio1.Visible = false;
                        DataTermino1.Visible = false;
                        lblAte1.Visible = false;
                        txtCriterio1.Visible = false;
                        lblCriterio.Visible = false;
                        txtCriterio2.Visible = false;
                        txtCriterio3.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the rule list consistent with the field type. "contendo" is re-added for text
        /// fields and removed for date fields, then the criterion inputs are laid out as
        /// RegrasChange would.
        /// </summary>
        private void Campo1SelectedValueChanged(object sender, EventArgs e)
        {
            if (cbRegra1.Items.IndexOf("contendo") == -1)
                cbRegra1.Items.Add("contendo");

            string strCampo = ToField();
            if (!string.IsNullOrEmpty(cbCampo1.Text))
            {
                if (strCampo.StartsWith("DATA") || strCampo.StartsWith("DT"))
                {
                    if (cbRegra1.Items.IndexOf("contendo") >= 0)
                    {
                        cbRegra1.Items.Remove(cbRegra1.Items[cbRegra1.Items.Count - 1]);

                        // If "contendo" was the selected rule, its removal leaves nothing
                        // selected. The rule falls back to item 0 ("="), and the layout is
                        // refreshed for it.
                        if (cbRegra1.SelectedIndex == -1)
                        {
                            cbRegra1.SelectedIndex = 0;
                            RegrasChange(sender, new EventArgs());
                        }
                    }

                    txtCriterio1.Text = "";
                    txtCriterio1.Visible = false;
                    lblCriterio.Visible = false;
                    txtCriterio2.Text = "";
                    txtCriterio2.Visible = false;
                    txtCriterio3.Text = "";
                    txtCriterio3.Visible = false;
                    DataInicio1.Value = DateTime.Now.Date;
                    DataTermino1.Value = DateTime.Now.Date;

                    if (cbRegra1.Text == "está entre")
                    {
                        DataInicio1.Visible = true;
                        DataTermino1.Visible = true;
                        lblAte1.Visible = true;
                        lblAte1.Location = new Point(357, 30);
                        lblCriterio.Visible = true;
                    }
                    else if (cbRegra1.Text != "é nulo")
                    {
                        DataInicio1.Visible = true;
                        DataTermino1.Visible = false;
                        lblAte1.Visible = false;
                        lblCriterio.Visible = true;
                    }
                    else
                    {
                        DataInicio1.Visible = false;
                        DataTermino1.Visible = false;
                        lblAte1.Visible = false;
                        lblCriterio.Visible = false;
                    }
                }
                else
                {
                    // Defaults for a text field show only txtCriterio1; the two branches below
                    // override this for a range or a null test.
                    DataInicio1.Visible = false;
                    DataTermino1.Visible = false;
                    lblAte1.Visible = false;
                    txtCriterio1.Text = "";
                    txtCriterio1.Visible = true;
                    lblCriterio.Visible = true;
                    txtCriterio2.Visible = false;
                    txtCriterio3.Visible = false;

                    if (cbRegra1.Text == "está entre")
                    {
                        DataInicio1.Visible = false;
                        DataTermino1.Visible = false;
                        txtCriterio1.Visible = false;
                        txtCriterio2.Text = "";
                        txtCriterio2.Visible = true;
                        txtCriterio3.Text = "";
                        txtCriterio3.Visible = true;
                        lblAte1.Visible = true;
                        lblAte1.Location = new Point(408, 30);
                    }
                    else if (cbRegra1.Text == "é nulo")
                    {
                        DataInicio1.Visible = false;
                        DataTermino1.Visible = false;
                        txtCriterio1.Visible = false;
                        txtCriterio2.Visible = false;
                        txtCriterio3.Visible = false;
                        lblCriterio.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns whether the key was consumed; the wrapper copies it into e.Handled. Down opens a
        /// closed list instead of moving the selection, and Return moves on to the rule combo.
        /// </summary>
        private bool Campo1KeyDown(object sender, KeyEventArgs e)
        {
            bool Result = false;
            if (e.KeyCode == Keys.Down)
            {
                if (cbCampo1.DroppedDown == false)
                {
                    Result = true;
                    cbCampo1.DroppedDown = true;
                }
                else
                    Result = false;
            }

            else if (e.KeyCode == Keys.Return)
            {
                Result = true;
                cbCampo1_SelectionChangeCommitted(sender, new EventArgs());
            }

            return Result;
        }

        /// <summary>
        /// CanFocus is false for hidden controls, so focus goes to the first criterion input the
        /// current layout shows. With "é nulo", none is visible and focus stays put.
        /// </summary>
        private void Regra1ChangeCommitted()
        {
            if (txtCriterio1.CanFocus)
            {
                txtCriterio1.Select();
            }
            else if (txtCriterio2.CanFocus)
            {
                txtCriterio2.Select();
            }
            else if (DataInicio1.CanFocus)
            {
                DataInicio1.Select();
            }
        }

        /// <summary>
        /// Same handling as Campo1KeyDown; Return sends focus to the criterion input through
        /// Regra1ChangeCommitted.
        /// </summary>
        private bool Regra1KeyDown(object sender, KeyEventArgs e)
        {
            bool Result = false;
            if (e.KeyCode == Keys.Down)
            {
                if (cbRegra1.DroppedDown == false)
                {
                    Result = true;
                    cbRegra1.DroppedDown = true;
                }
                else
                    Result = false;
            }

            else if (e.KeyCode == Keys.Return)
            {
                Result = true;
                cbRegra1_SelectionChangeCommitted(sender, new EventArgs());
            }

            return Result;
        }

        /// <summary>
        /// Return moves from the range start box to the range end box.
        /// </summary>
        private bool Criterio2KeyDown(object sender, KeyEventArgs e)
        {
            bool Result = false;
            if (e.KeyCode == Keys.Return)
            {
                Result = true;
                if (txtCriterio3.CanFocus)
                {
                    txtCriterio3.Focus();
                }
            }
            return Result;
        }

        /// <summary>
        /// Return in the range end box finishes input and runs the consult.
        /// </summary>
        private bool Criterio3KeyDown(object sender, KeyEventArgs e)
        {
            bool Result = false;
            if (e.KeyCode == Keys.Return)
            {
                Result = true;
                ToConsult();
            }
            return Result;
        }

        /// <summary>
        /// Return runs the consult without setting e.Handled; the matching KeyPress handler
        /// separately swallows the Enter character.
        /// </summary>
        private void CriterioKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ToConsult();
            }
        }

        /// <summary>
        /// Return moves from the start date to the end date.
        /// </summary>
        private void DataInicioKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                DataTermino1.Select();
            }
        }

        /// <summary>
        /// Return on the end date runs the consult and marks the key handled.
        /// </summary>
        private bool DataTerminoKeyDown(object sender, KeyEventArgs e)
        {
            bool Result = false;

            if (e.KeyCode == Keys.Return)
            {
                Result = true;
                ToConsult();
            }
            return Result;
        }

        /// <summary>
        /// Designer-wired handlers below forward to the worker methods above. Where a worker
        /// returns bool, that becomes e.Handled.
        /// </summary>
        private void cbCampo1_SelectedValueChanged(object sender, EventArgs e)
        {
            Campo1SelectedValueChanged(sender, e);
        }

        private void cbCampo1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Committing a field moves focus on to the rule combo.
            cbRegra1.Select();
        }

        private void cbRegra1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Regra1ChangeCommitted();
        }

        private void cbCampo1_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = Campo1KeyDown(sender, e);
        }

        private void cbRegra1_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = Regra1KeyDown(sender, e);
        }

        private void txtCriterio2_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = Criterio2KeyDown(sender, e);
        }

        private void txtCriterio3_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = Criterio3KeyDown(sender, e);
        }

        private void txtCriterio1_KeyDown(object sender, KeyEventArgs e)
        {
            CriterioKeyDown(sender, e);
        }

        private void DataInicio1_KeyDown(object sender, KeyEventArgs e)
        {
            DataInicioKeyDown(sender, e);
        }

        private void DataTermino1_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = DataTerminoKeyDown(sender, e);
        }

        /// <summary>
        /// Stops the Enter character from reaching txtCriterio1, so Return only triggers the
        /// consult from KeyDown.
        /// </summary>
        private void txtCriterio1_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = e.KeyChar == Convert.ToChar(Keys.Return);
        }

        private void btnExecutarConsulta_Click(object sender, EventArgs e)
        {
            ToConsult();
        }

    }
}
