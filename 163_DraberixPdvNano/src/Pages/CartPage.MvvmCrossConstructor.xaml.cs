/*
 * The cart screen is an MvvmCross content page typed to CartViewModel, shown directly rather than
 * wrapped in a navigation page.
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
			// Builds the controls declared in the page's compiled XAML; without this call the page
			// shows no content.
			InitializeComponent();
		}
	}
}
