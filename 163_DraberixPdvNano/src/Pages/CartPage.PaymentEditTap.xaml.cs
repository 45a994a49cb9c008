/*
 * Shows the payment editor on tap, then focuses the change-suggestion text box with its whole text
 * selected.
 */
using System;
using Draberix.Solus.Pdv.Application.ViewModels;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.ViewModels;
using Xamarin.Forms;


namespace Draberix.Pdv.Nano.Pages
{
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        private void TapGestureRecognizer_Tapped_10(object sender, EventArgs e)
        {
            ViewModel.PaymentEditIsVisible = true;
            // Queued to run on the main thread after this handler returns, so focus is requested
            // only after the editor is made visible.
            Dispatcher.BeginInvokeOnMainThread(() =>
            {
                NanoPaymentMoneyChangeSugestionsTextBox.Focus();
                NanoPaymentMoneyChangeSugestionsTextBox.CursorPosition = 0;
                // Selection spans from position 0 to the end of the text; null text gives an empty
                // selection.
                NanoPaymentMoneyChangeSugestionsTextBox.SelectionLength = NanoPaymentMoneyChangeSugestionsTextBox.Text?.Length ?? 0;
            });
        }
    }
}
