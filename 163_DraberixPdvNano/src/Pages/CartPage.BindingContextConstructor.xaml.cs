/*
 * Defines a compiled-XAML MvvmCross page for CartViewModel, shown without a navigation-page
 * wrapper, whose XAML bindings resolve against its view model.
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
            // Runs after InitializeComponent, so the elements built from the XAML already exist
            // and inherit this context.
            BindingContext = ViewModel;
        }
    }
}
