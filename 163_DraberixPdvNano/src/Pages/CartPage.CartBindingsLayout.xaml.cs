/*
 * Builds the cart page's control tree in code and binds every control to a CartViewModel member by
 * property name or dotted path, setting no text, size or colour directly. Nested StackLayouts
 * group the controls, and the root layout is returned for the caller to attach. Bindings have no
 * explicit source, so they resolve against whatever BindingContext the returned layout inherits
 * once it is on the page. Visibility, enabled state, colours and the loading spinner all follow
 * view-model values.
 */
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Draberix.Solus.Pdv.Application.ViewModels;

namespace Draberix.Pdv.Nano.Pages
{
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        /// <summary>
        /// Each call creates a fresh tree, so calling it twice yields two independent layouts with
        /// separate bindings.
        /// </summary>
        private StackLayout CreateCartBindingsLayout()
        {
            var addCommaButton = new Button();
            addCommaButton.SetBinding(VisualElement.IsEnabledProperty, nameof(CartViewModel.AddCommaEnabled));
            addCommaButton.SetBinding(Button.CommandProperty, nameof(CartViewModel.AddCommaCommand));

            var addNumberConsumerButton = new Button();
            addNumberConsumerButton.SetBinding(Button.CommandProperty, nameof(CartViewModel.AddNumberConsumerCommand));

            var confirmOperationConsumerButton = new Button();
            confirmOperationConsumerButton.SetBinding(VisualElement.IsEnabledProperty, nameof(CartViewModel.ConfirmOperationConsumerEnabled));
            confirmOperationConsumerButton.SetBinding(Button.CommandProperty, nameof(CartViewModel.ConfirmOperationConsumerCommand));

            var consumerNameLayout = new StackLayout();
            consumerNameLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(CartViewModel.ConsumerNameIsVisible));

            // This button and the one inside the consumer-name panel run the same GoBackCommand
            // from two places in the tree.
            var goBackButton = new Button();
            goBackButton.SetBinding(Button.CommandProperty, nameof(CartViewModel.GoBackCommand));

            var consumerNameGoBackButton = new Button();
            consumerNameGoBackButton.SetBinding(Button.CommandProperty, nameof(CartViewModel.GoBackCommand));

            var consumerNameEntry = new Entry();
            // Entry.Text binds two-way by default in Xamarin.Forms, so typed text is written back
            // into ConsumerNameTypedValue without an explicit mode.
            consumerNameEntry.SetBinding(Entry.TextProperty, nameof(CartViewModel.ConsumerNameTypedValue));

            var confirmConsumerNameButton = new Button();
            confirmConsumerNameButton.SetBinding(Button.CommandProperty, nameof(CartViewModel.ConfirmConsumerNameCommand));

            // These three controls appear and disappear together because they sit inside
            // consumerNameLayout, whose visibility is bound above.
            consumerNameLayout.Children.Add(consumerNameGoBackButton);
            consumerNameLayout.Children.Add(consumerNameEntry);
            consumerNameLayout.Children.Add(confirmConsumerNameButton);

            var temporaryAlertView = new StackLayout();
            temporaryAlertView.SetBinding(VisualElement.IsVisibleProperty, nameof(CartViewModel.TemporaryAlert));

            var messageBoxErrorView = new StackLayout();
            messageBoxErrorView.SetBinding(VisualElement.IsVisibleProperty, nameof(CartViewModel.MessageBoxError));

            // Only the background colour is bound, so this panel stays visible and its look
            // depends on WaitingColor and the spinner's IsRunning.
            var waitingView = new StackLayout();
            waitingView.SetBinding(VisualElement.BackgroundColorProperty, nameof(CartViewModel.WaitingColor));

            var loadingIndicator = new ActivityIndicator();
            loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(CartViewModel.IsLoading));
            waitingView.Children.Add(loadingIndicator);

            // Hiding cartView through ViewModelInitialize hides every child added to it below,
            // including the consumer-name panel.
            var cartView = new StackLayout();
            cartView.SetBinding(VisualElement.IsVisibleProperty, nameof(CartViewModel.ViewModelInitialize));
            cartView.SetBinding(VisualElement.BackgroundColorProperty, nameof(CartViewModel.CartViewBackColor));

            var reprocessingSalesView = new StackLayout();
            reprocessingSalesView.SetBinding(VisualElement.IsVisibleProperty, nameof(CartViewModel.IsNotReprocessingSales));
            reprocessingSalesView.SetBinding(VisualElement.BackgroundColorProperty, nameof(CartViewModel.ReprocessingSalesColor));

            var reprocessingSalesLabel = new Label();
            reprocessingSalesLabel.SetBinding(Label.TextColorProperty, nameof(CartViewModel.ReprocessingSalesColor));
            reprocessingSalesView.Children.Add(reprocessingSalesLabel);

            var posNumberLabel = new Label();
            posNumberLabel.SetBinding(Label.TextProperty, nameof(CartViewModel.PosNumber));

            var posVersionLabel = new Label();
            // For a dotted path, Forms resolves each segment in turn; if OperationState, Pos or
            // any other step is null, the label shows its default value.
            posVersionLabel.SetBinding(Label.TextProperty, "OperationState.Pos.PosVersion");

            var companySimplifiedIdLabel = new Label();
            companySimplifiedIdLabel.SetBinding(Label.TextProperty, "OperationState.Company.SimplifiedId");

            var companyNameLabel = new Label();
            companyNameLabel.SetBinding(Label.TextProperty, "OperationState.Company.Name");

            var collaboratorNameLabel = new Label();
            collaboratorNameLabel.SetBinding(Label.TextProperty, "OperationState.CurrentCollaborator.Name");

            // A StackLayout stacks children vertically in the order added, so this order is their
            // top-to-bottom order on screen.
            cartView.Children.Add(addCommaButton);
            cartView.Children.Add(addNumberConsumerButton);
            cartView.Children.Add(confirmOperationConsumerButton);
            cartView.Children.Add(goBackButton);
            cartView.Children.Add(consumerNameLayout);
            cartView.Children.Add(reprocessingSalesView);
            cartView.Children.Add(posNumberLabel);
            cartView.Children.Add(posVersionLabel);
            cartView.Children.Add(companySimplifiedIdLabel);
            cartView.Children.Add(companyNameLabel);
            cartView.Children.Add(collaboratorNameLabel);

            // The alert, error and waiting panels sit below cartView in the stack rather than on
            // top of it.
            var rootLayout = new StackLayout();
            rootLayout.Children.Add(cartView);
            rootLayout.Children.Add(temporaryAlertView);
            rootLayout.Children.Add(messageBoxErrorView);
            rootLayout.Children.Add(waitingView);
            return rootLayout;
        }
    }
}
