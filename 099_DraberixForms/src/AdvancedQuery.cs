/*
 * A search dialog runs a SQL query built from the user's field, rule and criterion choices and
 * shows the rows in a read-only grid. On confirm, it returns the value of the key column of the
 * selected row through ID.CentralObject. The embedded wzdQuery control builds the criterion and
 * raises OnToConsult, which Consultar handles; Consultar then calls Consult_Base, which rebuilds
 * the grid. The last field, rule, criterion and grid row are stored in an XML register per parent
 * and query name. Load reads them back, and cancel, confirm and closing write them again.
 * AddColumn must be called before the form loads, because Load hands the column list to the query
 * control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Params;
using Draberix.Functions;
using Draberix.Models;
using System.IO;
using Draberix.Forms.Wizards;
using System.Data;
using Draberix.Class;
using System.Data.SqlClient;
using Draberix.Log_Events;


namespace Draberix.Forms
{
    public class AdvancedQuery : mdlBaseEdit
    {

        /// <summary>
        /// Search panel that builds the criterion. Its db is assigned in the constructors after
        /// InitializeComponent, which sets it to null.
        /// </summary>
        public wzdQuery Query;

        /// <summary>
        /// Base SELECT statement. Consultar appends the WHERE part and the ORDER BY to it, so the
        /// statement must not already end with ORDER BY.
        /// </summary>
        private string _Sql;

        /// <summary>
        /// Extra condition combined with AND to the user's criterion. It is written without the
        /// WHERE keyword.
        /// </summary>
        private string _AditionalFilter;

        private string _Table;

        /// <summary>
        /// Counts consecutive failed queries in Consult_Base. A message is shown only on the third
        /// failure in a row, and the count then resets.
        /// </summary>
        private int _CountErros = 0;

        /// <summary>
        /// First part of every register key.
        /// </summary>
        private string _Parent;

        /// <summary>
        /// Second part of every register key. It equals the query name passed to the constructor.
        /// </summary>
        private string _Field;

        /// <summary>
        /// Column definitions in the same order as the columns returned by the query. ConfigGrid
        /// maps them by position.
        /// </summary>
        private List<clsInfoColumns> _Info = new List<clsInfoColumns>();

        private string _OrderBy;

        /// <summary>
        /// Register file resolved against the current working directory, so its location changes if
        /// the directory changes.
        /// </summary>
        private Param _Config = new Param(System.IO.Directory.GetCurrentDirectory() + "\\Register.adv.xml");

        private bool _AutoQuery;

        /// <summary>
        /// Saved field-combo index, or -1 if none has been stored yet.
        /// </summary>
        private int _IndexField;

        private int _IndexRule;

        /// <summary>
        /// Saved grid row. Consultar restores it only when the criterion text still matches the
        /// saved one.
        /// </summary>
        private int _IndexQuery;

        /// <summary>
        /// Saved criterion text. WriteRegister keeps it only for the "=" and "contendo" rules.
        /// </summary>
        private string _strWhere;

        /// <summary>
        /// Time of the last current-cell change. TextBox_MouseDown compares against it to treat a
        /// quick second click as a confirm.
        /// </summary>
        private DateTime _GridMouseDownTime = DateTime.Now;

        private System.Windows.Forms.Panel pnResultado;

        protected System.Windows.Forms.DataGrid GridConsulta;


        /// <summary>
        /// The setter only warns when the value begins with WHERE and still stores it as given.
        /// Consultar adds its own Where or and prefix.
        /// </summary>
        public string AditionalFilter
        {
            get
            {
                return _AditionalFilter;
            }
            set
            {
                if (value.ToUpper().Trim().IndexOf("WHERE") == 0)
                {
                    Msg.Warning("Não é necessário o comando where no filtro adicional");
                }
                _AditionalFilter = value;
            }
        }

        public string Table
        {
            get
            {
                return _Table;
            }
            set
            {
                _Table = value;
            }
        }

        public int CountErros
        {
            get
            {
                return _CountErros;
            }
            set
            {
                _CountErros = value;
            }
        }

        public string Sql
        {
            get
            {
                return _Sql;
            }
            set
            {
                _Sql = value;
            }
        }

        /// <summary>
        /// Table and _Field both take the query name. Table is later also the name of the grid's
        /// data member and of the column returned on confirm.
        /// </summary>
        public AdvancedQuery(DatabaseConnection aDatabase, string aParent, string aNameQuery)
        {
            InitializeComponent();
            this.Query.db = aDatabase;
            this.Table = aNameQuery;
            _Parent = aParent;
            _Field = aNameQuery;
            _Config.Read();
        }

        /// <summary>
        /// Same as the other constructor. When aAutoQuery is true, Load runs the search at once and
        /// focuses the grid.
        /// </summary>
        public AdvancedQuery(DatabaseConnection aDatabase, string aParent, string aNameQuery, bool aAutoQuery)
        {
            InitializeComponent();
            this.Query.db = aDatabase;
            this.Table = aNameQuery;
            _Parent = aParent;
            _Field = aNameQuery;
            _AutoQuery = aAutoQuery;
            _Config.Read();
        }

        /// <summary>
        /// Restores the saved choices and connects the query control. Keys are composed as
        /// parent.query.controlName; for example, parent P and query T give "P.T.cbCampo1".
        /// </summary>
        private void AdvancedQuery_Load(object sender, System.EventArgs e)
        {
            try
            {
                this.StatusForm = enmStatusForm.Searching;
                _IndexField = _Config.Key(_Parent + "." + _Field + "." + this.Query.cbCampo1.Name, -1).ToInt();
                _IndexRule = _Config.Key(_Parent + "." + _Field + "." + this.Query.cbRegra1.Name, -1).ToInt();
                _IndexQuery = _Config.Key(_Parent + "." + _Field + ".GridConsulta", -1).ToInt();
                _strWhere = _Config.Key(_Parent + "." + _Field + "." + this.Query.txtCriterio1.Name, String.Empty).ToString();

                try
                {
                    // Must come before AdicionarCamposPesquisa, which builds the search fields
                    // from this list.
                    this.Query._Info = _Info;
                    this.Query.AdicionarCamposPesquisa();
                    // Every search request from the panel ends up in Consultar.
                    this.Query.OnToConsult += new System.EventHandler(Consultar);
                    this.Query.AutoSelectCampo(_IndexField);
                    this.Query.AutoSelectRegra(_IndexRule);
                    this.Query.AutoSelectCriterio(_strWhere);
                }
                catch (Exception ex)
                {
                    // If any restore step fails, the first field and rule are selected and the
                    // error is logged, so the form still opens.
                    this.Query.AutoSelectCampo(0);
                    this.Query.AutoSelectRegra(0);
                    LogEvents lo = new LogEvents();
                    lo.Save(ex);
                }

                if (_AutoQuery)
                {
                    this.Query.AutoPesquisa();
                    this.GridConsulta.Select();
                }
                else
                {
                    this.Query.txtCriterio1.Select();
                }
            }
            catch (Exception ex)
            {
                LogEvents le = new LogEvents();
                le.Save(ex);
            }
        }

        /// <summary>
        /// Saves the current field index, rule index and criterion to the register file. It also
        /// saves the grid row, or -1 when there is no dataset, no table or no rows. The file is
        /// then written immediately.
        /// </summary>
        private void WriteRegister()
        {
            _Config.EditKey(_Parent + "." + _Field + "." + Query.cbCampo1.Name,
                Query.cbCampo1.SelectedIndex);
            _Config.EditKey(_Parent + "." + _Field + "." + Query.cbRegra1.Name,
                Query.cbRegra1.SelectedIndex);

            // Only the "=" and "contendo" rules keep their criterion text; any other rule stores
            // an empty string.
            if (Query.cbRegra1.Text == "=" || Query.cbRegra1.Text == "contendo")
            {
                _Config.EditKey(_Parent + "." + _Field + "." + Query.txtCriterio1.Name,
                    Query.txtCriterio1.Text.Trim());
            }
            else
            {
                _Config.EditKey(_Parent + "." + _Field + "." + Query.txtCriterio1.Name,
                    String.Empty);
            }

            if (this.GridConsulta.DataSource != null)
            {
                if (((DataSet)this.GridConsulta.DataSource).Tables.Count > 0)
                {
                    if (((DataSet)this.GridConsulta.DataSource).Tables[0].Rows.Count > 0)
                    {
                        // CurrentCell.RowNumber is read only when rows exist, so an empty grid
                        // stores -1 instead.
                        _Config.EditKey(_Parent + "." + _Field + ".GridConsulta",
                            this.GridConsulta.CurrentCell.RowNumber);
                    }
                    else
                    {
                        _Config.EditKey(_Parent + "." + _Field + ".GridConsulta",
                            -1);
                    }
                }
                else
                {
                    _Config.EditKey(_Parent + "." + _Field + ".GridConsulta",
                        -1);
                }
            }
            else
            {
                _Config.EditKey(_Parent + "." + _Field + ".GridConsulta",
                       -1);
            }

            _Config.Save();
        }

        /// <summary>
        /// Handles keys before child controls see them. F7 runs the search, F8 moves focus to the
        /// field combo, and Enter confirms only when focus is outside the search inputs and the two
        /// buttons, which in practice means the grid. The key is always passed on to the base class
        /// afterwards.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.WParam.ToInt32() == (int)Keys.F7)
            {
                this.Query.ToConsult();
            }

            if (msg.WParam.ToInt32() == (int)Keys.F8)
            {
                this.Query.cbCampo1.Select();
            }

            if (msg.WParam.ToInt32() == (int)Keys.Enter)
            {
                // Uses & rather than &&, so every comparison is evaluated, but the result is the
                // same boolean AND.
                if (this.ActiveControl != this.Query &
                    this.ActiveControl != this.Query.txtCriterio1 &
                    this.ActiveControl != this.Query.txtCriterio2 &
                    this.ActiveControl != this.Query.txtCriterio3 &
                    this.ActiveControl != this.Query.DataInicio1 &
                    this.ActiveControl != this.Query.DataTermino1 &
                    this.ActiveControl != this.Query.cbCampo1 &
                    this.ActiveControl != this.Query.cbRegra1 &
                    this.ActiveControl != this.Query.btnExecutarConsulta &
                    this.ActiveControl != this.btnCancelar &
                    this.ActiveControl != this.btnConfirmar)
                {
                    ToConfirm();
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Builds one text column style per entry in aInfo and binds dataset column i to aInfo[i]
        /// by position. This means AddColumn order must match the SELECT column order. If aInfo has
        /// more entries than the table has columns, Columns[i] throws. Fieldname and Visible from
        /// aInfo are not used here.
        /// </summary>
        private void ConfigGrid(ref System.Windows.Forms.DataGrid Grid,
            ref System.Data.DataSet ds,
            ref List<clsInfoColumns> aInfo)
        {
            System.Windows.Forms.DataGridTableStyle tableStyle = new System.Windows.Forms.DataGridTableStyle();
            System.Windows.Forms.DataGridTextBoxColumn textBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();

            Grid.TableStyles.Clear();

            tableStyle.MappingName = string.Empty;
            // The style applies only to the table whose name matches MappingName, so it is set to
            // the result table's name.
            tableStyle.MappingName = ds.Tables[0].TableName;
            tableStyle.GridLineStyle = DataGridLineStyle.None;
            tableStyle.RowHeadersVisible = false;
            tableStyle.AlternatingBackColor = Color.FromArgb(232, 232, 232);
            tableStyle.BackColor = Color.FromArgb(190, 205, 213);

            for (int i = 0; i <= aInfo.Count - 1; i++)
            {

                textBoxColumn = new DataGridTextBoxColumn();
                textBoxColumn.MappingName = ds.Tables[0].Columns[i].ColumnName;
                textBoxColumn.HeaderText = aInfo[i].Title;
                textBoxColumn.ReadOnly = aInfo[i].Readonly;
                textBoxColumn.Width = aInfo[i].Width;
                textBoxColumn.NullText = aInfo[i].NullText;
                textBoxColumn.TextBox.BackColor = System.Drawing.SystemColors.Highlight;
                textBoxColumn.TextBox.ForeColor = System.Drawing.SystemColors.HighlightText;
                // Clicks inside a cell's edit box go to TextBox_MouseDown and TextBox_DoubleClick,
                // so a double click on a cell confirms the selection.
                textBoxColumn.TextBox.MouseDown += new MouseEventHandler(TextBox_MouseDown);
                textBoxColumn.TextBox.DoubleClick += new System.EventHandler(TextBox_DoubleClick);
                textBoxColumn.Format = aInfo[i].Format;
                textBoxColumn.Alignment = aInfo[i].Alignment;
                tableStyle.GridColumnStyles.Add(textBoxColumn);
            }

            Grid.TableStyles.Add(tableStyle);
        }

        /// <summary>
        /// Runs aSql into a dataset whose table is named aChave, replaces the grid with a new one,
        /// styles and binds it, and updates the caption and confirm button. It then saves the
        /// register.
        /// </summary>
        private void Consult_Base(string aSql, string aChave)
        {
            System.Data.DataSet dt = new System.Data.DataSet("ConsultaBase");
            int Linha;
            try
            {
                // If this throws, dt stays the empty "ConsultaBase" dataset with no tables. The
                // Tables[0] access further down then throws to the caller, and Consultar catches
                // it and runs its fallback query.
                dt = this.Query.db.AsDataset(aSql, aChave);
            }
            catch
            {
                // CountErros counts 0, 1, 2 over failed runs, so the third failure in a row shows
                // the message and resets the count.
                if (CountErros == 2)
                {
                    string textMsg = "Erro tentando executar a consulta." +
                        "\n" + "Critério Inválido. Favor Verificar.";

                    Msg.Information(textMsg);
                    CountErros = 0;
                    LogEvents le = new LogEvents();
                    le.Save(textMsg);
                }
                else
                {
                    CountErros = CountErros + 1;
                }
            }

            // The grid is destroyed and recreated on every query. Only CurrentCellChanged is
            // attached to the new grid here; the designer-attached DoubleClick and KeyDown
            // handlers belong to the disposed instance.
            this.GridConsulta.Dispose();
            this.GridConsulta = new System.Windows.Forms.DataGrid();
            this.GridConsulta.Parent = this.pnResultado;
            this.GridConsulta.CurrentCellChanged += new EventHandler(GridConsulta_CurrentCellChanged); ;
            this.GridConsulta.Dock = System.Windows.Forms.DockStyle.Fill;

            this.ConfigGrid(ref this.GridConsulta, ref dt, ref _Info);

            this.GridConsulta.DataSource = dt;
            this.GridConsulta.DataMember = aChave;
            this.GridConsulta.FlatMode = true;

            Linha = dt.Tables[0].Rows.Count;

            // Confirm is enabled only when at least one row came back. For example, 1 row gives
            // the singular caption, 5 rows give the plural caption, and 0 rows disable confirm.
            if (Linha == 1)
            {
                this.GridConsulta.CaptionText = "A consulta retornou " + Linha.ToString() + " registro";
                this.btnConfirmar.Enabled = true;
            }
            else if (Linha > 1)
            {
                this.GridConsulta.CaptionText = "A consulta retornou " + Linha.ToString() + " registros";
                this.btnConfirmar.Enabled = true;
            }
            else if (Linha <= 0)
            {
                this.GridConsulta.CaptionText = "A consulta não retornou registros";
                this.btnConfirmar.Enabled = false;
            }
            this.GridConsulta.ReadOnly = true;

            this.WriteRegister();
        }

        /// <summary>
        /// Handles OnToConsult. It builds the WHERE part from the panel's criterion and
        /// AditionalFilter, runs the query, and if the result is empty or fails, rebuilds the
        /// criterion with PrepareSql(..., true) and runs again. Finally it tries to reselect the
        /// saved row. For example, Sql "SELECT * FROM T", criterion "A=1" and filter "B=2" give
        /// "SELECT * FROM T Where A=1 AND B=2 ORDER BY" followed by the field from ToField.
        /// </summary>
        private void Consultar(object sender, System.EventArgs e)
        {
            string strSql = "";
            string strCriterio = "";
            string strWhere = "";
            bool isEmptyGrid = false;
            this._OrderBy = " ORDER BY " + this.Query.ToField().Trim();
            this.Query.PrepareSql(ref strCriterio, false);

            if (!String.IsNullOrEmpty(strCriterio))
            {
                if (!String.IsNullOrEmpty(this.AditionalFilter))
                {
                    strWhere = strCriterio + " AND " + this.AditionalFilter;
                }
                else
                {
                    strWhere = strCriterio;
                }
                // The test is a case-insensitive substring check on the whole statement. Any
                // occurrence of "WHERE" makes the new condition join with " and ".
                if (this.Sql.ToUpper().Contains("WHERE"))
                {
                    strWhere = " and " + strWhere;
                }
                else
                {
                    strWhere = " Where " + strWhere;
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(this.AditionalFilter))
                {
                    strWhere = (this.Sql.ToUpper().Contains("WHERE") ? " and " : " Where ") + this.AditionalFilter;
                }
            }

            // Blocks the query when the criterion is empty while the text box is usable, except
            // when it holds "%". That single character lets the user list everything.
            if (String.IsNullOrEmpty(strCriterio) && this.Query.txtCriterio1.Visible && this.Query.txtCriterio1.Enabled && this.Query.txtCriterio1.Text != "%")
            {
                Msg.Information("Digite um critério para a consulta!");
            }
            else
            {

                strSql = this.Sql + strWhere + this._OrderBy;
                try
                {
                    this.Consult_Base(strSql.Trim(), this.Table);
                    this.GridConsulta.Select();

                    // A zero-row result is treated like a failure and triggers the second attempt
                    // below.
                    if (((DataSet)this.GridConsulta.DataSource).Tables[0].Rows.Count == 0)
                        isEmptyGrid = true;
                }
                catch
                {
                    isEmptyGrid = true;
                }

                if (isEmptyGrid)
                {

                    strCriterio = "";
                    // Second attempt: the criterion is built again with the flag set to true, and
                    // the WHERE part is recomposed with the same prefix and filter rules as above.
                    this.Query.PrepareSql(ref strCriterio, true);

                    if (!String.IsNullOrEmpty(strCriterio))
                    {
                        if (!String.IsNullOrEmpty(this.AditionalFilter))
                        {
                            strWhere = (this.Sql.ToUpper().Contains("WHERE") ? " and " : " Where ") + strCriterio + " AND " + this.AditionalFilter;
                        }
                        else
                        {
                            strWhere = (this.Sql.ToUpper().Contains("WHERE") ? " and " : " Where ") + strCriterio;
                        }
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(this.AditionalFilter))
                        {
                            strWhere = (this.Sql.ToUpper().Contains("WHERE") ? " and " : " Where ") + this.AditionalFilter;
                        }
                    }

                    strSql = this.Sql + strWhere + this._OrderBy;

                    try
                    {
                        this.Consult_Base(strSql.Trim(), this.Table);
                        this.GridConsulta.Select();
                    }
                    catch
                    {

                    }
                }
            }
            // The saved row is restored only when the criterion text equals the one stored in the
            // register, so a new search starts at the first row. Row 0 needs no restore, and an
            // out-of-range index is ignored by the catch.
            if (this.Query.txtCriterio1.Text == _strWhere)
            {
                if (this.GridConsulta.DataSource != null)
                {
                    if (((DataSet)this.GridConsulta.DataSource).Tables.Count > 0)
                    {
                        if (((DataSet)this.GridConsulta.DataSource).Tables[0].Rows.Count > 0)
                        {
                            if (_IndexQuery != 0)
                            {
                                try
                                {
                                    this.GridConsulta.Select(_IndexQuery);
                                    this.GridConsulta.CurrentRowIndex = _IndexQuery;
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Returns the value of column campo in the grid's current row; ds is not read.
        /// </summary>
        public string RetornaCampo(System.Data.DataSet ds, string campo)
        {
            return RetornaCampo(ds, campo, this.GridConsulta.CurrentCell.RowNumber);
        }

        /// <summary>
        /// Uses the grid's DataMember, which is the Table name, as the column to read.
        /// </summary>
        public string RetornaCampo()
        {
            return RetornaCampo(Convert.ToString(this.GridConsulta.DataMember), this.GridConsulta.CurrentCell.RowNumber);
        }

        public string RetornaCampo(string campo)
        {
            return RetornaCampo(campo, this.GridConsulta.CurrentCell.RowNumber);
        }

        /// <summary>
        /// Finds the column whose name equals campo and reads the cell at row linha. If no name
        /// matches, c stays 0 and the first column is returned. Any exception, such as having no
        /// dataset, gives an empty string.
        /// </summary>
        public string RetornaCampo(string campo, int linha)
        {
            string strRet = "";
            try
            {
                int c = 0;

                for (int i = 0; i < ((DataSet)this.GridConsulta.DataSource).Tables[0].Columns.Count; i++)
                {
                    if (((DataSet)this.GridConsulta.DataSource).Tables[0].Columns[i].ToString() == campo)
                        c = c + i;
                }


                strRet = this.GridConsulta[linha, c].ToString();
            }
            catch
            {
                strRet = "";
            }
            return strRet;
        }

        /// <summary>
        /// Delegates to the two-argument overload with the grid's current row; ds and linha are not
        /// read.
        /// </summary>
        public string RetornaCampo(System.Data.DataSet ds, string campo, int linha)
        {
            string strRet = "";

            strRet = RetornaCampo(campo, this.GridConsulta.CurrentCell.RowNumber);

            return strRet;
        }

        /// <summary>
        /// Saves the register and clears CentralObject, so the caller receives null on cancel.
        /// </summary>
        public override void ToCancel()
        {
            this.WriteRegister();
            this.ID.CentralObject = null;
            base.ToCancel();
        }

        /// <summary>
        /// Does nothing unless confirm is enabled, which requires at least one row. Otherwise it
        /// saves the register and returns the value of the column named like Table from the current
        /// row. For that reason, the query must return a column named after the query name.
        /// </summary>
        public override void ToConfirm()
        {
            if (this.btnConfirmar.Enabled)
            {
                if (this.GridConsulta.DataSource != null)
                {
                    this.WriteRegister();
                    this.ID.CentralObject = this.RetornaCampo(this.Table);
                    base.ToConfirm();
                }
            }

        }

        /// <summary>
        /// Highlights the whole current row and records the time. A mouse-down in the cell's edit
        /// box within the system double-click time of this moment counts as a confirming second
        /// click.
        /// </summary>
        private void GridConsulta_CurrentCellChanged(object sender, System.EventArgs e)
        {
            this.GridConsulta.Select(this.GridConsulta.CurrentRowIndex);
            _GridMouseDownTime = DateTime.Now;
        }

        /// <summary>
        /// Same key rules as ProcessCmdKey, except the Query panel itself is not excluded for
        /// Enter.
        /// </summary>
        private void AdvancedQuery_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F7)
            {
                this.Query.ToConsult();
            }

            if (e.KeyCode == Keys.F8)
            {
                this.Query.cbCampo1.Select();
            }

            if (e.KeyCode == Keys.Enter)
            {
                if (this.ActiveControl != this.Query.txtCriterio1 &
                    this.ActiveControl != this.Query.txtCriterio2 &
                    this.ActiveControl != this.Query.txtCriterio3 &
                    this.ActiveControl != this.Query.DataInicio1 &
                    this.ActiveControl != this.Query.DataTermino1 &
                    this.ActiveControl != this.Query.cbCampo1 &
                    this.ActiveControl != this.Query.cbRegra1 &
                    this.ActiveControl != this.Query.btnExecutarConsulta &
                    this.ActiveControl != this.btnCancelar &
                    this.ActiveControl != this.btnConfirmar)
                {
                    ToConfirm();
                }
            }

        }

        private void GridConsulta_DoubleClick(object sender, EventArgs e)
        {
            _GridMouseDownTime = DateTime.Now;
        }

        /// <summary>
        /// Example: with a double-click time of 500 ms, a current-cell change at t=0 followed by a
        /// mouse-down at t=300 ms confirms, while one at t=700 ms does not.
        /// </summary>
        private void TextBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (DateTime.Now < _GridMouseDownTime.AddMilliseconds(SystemInformation.DoubleClickTime))
                ToConfirm();
        }

        private void TextBox_DoubleClick(object sender, EventArgs e)
        {
            ToConfirm();
        }

        /// <summary>
        /// Up or Down moves focus to the confirm button, so a following Enter confirms through that
        /// button.
        /// </summary>
        private void GridConsulta_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                this.btnConfirmar.Select();
            }
        }

        /// <summary>
        /// All the shorter overloads fill defaults: width 100, left alignment, no format, visible,
        /// read-only, and empty null text.
        /// </summary>
        public void AddColumn(string aTitle, string aFieldname)
        {
            AddColumn(aTitle, aFieldname, 100, HorizontalAlignment.Left, "", true, true, "");
        }

        public void AddColumn(string aTitle, string aFieldname, int aWidth)
        {
            AddColumn(aTitle, aFieldname, aWidth, HorizontalAlignment.Left, "", true, true, "");
        }

        public void AddColumn(string aTitle, string aFieldname, int aWidth, HorizontalAlignment aAlignment)
        {
            AddColumn(aTitle, aFieldname, aWidth, aAlignment, "", true, true, "");
        }

        public void AddColumn(string aTitle, string aFieldname, int aWidth, HorizontalAlignment aAlignment, string aFormat)
        {
            AddColumn(aTitle, aFieldname, aWidth, aAlignment, aFormat, true, true, "");
        }

        public void AddColumn(string aTitle, string aFieldname, int aWidth, HorizontalAlignment aAlignment, string aFormat, bool aVisible)
        {
            AddColumn(aTitle, aFieldname, aWidth, aAlignment, aFormat, aVisible, true, "");
        }

        public void AddColumn(string aTitle, string aFieldname, int aWidth, HorizontalAlignment aAlignment, string aFormat, bool aVisible, bool aReadonly)
        {
            AddColumn(aTitle, aFieldname, aWidth, aAlignment, aFormat, aVisible, aReadonly, "");
        }

        /// <summary>
        /// Appends to _Info. The position of the call decides which result column this entry
        /// describes, so the calls must follow the SELECT column order.
        /// </summary>
        public void AddColumn(string aTitle, string aFieldname, int aWidth, HorizontalAlignment aAlignment, string aFormat, bool aVisible, bool aReadonly, string aNullText)
        {
            clsInfoColumns info = new clsInfoColumns();
            info.Alignment = aAlignment;
            info.Fieldname = aFieldname;
            info.Format = aFormat;
            info.NullText = aNullText;
            info.Readonly = aReadonly;
            info.Title = aTitle;
            info.Visible = aVisible;
            info.Width = aWidth;
            _Info.Add(info);
        }

        /// <summary>
        /// Saves the register on every close, including after confirm or cancel, which have already
        /// saved it once.
        /// </summary>
        private void AdvancedQuery_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.WriteRegister();
        }

        /// <summary>
        /// Disposes the designer container when disposing, then lets the base form release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private System.ComponentModel.IContainer components = null;

        #region Código gerado pelo Windows Form Designer
        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de códigos.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnResultado = new System.Windows.Forms.Panel();
            this.GridConsulta = new System.Windows.Forms.DataGrid();
            this.Query = new Draberix.Forms.Wizards.wzdQuery();
            this.tbGeneral.SuspendLayout();
            this.tcEdit.SuspendLayout();
            this.pnResultado.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridConsulta)).BeginInit();
            this.SuspendLayout();
            tbGeneral.Controls.Add(this.Query);
            tbGeneral.Size = new System.Drawing.Size(734, 103);
            tbGeneral.Text = "Completa";

            this.tcEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this.tcEdit.Location = new System.Drawing.Point(0, 0);
            this.tcEdit.Size = new System.Drawing.Size(742, 129);
            // 
            // pnResultado
            // 
            this.pnResultado.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnResultado.Controls.Add(this.GridConsulta);
            this.pnResultado.Location = new System.Drawing.Point(8, 140);
            this.pnResultado.Name = "pnResultado";
            this.pnResultado.Size = new System.Drawing.Size(729, 341);
            this.pnResultado.TabIndex = 3;
            // 
            // GridConsulta
            // 
            this.GridConsulta.BackgroundColor = System.Drawing.SystemColors.Control;
            this.GridConsulta.DataMember = "";
            this.GridConsulta.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridConsulta.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.GridConsulta.Location = new System.Drawing.Point(0, 0);
            this.GridConsulta.Name = "GridConsulta";
            this.GridConsulta.ReadOnly = true;
            this.GridConsulta.Size = new System.Drawing.Size(725, 337);
            this.GridConsulta.TabIndex = 7;
            this.GridConsulta.DoubleClick += new System.EventHandler(this.GridConsulta_DoubleClick);
            this.GridConsulta.CurrentCellChanged += new System.EventHandler(this.GridConsulta_CurrentCellChanged);
            this.GridConsulta.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridConsulta_KeyDown);
            // 
            // Query
            // 
            this.Query.db = null;
            this.Query.dbu = null;
            this.Query.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Query.Location = new System.Drawing.Point(3, 3);
            this.Query.Name = "Query";
            this.Query.Size = new System.Drawing.Size(728, 97);
            this.Query.TabIndex = 0;
            // 
            // AdvancedQuery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(742, 516);
            this.Controls.Add(this.pnResultado);
            this.Name = "AdvancedQuery";
            this.Text = "Consulta Avançada";
            this.Load += new System.EventHandler(this.AdvancedQuery_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdvancedQuery_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AdvancedQuery_KeyDown);
            this.Controls.SetChildIndex(this.pnResultado, 0);
            this.Controls.SetChildIndex(this.tcEdit, 0);
            this.Controls.SetChildIndex(this.btnCancelar, 0);
            this.Controls.SetChildIndex(this.btnConfirmar, 0);
            this.tbGeneral.ResumeLayout(false);
            this.tcEdit.ResumeLayout(false);
            this.pnResultado.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridConsulta)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
