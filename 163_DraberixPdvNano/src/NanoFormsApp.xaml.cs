using System;
using System.Linq;
using MvvmCross;
using MvvmCross.Forms.Views;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace Draberix.Pdv.Nano
{
    public partial class NanoFormsApp : Application
    {
        public NanoFormsApp()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent so the page can resolve app-level resources.
            this.MainPage = new MainPage();
            // The setup registers the navigation before it builds this app; each view model navigated
            // to is shown in its page, as the Forms presenter does.
            if (Mvx.IoCProvider.CanResolve<IMvxNavigationService>())
                Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigated += (sender, viewModel) => ShowPage(viewModel);
        }

        /// <summary>
        /// The page named after the view model (CartViewModel: CartPage), bound to it, becomes the
        /// main page. MainPage, the splash, is MainViewModel's.
        /// </summary>
        private void ShowPage(IMvxViewModel viewModel)
        {
            var name = viewModel.GetType().Name.Replace("ViewModel", "Page");
            var pageType = GetType().Assembly.GetTypes().FirstOrDefault(n => n.Name == name && typeof(Page).IsAssignableFrom(n));
            if (pageType == null)
                return;
            var page = (Page)Activator.CreateInstance(pageType);
            if (page is MvxContentPage mvxPage)
                mvxPage.ViewModel = viewModel;
            else
                page.BindingContext = viewModel;
            this.MainPage = page;
        }
    }
}
