using System.Windows;

namespace Concentrador
{
    /// <summary>
    /// Starts the tray console: MainWindow (StartupUri) does all the start-up work.
    /// </summary>
    public partial class App : Application
    {
    }
}
