/*
 * Drives the cart screen's product grid, payment-group list and timed banners. A typed or scanned
 * barcode filters the grid. The root category grid is built once products and classifications are
 * present, with products first checked against the fiscal setup when a fiscal device is installed.
 * The local non-stop payment service decides which payment groups are listed. Printer-error and
 * order-center notifications are shown for fixed delays, after which their OperationState flags
 * are cleared and saved. UI collections are filled through the MvvmCross main-thread dispatcher.
 * CheckReloading defers to CheckFinishedLoading when products are not ready, and that poll calls
 * it again once IsLoading is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using Draberix.Balance.Application;
using Draberix.Erp.Hub.Model;
using Draberix.Fiscal.Application;
using Draberix.Fiscal.Application.Model;
using Draberix.Payment.Application;
using Draberix.Printer.Application;
using Draberix.Printer.Application.Models;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using ServiceChargeModel = Draberix.Solus.Pdv.Application.ViewModels.Models.ServiceChargeModel;
using PrinterModel = Draberix.Solus.Pdv.Application.ViewModels.Models.PrinterModel;
using RemotePrintingPackage = Draberix.Solus.Pdv.Application.ViewModels.Models.RemotePrintingPackage;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        /// <summary>
        /// Blank or whitespace-only input only resets the header to "Categorias". Input whose first
        /// character is a digit is matched against MainBarcode. Index 0 of the untrimmed text is
        /// tested, so a leading space counts as a non-digit. Other input resets category navigation
        /// and leaves prodFilter empty.
        /// </summary>
        private void ExecuteFilterBarcodeProduct()
        {
            if (!string.IsNullOrEmpty(BarcodeFilterProduct?.Trim()))
            {
                List<ProductModel> prodFilter = new List<ProductModel>();

                if (char.IsDigit(BarcodeFilterProduct, 0))
                {
                    // A 13-character code starting with "2" is matched on its characters 1 to 5.
                    // For example, "2012345000019" looks up MainBarcode "01234". Any other
                    // digit-led code must equal MainBarcode exactly.
                    if (BarcodeFilterProduct.Substring(0, 1) == "2" && BarcodeFilterProduct.Length == 13)
                    {
                        prodFilter = _allProducts.Where(x => x.MainBarcode == BarcodeFilterProduct.Substring(1, 5)).ToList();
                    }
                    else
                    {
                        prodFilter = _allProducts.Where(x => x.MainBarcode == BarcodeFilterProduct).ToList();
                    }
                }
                else
                {
                    RootClassificationText = "Categorias";
                    ExecuteCleanSearchFilter();
                }

                // The grid is emptied at once, but matching tiles are added later on the main
                // thread.
                CurrentItems?.Clear();

                Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                {
                    prodFilter.ForEach(n =>
                    {
                        // A tile takes its colors from the product's marketing classification.
                        // With no matching classification, both colors stay null.
                        var classification =
                            _allMarketingClassifications.FirstOrDefault(m => m.Id == n.MarketingClassificationId);
                        CurrentItems.Add(new CartItemModel
                        {
                            Type = CartItemModel.CartItemType.Product,
                            BackGroundColor = classification?.BackgroundColor,
                            Reference = n,
                            SellPrice = n.MainPrice?.Sell,
                            ImageUrl = n.MainSmallImageUrl,
                            Image = n.Image,
                            ShortName = n.ShortName,
                            TextColor = classification?.TextColor
                        });
                    });
                });
                // The header is set before the dispatched adds have necessarily run.
                RootClassificationText = "Pesquisando";
            }
            else
            {
                RootClassificationText = "Categorias";
            }
        }

        /// <summary>
        /// Clears the name filter only when it holds text, then returns category navigation to its
        /// root through the command.
        /// </summary>
        private void ExecuteCleanSearchFilter()
        {
            if (!string.IsNullOrEmpty(NameFilteredProduct))
            {
                NameFilteredProduct = string.Empty;
            }

            GoBackMarketingClassificationCommand.Execute();
        }

        /// <summary>
        /// Queries the local non-stop payment service with the company's configured URL and this
        /// POS code. A non-null response with CodigoRetorno 0 lists every payment group from
        /// OperationState. A failed response, or any exception, hides the option and lists only
        /// groups whose IsSemParar is false. NonStopEntryDate is stamped on every path.
        /// </summary>
        public async Task CheckNonStopPayment()
        {
            try
            {
                var responseModel = await _nonStopPaymentService.LocalPaymentConsultation(OperationState.Company.Parameterization?.SemPararLocalApiUrl, OperationState.Pos.Code);

                if (responseModel != null && responseModel.CodigoRetorno == 0)
                {
                    CheckPaymentGroups(OperationState?.PaymentGroups.ToList(), true, false);

                    // PaymentGroups is rebuilt in place from OperationState, so the bound view
                    // sees a cleared and refilled collection.
                    PaymentGroups?.Clear();
                    OperationState?.PaymentGroups.ForEach(PaymentGroups.Add);                
                    OperationState.NonStopEntryDate = DateTime.Now;
                }
                else
                {
                    NonStopPaymentIsVisible = false;

                    var paymentGroupsList = new List<PaymentFormGroupModel>();
                    OperationState?.PaymentGroups.Where(n => !n.IsSemParar).ToList().ForEach(paymentGroupsList.Add);

                    PaymentGroups?.Clear();
                    paymentGroupsList.ForEach(PaymentGroups.Add);
                    OperationState.NonStopEntryDate = DateTime.Now;
                }
            }
            catch
            {
                // The catch path also shows a temporary alert, in addition to filtering payment
                // groups.
                NonStopPaymentIsVisible = false;


                var paymentGroupsList = new List<PaymentFormGroupModel>();
                OperationState?.PaymentGroups.Where(n => !n.IsSemParar).ToList().ForEach(paymentGroupsList.Add);

                PaymentGroups?.Clear();
                paymentGroupsList.ForEach(PaymentGroups.Add);
                OperationState.NonStopEntryDate = DateTime.Now;


                // mensagem alerta
                this.AlertMessage = "Sem conexão com o servidor local do SEM PARAR!";

                // função para ficar visível e esconder o alerta
                await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);

                // Two passes of 1000 ms keep the alert visible for about two seconds, blocking the
                // thread that resumed here, before it is hidden.
                for (var i = 0; i < 2; i = i + 1)
                {
                    Thread.Sleep(1000);
                }

                TemporaryAlert = false;
            }
        }

        /// <summary>
        /// A missing cashier opening or one with status Close shows the closed-cashier message and
        /// returns false. Every other status returns true.
        /// </summary>
        public bool CheckCashierIsOpen()
        {
            if (OperationState.CurrentCashierOpening == null || OperationState.CurrentCashierOpening.Status == CashierOpeningModel.CashierStatus.Close)
            {
                MessageClosedCashier();
                return false;
            }
            else
            {
                return true;
            }
        }

        private async Task CheckFinishedLoading()
        {
            // Polls once a second, recursing until IsLoading becomes false; each level awaits the
            // next, so a load that never finishes never completes this task. Once loading has
            // ended, a screen still waiting for its products (the catalogue arrived after the
            // first load) is built on the main thread.
            await Task.Delay(1000);

            if (IsLoading)
            {
                await CheckFinishedLoading();
            }
            else
                await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                {
                    // CheckReloading clears ViewModelInitialize once the grid is built, so a later
                    // poll that finds it false does nothing.
                    if (ViewModelInitialize) CheckReloading();
                });
        }

        /// <summary>
        /// Builds the root category tiles from _allMarketingClassifications and _allProducts, and
        /// does nothing when either is null. Validation is skipped when no SAT device, service or
        /// NFC-e is installed, in order mode, or while the order check is visible.
        /// </summary>
        private void CheckReloading(bool goBackMarketing = false)
        {
            var doesNotValidateProducts = (OperationState.Pos.IsSatDeviceInstalled == false
                                     && OperationState.Pos.IsDraberixServiceInstalled == false
                                     && OperationState.Pos.IsNfceInstalled == false)
                                     || OperationState.IsOrderMode
                                     || OrderCheckIsVisible;

            if (_allMarketingClassifications != null && _allProducts != null)
            {
                CurrentItems?.Clear();

                GetProductConsummation();
                GetProductCouvert();

                var validated = new List<Guid>();

                if (!doesNotValidateProducts)
                {
                    // Runs validation synchronously through GetAwaiter().GetResult(), blocking the
                    // caller. It passes the tax regime's "SIMPLES" flag and the NFC-e flag, with a
                    // null NFC-e treated as false.
                    _allProductsValidated = _productService.ValidateProducts(OperationState.CurrentComboProducts, _allProducts, OperationState.Company.TaxRegimeName.ToUpper().Contains("SIMPLES"), OperationState.Pos.IsNfceInstalled.GetValueOrDefault()).GetAwaiter().GetResult().ValidatedProducts;
                    // A non-empty validated list replaces _allProducts in place, keeping the same
                    // list instance.
                    if (_allProductsValidated?.Count > 0)
                    {
                        _allProducts?.Clear();
                        _allProductsValidated?.ForEach(_allProducts.Add);
                    }
                    else
                    {
                        // An empty or null validation result starts the one-second poll without
                        // awaiting it and leaves IsLoading unchanged. The poll rebuilds the grid
                        // after loading ends.
                        CheckFinishedLoading();
                        return;
                    }
                }
                else if (OperationState.AllProducts == null)
                {
                    CheckFinishedLoading();
                    return;
                }
                

                // Each classification goes through CheckValidClassifications, which returns the
                // accumulated list of accepted ids.
                _allMarketingClassifications.ForEach(n =>
                {
                    validated = CheckValidClassifications(n, validated, doesNotValidateProducts);
                });

                // Only classifications whose Id was accepted are kept. A null Id is compared as
                // Guid.Empty.
                _allMarketingClassifications = _allMarketingClassifications.Where(n => validated.Contains(n.Id ?? Guid.Empty)).ToList();

                // The favorites pseudo-category is placed first whenever at least one product is
                // marked favorite.
                if (_allProducts.Any(n => n.IsFavorite))
                {
                    //Inclui o "Favoritos"
                    _allMarketingClassifications.Insert(0, FillMarketingClassificationFavorites());
                }

                Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                {
                    // Only classifications with no ParentId become tiles, so subcategories stay
                    // reachable only through navigation.
                    _allMarketingClassifications.Where(n => !n.ParentId.HasValue).ToList().ForEach(n =>
                    {
                        CurrentItems.Add(new CartItemModel
                        {
                            Type = CartItemModel.CartItemType.MarketingClassification,
                            BackGroundColor = n.BackgroundColor,
                            Reference = n,
                            SellPrice = null,
                            ShortName = n.Name,
                            TextColor = n.TextColor
                        });
                    });
                });
                // CurrentItemsBkp gets a new collection filled from CurrentItems as it stands when
                // this line runs.
                CurrentItemsBkp = new CustomObservableCollection<CartItemModel>();

                CurrentItems.ToList().ForEach(CurrentItemsBkp.Add);
                // Clearing both flags ends loading and stops CheckFinishedLoading from rebuilding
                // the grid again.
                ViewModelInitialize = false;
                IsLoading = false;
            }
        }

        /// <summary>
        /// Shows the cashier-open alert once, then clears CashierBalancingRequired so it does not
        /// repeat. A current cashier opening must exist.
        /// </summary>
        private void CheckCashOpening()
        {
            if (OperationState.CurrentCashierOpening.CashierBalancingRequired)
            {
                ShowAlertCashierOpen();
                OperationState.CurrentCashierOpening.CashierBalancingRequired = false;
            }
        }

        /// <summary>
        /// Checks delivery printing packages, then remote printing packages, each only while its
        /// OperationState flag is set. Both flags are then cleared and the state is saved.
        /// Exceptions are logged with the POS code and method name, and IsLoading is set to false.
        /// </summary>
        private async Task CheckNotificationError()
        {

            try
            {
                // Packages are sorted by CreatedOn ascending, so FirstOrDefault takes the oldest
                // one.
                var packages = (await _remotePrintingService.GetDeliveryPrintingPackages())?.OrderBy(n => n.Package.CreatedOn).ToList();

                if (packages?.Count > 0 && OperationState.ShowOrderPackageError)
                {
                    RemotePackageModel<DeliveryOrder> lastOrderPackage = packages.FirstOrDefault();

                    // A banner already on screen is hidden for one second before being shown again
                    // with the new message. Each banner then stays two seconds.
                    if (ShowNotificationError)
                    {
                        ShowNotificationError = false;
                        await Task.Delay(1000);
                    }

                    if (lastOrderPackage != null)
                    {
                        NotificationErrorMessage = "Erro na impressora : " + lastOrderPackage.Package.Printer.Name;
                    }

                    ShowNotificationError = true;

                    await Task.Delay(2000);
                }

                // This second check is gated by ShowRemotePrinterError, while the first is gated
                // by ShowOrderPackageError.
                var remotePackages = (await _remotePrintingService.GetRemotePrintingPackages())?.OrderBy(n => n.Package.CreatedOn).ToList();

                if (remotePackages?.Count > 0 && OperationState.ShowRemotePrinterError)
                {
                    RemotePackageModel<RemotePrintingPackage> lastRemotePrintPackage = remotePackages.FirstOrDefault();

                    if (ShowNotificationError)
                    {
                        ShowNotificationError = false;
                        await Task.Delay(1000);
                    }

                    if (lastRemotePrintPackage != null)
                    {
                        NotificationErrorMessage = "Erro na impressora : " + lastRemotePrintPackage.Package.Printer.Name;
                    }

                    ShowNotificationError = true;

                    await Task.Delay(2000);
                }



                // Flags are cleared even when no package was found, so each error is reported at
                // most once per flag raise.
                ShowNotificationError = false;
                OperationState.ShowRemotePrinterError = false;
                OperationState.ShowOrderPackageError = false;


                await Task.Run(() => _operationStateService.SaveOperationState(OperationState)
                    .ConfigureAwait(false))
                    .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                IsLoading = false;

                _logService.LogException(ex, OperationState.Pos.Code, nameof(CartViewModel) + "." + nameof(CheckNotificationError) + "()");
            }
        }

        

        /// <summary>
        /// Works like CheckNotificationError, but waits two seconds before each fetch. The second
        /// fetch reads delivery remote printing packages. Both checks are gated by
        /// ShowOrderPackageError, yet both flags are cleared afterwards.
        /// </summary>
        private async Task CheckNotificationOrderCenterError()
        {

            try
            {
                await Task.Delay(2000);
                var orderPackages = (await _remotePrintingService.GetDeliveryPrintingPackages())?.OrderBy(n => n.Package.CreatedOn).ToList();

                if (orderPackages?.Count > 0 && OperationState.ShowOrderPackageError)
                {
                    RemotePackageModel<DeliveryOrder> lastOrderPackage = orderPackages.FirstOrDefault();

                    if (ShowNotificationError)
                    {
                        ShowNotificationError = false;
                        await Task.Delay(1000);
                    }

                    if (lastOrderPackage != null)
                    {
                        NotificationErrorMessage = "Erro na impressora : " + lastOrderPackage.Package.Printer.Name;
                    }

                    ShowNotificationError = true;

                    await Task.Delay(2000);
                }

                await Task.Delay(2000);
                var remotePackages = (await _remotePrintingService.GetDeliveryRemotePrintingPackages())?.OrderBy(n => n.Package.CreatedOn).ToList();

                if (remotePackages?.Count > 0 && OperationState.ShowOrderPackageError)
                {
                    RemotePackageModel<DeliveryRemotePrintingPackage> lastRemotePackage = remotePackages.FirstOrDefault();

                    if (ShowNotificationError)
                    {
                        ShowNotificationError = false;
                        await Task.Delay(1000);
                    }

                    if (lastRemotePackage != null)
                    {
                        NotificationErrorMessage = "Erro na impressora : " + lastRemotePackage.Package.Printer.Name;
                    }

                    ShowNotificationError = true;

                    await Task.Delay(2000);
                }

                ShowNotificationError = false;
                OperationState.ShowRemotePrinterError = false;
                OperationState.ShowOrderPackageError = false;


                await Task.Run(() => _operationStateService.SaveOperationState(OperationState)
                    .ConfigureAwait(false))
                    .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                IsLoading = false;

                _logService.LogException(ex, OperationState.Pos.Code,
                nameof(CartViewModel) + "." + nameof(CheckNotificationOrderCenterError) + "()");
            }
        }

        /// <summary>
        /// Does nothing while the order center is visible. On the company's default order-center
        /// POS, the beep timer is restarted and the banner stays up. On any other POS, one beep
        /// plays and the banner shows for five seconds.
        /// </summary>
        private async Task CheckNotificationNewOrderCenter()
        {
            if (!OrderCenterIsVisible)
            {
                // A null or Guid.Empty DefaultPosId always takes the single-beep branch.
                if(OperationState.Company.OrderCenterConfig.DefaultPosId.HasValue &&
                    OperationState.Company.OrderCenterConfig.DefaultPosId != Guid.Empty &&
                    OperationState.Company.OrderCenterConfig.DefaultPosId == OperationState.Pos.Id)
                {
                    // The running beep timer is stopped before a new 15-second beep timer is
                    // created.
                    TimerBeepOrderCenter.Stop(false);
                    _beepSoundService.PlayBeepSound();

                    TimerBeepOrderCenter.CreateTimer(TimeSpan.FromSeconds(15.0), async () => { _beepSoundService.PlayBeepSound(); });

                    ShowNotificationOrderCenter = true;
                }
                else 
                {
                    _beepSoundService.PlayBeepSound();
                    ShowNotificationOrderCenter = true;

                    await Task.Delay(5000);
                    ShowNotificationOrderCenter = false;
                }
            }
        }

        /// <summary>
        /// Shows a banner for unprinted sales when packages exist and ShowUnprintedSalesError is
        /// set. Only that flag is cleared before the state is saved.
        /// </summary>
        private async Task CheckNotificationUnprintedSalesError()
        {
            try
            {
                var packages = await _remotePrintingService.GetUnprintedSalesPrintingPackage();

                if (packages?.Count() > 0 && OperationState.ShowUnprintedSalesError)
                {
                    var lastOrderPackage = packages.FirstOrDefault();

                    if (ShowNotificationError)
                    {
                        ShowNotificationError = false;
                        await Task.Delay(1000);
                    }
                    // When the first package has no printer, NotificationErrorMessage keeps its
                    // previous text.
                    if (lastOrderPackage?.Printer != null)
                    {
                        NotificationErrorMessage = "Erro na impressora : " + lastOrderPackage.Printer.Name;
                    }

                    ShowNotificationError = true;

                    await Task.Delay(2000);
                }

                ShowNotificationError = false;
                OperationState.ShowUnprintedSalesError = false;

                await Task.Run(() => _operationStateService.SaveOperationState(OperationState)
                    .ConfigureAwait(false))
                    .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                IsLoading = false;

                _logService.LogException(ex, OperationState.Pos.Code,
                    nameof(CartViewModel) + "." + nameof(CheckNotificationUnprintedSalesError) + "()");
            }
        }

        /// <summary>
        /// A press is handled only for product tiles, and only when the POS is order-check-only or
        /// the current cashier is open. The tile's SellPrice is copied onto the referenced product
        /// model.
        /// </summary>
        public async Task CheckProductPressed(CartItemModel item)
        {
            var posOnlyOrderCheck = OperationState.PosOnlyOrderCheck || OperationState.CurrentCashierOpening?.Status == CashierOpeningModel.CashierStatus.Open;

            if (item.Type == CartItemModel.CartItemType.Product & posOnlyOrderCheck)
            {
                var product = (ProductModel)item.Reference;

                product.SellPrice = item.SellPrice;

                // Products of type COMBO are not passed to FillPressedProduct.
                if (product.ProductTypeName.ToUpper() != "COMBO")
                {
                    FillPressedProduct(product);
                }
            }
        }

        /// <summary>
        /// PressedProduct is cleared before the release runs the normal item selection.
        /// </summary>
        public void CheckProductReleased(CartItemModel item)
        {
            PressedProduct = null;
            ExecuteSelectItemCommand(item);
        }
    }
}
