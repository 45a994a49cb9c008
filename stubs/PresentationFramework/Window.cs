// Stands in for WPF's PresentationFramework under Mono (tests only): the Window type PDV.BL's FNC names in a field signature, so the class loads.
namespace System.Windows
{
    public class Window
    {
    }
}
