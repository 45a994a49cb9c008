/*
 * Code-behind for a MvvmCross Forms page bound to AdministratorLoginViewModel, presented directly
 * rather than wrapped in a navigation page.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Draberix.Solus.Pdv.Application.ViewModels;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdministratorLoginPage : MvxContentPage<AdministratorLoginViewModel>
    {
        public AdministratorLoginPage()
        {
            // Builds the page from its compiled XAML; named elements are unavailable before this
            // runs.
            InitializeComponent();
        }
    }
}
