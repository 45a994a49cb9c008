// Stands in for WPF's PresentationFramework under Mono (tests only): the WPF types named in field signatures and class headers
// (PDV.BL's FNC, the till's GBL and the window and control types of its fields), so the classes load.
namespace System.Windows
{
    public class Window
    {
    }

    public class ResourceDictionary
    {
    }
}

namespace System.Windows.Markup
{
    public interface IStyleConnector
    {
        void Connect(int connectionId, object target);
    }
}

namespace System.Windows.Controls
{
    public class TextBox
    {
    }

    public class UserControl
    {
    }

    public class Grid
    {
    }

    public class TextBlock
    {
    }

    public class DataGrid
    {
    }

    public class Label
    {
    }
}
