/*
 * Windows Forms grid that collects column definitions through AddColumn, creates text columns from
 * them when the first row is added, and fills rows from object arrays or from the first table of a
 * DataSet. Each column's format, alignment and default width come from its type, and rows are
 * painted in alternating colours from the chosen scheme. When a column is moved or resized, the
 * column order and widths are written to RegQuery.xml in the startup folder under a key built from
 * the form title and the control name. Saved widths are read back when the columns are built.
 * Columns must be defined, or be derivable from a DataSet, before rows are added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Draberix.Controls
{

    /// <summary>
    /// Grid that builds its columns from a list of DraberixColumn, formats and aligns them by type,
    /// and saves each user's column order and widths in RegQuery.xml beside the executable.
    /// </summary>
    public class DraberixDataGridView : DataGridView
    {
        /// <summary>
        /// Value returned by EsquemaCores; it is set only through that property's setter.
        /// </summary>
        private enmEsquemaCores _esquemaCores;

        /// <summary>
        /// Colours of the active scheme, rebuilt by SetTemplateCores and read by SetPropriedades
        /// and AplicarEsquemaCores; it is null until SetTemplateCores first runs.
        /// </summary>
        private ralmefenEsquemaCores cores;
        /// <summary>
        /// Settings file handle, replaced by a fresh load from disk on every read or write of the
        /// column order or widths.
        /// </summary>
        private Draberix.Params.Param param;

        public enmEsquemaCores EsquemaCores
        {
            get
            {
                return _esquemaCores;
            }
            set
            {
                _esquemaCores = value;
                // Only rebuilds the colour set; the rows and the background keep their old colours
                // until AplicarEsquemaCores runs.
                SetTemplateCores(_esquemaCores);
            }
        }

        public DraberixDataGridView()
            : this(enmEsquemaCores.DEFAULT)
        {
        }

        private List<DraberixColumn> listaColunas = new List<DraberixColumn>();
        public DraberixDataGridView(enmEsquemaCores oEsquemaDeCores)
        {
         
            // Moving or resizing a column saves the layout to the settings file at once.
            ColumnDisplayIndexChanged += new DataGridViewColumnEventHandler(WriteColumnsOrder);
            ColumnWidthChanged += new DataGridViewColumnEventHandler(WriteColumnsWidth);

            // Must run before SetPropriedades, which reads the background colour from the scheme
            // in its first assignment; without a scheme that line would throw and the catch would
            // skip every other setting.
            SetTemplateCores(oEsquemaDeCores);
            SetPropriedades();
        }

        /// <summary>
        /// Applies the fixed look and behaviour: read-only, single full-row selection, user column
        /// reordering and resizing, no row headers, 15-pixel rows and 20-pixel headers. An
        /// exception stops the remaining assignments without notice.
        /// </summary>
        private void SetPropriedades()
        {
            try
            {
                this.BackgroundColor = cores._BackgrounColor;
                this.BorderStyle = BorderStyle.Fixed3D;
                this.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Raised;
                this.CellBorderStyle = DataGridViewCellBorderStyle.None;
                this.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
                this.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
                this.ColumnHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
                this.ColumnHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
                this.AllowUserToAddRows = false;
                this.AllowUserToDeleteRows = true;
                this.AllowUserToOrderColumns = true;
                this.ReadOnly = true;
                this.MultiSelect = false;
                this.AllowUserToResizeColumns = true;
                this.AllowUserToResizeRows = false;
                this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                this.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
                this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                this.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
                this.DefaultCellStyle.SelectionBackColor = Color.FromName("ActiveCaption");
                this.AlternatingRowsDefaultCellStyle.SelectionBackColor = Color.FromName("ActiveCaption");
                this.AlternatingRowsDefaultCellStyle.SelectionForeColor = Color.White;
                this.DefaultCellStyle.SelectionForeColor = Color.White;
                this.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromName("ActiveCaption");
                // These base row colours equal the DEFAULT scheme; per-row colours set by
                // AplicarEsquemaCores take precedence over them.
                this.RowsDefaultCellStyle.BackColor = Color.FromArgb(190, 205, 213);
                this.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(232, 232, 232);
                this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                this.RowHeadersVisible = false;
                this.ColumnHeadersHeight = 20;
                this.RowHeadersWidth = 5;
                this.RowTemplate.Height = 15;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces the colour set with a new one filled for the chosen scheme; a scheme not listed
        /// in the switch leaves the new set's colours as it was created.
        /// </summary>
        private void SetTemplateCores(enmEsquemaCores esquemaCor)
        {
            try
            {
                cores = new ralmefenEsquemaCores();
                switch (esquemaCor)
                {
                    case enmEsquemaCores.DEFAULT:
                        cores._ItemBackColor = Color.FromArgb(190, 205, 213);
                        cores._ItemAlternateBackColor = Color.FromArgb(232, 232, 232);
                        cores._BackgrounColor = Color.WhiteSmoke;
                        break;
                    case enmEsquemaCores.AMARELO:
                        cores._ItemBackColor = Color.Khaki;
                        cores._ItemAlternateBackColor = Color.Ivory;
                        cores._BackgrounColor = Color.Ivory;
                        break;
                    case enmEsquemaCores.VERDE:
                        cores._ItemBackColor = Color.FromArgb(153, 204, 153);
                        cores._ItemAlternateBackColor = Color.FromArgb(216, 235, 216);
                        cores._BackgrounColor = Color.MintCream;
                        break;
                    case enmEsquemaCores.MARROM:
                        cores._ItemBackColor = Color.FromArgb(198, 149, 110);
                        cores._ItemAlternateBackColor = Color.FromArgb(213, 180, 142);
                        cores._BackgrounColor = Color.Gray;
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the background and paints every row by position: even rows (0, 2, 4...) get the
        /// item colour and odd rows the alternate colour. This overwrites any colour set earlier
        /// with SetRowBackColor.
        /// </summary>
        public void AplicarEsquemaCores()
        {
            try
            {
                this.BackgroundColor = cores._BackgrounColor;
                
                if (this.Rows.Count > 0)
                {
                    for (int i = 0; i < this.Rows.Count; i++)
                    {
                        if (i % 2 == 0)
                        {
                            this.Rows[i].DefaultCellStyle.BackColor = cores._ItemBackColor;
                        }
                        else
                        {
                            this.Rows[i].DefaultCellStyle.BackColor = cores._ItemAlternateBackColor;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Display format for a column type. For example, DECIMAL shows 1234.5 as 1,234.5000 under
        /// an English culture, while STRING or any unlisted type gets an empty format and is shown
        /// unformatted.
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
        /// Numbers are right-aligned, dates and times are centred, and text or any unlisted type is
        /// left-aligned.
        /// </summary>
        private DataGridViewContentAlignment GetAlingnment(enmDraberixTypeColumn aType)
        {
            try
            {
                switch (aType)
                {
                    case enmDraberixTypeColumn.INT:
                        return DataGridViewContentAlignment.MiddleRight;
                    case enmDraberixTypeColumn.DECIMAL:
                        return DataGridViewContentAlignment.MiddleRight;
                    case enmDraberixTypeColumn.DATE:
                        return DataGridViewContentAlignment.MiddleCenter;
                    case enmDraberixTypeColumn.TIME:
                        return DataGridViewContentAlignment.MiddleCenter;
                    case enmDraberixTypeColumn.DATETIME:
                        return DataGridViewContentAlignment.MiddleCenter;
                    default:
                        return DataGridViewContentAlignment.MiddleLeft;
                }
            }
            catch
            {
                return DataGridViewContentAlignment.MiddleLeft;
            }
        }

        /// <summary>
        /// A non-zero DefaultSize always wins; only zero falls back to the type's width. For
        /// example, DECIMAL with 0 gives 120 pixels, while STRING with 50 gives 50.
        /// </summary>
        private int GetSize(enmDraberixTypeColumn aType, int DefaultSize)
        {
            try
            {
                if (DefaultSize != 0)
                {
                    return DefaultSize;
                }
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
        /// Shortest form: a text column whose database field equals its title.
        /// </summary>
        public void AddColumn(string aTitle)
        {
            AddColumn(aTitle, enmDraberixTypeColumn.STRING);
        }

        public void AddColumn(string aTitle, enmDraberixTypeColumn aTypeColumn)
        {
            // Size 0 makes GetSize pick the width from the type.
            AddColumn(aTitle, aTypeColumn, aTitle,0);
        }

        public void AddColumn(string aTitle, enmDraberixTypeColumn aTypeColumn, string aDbField)
        {
            AddColumn(aTitle, aTypeColumn, aDbField, 0);
        }

        /// <summary>
        /// Only records the definition; the grid column is created later by FillColumns, which runs
        /// only while the grid has no columns, so definitions added after that are not shown.
        /// </summary>
        public void AddColumn(string aTitle, enmDraberixTypeColumn aTypeColumn, string aDbField, int aSize)
        {
            this.listaColunas.Add(new DraberixColumn(aTitle,aTypeColumn,aDbField,aSize));
            // IdxColuna starts as the definition's position, so the third added column gets 2;
            // WriteColumnsOrder compares display positions against this value.
            this.listaColunas[listaColunas.Count - 1].IdxColuna = this.listaColunas.Count - 1;
        }

        /// <summary>
        /// Builds one read-only, automatically sortable text column per definition, named after its
        /// database field and titled with its caption, then restores saved widths. It does nothing
        /// if the grid already has columns, and shows a warning when there are no definitions.
        /// </summary>
        private void FillColumns()
        {
            try
            {
                if (this.listaColunas.Count != 0)
                {
                    if (this.Columns.Count == 0)
                    {
                        for (int i = 0; i < this.listaColunas.Count; i++)
                        {
                            DataGridViewCellStyle newStyle = new DataGridViewCellStyle();
                            newStyle.Format = this.GetFormat(this.listaColunas[i].TypeColumn);
                            newStyle.Alignment = this.GetAlingnment(this.listaColunas[i].TypeColumn);

                            DataGridViewColumn newCol = new DataGridViewColumn();
                            newCol.DefaultCellStyle = newStyle;
                            newCol.Width = this.GetSize(this.listaColunas[i].TypeColumn, this.listaColunas[i].Size);
                            newCol.Name = this.listaColunas[i].DbField;
                            newCol.HeaderText = this.listaColunas[i].Title;
                            newCol.ReadOnly = true;
                            newCol.CellTemplate = new DataGridViewTextBoxCell();
                            newCol.SortMode = DataGridViewColumnSortMode.Automatic;

                            this.Columns.Add(newCol);
                        }

                        // Must follow column creation, because saved widths are applied only when
                        // their count equals Columns.Count.
                        ReadColumnsWidth();
                    }
                }
                else
                {
                    MessageBox.Show("É necessário inserir colunas antes de inserir itens!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch
            {
            }
        }
      

        /// <summary>
        /// Reorders the definitions by the saved display order: each definition gets the saved
        /// number at its position, then the list is sorted by that number. For example, saved 2,0,1
        /// gives IdxColuna 2, 0 and 1, so the list becomes second, third, first.
        /// </summary>
        private void OrdenarColunas(List<DraberixColumn> list)
        {

            try
            {
                // Without the settings file in the startup folder, the list keeps its order.
                string arquivo = Application.StartupPath + @"\RegQuery.xml";
                if (!System.IO.File.Exists(arquivo))
                {
                    return;
                }

                string chave = formataCabecalhoChave("_OrdemColunas");
                param = new Draberix.Params.Param(arquivo);
                string ordem = param.Key(this.formataCabecalhoChave("_OrdemColunas")).ToString();
                // A value without a comma, including an empty or single-entry one, leaves the
                // order unchanged.
                if (ordem.IndexOf(",") == -1)
                {
                    return;
                }

                string[] valores = ordem.Split(',');
                // Applies only when the saved count matches the definitions. A non-numeric entry
                // throws into the catch after the earlier entries have already been renumbered,
                // and no sort happens.
                if (list.Count == valores.Length)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].IdxColuna = Convert.ToInt32(valores[i]);
                    }
                    list.Sort(delegate(DraberixColumn a, DraberixColumn b) { return a.IdxColuna.CompareTo(b.IdxColuna); });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs the query through the connection and loads the resulting DataSet.
        /// </summary>
        public void AddItems(string aSql, Draberix.Database.DatabaseConnection Db)
        {
            this.AddItems(Db.AsDataset(aSql));
        }

        /// <summary>
        /// Loads the first table only; a DataSet with no tables, or whose first table has no rows,
        /// changes nothing, not even the columns.
        /// </summary>
        public void AddItems(DataSet ds)
        {
            try
            {
                if ((ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
                {
                    // Without prior definitions, each table column becomes a text column whose
                    // name serves as both title and field.
                    if (this.listaColunas.Count == 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                        {
                            this.AddColumn(ds.Tables[0].Columns[i].ColumnName);
                        }
                    }

                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // Holds one value per definition, converted by the definition's type from
                        // the field of that name in row i. DATE, TIME and DATETIME all load as
                        // date-time values and differ only in display format.
                        object[] objs = new object[this.listaColunas.Count];
                        for (int j = 0; j < this.listaColunas.Count; j++)
                        {
                            switch (this.listaColunas[j].TypeColumn)
                            {
                                case enmDraberixTypeColumn.STRING:
                                    objs[j] = Class.ConvertValue.ToString(this.listaColunas[j].DbField, i, ds);
                                    break;
                                case enmDraberixTypeColumn.INT:
                                    objs[j] = Class.ConvertValue.ToInt(this.listaColunas[j].DbField, i, ds);
                                    break;
                                case enmDraberixTypeColumn.DECIMAL:
                                    objs[j] = Class.ConvertValue.ToDecimal(this.listaColunas[j].DbField, i, ds);
                                    break;
                                case enmDraberixTypeColumn.DATE:
                                case enmDraberixTypeColumn.TIME:
                                case enmDraberixTypeColumn.DATETIME:
                                    objs[j] = Class.ConvertValue.ToDateTime(this.listaColunas[j].DbField, i, ds);
                                    break;
                            }
                        }
                        // The first row added builds the grid columns through FillColumns.
                        this.AddItems(objs);
                    }

                    // Colours are applied once after all rows are added, so an exception part way
                    // through leaves the rows already added uncoloured.
                    this.AplicarEsquemaCores();
                }
            }
            catch { }
        }

        /// <summary>
        /// Adds one row whose values follow the definition order, building the columns on the first
        /// call. Errors are swallowed, so a failed add leaves no new row.
        /// </summary>
        public void AddItems(object[] Source)
        {
            try
            {
                if (this.Columns.Count == 0)
                {
                    this.FillColumns();
                }

                this.Rows.Add(Source);
            }
            catch {}
        }

        /// <summary>
        /// Overwrites the cells of one row starting at index 0. There is no catch, so a bad row
        /// index or more values than columns throws to the caller after the earlier cells are
        /// already changed.
        /// </summary>
        public void AlterItem(int Index, object[] Source)
        {
            for (int i = 0; i < Source.Length; i++)
            {
                this.Rows[Index].Cells[i].Value = Source[i];
            }
        }

        /// <summary>
        /// Drops the definitions as well as the columns and rows, so columns must be defined again,
        /// or derived from the next DataSet, before new rows are added.
        /// </summary>
        public void Clear()
        {
            try
            {
                this.listaColunas = new List<DraberixColumn>();
                this.Columns.Clear();
                this.Rows.Clear();
            }
            catch {}
        }

        /// <summary>
        /// Returns the position of the first definition whose field name matches exactly, case
        /// included, or -1. This equals the grid column index because FillColumns creates the
        /// columns in definition order.
        /// </summary>
        public int GetFieldIndex(string aField)
        {
            try
            {
               
                if (listaColunas.Count > 0)
                {
                    for (int i = 0; i < listaColunas.Count; i++)
                    {
                        if (listaColunas[i].DbField == aField)
                        {
                            return i;
                        }
                    }
                }

                return -1;
            }catch
            {
                return -1;
            }

        }

        /// <summary>
        /// Reads from the first selected row, which with MultiSelect off is the only one; with no
        /// selection it returns a value built from an empty string.
        /// </summary>
        public Draberix.Class.ConvertValue GetField(string fieldName)
        {
            try
            {
                if (this.SelectedRows.Count == 0)
                {
                    return new Draberix.Class.ConvertValue("");
                }

                return this.GetField(fieldName, this.SelectedRows[0].Index);
            }
            catch
            {
                return new Draberix.Class.ConvertValue("");
            }
        }

        /// <summary>
        /// The cell is read as text. An unknown field gives an empty string, and a bad row or an
        /// empty cell (null value) ends in the catch with the same empty result.
        /// </summary>
        public Draberix.Class.ConvertValue GetField(string fieldName, int row)
        {
            try
            {
                int fieldIndex = this.GetFieldIndex(fieldName);
                object setVal = "";
                if (fieldIndex > -1)
                {
                    setVal = this.Rows[row].Cells[fieldIndex].Value.ToString();
                }
                return new Draberix.Class.ConvertValue(setVal);
            }
            catch
            {
                return new Draberix.Class.ConvertValue("");
            }
        }

        /// <summary>
        /// Writes into the selected row; with no selection the index lookup throws and nothing is
        /// written.
        /// </summary>
        public void SetField(string aField, string aValue)
        {
            try
            {
                this.SetField(aField, aValue, this.SelectedRows[0].Index);
            }
            catch { }
        }

        /// <summary>
        /// An unknown field gives index -1, whose cell lookup throws into the catch, so nothing is
        /// written.
        /// </summary>
        public void SetField(string aField, string aValue, int aRow)
        {
            try
            {
                int fieldIndex = this.GetFieldIndex(aField);
                this.Rows[aRow].Cells[fieldIndex].Value = aValue;
            }
            catch 
            { }
        }

        /// <summary>
        /// Colours the text of the first selected row; does nothing when no row is selected.
        /// </summary>
        public void SetRowFontColor(Color aCor)
        {
            try
            {
                this.SelectedRows[0].DefaultCellStyle.ForeColor = aCor;
            }
            catch
            { }
        }

        public void SetRowFontColor(int aRow, Color aCor)
        {
            try
            {
                this.Rows[aRow].DefaultCellStyle.ForeColor = aCor;
            }
            catch
            { }
        }

        /// <summary>
        /// Row-level colours override the alternating base colours, but AplicarEsquemaCores, which
        /// also runs at the end of AddItems(DataSet), replaces them.
        /// </summary>
        public void SetRowBackColor(Color aCor)
        {
            try
            {
                this.SelectedRows[0].DefaultCellStyle.BackColor = aCor;            
            }
            catch
            { }
        }

        public void SetRowBackColor(int aRow, Color aCor)
        {
            try
            {
                this.Rows[aRow].DefaultCellStyle.BackColor = aCor;
            }
            catch
            { }
        }

        #region WriteColumnsOrder

        /// <summary>
        /// Funcao generica de escrita das colunas em arquivo xml
        /// </summary>
        /// <param name="sender">DataGridView que vai ser escrito as configuracoes</param>
        public void WriteColumnsOrder(object sender, EventArgs e)
        {

            try
            {
                // Runs on every display-index change. Nothing is saved unless some column's
                // display position differs from its definition's IdxColuna. The comparison assumes
                // at least as many definitions as columns; otherwise the index error is caught and
                // nothing is saved.
                bool changed = false;
                param = new Draberix.Params.Param(Application.StartupPath + @"\RegQuery.xml");
                string chave = "";

                if( (this.Columns.Count > 0) && (this.listaColunas.Count != 0 ) )
                {

                    for (int i = 0; i < this.Columns.Count; i++) {
                        if (this.Columns[i].DisplayIndex != listaColunas[i].IdxColuna) changed=true;
                    }
                    

                    if (!changed) return;
                    

                    

                    // Builds the order as display indexes listed by column position, e.g. 1,0,2
                    // when the first two columns were swapped, and rewrites all widths once per
                    // column along the way.
                    for (int i = 0; i < this.Columns.Count; i++)
                    {                                                
                        chave += this.Columns[i].DisplayIndex.ToString() + ',';  
                        WriteColumnsWidth(sender,new DataGridViewColumnEventArgs(this.Columns[i]));
                    }

                    if (chave.EndsWith(","))
                        chave = chave.Remove(chave.Length - 1);
                }

                // With no columns or no definitions, the key is still saved, holding an empty
                // string.
                string key = formataCabecalhoChave( "_OrdemColunas");
                param.EditKey(key, chave);
                param.Save();
            }
            catch
            {
            }
        }

        public void ReadColumnsOrder()
        {


            
                // Applies a saved order by setting each column's DisplayIndex from the value at
                // its position, but only when the value has a comma and its count equals
                // Columns.Count. There is no catch, so a missing parent form or a non-numeric
                // entry throws to the caller. Each DisplayIndex change raises the order handler,
                // which may save again.
                string param = Application.StartupPath + @"\RegQuery.xml";
                if (!System.IO.File.Exists(param)) return;
                
                    
                string key = formataCabecalhoChave( "_OrdemColunas");
                this.param = new Draberix.Params.Param(param);
                string ordem = this.param.Key(this.formataCabecalhoChave("_OrdemColunas")).ToString();
                if (ordem.IndexOf(",") == -1) return;
                string[] valores = ordem.Split(',');
                if (this.Columns.Count == valores.Length)
                    for (int i = 0; i < this.Columns.Count; i++)
                        this.Columns[i].DisplayIndex = Convert.ToInt32(valores[i]);
            
        }
        #endregion

        /// <summary>
        /// Funcao que retorna o cabecalho: texto do form + nome do controle + tipo
        /// </summary>
        /// <returns>Cabecalho</returns>
        private string formataCabecalhoChave(string tipo)
        {
            // Requires the grid to sit on a form, since a null Parent throws here. Only spaces are
            // removed, so on a form titled Lista de Itens a grid named grid1 uses the key
            // ListadeItensgrid1_OrdemColunas. Changing the form title or the control name loses
            // the saved settings.
            string cabecalho = this.Parent.TopLevelControl.Text;
            cabecalho = cabecalho.Replace(" ", "");
  
            // obtem o nome do controle
            string nomeControle = this.Name;
            return cabecalho + nomeControle + tipo;
        }

        #region WriteColumnsWidth

        /// <summary>
        /// Funcao generica de escrita das colunas em arquivo xml
        /// </summary>
        /// <param name="sender">DataGridView que vai ser escrito as configuracoes</param>
        public void WriteColumnsWidth(object sender, DataGridViewColumnEventArgs e)
        {

            try
            {

                // Ignores which column changed and saves every width in column order. Each width
                // is followed by a space and a comma, and only the final comma is removed: widths
                // 240 and 90 build "240 ,90 ," and are saved as "240 ,90 ". With no columns or no
                // definitions, an empty value is saved.
                int index =  e.Column.DisplayIndex;
                param = new Draberix.Params.Param(Application.StartupPath + @"\RegQuery.xml");
                string chave = "";

                if( (this.Columns.Count > 0) && (this.listaColunas.Count != 0 ) )
                {
                    for (int i = 0; i < this.Columns.Count; i++)
                    {
                        chave += this.Columns[i].Width.ToString() + " ,";
                    }

                    if (chave.EndsWith(","))
                        chave = chave.Remove(chave.Length - 1);
                }

                string key = formataCabecalhoChave("_TamanhoColunas");
                param.EditKey(key, chave);
                param.Save();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Funcao que le do arquivo xml e redimenciona de acordo com o mesmo
        /// </summary>
        public void ReadColumnsWidth()
        {
           try{
               // Restores widths by position only when the saved value has a comma and as many
               // entries as there are columns. Entries still carry the space written by
               // WriteColumnsWidth and are converted with ConvertValue.ToInt. Setting Width raises
               // ColumnWidthChanged, so all widths are written back as each one is read.
               string param = Application.StartupPath + @"\RegQuery.xml";
               if (!System.IO.File.Exists(param)) return;
               string key = formataCabecalhoChave( "_TamanhoColunas");
               this.param = new Draberix.Params.Param(param);
               string largura = this.param.Key(this.formataCabecalhoChave("_TamanhoColunas")).ToString();
               if (largura.IndexOf(",") == -1) return;
               string[] valores = largura.Split(',');

               if (this.Columns.Count == valores.Length)
                   for (int i = 0; i < this.Columns.Count; i++)
                       this.Columns[i].Width = Draberix.Class.ConvertValue.ToInt(valores[i]);
           }
           catch
           { 

           }
        }

        #endregion
    }
}
