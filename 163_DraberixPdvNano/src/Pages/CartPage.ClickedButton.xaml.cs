/*
 * Adds a private string field to the cart page, a compiled-XAML MvvmCross page bound to
 * CartViewModel and shown without a navigation wrapper.
 */
using Draberix.Solus.Pdv.Application.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        /// <summary>
        /// Holds null until assigned, because it has no initializer.
        /// </summary>
        private string _clickedButton;
    }
}
