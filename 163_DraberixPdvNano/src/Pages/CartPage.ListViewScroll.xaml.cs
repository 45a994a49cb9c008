/*
 * Code-behind for the cart page. It clears the list view's selection each time the page appears,
 * and it flips a cart item's note display when that item is selected. It also rebuilds the list
 * view's scroll manager when the list's data loads and when the data row view's visibility
 * changes, each time disposing the old manager before setting a new one over the same ScrollView.
 * A data template is also built that paints each cell in its item's Color and shows its
 * ProductNoteType.
 */
using Draberix.Pdv.Nano.Converters;
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using System;
using System.ComponentModel;
using Telerik.XamarinForms.Input;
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
            // InitializeComponent creates DataRowView and templateListView, so the subscriptions
            // below must come after it or they would dereference null fields.
            InitializeComponent();

            // One handler rebuilds on every IsVisibleChanged event, while the PropertyChanged
            // handler rebuilds only when IsVisible turns true.
            DataRowView.IsVisibleChanged += DataRowView_IsVisibleChanged;
            DataRowView.PropertyChanged += DataRowView_PropertyChanged;

            templateListView.DataLoaded += (sender, e) =>
            {
                //Correção bug do scrollView que não querer ir pra cima quando alisto um newItem
                templateListView.ScrollManager.Dispose();
                // The new manager wraps the same ScrollView as the disposed one, so the list keeps
                // one live manager.
                templateListView.ScrollManager = new ListViewScrollManager(templateListView.ScrollView);
            };

            this.Appearing += CartPage_Appearing;
        }

        private void CartPage_Appearing(object sender, EventArgs e)
        {
            // Clearing the selection lets a tap on the same item raise SelectionChanged again
            // after returning to the page; the resulting empty NewItems is ignored by the
            // selection handler.
            templateListView.SelectedItem = null;
        }

        private void DataRowView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The name is compared as a plain string, and hiding the row view leaves the manager
            // untouched.
            if (e.PropertyName == "IsVisible")       
            {
                if (DataRowView.IsVisible)
                {
                    //Correção bug do scrollView que não querer ir pra cima quando alisto um newItem
                    templateListView.ScrollManager.Dispose();
                    templateListView.ScrollManager = new ListViewScrollManager(templateListView.ScrollView);
                }
            }
        }

        private void DataRowView_IsVisibleChanged(object sender, ItemVisibilityChangedEventArgs e)
        {
            //Correção bug do scrollView que não querer ir pra cima quando alisto um newItem
            templateListView.ScrollManager.Dispose();
            templateListView.ScrollManager = new ListViewScrollManager(templateListView.ScrollView);
        }

        DataTemplate LoadDataTemplate()
        {
            // Every cell the template creates gets its own Frame, Grid and Label. Color is bound
            // on all three, so the whole cell takes the item's colour inside the white border left
            // by the 1-unit padding.
            return new DataTemplate(() =>
            {
                var frame = new Frame()
                {
                    Padding = new Thickness(1),
                    BorderColor = Color.White,
                    CornerRadius = 5,
                    HeightRequest = 30
                };

                frame.SetBinding(Frame.BackgroundColorProperty,
                    new Binding("Color", BindingMode.OneWay));

                var grid = new Grid();
                var label = new Label()
                {
                    TextColor = Color.Black
                };

                // The style is resolved from resources at runtime, but the locally set black
                // TextColor takes precedence over any colour the style sets.
                label.SetDynamicResource(VisualElement.StyleProperty, "TextBlockHiperSmallGrayStyle");

                grid.SetBinding(Frame.BackgroundColorProperty,
                    new Binding("Color"));

                label.SetBinding(Label.BackgroundColorProperty,
                    new Binding("Color", BindingMode.OneWay));

                label.SetBinding(Label.TextProperty,
                    new Binding("ProductNoteType", BindingMode.OneWay));


                grid.Children.Add(label);
                frame.Content = grid;
                return frame;
            });

        }

        private void templateListView_SelectionChanged(object sender, ListViewSelectionChangedEventArgs e)
        {
            // Null or empty NewItems, as when the selection is cleared, leaves every item unchanged.
            if (e != null)
            {
                if (e.NewItems != null)
                {
                    if (e.NewItems.Count > 0)
                    {
                        // If NewItems holds a non-CartModel followed by a CartModel, the first is
                        // skipped and the second is toggled.
                        foreach (var val in e.NewItems)
                        {
                            if (val is CartModel cartModel)
                            {
                                // Only the first CartModel among the selected items is toggled
                                // before returning, so tapping flips the notes of the item just
                                // tapped.
                                cartModel.IsClickShowNotes = !cartModel.IsClickShowNotes;

                                return;
                            }
                        }
                    }
                }
            }
        }
    }
}
