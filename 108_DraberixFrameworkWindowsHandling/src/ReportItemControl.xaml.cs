/*
 * A WPF user control that shows a description and a value as two texts, with each property reading
 * and writing a named element's Text directly rather than keeping its own copy.
 */
using System.Windows.Controls;
using System.Windows;
namespace Draberix.Framework.Windows.Handling
{
    public partial class ReportItemControl : UserControl
    {
        public string Description
        {
            get{
                return this.txbDescription.Text;
            }
            set
            {
                this.txbDescription.Text = value;
            }
        }

        public string Value
        {
            get
            {
                return this.txbValue.Text;
            }
            set
            {
                this.txbValue.Text = value;
            }
        }
        public ReportItemControl()
        {
            // InitializeComponent loads the XAML and assigns txbDescription and txbValue, which
            // both properties depend on.
            InitializeComponent();
        }
    }
}
