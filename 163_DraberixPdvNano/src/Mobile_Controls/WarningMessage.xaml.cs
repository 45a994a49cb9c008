/*
 * Code-behind for a compiled XAML view that adds no logic beyond loading its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Mobile_Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WarningMessage : ContentView
    {
        public WarningMessage()
        {
            // Without this call, the content declared in the XAML is never built and the view
            // stays empty.
            InitializeComponent();
        }
    }
}
