/*
 * A Xamarin.Forms content page whose constructor only builds its declared controls.
 */
using Xamarin.Forms;

namespace Draberix.Pdv.Nano
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
