/*
 * Builds in code the data template for a promoted cart item: a rounded white frame around a
 * two-column grid showing the product name and its discount. Colors and styles are fetched by key
 * through FindResource, which checks the page's own resources before the application's.
 */
using System;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;           
using Telerik.XamarinForms.Input;
using System.Dynamic;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;

namespace Draberix.Pdv.Nano.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentationAttribute(
        WrapInNavigationPage = false)]  
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        private DataTemplate CreateCartItemPromotionTemplate()
        {
            // The factory runs once per displayed item, so each item gets its own frame, grid and
            // bindings.
            return new DataTemplate(() =>
            {
                var frame = new Frame
                {
                    Padding = new Thickness(1),
                    BackgroundColor = (Color)FindResource("White"),
                    CornerRadius = 5f
                };

                var grid = new Grid
                {
                    BackgroundColor = Color.Transparent
                };
                // Star widths split the space 2:1, so a 300-unit row gives the name 200 units and
                // the discount 100.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var productNameLabel = new Label
                {
                    Margin = new Thickness(2, 0, 0, 0),
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Style = (Style)FindResource("TextBlockSmallBlackStyle")
                };
                // Bindings resolve against the item set as the cell's binding context.
                productNameLabel.SetBinding(Label.TextProperty, new Binding("ProductName", BindingMode.OneWay));
                // With no column set, the label stays in column 0.
                grid.Children.Add(productNameLabel);

                var discountLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Style = (Style)FindResource("TextBlockSmallBueStyle")
                };
                Grid.SetColumn(discountLabel, 1);

                var formattedDiscount = new FormattedString();
                // The minus is a fixed span, so the bound amount itself is shown unsigned.
                formattedDiscount.Spans.Add(new Span { Text = "-" });
                var discountSpan = new Span();
                // "N" uses the current culture with two decimals; in en-US, 1234.5 becomes "R$
                // 1,234.50", giving "-R$ 1,234.50".
                discountSpan.SetBinding(Span.TextProperty, new Binding("TotalDiscount", stringFormat: "R$ {0:N}"));
                formattedDiscount.Spans.Add(discountSpan);
                discountLabel.FormattedText = formattedDiscount;
                grid.Children.Add(discountLabel);

                frame.Content = grid;
                return frame;
            });
        }

        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // The application dictionary's indexer throws if the key is absent there too.
            return Application.Current.Resources[key];
        }
    }
}
