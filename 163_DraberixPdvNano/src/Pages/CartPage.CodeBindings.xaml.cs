/*
 * Builds the cart screen by wiring the named XAML controls to the cart view model's properties and
 * commands in code rather than in markup. The constructor loads the XAML first and then registers
 * every binding once. Binding paths resolve against the page's binding context, which MvvmCross
 * sets to the CartViewModel. Visibility flags on the view model switch between the payment,
 * payment term, order check and cart item sections.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Draberix.Solus.Pdv.Application.ViewModels;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        public CartPage()
        {
            // This creates the named controls, so it must run before RegisterBindings or those
            // fields would still be null.
            InitializeComponent();
            RegisterBindings();
        }

        /// <summary>
        /// Paths written with nameof are checked against CartViewModel at build time, while the
        /// dotted string paths are only resolved at runtime.
        /// </summary>
        private void RegisterBindings()
        {
            // Payment
            ChoosePaymentTerm.SetBinding(VisualElement.IsVisibleProperty, nameof(CartViewModel.ChoosePaymentTermIsVisible));
            // The dotted path reads Name from the selected payment form, so the label has no value
            // while SelectPaymentForm is null.
            PaymentMethodPicker.SetBinding(Label.TextProperty, "SelectPaymentForm.Name");
            BackButton.SetBinding(Button.CommandProperty, nameof(CartViewModel.GoBackCommand));
            PaymentTermList.SetBinding(ListView.ItemsSourceProperty, "SelectPaymentForm.Terms");
            // TwoWay lets a tap in the list write the chosen term back to SelectPaymentTerm, which
            // in turn feeds the term name label below.
            PaymentTermList.SetBinding(ListView.SelectedItemProperty, nameof(CartViewModel.SelectPaymentTerm), BindingMode.TwoWay);
            PaymentTermPicker.SetBinding(VisualElement.IsVisibleProperty, nameof(CartViewModel.PaymentTermChosen));
            // Both back buttons run the same GoBackCommand.
            PaymentTermBackButton.SetBinding(Button.CommandProperty, nameof(CartViewModel.GoBackCommand));
            PaymentTermPicker.SetBinding(Label.TextProperty, "SelectPaymentTerm.PaymentTermName");

            ClearButton.SetBinding(Button.CommandProperty, nameof(CartViewModel.ClearCommand));
            SelectColorLabel.SetBinding(Label.TextProperty, nameof(CartViewModel.TextSelectColor));

            // PaymentType and FormPaymentType share PaymentTypValue in both directions and one
            // visibility flag, so input from either control writes the same view model value.
            PaymentType.SetBinding(RadNumericInput.ValueProperty, nameof(CartViewModel.PaymentTypValue), BindingMode.TwoWay);
            PaymentType.SetBinding(VisualElement.IsVisibleProperty, nameof(CartViewModel.PaymentTermEditIsVisible));
            FormPaymentType.SetBinding(VisualElement.IsVisibleProperty, nameof(CartViewModel.PaymentTermEditIsVisible));
            FormPaymentType.SetBinding(RadNumericInput.ValueProperty, nameof(CartViewModel.PaymentTypValue), BindingMode.TwoWay);

            ConfirmButton.SetBinding(VisualElement.IsEnabledProperty, nameof(CartViewModel.ConfirmOperationEnabled));
            ConfirmButton.SetBinding(Button.CommandProperty, nameof(CartViewModel.ConfirmOperationCommand));
            // The button and its label read the same flag, so they are enabled and disabled
            // together.
            ConfirmButtonLabel.SetBinding(VisualElement.IsEnabledProperty, nameof(CartViewModel.ConfirmOperationEnabled));
            ConfirmButtonLabel.SetBinding(Label.TextProperty, nameof(CartViewModel.ConfirmButtonText));

            // Mobile Cart Payment
            StackPayment.SetBinding(VisualElement.IsVisibleProperty, nameof(CartViewModel.PaymentIsVisible));
            StackOrderCheckMap.SetBinding(VisualElement.IsVisibleProperty, nameof(CartViewModel.OrderCheckMapIsVisible));

            // Mobile Payment
            GoToEnterCodeButton.SetBinding(Button.CommandProperty, nameof(CartViewModel.GoToEnterCodeCommand));
            OrderCheckFilterOptions.SetBinding(VisualElement.IsVisibleProperty, nameof(CartViewModel.NeedToShowOrdercheckMovimentData));
            OrderCheckFilterOptions.SetBinding(Picker.ItemsSourceProperty, nameof(CartViewModel.OrderCheckFilter));
            OrderCheckFilterOptions.SetBinding(Picker.TitleProperty, "Filter.FilterName");
            // TwoWay makes the picker's chosen index update FilterIndex, while the title comes
            // from the nested Filter object's name.
            OrderCheckFilterOptions.SetBinding(Picker.SelectedIndexProperty, nameof(CartViewModel.FilterIndex), BindingMode.TwoWay);

            OrderCheckMovimentData.SetBinding(VisualElement.IsVisibleProperty, nameof(CartViewModel.NeedToShowOrdercheckMovimentData));
            OrderCheckMapCollection.SetBinding(ListView.ItemsSourceProperty, nameof(CartViewModel.CurrentOrderChecksMap));

            // Mobile CartItems
            StackCartItems.SetBinding(VisualElement.IsVisibleProperty, nameof(CartViewModel.ShowMobileCart));
            ControlVisibleProducts.SetBinding(Button.CommandProperty, nameof(CartViewModel.ControlVisibleCartItems));
            TotalItems.SetBinding(Label.TextProperty, nameof(CartViewModel.TotalCartItems));

            // Clear Cart
            CleanCart.SetBinding(Button.CommandProperty, nameof(CartViewModel.CleanCartCommand));

            // The visible cart list shows the view model's CartItems collection.
            CollectionVisibleItems.SetBinding(ListView.ItemsSourceProperty, nameof(CartViewModel.CartItems));

            GoToPaymentButton.SetBinding(Button.CommandProperty, nameof(CartViewModel.GoToPaymentCommand));
            // The command and the enabled state are bound separately, so the button stays disabled
            // whenever GoToPaymentEnabled is false.
            GoToPaymentButton.SetBinding(VisualElement.IsEnabledProperty, nameof(CartViewModel.GoToPaymentEnabled));
        }
    }
}
