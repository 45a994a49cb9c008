/*
 * Shows the company selection page and builds, in code, the row template for its filtered company
 * list. Each row is a four-column grid whose background, texts and tap action come from bindings.
 * Text and color come from the row's own item, while the tap command comes from the list control's
 * binding context. Resources named by key are looked up on the page first and then on the
 * application.
 */
using MvvmCross.Forms.Presenters.Attributes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Draberix.Solus.Pdv.Application.ViewModels;
using MvvmCross.Forms.Views;

namespace Draberix.Pdv.Nano.Pages
{
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    public partial class ChooseCompanyPage : MvxContentPage<ChooseCompanyViewModel>
    {
        public ChooseCompanyPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns a template factory rather than a finished grid, so each row gets its own grid,
        /// labels and tap recognizer whenever the list asks for one.
        /// </summary>
        private DataTemplate CreateCompanyItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Margin = new Thickness(1d),
                    HeightRequest = 50d
                };
                // Binding to "." hands the whole item to the converter, with the filtered
                // collection as parameter, so the color can depend on how the item relates to that
                // collection.
                grid.SetBinding(VisualElement.BackgroundColorProperty, new Binding(
                    ".",
                    converter: (IValueConverter)FindResource("IndexToColorConverterGrid"),
                    converterParameter: CollectionFilterCompanies));

                // Fixed widths of 85, 10 and 30 units hold the id, separator and arrow; the star
                // column takes whatever width remains for the name.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(85d) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10d) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30d) });

                var tap = new TapGestureRecognizer();
                // The row's binding context is the company item, so the command is reached through
                // the list control's BindingContext instead.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ConfirmCompanyCommand", source: CollectionListCompanies));
                // Passes the tapped item itself as the command argument.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                grid.GestureRecognizers.Add(tap);

                var idLabel = new Label
                {
                    Style = (Style)FindResource("TextBlockBlackStyle")
                };
                Grid.SetColumn(idLabel, 0);
                idLabel.SetBinding(Label.TextProperty, new Binding("SimplifiedId"));
                grid.Children.Add(idLabel);

                var separatorLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Style = (Style)FindResource("TextBlockBlackStyle"),
                    Text = "-"
                };
                Grid.SetColumn(separatorLabel, 1);
                grid.Children.Add(separatorLabel);

                // Tail truncation keeps long names inside the star column instead of pushing the
                // arrow out.
                var nameLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    HorizontalTextAlignment = TextAlignment.Start,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Style = (Style)FindResource("TextBlockBlackStyle")
                };
                Grid.SetColumn(nameLabel, 2);
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name", BindingMode.OneWay));
                grid.Children.Add(nameLabel);

                var arrowLabel = new Label
                {
                    FontFamily = "Font Awesome 6 Pro-Light-300.otf#Font Awesome 6 Pro Light",
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Style = (Style)FindResource("TextBoxIconStyle"),
                    Text = "\uF105"
                };
                Grid.SetColumn(arrowLabel, 3);
                grid.Children.Add(arrowLabel);

                return grid;
            });
        }

        /// <summary>
        /// Page resources win over application resources that share the same key.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // Reached when the page has no dictionary of its own or lacks the key.
            return Xamarin.Forms.Application.Current.Resources[key];
        }
    }
}
