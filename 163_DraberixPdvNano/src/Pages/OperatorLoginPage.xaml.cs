/*
 * Defines the operator login page, which MvvmCross binds to OperatorLoginViewModel and shows on
 * its own, without a navigation page around it.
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
    public partial class OperatorLoginPage : MvxContentPage<OperatorLoginViewModel>
    {
        public OperatorLoginPage()
        {
            // Builds the compiled XAML layout; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
