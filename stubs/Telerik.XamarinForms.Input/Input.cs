// Stands in for Telerik.XamarinForms.Input and DataControls: RadEntry and RadButton on the Xamarin.Forms Entry and Button, RadListView on CollectionView.
using Xamarin.Forms;

namespace Telerik.XamarinForms.Input
{
    /// <summary>The border drawn around a RadEntry.</summary>
    public class BorderStyle
    {
        public Color BorderColor { get; set; }
        public Thickness BorderThickness { get; set; }
        public double CornerRadius { get; set; }
    }

    public class RadEntry : Entry
    {
        /// <summary>
        /// BorderStyle is only stored and nothing draws it, unlike Telerik's RadEntry, which draws
        /// this border.
        /// </summary>
        public static readonly BindableProperty BorderStyleProperty = BindableProperty.Create(nameof(BorderStyle), typeof(BorderStyle), typeof(RadEntry));
        public static readonly BindableProperty WatermarkTextProperty = BindableProperty.Create(nameof(WatermarkText), typeof(string), typeof(RadEntry), propertyChanged: (b, o, n) => ((RadEntry)b).Placeholder = (string)n);
        public static readonly BindableProperty WatermarkTextColorProperty = BindableProperty.Create(nameof(WatermarkTextColor), typeof(Color), typeof(RadEntry), Color.Default, propertyChanged: (b, o, n) => ((RadEntry)b).PlaceholderColor = (Color)n);

        public BorderStyle BorderStyle { get => (BorderStyle)GetValue(BorderStyleProperty); set => SetValue(BorderStyleProperty, value); }
        public string WatermarkText { get => (string)GetValue(WatermarkTextProperty); set => SetValue(WatermarkTextProperty, value); }
        public Color WatermarkTextColor { get => (Color)GetValue(WatermarkTextColorProperty); set => SetValue(WatermarkTextColorProperty, value); }
    }

    public class RadButton : Button
    {
    }

    /// <summary>A numeric entry whose Value follows the typed number.</summary>
    public class RadNumericInput : Entry
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double?), typeof(RadNumericInput), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((RadNumericInput)b).Text = n?.ToString());

        public double? Value { get => (double?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
    }
}

namespace Telerik.XamarinForms.DataControls.ListView
{
    public class ItemTapEventArgs : System.EventArgs
    {
        public ItemTapEventArgs(object item) { Item = item; }
        public object Item { get; }
    }
}

namespace Telerik.XamarinForms.DataControls
{
    using Telerik.XamarinForms.DataControls.ListView;

    /// <summary>A list whose tap on an item (a selection) raises ItemTapped with that item.</summary>
    public class RadListView : CollectionView
    {
        public RadListView()
        {
            SelectionMode = SelectionMode.Single;
            // ItemTapped comes from a selection change, so tapping the item that is already
            // selected raises nothing, unlike Telerik's RadListView, which raises it on every tap.
            SelectionChanged += (s, e) => { if (SelectedItem != null) ItemTapped?.Invoke(this, new ItemTapEventArgs(SelectedItem)); };
        }

        public event System.EventHandler<ItemTapEventArgs> ItemTapped;
    }
}
