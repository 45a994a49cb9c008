/*
 * Keeps a master copy of column definitions and string rows, and shows one page of them at a time
 * in the inner list, optionally grouped by one column chosen in the combo. AddColumn and AddItens
 * fill the master lists. Show clears the list, then rebuilds groups, columns and the rows of the
 * current page, and refreshes the page label and buttons. Each row array carries one extra
 * trailing cell that holds the row's master position, which SelectedIndex reads back. Once Show
 * has run, the next AddColumn or AddItens discards the old master data first. The two settings
 * objects raise PropertyChanged, which reapplies appearance through DisplayData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Draberix.Controls
{
    public partial class talsatorMasterListview : UserControl
    {
        /// <summary>
        /// Last non-empty DataSet given to AddItens(DataSet). The grouping combo re-reads its first
        /// table in sorted order.
        /// </summary>
        private DataSet _ds;
        private talsatorPanelButton _pnButtons = new talsatorPanelButton();
        private talsatorPanelGroup _pnGroup = new talsatorPanelGroup();
        /// <summary>
        /// Set by Show. While true, the next AddColumn clears columns, rows and groups, and the
        /// next AddItens clears rows, so a new load after display starts from empty.
        /// </summary>
        private bool _blnShowGrid;
        private Draberix.Controls.talsatorCombobox cbGroup;
        private Draberix.Controls.talsatorListview lstItens;
        /// <summary>
        /// Each array has one cell per column plus a last cell that AddItens fills with the row's
        /// index in this list.
        /// </summary>
        private List<String[]> _MasterItens = new List<string[]>();
        /// <summary>
        /// Receives each column's Field whenever DisplayData rebuilds the combo; cleared together
        /// with the columns.
        /// </summary>
        private List<string> _MasterGroups = new List<String>();
        private List<talsatorListColumn> _MasterColumns = new List<talsatorListColumn>();
        /// <summary>
        /// Index into _MasterColumns and into each row's cells for the grouping column; -1 means no
        /// grouping.
        /// </summary>
        private int _GroupColumn = -1;
        /// <summary>
        /// Rows per page, used to compute the page bounds and the page count.
        /// </summary>
        private int _AmountOfLines = 50;
        /// <summary>
        /// Current page, counted from 1.
        /// </summary>
        private int _CurrentPage = 1;

        public talsatorMasterListview()
        {
            this.InitializeComponent();
            // Both settings objects report changes to the same handler, so any change to either
            // one reapplies all appearance settings.
            _pnButtons.PropertyChanged += new Draberix.Controls.PropertyChangedEventHandler(_pnButtons_PropertyChanged);
            _pnGroup.PropertyChanged += new PropertyChangedEventHandler(_pnButtons_PropertyChanged);
            ShowPageStatus();
        }

        private void _pnButtons_PropertyChanged()
        {
            DisplayData();
        }


        /// <summary>
        /// Copies the settings objects onto the child controls. When grouping is visible, it
        /// rebuilds the combo with "&lt; Nenhum &gt;" at index 0, followed by column captions in
        /// master order. Combo index i+1 therefore names column i, which
        /// cbGroup_SelectionChangeCommitted relies on.
        /// </summary>
        private void DisplayData()
        {
            pnButtons.BorderStyle = _pnButtons.PanelBorderStyle;
            pnButtons.BackColor = _pnButtons.PanelBackColor;
            btnLeft.Text = _pnButtons.ButtonLeftText;
            btnRight.Text = _pnButtons.ButtonRightText;
            lblPage.BorderStyle = _pnButtons.PageLabelBorderStyle;
            lblPage.Text = _pnButtons.PageLabelText;
            btnLeft.Width = _pnButtons.ButtonDefaultWidth;
            btnRight.Width = _pnButtons.ButtonDefaultWidth;
            lblPage.Font = _pnButtons.PageLabelFont;

            lblGroup.Text = _pnGroup.LabelGroupText;
            lblGroup.Width = _pnGroup.LabelGroupDefaultWidth;
            lblGroup.BackColor = _pnGroup.LabelGroupBackColor;
            pnGroup.Visible = _pnGroup.GroupVisible;

            if (_pnGroup.GroupVisible == true)
            {
                cbGroup.Items.Clear();
                cbGroup.Items.Add("< Nenhum >");
                cbGroup.Text = "< Nenhum >";
                cbGroup.DropDownStyle = ComboBoxStyle.DropDownList;
                for (int i = 0; i <= _MasterColumns.Count - 1; i++)
                {
                    _MasterGroups.Add(_MasterColumns[i].Field);
                    cbGroup.Items.Add(_MasterColumns[i].Text);
                }
            }
            ShowPageStatus();
        }

        /// <summary>
        /// Groups are collected from all master rows, not just the current page. They are distinct
        /// values of the grouping column in order of first appearance; for example, A, B, A, C
        /// yields A, B, C.
        /// </summary>
        private void DoAddGroups()
        {
            if (_pnGroup.GroupVisible == true)
            {
                if (_GroupColumn != -1)
                {
                    List<string> mItens = new List<string>();
                    for (int i = 0; i < _MasterItens.Count; i++)
                    {
                        if (mItens.IndexOf(_MasterItens[i][_GroupColumn]) < 0)
                        {
                            mItens.Add(_MasterItens[i][_GroupColumn]);
                        }
                    }

                    String[] t = new string[mItens.Count];
                    for (int i = 0; i <= mItens.Count - 1; i++)
                    {
                        t[i] = mItens[i];
                    }

                    lstItens.AddGroups(t);
                }
                else
                {
                    lstItens.Groups.Clear();
                }
            }

        }
        /// <summary>
        /// The grouping column is left out, so the columns after it shift left by one in the list.
        /// Row cells are trimmed the same way in DoAddItensList to stay aligned.
        /// </summary>
        private void DoAddColumns()
        {
            //add columns
            for (int i = 0; i <= _MasterColumns.Count - 1; i++)
            {
                if (_GroupColumn != -1)
                {
                    if (i != _GroupColumn)
                    {
                        lstItens.AddColumn(_MasterColumns[i]);
                    }
                }
                else
                {
                    lstItens.AddColumn(_MasterColumns[i]);
                }
            }
        }
        /// <summary>
        /// Page bounds are inclusive. With 50 lines, page 2 covers rows 50 to 99. Every master row
        /// is visited, but only those in range are added.
        /// </summary>
        private void DoAddItensList()
        {

            ////primeira linha da página atual
            int mPrimeiraLinha = _AmountOfLines * (_CurrentPage - 1);
            ////última linha da página atual
            int mUltimaLinha = (_CurrentPage * _AmountOfLines) - 1;

            //load itens
            for (int i = 0; i <= _MasterItens.Count - 1; i++)
            {
                if ((i >= mPrimeiraLinha) && (i <= mUltimaLinha))
                {
                    string strGrupo = string.Empty;

                    if (_pnGroup.GroupVisible == true)
                    {
                        // A row gets a group only when a group header equals its grouping value;
                        // otherwise it is added with an empty group name.
                        if (lstItens.Groups.Count > 0)
                        {
                            if (_GroupColumn != -1)
                            {
                                string _strTbl = _MasterItens[i][_GroupColumn];
                                for (int g = 0; g <= lstItens.Groups.Count - 1; g++)
                                {
                                    if (lstItens.Groups[g].Header == _strTbl)
                                    {
                                        strGrupo = _strTbl;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    List<String> lista = new List<string>();

                    String[] t = null;
                    if (_GroupColumn != -1)
                    {
                        // Copies every cell except the grouping one. The trailing master-index
                        // cell stays last, so SelectedIndex still finds it.
                        for (int c = 0; c <= _MasterItens[i].Length - 1; c++)
                        {
                            // Only the grouping column's cell is dropped from the row.
                            if (c == _GroupColumn)
                            {
                                continue;
                            }
                            lista.Add(_MasterItens[i][c]);
                        }
                        t = new string[lista.Count];
                        for (int c = 0; c <= lista.Count - 1; c++)
                        {
                            t[c] = lista[c];
                        }
                    }
                    else
                    {
                        t = _MasterItens[i];
                    }

                    // If adding a row throws, the row is skipped and the rest of the page still
                    // loads.
                    try
                    {
                        if (_pnGroup.GroupVisible == true)
                        {
                            lstItens.AddItems(t, strGrupo);
                        }
                        else
                        {
                            lstItens.AddItems(t);
                        }
                    }
                    catch { }
                }
            }
        }

        //events implemented
        private void btnLeft_Click(object sender, EventArgs e)
        {
            PreviousPage();
        }
        private void btnRight_Click(object sender, EventArgs e)
        {
            NextPage();
        }
        /// <summary>
        /// Subtracting 1 maps the combo entry to a column index, so "&lt; Nenhum &gt;" gives -1.
        /// For the column whose caption matches, the rows are rebuilt from the first table sorted
        /// ascending by that column's Field.
        /// </summary>
        private void cbGroup_SelectionChangeCommitted(object sender, EventArgs e)
        {
            _GroupColumn = cbGroup.SelectedIndex - 1;
            for (int i = 0; i <= _MasterColumns.Count - 1; i++)
            {
                if (_MasterColumns[i].Text == cbGroup.Text)
                {
                    string strOrdem = _MasterColumns[i].Field + " ASC ";
                    // Without a dataset or a Field, no rows are returned, and the master rows stay
                    // as they were.
                    DataRow[] dRow = (_ds != null && !string.IsNullOrEmpty(_MasterColumns[i].Field)) ? _ds.Tables[0].Select(string.Empty, strOrdem, DataViewRowState.CurrentRows) : new DataRow[0];
                    for (int r = 0; r <= dRow.Length - 1; r++)
                    {
                        // The extra cell is the slot that AddItens overwrites with the master
                        // index.
                        String[] itens = new String[_MasterColumns.Count + 1];
                        // ConvertValue.ToString is given the row's position in the table, so each
                        // sorted row is located by that position.
                        int idx = _ds.Tables[0].Rows.IndexOf(dRow[r]);
                        for (int c = 0; c <= _MasterColumns.Count - 1; c++)
                        {
                            itens[c] = Draberix.Class.ConvertValue.ToString(_MasterColumns[c].Field, idx, _ds);
                        }
                        // When Show has already run, the first call here clears the old master
                        // rows, so the sorted rows replace them instead of being appended.
                        AddItens(itens);
                    }

                    _CurrentPage = 1;
                    break;
                }
            }
            // This calls this class's Show, which hides Control.Show, and redisplays from page 1.
            Show();
        }

        //public methods
        private void ShowPageStatus()
        {
            string strPag = _pnButtons.PageLabelText;
            string strAtual = _CurrentPage.ToString();
            int int_TotalPag = 0;
            //recupera a quantidade total de páginas
            decimal dcQuantiPagina = (decimal)_MasterItens.Count / _AmountOfLines;
            bool blnTemResto = (dcQuantiPagina - Decimal.Truncate(dcQuantiPagina) != 0);
            if (blnTemResto == true)
            {
                try
                {
                    int_TotalPag = Convert.ToInt32(Decimal.Truncate(dcQuantiPagina) + 1);
                }
                catch
                { int_TotalPag = 0; }
            }
            else
            {
                try
                {
                    int_TotalPag = Convert.ToInt32(Decimal.Truncate(dcQuantiPagina));
                }
                catch
                { int_TotalPag = 0; }
            }

            string strPagTot = int_TotalPag.ToString();

            lblPage.Text = strPag + " " + strAtual + " / " + strPagTot;
            // Forces the label to repaint now, before any longer work that follows.
            lblPage.Update();
            // Left is disabled on page 1 and right on the last page. These are the only limits on
            // paging, because NextPage and PreviousPage do not clamp.
            btnLeft.Enabled = (_CurrentPage == 1) ? false : true;
            btnRight.Enabled = (_CurrentPage == int_TotalPag) ? false : true;
        }
        /// <summary>
        /// The order matters. Groups must exist before DoAddItensList matches rows to their
        /// headers, and columns are added before the rows that fill them.
        /// </summary>
        public void Show()
        {
            lstItens.Clear();

            if (_pnGroup.GroupVisible == true)
            {
                DoAddGroups();
            }

            DoAddColumns();

            DoAddItensList();

            // Marks the data as displayed, so the next AddColumn or AddItens starts a fresh set.
            _blnShowGrid = true;

            ShowPageStatus();
        }
        /// <summary>
        /// The shorter overloads fill in defaults: an empty Field, width 100, an empty format, left
        /// alignment, back color (190,205,213) and black text. Columns without a Field are skipped
        /// when grouping re-reads the dataset.
        /// </summary>
        public void AddColumn(string aText, int aSize, string aFormat, HorizontalAlignment aAlign, Color aBackColor, Color aForeColor)
        {
            AddColumn(aText, "", aSize, aFormat, aAlign, aBackColor, aForeColor);
        }
        public void AddColumn(string aText, int aSize, string aFormat, HorizontalAlignment aAlign, Color aBackColor)
        {
            AddColumn(aText, "", aSize, aFormat, aAlign, aBackColor, Color.Black);
        }
        public void AddColumn(string aText, int aSize, string aFormat, HorizontalAlignment aAlign)
        {
            AddColumn(aText, "", aSize, aFormat, aAlign, Color.FromArgb(190, 205, 213), Color.Black);
        }
        public void AddColumn(string aText, int aSize, string aFormat)
        {
            AddColumn(aText, "", aSize, aFormat, HorizontalAlignment.Left, Color.FromArgb(190, 205, 213), Color.Black);
        }
        public void AddColumn(string aText, int aSize)
        {
            AddColumn(aText, "", aSize, "", HorizontalAlignment.Left, Color.FromArgb(190, 205, 213), Color.Black);
        }

        public void AddColumn(string aText, string aField, int aSize, string aFormat, HorizontalAlignment aAlign, Color aBackColor)
        {
            AddColumn(aText, aField, aSize, aFormat, aAlign, aBackColor, Color.Black);
        }
        public void AddColumn(string aText, string aField, int aSize, string aFormat, HorizontalAlignment aAlign)
        {
            AddColumn(aText, aField, aSize, aFormat, aAlign, Color.FromArgb(190, 205, 213), Color.Black);
        }
        public void AddColumn(string aText, string aField, int aSize, string aFormat)
        {
            AddColumn(aText, aField, aSize, aFormat, HorizontalAlignment.Left, Color.FromArgb(190, 205, 213), Color.Black);
        }
        public void AddColumn(string aText, string aField, int aSize)
        {
            AddColumn(aText, aField, aSize, "", HorizontalAlignment.Left, Color.FromArgb(190, 205, 213), Color.Black);
        }
        public void AddColumn(string aText, string aField)
        {
            AddColumn(aText, aField, 100, "", HorizontalAlignment.Left, Color.FromArgb(190, 205, 213), Color.Black);
        }
        public void AddColumn(string aText)
        {
            AddColumn(aText, "", 100, "", HorizontalAlignment.Left, Color.FromArgb(190, 205, 213), Color.Black);
        }

        /// <summary>
        /// Columns should be added before rows. AddItens(DataSet) sizes each row from the current
        /// column count.
        /// </summary>
        public void AddColumn(string aText, string aField, int aSize, string aFormat, HorizontalAlignment aAlign, Color aBackColor, Color aForeColor)
        {
            if (_blnShowGrid == true)
            {
                _MasterColumns.Clear();
                _MasterItens.Clear();
                _MasterGroups.Clear();
                _blnShowGrid = false;
            }
            _CurrentPage = 1;
            talsatorListColumn k = new talsatorListColumn();
            k.Text = aText;
            k.Field = aField;
            k.Size = aSize;
            k.Format = aFormat;
            k.Align = aAlign;
            k.BackColor = aBackColor;
            k.ForeColor = aForeColor;
            _MasterColumns.Add(k);
        }
        /// <summary>
        /// The caller must supply one spare last cell, because it is overwritten with the row's
        /// master index; the third row added gets "2". An empty array makes the index -1, which
        /// throws.
        /// </summary>
        public void AddItens(String[] aSourceItens)
        {
            if (_blnShowGrid == true)
            {
                _MasterItens.Clear();
                _blnShowGrid = false;
            }
            aSourceItens[aSourceItens.Length - 1] = _MasterItens.Count.ToString();
            _MasterItens.Add(aSourceItens);
            _CurrentPage = 1;
        }
        /// <summary>
        /// Only the first table is read, one row array per data row. A null or empty dataset leaves
        /// everything unchanged; the warning box appears only in design mode.
        /// </summary>
        public void AddItens(DataSet ds)
        {
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                _ds = ds;
                for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
                {
                    String[] itens = new String[_MasterColumns.Count + 1];
                    for (int c = 0; c <= _MasterColumns.Count - 1; c++)
                    {
                        itens[c] = Draberix.Class.ConvertValue.ToString(_MasterColumns[c].Field, i, ds);
                    }
                    AddItens(itens);
                }
            }
            else
            {
                if (DesignMode == true)
                {
                    MessageBox.Show("Dataset vazio ou a consulta não retornou dados", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        /// <summary>
        /// Increments the page without bounds checks.
        /// </summary>
        public void NextPage()
        {
            _CurrentPage += 1;
            Show();
        }
        /// <summary>
        /// Decrements the page without bounds checks; the enabled state of the left button set by
        /// ShowPageStatus keeps the page at 1 or above.
        /// </summary>
        public void PreviousPage()
        {
            _CurrentPage -= 1;
            Show();
        }

        //inherits
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            DisplayData();
        }

        //members
        [System.ComponentModel.Category("Layout")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Acessa as propriedades do panel de botões")]
        public talsatorPanelButton PanelButtons
        {
            get
            {
                return _pnButtons;
            }
            set
            {
                // A null assignment is ignored, so the property never returns null.
                if (value != null)
                {
                    _pnButtons = value;
                    this.DisplayData();
                    this.Invalidate();
                }
            }
        }
        [System.ComponentModel.Category("Layout")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Acessa as propriedades do panel de agrupamento")]
        public talsatorPanelGroup PanelGroup
        {
            get
            {
                return _pnGroup;
            }
            set
            {
                if (value != null)
                {
                    _pnGroup = value;
                    this.DisplayData();
                    this.Invalidate();
                }
            }
        }

        [Category("Layout"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Altera o tipo da borda do panel que contém o talsatorListview")]
        public BorderStyle ListBorderStyle
        {
            get { return pnList.BorderStyle; }
            set
            {
                pnList.BorderStyle = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// The setter does not redisplay; the new size takes effect on the next Show.
        /// </summary>
        [Category("Layout"), DefaultValue(50)]
        [Description("Define a qtde máxima de linhas por página")]
        public int AmountOfLines
        {
            get { return _AmountOfLines; }
            set
            {
                _AmountOfLines = value;
            }
        }
        /// <summary>
        /// Returns the master position of the first selected row, not its index in the list, so it
        /// stays valid across pages and grouping.
        /// </summary>
        [Description("Define o índice selecionado no talsatorListview")]
        public int SelectedIndex
        {
            get
            {
                try
                {
                    // Returns the master index stored in the row's last cell; if there is
                    // no selection or the text is not a number, -1 is returned.
                    return Convert.ToInt32(lstItens.SelectedItems[0].SubItems[lstItens.SelectedItems[0].SubItems.Count - 1].Text);
                }
                catch
                {
                    return -1;
                }
            }
        }
    }

    /// <summary>
    /// Holds the grouping strip settings. Every setter raises PropertyChanged with no arguments, so
    /// the owning control reapplies them at once.
    /// </summary>
    [TypeConverter(typeof(PanelGroupTypeConverter))]
    public class talsatorPanelGroup
    {
        //privates
        private string _lblGroupText = "Agrupamento";
        private int _lblGroupDefaultWidth = 74;
        private System.Drawing.Color _lblGroupBackColor = System.Drawing.Color.Transparent;
        private bool _GroupVisible = true;
        private Draberix.Controls.PropertyChangedEventHandler _propertyChanged;

        //public
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free subscribe: the delegate is combined and swapped with CompareExchange, and
            // the loop retries if another thread replaced it in between.
            add
            {
                PropertyChangedEventHandler combined, previous, current;
                current = this._propertyChanged;
                do
                {
                    previous = current;
                    combined = (PropertyChangedEventHandler)Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, combined, previous);

                } while (previous != (object)current);
            }
            // Unsubscribes with the same retry loop, using Delegate.Remove instead of Combine.
            remove
            {

                PropertyChangedEventHandler combined, previous, current;
                current = this._propertyChanged;
                do
                {
                    previous = current;
                    combined = (PropertyChangedEventHandler)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, combined, previous);
                } while (previous != (object)current);
            }
        }

        //members
        [Category("Layout"), DefaultValue("Agrupamento")]
        [Description("Define o texto do label de agrupamento")]
        public string LabelGroupText
        {
            get
            {
                return _lblGroupText;
            }
            set
            {
                _lblGroupText = value;
                if (this._propertyChanged != null) this._propertyChanged();
            }
        }

        [Category("Layout"), DefaultValue(74)]
        [Description("Define o comprimento padrão do label de agrupamento")]
        public int LabelGroupDefaultWidth
        {
            get
            {
                return _lblGroupDefaultWidth;
            }
            set
            {
                _lblGroupDefaultWidth = value;
                if (this._propertyChanged != null) this._propertyChanged();
            }
        }

        [Category("Layout"), DefaultValue(typeof(Color), "Transparent")]
        [Description("Define a cor do label de agrupamento")]
        public System.Drawing.Color LabelGroupBackColor
        {
            get
            {
                return _lblGroupBackColor;
            }
            set
            {
                _lblGroupBackColor = value;
                if (this._propertyChanged != null) this._propertyChanged();
            }
        }

        [Category("Layout"), DefaultValue(true)]
        [Description("Define se o controle utiliza agrupamento ou não")]
        public bool GroupVisible
        {
            get
            {
                return _GroupVisible;
            }
            set
            {
                _GroupVisible = value;
                if (this._propertyChanged != null) this._propertyChanged();
            }
        }
    }

    /// <summary>
    /// Reporting property support lets the property grid show these settings as an expandable node.
    /// </summary>
    public class talsatorTypeConverterBase : TypeConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
    /// <summary>
    /// Lists the properties of the button panel settings type for the property grid.
    /// </summary>
    public class PanelButtonsTypeConverter : talsatorTypeConverterBase
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(typeof(talsatorPanelButton));
        }
    }
    /// <summary>
    /// Lists the properties of the grouping settings type for the property grid.
    /// </summary>
    public class PanelGroupTypeConverter : talsatorTypeConverterBase
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(typeof(talsatorPanelGroup));
        }
    }

}
