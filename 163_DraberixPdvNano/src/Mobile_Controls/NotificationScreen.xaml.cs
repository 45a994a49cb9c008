/*
 * Content view whose layout comes from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Mobile_Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationScreen : ContentView
    {
        public NotificationScreen()
        {
            // Builds the XAML-declared elements; they exist only after this call.
            InitializeComponent();
        }
    }
}
