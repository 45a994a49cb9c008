/*
 * Code-behind that builds a Xamarin.Forms content view from its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Mobile_Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TemporaryAlertMessage : ContentView
    {
        public TemporaryAlertMessage()
        {
            // Creates the XAML-declared children; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
