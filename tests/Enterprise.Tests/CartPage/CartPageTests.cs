using System.Reflection;
using System.Threading.Tasks;
using Draberix.Pdv.Nano;
using Draberix.Pdv.Nano.Pages;
using Draberix.Solus.Pdv.Application.ViewModels;
using Enterprise.Tests.Mobile;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace Enterprise.Tests.CartPage
{
    /// <summary>The app's pages shown as the user moves on, on the Mobile jobs' store and host.</summary>
    [Collection("Mobile")]
    public class CartPageTests
    {
        private static object Job(string name, params object[] args)
            => typeof(MobileJobTests).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);

        [Fact]
        public async Task OperatorLogsIn_AndTheCartPageShowsTheCart()
        {
            DependencyService.Register<ISystemResourcesProvider, HostSystemResources>();
            using (var host = (NanoHost)Job("Store", false))
            try
            {
                var app = new NanoFormsApp();
                var operatorLogin = await (Task<OperatorLoginViewModel>)Job("BindPos", host);
                host.Until(() => app.MainPage is OperatorLoginPage, "the operator login page");
                var cart = await (Task<CartViewModel>)Job("OperatorLogin", host, operatorLogin);
                host.Until(() => app.MainPage is Draberix.Pdv.Nano.Pages.CartPage, "the cart page");
                var page = (Draberix.Pdv.Nano.Pages.CartPage)app.MainPage;
                Assert.Same(cart, page.ViewModel);
                cart.IsPopupOpen = true;
                Assert.True(page.FindByName<RadPopup>("NanoRadPopupCartView").IsOpen);
            }
            finally
            {
                Application.Current = null;
            }
        }
    }

    /// <summary>The head's system styles: none.</summary>
    public class HostSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
