/*
 * Configures the cart page's data grid by appending two text columns after the XAML content is
 * loaded. Each column supplies its own cell template: a padded grid holding one truncating label
 * bound to the row's property.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Telerik.XamarinForms.DataGrid;
using Draberix.Solus.Pdv.Application.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        public CartPage()
        {
            // Must run before the column setup, since it loads the XAML content that the `grid`
            // field refers to.
            InitializeComponent();

            // Columns are appended in order, so this one sits after any columns declared in the
            // XAML.
            grid.Columns.Add(new DataGridTextColumn
            {
                HeaderText = "Qtd",
                PropertyName = "OrderCheckCode",
                CellContentTemplate = new DataTemplate(() =>
                {
                    // Thickness(2, 4) gives 2 units of left and right padding and 4 units of top
                    // and bottom padding.
                    var cell = new Grid { Padding = new Thickness(2, 4) };
                    var quantity = new Label { HorizontalTextAlignment = TextAlignment.Center, LineBreakMode = LineBreakMode.TailTruncation };
                    // The binding path resolves against each row's item, not against the view
                    // model.
                    quantity.SetBinding(Label.TextProperty, new Binding("OrderCheckCode"));
                    cell.Children.Add(quantity);
                    return cell;
                })
            });

            grid.Columns.Add(new DataGridTextColumn
            {
                HeaderText = "Total",
                PropertyName = "TotalValue",
                CellContentTemplate = new DataTemplate(() =>
                {
                    var cell = new Grid { Padding = new Thickness(2, 4) };
                    // Unlike the centered first column, the amount is start-aligned.
                    var amount = new Label { HorizontalTextAlignment = TextAlignment.Start, LineBreakMode = LineBreakMode.TailTruncation };
                    amount.SetBinding(Label.TextProperty, new Binding("TotalValue"));
                    cell.Children.Add(amount);
                    return cell;
                })
            });
        }
    }
}
