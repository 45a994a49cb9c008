/*
 * Builds in code the view for one row of a list: a cell with a wide item area, showing the product
 * name and the sell price as currency, and a narrow remove glyph area. Tapping either area runs a
 * command from the binding context of the element named "NanoListComboCartSteps" and passes the
 * row's own data item as the parameter. FindInParentScopes finds that element by searching the
 * name scopes of the objects in parentValues, in order, and returning the first match.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Draberix.Pdv.Nano.Mobile_Controls;

namespace Draberix.Pdv.Nano.Pages
{
    public partial class CartPage : global::MvvmCross.Forms.Views.MvxContentPage<global::Draberix.Solus.Pdv.Application.ViewModels.CartViewModel>
    {
        private sealed partial class cq
        {
            internal object LoadDataTemplate()
            {
                // Each cell gets its own NameScope, so names registered within one row stay local
                // to that row instance.
                var extendedViewCell = new ExtendedViewCell();
                var nameScope = new NameScope();
                NameScope.SetNameScope(extendedViewCell, nameScope);
                extendedViewCell.SetValue(ExtendedViewCell.SelectedBackgroundColorProperty, Color.Transparent);

                var rootGrid = new Grid();
                // Star widths 2.5 and 0.5 split the row 5:1, so the item area takes five sixths of
                // the width and the remove area one sixth.
                rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) });
                rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });

                var itemGrid = new Grid();
                Grid.SetColumn(itemGrid, 0);
                // Inside the item area, 1.5 and 1 stars give the name 60% and the price 40% of
                // that width.
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var selectTap = new TapGestureRecognizer();
                // The command comes from the named list's BindingContext rather than the row's,
                // since the row's context is the item itself.
                selectTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SelectItemToComboCart", source: FindInParentScopes("NanoListComboCartSteps")));
                // Binding to "." passes the row's data item as the parameter.
                selectTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                itemGrid.GestureRecognizers.Add(selectTap);

                var productNameLabel = new Label { Margin = new Thickness(10, 0, 0, 0), HorizontalTextAlignment = TextAlignment.Start };
                Grid.SetColumn(productNameLabel, 0);
                productNameLabel.SetDynamicResource(VisualElement.StyleProperty, "TextBlockSmallGrayStyle");
                productNameLabel.SetBinding(Label.TextProperty, new Binding("ProductName", BindingMode.OneWay));
                itemGrid.Children.Add(productNameLabel);

                var sellPriceLabel = new Label();
                Grid.SetColumn(sellPriceLabel, 1);
                sellPriceLabel.SetDynamicResource(VisualElement.StyleProperty, "TextBlockSmallGrayStyle");
                // The "{0:C}" format shows the price as currency in the current culture, so 12.5
                // appears as $12.50 under en-US.
                sellPriceLabel.SetBinding(Label.TextProperty, new Binding("SellPrice", stringFormat: "{0:C}"));
                itemGrid.Children.Add(sellPriceLabel);

                rootGrid.Children.Add(itemGrid);

                var removeGrid = new Grid { VerticalOptions = LayoutOptions.Center };
                Grid.SetColumn(removeGrid, 1);

                var removeTap = new TapGestureRecognizer();
                // This uses the same lookup as the select tap, so both commands come from the same
                // context.
                removeTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.RemoveFromAlterStepComboCartCommand", source: FindInParentScopes("NanoListComboCartSteps")));
                removeTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                removeGrid.GestureRecognizers.Add(removeTap);

                var removeIconLabel = new Label
                {
                    BackgroundColor = Color.Transparent,
                    FontSize = 25,
                    Text = "\uF2ED",
                };
                // A dynamic resource lets the colour follow later changes to the "BlueDefault"
                // entry.
                removeIconLabel.SetDynamicResource(Label.TextColorProperty, "BlueDefault");
                // The glyph in Text depends on this embedded font family to render as the intended
                // icon.
                removeIconLabel.FontFamily = "Font Awesome 6 Pro-Light-300.otf#Font Awesome 6 Pro Light";
                removeGrid.Children.Add(removeIconLabel);

                rootGrid.Children.Add(removeGrid);

                extendedViewCell.View = rootGrid;
                return extendedViewCell;
            }

            private object FindInParentScopes(string name)
            {
                // The first entry whose name scope contains the name wins. Entries that aren't
                // BindableObjects, or have no scope, are skipped.
                foreach (var parentValue in parentValues)
                {
                    if (parentValue is BindableObject bindable)
                    {
                        var found = NameScope.GetNameScope(bindable)?.FindByName(name);
                        if (found != null)
                            return found;
                    }
                }
                // Returns null when no scope registers the name.
                return null;
            }
        }
    }
}
