/*
 * Builds, in code, the row template for a list of past sales. Each row is a three-column grid
 * whose background comes from a converter, switches to a resource color when selected, and holds
 * labels for index, emission date and total. Resources are looked up in the page first, then the
 * application.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Draberix.Solus.Pdv.Application.ViewModels;
namespace Draberix.Pdv.Nano.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        public CartPage()
        {
            InitializeComponent();
        }

        private DataTemplate CreateReprintSaleTemplate()
        {
            // The lambda runs once per row, so each row gets its own grid, state group and labels.
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                // Path "." hands the whole row item to the converter, with the list itself as the
                // parameter.
                grid.SetBinding(VisualElement.BackgroundColorProperty, new Binding(".",
                    converter: (IValueConverter)GetResource("IndexToColorConverterGrid"),
                    converterParameter: NanoListViewRerpintSales));
                grid.HeightRequest = 50d;
                // Star widths 2:4:3 split the row; 90 units give 20, 40 and 30.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

                // The Selected state in a group named CommonStates is what selection switches to;
                // Normal has no setters, so the bound converter color applies again.
                var commonStates = new VisualStateGroup { Name = "CommonStates" };
                commonStates.States.Add(new VisualState { Name = "Normal" });
                var selectedState = new VisualState { Name = "Selected" };
                selectedState.Setters.Add(new Setter
                {
                    Property = VisualElement.BackgroundColorProperty,
                    Value = GetResource("Blue200")
                });
                commonStates.States.Add(selectedState);
                VisualStateManager.GetVisualStateGroups(grid).Add(commonStates);

                grid.Children.Add(CreateSaleLabel(0, "SaleIndex", null));
                grid.Children.Add(CreateSaleLabel(1, "EmissionDate", "{0:dd/MM/yyy HH:mm}"));

                var totalLabel = CreateSaleLabel(2, "TotalValue", "{0:C}");
                totalLabel.HorizontalTextAlignment = TextAlignment.Start;
                grid.Children.Add(totalLabel);

                return grid;
            });
        }

        /// <summary>
        /// A null stringFormat shows the bound value unformatted.
        /// </summary>
        private Label CreateSaleLabel(int column, string path, string stringFormat)
        {
            var label = new Label();
            Grid.SetColumn(label, column);
            label.Style = (Style)GetResource("CashierTextStyle");
            label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: stringFormat));
            // Set after the style, so this color overrides any the style gives.
            label.TextColor = (Color)GetResource("Gray350");
            return label;
        }

        private object GetResource(string key)
        {
            // Page entries win over application ones; a key found in neither makes the application
            // dictionary indexer throw.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
