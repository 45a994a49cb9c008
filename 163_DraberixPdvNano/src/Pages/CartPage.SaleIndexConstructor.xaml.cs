/*
 * Builds the cart page for a CartViewModel, shown without a navigation page wrapper; both
 * constructors load the compiled XAML layout and log errors rather than throwing.
 */
using Draberix.Solus.Pdv.Application.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.ViewModels;
using System;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace Draberix.Pdv.Nano.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    public partial class CartPage : MvxContentPage<CartViewModel>
	{
        /// <summary>
        /// Chains to the parameterless constructor, so the layout is built before this body runs.
        /// </summary>
        public CartPage (int saleIndex) : this()
		{
            try
            {
            }
            catch (Exception ex)
            {
               Logger.Save(ex);
            }
        }

        public CartPage()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {

                // Logs only the message and runtime type name; the page is still created if layout
                // loading failed.
                Logger.Save(ex.Message, this.GetType() + " CONSTRUCTOR ");

            }


        }
		
	}
}
