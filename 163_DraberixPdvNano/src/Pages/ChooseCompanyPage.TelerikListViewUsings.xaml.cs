using System.ComponentModel.DataAnnotations.Schema;
using Draberix.Solus.Pdv.Application.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    public partial class ChooseCompanyPage : MvxContentPage<ChooseCompanyViewModel>
    {
    }
}
