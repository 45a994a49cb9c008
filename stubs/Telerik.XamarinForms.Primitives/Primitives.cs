// Stands in for Telerik.XamarinForms.Primitives: RadPopup and RadSideDrawer show their content while IsOpen.
using Xamarin.Forms;

namespace Telerik.XamarinForms.Primitives
{
    public class RadPopup : ContentView
    {
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(RadPopup), false,
            propertyChanged: (b, o, n) => ((RadPopup)b).IsVisible = (bool)n);
        /// <summary>
        /// IsModal is only stored, and the popup shows in place in the layout rather than as an
        /// overlay that blocks input, as Telerik's popup does.
        /// </summary>
        public static readonly BindableProperty IsModalProperty = BindableProperty.Create(nameof(IsModal), typeof(bool), typeof(RadPopup), false);

        public RadPopup()
        {
            IsVisible = false;
        }

        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public bool IsModal { get => (bool)GetValue(IsModalProperty); set => SetValue(IsModalProperty, value); }
    }

    /// <summary>A side drawer: its content shows while IsOpen.</summary>
    public class RadSideDrawer : ContentView
    {
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(RadSideDrawer), false,
            propertyChanged: (b, o, n) => ((RadSideDrawer)b).IsVisible = (bool)n);

        public RadSideDrawer()
        {
            IsVisible = false;
        }

        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
    }
}
