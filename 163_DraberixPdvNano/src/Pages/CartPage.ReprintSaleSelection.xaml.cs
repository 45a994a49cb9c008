/*
 * Passes the sale picked in a grid on the cart page to the view model's SelectReprintSale, using
 * the first newly added item of each selection change.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Telerik.XamarinForms.DataControls.TreeView;

using MvvmCross.Forms.Presenters;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Pdv.Nano.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {

        protected override void OnViewModelSet() {	
            base.OnViewModelSet();
            if (ViewModel == null) return;
        }

        void SaleModelGrid_Selection_Changed(System.Object sender, Telerik.XamarinForms.DataControls.DataControlSelectionChangedEventArgs e)
        {
            // A change that only removes items leaves SelectReprintSale unchanged.
            if (e.AddedItems.Count() > 0)
            {
                // The "as" cast sets SelectReprintSale to null if the item is not a SaleModel.
                ViewModel.SelectReprintSale = e.AddedItems[0] as SaleModel;
            } 
        }
    }
}
