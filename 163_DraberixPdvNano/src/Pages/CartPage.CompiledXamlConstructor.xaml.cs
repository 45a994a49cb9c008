/*
 * Defines the cart page for CartViewModel, compiled from XAML at build time and shown by MvvmCross
 * without a navigation page wrapper.
 */
using Draberix.Solus.Pdv.Application.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        public CartPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
