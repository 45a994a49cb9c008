/*
 * Shows the results of a query in a read-only DataGrid and exposes insert, update, consult, cancel
 * and print as events for the caller or derived form to handle. The embedded wzdQuery builds the
 * criterion. Consultar joins it with Sql, AditionalFilter and an ORDER BY, runs it through
 * Consult_Base, and retries with the wizard's second, LIKE form when the first finds nothing.
 * _Info describes the columns by position and is read by both ConfigGrid and the wizard. The
 * chosen field, rule, criterion and grid row are saved per form title on every consult and on
 * closing, and ConfiguraCampos restores them. Buttons are shown only for events that have handlers
 * at Load, and function keys raise the same events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Resources;
using Draberix.Class;
using Draberix.Forms.Wizards;
using Draberix.Params;
using Draberix.Log_Events;

namespace Draberix.Forms
{
    /// <summary>
    /// Classe para a construção padrão de um form de cadastro.
    /// Essa classe irá instanciar todos os métodos comuns a todos os forms de cadastro
    /// do sistema.
    /// </summary>
    public partial class BaseRegister : System.Windows.Forms.Form
    {
        #region Campos
        //A instância da conexão com o banco.
        public DatabaseConnection db;
        //O sql padrão, que será realizado ao consultar.
        public string Sql;

        // Filtro Opcional, executado em paralelo com os demais
        // Preferência para se utilizar no OnInsert,OnUpdate
        public string AditionalFilter; 


        //Irá armazenar a quantidade de erros de execução da consulta
        public int CountErros;
        /// <summary>
        /// Time of the last current-cell change or grid double click; TextBoxMouseDown compares a
        /// left click against it plus the system double-click time to decide whether to raise
        /// OnUpdate.
        /// </summary>
        private DateTime _gridMouseDownTime;
        /// <summary>
        /// Column descriptions matched by index to the columns of the query result, so entry i
        /// styles column i; ConfiguraCampos also copies them into the query wizard.
        /// </summary>
        public List<clsInfoColumns> _Info = new List<clsInfoColumns>();
        #endregion

        #region Métodos Privados
        /// <summary>
        /// Settings file in the application start folder; keys are prefixed with the form's Text,
        /// so two forms with the same title share one set of saved values.
        /// </summary>
        private Param _Config = new Param(Application.StartupPath + "\\Register.bas.xml");
        /// <summary>
        /// Created only by the constructors that receive a DatabaseConnection; stays null after the
        /// parameterless constructor.
        /// </summary>
        dbUtils _dbu;

        // Elementos para repetição do SQL.

        private string _OrderBy = "";



        /// <summary>
        /// Saves the simple query's field index, rule index and criterion, plus the selected grid
        /// row, under keys built from this.Text and the control names. It is called after every
        /// Consult_Base and again on closing.
        /// </summary>
        private void WriteRegister()
        {
            //Grava os campos da consulta simplificada
            _Config.EditKey(this.Text + "." + this.Query.cbCampo1.Name, this.Query.cbCampo1.SelectedIndex);
            // The criterion is kept only for the "=" and "contendo" rules; for any other rule an
            // empty string is stored, so ConfiguraCampos never restores text for those rules.
            _Config.EditKey(this.Text + "." + this.Query.cbRegra1.Name, this.Query.cbRegra1.SelectedIndex);
            //Somente grava o parametro se não for vazio
            if (this.Query.cbRegra1.Text == "=" || this.Query.cbRegra1.Text == "contendo")
            {
                _Config.EditKey(this.Text + "." + Query.txtCriterio1.Name, Query.txtCriterio1.Text.Trim());
            }
            else
            {
                _Config.EditKey(this.Text + "." + Query.txtCriterio1.Name, string.Empty);
            }
            //E as propriedades do grid
            if (this.GridDados.DataSource != null)
            {
                // The nested checks store -1 whenever there is no data source, no table or no
                // rows, so a later reader always gets an integer, with -1 meaning no row.
                if (((DataSet)this.GridDados.DataSource).Tables.Count > 0)
                {
                    if (((DataSet)this.GridDados.DataSource).Tables[0].Rows.Count > 0)
                    {
                        // The row number of the current cell; for example, with the third row
                        // selected this stores 2.
                        _Config.EditKey(this.Text + "..GridDados", this.GridDados.CurrentCell.RowNumber);
                    }
                    else
                    {
                        _Config.EditKey(this.Text + "..GridDados", -1);
                    }
                }
                else
                {
                    _Config.EditKey(this.Text + "..GridDados", -1);
                }
            }
            else
            {
                _Config.EditKey(this.Text + "..GridDados", -1);
            }

            // Nothing reaches the file until Save, so every earlier EditKey only changes the
            // in-memory values.
            _Config.Save();
        }

        /// <summary>
        /// Replaces the grid's table styles with one style built from aInfo, pairing aInfo[i] with
        /// the i-th column of the first table in ds.
        /// </summary>
        private void ConfigGrid(ref DataGrid aGrid, ref DataSet ds, ref List<clsInfoColumns> aInfo)
        {
            try
            {
                // If aInfo has more entries than the table has columns, Columns[i] throws; the
                // catch logs it and the new style is never added, so the grid falls back to its
                // default columns because the styles were cleared first.
                DataGridTableStyle ts = new DataGridTableStyle();
                DataGridTextBoxColumn cs = new DataGridTextBoxColumn();
                aGrid.TableStyles.Clear();
                //nome da tabela que o conjunto de dados será ligado
                ts.MappingName = string.Empty;
                // The style only applies when MappingName equals the bound table's name;
                // Consult_Base names the table "SQL".
                ts.MappingName = ds.Tables[0].TableName;
                ts.GridLineStyle = DataGridLineStyle.None;
                ts.RowHeadersVisible = false;
                ts.AlternatingBackColor = Color.FromArgb(232, 232, 232);
                ts.BackColor = Color.FromArgb(190, 205, 213);
                for (int i = 0; i <= aInfo.Count - 1; i++)
                {
                    cs = new DataGridTextBoxColumn();
                    cs.MappingName = ds.Tables[0].Columns[i].ColumnName; //nome da coluna do DataTable que será ligada a fonte de dados 
                    cs.HeaderText = aInfo[i].Title; //titulo que aparecerá no cabeçalho da coluna ligada
                    cs.ReadOnly = aInfo[i].Readonly; //coluna será somente de leitura
                    cs.Width = aInfo[i].Width; //largura da coluna do grid
                    cs.NullText = aInfo[i].NullText; //texto exibido para valores nulos
                    cs.TextBox.BackColor = SystemColors.Highlight;
                    cs.TextBox.ForeColor = SystemColors.HighlightText;
                    // Each column's editing TextBox gets the mouse-down and double-click handlers,
                    // so a double click on a cell that is being edited still raises OnUpdate.
                    cs.TextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(TextBox_MouseDown);
                    cs.TextBox.DoubleClick += new System.EventHandler(TextBox_DoubleClick);
                    cs.Format = aInfo[i].Format;
                    cs.Alignment = aInfo[i].Alignment;
                    //aAlinhamento das dadas na coluna
                    ts.GridColumnStyles.Add(cs);
                }
                aGrid.TableStyles.Add(ts);
            }
            catch (Exception ex)
            {
                new LogEvents().Save(ex);
            }
        }
        #endregion

        /// <summary>
        /// Runs the designer setup, then loads the saved settings, then overwrites the designer's
        /// button captions with the texts from Constant.
        /// </summary>
        public BaseRegister()
        {
            InitializeComponent();
            _Config.Read();
            //Textos constantes da classe
            btnIncluir.Text     = Constant.Insert.Text;
            btnAlterar.Text     = Constant.Update.Text;
            btnConsultar.Text   = Constant.ToConsult.Text;
            btnCancelar.Text    = Constant.Cancel.Text;
            btnImprimir.Text    = Constant.Print.Text;
            btnSair.Text        = Constant.Close.Text;
        }

        /// <summary>
        /// The connection is stored in db and handed to the query wizard later, in InicializarTela
        /// when the form loads.
        /// </summary>
        public BaseRegister(DatabaseConnection aDatabase)
            : this()
        {
            db = aDatabase;
            _dbu = new dbUtils(db);
        }

        public BaseRegister(DatabaseConnection aDatabase, bool CaseSensitive)
            : this(aDatabase)
        {
            // Only the true case sets Normal casing on the three criterion boxes; with false they
            // keep whatever casing wzdQuery gives them.
            if (CaseSensitive)
            {
                Query.txtCriterio1.CharacterCasing = CharacterCasing.Normal;
                Query.txtCriterio2.CharacterCasing = CharacterCasing.Normal;
                Query.txtCriterio3.CharacterCasing = CharacterCasing.Normal;
            }
        }

        #region Eventos
        /// <summary>
        /// Método para o comando de incluir do form.
        /// </summary>
        public event EventHandler OnInsert;
        /// <summary>
        /// Método para o comando de alterar do form.
        /// </summary>
        public event EventHandler OnUpdate;
        /// <summary>
        /// Método para o comando de consultar
        /// </summary>
        public event EventHandler OnToConsult;
        /// <summary>
        /// Método para o comando de cancelar.
        /// </summary>
        public event EventHandler OnToCancel;
        /// <summary>
        /// Método para o comando de imprimir,
        /// </summary>
        public event EventHandler OnToPrint;
        #endregion

        #region metodos
        /// <summary>
        /// Reads aField from the row of ds that matches the grid's current row number; any failure,
        /// such as a missing table, row or column, returns an empty string.
        /// </summary>
        public string ResultField(DataSet ds, string aField)
        {
            try
            {
                return ds.Tables[0].Rows[this.GridDados.CurrentCell.RowNumber][aField].ToString();
            }
            catch
            {
                return "";
            }
        }


        /// <summary>
        /// Método para retornar o conteúdo da célula atual como uma string.
        /// </summary>
        public string ResultField()
        {
            // Passes the grid's DataMember as the column name to look up, which is "SQL" after a
            // successful Consult_Base.
            return this.ResultField(this.GridDados.DataMember, this.GridDados.CurrentCell.RowNumber);
        }
        public string ResultField(string aField)
        {
            return this.ResultField(aField, this.GridDados.CurrentCell.RowNumber);
        }
        /// <summary>
        /// Finds the column whose name equals aField and returns the grid cell at row aLine in that
        /// column, or an empty string on any exception.
        /// </summary>
        public string ResultField(string aField, int aLine)
        {
            string strResult = "";
            try
            {
                int ncolNumero = 0;
                for (int i = 0; i < ((DataSet)this.GridDados.DataSource).Tables[0].Columns.Count; i++)
                {
                    if (((DataSet)this.GridDados.DataSource).Tables[0].Columns[i].ToString() == aField)
                    {
                        // ncolNumero starts at 0 and receives the index of each match; if no
                        // column matches it stays 0 and the first column's value is returned, and
                        // if two columns share the name the indexes are added together.
                        ncolNumero += i;
                    }
                }
                strResult = this.GridDados[aLine, ncolNumero].ToString();
            }
            catch
            {
                strResult = "";
            }
            return strResult;
        }
        #endregion

        #region Método de Consulta
        /// <summary>
        /// Método de consulta, padrão a ser usado em todos os os forms
        /// </summary>
        /// <param name="aSql">A instrução SQL que será passada para o método.</param>
        public virtual void Consult_Base(string aSql)
        {
            // If the query throws, ds stays this empty DataSet, so the code below takes the
            // no-rows path.
            DataSet ds = new DataSet();
            int count = 0;
            try
            {
                ds = db.AsDataset(aSql, "SQL");
            }
            catch (Exception ex)
            {
                // CountErros is never reset by a successful query; starting from 0, the first two
                // failures only raise it to 1 and 2, and the third shows the message, logs it and
                // sets it back to 0.
                if (this.CountErros == 2)
                {
                    string msg = "Erro tentando executar a consulta.\nCritério Inválido. Favor Verificar.";
                    Msg.Information(msg);
                    this.CountErros = 0;
                    new LogEvents().Save(msg,ex);
                }
                else
                {
                    this.CountErros++;
                }
            }
           
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // The grid is disposed and replaced by a new one under pnGrid, so anything still
                // holding the old public GridDados is left with a disposed control. The new grid
                // gets only the CurrentCellChanged handler, not the DoubleClick handler wired by
                // the designer.
                GridDados.Dispose();
                GridDados = new DataGrid();
                GridDados.Parent = pnGrid;
                GridDados.CurrentCellChanged += new System.EventHandler(this.GridDados_CurrentCellChanged);
                GridDados.Dock = DockStyle.Fill;
                try
                {
                    //criando as colunas do grid e fazendo seu dimensionamento
                    ConfigGrid(ref GridDados, ref ds, ref _Info);
                }
                catch (Exception ex)
                {
                    new LogEvents().Save(ex);
                }
                // DataSource and DataMember are set after ConfigGrid so the table style named
                // "SQL" is already in place when the grid binds to that table.
                GridDados.DataSource = ds;
                GridDados.DataMember = "SQL";
                GridDados.FlatMode = true;
                count = ds.Tables[0].Rows.Count;
            }
            else
            {
                // With no rows the grid is kept and, if it was already bound, rebound to the empty
                // DataSet so old results disappear; a grid that was never bound stays unbound.
                if (this.GridDados.DataSource != null)
                {
                    this.GridDados.DataSource = ds;
                }
            }


            // count stays 0 unless rows were found, so a failed or empty query always shows the
            // no-records caption and moves focus back to the field combo.
            if (count == 1)
            {
                GridDados.CaptionText = "A consulta retornou " + count.ToString() + " registro";
                GridDados.Select();
            }
            else if (count > 1)
            {
                GridDados.CaptionText = "A consulta retornou " + count.ToString() + " registros";
                GridDados.Select();
            }
            else if (!(count > 0))
            {
                GridDados.CaptionText = "A consulta não retornou registros";
                this.Query.cbCampo1.Select();
            }

            GridDados.ReadOnly = true;
            // Saves the settings after every query, whether it returned rows or not.
            WriteRegister();
        }
        #endregion

        /// <summary>
        /// Método para sair do form de uma forma segura.
        /// </summary>
        public void Sair()
        {
            // Saves the settings before closing; Close then raises FormClosing, whose handler
            // calls WriteRegister again.
            WriteRegister();
            Close();
        }

        /// <summary>
        /// Evento de mudança do registro corrente do Grid, de Consulta.
        /// </summary>
        private void CurrentCellChanged()
        {
            // Highlights the whole current row and records the time used by TextBoxMouseDown to
            // treat a quick second click as a double click.
            GridDados.Select(GridDados.CurrentRowIndex);
            _gridMouseDownTime = DateTime.Now;
        }

        private void TextBoxMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The first click changes the current cell and records the time; if the next left
                // click lands on the cell's TextBox within SystemInformation.DoubleClickTime
                // milliseconds, the pair counts as a double click and raises OnUpdate.
                if (DateTime.Now < _gridMouseDownTime.AddMilliseconds(SystemInformation.DoubleClickTime))
                {
                    if (OnUpdate != null)
                        OnUpdate(this, new EventArgs());
                }
            }
        }

        private void TextBoxDoubleClick()
        {
            if (OnUpdate != null)
                OnUpdate(this, new EventArgs());
        }

        /// <summary>
        /// Método para configurar os campos da consulta simplificada
        /// </summary>
        public void ConfiguraCampos()
        {
            // Resets the rule combo to its first entry and copies _Info into the wizard, so _Info
            // must hold its columns before this is called.
            this.Query.cbRegra1.SelectedIndex = 0;
            Query._Info.Clear();
            for (int i = 0; i < _Info.Count; i++)
            {
                Query._Info.Add(_Info[i]);
            }
            // The wizard reports its default field index, which is used when no field was saved
            // for this form title.
            int l_campo = Query.ConfiguraCampos();
            //Lendo os parâmetros do form
            int campo = _Config.Key(this.Text + "." + Query.cbCampo1.Name, -1).ToInt();
            // Every Key call has a fallback (-1 for the indexes, "" for the criterion), so a form
            // title with no saved entries uses the defaults.
            int regra = _Config.Key(this.Text + "." + Query.cbRegra1.Name, -1).ToInt();
            string criterio = _Config.Key(this.Text + "." + Query.txtCriterio1.Name, "").ToString();

            if (campo != -1)
            {
                Query.AutoSelectCampo(campo);
            }
            else
            {
                Query.AutoSelectCampo(l_campo);
            }
            Query.cbCampo1.Select();
            Query.AutoSelectRegra(regra);
            // The rule is restored before this test on purpose: saved criterion text comes back
            // only when the restored rule is "=" or "contendo", the same condition WriteRegister
            // uses when saving it.
            if (this.Query.cbRegra1.Text == "=" || this.Query.cbRegra1.Text == "contendo")
            {
                Query.AutoSelectCriterio(criterio);
            }
            Query.txtCriterio1.Select();
        }

        /// <summary>
        /// Runs when the wizard raises OnToConsult. It builds SELECT + WHERE + ORDER BY from the
        /// first criterion and, if that gives no rows or fails, builds it again from the wizard's
        /// second criterion.
        /// </summary>
        private void Consultar(object sender, EventArgs e)
        {
            string strSql   = "";
            string s_Campo  = "";
            string tempSql  = "";
            bool flgSegundo = false;

            // The ORDER BY column is taken from the wizard's current field, and the same clause is
            // used for both passes.
            _OrderBy = " ORDER BY " + Query.ToField().Trim();

            // Chamando o Primeiro Criterio de Pesquisa
            Query.PrepareSql(ref s_Campo, false);

            // Concatenar com o Filtro Adicional
            if (!String.IsNullOrEmpty(s_Campo))
            {
                if (!String.IsNullOrEmpty(AditionalFilter))
                {
                    // For example, s_Campo "NOME = 'X'" with AditionalFilter "ATIVO = 1" gives "
                    // Where NOME = 'X' AND ATIVO = 1".
                    tempSql = " Where " + s_Campo + " AND " + AditionalFilter;

                }
                else
                {
                    tempSql = " Where " + s_Campo;
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(AditionalFilter))
                {
                    tempSql = " Where " + AditionalFilter;
                }
            
            }

            // Verificar se esta preenchido o campo de tela, ou o AditionalFilter
            if (String.IsNullOrEmpty(s_Campo) 
                && this.Query.txtCriterio1.Visible 
                && this.Query.txtCriterio1.Enabled 
                && this.Query.txtCriterio1.Text != "%")
            {
                // Stops when no criterion came back and the criterion box is visible, enabled and
                // not "%"; with "%" or a hidden or disabled box, the query runs with only
                // AditionalFilter or with no WHERE at all.
                Msg.Information("Digite um critério para a consulta!");
                return;
            }

            // Chama o SQL
            strSql = Sql + tempSql + _OrderBy;

            // Executar o SQL para ver se encontra registros.
            try
            {
                // Consult_Base handles database errors itself, so this catch mostly sees the cast
                // below. If the grid was never bound, DataSource is null, reading Tables throws,
                // and the LIKE pass runs.
                Consult_Base(strSql.Trim());
                this.GridDados.Select();
                if(((DataSet)this.GridDados.DataSource).Tables[0].Rows.Count == 0)
                {
                    flgSegundo = true;
                }
            }
            catch
            {
                flgSegundo = true;
            }

            /* 
             * VERIFICAR SE ENCONTROU REGISTROS. CASO NÃO ENCONTROU CHAMA A CONSULTA, OU 
             * SEJA, O SEGUNDO CRITERIO DO WIZARD.
             */ 
            if (flgSegundo)
            {
                // PREPARA O OUTRO WIZARD COM PESQUISA LIKE
                s_Campo = "";
                // The second call to PrepareSql passes true, and the comment above calls this the
                // LIKE search.
                Query.PrepareSql(ref s_Campo, true);
                if (!String.IsNullOrEmpty(s_Campo))
                {
                    if (!String.IsNullOrEmpty(AditionalFilter))
                    {
                        tempSql = " Where " + s_Campo + " AND " + AditionalFilter;

                    }
                    else
                    {
                        tempSql = " Where " + s_Campo;
                    }
                }
                else
                {
                    // tempSql is not cleared before this pass, so when both s_Campo and
                    // AditionalFilter are empty the clause from the first pass is kept.
                    if (!String.IsNullOrEmpty(AditionalFilter))
                    {
                        tempSql = " Where " + AditionalFilter;
                    }

                }

                // Atribuindo Outra String.
                strSql = Sql + tempSql + _OrderBy;

                // Chamando outro Método.
                try
                {
                    Consult_Base(strSql.Trim());
                    this.GridDados.Select();
                }
                catch (Exception ex)
                {
                    new LogEvents().Save(ex);
                }
            }                
        }

        /// <summary>
        /// Método para inicializar a tela com determinados parâmetros
        /// </summary>
        private void InicializarTela()
        {
            try
            {
                // The wizard gets the connection and its consult event is wired here, at Load, so
                // a connection set in db after loading never reaches the wizard.
                this.Query.db = db;
                this.Query.OnToConsult += new EventHandler(this.Consultar);
                this.Query.txtCriterio1.Select();
                // A button is enabled and shown only if its event already has a handler when the
                // form loads; handlers added later do not bring their buttons back.
                this.btnIncluir.Enabled     = this.OnInsert     != null;
                this.btnAlterar.Enabled     = this.OnUpdate     != null;
                this.btnConsultar.Enabled   = this.OnToConsult  != null;
                this.btnCancelar.Enabled    = this.OnToCancel   != null;
                this.btnImprimir.Enabled    = this.OnToPrint    != null;
                btnIncluir.Visible      = btnIncluir.Enabled;
                btnAlterar.Visible      = btnAlterar.Enabled;
                btnConsultar.Visible    = btnConsultar.Enabled;
                btnCancelar.Visible     = btnCancelar.Enabled;
                btnImprimir.Visible     = btnImprimir.Enabled;
                if (btnIncluir.Visible || btnAlterar.Visible || btnConsultar.Visible || btnImprimir.Visible || btnCancelar.Visible)
                {
                    //posição inicial dos botoes
                    int posicao = -16;
                    List<Button> lstButtons = new List<Button>();
                    lstButtons.Add(btnIncluir);
                    lstButtons.Add(btnAlterar);
                    lstButtons.Add(btnConsultar);
                    lstButtons.Add(btnCancelar);
                    lstButtons.Add(btnImprimir);
                    for (int i = 0; i <= lstButtons.Count - 1; i++)
                    {
                        if (!lstButtons[i].Visible)
                            continue;
                        posicao += lstButtons[i].Height;
                        lstButtons[i].Top = posicao;
                    }
                    btnSair.Top = posicao + btnSair.Height;
                }
            }
            catch
            {
            }
        }
        #region Eventos do form.

        private void btnSair_Click(object sender, EventArgs e)
        {
            Sair();
        }

        private void GridDados_CurrentCellChanged(object sender, EventArgs e)
        {
            CurrentCellChanged();
        }
        private void TextBox_MouseDown(object sender, MouseEventArgs e)
        {
            TextBoxMouseDown(sender, e);
        }
        #endregion

        /// <summary>
        /// Reads the key from the message's WParam, which holds the key code without modifier
        /// flags, so the key pressed with Shift or Ctrl also matches. Each matched command key
        /// returns true even when its event has no handler, so the key is consumed either way.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            //Botão F2
            Keys aKeys = (Keys)msg.WParam.ToInt32();
            if (aKeys == Constant.Insert.Key)
            {
                if (this.OnInsert != null)
                    this.OnInsert(this, new EventArgs());
                return true;
            }
            //Botão F6
            if (aKeys == Constant.Update.Key)
            {
                if (this.OnUpdate != null)
                    this.OnUpdate(this, new EventArgs());
                return true;
            }
            //Botão F9
            if (aKeys == Constant.ToConsult.Key)
            {
                if (this.OnToConsult != null)
                    this.OnToConsult(this, new EventArgs());
                return true;
            }
            //Botão F4
            if (aKeys == Constant.Cancel.Key)
            {
                if (this.OnToCancel != null)
                    this.OnToCancel(this, new EventArgs());
                return true;
            }
            //Botão F11
            if (aKeys == Constant.Print.Key)
            {
                if (this.OnToPrint != null)
                    this.OnToPrint(this, new EventArgs());
                return true;
            }
            //Botão Esc
            if (aKeys == Constant.Close.Key)
            {
                btnSair_Click(this, new EventArgs());
                return true;
            }
            //Consulta Simplificada.
            if (aKeys == Constant.Query.Key)
            {
                // Runs the wizard's consult and, if that left rows in the grid, highlights the
                // first row.
                this.Query.ToConsult();
                if (this.GridDados.DataSource != null)
                {
                    if (((DataSet)GridDados.DataSource).Tables.Count > 0 && ((DataSet)GridDados.DataSource).Tables[0].Rows.Count > 0)
                    {
                        GridDados.Select(0);
                    }

                }
                return true;
            }
            // Enter raises OnUpdate only when focus is inside the grid and does not return, so it
            // still goes on to base.ProcessCmdKey for normal handling.
            if (aKeys == Keys.Enter)
            {
                
                if (this.GridDados.ContainsFocus)
                {
                    if (this.OnUpdate != null)
                        this.OnUpdate(this, new EventArgs());
                }
            }
            //Botão F8 seleciona o campo da consulta
            if (aKeys == Keys.F8)
            {
                Query.cbCampo1.Select();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        private void TextBox_DoubleClick(object sender, EventArgs e)
        {
            TextBoxDoubleClick();
        }

        /// <summary>
        /// Records the time of a double click on the grid itself, so a left click on the cell
        /// TextBox soon after still raises OnUpdate.
        /// </summary>
        private void GridDados_DoubleClick(object sender, EventArgs e)
        {
            _gridMouseDownTime = DateTime.Now;
        }

        private void BaseRegister_Load(object sender, EventArgs e)
        {
            //Inicializar a tela.
            InicializarTela();
        }

        /// <summary>
        /// Every way of closing runs through here, so the settings are saved even when the form is
        /// closed from the title bar.
        /// </summary>
        private void BaseRegister_FormClosing(object sender, FormClosingEventArgs e)
        {
            WriteRegister();
        }

    }
}
