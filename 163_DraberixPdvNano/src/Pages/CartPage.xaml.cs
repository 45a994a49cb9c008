/*
 * Event handlers for the cart page turn taps, toggles and list selections into changes on the
 * bound CartViewModel. Most handlers share one pattern: clear IsLoading, set DigitTitle and
 * OrderCheckAction, run a view-model command, then close whichever popup flag (IsPopupOpen,
 * IsOrderCheckPopupOpen, MenuIsOpen) hosted the button. Main-menu actions branch on
 * OrderCheckIsVisible. When it is true they run the action command directly with false; otherwise
 * they start DigitCodeCommand after the action and title are already set. Handlers that reveal an
 * input box defer its focus and select-all to the main-thread dispatcher.
 */
using System;
using System.Linq;
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace Draberix.Pdv.Nano.Pages
{
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        /// <summary>
        /// Closes the cart popup control and clears the popup, loading and menu flags before going
        /// to the screen that picks a sale to cancel.
        /// </summary>
        private void GridCancelCouponButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            NanoRadPopupCartView.IsOpen = false;
            viewModel.IsPopupOpen = false;
            viewModel.IsLoading = false;
            viewModel.MenuIsOpen = false;
            viewModel.GoToChooseSaleToCancelCommand.Execute(null);
        }
        
        private void Button_OrderCheckLinked_OnReleased(object sender, EventArgs e)
        {
            // CommandParameter must hold an OrderCheckMapModel; any other type makes this cast
            // throw.
            var item = (OrderCheckMapModel)((Xamarin.Forms.Button) sender).CommandParameter;
            ViewModel.SelectOrderCheckCommand.Execute(item);
        }

        private void LabelRightOrderCheckMapTapped(object sender, EventArgs e)
        {
            // Opens the order-check map menu by setting IsPopupOpen, after clearing any loading
            // state.
            var viewModel = (CartViewModel)DataContext;
            viewModel.IsLoading = false;
            viewModel.IsPopupOpen = true;
        }
        
        private void GridReconnectButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.IsLoading = false;
            // The reconnect path sets NeedToShowOrdercheckMovimentData, where the other handlers
            // set NeedToFillOrdercheckMovimentData. It then refreshes the map instead of asking
            // for a code.
            viewModel.DigitTitle = "Reconectar";
            viewModel.OrderCheckAction = OrderCheckAction.Reconnect;
            viewModel.NeedToShowOrdercheckMovimentData = true;
            viewModel.RefreshMapCommand.Execute();
            viewModel.IsPopupOpen = false;
        }
        
        /// <summary>
        /// Sets the fill flag, the title and the Password action before DigitCodeCommand runs, so
        /// they are all in place when the command executes.
        /// </summary>
        private void GridPasswordGeneratorTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.NeedToFillOrdercheckMovimentData = true;
            viewModel.IsLoading = false;
            viewModel.DigitTitle = "Gerar senha";
            viewModel.OrderCheckAction = OrderCheckAction.Password;
            viewModel.DigitCodeCommand.Execute(null);
            viewModel.IsPopupOpen = false;
        }
        
        /// <summary>
        /// Does nothing at all, and leaves the popup open, when MenuToFiscalModeIsEnable is false.
        /// </summary>
        private void GridCloseButtonTapped(object sender, EventArgs e)
        {

            var viewModel = (CartViewModel)DataContext;

            if (ViewModel.MenuToFiscalModeIsEnable)
            {
                // If the cashier is not open, no command runs, but the popup is still closed
                // below.
                if (viewModel.CheckCashierIsOpen())
                {
                    viewModel.DigitTitle = "Fechar";
                    viewModel.OrderCheckAction = OrderCheckAction.Close;
                    // Status is set to AuthenticatedClient before DigitCodeCommand, as in the
                    // consult, list and block handlers.
                    viewModel.OperationState.Status = OperationStateStatus.AuthenticatedClient;
                    viewModel.DigitCodeCommand.Execute(null);
                }

                viewModel.IsPopupOpen = false;
            }
        }
        
        /// <summary>
        /// Closes the popup first, then starts a transfer with true. The order-check popup variant
        /// passes false.
        /// </summary>
        private void GridTransferButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.IsPopupOpen = false;
            viewModel.ExecuteTransferCommand(true);

        }
        
        private void GridConsultButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.IsLoading = false;
            viewModel.DigitTitle = "Consultar";
            viewModel.OrderCheckAction = OrderCheckAction.Consult;
            viewModel.OperationState.Status = OperationStateStatus.AuthenticatedClient;

            // With an order check already visible, the consult runs at once with false; otherwise
            // DigitCodeCommand collects a code first. The title and action set above apply either
            // way.
            if (viewModel.OrderCheckIsVisible)
            {
                viewModel.ConsultOrderCheckCommand.Execute(false);
            }
            else
            {
                viewModel.DigitCodeCommand.Execute(null);
            }
            
            viewModel.IsPopupOpen = false;
        }
        
        /// <summary>
        /// Follows the same visible/not-visible branch as consult, with ListEmission and
        /// PrintListCommand.
        /// </summary>
        private void GridListButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.IsLoading = false;
            viewModel.DigitTitle = "Emitir conta";
            viewModel.OrderCheckAction = OrderCheckAction.ListEmission;
            viewModel.OperationState.Status = OperationStateStatus.AuthenticatedClient;
            if (viewModel.OrderCheckIsVisible)
            {
                viewModel.PrintListCommand.Execute(false);
            }
            else
            {
                viewModel.DigitCodeCommand.Execute(null);
            }
            
            viewModel.IsPopupOpen = false;
        }
        
        /// <summary>
        /// Refreshes the order-check view before opening configuration, then closes both the menu
        /// flag and the drawer control.
        /// </summary>
        private void GridButtonConfigurationTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.RefreshOrderCheckView();
            viewModel.IsLoading = false;
            viewModel.MenuIsOpen = false;
            viewModel.ShowConfigurationView();
            NanoDrawer.IsOpen = false;
        }

        /// <summary>
        /// Follows the same branch as consult, with Block and BlockOrderCheckCommand.
        /// </summary>
        private void GridBloqButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.IsLoading = false;
            viewModel.DigitTitle = "Bloquear";
            viewModel.OrderCheckAction = OrderCheckAction.Block;
            viewModel.OperationState.Status = OperationStateStatus.AuthenticatedClient;
            if(viewModel.OrderCheckIsVisible)
            {
                viewModel.BlockOrderCheckCommand.Execute(false);
            }
            else
            {
                viewModel.DigitCodeCommand.Execute(null);
            }
                
            viewModel.IsPopupOpen = false;
        }
        
        /// <summary>
        /// Sets the Payment action, title and status and closes the popup, but runs no command
        /// itself.
        /// </summary>
        private void GridPaymentButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.IsLoading = false;
            viewModel.DigitTitle = "Dividir";
            viewModel.OrderCheckAction = OrderCheckAction.Payment;
            viewModel.OperationState.Status = OperationStateStatus.AuthenticatedClient;
            viewModel.IsPopupOpen = false;
        }
        
        /// <summary>
        /// Turns on multiple-order selection and sets the MultipleListEmission action. No command
        /// runs here; only the state is set.
        /// </summary>
        private void GridPrintListMultipleButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.NeedToFillOrdercheckMovimentData = true;
            viewModel.IsLoading = false;
            viewModel.MultipleOrdersSelectIsVisible = true;
            viewModel.DigitTitle = "Impressão múltipla de contas";
            viewModel.OrderCheckAction = OrderCheckAction.MultipleListEmission;
            viewModel.IsPopupOpen = false;
        }
        
        /// <summary>
        /// As with single close, nothing happens unless MenuToFiscalModeIsEnable is true; then
        /// multiple-order selection is shown with the MultipleClose action.
        /// </summary>
        private void GridCloseMultipleButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;


            if (ViewModel.MenuToFiscalModeIsEnable)
            {
                viewModel.NeedToFillOrdercheckMovimentData = true;
                viewModel.IsLoading = false;
                viewModel.DigitTitle = "Fechamento múltiplo";
                viewModel.OrderCheckAction = OrderCheckAction.MultipleClose;
                viewModel.MultipleOrdersSelectIsVisible = true;
                viewModel.IsPopupOpen = false;
            }
        }
        
        private void GridCancelButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.IsLoading = false;
            viewModel.DigitTitle = "Cancelar";
            viewModel.OrderCheckAction = OrderCheckAction.Cancel;
            // Unlike the other branching handlers, Status is set to AuthenticatedClient only on
            // the code-entry path, not when cancelling a visible order check.
            if (viewModel.OrderCheckIsVisible)
            {
                viewModel.CancelOrderCheckCommand.Execute(false);
            }
            else
            {
                viewModel.OperationState.Status = OperationStateStatus.AuthenticatedClient;
                viewModel.DigitCodeCommand.Execute(null);
            }
            viewModel.IsPopupOpen = false;
        }
        
        /// <summary>
        /// This handler is async void, so the awaited calls below run after the handler has
        /// returned to the UI, and any exception from them is not caught here. Nothing happens
        /// unless the cashier is open.
        /// </summary>
        private async void GridOrderCheckCloseButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;

            if (viewModel.CheckCashierIsOpen())
            {
                viewModel.NeedToFillOrdercheckMovimentData = true;
                viewModel.IsPopupOpen = false;
                viewModel.IsOrderCheckPopupOpen = false;
                // Resets the action to None and marks the order check as selected before closing,
                // closing both popups.
                viewModel.OrderCheckAction = OrderCheckAction.None;
                viewModel.OperationState.Status = OperationStateStatus.SelectedOrderCheck;

                // The null-conditional chain yields int?; if CurrentOrderCheck or its linked list
                // is null, null > 0 is false. For example, two linked codes give Count 2 and true;
                // no linked list gives false.
                var isMultiple = viewModel.OperationState.CurrentOrderCheck?.OrderCheckCodesLinked?.Count > 0;

                // Service charges, when present and non-empty, go through the service-charge flow
                // instead of a direct close. An empty list takes the direct-close branch below.
                if (viewModel.OperationState.ServiceCharges != null &&
                    viewModel.OperationState.ServiceCharges.Any())
                {
                    if (isMultiple)
                    {
                        // For linked order checks, the selected checks' items are filled and
                        // awaited before service charges are computed with the same isMultiple
                        // flag.
                        await viewModel.FillSelectedOrderChecksItems(isMultiple, false);
                    }
                    await viewModel.FillServiceCharges(isMultiple);
                }
                else
                {
                    viewModel.CloseOrderCheckCommand.Execute(false);
                }
            }
        }
        
        /// <summary>
        /// The order-check popup's transfer passes false; it clears loading first and closes both
        /// popup flags afterward.
        /// </summary>
        private void GridOrderCheckTransferButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.IsLoading = false;
            viewModel.ExecuteTransferCommand(false);
            viewModel.IsPopupOpen = false;
            viewModel.IsOrderCheckPopupOpen = false;

        }
        
        /// <summary>
        /// Order-check popup actions run their command with no argument and without the code-entry
        /// step, then close both the main and order-check popups.
        /// </summary>
        private void GridOrderCheckConsultButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.OrderCheckAction = OrderCheckAction.Consult;
            viewModel.IsLoading = false;
            viewModel.ConsultOrderCheckCommand.Execute();
            viewModel.IsPopupOpen = false;
            viewModel.IsOrderCheckPopupOpen = false;
        }
        
        /// <summary>
        /// Sets the fill flag and the ListEmission action before printing, so both are in place
        /// when PrintListCommand runs.
        /// </summary>
        private void GridOrderCheckListButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.NeedToFillOrdercheckMovimentData = true;
            viewModel.OrderCheckAction = OrderCheckAction.ListEmission;
            viewModel.IsLoading = false;
            viewModel.PrintListCommand.Execute();
            viewModel.IsPopupOpen = false;
            viewModel.IsOrderCheckPopupOpen = false;
        }
        
        /// <summary>
        /// Same sequence as list printing, using the Block action and BlockOrderCheckCommand.
        /// </summary>
        private void GridOrderCheckBloqButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.NeedToFillOrdercheckMovimentData = true;
            viewModel.OrderCheckAction = OrderCheckAction.Block;
            viewModel.IsLoading = false;
            viewModel.BlockOrderCheckCommand.Execute();
            viewModel.IsPopupOpen = false;
            viewModel.IsOrderCheckPopupOpen = false;
        }
        
        /// <summary>
        /// Only clears loading and closes both popups; it sets no action and runs no command.
        /// </summary>
        private void GridOrderCheckPaymentButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.IsLoading = false;
            viewModel.IsPopupOpen = false;
            viewModel.IsOrderCheckPopupOpen = false;
        }
        
        /// <summary>
        /// Runs the table change from the order-check popup, then closes both popups.
        /// </summary>
        private void GridTableButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.IsLoading = false;
            viewModel.TableChangeCommand.Execute();
            viewModel.IsPopupOpen = false;
            viewModel.IsOrderCheckPopupOpen = false;
        }
        
        /// <summary>
        /// Sets the Cancel action before running the cancel command, then closes both popups.
        /// </summary>
        private void GridOrderCheckCancelButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.OrderCheckAction = OrderCheckAction.Cancel;
            viewModel.IsLoading = false;
            viewModel.CancelOrderCheckCommand.Execute();
            viewModel.IsPopupOpen = false;
            viewModel.IsOrderCheckPopupOpen = false;
        }
        
        /// <summary>
        /// Opens the order-check popup by setting IsOrderCheckPopupOpen, after clearing loading.
        /// </summary>
        private void LabelRightOrderCheckTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.IsLoading = false;
            viewModel.IsOrderCheckPopupOpen = true;
        }
        
        /// <summary>
        /// Closes the payment popup control and the popup flag before starting the add-consumer
        /// command.
        /// </summary>
        private void GridConsumerPaymentButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            NanoRadPopupPayment.IsOpen = false;
            viewModel.IsPopupOpen = false;
            viewModel.IsLoading = false;
            viewModel.AddConsumerCommand.Execute();
        }
        
        /// <summary>
        /// Same closing sequence as the consumer handler, then starts AddDiscountCommand.
        /// </summary>
        private void GridDiscountCouponButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            NanoRadPopupPayment.IsOpen = false;
            viewModel.IsPopupOpen = false;
            viewModel.IsLoading = false;
            viewModel.AddDiscountCommand.Execute();
        }
        
        /// <summary>
        /// Also clears IsOrderCheckPopupOpen, since this can be reached from the order-check popup.
        /// </summary>
        private void GridObservationButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.IsOrderCheckPopupOpen = false;
            NanoRadPopupPayment.IsOpen = false;
            viewModel.IsPopupOpen = false;
            viewModel.IsLoading = false;
            viewModel.AddObservationCommand.Execute();
        }

        /// <summary>
        /// Reopens the payment-side popup by setting IsPopupOpen.
        /// </summary>
        private void LabelRightPaymentTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.IsLoading = false;
            viewModel.IsPopupOpen = true;
        }

        /// <summary>
        /// The sender must be a Switch. The flag is written first, so
        /// CanExecuteConfirmOperationCommand re-evaluates with the new percentage setting.
        /// </summary>
        private void Switch_OnToggled(object? sender, ToggledEventArgs e)
        {
            var switchObj = (Switch) sender;
            var viewModel = ViewModel;
            viewModel.PercentageDiscount = switchObj.IsToggled;
            viewModel.CanExecuteConfirmOperationCommand();
        }
        
        /// <summary>
        /// Gives a tapped payment row a short visual blink; the sender must be a StackLayout.
        /// </summary>
        private void TapGestureRecognizer_Payment_OnTapped(object? sender, EventArgs e)
        {
            var stack = (StackLayout) sender;
            StartAnimation(stack);
        }
        
        /// <summary>
        /// This method is async void: it fades to transparent over 100 ms, then back to opaque over
        /// 100 ms, about 200 ms in total. Callers do not wait for it.
        /// </summary>
        private async void StartAnimation(StackLayout stack)
        {
            await stack.FadeTo(0, 100);
            await stack.FadeTo(1, 100);
        }

        /// <summary>
        /// A cancelled sale cannot be chosen. Tapping one clears the list's single and multiple
        /// selection and the view model's SelectSale.
        /// </summary>
        private void ListViewCancelSale_ItemTapped(object sender, ItemTapEventArgs e)
        {
            // The as cast gives null for any item that is not a SaleModel, and such a tap then
            // sets SelectSale to null below.
            var item = e.Item as SaleModel;

            if (ViewModel != null)
            {
                var viewModel = ViewModel;

                if (item != null && item.IsCancelled)
                {
                    NanoListViewCancelSale.SelectedItem = null;
                    viewModel.SelectSale = null;
                    NanoListViewCancelSale.SelectedItems?.Clear();
                    return;
                }

                viewModel.SelectSale = item;
            }
        }

        /// <summary>
        /// Value treatment runs before the total payment form is confirmed, so the confirmation
        /// works on the treated values.
        /// </summary>
        private void TapGestureRecognizer_Tapped_4(object? sender, EventArgs e)
        {
            var viewModel = ViewModel;
            viewModel.TreatmentValuesCommand.Execute();
            viewModel.ConfirmTotalPaymentForm.Execute();
        }

        /// <summary>
        /// Runs the blink animation through the main-thread dispatcher.
        /// </summary>
        private void TapGestureRecognizer_Tapped_5(object? sender, EventArgs e)
        {
            var stack = (StackLayout) sender;
            this.Dispatcher.BeginInvokeOnMainThread(() =>
            {
                StartAnimation(stack); 
            });
            
        }

        /// <summary>
        /// Disables confirm and shows the payment edit box. The dispatched block then focuses it
        /// and selects all text, so typing replaces the current value; Text must be non-null here.
        /// </summary>
        private void TapGestureRecognizer_Tapped_2(object? sender, EventArgs e)
        {
            var viewModel = ViewModel;
            viewModel.ConfirmOperationEnabled = false;
            viewModel.PaymentEditIsVisible = true;
            
            this.Dispatcher.BeginInvokeOnMainThread(() =>
            {
                NanoChoosePaymentTextBox.Focus();
                NanoChoosePaymentTextBox.CursorPosition = 0;
                NanoChoosePaymentTextBox.SelectionLength = NanoChoosePaymentTextBox.Text.Length;
            });
        }

        /// <summary>
        /// Same reveal-and-select sequence for the payment text box, but ConfirmOperationEnabled is
        /// left unchanged.
        /// </summary>
        private void TapGestureRecognizer_Tapped_3(object? sender, EventArgs e)
        {
            var viewModel = ViewModel;
            viewModel.PaymentEditIsVisible = true;
            
            this.Dispatcher.BeginInvokeOnMainThread(() =>
            {
                NanoPaymentTextBox.Focus();
                NanoPaymentTextBox.CursorPosition = 0;
                NanoPaymentTextBox.SelectionLength = NanoPaymentTextBox.Text.Length;
            });
        }

        /// <summary>
        /// Taps 6 to 9 switch the product-note filter to all, required, frequent and recent notes.
        /// </summary>
        private void TapGestureRecognizer_Tapped_6(object? sender, EventArgs e)
        {
            ViewModel.ProductNoteTypeCurrent = ProductNoteType.AllNotes;
        }

        private void TapGestureRecognizer_Tapped_7(object? sender, EventArgs e)
        {
            ViewModel.ProductNoteTypeCurrent = ProductNoteType.Required;
        }

        private void TapGestureRecognizer_Tapped_8(object? sender, EventArgs e)
        {
            ViewModel.ProductNoteTypeCurrent = ProductNoteType.Frequent;
        }

        private void TapGestureRecognizer_Tapped_9(object? sender, EventArgs e)
        {
            ViewModel.ProductNoteTypeCurrent = ProductNoteType.Recents;
        }

        /// <summary>
        /// A tapped item that is not a ProductNote makes ProductNoteSelected null.
        /// </summary>
        private void ListProductNotes_ItemTapped(object sender, ItemTapEventArgs e)
        {
            var item = e.Item as ProductNote;
            var viewModel = ViewModel;
            viewModel.ProductNoteSelected = item;
        }

        /// <summary>
        /// Taps on items that are not ProductNoteTypeObject are ignored, so the current note type
        /// is kept.
        /// </summary>
        private void ListProductNoteTypes_ItemTapped(object sender, ItemTapEventArgs e)
        {
            var item = e.Item as ProductNoteTypeObject;
            var viewModel = ViewModel;
            if (item != null)
            {
                viewModel.ProductNoteTypeCurrent = item.ProductNoteType;
            }
        }

        /// <summary>
        /// Same as the plain note-type list, for the combo product list.
        /// </summary>
        private void ListComboProductNoteTypes_ItemTapped(object sender, ItemTapEventArgs e)
        {
            var item = e.Item as ProductNoteTypeObject;
            var viewModel = ViewModel;
            if (item != null)
            {
                viewModel.ProductNoteTypeCurrent = item.ProductNoteType;
            }
        }

        /// <summary>
        /// Same as the plain note list, for combo product notes; a non-ProductNote item also clears
        /// the selection.
        /// </summary>
        private void ListComboProductNotes_ItemTapped(object sender, ItemTapEventArgs e)
        {
            var item = e.Item as ProductNote;
            var viewModel = ViewModel;
            viewModel.ProductNoteSelected = item;
        }
        
        /// <summary>
        /// Runs the table change for linking order checks and closes the main popup; the
        /// order-check popup flag is left as is.
        /// </summary>
        private void NanoGridOrderCheckLinkButton_OnTapped(object? sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.IsLoading = false;
            viewModel.TableChangeCommand.Execute();
            viewModel.IsPopupOpen = false;
        }

        /// <summary>
        /// Same reveal-and-select sequence for the payment-term box, also disabling confirm while
        /// editing.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object? sender, EventArgs e)
        {
            var viewModel = ViewModel;
            viewModel.ConfirmOperationEnabled = false;
            viewModel.PaymentTermEditIsVisible = true;
            this.Dispatcher.BeginInvokeOnMainThread(() =>
            {
                NanoChoosePaymentTermTextBox.Focus();
                NanoChoosePaymentTermTextBox.CursorPosition = 0;
                NanoChoosePaymentTermTextBox.SelectionLength = NanoChoosePaymentTermTextBox.Text.Length;
            });
        }

        /// <summary>
        /// The add-head command runs only when a view model is bound. The dispatched focus still
        /// runs in either case.
        /// </summary>
        private void TapGestureRecognizer_Tapped_1(object? sender, EventArgs e)
        {
            if (ViewModel != null) ViewModel.AddHeadToOrderCheckCommand.Execute();

            this.Dispatcher.BeginInvokeOnMainThread(() =>
            {
                NanoInputHeadNumber.Focus();
                NanoInputHeadNumber.CursorPosition = 0;
                // A null Text gives a selection length of 0 instead of throwing.
                NanoInputHeadNumber.SelectionLength = NanoInputHeadNumber.Text?.Length ?? 0;
            });
        }
        
        /// <summary>
        /// Closes the menu and starts reprocessing of contingency NFC-e sales.
        /// </summary>
        private void GridPendingNFCeSalesButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            viewModel.IsLoading = false;
            viewModel.MenuIsOpen = false;
            viewModel.ReprocessNfFCeContingencySalesCommand.Execute();
        }
        
        private void ChangePaymentTypedValueTapped(object? sender, EventArgs e)
        {
            // The tap parameter must be a string or null; a null id is passed on to the view model
            // as is.
            string? paymentId = (string?)((TappedEventArgs) e).Parameter;
            var viewModel = (CartViewModel)DataContext;
            viewModel.ExecuteChangePaymentTypedValueCommand(paymentId);
        }

        /// <summary>
        /// Closes the cart popup control and all menu flags before reprinting sales, in the same
        /// order as the cancel-coupon handler.
        /// </summary>
        private void GridReprintSalesButtonTapped(object sender, EventArgs e)
        {
            var viewModel = (CartViewModel)DataContext;
            NanoRadPopupCartView.IsOpen = false;
            viewModel.IsPopupOpen = false;
            viewModel.IsLoading = false;
            viewModel.MenuIsOpen = false;
            viewModel.ReprintSalesCommand.Execute();
        }
    }
}
