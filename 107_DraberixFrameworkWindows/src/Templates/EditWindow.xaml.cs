/*
 * Code-behind for a XAML-defined window; its constructor must call InitializeComponent to load the
 * markup and hook up the handlers that the markup names.
 */
namespace Draberix.Framework.Windows.Templates
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class EditWindow : Window
    {
        public EditWindow()
        {
            this.InitializeComponent();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
