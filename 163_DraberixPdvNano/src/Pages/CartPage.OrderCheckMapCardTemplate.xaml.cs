/*
 * Builds, in code, the card view for one item of a bound list: a padded stack holding a rounded,
 * transparent-backed frame whose four-row grid shows a code, a description and a total. The texts
 * and the frame's border colour come from bindings on the card's binding context. A transparent
 * button covers the whole card and forwards its Released event to a handler on root. Styles are
 * resolved by key through FindStyle, which searches parentValues first and the application
 * resources after.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
    public partial class CartPage
    {
        private sealed partial class cf
        {
            internal object LoadDataTemplate()
            {
                var layout = new StackLayout();
                var frame = new Frame();
                var grid = new Grid();
                var codeLabel = new Label();
                var descriptionLabel = new Label();
                var totalLabel = new Label();
                var selectButton = new Button();

                // Gives each generated card its own name scope, apart from the page's.
                NameScope.SetNameScope(layout, new NameScope());
                layout.Padding = new Thickness(4);
                CompressedLayout.SetIsHeadless(layout, true);

                frame.Padding = new Thickness(1);
                frame.BackgroundColor = Color.Transparent;
                frame.SetBinding(Frame.BorderColorProperty, new Binding("BorderColor", BindingMode.OneWay));
                frame.CornerRadius = 5f;

                // Star heights are relative. The four weights sum to 2.3, so row 2 gets about
                // 0.2/2.3 ≈ 9% of the height and holds no child, acting as a spacer. The other
                // three rows get about 30% each.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.7, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.7, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.2, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.7, GridUnitType.Star) });

                Grid.SetRow(codeLabel, 0);
                codeLabel.Padding = new Thickness(2, 0, 0, 2);
                codeLabel.Style = FindStyle("TextBlockSmallWhiteStyle");
                // The D4 format pads an integral value to four digits, so 7 shows as 0007.
                codeLabel.SetBinding(Label.TextProperty, new Binding("OrderCheckCode", stringFormat: "{0:D4}"));
                codeLabel.VerticalOptions = LayoutOptions.FillAndExpand;
                grid.Children.Add(codeLabel);

                Grid.SetRow(descriptionLabel, 1);
                descriptionLabel.Padding = new Thickness(2, 0, 0, 2);
                descriptionLabel.FontSize = 13;
                descriptionLabel.Style = FindStyle("TextBlockSmallWhiteStyle");
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
                descriptionLabel.VerticalOptions = LayoutOptions.FillAndExpand;
                grid.Children.Add(descriptionLabel);

                Grid.SetRow(totalLabel, 3);
                totalLabel.Padding = new Thickness(2, 0, 0, 2);
                totalLabel.Style = FindStyle("TextBlockHiperSmallWhiteStyle");
                // The N format uses the current culture, so 1234.5 shows as 1,234.50 under en-US.
                totalLabel.SetBinding(Label.TextProperty, new Binding("TotalValue", stringFormat: "{0:N}"));
                totalLabel.VerticalTextAlignment = TextAlignment.Start;
                grid.Children.Add(totalLabel);

                // The button is added last, so it sits above the labels across all four rows and
                // takes touches anywhere on the card.
                Grid.SetRow(selectButton, 0);
                Grid.SetRowSpan(selectButton, 4);
                selectButton.BackgroundColor = Color.Transparent;
                // The "." path binds the card's whole binding context, so the handler receives the
                // item itself.
                selectButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                selectButton.HorizontalOptions = LayoutOptions.FillAndExpand;
                selectButton.Released += root.ButtonOrderCheckMap_OnReleased;
                selectButton.VerticalOptions = LayoutOptions.FillAndExpand;
                grid.Children.Add(selectButton);

                frame.Content = grid;
                layout.Children.Add(frame);
                return layout;
            }

            private Style FindStyle(string key)
            {
                // The first VisualElement in parentValues that holds the key wins. The cast throws
                // if that resource is not a Style.
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value))
                        return (Style)value;
                }

                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return (Style)appValue;

                // Reached only when neither parentValues nor the application resources hold the
                // key.
                throw new XamlParseException($"StaticResource not found for key {key}", new XmlLineInfo());
            }
        }
    }
}
