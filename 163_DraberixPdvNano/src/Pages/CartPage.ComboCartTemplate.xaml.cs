/*
 * Builds the row template for the combo cart list, where each row shows a product name, its sell
 * price as currency and a remove button. Tapping the row and pressing the button each run a
 * command taken from the list's binding context, and each passes the row's own item as the
 * parameter.
 */
using Draberix.Solus.Pdv.Application.ViewModels;
using MvvmCross.Forms.Views;
using Xamarin.Forms;

namespace Draberix.Pdv.Nano.Pages
{
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        private DataTemplate LoadDataTemplate()
        {
            // The factory runs for each cell the list creates, so every row gets its own gesture,
            // labels and button, since a view can belong to only one parent.
            return new DataTemplate(() =>
            {
                var selectItemGesture = new TapGestureRecognizer();
                // The source is the list and the path goes through its BindingContext to reach the
                // page-level command, because the cell's own binding context is the row item,
                // which does not hold the command.
                selectItemGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.SelectItemToComboCart", source: NanoListComboCart));
                // The path "." binds the parameter to the whole row item, so the command receives
                // that item.
                selectItemGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var productNameLabel = new Label
                {
                    Margin = new Thickness(3, 0, 0, 0),
                    HorizontalTextAlignment = TextAlignment.Start,
                    Style = (Style)Application.Current.Resources["TextBlockHiperSmallGrayStyle"]
                };
                productNameLabel.SetBinding(Label.TextProperty, "ProductName", BindingMode.OneWay);
                Grid.SetColumn(productNameLabel, 0);

                var sellPriceLabel = new Label
                {
                    Style = (Style)Application.Current.Resources["TextBlockHiperSmallGrayStyle"]
                };
                // The "{0:C}" format renders the value with the current culture's currency format.
                sellPriceLabel.SetBinding(Label.TextProperty, "SellPrice", stringFormat: "{0:C}");
                Grid.SetColumn(sellPriceLabel, 1);

                var removeButton = new Button
                {
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
                    FontFamily = Device.RuntimePlatform == Device.iOS
                        ? "Font Awesome 6 Pro-Light-300.otf#Font Awesome 6 Pro Light"
                        : "Font Awesome 6 Pro-Light-300.otf#Font Awesome 6 Pro Light",
                    HorizontalOptions = LayoutOptions.Center,
                    Text = "\xf2ed",
                    TextColor = (Color)Application.Current.Resources["BlueDefault"],
                    VerticalOptions = LayoutOptions.Center,
                    BackgroundColor = Color.Transparent
                };
                // This uses the same pattern as the tap gesture: the command is taken from the
                // list's context, and the row item is passed as the parameter.
                removeButton.SetBinding(Button.CommandProperty,
                    new Binding("BindingContext.RemoveFromStepComboCartCommand", source: NanoListComboCart));
                removeButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                Grid.SetColumn(removeButton, 2);

                // The two fixed columns take 30 and 50 units. The star column is the only
                // proportional one, so it fills the remaining width whatever its weight. The tap
                // gesture sits on the whole grid, so taps on either label select the item.
                return new Mobile_Controls.ExtendedViewCell
                {
                    SelectedBackgroundColor = Color.Transparent,
                    View = new Grid
                    {
                        ColumnDefinitions =
                        {
                            new ColumnDefinition {Width = new GridLength(320, GridUnitType.Star)},
                            new ColumnDefinition {Width = new GridLength(30)},
                            new ColumnDefinition {Width = new GridLength(50)}
                        },
                        GestureRecognizers =
                        {
                            selectItemGesture
                        },
                        Children =
                        {
                            productNameLabel,
                            sellPriceLabel,
                            removeButton
                        }
                    }
                };
            });
        }
    }
}
