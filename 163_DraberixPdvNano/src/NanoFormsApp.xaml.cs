using Xamarin.Forms;

namespace Draberix.Pdv.Nano
{
    public partial class NanoFormsApp : Application
    {
        public NanoFormsApp()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent so the page can resolve app-level resources.
            this.MainPage = new MainPage();
        }
    }
}
