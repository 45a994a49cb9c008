using System.Windows;

namespace PDV.Setup
{
    public partial class App : Application
    {
        // The first argument is the process ("modo_automatico" runs unattended).
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            new SetupWindow(e.Args.Length > 0 ? e.Args[0] : "").Show();
        }
    }
}
