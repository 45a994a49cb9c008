/*
 * Code-behind for a XAML content view whose constructor only loads its compiled markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Mobile_Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NumericViewKeyboard : ContentView
    {
        public NumericViewKeyboard()
        {
            // Without this call the children declared in XAML are never created.
            InitializeComponent();
        }
    }
}
