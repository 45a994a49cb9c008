/*
 * Builds, in code, the view for one cart item tile. The tile is a two-row grid: the top row holds
 * either a colored tile or an image tile, each showing the item's short name, and the bottom row
 * shows the sell price. A transparent button covers both rows and hands the bound item to
 * Button_OnReleased. Every visible value comes from a binding to the item set as binding context,
 * so the view holds no data itself. Styles and the converter are fetched through
 * FindStaticResource.
 */
using System;
using Draberix.Solus.Pdv.Application.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        private View CreateCartItemView()
        {
            // The outer transparent grid only wraps the tile and carries the "GridItem" StyleId.
            var gridItem = new Grid
            {
                StyleId = "GridItem",
                BackgroundColor = Color.Transparent
            };

            var itemGrid = new Grid { RowSpacing = 3d };
            // With star sizing, the rows share the height 7:2, so the picture area gets 7/9 and
            // the price 2/9 of what remains after the 3-unit spacing.
            itemGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(7, GridUnitType.Star) });
            itemGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });

            // Tile shown when the item has no image
            var colorFrame = new Frame
            {
                Padding = new Thickness(1d),
                CornerRadius = 5f,
                HeightRequest = 60d
            };
            Grid.SetRow(colorFrame, 0);
            colorFrame.SetBinding(VisualElement.BackgroundColorProperty, new Binding("BackGroundColor"));
            // The inverted ImageOk binding here and the plain ImageOk binding on the image frame
            // make the two row-0 tiles alternate. This relies on "InvertBooleanConverter" being
            // found in page or application resources.
            colorFrame.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("ImageOk", converter: (IValueConverter)FindStaticResource("InvertBooleanConverter")));

            var colorGrid = new Grid { RowSpacing = 0d };
            var colorLabel = new Label
            {
                Style = (Style)FindStaticResource("TextBlockHiperSmallWhiteStyle")
            };
            colorLabel.SetBinding(Label.TextProperty, new Binding("ShortName"));
            colorLabel.SetBinding(Label.TextColorProperty, new Binding("TextColor", BindingMode.OneWay));
            colorGrid.Children.Add(colorLabel);
            colorFrame.Content = colorGrid;
            itemGrid.Children.Add(colorFrame);

            // Tile shown when the item has an image
            var imageFrame = new Frame
            {
                Padding = new Thickness(0d),
                CornerRadius = 5f,
                HeightRequest = 60d
            };
            Grid.SetRow(imageFrame, 0);
            imageFrame.SetBinding(VisualElement.BackgroundColorProperty, new Binding("BackGroundColor"));
            imageFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("ImageOk"));

            var imageGrid = new Grid { RowSpacing = 0d };
            var image = new Image { Aspect = Aspect.AspectFill };
            // Images are cached per Uri for one day, so tiles sharing an ImageUrl are not
            // refetched within that window.
            var imageSource = new UriImageSource
            {
                CacheValidity = TimeSpan.FromDays(1),
                CachingEnabled = true
            };
            imageSource.SetBinding(UriImageSource.UriProperty, new Binding("ImageUrl"));
            image.Source = imageSource;
            imageGrid.Children.Add(image);

            // End alignment pins the caption strip to the bottom of the image instead of
            // stretching it over the picture.
            var captionGrid = new Grid
            {
                RowSpacing = 0d,
                VerticalOptions = LayoutOptions.End
            };
            // A strip in the item's background color at 0.42 opacity sits behind the caption, so
            // the label keeps some contrast over the photo.
            var captionBackground = new StackLayout { Opacity = 0.42 };
            captionBackground.SetBinding(VisualElement.BackgroundColorProperty, new Binding("BackGroundColor", BindingMode.OneWay));
            CompressedLayout.SetIsHeadless(captionBackground, true);
            captionGrid.Children.Add(captionBackground);

            var captionLabel = new Label
            {
                Style = (Style)FindStaticResource("TextBlockHiperSmallWhiteStyle")
            };
            captionLabel.SetBinding(Label.TextProperty, new Binding("ShortName"));
            captionLabel.SetBinding(Label.TextColorProperty, new Binding("TextColor", BindingMode.OneWay));
            captionGrid.Children.Add(captionLabel);

            imageGrid.Children.Add(captionGrid);
            imageFrame.Content = imageGrid;
            itemGrid.Children.Add(imageFrame);

            // Price
            var priceGrid = new Grid
            {
                Padding = new Thickness(3d),
                BackgroundColor = Color.Transparent
            };
            Grid.SetRow(priceGrid, 1);
            var priceLabel = new Label
            {
                BackgroundColor = Color.Transparent,
                Style = (Style)FindStaticResource("TextBlockSmallBlackStyle")
            };
            // "{0:C}" formats with the current culture; for example, 12.5 shows as "$12.50" under
            // en-US.
            priceLabel.SetBinding(Label.TextProperty, new Binding("SellPrice", stringFormat: "{0:C}"));
            priceGrid.Children.Add(priceLabel);
            itemGrid.Children.Add(priceGrid);

            // Transparent button over the whole tile
            var itemButton = new Button { BackgroundColor = Color.Transparent };
            // The button is added last and spans both rows, so it lies above every other child and
            // receives taps anywhere on the tile.
            Grid.SetRow(itemButton, 0);
            Grid.SetRowSpan(itemButton, 2);
            // "." binds the whole item as CommandParameter, which is how the release handler knows
            // which item was tapped.
            itemButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            itemButton.Released += Button_OnReleased;
            itemGrid.Children.Add(itemButton);

            gridItem.Children.Add(itemGrid);
            return gridItem;
        }

        /// <summary>
        /// Lookup order is the page's Resources first, then the application's. When the key is in
        /// neither, the method returns null, and the callers' casts then yield a null style or
        /// converter.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
