/*
 * Code-behind for a Xamarin.Forms ContentView whose layout is defined in XAML compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Draberix.Pdv.Nano.Mobile_Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OptionScreen : ContentView
    {
        #region Construtor(es)
        public OptionScreen()
        {
            // Builds the XAML-defined content, so it must run before any named child element is
            // used.
            InitializeComponent();
        }
        #endregion
    }
}
