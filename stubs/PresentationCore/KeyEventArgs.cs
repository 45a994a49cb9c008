// Stands in for WPF's PresentationCore under Mono (tests only): the types named in the signatures of the till's window
// overrides (FrmMenuComanda.OnPreviewKeyDown/Up), so those window classes load for their static helpers.
namespace System.Windows.Input
{
    public class KeyEventArgs
    {
    }
}
