/*
 * Constructs the cart page, typed to CartViewModel, and loads its XAML layout.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Draberix.Solus.Pdv.Application.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        public CartPage()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
