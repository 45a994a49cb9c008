/*
 * Code-behind for a XAML-defined view; the constructor only loads its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Mobile_Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlphaNumericKeyboard : ContentView
    {
        public AlphaNumericKeyboard()
        {
            InitializeComponent();
        }
    }
}
