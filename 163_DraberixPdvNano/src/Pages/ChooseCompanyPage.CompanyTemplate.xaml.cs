/*
 * Builds in code the row template for each company in a list: a fixed-height grid tinted by a
 * converter, with columns for the company's id, a dash, its name and an icon glyph. Tapping a row
 * runs the confirm-company command from the filtered collection's binding context and passes the
 * row's own item. Styles and the converter are found by key, first in the page's resources and
 * then in the application's.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Draberix.Solus.Pdv.Application.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    public partial class ChooseCompanyPage : MvxContentPage<ChooseCompanyViewModel>
    {
        private Grid LoadCompanyItemTemplate()
        {
            var grid = new Grid
            {
                Margin = new Thickness(1),
                HeightRequest = 50
            };
            // Binding to "." hands the whole item to the converter, with the company list as
            // parameter, so the colour can depend on the item's position in that list.
            grid.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding(".",
                    converter: (IValueConverter)FindStaticResource("IndexToColorConverterGrid"),
                    converterParameter: CollectionListCompanies));

            // Widths 85, 10, star and 30 leave the name column whatever remains after 125 fixed
            // units, so a long name truncates at its tail instead of pushing out the icon.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(85) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });

            var tap = new TapGestureRecognizer();
            // The command is read through the collection's BindingContext because each row's
            // BindingContext is the company item, not the view model.
            tap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.ConfirmCompanyCommand", source: CollectionFilterCompanies));
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            grid.GestureRecognizers.Add(tap);

            var idLabel = new Label
            {
                Style = (Style)FindStaticResource("TextBlockBlackStyle")
            };
            Grid.SetColumn(idLabel, 0);
            idLabel.SetBinding(Label.TextProperty, new Binding("SimplifiedId"));
            grid.Children.Add(idLabel);

            var separatorLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Style = (Style)FindStaticResource("TextBlockBlackStyle"),
                Text = "-"
            };
            Grid.SetColumn(separatorLabel, 1);
            grid.Children.Add(separatorLabel);

            var nameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                LineBreakMode = LineBreakMode.TailTruncation,
                Style = (Style)FindStaticResource("TextBlockBlackStyle")
            };
            Grid.SetColumn(nameLabel, 2);
            nameLabel.SetBinding(Label.TextProperty, new Binding("Name", BindingMode.OneWay));
            grid.Children.Add(nameLabel);

            var arrowLabel = new Label
            {
                FontFamily = "Font Awesome 6 Pro-Light-300.otf#Font Awesome 6 Pro Light",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Style = (Style)FindStaticResource("TextBoxIconStyle"),
                Text = "\uF105"
            };
            Grid.SetColumn(arrowLabel, 3);
            grid.Children.Add(arrowLabel);

            return grid;
        }

        private object FindStaticResource(string key)
        {
            // Page-level resources win; only on a miss is the application dictionary indexed
            // directly.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Xamarin.Forms.Application.Current.Resources[key];
        }
    }
}
