/*
 * Builds the cart page's Xamarin.Forms item templates in code. One template shows each bound item
 * as a small tappable label in a rounded blue frame, and a tap passes that item to the page's
 * ChangePaymentTypedValueTapped handler. The other shows a payment form's Name in a taller blue
 * frame. Both get their style and color through FindResource, which looks in the page's resources
 * first and then in the application's.
 */
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross.Forms.Views;
using Xamarin.Forms;

namespace Draberix.Pdv.Nano.Pages
{
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        DataTemplate CreatePaymentTypedValueTemplate()
        {
            // The factory runs once for each item shown, so each cell gets its own label,
            // recognizer and frame, and the resource lookups repeat for each cell.
            return new DataTemplate(() =>
            {
                var label = new Label
                {
                    FontSize = 12,
                    HeightRequest = 30,
                    Style = (Style)FindResource("TextBlockSmallWhiteStyle")
                };
                label.SetBinding(Label.TextProperty, ".");

                var tap = new TapGestureRecognizer();
                // Binding to "." makes the tapped item itself the command parameter, so the shared
                // handler can tell which value was chosen.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                tap.Tapped += ChangePaymentTypedValueTapped;
                label.GestureRecognizers.Add(tap);

                var stack = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Center,
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Center
                };
                stack.Children.Add(label);

                return new Frame
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    Padding = new Thickness(1),
                    BackgroundColor = (Color)FindResource("BlueDefault"),
                    CornerRadius = 5f,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Content = stack
                };
            });
        }

        DataTemplate CreatePaymentFormTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label
                {
                    Style = (Style)FindResource("TextBlockSmallWhiteStyle")
                };
                // OneWay is enough because the label only displays Name.
                label.SetBinding(Label.TextProperty, nameof(PaymentFormModel.Name), BindingMode.OneWay);

                return new Frame
                {
                    Padding = new Thickness(1),
                    BackgroundColor = (Color)FindResource("BlueDefault"),
                    CornerRadius = 5f,
                    HeightRequest = 50,
                    Content = label
                };
            });
        }

        object FindResource(string key)
        {
            // Page-level resources override application ones. If the page has no dictionary or
            // lacks the key, the application dictionary's indexer is used, and it throws when the
            // key is missing there too.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
