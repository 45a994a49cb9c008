/*
 * Builds in code the cell shown for each entry of a cart list: a grid whose first column shows the
 * product name, quantity times unit value and line total, and whose last column is a tap target
 * for removal. Row values bind to the cell's own binding context, while both commands and the
 * enable flag come from the element named "NanoOrderCheckListCart". FindResource and FindReference
 * search parentValues while LoadDataTemplate runs, so those lookups only succeed if parentValues
 * already holds the enclosing elements then.
 */
namespace Draberix.Pdv.Nano.Pages {
    using Draberix.Pdv.Nano.Mobile_Controls;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;

    public partial class CartPage
    {
        private sealed partial class ch
        {
            /// <summary>
            /// Each call builds a new, independent element tree, so every row gets its own cell,
            /// labels and gesture recognizers.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new ExtendedViewCell();
                // FindResource returns null for a missing key, and unboxing null to the Color
                // struct throws, so "Gray1" must resolve before any cell can be built.
                cell.SelectedBackgroundColor = (Color)FindResource("Gray1");

                var item = new Grid();
                item.StyleId = "Item";
                item.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ItemTypeColor"));
                item.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsItemVisible", BindingMode.OneWay));
                // The star column takes whatever the two fixed columns leave; in a 400-unit cell
                // it gets 400 - 30 - 50 = 320. Column 1 receives no child and only leaves a
                // 30-unit gap.
                item.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(320, GridUnitType.Star) });
                item.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
                item.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });

                var details = new Grid();
                details.Margin = new Thickness(5);
                details.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsItemVisible", BindingMode.OneWay));
                details.Opacity = 1;
                details.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // The Auto column sizes to the total label, and the star column gives the name and
                // quantity lines the remaining width.
                details.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                details.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                details.RowDefinitions.Add(new RowDefinition { Height = new GridLength(22) });

                var selectTap = new TapGestureRecognizer();
                // The command is read from the list element's binding context, while the parameter
                // "." passes this row's own data item, so the command can tell which entry was
                // tapped.
                selectTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SelectItemToCart", source: FindReference("NanoOrderCheckListCart")));
                selectTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                details.GestureRecognizers.Add(selectTap);

                var productLabel = new Label();
                Grid.SetRow(productLabel, 0);
                productLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                productLabel.HorizontalTextAlignment = TextAlignment.Start;
                productLabel.Style = (Style)FindResource("TextBlockSmallBlackStyle");
                productLabel.SetBinding(Label.TextColorProperty, new Binding("StatusColor", BindingMode.TwoWay));
                var productText = new FormattedString();
                var productSpan = new Span();
                // The converter runs first and stringFormat then prefixes its result with " - ".
                productSpan.SetBinding(Span.TextProperty, new Binding("ProductName", converter: (IValueConverter)FindResource("ToTitleCaseConverter"), stringFormat: " - {0}"));
                productText.Spans.Add(productSpan);
                productLabel.FormattedText = productText;
                details.Children.Add(productLabel);

                var quantityLabel = new Label();
                Grid.SetRow(quantityLabel, 1);
                Grid.SetColumn(quantityLabel, 0);
                quantityLabel.HorizontalOptions = LayoutOptions.Start;
                quantityLabel.HorizontalTextAlignment = TextAlignment.Start;
                quantityLabel.Style = (Style)FindResource("TextBlockSmallBlackStyle");
                quantityLabel.SetBinding(Label.TextColorProperty, new Binding("StatusColor", BindingMode.TwoWay));
                quantityLabel.VerticalOptions = LayoutOptions.Start;
                quantityLabel.VerticalTextAlignment = TextAlignment.Start;
                var quantityText = new FormattedString();
                var quantitySpan = new Span();
                // With "{0:N2}" a quantity of 3 becomes "3.00" under the current culture. The
                // following spans add the literal separator and the unit value, giving text like
                // "3.00 X     " followed by the currency amount.
                quantitySpan.SetBinding(Span.TextProperty, new Binding("Quantity", stringFormat: "{0:N2}"));
                quantityText.Spans.Add(quantitySpan);
                quantityText.Spans.Add(new Span { Text = " X     " });
                var sellValueSpan = new Span();
                sellValueSpan.SetBinding(Span.TextProperty, new Binding("SellValue", stringFormat: "{0:C}"));
                quantityText.Spans.Add(sellValueSpan);
                quantityLabel.FormattedText = quantityText;
                details.Children.Add(quantityLabel);

                var totalLabel = new Label();
                Grid.SetRow(totalLabel, 0);
                // Spanning both rows in the Auto column places the line total beside both the name
                // and quantity lines.
                Grid.SetRowSpan(totalLabel, 2);
                Grid.SetColumn(totalLabel, 1);
                totalLabel.Margin = new Thickness(5);
                totalLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsItemVisible", BindingMode.OneWay));
                totalLabel.Style = (Style)FindResource("TextBlockSmallBlackStyle");
                totalLabel.SetBinding(Label.TextProperty, new Binding("TotalValue", stringFormat: "{0:C}"));
                totalLabel.SetBinding(Label.TextColorProperty, new Binding("StatusColor", BindingMode.TwoWay));
                details.Children.Add(totalLabel);

                item.Children.Add(details);

                var removeArea = new Grid();
                Grid.SetColumn(removeArea, 2);
                // Removal can only be tapped while the list element's IsActive is true. Visibility
                // still follows the row's own IsItemVisible.
                removeArea.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsActive", source: FindReference("NanoOrderCheckListCart")));
                removeArea.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsItemVisible", BindingMode.OneWay));
                removeArea.VerticalOptions = LayoutOptions.Center;

                var removeTap = new TapGestureRecognizer();
                removeTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.RemoveFromCartCommand", source: FindReference("NanoOrderCheckListCart")));
                // As with selection, "." hands the tapped row's data item to the remove command.
                removeTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                removeArea.GestureRecognizers.Add(removeTap);

                var removeIcon = new Label();
                removeIcon.Style = (Style)FindResource("ButtonRemoveItemsStyle");
                removeIcon.Text = "\uF2ED";
                removeIcon.FontFamily = "Font Awesome 6 Pro-Light-300.otf#Font Awesome 6 Pro Light";
                removeArea.Children.Add(removeIcon);

                item.Children.Add(removeArea);

                cell.View = item;
                return cell;
            }

            /// <summary>
            /// Returns the first match in parentValues order, so a key in an earlier element
            /// shadows the same key further on and in the application dictionary. Entries that are
            /// not VisualElements are skipped, and null means no dictionary had the key.
            /// </summary>
            private object FindResource(string key)
            {
                foreach (var value in parentValues)
                {
                    if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var resource))
                    {
                        return resource;
                    }
                }

                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appResource))
                {
                    return appResource;
                }

                return null;
            }

            /// <summary>
            /// Takes the first non-null FindByName result in parentValues order. Objects without a
            /// name scope are passed over through the null-conditional call, and null comes back if
            /// no scope knows the name, which leaves bindings that use it as a source without a
            /// target.
            /// </summary>
            private object FindReference(string name)
            {
                foreach (var value in parentValues)
                {
                    if (value is BindableObject bindable)
                    {
                        var scope = NameScope.GetNameScope(bindable);
                        var found = scope?.FindByName(name);
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }

                return null;
            }
        }
    }
}
