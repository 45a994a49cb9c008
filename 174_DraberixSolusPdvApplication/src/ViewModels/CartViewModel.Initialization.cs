/*
 * Prepares the cart screen for selling by reading the shared OperationState, which decides which
 * steps run: connectivity, TEF, order-check mode, payment mode and order-center settings.
 * Catalogue loads are requested with this view model passed as the callback target, since it
 * implements IObserver for combo, classification, product, promotion, printer and service-charge
 * lists. Some loads are awaited, while background hubs and services are started without waiting.
 * An exception thrown in the awaited part logs the error and returns the operator to the login
 * screen.
 */
#region Namespaces

using Draberix.Solus.Pdv.Application.Messages;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Timer = System.Timers.Timer;

#endregion

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>,
       IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>,
       INotificationScreen<string>
    {

        /// <summary>
        /// Works in a fixed order: view flags first, then the catalogue, then the cashier state,
        /// the order-check map, the hub connections, and finally the sales and fiscal mode.
        /// IsLoading stays true until the end of the try block or until the catch runs. Exceptions
        /// raised inside Task.Run bodies that are not awaited never reach the catch below.
        /// </summary>
        private async Task InitializeCartViewModel()
        {
            IsLoading = true;
            try
            {
                IsEnableOrderCenterImport = true;

                // CustomersUpdate is started here but not awaited, so customer loading runs
                // alongside the rest of the initialization.
                CustomersUpdate().ConfigureAwait(false);

                // SiTef setup is fire-and-forget, so a slow TEF service does not delay the cart.
                if (OperationState.TefIsEnabled)
                    _ = Task.Run(async () => await SetInfoToSitefService().ConfigureAwait(false));

                // Combos and classifications are awaited one after the other before any later
                // step. A null SimplifiedId is sent as 0 because of GetValueOrDefault.
                if (await _connectivityService.IsConnected())
                {
                    var taskCombo = _productComboService.GetProductsCombo(OperationState.Company.SimplifiedId.GetValueOrDefault(), this);
                    await Task.Run(async () => await taskCombo).ConfigureAwait(false);

                    var taskProduct = _productService.GetAllClassifications(OperationState.Company.SimplifiedId.GetValueOrDefault(), this);
                    await Task.Run(async () => await taskProduct).ConfigureAwait(false);
                }

                // Only a full POS refreshes its values and needs cashier state. An
                // order-check-only POS skips this and refreshes later inside the order-check
                // block.
                if (!OperationState.PosOnlyOrderCheck)
                {
                    await RefreshValues().ConfigureAwait(false);

                    // A missing opening defaults to Close, so the Status check on
                    // CurrentCashierOpening further down never meets a null on a full POS.
                    if (OperationState.CurrentCashierOpening == null)
                        OperationState.CurrentCashierOpening = new CashierOpeningModel { Status = CashierOpeningModel.CashierStatus.Close };
                }

                // When offline, data comes from LoadData instead. It runs on the main thread
                // through the MvvmCross dispatcher and is not awaited.
                if (!await _connectivityService.IsConnected())
                {
                    _ = Task.Run(async () =>
                    {
                        var dispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
                        await dispatcher.ExecuteOnMainThreadAsync(() =>
                        {
                            LoadData();
                        }, true);

                    }).ConfigureAwait(false);
                }

                // Keeps printers whose type name contains ETHERNET, WINDOWS or LOCAL in any letter
                // case, sorted by Name. For example, "Local USB" becomes "LOCAL USB" after ToUpper
                // and is kept.
                if (OperationState.PrinterModels != null)
                    OperationState.RemotePrinters = OperationState.PrinterModels.Where(n => n.PrinterTypeName.ToUpper().Contains("ETHERNET") ||
                        n.PrinterTypeName.ToUpper().Contains("WINDOWS") || n.PrinterTypeName.ToUpper().Contains("LOCAL")).OrderBy(n => n.Name).ToList();

                if (OperationState.Company.Parameterization?.IsOrderCheckEnabled == true)
                {
                    MenuToOrderCheckMapIsEnable = OperationState.Company.Parameterization?.IsOrderCheckEnabled == true;
                    FillOrderCheckMapInitialize = true;
                    // The order-check map is filled in the background, and
                    // FillOrderCheckMapInitialize is set before the fill starts.
                    _ = Task.Run(async () => await FillOrderCheckMap(string.Empty).ConfigureAwait(false));

                    // An order-check-only POS is locked to the map view. It is made read-only, the
                    // fiscal, order and customer-credit menus are disabled, and Status becomes
                    // OrderCheckMap.
                    if (OperationState.PosOnlyOrderCheck)
                    {
                        CustomerCreditMenuIsEnable = false;
                        CartViewBackColor = "#FF303030";
                        RefreshOrderCheckView();
                        await RefreshValues().ConfigureAwait(false);

                        OperationState.Status = OperationStateStatus.OrderCheckMap;
                        OrderCheckMapIsVisible = true;
                        IsOrderModeSelected = false;
                        IsNotReadOnly = false;
                        MenuToFiscalModeIsEnable = false;
                        MenuToOrderModeIsEnable = false;
                        IsNotReprocessingSales = false;
                    }
                    else
                        CanExecuteMenuCustomerCreditIsEnabled();

                    // Cashiers, ClosedDay and Supply show the map and make the cart read-only.
                    // Every other status hides the map.
                    switch (OperationState.Status)
                    {
                        case OperationStateStatus.Cashiers or OperationStateStatus.ClosedDay or OperationStateStatus.Supply:
                            IsNotReadOnly = false;
                            CartViewBackColor = "#FF303030";
                            OrderCheckMapIsVisible = true;
                            IsLoading = true;
                            IsOrderModeSelected = false;

                            break;
                        default:
                            OrderCheckMapIsVisible = false;
                            break;
                    }
                }

                // Marked as initialized before the product, promotion, printer and service-charge
                // downloads below have finished.
                OperationState.PosInitialized = true;

                if (await _connectivityService.IsConnected())
                {
                    // Each service call starts its work as soon as it is invoked. The Task.Run
                    // wrappers are never awaited, so these four loads continue after this method
                    // returns.
                    var taskProducts = _productService.GetAllProducts(OperationState.Company.SimplifiedId.GetValueOrDefault(), this);
                    var taskProductsPromotions = _promotionService.GetPromotions(OperationState.Company.SimplifiedId.GetValueOrDefault(), this);
                    var taskServiceCharges = _serviceChargeService.GetServiceCharge(OperationState.Company.SimplifiedId.GetValueOrDefault(), this);
                    var taskPrinters = _printerModelService.GetPrinters(OperationState.Company.SimplifiedId.GetValueOrDefault(), this);

                    _ = Task.Run(async () => await taskProducts.ConfigureAwait(false)).ConfigureAwait(false);
                    _ = Task.Run(async () => await taskProductsPromotions.ConfigureAwait(false)).ConfigureAwait(false);
                    _ = Task.Run(async () => await taskPrinters.ConfigureAwait(false)).ConfigureAwait(false);
                    _ = Task.Run(async () => await taskServiceCharges.ConfigureAwait(false)).ConfigureAwait(false);
                }

                // The && short-circuit keeps an order-check-only POS from reading
                // CurrentCashierOpening, which may still be null there.
                if (!OperationState.PosOnlyOrderCheck && OperationState.CurrentCashierOpening.Status == CashierOpeningModel.CashierStatus.Open)
                    CheckCashOpening();

                if (OperationState.Pos.IsPaymentModeConfigured.GetValueOrDefault())
                {
                    // The payment hub starts only for a payment mode whose name contains STONE. A
                    // null name yields false through ?? false, and a null Pos.Id is sent as an
                    // empty string.
                    if (OperationState.Pos.PaymentModeName?.ToUpper().Contains("STONE") ?? false)
                    {
                        _ = Task.Run(async () =>
                          {
                              var orderDispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
                              await orderDispatcher.ExecuteOnMainThreadAsync(() =>
                              {
                                  _paymentTransactionApiHubService.Run(OperationState.Pos.Id == null ? "" : OperationState.Pos.Id.ToString(), OperationState.UrlHubPaymentCloud);
                              }, true);

                          }).ConfigureAwait(false);
                    }
                }

                // The order-center hub starts when its config is present and enabled, and the POS
                // is not order-check-only.
                if ((OperationState.Company.OrderCenterConfig?.IsEnabled ?? false) && !OperationState.PosOnlyOrderCheck)
                {
                    _ = Task.Run(async () =>
                    {
                        var orderDispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
                        await orderDispatcher.ExecuteOnMainThreadAsync(() =>
                        {
                            _orderCenterHubService.Run(OperationState.Company.SimplifiedId?.ToString(), OperationState.Pos.BindedPosId, OperationState.UrlHubOrderCenter);
                        }, true);

                    }).ConfigureAwait(false);
                }

                // The menu service runs on the main thread only when order check is enabled and
                // served locally.
                if (OperationState.Company.Parameterization?.IsOrderCheckEnabled == true && OperationState.IsLocalOrderCheckService)
                {
                    _ = Task.Run(async () =>
                    {
                        var orderDispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
                        await orderDispatcher.ExecuteOnMainThreadAsync(() =>
                        {
                            _orderCheckMenuService.MenuServiceRun(string.Empty, "aHR0cHM6Ly9wZWRlbWFpcy1odWItcHJvZC5henVyZXdlYnNpdGVzLm5ldC9NZW51U2VydmljZQ==", OperationState.Company.SimplifiedId?.ToString());
                        }, true);

                    }).ConfigureAwait(false);
                }

                // When Parameterization or IsOrderCheckEnabled is null, the result falls back to
                // !PosOnlyOrderCheck. For example, with Parameterization null and
                // PosOnlyOrderCheck false, the condition is true and the customer hub starts.
                if (OperationState.Company.Parameterization?.IsOrderCheckEnabled ?? !OperationState.PosOnlyOrderCheck)
                {
                    _ = Task.Run(async () =>
                    {
                        var orderDispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
                        await orderDispatcher.ExecuteOnMainThreadAsync(() =>
                        {
                            _customerHubService.Run(OperationState.Company.SimplifiedId?.ToString(), OperationState.Pos.BindedPosId, OperationState.UrlHubCustomer).ConfigureAwait(false);
                        }, true);

                    }).ConfigureAwait(false);
                }

                // On a full POS the pending sales are awaited first. Fiscal mode is then set to
                // the opposite of IsOrderMode, and pending TEF transactions are checked last.
                if (!OperationState.PosOnlyOrderCheck)
                {
                    await Task.Run(async () => await LoadFillSales().ConfigureAwait(false)).ConfigureAwait(false);

                    await ExecuteChangeFiscalModeCommand(!OperationState.IsOrderMode);

                    CheckPendingTransactionsTef();
                }

                IsOrderCenterEnabled = OperationState.Pos.IsOrderCenterEnabled;

                // Value throws when CanSell is null. The catch below then sends the operator back
                // to login. A null parameterization or IsOrderCheckEnabled counts as false.
                IsOperatorSellEnabled = OperationState.CurrentCollaborator.CanSell.Value;
                IsOrderMapEnabled = OperationState.Company.Parameterization?.IsOrderCheckEnabled == true;

                IsLoading = false;
            }
            catch (Exception ex)
            {
                // Clears the loading flag first, so the spinner does not stay on when navigation
                // fails.
                IsLoading = false;

                _logService.LogException(ex, OperationState.Pos.Code, "CartViewModel.Initialize()");
                // The same OperationState instance is passed back to the login view model.
                await _navigationService.Navigate<OperatorLoginViewModel, OperationStateModel>(OperationState);
            }
        }

    }
}
