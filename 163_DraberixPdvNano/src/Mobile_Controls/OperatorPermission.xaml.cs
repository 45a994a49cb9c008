using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Mobile_Controls
{
    /// <summary>
    /// Página XAML
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OperatorPermission : ContentView
    {
        /// <summary>
        /// Página XAML
        /// </summary>
        public OperatorPermission()
        {
            // Builds the XAML layout; the view sets no BindingContext, so bindings use the host's.
            InitializeComponent();
        }
    }
}
