/*
 * Builds an MvvmCross Xamarin.Forms page bound to ChooseCompanyViewModel, presented as a content
 * page not wrapped in a navigation page.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Draberix.Solus.Pdv.Application.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChooseCompanyPage : MvxContentPage<ChooseCompanyViewModel>
    {
        public ChooseCompanyPage()
        {        
            // Loads the page's compiled XAML, so its declared controls exist only after this call.
            InitializeComponent();
        }
    }
}
