/*
 * Code-behind for an options step that only loads its XAML layout and keeps no state or logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Draberix.Framework.Setup.UserControls
{
    /// <summary>
    /// Interaction logic for InstallOptions.xaml
    /// </summary>
    public partial class InstallOptions : UserControl
    {
        public InstallOptions()
        {
            InitializeComponent();
        }
    }
}
