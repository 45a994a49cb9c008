/*
 * Builds the cell template for the alter-combo step list, where each item is a two-row grid with a
 * colored name frame on top and the price below. A transparent button covers both rows and hands
 * the tapped item to the command on the list's view model. Label styles are looked up by key
 * through FindTemplateStyle.
 */
using Draberix.Solus.Pdv.Application.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.Logging;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;

namespace Draberix.Pdv.Nano.Pages
{
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        private DataTemplate CreateAlterComboStepItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var itemGrid = new Grid { RowSpacing = 3 };
                // Rows share the height 8:3 after the 3-unit spacing, so a 110-unit cell gives
                // about 77.8 to the name and 29.2 to the price.
                itemGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
                itemGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3, GridUnitType.Star) });

                var nameLabel = new Label
                {
                    MaxLines = 3,
                    Style = FindTemplateStyle("TextBlockHiperSmallWhiteStyle"),
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                nameLabel.SetBinding(Label.TextProperty, new Binding("ProductName", BindingMode.OneWay));

                var nameFrame = new Frame
                {
                    Padding = new Thickness(1),
                    CornerRadius = 5,
                    Content = nameLabel
                };
                nameFrame.SetBinding(VisualElement.BackgroundColorProperty, new Binding("BackGroundColor", BindingMode.OneWay));
                Grid.SetRow(nameFrame, 0);
                itemGrid.Children.Add(nameFrame);

                var priceLabel = new Label
                {
                    Style = FindTemplateStyle("TextBlockSmallBlackStyle"),
                    VerticalTextAlignment = TextAlignment.Start
                };
                // "{0:C}" renders SellPrice as currency in the current culture.
                priceLabel.SetBinding(Label.TextProperty, new Binding("SellPrice", stringFormat: "{0:C}"));

                var priceGrid = new Grid { BackgroundColor = Color.Transparent };
                priceGrid.Children.Add(priceLabel);
                Grid.SetRow(priceGrid, 1);
                itemGrid.Children.Add(priceGrid);

                var selectButton = new Button
                {
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // The command lives on the list's view model rather than the item, so the binding
                // reads BindingContext from NanoListAlterComboStep instead of the item's own
                // context.
                selectButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.AddItemToAlterComboCart", source: NanoListAlterComboStep));
                // "." passes the whole bound item as the command parameter.
                selectButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                Grid.SetRow(selectButton, 0);
                // Added last, the button sits above both rows, so a tap anywhere on the name or
                // price selects the item.
                Grid.SetRowSpan(selectButton, 2);
                itemGrid.Children.Add(selectButton);

                return itemGrid;
            });
        }

        private Style FindTemplateStyle(string key)
        {
            object value;
            // Page resources win over application resources; a missing key or a non-Style value
            // yields null.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }
}
