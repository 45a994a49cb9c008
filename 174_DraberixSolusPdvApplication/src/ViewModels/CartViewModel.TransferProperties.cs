/*
 * Holds the bindable state for moving items from a source order check to a destination order
 * check. It also includes two helpers that link customer cards to entries of OrderCheckModelList.
 * Every property setter stores its value through SetProperty and then raises PropertyChanged
 * again, so views bound to these flags, titles, totals and collections refresh. The confirm
 * handlers read the typed code from TypedValue. The source handler runs first: it loads and fills
 * the source side, then switches the view to ask for the destination. The destination handler then
 * loads and fills the other side, and the remaining commands drive the moves between the two
 * collections.
 */
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Draberix.Fiscal.Application;
using Draberix.Payment.Application;
using Draberix.Printer.Application;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;
using Draberix.Solus.Pdv.Core;
using Draberix.Solus.Pdv.Core.Helpers;
using Draberix.Solus.Pdv.Core.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        #region Propriedades

        /// <summary>
        /// Collects the order check numbers carried by customer cards by walking every customer in
        /// OperationState.Customers and each of their cards. A number is kept only when it has a
        /// value and is greater than zero. Duplicates are not removed, so cards holding 12, null, 0
        /// and 12 give the list [12, 12]. The result is empty when there are no customers or no
        /// cards.
        /// </summary>
        private List<int> LinkedOrderChecks()
        {
            var listOrderChecks = new List<int>();
            // A null Customers makes the lifted comparison null, which counts as false, so the
            // loop is skipped instead of throwing.
            if (OperationState.Customers?.Count > 0)
            {
                foreach (var customer in OperationState.Customers)
                {
                    if (customer.Cards != null && customer.Cards.Count() > 0)
                    {
                        foreach (var card in customer.Cards)
                        {
                            if (card.OrderCheckNumber.HasValue)
                            {
                                if (card.OrderCheckNumber > 0)
                                {
                                    // The cast cannot fail here because HasValue was checked above
                                    // and the value is positive.
                                    listOrderChecks.Add((int)card.OrderCheckNumber);
                                }
                            }
                        }
                    }
                }
            }
            return listOrderChecks;
        }
        /// <summary>
        /// For each number from LinkedOrderChecks, finds the first entry in OrderCheckModelList
        /// whose code matches and whose Status is Available. On that entry it sets
        /// VisibleInFilterAll, StatusVisible and HideInOrderCheckMap to false. Entries with any
        /// other status are left unchanged. A number that appears twice just repeats the same
        /// assignments.
        /// </summary>
        private void CheckLinkedOrdersToConsumer()
        {
            foreach (var orderCode in LinkedOrderChecks())
            {
                // The Any test guards the three FirstOrDefault calls below, so they never return
                // null and the member access cannot throw; a null list is skipped entirely.
                if (OrderCheckModelList != null && OrderCheckModelList.Any(n => n.OrderCheckCode == orderCode && n.Status == Status.Available))
                {
                    // Each of the three statements repeats the same search and reaches the same
                    // first matching entry.
                    OrderCheckModelList.FirstOrDefault(n => n.OrderCheckCode == orderCode && n.Status == Status.Available).VisibleInFilterAll = false;
                    OrderCheckModelList.FirstOrDefault(n => n.OrderCheckCode == orderCode && n.Status == Status.Available).StatusVisible = false;
                    OrderCheckModelList.FirstOrDefault(n => n.OrderCheckCode == orderCode && n.Status == Status.Available).HideInOrderCheckMap = false;
                }
            }
        }
        #region Transferência de Comanda

        public bool TransferOrderCheckViewIsVisible
        {
            get => _transferOrderCheckViewIsVisible;
            set
            {
                // SetProperty raises PropertyChanged only when the value changes; the explicit
                // raise that follows also notifies when the same value is assigned again.
                SetProperty(ref _transferOrderCheckViewIsVisible, value);
                RaisePropertyChanged(() => TransferOrderCheckViewIsVisible);

                // The title is reset only when the view is shown; hiding it leaves whatever title
                // was last set.
                if (value)
                    TransferOrderCheckTitle = "Comanda/Mesa de Origem";
            }
        }
        public bool TransferOrderChecksIsVisible
        {
            get => _transferOrderChecksIsVisible;
            set
            {
                SetProperty(ref _transferOrderChecksIsVisible, value);
                RaisePropertyChanged(() => TransferOrderChecksIsVisible);
            }
        }
        public bool TransferDestinationIsVisible
        {
            get => _transferDestinationIsVisible;
            set
            {
                SetProperty(ref _transferDestinationIsVisible, value);
                RaisePropertyChanged(() => TransferDestinationIsVisible);
            }
        }

        public bool ConfirmOrderCheckSourceIsEnabled
        {
            get => _confirmOrderCheckSourceIsEnabled;
            set
            {
                SetProperty(ref _confirmOrderCheckSourceIsEnabled, value);
                RaisePropertyChanged(() => ConfirmOrderCheckSourceIsEnabled);
            }
        }

        public bool ConfirmOrderCheckDestinationIsEnabled
        {
            get => _confirmOrderCheckDestinationIsEnabled;
            set
            {
                SetProperty(ref _confirmOrderCheckDestinationIsEnabled, value);
                RaisePropertyChanged(() => ConfirmOrderCheckDestinationIsEnabled);
            }
        }

        public bool ConfirmTransferIsEnabled
        {
            get => _confirmTransferIsEnabled;
            set
            {
                SetProperty(ref _confirmTransferIsEnabled, value);
                RaisePropertyChanged(() => ConfirmTransferIsEnabled);
            }
        }

        public bool OrderCheckDestinationItemsIsVisible
        {
            get => _orderCheckDestinationItemsIsVisible;
            set
            {
                SetProperty(ref _orderCheckDestinationItemsIsVisible, value);
                RaisePropertyChanged(() => OrderCheckDestinationItemsIsVisible);
            }
        }
        public bool OrderCheckSourceItemsIsVisible
        {
            get => _orderCheckSourceItemsIsVisible;
            set
            {
                SetProperty(ref _orderCheckSourceItemsIsVisible, value);
                RaisePropertyChanged(() => OrderCheckSourceItemsIsVisible);
            }
        }
        public bool OrderCheckDestinationIsVisible
        {
            get => _orderCheckDestinationIsVisible;
            set
            {
                SetProperty(ref _orderCheckDestinationIsVisible, value);
                RaisePropertyChanged(() => OrderCheckDestinationIsVisible);
            }
        }
        public bool OrderCheckSourceIsVisible
        {
            get => _orderCheckSourceIsVisible;
            set
            {
                SetProperty(ref _orderCheckSourceIsVisible, value);
                RaisePropertyChanged(() => OrderCheckSourceIsVisible);
            }
        }

        public bool OrderChecksSourceIsVisible
        {
            get => _orderChecksSourceIsVisible;
            set
            {
                SetProperty(ref _orderChecksSourceIsVisible, value);
                RaisePropertyChanged(() => OrderChecksSourceIsVisible);
            }
        }

        public bool OrderChecksDestinationIsVisible
        {
            get => _orderChecksDestinationIsVisible;
            set
            {
                SetProperty(ref _orderChecksDestinationIsVisible, value);
                RaisePropertyChanged(() => OrderChecksDestinationIsVisible);
            }
        }

        public bool MoveAllOrderCheckSourceIsEnabled
        {
            get => _moveAllOrderCheckSourceIsEnabled;
            set
            {
                SetProperty(ref _moveAllOrderCheckSourceIsEnabled, value);
                RaisePropertyChanged(() => MoveAllOrderCheckSourceIsEnabled);
            }
        }
        public bool MoveAllOrderCheckDestinationIsEnabled
        {
            get => _moveAllOrderCheckDestinationIsEnabled;
            set
            {
                SetProperty(ref _moveAllOrderCheckDestinationIsEnabled, value);
                RaisePropertyChanged(() => MoveAllOrderCheckDestinationIsEnabled);
            }
        }

        /// <summary>
        /// Setting this flag also sets ThereIsNoItemTransfer to its negation, so the view can bind
        /// to either state. Only this setter keeps the two in step: writing ThereIsNoItemTransfer
        /// directly does not change this one.
        /// </summary>
        public bool ThereIsItemTransfer
        {
            get => _thereIsItemTransfer;
            set
            {
                SetProperty(ref _thereIsItemTransfer, value);
                RaisePropertyChanged(() => ThereIsItemTransfer);
                ThereIsNoItemTransfer = !value;

            }

        }

        public bool ThereIsNoItemTransfer
        {
            get => _thereIsNoItemTransfer;
            set
            {
                SetProperty(ref _thereIsNoItemTransfer, value);
                RaisePropertyChanged(() => ThereIsNoItemTransfer);
            }

        }

        /// <summary>
        /// Running total shown for the destination side, held as a double.
        /// </summary>
        public double TotalOrderCheckDestination
        {
            get => _totalOrderCheckDestination;
            set
            {
                SetProperty(ref _totalOrderCheckDestination, value);
                RaisePropertyChanged(() => TotalOrderCheckDestination);
            }
        }

        public double TotalOrderCheckSource
        {
            get => _totalOrderCheckSource;
            set
            {
                SetProperty(ref _totalOrderCheckSource, value);
                RaisePropertyChanged(() => TotalOrderCheckSource);
            }
        }

        /// <summary>
        /// Header of the transfer view, set to the source prompt whenever
        /// TransferOrderCheckViewIsVisible becomes true.
        /// </summary>
        public string TransferOrderCheckTitle
        {
            get => _transferOrderCheckTitle;
            set
            {
                SetProperty(ref _transferOrderCheckTitle, value);
                RaisePropertyChanged(() => TransferOrderCheckTitle);
            }
        }

        public string OrderCheckSourceTitle
        {
            get => _orderCheckSourceTitle;
            set
            {
                SetProperty(ref _orderCheckSourceTitle, value);
                RaisePropertyChanged(() => OrderCheckSourceTitle);
            }
        }

        public string OrderCheckDestinationTitle
        {
            get => _orderCheckDestinationTitle;
            set
            {
                SetProperty(ref _orderCheckDestinationTitle, value);
                RaisePropertyChanged(() => OrderCheckDestinationTitle);
            }
        }

        public string OrderChecksDestinationTitle
        {
            get => _orderChecksDestinationTitle;
            set
            {
                SetProperty(ref _orderChecksDestinationTitle, value);
                RaisePropertyChanged(() => OrderCheckDestinationTitle);
            }
        }

        public string TransferMenuText
        {
            get => _transferMenuText;
            set
            {
                SetProperty(ref _transferMenuText, value);
                RaisePropertyChanged(() => TransferMenuText);
            }
        }

        public string TransferTitle
        {
            get => _transferTitle;
            set
            {
                SetProperty(ref _transferTitle, value);
                RaisePropertyChanged(() => TransferTitle);
            }
        }

        /// <summary>
        /// The selected source tab, loaded by ExecuteConfirmOrderCheckSourceCommand.
        /// </summary>
        public OrderCheckModel OrderCheckSource
        {
            get => _orderCheckSource;
            set
            {
                SetProperty(ref _orderCheckSource, value);
                RaisePropertyChanged(() => OrderCheckSource);
            }
        }

        /// <summary>
        /// The selected destination tab, loaded by ExecuteConfirmOrderCheckDestinationCommand.
        /// </summary>
        public OrderCheckModel OrderCheckDestination
        {
            get => _orderCheckDestination;
            set
            {
                SetProperty(ref _orderCheckDestination, value);
                RaisePropertyChanged(() => OrderCheckDestination);
            }
        }
        /// <summary>
        /// Items of the source order check shown for transfer; the destination has its own
        /// collection below, so items can be shown on both sides.
        /// </summary>
        public CustomObservableCollection<OrderCheckItemModel> ObservableOrderCheckItemsSource
        {
            get => _observableOrderCheckItemsSource;
            set
            {
                SetProperty(ref _observableOrderCheckItemsSource, value);
                RaisePropertyChanged(() => ObservableOrderCheckItemsSource);
            }
        }

        public CustomObservableCollection<OrderCheckItemModel> ObservableOrderCheckItemsDestination
        {
            get => _observableOrderCheckItemsDestination;
            set
            {
                SetProperty(ref _observableOrderCheckItemsDestination, value);
                RaisePropertyChanged(() => ObservableOrderCheckItemsDestination);
            }
        }

        /// <summary>
        /// Order check map entries offered as sources; the destination side uses the separate
        /// collection below.
        /// </summary>
        public CustomObservableCollection<OrderCheckMapModel> ObservableOrderChecksSource
        {
            get => _observableOrderChecksSource;
            set
            {
                SetProperty(ref _observableOrderChecksSource, value);
                RaisePropertyChanged(() => ObservableOrderChecksSource);
            }
        }

        public CustomObservableCollection<OrderCheckMapModel> ObservableOrderChecksDestination
        {
            get => _observableOrderChecksDestination;
            set
            {
                SetProperty(ref _observableOrderChecksDestination, value);
                RaisePropertyChanged(() => ObservableOrderChecksDestination);
            }
        }

        #endregion Transferência de Comanda

        #endregion Propriedades

        /// <summary>
        /// The commands are get-only auto-properties, so they can only be assigned in a constructor
        /// or initializer.
        /// </summary>
        public MvxAsyncCommand TransferOrderCheckCommand { get; }
        /// <summary>
        /// The only confirm command that takes a bool parameter, unlike the parameterless confirm
        /// commands below.
        /// </summary>
        public MvxAsyncCommand<bool> ConfirmTransferItemsCommand { get; }
        public MvxAsyncCommand ConfirmOrderCheckSourceCommand { get; }
        public MvxAsyncCommand ConfirmOrderCheckDestinationCommand { get; }
        public MvxAsyncCommand AlterOrderCheckSourceCommand { get; }
        public MvxAsyncCommand AlterOrderCheckItemsDestinationCommand { get; }
        public MvxAsyncCommand AlterOrderCheckDestinationCommand { get; }
        public MvxAsyncCommand ConfirmTransferDestinationCommand { get; }
        public MvxAsyncCommand ConfirmTransferCommand { get; }

        #region Métodos
        /// <summary>
        /// Loads the source side through TransferOrderCheckService, using the typed code of the
        /// source tab, shows its items and asks for the destination.
        /// </summary>
        private async Task ExecuteConfirmOrderCheckSourceCommand()
        {
            // Convert.ToInt32 on the typed text throws FormatException for empty or non-numeric
            // input and OverflowException for values outside the int range. When it throws,
            // nothing is loaded and the visibility flags below keep their values.
            await LoadOrderCheckSource(Convert.ToInt32(TypedValue), false);
            // Called with false here and with true in the destination handler, which pairs false
            // with the source side.
            FillOrderCheckItems(false);
            // Swaps the code entry for the loaded items and opens the destination entry, so the
            // destination can only be asked for after a source has loaded.
            OrderCheckSourceIsVisible = false;
            OrderCheckSourceItemsIsVisible = true;
            OrderCheckDestinationIsVisible = true;
            // Clears the typed code so the destination code starts empty. The destination handler
            // does not clear it, so TypedValue keeps the destination code afterwards.
            TypedValue = "";
        }
        /// <summary>
        /// Loads the destination side through TransferOrderCheckService, using the typed code of
        /// the destination tab, and shows its items.
        /// </summary>
        private async Task ExecuteConfirmOrderCheckDestinationCommand()
        {
            // Same parsing as the source handler, so an empty or non-numeric TypedValue throws
            // before the destination is loaded.
            await LoadOrderChecksDestination(Convert.ToInt32(TypedValue), false);
            FillOrderCheckItems(true);
            OrderCheckDestinationIsVisible = false;
            // Hides the code entry and shows the destination items, so both item lists are on
            // screen for the transfer.
            OrderCheckDestinationItemsIsVisible = true;
           
        }
        #endregion Métodos

        /// <summary>
        /// Move-all commands for the item lists of each side; the enable flags
        /// MoveAllOrderCheckSourceIsEnabled and MoveAllOrderCheckDestinationIsEnabled exist
        /// alongside them for binding.
        /// </summary>
        public MvxAsyncCommand MoveAllOrderCheckSourceItems { get; }
        public MvxAsyncCommand MoveAllOrderCheckDestinationItems { get; }


        /// <summary>
        /// Move-all commands for the order check map collections, as opposed to the item-level
        /// commands above.
        /// </summary>
        public MvxAsyncCommand MoveAllOrderCheckSource { get; }
        public MvxAsyncCommand MoveAllOrderCheckDestination { get; }

        /// <summary>
        /// These commands take the tapped item or map entry as their parameter, so the handler
        /// knows exactly which element to update or select.
        /// </summary>
        public MvxAsyncCommand<OrderCheckItemModel> UpdateOrderCheckItemsTransfer { get; }
        public MvxAsyncCommand<OrderCheckMapModel> UpdateOrderCheckTransfer { get; }
        public MvxAsyncCommand<OrderCheckMapModel> SelectOrderCheck { get; }
        public MvxAsyncCommand<OrderCheckItemModel> SelectOrderCheckItem { get; }
    }
}
