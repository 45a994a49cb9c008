/*
 * Xamarin.Forms content view whose constructor only builds the layout declared in its compiled
 * XAML.
 */
using System.Xml.Serialization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Mobile_Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NumericIntKeyboard : ContentView
    {
        public NumericIntKeyboard()
        {
            // Without this call, none of the XAML-defined controls exist.
            InitializeComponent();
        }
    }
}
