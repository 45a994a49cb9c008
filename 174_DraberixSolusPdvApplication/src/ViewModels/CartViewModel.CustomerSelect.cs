/*
 * Lets the cart split an order check by customer name, take typed names from an alphanumeric
 * keypad, and choose a registered customer as the sale's consumer. Data comes from OperationState
 * (current order check, order check list, customer list) into CartItemsCopy and Customers, which
 * the bound views show. To close by name, ExecuteCloseOrderCheckByCustomerName either closes the
 * whole check or calls FillOrderCheckByCustomerName to build a new check for one client. It then
 * fills the source and destination item lists, runs the item transfer and makes the new check
 * current. For customer selection, PrepareCustomerSelect loads the list, the NameFilteredCustomer
 * setter drives filtering, and ExecuteConfirmCustomerCommand copies the chosen customer into
 * OperationState.CurrentConsumer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Core;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using MvvmCross.Base;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel
    {
        /// <summary>
        /// Rebuilds CartItemsCopy from the saved full list _cartItemsCopyForChooseByName. It keeps
        /// either every item or only those whose ClientName matches the selected name. When the
        /// saved list is null or empty, CartItemsCopy is left untouched, but the total below is
        /// still recomputed.
        /// </summary>
        public void OrderCheckItemsByCustomerName()
        {
            if (_cartItemsCopyForChooseByName?.Count > 0)
            {


                if (SelectedOrderCheckCustomerName.Contains("Todos os itens"))
                {
                    CartItemsCopy?.Clear();
                    // ToList takes a snapshot, and each item is then passed to CartItemsCopy.Add
                    // one at a time.
                    _cartItemsCopyForChooseByName.ToList().ForEach(CartItemsCopy.Add);
                }
                else
                {
                    CartItemsCopy?.Clear();
                    // Comparison is case-insensitive, so a selection of "ana" keeps items named
                    // "Ana" or "ANA". Items with a null ClientName are never kept here.
                    _cartItemsCopyForChooseByName.Where(n => n.ClientName != null &&
                                                             n.ClientName.ToLower() ==
                                                             SelectedOrderCheckCustomerName.ToLower())
                        .ToList().ForEach(CartItemsCopy.Add);

                }
            }

            // Only active, non-canceled items count, and components of a composed product are left
            // out. Example: items worth 10 (active), 5 (canceled) and 3 (composition member) give
            // a total of 10.
            TotalCartValue = CartItemsCopy.Where(x => x.IsActive && !x.IsCanceled && !x.ProductIsCompositionMember)
                .Sum(n => n.TotalValue);
        }

        /// <summary>
        /// Acts only while the order check is visible. It opens the alphanumeric keypad with a name
        /// prompt, switches the operation status to OrderCheckAlphaDigit and sets
        /// ChangeCustomerName to mark that the entry is a customer name.
        /// </summary>
        private void ExecuteChangeCustomerNameCommand()
        {
            if (OrderCheckIsVisible)
            {
                AlphaDigitTitle = "Identifique o Cliente";
                AlphaDigitViewMessage = "Digite o Nome ";
                AlphaDigitVisible = true;
                OperationState.Status = OperationStateStatus.OrderCheckAlphaDigit;
                ChangeCustomerName = true;
            }
        }

        /// <summary>
        /// Appends one keypad key to AlphaTypedValue and then re-evaluates whether confirm can run.
        /// If the current text is marked as selected, the first key replaces it instead. Example:
        /// "AN" plus "A" gives "ANA", but with TypedValueSelected set it gives "A".
        /// </summary>
        private void ExecuteAddAlphaNumericCommand(string value)
        {
            MessageOrderCheckNotExists = false;
            if (TypedValueSelected)
            {
                AlphaTypedValue = "";
                TypedValueSelected = false;
            }

            if (AlphaTypedValue == "")
            {
                AlphaTypedValue = value;
            }
            else
            {
                AlphaTypedValue += value;
            }

            CanExecuteConfirmOperationCommand();
        }

        private void FillOrderCheckByCustomerName()
        {

            // Codes for checks split off by name continue from the last recorded code, starting at
            // 10000. An empty list gives 10000, and [10000, 10001] gives 10002. Last is used, not
            // the maximum, so the list's order decides the next code.
            var closingOrderCheckByName = OperationState.ClosingOrderCheckByNameList.Count > 0
                ? OperationState.ClosingOrderCheckByNameList.Last() + 1
                : 10000;


            // Recording the code here makes the next split take the following number.
            OperationState.ClosingOrderCheckByNameList.Add(closingOrderCheckByName);

            // The new check copies company, point of sale, status, totals, payments and display
            // settings from the current check. It gets a fresh Guid, table 0, head count 1 and the
            // current time as opening time. Its items are those in OrderCheckSource whose
            // ClientName equals the first CartItemsCopy item's name. OrderCheckSource and
            // CartItemsCopy must therefore already be set and filtered to one client. If
            // CartItemsCopy is empty, items with a null ClientName are taken.
            OrderCheckDestination = new OrderCheckModel()
            {
                CompanyId = OperationState.CurrentOrderCheck.CompanyId,
                PointOfSaleId = OperationState.CurrentOrderCheck.PointOfSaleId,
                OrderCheckId = Guid.NewGuid(),
                OrderCheckCode = closingOrderCheckByName,
                TableNumber = 0,
                Status = OperationState.CurrentOrderCheck.Status,
                LimitValue = null,
                CouvertValue = null,
                ConsumptionValue = null,
                IsBlocked = false,
                HeadCount = 1,
                CancellationJustification = OperationState.CurrentOrderCheck.CancellationJustification,
                CancellationTime = OperationState.CurrentOrderCheck.CancellationTime,
                MovementDate = OperationState.CurrentCashierOpening.MovementDate,
                OrderCheckOpeningTime = DateTime.Now,
                OrderCheckClousingTime = null,
                LastItemTime = DateTime.Now,
                TimeOfStay = OperationState.CurrentOrderCheck.TimeOfStay,
                TotalValue = OperationState.CurrentOrderCheck.TotalValue,
                SubTotalValue = OperationState.CurrentOrderCheck.SubTotalValue,
                Items = OrderCheckSource.Items.Where(n => n.ClientName == CartItemsCopy.FirstOrDefault()?.ClientName)
                    .ToList(),
                Payments = OperationState.CurrentOrderCheck.Payments,
                LastOrderItemTime = "",
                StatusColor = OperationState.CurrentOrderCheck.StatusColor,
                BorderColor = OperationState.CurrentOrderCheck.BorderColor,
                Icon = OperationState.CurrentOrderCheck.Icon,
                PosDescription = "comanda",
                HeadIsVisible = false,
                StatusVisible = OperationState.CurrentOrderCheck.StatusVisible,
                TotalValueVisible = OperationState.CurrentOrderCheck.TotalValueVisible,
                TimeIdleVisible = OperationState.CurrentOrderCheck.TimeIdleVisible,
                IsGroupCheck = false,
                Historic = false,
                LimitReleased = OperationState.CurrentOrderCheck.LimitReleased,
                OrderCheckCodesLinked = null,
                TablePassword = OperationState.CurrentOrderCheck.TablePassword,
                ContainsProductComposition = OperationState.CurrentOrderCheck.ContainsProductComposition,
                ResultOk = false,
                CardId = null,
                LinkedCustomer = false,
                HideInOrderCheckMap = false,
                VisibleInFilterAll = true,
                Observation = OperationState.CurrentOrderCheck.Observation,
                CustomerName = CartItemsCopy.FirstOrDefault()?.ClientName,
                Description = CartItemsCopy.FirstOrDefault()?.ClientName
            };


            // The new check joins the list of open order checks.
            OperationState.CurrentOrderChecks.Add(OrderCheckDestination);
        }

        /// <summary>
        /// Splitting by name is offered only when ChangeCustomerNameIsEnable is false and the
        /// current check holds more than one distinct ClientName, with null counting as its own
        /// group. Example: items for "Ana", "Ana" and "Bruno" form 2 groups, so it returns true.
        /// </summary>
        public bool GetCloseOrderCheckByNameIsEnable()
        {
            if (ChangeCustomerNameIsEnable == false)
            {
                var items = OperationState.CurrentOrderCheck.Items;

                if (items == null)
                    return false;

                return items.GroupBy(n => n.ClientName).ToList().Count > 1;
            }

            return false;
        }

        /// <summary>
        /// Item removal is blocked while a close-by-customer-name operation is running.
        /// </summary>
        public bool GetRemoveItemIsEnable()
        {
            return OrderCheckIsVisible && !CloseOrderCheckByCustomerName;
        }

        /// <summary>
        /// Closes the check for the client whose items are shown. When the shown items cover the
        /// whole check it closes it directly; otherwise it first moves that client's items to a new
        /// check.
        /// </summary>
        private async Task ExecuteCloseOrderCheckByCustomerName()
        {
            #region NOVO TRATAMENTO
            // Only counts are compared. With 3 non-canceled items in the check and 3 shown, the
            // whole check is closed without splitting.
            if (this.CartItemsCopy.Count == OperationState.CurrentOrderCheck.Items.Where(n => n.IsCanceled == false).ToList().Count)
            {
                // When the cashier is not open, the method returns without closing or splitting.
                if (CheckCashierIsOpen())
                {
                    OrderCheckAction = OrderCheckAction.Close;

                    //verificar se possui taxa de serviço
                    if (OperationState.ServiceCharges != null && OperationState.ServiceCharges.Any())
                    {
                        await FillServiceCharges(false);
                    }
                    else
                    {
                        await ExecuteCloseOrderCheckCommand(false);
                    }
                }
                return;
            }
            #endregion
            // From here the check is split. The current check becomes the source that
            // FillOrderCheckByCustomerName reads, so this assignment must come first.
            OrderCheckSource = OperationState.CurrentOrderCheck;
            // Stays true until the end of the method, which keeps GetRemoveItemIsEnable false
            // during the split.
            CloseOrderCheckByCustomerName = true;
            FillOrderCheckByCustomerName();
            // Items of other clients stay in the source list and the selected client's items go to
            // the destination list. These two lists feed ExecuteConfirmTransferOrderItemsCommand.
            OrderCheckSource.Items.Where(n => n.ClientName != CartItemsCopy.FirstOrDefault()?.ClientName).ToList()
                .ForEach(ObservableOrderCheckItemsSource.Add);
            OrderCheckDestination.Items.ForEach(ObservableOrderCheckItemsDestination.Add);
            // Holds the new check so it can become the current check after the transfer.
            var provisionalOrderCheck = OrderCheckDestination;
           
            // Cleared only after the filters above have read its first item's ClientName. Clearing
            // it earlier would make that name null.
            CartItemsCopy?.Clear();

            await ExecuteConfirmTransferOrderItemsCommand(false);

            OrderCheckAction = OrderCheckAction.Close;

            // The split-off check becomes current, so the following item and service-charge steps
            // work on it.
            OperationState.CurrentOrderCheck = provisionalOrderCheck;

            await FillSelectedOrderChecksItems(false, false);
            await FillServiceCharges(false);
            CloseOrderCheckByCustomerName = false;
        }
        #region CUSTOMER-SELECT

        /// <summary>
        /// Each property setter calls SetProperty and then raises the change notification
        /// explicitly.
        /// </summary>
        public List<CustomerModel> Customers
        {
            get => _customers;
            set
            {
                SetProperty(ref _customers, value);
                RaisePropertyChanged(() => Customers);
            }
        }

        public bool CustomerSelectIsVisible
        {
            get => _customerSelectIsVisible;
            set
            {
                SetProperty(ref _customerSelectIsVisible, value);
                RaisePropertyChanged(() => CustomerSelectIsVisible);
            }
        }

        public bool CustomerBalanceIsVisible
        {
            get => _customerBalanceIsVisible;
            set
            {
                SetProperty(ref _customerBalanceIsVisible, value);
                RaisePropertyChanged(() => CustomerBalanceIsVisible);
            }
        }

        public bool ConfirmCustomerIsEnabled
        {
            get => _confirmCustomerIsEnabled;
            set
            {
                SetProperty(ref _confirmCustomerIsEnabled, value);
                RaisePropertyChanged(() => ConfirmCustomerIsEnabled);
            }
        }

        public bool IsNotForCustomer
        {
            get => _isNotForCustomer;
            set
            {
                SetProperty(ref _isNotForCustomer, value);
                RaisePropertyChanged(() => IsNotForCustomer);
            }
        }
        /// <summary>
        /// Setting a selection also recomputes ConfirmCustomerIsEnabled through
        /// CanExecuteConfirmCustomer.
        /// </summary>
        public CustomerModel CustomerSelect
        {
            get => _customerSelect;
            set
            {
                SetProperty(ref _customerSelect, value);
                CanExecuteConfirmCustomer();
                RaisePropertyChanged(() => CustomerSelect);
            }
        }

        /// <summary>
        /// Non-empty text filters the customer list in the mode given by CustomerBalanceIsVisible.
        /// Empty text restores the full list, and ShowCleanSearch follows whether any text is
        /// present.
        /// </summary>
        public string NameFilteredCustomer
        {
            get => _nameFilteredCustomer;
            set
            {
                SetProperty(ref _nameFilteredCustomer, value);
                RaisePropertyChanged(() => NameFilteredCustomer);

                if (!string.IsNullOrEmpty(value))
                {
                    ExecuteFilterCustomers(CustomerBalanceIsVisible);
                }

                else
                {
                    // The shown list is emptied at once and refilled with fresh CustomerModel
                    // copies on the main thread.
                    Customers?.Clear();
                    Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                    {
                        Customers = OperationState.Customers?.Select(n => new CustomerModel
                        {
                            Name = n.Name,
                            Document = n.Document,
                            Id = n.Id,
                            Credit = n.Credit,
                            Cards = n.Cards
                        }).ToList();
                    });
                }

                ShowCleanSearch = !string.IsNullOrEmpty(value);
            }
        }

        public MvxCommand CleanCustomerCommand { get; }

        public MvxCommand ConfirmCustomerCommand { get; }

        /// <summary>
        /// Builds the consumer from the selected customer's document, name and id. CustomerSelect
        /// must be non-null, which ConfirmCustomerIsEnabled guarantees. The two setter calls run
        /// after CurrentConsumer is assigned, and then the panel is hidden and the selection reset.
        /// </summary>
        public void ExecuteConfirmCustomerCommand()
        {
            OperationState.CurrentConsumer = new ConsumerModel
            {
                CpfCnpj = CustomerSelect.Document,
                Name = CustomerSelect.Name,
                CustomerId = CustomerSelect.Id
            };

            SetConsumerCpfCnPj();
            SetConsumerName();
            CustomerSelectIsVisible = false;
            CustomerSelect = null;
            ConfirmCustomerIsEnabled = false;
        }

        /// <summary>
        /// Assigns and returns the enabled state in one step. It is true only when the loaded
        /// customer list has at least one entry and a customer is selected. A null list makes the
        /// comparison false.
        /// </summary>
        public bool CanExecuteConfirmCustomer() => ConfirmCustomerIsEnabled = OperationState.Customers?.Count > 0 && CustomerSelect != null;


        /// <summary>
        /// Refreshes the customers, then shows either the selection panel or the balance panel
        /// depending on isCustomerCredit. IsNotForCustomer is true only for a loaded but empty
        /// list, because a null list makes the comparison false.
        /// </summary>
        public async void PrepareCustomerSelect(bool isCustomerCredit = false)
        {
            IsLoading = true;
            Task.Delay(5);
            await CustomersUpdate();
            IsNotForCustomer = OperationState.Customers?.Count < 1;
            CustomerSelectIsVisible = !isCustomerCredit;
            CustomerBalanceIsVisible = isCustomerCredit;
            IsLoading = false;
            Task.Delay(5);
        }

        /// <summary>
        /// Does nothing for blank or whitespace text. Otherwise it resets Customers to an empty
        /// list and then picks matches from OperationState.Customers. Names and documents are
        /// compared both raw and normalized in upper case, and card ids are compared exactly.
        /// </summary>
        private void ExecuteFilterCustomers(bool isCustomerBalance)
        {
            if (!string.IsNullOrEmpty(NameFilteredCustomer?.Trim()))
            {
                List<CustomerModel> customerFilter;
                Customers = new List<CustomerModel>();
                var filterNormalized = _stringHelper.NormalizeAccentedAndSpecialChars(NameFilteredCustomer);
                // The first character of the untrimmed text picks the mode. "123" also searches
                // documents, while "Ana" or " 123" with a leading space searches by name.
                if (char.IsDigit(NameFilteredCustomer, 0))
                {
                    // Balance mode additionally matches a customer whose card id equals the typed
                    // text, raw or normalized.
                    if (isCustomerBalance)
                    {
                        customerFilter = OperationState.Customers?
                            .Where(x => _stringHelper.NormalizeAccentedChars(x.Name).ToUpper()
                                .Contains(filterNormalized.ToUpper()) ||
                                        x.Name.ToUpper()
                                            .Contains(NameFilteredCustomer.ToUpper()) || _stringHelper
                                            .NormalizeAccentedAndSpecialChars(x.Document)
                                            .Contains(filterNormalized) ||
                                        x.Document.Contains(NameFilteredCustomer) || x.Cards != null && x.Cards.Any(y=> y.CardId == filterNormalized) || x.Cards != null &&  x.Cards.Any(y => y.CardId == NameFilteredCustomer))
                            .ToList();
                    }
                    else
                        customerFilter = OperationState.Customers?
                            .Where(x => _stringHelper.NormalizeAccentedChars(x.Name).ToUpper()
                                .Contains(filterNormalized.ToUpper()) ||
                                        x.Name.ToUpper()
                                            .Contains(NameFilteredCustomer.ToUpper()) || _stringHelper
                                            .NormalizeAccentedAndSpecialChars(x.Document)
                                            .Contains(filterNormalized) ||
                                        x.Document.Contains(NameFilteredCustomer))
                            .ToList();
                }
                else if (isCustomerBalance)
                {
                    // Non-digit text in balance mode matches names or exact card ids.
                    customerFilter = OperationState.Customers?.Where(x =>
                            _stringHelper.NormalizeAccentedChars(x.Name).ToUpper()
                                .Contains(filterNormalized.ToUpper()) ||
                            x.Name.ToUpper().Contains(NameFilteredCustomer.ToUpper()) || x.Cards != null && x.Cards.Any(y => y.CardId == filterNormalized) || x.Cards != null && x.Cards.Any(y=> y.CardId == NameFilteredCustomer))
                        .ToList();
                }
                else
                    customerFilter = OperationState.Customers?.Where(x =>
                            _stringHelper.NormalizeAccentedChars(x.Name).ToUpper()
                                .Contains(_stringHelper.NormalizeAccentedChars(NameFilteredCustomer).ToUpper()))
                        .ToList();

                // Results are copied into new CustomerModel objects and assigned on the main
                // thread, so the bound list changes there.
                Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                {
                    Customers = customerFilter?.Select(n => new CustomerModel
                    {
                        Name = n.Name,
                        Document = n.Document,
                        Id = n.Id,
                        Credit = n.Credit,
                        Cards = n.Cards
                    }).ToList();
                });
            }
        }

        /// <summary>
        /// Clearing the text already restores the list through the NameFilteredCustomer setter. The
        /// list is restored again here unconditionally.
        /// </summary>
        private void ExecuteCleanCustomerFilter()
        {
            if (!string.IsNullOrEmpty(NameFilteredCustomer))
            {
                NameFilteredCustomer = string.Empty;
            }

            Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
            {
                Customers = OperationState.Customers.Select(n => new CustomerModel
                {
                    Name = n.Name,
                    Document = n.Document,
                    Id = n.Id,
                    Credit = n.Credit,
                    Cards = n.Cards
                }).ToList();
            });
        }
        #endregion

        /// <summary>
        /// Uses the same set-and-notify pattern as the customer properties above.
        /// </summary>
        public bool IsOrderCenterEnabled
        {
            get => _isOrderCenterEnabled;
            set
            {
                SetProperty(ref _isOrderCenterEnabled, value);
                RaisePropertyChanged(() => IsOrderCenterEnabled);
            }
        }
    }
}
