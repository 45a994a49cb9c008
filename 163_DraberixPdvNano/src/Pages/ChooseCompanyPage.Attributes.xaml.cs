using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Draberix.Solus.Pdv.Application.ViewModels;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages {

    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    public partial class ChooseCompanyPage : MvxContentPage<ChooseCompanyViewModel> {
    }
}
