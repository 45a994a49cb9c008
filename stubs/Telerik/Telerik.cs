// Stands in for Telerik UI (not served): RadDateTimePicker (WinForms), RadTimePicker and RadTileView (WPF), called members only.
using System;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.WinControls.UI
{
    /// <summary>A DateTimePicker whose empty value is NullDate.</summary>
    public class RadDateTimePicker : System.Windows.Forms.DateTimePicker, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public DateTime NullDate { get; set; }
        public DateTime? NullableValue
        {
            get { return Value == NullDate ? null : Value; }
            // Setting null leaves Value unchanged here, unlike Telerik, where null puts the picker
            // into its empty state.
            set { if (value.HasValue) Value = value.Value; }
        }
    }
}

namespace Telerik.Windows.Controls
{
    public enum DateTimePickerFormat { Long, Short }

    /// <summary>A time picker: a text box holding the time as text.</summary>
    public class RadTimePicker : System.Windows.Controls.TextBox
    {
        /// <summary>
        /// TimeInterval and DisplayFormat are only stored; there is no drop-down list of times as
        /// in Telerik's picker.
        /// </summary>
        public TimeSpan TimeInterval { get; set; } = TimeSpan.FromMinutes(30);
        public DateTimePickerFormat DisplayFormat { get; set; }
        public TimeSpan? SelectedTime
        {
            get { TimeSpan t; return TimeSpan.TryParse(Text, out t) ? t : null; }
            set { Text = value.HasValue ? value.Value.ToString(@"hh\:mm\:ss") : ""; }
        }
        public DateTime? SelectedValue
        {
            get { return SelectedTime.HasValue ? DateTime.Today + SelectedTime.Value : null; }
            set { SelectedTime = value.HasValue ? value.Value.TimeOfDay : null; }
        }
        public string CurrentDateTimeText { get { return Text; } set { Text = value; } }
    }

    /// <summary>Tiles in display order; Position is the tile's index.</summary>
    public class RadTileView : System.Windows.Controls.ItemsControl
    {
        public RadTileView() { ItemsPanel = new System.Windows.Controls.ItemsPanelTemplate(new System.Windows.FrameworkElementFactory(typeof(System.Windows.Controls.WrapPanel))); }
    }

    public class RadTileViewItem : System.Windows.Controls.HeaderedContentControl
    {
        private int position = -1;
        public int Position
        {
            get
            {
                var view = System.Windows.Controls.ItemsControl.ItemsControlFromItemContainer(this) ?? Parent as System.Windows.Controls.ItemsControl;
                return view != null ? view.Items.IndexOf(this) : position;
            }
            set { position = value; }
        }
    }
}
