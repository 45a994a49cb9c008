using Telerik.XamarinForms.DataControls;

namespace Draberix.Pdv.Nano.Mobile_Controls
{
    /// <summary>The app's list: the Telerik list view the pages name as custom:NanoListView.</summary>
    public class NanoListView : RadListView
    {
    }
}
