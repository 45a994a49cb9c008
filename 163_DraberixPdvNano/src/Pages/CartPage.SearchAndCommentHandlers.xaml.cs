/*
 * Code-behind for the cart page bound to CartViewModel, handling view-level details: iOS safe-area
 * setup for the observation and search entries, clearing the comment input on cancel, showing the
 * search cursor after a tap, and clearing the product list selection.
 */
using MvvmCross.Forms.Views;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmCross.Forms.Presenters.Attributes;
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Threading.Tasks;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Telerik.XamarinForms.Input;

namespace Draberix.Pdv.Nano.Pages
{
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        public CartPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the named entries.
            entryObservation.On<iOS>().UseSafeArea();
            entrySearch.On<iOS>().UseSafeArea();
		}

        void OnCancelButtonClicked(System.Object sender, System.EventArgs e)
        {
            // Cancel discards the typed comment as well as leaving the input.
            InputComment.IsFocused = false;
            InputComment.Text = string.Empty;
        }

        async void OnEntrySearchTapped(System.Object sender, System.EventArgs e)
        {

            // The handler returns at this await, so the cursor appears 150 ms after the tap event
            // finishes.
            await Task.Delay(150);
            entrySearch.IsCursorVisible = true;
        }
        void RadListView_SelectionChanged(System.Object sender, Telerik.XamarinForms.DataControls.ItemsTappedEventArgs e)
        {
            // Resetting after each tap keeps no product selected.
            ListProducts.SelectedItem = null;
        }
    }
}
