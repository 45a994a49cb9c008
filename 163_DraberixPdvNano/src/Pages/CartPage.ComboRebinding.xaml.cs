using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;

namespace Draberix.Pdv.Nano.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        public CartPage()
        {
            InitializeComponent();
            BindingContextChanged += OnBindingContextChanged;
        }

        void OnBindingContextChanged(object sender, System.EventArgs e)
        {
            // A null or non-cart binding context is ignored.
            if (BindingContext is CartViewModel vm)
            {
                // Watch for combo changes to update bindings when ItemsSource changes
                vm.PropertyChanged += (s2, e2) =>
                {
                    // Only a Combo change triggers a rebuild.
                    if (e2.PropertyName == nameof(CartViewModel.Combo))
                    {
                        // Force the step list to refresh by clearing & rebinding
                        RebindCombos(vm);
                    }
                };
                // Initial bind
                RebindCombos(vm);
            }
        }

        /// <summary>
        /// Copying Combo into a new list gives ItemsSource a different reference each time, so the
        /// step list reloads even when the same collection changed in place.
        /// </summary>
        void RebindCombos(CartViewModel vm)
        {
            // This causes Xamarin to re-evaluate bindings
            ComboSteps.ItemsSource = vm.Combo.Select(p => p).ToList();
            // Also force rebinding to children
            ComboSteps.BindingContext = null;
            // Setting null first makes this a real change, so each step row re-resolves its name
            // and price bindings.
            ComboSteps.BindingContext = vm;
        }
    }
}
