using System.Windows;

namespace pdvconfig
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App :Application
    {

    }
}
