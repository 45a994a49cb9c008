/*
 * Extends the WinForms ListView into a details grid driven by a list of column definitions, each
 * holding a caption, field name, width, format, alignment and colors. Callers register definitions
 * with AddColumn, and AddItems turns them into headers on first use. It then fills rows from
 * string arrays or from the first table of a DataSet, formatting each cell by its column's format
 * string. Rows can go into named groups and can be read or written by field name through getField
 * and setField. They are restriped in two alternating colors after each insertion and each
 * header-click sort, and the owner-drawn header marks the sorted column with a small triangle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Database;
using System.Data;
using System.ComponentModel;
using System.Collections;

namespace Draberix.Controls
{
    public class talsatorListview : ListView
    {
        /// <summary>
        /// Two sorters with separate state: _ls is used while the control has no groups and _lsg
        /// once any group exists, so column and direction are remembered separately for the flat
        /// and the grouped layouts.
        /// </summary>
        talsatorListViewColumnSorter _ls;
        talsatorListViewColumnGroupSorter _lsg;

        [Description("Este evento é chamado antes do item ser incluído no controle. Utilize-o para fazer personalizações no item antes de incluí-lo.")]
        [Category("Inclusão")]
        public event AddItemEventHandler OnBeforeAddItem;

        [Description("Este evento é chamado despois que o item foi incluído. Utilize-o para realizar alguma ação após a inclusão do Item")]
        [Category("Inclusão")]
        public event AddItemEventHandler OnAfterAddItem;
        
        /// <summary>
        /// Default zebra colors that AssignItemBackColor applies to even and odd positions; they
        /// replace any per-column back color set while an item is added.
        /// </summary>
        private Color _ItemBackColor = Color.FromArgb(190, 205, 213);
        private Color _ItemAlternateBackColor = Color.FromArgb(232, 232, 232);
        /// <summary>
        /// Column definitions that are separate from the visible Columns collection; index i here
        /// matches header i and SubItems[i] of every row, which is what GetFieldIndex and getField
        /// rely on.
        /// </summary>
        private List<talsatorListColumn> _ListColumns = new List<talsatorListColumn>();

        public talsatorListview()
        {
            BackColor = Color.WhiteSmoke;
            
            View = View.Details;
            FullRowSelect = true;
            // OwnerDraw must be on for OnDrawColumnHeader, OnDrawItem and OnDrawSubItem to be
            // called; only the header is actually painted by hand.
            OwnerDraw = true;
            HideSelection = false;

            _ls = new talsatorListViewColumnSorter();
            _lsg = new talsatorListViewColumnGroupSorter();
            
            this.ColumnClick += new ColumnClickEventHandler(talsatorListview_ColumnClick);
        }

        [Description("Remove todos os itens e colunas do controle")]
        public void Clear()
        {
            // Besides items and headers, groups and column definitions are emptied too, so the
            // next AddColumn calls start a fresh layout and AddItems rebuilds headers from them.
            base.Clear();
            Groups.Clear();
            ListColumns.Clear();

        }

        #region Eventos

        /// <summary>
        /// Picks the sorter by the current layout, then either flips the direction for a repeated
        /// click or switches to the clicked column in ascending order. Example: the sorters start
        /// at column 0 with SortOrder.None, so a first click on column 0 sees a match, finds it is
        /// not Ascending and sets Ascending; a first click on column 2 sets column 2 and Ascending.
        /// </summary>
        private void talsatorListview_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (Groups.Count == 0)
            {
                ListViewItemSorter = _ls;
                if (e.Column == _ls.SortColumn)
                {
                    if (_ls.Order == SortOrder.Ascending)
                    {
                        _ls.Order = SortOrder.Descending;
                    }
                    else
                    {
                        _ls.Order = SortOrder.Ascending;
                    }
                }
                else
                {
                    _ls.SortColumn = e.Column;
                    _ls.Order = SortOrder.Ascending;
                }
            }
            else
            {
                ListViewItemSorter = _lsg;
                if (e.Column == _lsg.SortColumn)
                {
                    if (_lsg.Order == SortOrder.Ascending)
                    {
                        _lsg.Order = SortOrder.Descending;
                    }
                    else
                    {
                        _lsg.Order = SortOrder.Ascending;
                    }
                }
                else
                {
                    _lsg.SortColumn = e.Column;
                    _lsg.Order = SortOrder.Ascending;
                }
            }

            // Stripes are positional, so after items move they are recomputed; without this the
            // alternating colors would follow the old row order.
            Sort();
            AssignItemBackColor();

        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            // Maps the header's HorizontalAlignment onto StringFormat alignment so the hand-drawn
            // caption lines up like the column's data.
            using (StringFormat sf = new StringFormat())
            {
                switch (e.Header.TextAlign)
                {
                    case HorizontalAlignment.Left:
                        sf.Alignment = StringAlignment.Near;
                        break;
                    case HorizontalAlignment.Center:
                        sf.Alignment = StringAlignment.Center;
                        break;
                    case HorizontalAlignment.Right:
                        sf.Alignment = StringAlignment.Far;
                        break;
                }
                e.DrawBackground();

                // Text is drawn inside a rectangle inset by 2 pixels on every side, leaving a
                // margin from the header borders.
                Rectangle r = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, e.Bounds.Width - 4, e.Bounds.Height - 4);
                e.Graphics.DrawString(e.Header.Text, e.Font, new SolidBrush(e.ForeColor), r, sf);

            }

            // The arrow is only drawn once a header click has set a sorter, and it reads the state
            // of whichever sorter matches the current layout, the same choice the click handler
            // makes.
            if (this.ListViewItemSorter != null)
            {
                int SortColumn = -1;
                SortOrder OrderOfSort = SortOrder.None;

                if (Groups.Count == 0)
                {
                    SortColumn = _ls.SortColumn;
                    OrderOfSort = _ls.Order;
                }
                else
                {
                    SortColumn = _lsg.SortColumn;
                    OrderOfSort = _lsg.Order;
                }

                if (SortColumn == e.ColumnIndex)
                {
                    // A 7 by 4 pixel box placed 12 pixels in from the header's right edge and 6
                    // pixels down holds the triangle.
                    Rectangle rc = new Rectangle(e.Bounds.X + e.Bounds.Width - 12, e.Bounds.Y + 6, 7, 4);

                    if (OrderOfSort == SortOrder.Ascending)
                    {
                        // Ascending: two points on the top edge and one at the bottom center, so
                        // the triangle points down.
                        e.Graphics.FillPolygon(new SolidBrush(Color.Gray), new Point[] {
                            new Point(rc.X, rc.Y),
                            new Point(rc.Right, rc.Y),
                            new Point(rc.X + rc.Width / 2, rc.Bottom) });
                    }
                    else if (OrderOfSort == SortOrder.Descending)
                    {
                        // Descending: apex at the top center and base on the bottom edge, so the
                        // triangle points up; SortOrder.None draws nothing.
                        e.Graphics.FillPolygon(new SolidBrush(Color.Gray), new Point[] {
                            new Point(rc.X + rc.Width / 2, rc.Y-1),
                            new Point(rc.X - 1, rc.Bottom),
                            new Point(rc.Right, rc.Bottom) });
                    }
                }

            }
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            base.OnDrawItem(e);
            // Rows and cells are left to the default system drawing; only the header is custom.
            e.DrawDefault = true;
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);
            e.DrawDefault = true;
        }

        #endregion

        #region Funções
        
        /// <summary>
        /// Linear search of the column definitions by Field, returning the first match or -1.
        /// Columns added through overloads without a field have Field "", so looking up "" returns
        /// the first of those.
        /// </summary>
        private int GetFieldIndex(string aField)
        {
            try
            {
                for (int i = 0; i < _ListColumns.Count; i++)
                {
                    if (aField == _ListColumns[i].Field)
                        return i;
                }

                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Obtém um valor da coluna do controle referente ao item selecionado
        /// </summary>
        /// <param name="aFieldName">O caminho do campo Ex: Cliente.Nome</param>
        /// <returns>Um dado do tipo ConvertValue</returns>
        public ConvertValue getField(string aFieldName)
        {
            try
            {
                // Reads from the first selected row; with nothing selected the result wraps an
                // empty string, the same value returned for an unknown field.
                if (SelectedIndices.Count != 0)
                {
                    return getField(aFieldName, SelectedIndices[0]);
                }
                else
                {
                    return new ConvertValue("");
                }
            }
            catch
            {
                return new ConvertValue("");
            }
        }

        /// <summary>
        /// The index of the matching definition is used directly as the subitem index, since
        /// definition i corresponds to SubItems[i]. An unknown field, a row out of range or any
        /// other exception yields a ConvertValue wrapping "".
        /// </summary>
        public ConvertValue getField(string aFieldName, int aRow)
        {
            try
            {
                int i = GetFieldIndex(aFieldName);
                if (i == -1)
                {
                    return new ConvertValue("");
                }
                else
                {
                    return new ConvertValue(Items[aRow].SubItems[i].Text);
                }
            }
            catch
            {
                return new ConvertValue("");
            }
        }

        /// <summary>
        /// Writes to the first selected row and does nothing when no row is selected.
        /// </summary>
        public void setField(string aFieldName, string aValue)
        {
            if (SelectedIndices.Count != 0)
            {
                setField(aFieldName, aValue, SelectedIndices[0]);
            }
        }

        /// <summary>
        /// Unlike getField, nothing here is caught, so an unknown field or an out-of-range row
        /// raises to the caller; the value is stored as given, without the column format.
        /// </summary>
        public void setField(string aFieldName, string aValue, int aRow)
        {
            int i = GetFieldIndex(aFieldName);
            Items[aRow].SubItems[i].Text = aValue;
        }

        /// <summary>
        /// Serve para adicionar colunas ao listview dinamicamente
        /// </summary>
        /// <param name="aText">O Texto a ser exibido na coluna</param>
        /// <param name="aSize">O Tamanho da coluna</param>
        /// <param name="aFormat">O format de exibição dos dados</param>
        /// <param name="aAlign">O alinhamento dos dados</param>
        /// <param name="aBackColor">A cor de fundo da coluna</param>
        /// <param name="aForeColor">A cor da fonte da coluna</param>
        public void AddColumn(string aText, int aSize, string aFormat, HorizontalAlignment aAlign, Color aBackColor, Color aForeColor)
        {
            // The short AddColumn overloads all funnel into the seven-argument version, filling
            // missing values with field "", width 100, no format, left alignment, Bisque back
            // color and Black fore color.
            AddColumn(aText, "", aSize, aFormat, aAlign, aBackColor, aForeColor);
        }

        public void AddColumn(string aText, int aSize, string aFormat, HorizontalAlignment aAlign, Color aBackColor)
        {
            AddColumn(aText, "", aSize, aFormat, aAlign, aBackColor, Color.Black);
        }

        public void AddColumn(string aText, int aSize, string aFormat, HorizontalAlignment aAlign)
        {
            AddColumn(aText, "", aSize, aFormat, aAlign, Color.Bisque, Color.Black);
        }

        public void AddColumn(string aText, int aSize, string aFormat)
        {
            AddColumn(aText, "", aSize, aFormat, HorizontalAlignment.Left, Color.Bisque, Color.Black);
        }

        public void AddColumn(string aText, int aSize)
        {
            AddColumn(aText, "", aSize, "", HorizontalAlignment.Left, Color.Bisque, Color.Black);
        }

        public void AddColumn(string aText, int aSize, HorizontalAlignment aAlign)
        {
            AddColumn(aText, "", aSize, "", aAlign, Color.Bisque, Color.Black);
        }

        public void AddColumn(string aText, string aField, int aSize, string aFormat, HorizontalAlignment aAlign, Color aBackColor)
        {
            AddColumn(aText, aField, aSize, aFormat, aAlign, aBackColor, Color.Black);
        }

        public void AddColumn(string aText, string aField, int aSize, string aFormat, HorizontalAlignment aAlign)
        {
            AddColumn(aText, aField, aSize, aFormat, aAlign, Color.Bisque, Color.Black);
        }

        public void AddColumn(string aText, string aField, int aSize, string aFormat)
        {
            AddColumn(aText, aField, aSize, aFormat, HorizontalAlignment.Left, Color.Bisque, Color.Black);
        }

        public void AddColumn(string aText, string aField, int aSize)
        {
            AddColumn(aText, aField, aSize, "", HorizontalAlignment.Left, Color.Bisque, Color.Black);
        }

        public void AddColumn(string aText, string aField)
        {
            AddColumn(aText, aField, 100, "", HorizontalAlignment.Left, Color.Bisque, Color.Black);
        }

        public void AddColumn(string aText)
        {
            AddColumn(aText, "", 100, "", HorizontalAlignment.Left, Color.Bisque, Color.Black);
        }

        /// <summary>
        /// Only records the definition; no header appears until AssignListColumns runs, which
        /// AddItems does on its own when the control has no columns yet.
        /// </summary>
        public void AddColumn(string aText, string aField, int aSize, string aFormat, HorizontalAlignment aAlign, Color aBackColor, Color aForeColor)
        {
            talsatorListColumn column = new talsatorListColumn();
            column.Text = aText;
            column.Field = aField;
            column.Size = aSize;
            column.Format = aFormat;
            column.Align = aAlign;
            column.BackColor = aBackColor;
            column.ForeColor = aForeColor;
            this.ListColumns.Add(column);
        }

        public void AddColumn(talsatorListColumn aColumn)
        {
            this.ListColumns.Add(aColumn);
        }

        /// <summary>
        /// Rebuilds the visible headers from the definitions, using just text, width and alignment;
        /// format, field and colors stay in the definitions for AddItems and getField. With no
        /// definitions the existing headers are left untouched.
        /// </summary>
        public void AssignListColumns()
        {
            if (this.ListColumns.Count != 0)
            {
                Columns.Clear();

                ColumnHeader[] ch = new ColumnHeader[this.ListColumns.Count];

                for (int i = 0; i <= this.ListColumns.Count - 1; i++)
                {
                    ColumnHeader c = new ColumnHeader();
                    c.Text = this.ListColumns[i].Text;
                    c.Width = this.ListColumns[i].Size;
                    c.TextAlign = this.ListColumns[i].Align;
                    ch[i] = c;
                }

                Columns.AddRange(ch);
            }
        }

        /// <summary>
        /// Runs the query and makes one group per row, taken from the first column of the result.
        /// </summary>
        public void AddGroups(string aSQL, DatabaseConnection aDb)
        {
            AddGroups(aDb.AsDataset(aSQL));
        }

        public void AddGroups(DataSet D)
        {
            // Only the first table is read; a row whose first value cannot be read or added is
            // skipped without stopping the loop.
            if (D.Tables.Count != 0)
            {
                for (int i = 0; i < D.Tables[0].Rows.Count; i++)
                {
                    try
                    {
                        AddGroup(D.Tables[0].Rows[i][0].ToString());
                    }
                    catch
                    {
                    }
                }
            }
        }

        public void AddGroups(string[] aGroups)
        {
            foreach (string s in aGroups)
            {
                AddGroup(s);
            }
        }
        
        public void AddGroup(string aGroup)
        {
            // The same text serves as key and header; FindGroup matches on the header text.
            Groups.Add(new ListViewGroup(aGroup, aGroup));
        }

        public void ClearGroups()
        {
            Groups.Clear();
        }

        /// <summary>
        /// Returns the first group whose header equals the text, or null when none matches.
        /// </summary>
        private ListViewGroup FindGroup(string aGroup)
        {
            foreach (ListViewGroup g in Groups)
            {
                if (g.Header.Equals(aGroup))
                {
                    return g;
                }
            }
            return null;
        }

        public void AddItems(string[] aSourceItens)
        {
            AddItems(aSourceItens, string.Empty);
        }

        /// <summary>
        /// Adds one row: element 0 becomes the item text and the rest become subitems, each
        /// formatted by the definition at the same index. Headers are built from the definitions on
        /// first use; a null or empty array adds nothing, and with no columns at all the user gets
        /// a warning instead.
        /// </summary>
        public void AddItems(string[] aSourceItens, string aGroup)
        {
            if (this.Columns.Count == 0)
            {
                AssignListColumns();
            }

            if (this.Columns.Count > 0 )
            {
                if (aSourceItens != null)
                {
                    if (aSourceItens.Length > 0)
                    {
                        ListViewItem item = null;
                        // With a group name the item is created inside the matching group; if that
                        // creation throws, the item is created with no group instead.
                        try
                        {
                            if (!string.IsNullOrEmpty(aGroup))
                            {
                                item = new ListViewItem(aSourceItens[0], FindGroup(aGroup));
                            }
                            else
                            {
                                item = new ListViewItem(aSourceItens[0]);
                            }
                        }
                        catch
                        {
                            item = new ListViewItem(aSourceItens[0]);
                        }

                        // One slot per value after the first, so sub[i - 1] holds value i.
                        string[] sub = new string[aSourceItens.Length - 1];
                        for (int i = 0; i <= aSourceItens.Length - 1; i++)
                        {
                            if (i == 0)
                            {
                            }
                            else if (i > ListColumns.Count - 1)
                            {
                                sub[i - 1] = aSourceItens[i];
                            }
                            else
                            {
                                if (ListColumns[i].Format != null)
                                {
                                    if (!string.IsNullOrEmpty(ListColumns[i].Format.Trim()))
                                    {
                                        string formatation = null;
                                        try
                                        {
                                            formatation = ListColumns[i].Format.Trim();
                                        }
                                        catch
                                        {
                                            formatation = string.Empty;
                                        }

                                        if (!string.IsNullOrEmpty(formatation))
                                        {
                                            // A format containing '#', such as "#,##0.00", is
                                            // treated as numeric: the text goes through
                                            // Convert.ToDecimal, and text that cannot be parsed is
                                            // shown as 0 in that format.
                                            if (formatation.IndexOf("#") >= 0)
                                            {
                                                decimal vl = 0;
                                                try
                                                {
                                                    vl = Convert.ToDecimal(aSourceItens[i]);
                                                }
                                                catch
                                                {
                                                    vl = 0;
                                                }
                                                sub[i - 1] = vl.ToString(formatation);
                                            }
                                            else if (formatation.IndexOf("d") >= 0 || formatation.IndexOf("h") >= 0 || formatation.IndexOf("H") >= 0)
                                            {
                                                DateTime vl = DateTime.Now;
                                                try
                                                {
                                                    vl = Convert.ToDateTime(aSourceItens[i]);
                                                    sub[i - 1] = vl.ToString(formatation);
                                                }
                                                catch
                                                {
                                                    sub[i - 1] = aSourceItens[i];
                                                }
                                            }
                                            else
                                            {
                                                sub[i - 1] = aSourceItens[i];
                                            }
                                        }
                                    }
                                    else
                                    {
                                        sub[i - 1] = aSourceItens[i];
                                    }
                                }
                            }
                        }
                        item.SubItems.AddRange(sub);

                        int ItemIndex = this.Items.Count - 1;

                        // Item and subitem colors come from the first two column definitions,
                        // column 1 for odd ItemIndex values and column 0 otherwise. When only one
                        // definition exists, reading column 1 throws and the catch falls back to
                        // column 0.
                        try
                        {
                            if (!(ItemIndex % 2 == 0))
                            {
                                item.BackColor = ListColumns[1].BackColor;
                            }
                            else
                            {
                                item.BackColor = ListColumns[0].BackColor;
                            }
                        }
                        catch
                        {
                            item.BackColor = ListColumns[0].BackColor;
                        }

                        try
                        {
                            if (!(ItemIndex % 2 == 0))
                            {
                                item.ForeColor = ListColumns[1].ForeColor;
                            }
                            else
                            {
                                item.ForeColor = ListColumns[0].ForeColor;
                            }
                        }
                        catch
                        {
                            item.ForeColor = ListColumns[0].ForeColor;
                        }

                        for (int i = 0; i <= item.SubItems.Count - 1; i++)
                        {
                            try
                            {
                                if (!(ItemIndex % 2 == 0))
                                {
                                    item.SubItems[i].BackColor = ListColumns[1].BackColor;
                                }
                                else
                                {
                                    item.SubItems[i].BackColor = ListColumns[0].BackColor;
                                }
                            }
                            catch
                            {
                                item.SubItems[i].BackColor = ListColumns[0].BackColor;
                            }


                            try
                            {
                                if (!(ItemIndex % 2 == 0))
                                {
                                    item.SubItems[i].ForeColor = ListColumns[1].ForeColor;
                                }
                                else
                                {
                                    item.SubItems[i].ForeColor = ListColumns[0].ForeColor;
                                }
                            }
                            catch
                            {
                                item.SubItems[i].ForeColor = ListColumns[0].ForeColor;
                            }
                        }

                        if (OnBeforeAddItem != null)
                        {
                            // The item is passed by reference, so a handler can change it or
                            // replace it completely before it is inserted.
                            OnBeforeAddItem(ref item);
                        }

                        Items.Add(item);

                        if (OnAfterAddItem != null)
                        {
                            OnAfterAddItem(ref item);
                        }

                        // Restriping the whole list after each insert overwrites the item back
                        // color chosen above with the zebra colors; fore colors from the
                        // definitions remain.
                        this.AssignItemBackColor();

                    }
                }
            }
            else
            {
                MessageBox.Show("Primeiro acrescente colunas ao listview antes de tentar inserir os itens", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Builds each row's strings from the DataSet by reading each definition's Field at row i.
        /// The strings then go through the string-array AddItems, which applies the column formats
        /// again by its own rules.
        /// </summary>
        public void AddItems(DataSet ds, string strGroup)
        {
            if ((ds != null) && (ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
            {
                // BeginUpdate and EndUpdate bracket the loop so the control does not repaint per
                // row; the finally block ends the update and restripes even if a row throws.
                this.BeginUpdate();
                try
                {
                    for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
                    {
                        string[] sub = new string[this.ListColumns.Count];

                        for (int j = 0; j <= this.ListColumns.Count - 1; j++)
                        {
                            try
                            {
                                // Here a format containing '/' or ':' counts as a date and one
                                // containing ',' as a number. Example: "dd/MM/yyyy" reads a
                                // DateTime and "#,##0.00" reads a decimal; any other format reads
                                // the value as a string.
                                if ((this.ListColumns[j].Format.IndexOf("/") != -1) || (this.ListColumns[j].Format.IndexOf(":") != -1))
                                {
                                    DateTime DataFormatada = ConvertValue.ToDateTime(this.ListColumns[j].Field, i, ds);
                                    sub[j] = DataFormatada.ToString(this.ListColumns[j].Format);
                                }
                                else if (this.ListColumns[j].Format.IndexOf(",") != -1)
                                {
                                    decimal ValorFormatado = Draberix.Class.ConvertValue.ToDecimal(this.ListColumns[j].Field, i, ds);
                                    sub[j] = ValorFormatado.ToString(this.ListColumns[j].Format);
                                }
                                else
                                {
                                    sub[j] = Draberix.Class.ConvertValue.ToString(this.ListColumns[j].Field, i, ds);
                                }
                            }
                            catch
                            {
                                // A null format, a missing field or a failed conversion leaves
                                // that cell empty instead of dropping the row.
                                sub[j] = "";
                            }
                        }

                        this.AddItems(sub, strGroup);

                    }
                }
                finally
                {
                    this.AssignItemBackColor();
                    this.EndUpdate();
                }
            }
            else
            {
                // An empty or missing result only shows a warning in the designer; at run time
                // nothing happens.
                if (this.DesignMode)
                {
                    MessageBox.Show("Dataset vazio ou a consulta não retornou dados", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        public void AddItems(DataSet ds)
        {
            AddItems(ds, string.Empty);
        }

        public void AddItems(string aSQL, DatabaseConnection aDb)
        {
            AddItems(aSQL, aDb, string.Empty);
        }

        /// <summary>
        /// Errors from the query or while adding rows are swallowed, so a failing query leaves the
        /// list as it was; the DataSet is disposed once its rows have been copied.
        /// </summary>
        public void AddItems(string aSQL, DatabaseConnection aDb, string strGroup)
        {
            try
            {
                DataSet ds = aDb.AsDataset(aSQL);

                AddItems(ds, strGroup);

                ds.Dispose();
            }
            catch
            {
            }
            
        }

        public void AlterItem(string[] Source)
        {
            if (SelectedIndices.Count != 0)
            {
                AlterItem(SelectedIndices[0], Source);
            }
        }

        /// <summary>
        /// Overwrites texts position by position starting at SubItems[0], which is the item text;
        /// no column formatting is applied, and Source should not be longer than the row's subitem
        /// count.
        /// </summary>
        public void AlterItem(int Index, string[] Source)
        {
            for (int i = 0; i < Source.Length; i++)
            {
                Items[Index].SubItems[i].Text = Source[i];
            }
        }

        /// <summary>
        /// Grouped rows are striped by the sum of group index and position within the group.
        /// Example: group 0 row 0 gives 0, even, so ItemBackColor; group 1 row 0 gives 1, odd, so
        /// ItemAlternateBackColor, so consecutive groups start on different colors. Without groups
        /// the plain item index decides.
        /// </summary>
        public void AssignItemBackColor()
        {
            if (Groups.Count != 0)
            {
                for (int i = 0; i < Groups.Count; i++)
                {
                    for (int j = 0; j < Groups[i].Items.Count; j++)
                    {
                        if ((i + j) % 2 == 0)
                        {
                            Groups[i].Items[j].BackColor = _ItemBackColor;
                        }
                        else
                        {
                            Groups[i].Items[j].BackColor = _ItemAlternateBackColor;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    if (i % 2 == 0)
                    {
                        Items[i].BackColor = _ItemBackColor;
                    }
                    else
                    {
                        Items[i].BackColor = _ItemAlternateBackColor;
                    }
                }
            }
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Redeclared so the designer default matches the Details view set in the constructor.
        /// </summary>
        [Category("Appearance")]
        [Description("Define o modo de visualização do listview")]
        [DefaultValue(typeof(View), "Details")]
        public new View View
        {
            get { return base.View; }
            set { base.View = value; }
        }

        /// <summary>
        /// Redeclared so the designer default matches the WhiteSmoke set in the constructor.
        /// </summary>
        [Category("Appearance")]
        [Description("Define a cor de fundo do listview")]
        [DefaultValue(typeof(Color), "WhiteSmoke")]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        [Description("Primeira cor de fundo do item - Efeito zebrado")]
        [Category("Appearance")]
        [DefaultValue(typeof(ralmefenTalsatorListColors), "talsatorListColor1")]
        public Color ItemBackColor
        {
            // Changing either zebra color does not repaint rows; the new value appears at the next
            // AssignItemBackColor, which runs after each insert and each header-click sort.
            get { return _ItemBackColor; }
            set { _ItemBackColor = value; }
        }

        [Category("Appearance")]
        [Description("Segunda cor de fundo do item - Efeito zebrado")]
        [DefaultValue(typeof(ralmefenTalsatorListColors), "talsatorListColor2")]
        public Color ItemAlternateBackColor
        {
            get { return _ItemAlternateBackColor; }
            set { _ItemAlternateBackColor = value; }
        }

        /// <summary>
        /// Returns the live list, so callers can add, remove or edit definitions directly; changes
        /// reach the headers only through AssignListColumns.
        /// </summary>
        public List<talsatorListColumn> ListColumns
        {
            get { return _ListColumns; }
        }

        #endregion


    }

    /// <summary>
    /// Shared state for the two sorters: the column to compare and the direction, which the list
    /// view's click handler and header painting read and set. Subclasses supply Compare.
    /// </summary>
    abstract class talsatorListViewBaseSorter : IComparer
    {
        private int ColumnToSort;
        private SortOrder OrderOfSort;

        public abstract int Compare(object x, object y);

        // Constructor
        public talsatorListViewBaseSorter()
        {
            // SortOrder.None together with the default column 0 means a first click on column 0
            // sorts ascending rather than descending.
            OrderOfSort = SortOrder.None;
        }

        public int SortColumn
        {
            get { return ColumnToSort; }
            set { ColumnToSort = value; }
        }

        public SortOrder Order
        {
            get { return OrderOfSort; }
            set { OrderOfSort = value; }
        }
    } 
}
