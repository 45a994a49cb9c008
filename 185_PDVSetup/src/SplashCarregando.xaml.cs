/*
 * A WPF window with no logic of its own; InitializeComponent builds it from its XAML.
 */
using System.Windows;

namespace PDV.Setup
{
    public partial class SplashCarregando : Window
    {
        public SplashCarregando()
        {
            InitializeComponent();
        }
    }
}
