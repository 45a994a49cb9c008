/*
 * Extends the WinForms DataGrid into a read-only result grid driven by a list of column
 * definitions and a private DataTable. Callers declare columns with AddColumn, then load rows from
 * a SQL query, a DataSet or object arrays. The first row creates the table's columns from the
 * definitions' titles, so columns must be declared first, and Clear resets both. preenche builds
 * one column style per definition (format, alignment and width by type), binds the table and
 * writes a caption with the row count. GetField reads a value back by source field name, pairing a
 * definition's list position with the table's column position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;
using System.Drawing;

namespace Draberix.Controls
{
    public class DraberixDataGrid : DataGrid
    {
        /// <summary>
        /// The selected scheme and the color set built from it. SetPropriedades and the
        /// EsquemaCores setter both read the set, so it must exist before either runs.
        /// </summary>
        private enmEsquemaCores _esquemaCores;
        private ralmefenEsquemaCores cores;
        Params.Param param;

        /// <summary>
        /// A single table style is reused across fills, and its column styles are rebuilt each time
        /// FillColumns runs.
        /// </summary>
        DataGridTableStyle ts;
        DataGridTextBoxColumn coluna;
        String nomeTabela;

        /// <summary>
        /// Column definitions, whose order is the column order of tabela. GetFieldIndex relies on
        /// that order to turn a field name into a table column index.
        /// </summary>
        List<DraberixColumn> listaColunas = new List<DraberixColumn>();
        DataTable tabela = new DataTable();

        /// <summary>
        /// Public delegates that the per-cell TextBox events are forwarded to; when null, the event
        /// is ignored.
        /// </summary>
        public EventHandler HandlerDuploClique;
        public MouseEventHandler HandlerMouseDown;

        public enmEsquemaCores EsquemaCores
        {
            get { return _esquemaCores; }
            // Rebuilds the color set and reapplies the two row colors to the existing table style,
            // so a scheme change takes effect after construction.
            set
            {
                _esquemaCores = value;
                this.SetTemplateCores(_esquemaCores);
                this.ts.AlternatingBackColor = this.cores._ItemAlternateBackColor;
                this.ts.BackColor = this.cores._ItemBackColor;
            }
        }
        public string NomeTabela
        {
            get { return nomeTabela; }
            set { nomeTabela = value; }
        }

        public DraberixDataGrid() :
            this(enmEsquemaCores.DEFAULT)
        {
            
        }
        /// <summary>
        /// SetTemplateCores runs first because SetPropriedades copies colors out of the set it
        /// creates.
        /// </summary>
        public DraberixDataGrid(enmEsquemaCores oEsquemaDeCores)
        {
            this.SetTemplateCores(oEsquemaDeCores);
            this.SetPropriedades();
            this.CurrentCellChanged += new EventHandler(DraberixDataGrid_CurrentCellChanged);
        }

        /// <summary>
        /// Selects the whole row of the current cell each time the cell moves.
        /// </summary>
        void DraberixDataGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            this.Select(this.CurrentRowIndex);            
        }

        #region Funções Privadas

        /// <summary>
        /// Creates the table style while tabela is still new, so MappingName gets the table's empty
        /// default name. FillColumns later sets the real name before the style is added to
        /// TableStyles. Any exception here is swallowed.
        /// </summary>
        private void SetPropriedades()
        {
            try
            {
                this.ts = new DataGridTableStyle();
                this.TableStyles.Clear();
                this.ts.MappingName = string.Empty;
                this.ts.MappingName = tabela.TableName;
                this.ts.GridLineStyle = DataGridLineStyle.None;
                this.ts.RowHeadersVisible = false;
                this.ts.AlternatingBackColor = this.cores._ItemAlternateBackColor;
                this.ts.BackColor = this.cores._ItemBackColor;
                this.FlatMode = true;
                this.BorderStyle = BorderStyle.Fixed3D;

            }
            catch { }
        }

        /// <summary>
        /// Builds a fresh color set for the scheme. A value outside the four cases leaves the set
        /// with no colors assigned. Exceptions are swallowed.
        /// </summary>
        private void SetTemplateCores(enmEsquemaCores esquemaCor)
        {
            try
            {
                this.cores = new ralmefenEsquemaCores();

                switch (esquemaCor)
                {
                    case enmEsquemaCores.DEFAULT:
                        this.cores._ItemBackColor = Color.FromArgb(190, 205, 213);
                        this.cores._ItemAlternateBackColor = Color.FromArgb(232, 232, 232);
                        this.cores._BackgrounColor = Color.WhiteSmoke;
                        break;
                    case enmEsquemaCores.AMARELO:
                        this.cores._ItemBackColor = Color.Khaki;
                        this.cores._ItemAlternateBackColor = Color.Ivory;
                        this.cores._BackgrounColor = Color.Ivory;
                        break;
                    case enmEsquemaCores.VERDE:
                        this.cores._ItemBackColor = Color.FromArgb(153, 204, 153);
                        this.cores._ItemAlternateBackColor = Color.FromArgb(216, 235, 216);
                        this.cores._BackgrounColor = Color.MintCream;
                        break;
                    case enmEsquemaCores.MARROM:
                        this.cores._ItemBackColor = Color.FromArgb(198, 149, 110);
                        this.cores._ItemAlternateBackColor = Color.FromArgb(213, 180, 142);
                        this.cores._BackgrounColor = Color.Gray;
                        break;
                    default: break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the format string for the text box column. Types without a case, such as STRING,
        /// COD and STATUS, get an empty string and are shown unformatted. For example, DECIMAL
        /// shows 1234.5 as 1,234.5000 with the current culture's separators, and DATE shows
        /// day/month/year.
        /// </summary>
        private string GetFormat(enmDraberixTypeColumn aType)
        {
            try
            {
                switch (aType)
                {
                    case enmDraberixTypeColumn.INT:
                        return "0";

                    case enmDraberixTypeColumn.DECIMAL:
                        return "#,##0.0000";

                    case enmDraberixTypeColumn.DATE:
                        return "dd/MM/yyyy";

                    case enmDraberixTypeColumn.TIME:
                        return "HH:mm:ss";

                    case enmDraberixTypeColumn.DATETIME:
                        return "dd/MM/yyyy HH:mm:ss";

                    default:
                        return "";
                }
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// DECIMAL aligns right; DATE, TIME, DATETIME and STATUS are centered; INT, COD and
        /// everything else align left.
        /// </summary>
        private HorizontalAlignment GetAlingnment(enmDraberixTypeColumn aType)
        {
            try
            {
                switch (aType)
                {
                    case enmDraberixTypeColumn.INT:
                        return HorizontalAlignment.Left;

                    case enmDraberixTypeColumn.DECIMAL:
                        return HorizontalAlignment.Right;

                    case enmDraberixTypeColumn.DATE:
                        return HorizontalAlignment.Center;

                    case enmDraberixTypeColumn.TIME:
                        return HorizontalAlignment.Center;

                    case enmDraberixTypeColumn.DATETIME:
                        return HorizontalAlignment.Center;

                    case enmDraberixTypeColumn.STATUS:
                        return HorizontalAlignment.Center;

                    case enmDraberixTypeColumn.COD:
                        return HorizontalAlignment.Left;

                    default:
                        return HorizontalAlignment.Left;
                }
            }
            catch
            {
                return HorizontalAlignment.Left;                
            }
        }
        /// <summary>
        /// Column width in pixels is chosen by type alone. For example, a DECIMAL column gets 120,
        /// a STATUS or COD column 65, and unknown types 240.
        /// </summary>
        private int GetSize(enmDraberixTypeColumn aType)
        {
            try
            {
                switch (aType)
                {
                    case enmDraberixTypeColumn.STRING:
                        return 240;

                    case enmDraberixTypeColumn.INT:
                        return 90;

                    case enmDraberixTypeColumn.DECIMAL:
                        return 120;

                    case enmDraberixTypeColumn.DATE:
                        return 120;

                    case enmDraberixTypeColumn.TIME:
                        return 90;

                    case enmDraberixTypeColumn.DATETIME:
                        return 120;

                    case enmDraberixTypeColumn.STATUS:
                        return 65;

                    case enmDraberixTypeColumn.COD:
                        return 65;

                    default:
                        return 240;
                }
            }
            catch
            {
                return 120;
            }
        }
        /// <summary>
        /// The caption reflects tabela, not the last DataSet. Zero rows gives a red caption saying
        /// nothing was found; otherwise it is dark blue with the count, e.g. 3 rows gives "A
        /// pesquisa retornou 3 registros!".
        /// </summary>
        private void setCaptionResult()
        {
            try
            {
                if (this.tabela.Rows.Count <= 0)
                {
                    this.CaptionBackColor = Color.Red;
                    this.CaptionText = "A pesquisa não encontrou nenhum registro!";
                }
                else
                {
                    this.CaptionBackColor = Color.DarkBlue;
                    this.CaptionText = "A pesquisa retornou " + this.tabela.Rows.Count.ToString() + " registros!";
                }
            }
            catch { }
        }

        #endregion

        #region Funções Públicas

        /// <summary>
        /// Overloads chain down to the four-argument form, with type defaulting to STRING, source
        /// field to the title, and size to 0. Columns added after the first row is loaded do not
        /// become table columns, because AddItems(Object[], bool) creates them only while tabela
        /// has none.
        /// </summary>
        public void AddColumn(String aTitle)
        {
            this.AddColumn(aTitle, enmDraberixTypeColumn.STRING);            
        }
        public void AddColumn(String aTitle, enmDraberixTypeColumn aTypeColumn)
        {
            this.AddColumn(aTitle, aTypeColumn, aTitle);
        }
        public void AddColumn(String aTitle, enmDraberixTypeColumn aTypeColumn, String aDbField)
        {
            this.AddColumn(aTitle, aTypeColumn, aDbField, 0);
        }
        public void AddColumn(String aTitle, enmDraberixTypeColumn aTypeColumn, String aDbField, int aSize)
        {
            this.listaColunas.Add(new DraberixColumn(aTitle, aTypeColumn, aDbField, aSize));
        }

        /// <summary>
        /// Rebuilds every column style from the definitions, pairing definition a with tabela
        /// column a by position. tabela must already have at least as many columns as there are
        /// definitions; a shortfall throws inside the loop and the method returns false. Each
        /// cell's TextBox gets fresh DoubleClick and MouseDown hooks that forward to the public
        /// delegates.
        /// </summary>
        public bool FillColumns()
        {
            try
            {
                if (this.listaColunas.Count > 0)
                {
                    this.coluna = new DataGridTextBoxColumn();
                    this.ts.GridColumnStyles.Clear();
                    for (int a = 0; a < this.listaColunas.Count; a++)
                    {
                        this.coluna = new DataGridTextBoxColumn();
                        this.coluna.MappingName = this.tabela.Columns[a].ColumnName;
                        this.coluna.HeaderText = this.listaColunas[a].Title;
                        this.coluna.ReadOnly = true;
                        this.coluna.Width = this.GetSize(this.listaColunas[a].TypeColumn);
                        this.coluna.NullText = string.Empty;
                        this.coluna.TextBox.BackColor = SystemColors.Highlight;
                        this.coluna.TextBox.ForeColor = SystemColors.HighlightText;
                        this.coluna.TextBox.DoubleClick += new EventHandler(DuploClique);
                        this.coluna.TextBox.MouseDown += new MouseEventHandler(this.TextBox_MouseDown);
                        this.coluna.Format = this.GetFormat(this.listaColunas[a].TypeColumn);
                        this.coluna.Alignment = this.GetAlingnment(this.listaColunas[a].TypeColumn);
                        this.ts.GridColumnStyles.Add(this.coluna);
                    }
                    // The style stays in TableStyles from the first fill (Clear only empties its
                    // columns); Mono's collection refuses the same style twice.
                    if (!this.TableStyles.Contains(this.ts))
                        this.ts.MappingName = this.tabela.TableName;
                    if (!this.TableStyles.Contains(this.ts))
                        this.TableStyles.Add(this.ts);
                    return true;
                }
                // With no definitions, warns the user and returns false, so preenche does not
                // bind.
                MessageBox.Show("Primeiro adiciona colunas ao controle!");
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// sender is the cell TextBox the event came from, passed through unchanged.
        /// </summary>
        public void DuploClique(Object sender, EventArgs e)
        {                        
            if (this.HandlerDuploClique != null)
            this.HandlerDuploClique(sender, e);            
        }
        public void TextBox_MouseDown(Object sender, MouseEventArgs e)
        {
            if (this.HandlerMouseDown != null)
                this.HandlerMouseDown(sender, e);   
        }

        /// <summary>
        /// The query runs outside any try, so an exception from AsDataset reaches the caller; the
        /// DataSet overload handles the rest.
        /// </summary>
        public void AddItems(String aSql, DatabaseConnection Db)
        {
            AddItems(Db.AsDataset(aSql));
        }
        /// <summary>
        /// Uses only the first table. Rows are appended without refreshing, then preenche binds and
        /// captions once at the end. Exceptions are swallowed.
        /// </summary>
        public void AddItems(DataSet ds)
        {
            try
            {
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // With no definitions yet, one STRING column is declared per DataSet column,
                    // with title and source field both set to the column name.
                    if (this.listaColunas.Count == 0)
                    {
                        for (int a = 0; a < ds.Tables[0].Columns.Count; a++)
                        {
                            this.AddColumn(ds.Tables[0].Columns[a].ColumnName);
                        }
                    }

                    Object[] dados;
                    for (int r = 0; r < ds.Tables[0].Rows.Count; r++)
                    {
                        // Each definition gets one array slot, filled in definition order by
                        // reading its DbField from row r through the ConvertValue helper for its
                        // type. DATE, TIME and DATETIME share one conversion, COD reads like INT,
                        // and STATUS reads like STRING.
                        dados = new Object[this.listaColunas.Count];
                        for (int c = 0; c < this.listaColunas.Count; c++)
                        {
                            switch (this.listaColunas[c].TypeColumn)
                            {
                                case enmDraberixTypeColumn.STRING:
                                    dados[c] = ConvertValue.ToString(this.listaColunas[c].DbField, r, ds);
                                    break;

                                case enmDraberixTypeColumn.INT:
                                    dados[c] = ConvertValue.ToInt(this.listaColunas[c].DbField, r, ds);
                                    break;

                                case enmDraberixTypeColumn.DECIMAL:
                                    dados[c] = ConvertValue.ToDecimal(this.listaColunas[c].DbField, r, ds);
                                    break;

                                case enmDraberixTypeColumn.DATE:
                                case enmDraberixTypeColumn.TIME:
                                case enmDraberixTypeColumn.DATETIME:
                                    dados[c] = ConvertValue.ToDateTime(this.listaColunas[c].DbField, r, ds);
                                    break;

                                case enmDraberixTypeColumn.COD:
                                    dados[c] = ConvertValue.ToInt(this.listaColunas[c].DbField, r, ds);
                                    break;

                                case enmDraberixTypeColumn.STATUS:
                                    dados[c] = ConvertValue.ToString(this.listaColunas[c].DbField, r, ds);
                                    break;

                                default:
                                    dados[c] = ConvertValue.ToString(this.listaColunas[c].DbField, r, ds);
                                    break;

                            }

                        }
                        this.AddItems(dados, false);
                    }
                    this.preenche();
                }
                else
                {
                    // An empty result leaves tabela as it was, so the caption reports whatever
                    // rows the grid already holds.
                    this.setCaptionResult();
                }
            }
            catch { }
        }
        /// <summary>
        /// Adds one row. On the first call the table takes its name from NomeTabela and one column
        /// per definition, named by Title, so two definitions with the same title make Columns.Add
        /// throw. Source is matched to columns by position, and more values than columns makes
        /// Rows.Add throw; neither error is caught here. When autoFill is true, the grid binds and
        /// captions after every row.
        /// </summary>
        public void AddItems(Object[] Source, bool autoFill)
        {
            if (this.tabela.Columns.Count == 0)
            {
                this.tabela.TableName = this.NomeTabela;
                for (int a = 0; a < this.listaColunas.Count; a++)
                {
                    this.tabela.Columns.Add(this.listaColunas[a].Title);
                }
            }
            this.tabela.Rows.Add(Source);
            if (autoFill) preenche();            
        }

        /// <summary>
        /// Binding and the caption happen only when FillColumns succeeds.
        /// </summary>
        public void preenche()
        {
            if (!this.FillColumns())
            {
                return;
            }

            this.DataSource = this.tabela;
            this.setCaptionResult();
        }
        /// <summary>
        /// Empties the styles and rows, then replaces the definition list and table with new ones
        /// so the next load redefines columns from scratch. The grid stays bound to the old table
        /// object until preenche binds the new one.
        /// </summary>
        public void Clear()
        {
            try
            {
                this.ts.GridColumnStyles.Clear();
                if (this.tabela.Rows.Count > 0)
                {
                    this.tabela.Rows.Clear();
                }
                this.listaColunas = new List<DraberixColumn>();
                this.tabela = new DataTable();
            }
            catch { }
        }

        /// <summary>
        /// Linear, case-sensitive search by DbField; the first match wins, and -1 means no
        /// definition uses that field.
        /// </summary>
        public int GetFieldIndex(String aField)
        {
            try
            {
                if (this.listaColunas.Count > 0)
                {
                    for (int a = 0; a < this.listaColunas.Count; a++)
                    {
                        if (this.listaColunas[a].DbField == aField)
                        {
                            return a;
                        }
                    }
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// CurrentRowIndex is -1 when there is no current row. That case and any exception give a
        /// ConvertValue wrapping an empty string.
        /// </summary>
        public ConvertValue GetField(String fieldName)
        {
            try
            {
                if (this.CurrentRowIndex < 0)
                {
                    return new ConvertValue("");
                }
                return this.GetField(fieldName, this.CurrentRowIndex);
            }
            catch
            {
                return new ConvertValue("");
            }
        }
        /// <summary>
        /// row indexes the table's default view, so it follows that view's order, including any
        /// sort applied to it. An unknown field yields an empty string, and an out-of-range row is
        /// caught and yields the same.
        /// </summary>
        public ConvertValue GetField(String fieldName, int row)
        {
            try
            {
                int iCol = this.GetFieldIndex(fieldName);
                Object dado = "";
                if (iCol > -1)
                {
                    dado = this.tabela.DefaultView[row][iCol];
                }

                return new ConvertValue(dado);
            }
            catch
            {
                return new ConvertValue("");
            }
        }

        #endregion 
    }
}
