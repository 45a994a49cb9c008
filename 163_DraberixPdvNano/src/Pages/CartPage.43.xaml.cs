using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Draberix.Solus.Pdv.Application.ViewModels;
using PropertyChanged;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmCross;
using Draberix.Solus.Pdv.Domain.Entities;

namespace Draberix.Pdv.Nano.Pages
{
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
    }
}
