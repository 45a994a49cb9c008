/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from XAML compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Mobile_Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TemporaryWarningMessage : ContentView
    {
        public TemporaryWarningMessage()
        {
            // Builds the XAML-defined content; omitting this call leaves the view without its
            // markup children.
            InitializeComponent();
        }
    }
}
