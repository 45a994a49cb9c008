// Stands in for Xceed.Wpf.Toolkit.WatermarkTextBox: a TextBox whose Watermark is shown as its tooltip while empty.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class WatermarkTextBox : System.Windows.Controls.TextBox
    {
        private object watermark;
        public object Watermark { get { return watermark; } set { watermark = value; ToolTip = value; } }
    }
}
