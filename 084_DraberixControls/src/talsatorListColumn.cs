using System;
using System.Drawing;
using System.Windows.Forms;

namespace Draberix.Controls
{
    /// <summary>
    /// One column definition of talsatorListView / talsatorMasterListview: header text, data field, width,
    /// display format, alignment and colours.
    /// </summary>
    [Serializable]
    public class talsatorListColumn
    {
        public string Text { get; set; }
        public string Field { get; set; }
        public int Size { get; set; }
        public string Format { get; set; }
        public HorizontalAlignment Align { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
    }
}
