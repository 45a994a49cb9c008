using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Draberix.Solus.Pdv.Application.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmCross;

namespace Draberix.Pdv.Nano.Pages
{
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
    }
}
