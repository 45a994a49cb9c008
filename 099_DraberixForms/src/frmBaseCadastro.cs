/*
 * Runs a generic search-and-register window. A field combo, a criterion box and a match rule are
 * turned into SQL by SearchBaseCadastro, and the result fills dgMain; a context menu of typed
 * comparison rules can run new filters or chain them onto the last query. Buttons and global
 * hotkeys on painelBase open the configured form (objConfig.ObjForm) for insert or update, passing
 * the selected row's central-object value, then re-run the search. Recent criteria and window
 * options persist in RegQuery.xml in the startup folder. A background thread polls the current row
 * and marshals statistics report rendering back to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Draberix.Params;
using Draberix.Database;
using Draberix.Functions;
using Draberix.Class;
using Draberix.Models;
using Draberix.Dialog;
using Draberix.Forms.Properties;
using Draberix.Controls;
using Draberix.Log_Events;

namespace Draberix.Forms
{
    public partial class frmBaseCadastro : Form
    {
        #region VARIAVEIS
        /// <summary>
        /// Toggled by controlaPainelEstatisticas. Starting false means the first call, made in
        /// preparaComponentes, collapses the statistics panel to its 25-pixel header and flips this
        /// to true.
        /// </summary>
        private bool hidePanel = false;
        /// <summary>
        /// Set once in the constructor. It gates both building the report tabs on load and
        /// rendering a report whenever the selected row changes.
        /// </summary>
        private bool exibePainelEst = false;
        private bool exibePainelAux = true;
        /// <summary>
        /// Holds the SQL built by the most recent search, whatever its path. The export menu item
        /// hands this same string to AdoWebReport.
        /// </summary>
        private string sqlPesquisa;
        /// <summary>
        /// Holds the type of the field last chosen through the comparison menu (set in
        /// formataMenuStrip). Validation and date conversion read it, so textbox and command
        /// searches see whatever type that menu left behind.
        /// </summary>
        private enmDraberixTypeColumn tipoColuna = new enmDraberixTypeColumn();
        private Draberix.Database.DatabaseConnection db;
        /// <summary>
        /// Holds the worker running verificaLinhas. It is created and started on Load and aborted
        /// when the form deactivates.
        /// </summary>
        private Thread processo;
        private ConfigBaseCadastro objConfig;
        private Draberix.Params.Param param;
        /// <summary>
        /// Holds the global hotkeys, registered on Activated and unregistered on Deactivate. Its
        /// contents depend on constructor order: setarAtalhos replaces the list with button
        /// shortcuts, then adicionaAtalhosDefault appends ShiftIns.
        /// </summary>
        private List<DraberixHotKey> listaAtalhos = new List<DraberixHotKey>();
        /// <summary>
        /// Collects the " AND column criterion" fragments added by chained context-menu searches.
        /// setUltimaPesquisa clears it whenever a fresh query becomes the base.
        /// </summary>
        private string stingSqlConcatenada = "";
        private bool mostrarInativos = true;
        private bool diferenciarMaiuscMinusc = false;
        private bool concatenarPesquisaAuxiliar = false;
        private DateTime timerExibeRelatorio = DateTime.Now;
        /// <summary>
        /// Index in ListaCampos of the first field flagged IsCentralObject, and therefore also its
        /// grid column. It stays -1 when no field is flagged.
        /// </summary>
        private int _IdxCentralObject = -1;
        /// <summary>
        /// Index in ListaCampos of the field the open comparison menu filters on.
        /// </summary>
        private int idxCampoPesquisa = -1;
        /// <summary>
        /// Value of the central-object column in the current row, captured by setCentralObject. It
        /// is passed to the edit form, to statistics reports and to the follow-up search after
        /// editing.
        /// </summary>
        private object CentralObject;
        private delegate void PreenchePainelEstatisticas();
        /// <summary>
        /// Time of the last DoubleClick or current-cell change. mouseDown compares against it to
        /// turn a quick following left press into an edit.
        /// </summary>
        private DateTime dataClick = DateTime.Now;
        #endregion

        #region CONSTRUTOR
        /// <summary>
        /// Order matters here: controls must exist before buttons are added, and adicionarBotoes
        /// rebuilds listaAtalhos before adicionaAtalhosDefault appends to it. setIdxCentralObject
        /// and setItensCtxAuxiliar read objConfig, so a null config leaves their work undone inside
        /// their catch blocks.
        /// </summary>
        public frmBaseCadastro(DatabaseConnection dbConnection, string oTextoTela, ConfigBaseCadastro ConfigBaseCadastro, bool exibePainelAuxiliar, bool exibeEstatisticas)
        {
            InitializeComponent();
            this.Text = oTextoTela;
            db = dbConnection;
            objConfig = ConfigBaseCadastro;
            exibePainelAux = exibePainelAuxiliar;
            btnEstatistica.Visible = exibeEstatisticas;
            exibePainelEst = exibeEstatisticas;
            adicionarBotoes();
            setIdxCentralObject();
            adicionaAtalhosDefault();
            setItensCtxAuxiliar();

            //Eventos
            dgMain.HandlerDuploClique += new EventHandler(open2Edit);
            // The grid's own double-click and mouse-down hooks both lead to editing: one directly,
            // the other through the timing check in mouseDown.
            dgMain.HandlerMouseDown += new MouseEventHandler(mouseDown);
        }
		#region PROPRIEDADES
        public bool ExibePainelAux
        {
            get { return exibePainelAux; }
            set { exibePainelAux = value; }
        }
        /// <summary>
        /// These flags mirror the checkboxes through their CheckedChanged handlers.
        /// setParametrosPesquisa pushes them into SearchBaseCadastro only when a textbox search
        /// runs.
        /// </summary>
        public bool MostrarInativos
        {
            get { return mostrarInativos; }
            set { mostrarInativos = value; }
        }
        public bool DiferenciarMaiuscMinusc {
            get { return diferenciarMaiuscMinusc; }
            set { diferenciarMaiuscMinusc = value; }
        }
        public bool ConcatenarPesquisaAuxiliar
        {
            get { return concatenarPesquisaAuxiliar; }
            set { concatenarPesquisaAuxiliar = value; }
        }
        #endregion

		#region METODOS
        /// <summary>
        /// Adds ShiftIns, which opens the comparison menu for the grid's current column.
        /// </summary>
        private void adicionaAtalhosDefault()
        {
            try
            {
                listaAtalhos.Add(new DraberixHotKey());
                listaAtalhos[listaAtalhos.Count - 1].Atalho = Shortcut.ShiftIns;
                listaAtalhos[listaAtalhos.Count - 1].Pressed += new EventHandler(mostraMenuContextoPesquisa);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Rebuilds the hotkey list from scratch, with one entry per painelBase button whose Atalho
        /// is not Shortcut.None (zero). Each entry is wired to that button's handler, so the exit
        /// button, added with Shortcut.None, gets no hotkey.
        /// </summary>
        private void setarAtalhos()
        {
            try
            {
                listaAtalhos = new List<DraberixHotKey>();
                for (int i = 0; i < painelBase.Botoes.Count; i++)
                {
                    if (painelBase.Botoes[i].Atalho != 0)
                    {
                        listaAtalhos.Add(new DraberixHotKey());
                        listaAtalhos[listaAtalhos.Count - 1].Atalho = painelBase.Botoes[i].Atalho;
                        listaAtalhos[listaAtalhos.Count - 1].Pressed += painelBase.Botoes[i].PonteiroDaFuncao;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Called from Load before leUltimasConfig. It fills the field combo, collapses the
        /// statistics panel, builds the grid columns and loads recent criteria, then defaults the
        /// rule to Contendo; the saved config read afterwards may override those choices.
        /// </summary>
        private void preparaComponentes()
        {
            try
            {
                pnlAuxiliar.Visible = exibePainelAux;
                preencheComboCampos();
                controlaPainelEstatisticas();
                preparaColunasGrid();
                preencheComboUltimosCriterio();
                rbtContendo.Checked = true;
                cmbCriterio.Select();
                direcionaFoco();

                if (exibePainelEst)
                {
                    montaPaineisEstatisica();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Focuses the first grid row when any rows are visible, otherwise the criterion combo.
        /// </summary>
        private void direcionaFoco()
        {
            try
            {
                if (dgMain.VisibleRowCount > 0)
                { dgMain.Select(0); }
                else
                {
                    cmbCriterio.Select();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Keeps up to ten unique criteria, most recent first. Example: stored "b ,a" is read as
        /// ["b ", "a"] and trimmed to ["b","a"]; new "c" is inserted to give ["c","b","a"], which
        /// is saved as "c ,b ,a ". A criterion that is already stored returns early, so its
        /// position is not moved forward.
        /// </summary>
        private void gravaUltimosCriterios(string oCriterio)
        {
            try
            {
                oCriterio = oCriterio.Trim();
                List<string> lstCriterio = leUltimosCriterios();

                for (int i = 0; i < lstCriterio.Count; i++)
                {
                    lstCriterio[i] = lstCriterio[i].Trim();
                    if (lstCriterio[i] == oCriterio) { return; }
                }

                lstCriterio.Insert(0, oCriterio);
                // At most one item needs removing, because the list held no more than ten before
                // the insert.
                if (lstCriterio.Count > 10) { lstCriterio.RemoveAt(lstCriterio.Count - 1); }
                string strCriterios = "";
                for (int i = 0; i < lstCriterio.Count; i++)
                {
                    strCriterios += lstCriterio[i] + " ,";
                }
                // Drops only the trailing comma. The space before it stays, and the Trim in the
                // loop above removes it when comparing.
                if (strCriterios.EndsWith(",")) { strCriterios = strCriterios.Remove(strCriterios.Length - 1); }

                // Each call builds a new Param on the file, so the key is edited against what is
                // on disk and saved immediately.
                param = new Param(Application.StartupPath + "\\RegQuery.xml");
                param.EditKey("UltimosCriterios", strCriterios);
                param.Save();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Saves six underscore-separated fields: field index, rule, window state (MAX, MIN or
        /// empty), then the three flags as rendered by ConvertValue.ToString. leUltimasConfig reads
        /// them back by position 0 to 5, so the order here must stay matched.
        /// </summary>
        private void gravaUltimasConfig()
        {
            try
            {
                string campo = cmbCampos.SelectedIndex.ToString();
                string criterio = (rbtContendo.Checked) ? "CONTENDO" : "IGUAL";
                string windowState = "";
                switch (this.WindowState)
                {
                    case FormWindowState.Maximized: windowState = "MAX"; break;
                    case FormWindowState.Minimized: windowState = "MIN"; break;
                    case FormWindowState.Normal: windowState = ""; break;
                }
                string config = campo + "_" + criterio + "_" + windowState + "_" + 
                    ConvertValue.ToString(MostrarInativos) + "_" + ConvertValue.ToString(diferenciarMaiuscMinusc)+
                    "_"+ConvertValue.ToString(concatenarPesquisaAuxiliar);
                param = new Param(Application.StartupPath + "\\RegQuery.xml");
                param.EditKey("UltimasConfig", config);
                param.Save();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Reapplies the saved fields by position. Setting the checkboxes fires their
        /// CheckedChanged handlers, which update the matching properties. If the rule text is
        /// neither CONTENDO nor IGUAL, both radio buttons end up unchecked. Any failure, such as an
        /// index beyond the combo items or fewer than six parts, jumps to the catch and leaves the
        /// remaining settings as they were.
        /// </summary>
        private void leUltimasConfig()
        {
            try
            {
                param = new Param(Application.StartupPath + "\\RegQuery.xml");
                string strTemp = ConvertValue.ToString(param.Key("UltimasConfig"));
                string[] arrValores;
                if (strTemp != "" && strTemp.IndexOf("_") != -1)
                {
                    arrValores = strTemp.Split('_');
                    if (arrValores != null && arrValores.Length > 0)
                    {
                        cmbCampos.SelectedIndex = ConvertValue.ToInt(arrValores[0]);
                        rbtContendo.Checked = (arrValores[1] == "CONTENDO") ? true : false;
                        rbtIgual.Checked = (arrValores[1] == "IGUAL") ? true : false;

                        switch (arrValores[2])
                        {
                            case "MAX":
                                this.WindowState = FormWindowState.Maximized;
                                break;
                            case "MIN":
                                this.WindowState = FormWindowState.Minimized;
                                break;
                            case "":
                                this.WindowState = FormWindowState.Normal;
                                break;
                        }

                        chkMostrarInativos.Checked = ConvertValue.ToBool(arrValores[3]);
                        chkDiferenciar.Checked = ConvertValue.ToBool(arrValores[4]);
                        chkConcatenar.Checked = ConvertValue.ToBool(arrValores[5]);
                    }
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Splits on commas without trimming, so entries keep the space left by the " ," separator.
        /// Text with no comma becomes a single entry. A missing key or file yields an empty list.
        /// </summary>
        private List<string> leUltimosCriterios()
        {
            List<string> ultimos = new List<string>();
            try
            {
                param = new Param(Application.StartupPath + "\\RegQuery.xml");
                string strCriterios = ConvertValue.ToString(param.Key("UltimosCriterios"));

                if (strCriterios != "")
                {
                    if (strCriterios.IndexOf(",") != -1)
                    {
                        string[] str = strCriterios.Split(',');
                        foreach (string st in str)
                        {
                            ultimos.Add(st);
                        }
                    }
                    else
                    { ultimos.Add(strCriterios); }
                }

            }
            catch
            {
            }
            return ultimos;
        }
        /// <summary>
        /// Each item pairs the screen label with the database column. pesquisaPeloTextBox casts
        /// SelectedItem back to DadosCampos to read the column name, and the first field is
        /// preselected.
        /// </summary>
        private void preencheComboCampos()
        {
            try
            {
                if (objConfig != null && objConfig.ListaCampos.Count > 0)
                {
                    for (int i = 0; i < objConfig.ListaCampos.Count; i++)
                    {
                        cmbCampos.Items.Add(new DadosCampos(objConfig.ListaCampos[i].DescricaoTela, objConfig.ListaCampos[i].DescricaoBanco));
                    }
                    cmbCampos.SelectedIndex = 0;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Replaces the combo items only when something is stored, so an empty history leaves the
        /// current items in place.
        /// </summary>
        private void preencheComboUltimosCriterio()
        {
            try
            {
                List<string> str = leUltimosCriterios();
                if (str.Count > 0)
                {
                    cmbCriterio.Items.Clear();

                    for (int i = 0; i < str.Count; i++)
                    {
                        cmbCriterio.Items.Add(str[i]);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Shows every comparison, then hides those that do not suit the field type. Date, datetime
        /// and time fields lose contains, starts-with and ends-with; numeric, integer and code
        /// fields also lose between; text and status fields lose the ordering comparisons and
        /// between. For example, a "DATE" field keeps equal, different, the four ordering
        /// comparisons and between.
        /// </summary>
        private void formataMenuStrip(int idx)
        {
            try
            {
                idxCampoPesquisa = idx;
                habilitaTodosItensPesqAux();
                tipoColuna = defineTipoColuna(objConfig.ListaCampos[idx].Tipo);

                if (tipoColuna == enmDraberixTypeColumn.DATE || tipoColuna == enmDraberixTypeColumn.DATETIME || tipoColuna == enmDraberixTypeColumn.TIME)
                {
                    cONTEMToolStripMenuItem.Visible = false;
                    iNCIACOMToolStripMenuItem.Visible = false;
                    tERMINACOMToolStripMenuItem.Visible = false;
                }
                else if (tipoColuna == enmDraberixTypeColumn.NUMERIC || tipoColuna == enmDraberixTypeColumn.INTEGER || tipoColuna == enmDraberixTypeColumn.COD)
                {
                    eSTAENTREToolStripMenuItem.Visible = false;
                    cONTEMToolStripMenuItem.Visible = false;
                    iNCIACOMToolStripMenuItem.Visible = false;
                    tERMINACOMToolStripMenuItem.Visible = false;
                }
                else if (tipoColuna == enmDraberixTypeColumn.NORMAL || tipoColuna == enmDraberixTypeColumn.STATUS)
                {
                    eMAIORQUEToolStripMenuItem.Visible = false;
                    eMENORQUEToolStripMenuItem.Visible = false;
                    eSTAENTREToolStripMenuItem.Visible = false;
                    eMaiorOuIgual.Visible = false;
                    eMenorOuIgual.Visible = false;
                }
            }
            catch
            {
            }
        }
        private void habilitaTodosItensPesqAux()
        {
            try
            {
                eIgualAtoolStripMenuItem1.Visible = true;
                eDIFERENTEDEToolStripMenuItem.Visible = true;
                eMAIORQUEToolStripMenuItem.Visible = true;
                eMENORQUEToolStripMenuItem.Visible = true;
                cONTEMToolStripMenuItem.Visible = true;
                iNCIACOMToolStripMenuItem.Visible = true;
                tERMINACOMToolStripMenuItem.Visible = true;
                eSTAENTREToolStripMenuItem.Visible = true;
                eMaiorOuIgual.Visible = true;
                eMenorOuIgual.Visible = true;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Buttons appear as insert, edit, the custom buttons from ObjForm.ListaBotoes, then exit.
        /// setarAtalhos runs last so that every button's shortcut is collected.
        /// </summary>
        private void adicionarBotoes()
        {
            try
            {
                painelBase.AddBotao("INSERIR F2", "btnInserir", new EventHandler(open2Insert), Properties.Resources.addpeq, Shortcut.F2);
                painelBase.AddBotao("EDITAR F6 ", "btnEditar", new EventHandler(open2Edit), Properties.Resources.editar, Shortcut.F6);

                adicionaBotoesPersonalizados();

                painelBase.AddBotao("SAIR ESC", "btnSair", new EventHandler(sair), Properties.Resources.exit, Shortcut.None);
                setarAtalhos();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Copies each configured button's text, name, handler, image and shortcut onto painelBase.
        /// </summary>
        private void adicionaBotoesPersonalizados()
        {
            try
            {
                if (objConfig.ObjForm.ListaBotoes.Count > 0)
                {
                    for (int i = 0; i < objConfig.ObjForm.ListaBotoes.Count; i++)
                    {
                        painelBase.AddBotao(
                            objConfig.ObjForm.ListaBotoes[i].Text,
                            objConfig.ObjForm.ListaBotoes[i].Name,
                            objConfig.ObjForm.ListaBotoes[i].PonteiroDaFuncao,
                            objConfig.ObjForm.ListaBotoes[i].Image,
                            objConfig.ObjForm.ListaBotoes[i].Atalho
                            );
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Adds one submenu item per field under the auxiliary search entry. All items share one
        /// click handler, which finds the field again by the item's text.
        /// </summary>
        private void setItensCtxAuxiliar()
        {
            try
            {
                ToolStripMenuItem[] mItens = new ToolStripMenuItem[objConfig.ListaCampos.Count];

                for (int i = 0; i < objConfig.ListaCampos.Count; i++)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Name = objConfig.ListaCampos[i].DescricaoTela + "MenuItem";
                    item.Size = new System.Drawing.Size(136, 22);
                    item.Text = objConfig.ListaCampos[i].DescricaoTela;
                    item.Click += new System.EventHandler(this.itemCtxAuxiliar_Click);

                    mItens[i] = item;
                }
                consultaAuxiliarToolStripMenuItem.DropDownItems.AddRange(mItens);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Needs a selected row. ToolStripItem.ToString returns the item's Text, so the first field
        /// whose DescricaoTela matches is chosen. The grid's context menu is then swapped to the
        /// comparison menu; ctxMenuPesquisa_Closed and pesquisaPeloMenuContexto swap it back.
        /// </summary>
        private void itemCtxAuxiliar_Click(Object Sender, EventArgs e)
        {
            try
            {
                if (dgMain.CurrentRowIndex == -1)
                {
                    return;
                }
                int idx = objConfig.ListaCampos.FindIndex(delegate(Campos c) { return Sender.ToString() == c.DescricaoTela; });

                formataMenuStrip(idx);
                dgMain.ContextMenuStrip = ctxMenuPesquisa;
                dgMain.ContextMenuStrip.Focus();
                dgMain.ContextMenuStrip.Select();
                dgMain.ContextMenuStrip.Show(Cursor.Position.X, Cursor.Position.Y);
            }
            catch
            {
            }
        }
        #endregion

		#region LOGICA
        /// <summary>
        /// Intercepts form-level keys: F7 searches, F8 focuses the criterion combo and Escape
        /// closes the form. Enter opens the edit form only while the grid has focus; anywhere else
        /// it gets normal processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Takes the key from WParam rather than keyData, so modifier keys are not part of the
            // match; Shift+F7, for example, still searches.
            Keys key = (Keys)(int)msg.WParam;
            switch (key)
            {
                case Keys.F7:
                    pesquisaPeloTextBox();
                    return true;
                case Keys.F8:
                    cmbCriterio.Select();
                    return true;
                case Keys.Escape:
                    sair(this, EventArgs.Empty);
                    return true;
                case Keys.Enter:
                    if (dgMain.ContainsFocus)
                    {
                        open2Edit(this, EventArgs.Empty);
                    }
                    else
                    {
                      return  base.ProcessCmdKey(ref msg, keyData);
                    }
                    break;
                default: return base.ProcessCmdKey(ref msg, keyData);
            }
            return true;
        }
        /// <summary>
        /// Public entry point, also used after insert and edit. It always filters on the
        /// central-object column, whatever the field combo shows, and validates and converts
        /// criteria using the tipoColuna left by the comparison menu.
        /// </summary>
        public void pesquisaPorComando(enmRegraPesquisa regra, String criterio1, String criterio2)
        {
            try
            {
                if (!validacaoPesquisa(regra, criterio1, criterio2))
                {
                    return;
                }
                transformaCriterioEmData(ref criterio1, ref criterio2);
                string oCampo = objConfig.ListaCampos[_IdxCentralObject].DescricaoBanco;
                sqlPesquisa = SearchBaseCadastro.montaSqlPesquisa(formataCamposSql(), oCampo, objConfig.NomeTabela, regra, criterio1, criterio2, "", objConfig.Sql);
                preencheGrid(sqlPesquisa);
            }
            catch
            {
            }
        }
        private void pesquisaPeloTextBox()
        {
            pesquisaPeloTextBox("");
        }
        /// <summary>
        /// Builds a query from the selected field, the rule (Contendo gives CONTEM, otherwise
        /// IGUAL) and the trimmed criterion. validacaoPesquisa is not called here, so an empty
        /// criterion is searched as given. The result becomes the new base for chained filters, and
        /// the criterion is stored in the history.
        /// </summary>
        private void pesquisaPeloTextBox(string orderBy)
        {
            try
            {
                enmRegraPesquisa oRegra = (rbtContendo.Checked) ? enmRegraPesquisa.CONTEM : enmRegraPesquisa.IGUAL;
                string oCampo = ((DadosCampos)cmbCampos.SelectedItem).DescricaoBanco;
                string oCriterio1 = cmbCriterio.Text.Trim();
                // Pushes the checkbox flags into SearchBaseCadastro's static settings before the
                // SQL is built.
                setParametrosPesquisa();
                sqlPesquisa = SearchBaseCadastro.montaSqlPesquisa(formataCamposSql(), oCampo, objConfig.NomeTabela, oRegra, oCriterio1, "", "", objConfig.Sql);
                preencheGrid(sqlPesquisa);
                setUltimaPesquisa(sqlPesquisa);
                gravaUltimosCriterios(cmbCriterio.Text);
                preencheComboUltimosCriterio();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs a comparison from the context menu on field idxCampoPesquisa. With concatenation
        /// off, it builds a fresh query that becomes the new base. With it on, it cuts
        /// objConfig.UltimaSql at "ORDER BY", appends the collected filter fragments and reattaches
        /// the ordering. Example: "SELECT .. WHERE x ORDER BY y" with one new filter becomes
        /// "SELECT .. WHERE x AND col... ORDER BY y".
        /// </summary>
        private void pesquisaPeloMenuContexto(enmRegraPesquisa regra, String criterio1, String criterio2)
        {
            try
            {
                if (!validacaoPesquisa(regra, criterio1, criterio2))
                {
                    return;
                }
                transformaCriterioEmData(ref criterio1, ref criterio2);
                string oCampo = objConfig.ListaCampos[idxCampoPesquisa].DescricaoBanco;

                if (ConcatenarPesquisaAuxiliar)
                {
                    int idxOrderBy = objConfig.UltimaSql.IndexOf("ORDER BY");
                    string orderBy = objConfig.UltimaSql.Substring(idxOrderBy);
                    string sqlSemOrderBy = objConfig.UltimaSql.Remove(idxOrderBy);
                    sqlPesquisa = concatenaStringSql(sqlSemOrderBy, regra, criterio1, criterio2);
                    sqlPesquisa = sqlPesquisa + " "+orderBy;
                    objConfig.UltimaSql = sqlPesquisa;
                }
                else
                {
                    sqlPesquisa = SearchBaseCadastro.montaSqlPesquisa(formataCamposSql(), oCampo, objConfig.NomeTabela, regra, criterio1, criterio2, "", objConfig.Sql);
                    setUltimaPesquisa(sqlPesquisa);
                }
                
                preencheGrid(sqlPesquisa);
                // Hides the comparison menu and restores the grid's normal context menu.
                dgMain.ContextMenuStrip.Visible = false;
                dgMain.ContextMenuStrip = ctxAuxiliar;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Appends the new condition to stingSqlConcatenada and returns aSql followed by the whole
        /// collected string. On error it returns an empty string.
        /// </summary>
        private string concatenaStringSql(string aSql,enmRegraPesquisa regra, String criterio1, String criterio2)
        {
            try
            {
                stingSqlConcatenada += " AND " + objConfig.ListaCampos[idxCampoPesquisa].DescricaoBanco + SearchBaseCadastro.defineCriterio(regra, criterio1, criterio2);
                return aSql += stingSqlConcatenada;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Joins the database column names into a select list. Example: ["ID","NOME"] builds "ID
        /// ,NOME ,", and removing the trailing comma gives "ID ,NOME ". No fields give "".
        /// </summary>
        private string formataCamposSql()
        {
            try
            {
                string strCampos = "";
                for (int i = 0; i < objConfig.ListaCampos.Count; i++)
                {
                    strCampos += objConfig.ListaCampos[i].DescricaoBanco + " ,";
                }
                if (strCampos.EndsWith(",")) { strCampos = strCampos.Remove(strCampos.Length - 1); }
                return strCampos;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// For date, datetime and time columns, rewrites the criteria as the database's date
        /// literals through db.getDbDateValue. The second criterion is converted only when it is
        /// non-empty, as it is for ENTRE. Other types pass through unchanged.
        /// </summary>
        private void transformaCriterioEmData(ref string criterio1, ref string criterio2)
        {
            try
            {
                if (tipoColuna == enmDraberixTypeColumn.DATE)
                {
                    criterio1 = db.getDbDateValue(enmTypeDateField.Date, ConvertValue.ToDateTime(criterio1));
                    if (criterio2 != "") { criterio2 = db.getDbDateValue(enmTypeDateField.Date, ConvertValue.ToDateTime(criterio2)); }
                }

                else if (tipoColuna == enmDraberixTypeColumn.DATETIME)
                {
                    criterio1 = db.getDbDateValue(enmTypeDateField.DateTime, ConvertValue.ToDateTime(criterio1));
                    if (criterio2 != "") { criterio2 = db.getDbDateValue(enmTypeDateField.DateTime, ConvertValue.ToDateTime(criterio2)); }
                }

                else if (tipoColuna == enmDraberixTypeColumn.TIME)
                {
                    criterio1 = db.getDbDateValue(enmTypeDateField.Time, ConvertValue.ToDateTime(criterio1));
                    if (criterio2 != "") { criterio2 = db.getDbDateValue(enmTypeDateField.Time, ConvertValue.ToDateTime(criterio2)); }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Shows a message and returns false at the first failed rule. The criterion must be
        /// non-empty, ENTRE needs a second value, and DATE, TIME, DATETIME and NUMERIC values must
        /// parse in their format. Only DATE checks the second value of a range, and INTEGER and COD
        /// get no format check. An exception skips the remaining checks and returns true.
        /// </summary>
        private bool validacaoPesquisa(enmRegraPesquisa aRegra, String oCriterio1, String oCriterio2)
        {
            try
            {
                if (oCriterio1 == "")
                {
                    Msg.Information("Por favor, informe um critério para a pesquisa!");
                    return false;
                }
                if (oCriterio2 == "" && aRegra == enmRegraPesquisa.ENTRE)
                {
                    Msg.Information("Por favor, informe os critérios para a pesquisa!");
                    return false;
                }
                if (tipoColuna == enmDraberixTypeColumn.DATE && aRegra == enmRegraPesquisa.ENTRE)
                {
                    if (!Utils.isValidDate(oCriterio1) || !Utils.isValidDate(oCriterio2))
                    {
                        Msg.Information("Por favor, informe uma data válida!\n(dd/MM/aaaa)");
                        return false;
                    }
                }
                if (tipoColuna == enmDraberixTypeColumn.DATE)
                {
                    if (!Utils.isValidDate(oCriterio1))
                    {
                        Msg.Information("Por favor, informe uma data válida!\n(dd/MM/aaaa)");
                        return false;
                    }
                }
                if (tipoColuna == enmDraberixTypeColumn.TIME)
                {
                    if (!Utils.isValidTime(oCriterio1))
                    {
                        Msg.Information("Por favor, informe uma hora válida!\n(HH:mm)");
                        return false;
                    }
                }
                if (tipoColuna == enmDraberixTypeColumn.DATETIME)
                {
                    if (!Utils.isValidDateTime(oCriterio1))
                    {
                        Msg.Information("Por favor, informe uma Data/hora válida!\n(dd/MM/aaaa HH:mm)");
                        return false;
                    }
                }
                if (tipoColuna == enmDraberixTypeColumn.NUMERIC)
                {
                    if (!Utils.isValidDecimal(oCriterio1))
                    {
                        Msg.Information("Por favor, informe valor válido!");
                        return false;
                    }
                }

            }
            catch
            {
            }
            return true;
        }
        /// <summary>
        /// Handler for the ShiftIns hotkey. It uses the current cell's column number as the field
        /// index, which holds because preparaColunasGrid adds columns in ListaCampos order.
        /// </summary>
        private void mostraMenuContextoPesquisa(object sender, EventArgs e)
        {
            try
            {
                if (dgMain.CurrentRowIndex == -1)
                {
                    return;
                }
                formataMenuStrip(dgMain.CurrentCell.ColumnNumber);
                dgMain.ContextMenuStrip = ctxMenuPesquisa;
                dgMain.ContextMenuStrip.Focus();
                dgMain.ContextMenuStrip.Select();
                dgMain.ContextMenuStrip.Show(Cursor.Position.X, Cursor.Position.Y);
            }
            catch
            {
            }
        }
        private void setParametrosPesquisa()
        {
            try
            {
                SearchBaseCadastro.DiferenciaMaiuscMinusc = DiferenciarMaiuscMinusc;
                SearchBaseCadastro.MostraInativo = MostrarInativos;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Records sqlPesquisa, rather than the argument, as the base for chained filters and
        /// clears the collected fragments. Every caller passes that same field.
        /// </summary>
        private void setUltimaPesquisa(string sql)
        {
            try
            {
                objConfig.UltimaSql = sqlPesquisa;
                stingSqlConcatenada = "";
            }
            catch
            {
            }
        }
        /// <summary>
        /// Creates one tab per .awr file in Reports\Estatistica, named after the file without its
        /// extension. mostraEstatisticas rebuilds the path from the selected tab's Name; for
        /// example, "Vendas.awr" gives tab "Vendas" and then "...\Estatistica\Vendas.awr" again.
        /// </summary>
        private void montaPaineisEstatisica()
        {
            try
            {
                string path = Application.StartupPath + "\\Reports\\Estatistica";
                if (Directory.Exists(path))
                {
                    DirectoryInfo dir = new DirectoryInfo(path);
                    FileInfo[] fi;
                    fi = dir.GetFiles("*.awr");
                    for (int i = 0; i < fi.Length; i++)
                    {
                        string name = fi[i].Name;
                        name = name.Replace(".awr", "");
                        name = name.Trim();
                        pnlEstatisticas.FillAba(name);
                    }
                    pnlEstatisticas.montaAbas();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Switches panel4 between 250 pixels (expanded, down arrow) and 25 pixels (header only, up
        /// arrow).
        /// </summary>
        private void controlaPainelEstatisticas()
        {
            try
            {
                if (hidePanel)
                {
                    panel4.Height = 250;
                    hidePanel = false;
                    btnEstatistica.Image = Properties.Resources.down;
                }
                else
                {
                    panel4.Height = 25;
                    hidePanel = true;
                    btnEstatistica.Image = Properties.Resources.up;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs on the worker thread. Every two seconds it compares the grid's current row with the
        /// last one seen; on a change it queues mostraEstatisticas with BeginInvoke, so report
        /// rendering runs on the UI thread. The loop only ends when the thread is aborted, and the
        /// catch absorbs that.
        /// </summary>
        private void verificaLinhas()
        {
            try
            {
                int linha = -1;
                while (true)
                {
                    Thread.Sleep(2000);
                    if (dgMain.CurrentRowIndex != linha)
                    {
                        PreenchePainelEstatisticas pt = new PreenchePainelEstatisticas(mostraEstatisticas);
                        linha = dgMain.CurrentRowIndex;
                        this.BeginInvoke(pt);
                        timerExibeRelatorio = DateTime.Now;

                    }
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Captures the current row's central value and runs the selected tab's report with that
        /// value plus " OUT:OFF" as its argument text. The returned HTML becomes that tab's browser
        /// content. With no row selected, CentralObject can be null and the catch ends the call.
        /// </summary>
        private void mostraEstatisticas()
        {
            try
            {
                if (exibePainelEst)
                {
                    setCentralObject();
                    string path = Application.StartupPath + "\\Reports\\Estatistica\\" + pnlEstatisticas.SelectedTab.Name + ".awr";
                    string strReport = AdoWebReport.ExecuteReport(this.Handle, path, (CentralObject.ToString() + " OUT:OFF"));
                    int index = pnlEstatisticas.SelectedIndex;
                    pnlEstatisticas.paginas[index].Browser.DocumentText = strReport;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Adds one grid column per field, in ListaCampos order, so that grid column i corresponds
        /// to field i.
        /// </summary>
        private void preparaColunasGrid()
        {
            try
            {
                if (objConfig.ListaCampos.Count > 0)
                {
                    for (int i = 0; i < objConfig.ListaCampos.Count; i++)
                    {
                        dgMain.AddColumn(
                            objConfig.ListaCampos[i].DescricaoTela,
                            defineTipoColuna(objConfig.ListaCampos[i].Tipo),
                            objConfig.ListaCampos[i].DescricaoBanco
                            );
                    }
                }
            }
            catch
            {
                // This is the only catch in the file that reports its failure to the user.
                Msg.Error("Ocorreu um erro e não foi possível montar a grid de pesquisa!");
            }
        }
        /// <summary>
        /// Paired with dataClick. A left press within the system double-click time after the last
        /// DoubleClick or current-cell change opens the edit form. Example: with a 500 ms setting,
        /// a cell change at t and a press at t+300 ms opens the form.
        /// </summary>
        private void mouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left && DateTime.Now < dataClick.AddMilliseconds(SystemInformation.DoubleClickTime))
                {
                    open2Edit(sender, new EventArgs());
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Clears the grid and rebuilds its columns on every search, then loads the rows by running
        /// aSql through db before moving focus.
        /// </summary>
        private void preencheGrid(string aSql)
        {
            try
            {
                dgMain.Clear();
                preparaColunasGrid();
                dgMain.AddItems(aSql, db);
                direcionaFoco();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Maps configuration type strings to grid column types. Any unlisted string falls back to
        /// NORMAL.
        /// </summary>
        private enmDraberixTypeColumn defineTipoColuna(string aTipo)
        {
            try
            {
                switch (aTipo)
                {
                    case "VARCHAR": return enmDraberixTypeColumn.NORMAL;
                    case "NUMERIC": return enmDraberixTypeColumn.NUMERIC; //NUMERIC
                    case "INTEGER": return enmDraberixTypeColumn.INTEGER; //INTEGER
                    case "DATE": return enmDraberixTypeColumn.DATE; //DATE
                    case "DATETIME": return enmDraberixTypeColumn.DATETIME; //DATETIME
                    case "COD": return enmDraberixTypeColumn.COD; //COD
                    case "STATUS": return enmDraberixTypeColumn.STATUS; //STATUS
                    default: return enmDraberixTypeColumn.NORMAL;
                }
            }
            catch
            {
                return enmDraberixTypeColumn.NORMAL;
            }
        }
        /// <summary>
        /// Opens the report configuration dialog only when a row is selected, as a sign that a
        /// search has produced results.
        /// </summary>
        private void exibeConfigAwr()
        {
            try
            {
                if (dgMain.CurrentRowIndex == -1)
                {
                    Msg.Warning("Não existe nenhuma pesquisa para exportar!");
                    return;
                }

                frmConfAdoWebReport frm = new frmConfAdoWebReport(objConfig, db);
                frm.ShowDialog();
            }
            catch
            {
                Msg.Error("Erro ao abrir o menu de configuração de relatórios!");
            }
        }
        /// <summary>
        /// Closes and then disposes the form. Closing raises FormClosing, which saves the
        /// configuration.
        /// </summary>
        private void sair(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }
        /// <summary>
        /// Needs a selected row. It hands that row's central value to the edit form in UPDATE mode.
        /// If Confirmed returns true, it re-runs the textbox search, then replaces that result with
        /// an exact search on the edited record.
        /// </summary>
        private void open2Edit(Object Sender, EventArgs e)
        {
            try
            {
                if (dgMain.CurrentRowIndex == -1)
                {
                    Msg.Information("Selecione um item para alterar!");
                    return;
                }
                setCentralObject();
                objConfig.ObjForm.StatusForm = enmStatusForm.UPDATE;
                if (objConfig.ObjForm.Confirmed())
                {
                    pesquisaPeloTextBox();
                    pesquisaPorComando(enmRegraPesquisa.IGUAL, CentralObject.ToString(), "");
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Captures whatever row is current, if any, before opening the form in INSERT mode. The
        /// follow-up exact search uses that value as it was read before the form opened.
        /// </summary>
        private void open2Insert(Object Sender, EventArgs e)
        {
            try
            {
                setCentralObject();
                objConfig.ObjForm.StatusForm = enmStatusForm.INSERT;
                if (objConfig.ObjForm.Confirmed())
                {
                    pesquisaPeloTextBox();
                    pesquisaPorComando(enmRegraPesquisa.IGUAL, CentralObject.ToString(), "");
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Stops at the first field flagged as the central object, so later flags are ignored.
        /// </summary>
        private void setIdxCentralObject()
        {
            try
            {
                if (objConfig.ListaCampos != null && objConfig.ListaCampos.Count > 0)
                {
                    for (int i = 0; i < objConfig.ListaCampos.Count; i++)
                    {
                        if (objConfig.ListaCampos[i].IsCentralObject)
                        {
                            _IdxCentralObject = i;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// The loop only confirms that column _IdxCentralObject exists in the bound table before
        /// reading its cell in the current row. When the index is -1 or out of range, CentralObject
        /// keeps its previous value, which is still copied into ObjForm.ID.
        /// </summary>
        private void setCentralObject()
        {
            try
            {
                DataTable tempTable = (DataTable)dgMain.DataSource;
                for (int i = 0; i < tempTable.Columns.Count; i++)
                {
                    if (i == _IdxCentralObject)
                    {
                        int rowIdx = dgMain.CurrentRowIndex;
                        CentralObject = dgMain[rowIdx, i];
                        break;
                    }
                }
                objConfig.ObjForm.ID.CentralObject = CentralObject;
            }
            catch
            {
            }
        }
        #endregion
		#endregion
		#region EVENTOS
        /// <summary>
        /// Builds the controls first, then applies the saved configuration so that saved choices
        /// win, and finally starts the row-polling worker.
        /// </summary>
        private void BaseCadastro_Load(object sender, EventArgs e)
        {
            preparaComponentes();
            leUltimasConfig();
            processo = new Thread(verificaLinhas);
            processo.Start();
        }
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            controlaPainelEstatisticas();
        }
        private void btnPesquisa_Click(object sender, EventArgs e)
        {
            pesquisaPeloTextBox();
        }
        private void exportarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AdoWebReport.ExportaParaRelatorio(this.Handle, sqlPesquisa, objConfig.NomeTabela, db, objConfig);
        }
        private void configurarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            exibeConfigAwr();
        }
        private void adicionarAoFavoritosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmFavoritos frm = new frmFavoritos(objConfig, db);
            frm.ShowDialog();
        }
        /// <summary>
        /// Only records the time. The edit itself is triggered later by mouseDown,
        /// HandlerDuploClique or Enter.
        /// </summary>
        private void dgMain_DoubleClick(object sender, EventArgs e)
        {
            dataClick = DateTime.Now;
        }
        /// <summary>
        /// Each comparison box works the same way: Enter runs a context search with its rule,
        /// clears the box and returns focus to the criterion combo.
        /// </summary>
        private void txtIgualA_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                pesquisaPeloMenuContexto(enmRegraPesquisa.IGUAL, txtIgualA.Text, "");
                txtIgualA.Clear();
                cmbCriterio.Select();
            }
        }
        private void cmbCriterio_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                pesquisaPeloTextBox();
            }
        }
        private void txtDiferenteDe_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                pesquisaPeloMenuContexto(enmRegraPesquisa.DIFERENTE, txtDiferenteDe.Text, "");
                txtDiferenteDe.Clear();
                cmbCriterio.Select();
            }
        }
        private void txtMaiorQue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                pesquisaPeloMenuContexto(enmRegraPesquisa.MAIOR_QUE, txtMaiorQue.Text, "");
                txtMaiorQue.Clear();
                cmbCriterio.Select();
            }
        }
        private void txtMenorQue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                pesquisaPeloMenuContexto(enmRegraPesquisa.MENOR_QUE, txtMenorQue.Text, "");
                txtMenorQue.Clear();
                cmbCriterio.Select();
            }
        }
        private void txtContem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                pesquisaPeloMenuContexto(enmRegraPesquisa.CONTEM, txtContem.Text, "");
                txtContem.Clear();
                cmbCriterio.Select();
            }
        }
        private void txtIniciaCom_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                pesquisaPeloMenuContexto(enmRegraPesquisa.INCIA_COM, txtIniciaCom.Text, "");
                txtIniciaCom.Clear();
                cmbCriterio.Select();
            }
        }
        private void txtTerminaCom_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                pesquisaPeloMenuContexto(enmRegraPesquisa.TERMINA_COM, txtTerminaCom.Text, "");
                txtTerminaCom.Clear();
                cmbCriterio.Select();
            }
        }
        /// <summary>
        /// Pressing Enter in either between box searches with both values and clears both boxes.
        /// </summary>
        private void txtEntre1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                pesquisaPeloMenuContexto(enmRegraPesquisa.ENTRE, txtEntre1.Text, txtEntre2.Text);
                txtEntre1.Clear();
                txtEntre2.Clear();
                cmbCriterio.Select();
            }
        }
        private void txtEntre2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                pesquisaPeloMenuContexto(enmRegraPesquisa.ENTRE, txtEntre1.Text, txtEntre2.Text);
                txtEntre1.Clear();
                txtEntre2.Clear();
                cmbCriterio.Select();
            }
        }
        private void txtMaiorIgualQue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                pesquisaPeloMenuContexto(enmRegraPesquisa.MAIOR_IGUAL_QUE, txtMaiorIgualQue.Text, "");
                txtMaiorIgualQue.Clear();
                cmbCriterio.Select();
            }
        }
        private void txtMenorIgualQue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                pesquisaPeloMenuContexto(enmRegraPesquisa.MENOR_IGUAL_QUE, txtMenorIgualQue.Text, "");
                txtMenorIgualQue.Clear();
                cmbCriterio.Select();
            }
        }
        private void rbtIgual_CheckedChanged(object sender, EventArgs e)
        {
            cmbCriterio.Select();
        }
        private void chkMostrarInativos_CheckedChanged(object sender, EventArgs e)
        {
            MostrarInativos = chkMostrarInativos.Checked;
        }
        private void chkDiferenciar_CheckedChanged(object sender, EventArgs e)
        {
            DiferenciarMaiuscMinusc = chkDiferenciar.Checked;
        }
        private void chkConcatenar_CheckedChanged(object sender, EventArgs e)
        {
            ConcatenarPesquisaAuxiliar = chkConcatenar.Checked;
        }
        /// <summary>
        /// Re-registers every hotkey each time the form gains focus, because Deactivate unregisters
        /// them.
        /// </summary>
        private void frmBaseCadastro_Activated(object sender, EventArgs e)
        {
            try
            {
                if (listaAtalhos.Count > 0)
                {
                    for (int i = 0; i < listaAtalhos.Count; i++)
                    {
                        listaAtalhos[i].RegisterHotkey(listaAtalhos[i].Atalho);
                    }
                }

                if (processo != null && !processo.IsAlive)
                {
                    processo.Start();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Releases the global hotkeys so they do not fire while another window is active, and
        /// aborts the polling worker.
        /// </summary>
        private void frmBaseCadastro_Deactivate(object sender, EventArgs e)
        {
            try
            {
                if (listaAtalhos.Count > 0)
                {
                    for (int i = 0; i < listaAtalhos.Count; i++)
                    {
                        listaAtalhos[i].UnregisterHotkey();
                    }
                }
                if (processo != null && processo.IsAlive)
                {
                    processo.Abort();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Persists the field, rule, window state and flags for the next time the form opens.
        /// </summary>
        private void frmBaseCadastro_FormClosing(object sender, FormClosingEventArgs e)
        {
            gravaUltimasConfig();
        }
        /// <summary>
        /// Restores the normal grid menu when the comparison menu closes without a search.
        /// </summary>
        private void ctxMenuPesquisa_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            dgMain.ContextMenuStrip = ctxAuxiliar;
        }
        /// <summary>
        /// Stamps the time, so a left press that follows quickly is treated by mouseDown as an edit
        /// request.
        /// </summary>
        private void dgMain_CurrentCellChanged(object sender, EventArgs e)
        {
            dataClick = DateTime.Now;
        }
        #endregion

    }
}
