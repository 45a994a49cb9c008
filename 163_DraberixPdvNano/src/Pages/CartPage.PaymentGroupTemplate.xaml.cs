/*
 * Builds the item template for the payment group list: each item becomes a blue rounded frame
 * holding a centered label with the item's Name in title case, and tapping it runs the list's
 * AddPaymentCommand with that item. Styles, colors and converters are looked up on the page first,
 * then on the application.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Pdv.Nano.Mobile_Controls;

namespace Draberix.Pdv.Nano.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        private DataTemplate CreatePaymentGroupTemplate()
        {
            // The factory runs once per displayed item, so each item gets its own frame, label and
            // tap recognizer.
            return new DataTemplate(() =>
            {
                var frame = new Frame
                {
                    Padding = new Thickness(1),
                    BackgroundColor = (Color)FindStaticResource("BlueDefault"),
                    CornerRadius = 5f,
                    HeightRequest = 50
                };

                var stack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Center
                };

                var tap = new TapGestureRecognizer();
                // The item's BindingContext is the payment group itself, so the command is reached
                // through the list's BindingContext instead.
                tap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.AddPaymentCommand", source: NanoPaymentGroupList));
                // "." binds the parameter to the tapped payment group.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                tap.Tapped += TapGestureRecognizer_Payment_OnTapped;
                stack.GestureRecognizers.Add(tap);

                var label = new Label
                {
                    Margin = new Thickness(2),
                    HorizontalTextAlignment = TextAlignment.Center,
                    Style = (Style)FindStaticResource("TextBlockSmallWhiteStyle"),
                    VerticalTextAlignment = TextAlignment.Center
                };
                label.SetBinding(Label.TextProperty,
                    new Binding("Name", converter: (IValueConverter)FindStaticResource("ToTitleCaseConverter")));

                stack.Children.Add(label);
                frame.Content = stack;
                return frame;
            });
        }

        private object FindStaticResource(string key)
        {
            object value;
            // A key found in the page's own resources takes precedence over the application's.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            // Throws if the key is absent here too.
            return Xamarin.Forms.Application.Current.Resources[key];
        }
    }
}
