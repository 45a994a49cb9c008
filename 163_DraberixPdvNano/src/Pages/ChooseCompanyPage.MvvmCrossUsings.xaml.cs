using Xamarin.Forms.Xaml;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Forms.Presenters.Attributes;
using Draberix.Solus.Pdv.Application.ViewModels;
using MvvmCross.Forms.Views;
using MvvmCross.Localization;
using Xamarin.Forms;
using MvvmCross;

namespace Draberix.Pdv.Nano.Pages {
	[MvxContentPagePresentation(WrapInNavigationPage = false)]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChooseCompanyPage : MvxContentPage<ChooseCompanyViewModel> {
	}
}
