/*
 * Builds the cell template that shows one sale: each cell stacks three labels bound to the sale's
 * index, emission date and total value. Bindings are given as property names and resolve against
 * each cell's binding context, which is the list item the cell displays.
 */
using System;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Draberix.Solus.Pdv.Application.ViewModels;
using MvvmCross;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Pdv.Nano.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        private void ActivityIndicator_IsVisibleChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
            }
        }

        private static DataTemplate CreateSaleTemplate()
        {
            // The factory delegate runs for each cell created, so every cell gets its own labels
            // and bindings instead of sharing one set.
            return new DataTemplate(() =>
            {
                var indexLabel = new Label();
                indexLabel.SetBinding(Label.TextProperty, nameof(SaleModel.SaleIndex));
                // All three labels bind their text colour to the same property, so a whole row
                // takes the single colour its item supplies.
                indexLabel.SetBinding(Label.TextColorProperty, nameof(SaleModel.CanceledItemColor));

                var dateLabel = new Label();
                dateLabel.SetBinding(Label.TextProperty, nameof(SaleModel.EmissionDate));
                dateLabel.SetBinding(Label.TextColorProperty, nameof(SaleModel.CanceledItemColor));

                var totalLabel = new Label();
                totalLabel.SetBinding(Label.TextProperty, nameof(SaleModel.TotalValue));
                totalLabel.SetBinding(Label.TextColorProperty, nameof(SaleModel.CanceledItemColor));

                // StackLayout is vertical by default, so the three values appear one under
                // another.
                var layout = new StackLayout
                {
                    Children = { indexLabel, dateLabel, totalLabel }
                };

                // The layout is wrapped in a ViewCell because a list view's item template has to
                // produce a Cell, not a bare view.
                return new ViewCell { View = layout };
            });
        }
    }
}
