using Draberix.Solus.Pdv.Core;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Draberix.Solus.Pdv.Application.Messages;
using Draberix.Solus.Pdv.Application.UI;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.Enumerator;
using Draberix.Solus.Pdv.Application.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.IoC;
using Draberix.Solus.Pdv.Application.Services.Request.KitchenOrderHub;
using MvvmCross.Base;
using Draberix.Balance.Application.Abstract.Services.Helpers;
using Draberix.Printer.Application.Services;
using Draberix.Printer.Application.Models;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Draberix.Solus.Pdv.Application.Services.ProductLog;
using Draberix.Solus.Pdv.Application.CurrentUserInformationNamespace;
using Draberix.OrderCheck.Application.Handlers;
using Draberix.Balance.Application.Abstract.Services.Stock;
using Akavache;
using Draberix.Erp.Hub.Model.Enums;
using static Draberix.Solus.Pdv.Application.ViewModels.Models.CustomOrderCheckModel;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Draberix.Payment.Application.Services.Request;
using Draberix.Erp.Hub.Model.Request;
using Draberix.Solus.Pdv.Application.Extensions;
using Punchclock;
using Draberix.Erp.Hub.Model.Request.Entities;
using System.Dynamic;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel :
       BaseViewModel<OperationStateModel>,
       IObserver<IEnumerable<ProductComboModel>>,
       IObserver<IEnumerable<MarketingClassificationModel>>,
       IObserver<IEnumerable<ProductModel>>,
       IObserver<IEnumerable<PromotionModel>>,
       IObserver<IEnumerable<PrinterModel>>,
       IObserver<IEnumerable<ServiceChargeModel>>,
       INotificationScreen<string>
    {
        public async override Task Initialize()
        {
            #region Attributes initialization

            FirstInitiationAlReadPerformed = true;

            // Operator precedence groups this as (no SAT, no service and no NFC-e installed) OR
            // order mode; either case skips validation, otherwise the flag follows
            // OrderCheckIsVisible. Each "!x == true" is true when the nullable flag is false, and
            // false when it is null.
            bool doesNotValidateProducts = !OperationState.Pos.IsSatDeviceInstalled == true
                                           && !OperationState.Pos.IsDraberixServiceInstalled == true
                                           && !OperationState.Pos.IsNfceInstalled == true || OperationState.IsOrderMode
                                           ? true
                                           : OrderCheckIsVisible;

            // Same device test without the order-mode term: with no fiscal device installed, every
            // loaded product is kept as validated, whatever ValidateProducts returns.
            var mustFillProductNcmPerCstProduct = !OperationState.Pos.IsSatDeviceInstalled == true
                                           && !OperationState.Pos.IsDraberixServiceInstalled == true
                                           && !OperationState.Pos.IsNfceInstalled == true;

            if (_allMarketingClassifications != null && _allProducts != null)
            {
                CurrentItems?.Clear();

                if (FillSellAndImageProducts)
                {
                    // Narrows the catalogue to products sold directly or only inside combos, then
                    // fills sale and printer data before they are copied into the shared state.
                    this._allProducts = this._productService.FillProductSellAndPrinters(this._allProducts?.Where(n => n.AllowDirectSale || n.IsComboExclusive).ToList(), OperationState.PrinterModels);

                    OperationState.AllProducts = new List<ProductModel>();

                    this._allProducts.ForEach(OperationState.AllProducts.Add);
                }

                GetProductConsummation();
                GetProductCouvert();

                List<LogProductModel> logInvalidade = new List<LogProductModel>();
                string messageReturnValidationProduct = string.Empty;

                if (OperationState.AllProducts?.Count > 0)
                {
                    foreach (var product in OperationState.AllProducts)
                    {
                        // Combos that fail validation are logged and dropped from the local list
                        // only; OperationState.AllProducts keeps them, so the ValidateProducts
                        // call and the credit-product check further down still see them.
                        if (product.ProductTypeName.ToUpper() == "COMBO" && !ValidateCombo(product, ref messageReturnValidationProduct))
                        {
                            logInvalidade.Add(new LogProductModel() { Message = messageReturnValidationProduct, Id = product.Id, BarCode = product.MainBarcode, Name = product.Name, Time = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") });
                            // FirstOrDefault can yield null when the id is absent;
                            // List.Remove(null) then returns false and changes nothing.
                            this._allProducts.Remove(this._allProducts.FirstOrDefault(n => n.Id == product.Id));
                        }
                    }
                }

                // Runs even when the list is empty, so the logging service is called on every
                // initialization.
                _logService.LogProduct(logInvalidade, OperationState.Pos.Code);

                // Keeps every combo and every non-combo that is not combo-exclusive, so combo-only
                // components never show up as items on their own.
                this._allProducts = this._allProducts.Where(n => n.ProductTypeName.ToUpper() != "COMBO" && !n.IsComboExclusive
                                        || n.ProductTypeName.ToUpper() == "COMBO")
                                   .ToList();
               

                if (OperationState.CurrentProducts == null)
                    OperationState.CurrentProducts = new List<ProductModel>();

                // CurrentProducts is rebuilt in place instead of reassigned, so code holding the
                // list sees the new contents.
                OperationState.CurrentProducts?.Clear();
                this._allProducts.ForEach(OperationState.CurrentProducts.Add);

                // Small catalogues show the name-filtered list and larger ones show the name
                // search box; with 199 and 200 as the bounds, exactly one of the two is visible.
                NameFilteredProductIsVisible = _allProducts.Count < 200;
                ProductNameToFilterIsVisible = _allProducts.Count > 199;

                // The tax regime name is checked for "SIMPLES" without regard to case; a null
                // Company or TaxRegimeName would throw here.
                ProductsValidatedReturnModel productsValidatedReturnModel = await this._productService.ValidateProducts(
                    OperationState.CurrentComboProducts,
                    OperationState.AllProducts ?? this._allProducts, OperationState.Company.TaxRegimeName.ToUpper().Contains("SIMPLES"),
                    OperationState.Pos.IsNfceInstalled.GetValueOrDefault());

                _allProductsValidated = new List<ProductModel>();
                _allProductsComboExclusiveValidated = new List<ProductModel>();

                if (mustFillProductNcmPerCstProduct)
                {
                    this._allProducts.ForEach(_allProductsValidated.Add);
                    this._allProducts?.Where(n => n.IsComboExclusive)?.ToList().ForEach(_allProductsComboExclusiveValidated.Add);
                }
                else
                {
                    this._allProductsValidated = productsValidatedReturnModel?.ValidatedProducts?.Where(n => !n.IsComboExclusive)?.ToList();
                    this._allProductsComboExclusiveValidated = productsValidatedReturnModel?.ValidatedProducts?.Where(n => n.IsComboExclusive)?.ToList();
                }

                // Invalid-product logs from ValidateProducts are written only on the first load,
                // so re-entering the screen does not log them again.
                if (IsFirstLoading)
                {
                    IsFirstLoading = false;
                    _logService.LogProduct(productsValidatedReturnModel?.InvalidatedProductsLog, OperationState.Pos.Code);
                }

                if (doesNotValidateProducts)
                    this._allProducts.ForEach(p =>
                    {
                        // Inside this branch doesNotValidateProducts is always true, so products
                        // always get the NFC-e-only description and the formatted CST/NCM text is
                        // never used here.
                        p.Description = doesNotValidateProducts ? CalculationsHandlerExtensions.GetExclusiveNfceProductDescription(p.AdditionalDescription) : String.Format("{0}-{1}-{2} - {3}", p.CstIpi, p.Ncm, p.CstCofins, p.AdditionalDescription);
                        p.SAT_EPSON_CHAVECONSUMO = CalculationsHandlerExtensions.GetSatProductDescription(p.AdditionalDescription, p.Name);
                    });
                else
                    this._allProductsValidated.ForEach(p =>
                    {
                        p.Description = doesNotValidateProducts ? CalculationsHandlerExtensions.GetExclusiveNfceProductDescription(p.AdditionalDescription) : String.Format("{0}-{1}-{2} - {3}", p.CstIpi, p.Ncm, p.CstCofins, p.AdditionalDescription);
                        p.SAT_EPSON_CHAVECONSUMO = CalculationsHandlerExtensions.GetSatProductDescription(p.AdditionalDescription, p.Name);
                    });

                // If validation returns nothing, the unvalidated list stays in place so the screen
                // is not left empty.
                if (_allProductsValidated?.Count > 0)
                {
                    _allProducts?.Clear();
                    _allProductsValidated?.ForEach(_allProducts.Add);
                }

                // Tracks product ids already counted, so a product whose id repeats adds to only
                // the first category reached. Null ids become Guid.Empty and are treated as one
                // shared id.
                List<Guid> validated = new List<Guid>();

                _allMarketingClassifications.ForEach(m =>
                {
                    // A null Quantity starts from this count; an existing value is added to, so
                    // repeated initializations add up.
                    if (m.Quantity is null)
                        m.Quantity = this._allProducts.Where(p => p.MarketingClassificationId == m.Id && !validated.Contains(p.Id.GetValueOrDefault())).ToList().Count();
                    else
                        m.Quantity += this._allProducts.Where(p => p.MarketingClassificationId == m.Id && !validated.Contains(p.Id.GetValueOrDefault())).ToList().Count();

                    this._allProducts.Where(p => p.MarketingClassificationId == m.Id).ToList().ForEach(p => validated.Add(p.Id.GetValueOrDefault()));
                });

                // Categories with no remaining products are hidden.
                _allMarketingClassifications = this._allMarketingClassifications.Where(x => x.Quantity > 0).ToList();
                

                // Favourites are put at index 0 so they show as the first category.
                if (this._allProducts.Any(n => n.IsFavorite))
                    _allMarketingClassifications.Insert(0, FillMarketingClassificationFavorites());

                Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(new Action(async () =>
                {
                    if(_canShowAdBanner)
                    {
                        AdBannerModel showAdBanner = await this._memoryCacheService.GetObject<AdBannerModel>("AdBannerShow");
                    }
                }), true);

                // Takes a snapshot of the cart items after the clear earlier in this block.
                this.CurrentItemsBkp = new CustomObservableCollection<CartItemModel>();
                this.CurrentItems.ToList().ForEach(this.CurrentItemsBkp.Add);

            }

            // Customer credit needs the configured credit product to be in the full product list.
            bool productCreditIsAvailable = OperationState.Company.Parameterization?.ProductCreditId.HasValue == true
                                            && OperationState.AllProducts?.Any(n => n.Id == OperationState.Company.Parameterization.ProductCreditId) == true;

            // Credit is enabled only when the cart is empty, the till is not limited to order
            // checks, and the cashier is open. A null CartItems makes the comparison false, which
            // disables credit.
            CustomerCreditMenuIsEnable = (CartItems?.Count < 1 && !OperationState.PosOnlyOrderCheck) && productCreditIsAvailable && OperationState.CurrentCashierOpening?.Status == CashierOpeningModel.CashierStatus.Open;

            // Initialization waits here until the GUI unlock observable completes before clearing
            // the loading flags.
            await Task.Run(() => this.guiUnlockObservable.ToTask().ConfigureAwait(false)).ConfigureAwait(false);

            ViewModelInitialize = false;
            IsLoading = false;

            #endregion Attributes initialization
        }
    }
}
