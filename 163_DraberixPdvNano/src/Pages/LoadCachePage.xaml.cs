/*
 * A MvvmCross page bound to LoadCacheViewModel, shown without a navigation page wrapper and built
 * from compiled XAML.
 */
using System.Xml.Serialization;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Draberix.Solus.Pdv.Application.ViewModels;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    public partial class LoadCachePage : MvxContentPage<LoadCacheViewModel>
    {

        public LoadCachePage()
        {
            // Builds the XAML layout; elements named in the markup stay null until this runs.
            InitializeComponent();
        }
	}
}
