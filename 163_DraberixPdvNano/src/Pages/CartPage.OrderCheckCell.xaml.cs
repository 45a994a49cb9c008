/*
 * Builds the cart page, an MvvmCross Forms page bound to CartViewModel and shown without a
 * navigation wrapper, and assembles the order check list's row in code. Each row's labels bind to
 * the row item, while the remove tap reaches through the list to the view model's command and
 * passes the row item along. Styles resolve from page resources first, then application resources.
 */
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Draberix.Pdv.Nano.Mobile_Controls;
using Draberix.Solus.Pdv.Application.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;

namespace Draberix.Pdv.Nano.Pages
{
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        public CartPage()
        {
            // Must run before any row is built, because the row's tap binding uses OrderCheckList
            // as its source.
            InitializeComponent();
        }

        // Row of the order check list: code, total value and a remove icon.
        private ExtendedViewCell CreateOrderCheckCell()
        {
            var cell = new ExtendedViewCell();
            // A transparent selected background keeps a tapped row from showing a highlight.
            cell.SetValue(ExtendedViewCell.SelectedBackgroundColorProperty, Color.Transparent);

            var grid = new Grid();
            // Being the only star column, this takes whatever width is left after the fixed 175
            // and 50 columns and the column spacing.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(175, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(175) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });

            var codeLabel = new Label();
            Grid.SetColumn(codeLabel, 0);
            codeLabel.Margin = new Thickness(10, 0, 0, 0);
            codeLabel.HorizontalTextAlignment = TextAlignment.Start;
            codeLabel.Style = FindStyle("TextBlockSmallBlackStyle");
            codeLabel.SetBinding(Label.TextProperty, "OrderCheckCode");
            grid.Children.Add(codeLabel);

            var totalLabel = new Label();
            Grid.SetColumn(totalLabel, 1);
            totalLabel.Style = FindStyle("TextBlockSmallBlackStyle");
            // The "C" format uses the current culture's currency symbol and decimals.
            totalLabel.SetBinding(Label.TextProperty, "TotalValue", stringFormat: "{0:C}");
            grid.Children.Add(totalLabel);

            var removeGrid = new Grid();
            Grid.SetColumn(removeGrid, 2);

            var removeTap = new TapGestureRecognizer();
            // The source is the list, so the path goes through the list's binding context rather
            // than the row's item.
            removeTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.RemoveFromOrderCheckSelectedCommand", source: OrderCheckList));
            // "." passes the row's own binding context, the order check item, as the command
            // parameter.
            removeTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            removeGrid.GestureRecognizers.Add(removeTap);

            var removeLabel = new Label();
            removeLabel.Style = FindStyle("ButtonRemoveItemsStyle");
            removeLabel.Text = "\uF2ED";
            removeLabel.FontFamily = "Font Awesome 6 Pro-Light-300.otf#Font Awesome 6 Pro Light";
            removeGrid.Children.Add(removeLabel);

            grid.Children.Add(removeGrid);

            cell.View = grid;
            return cell;
        }

        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            // With the key absent from both dictionaries, this indexer throws instead of returning
            // null.
            return (Style)Xamarin.Forms.Application.Current.Resources[key];
        }
    }
}
