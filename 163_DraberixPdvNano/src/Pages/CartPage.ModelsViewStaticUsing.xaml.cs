using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms.Xaml;
using Draberix.Solus.Pdv.Application.ViewModels;
using static Draberix.Solus.Pdv.Application.ViewModels.ModelsView;

namespace Draberix.Pdv.Nano.Pages
{
    [XamlCompilation( XamlCompilationOptions.Compile )]
    [MvxContentPagePresentation( WrapInNavigationPage = false )]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
    }
}
