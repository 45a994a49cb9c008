using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Draberix.Solus.Pdv.Application;
using Draberix.Solus.Pdv.Application.Handlers;
using Draberix.Solus.Pdv.Application.Recollections;
using Draberix.Solus.Pdv.Application.Resources;
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.Inputs;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Domain.Entities.Menu;
using Draberix.Solus.Pdv.Domain.Entities.OrderCheck;

namespace Draberix.Pdv.Nano.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
    }
}
