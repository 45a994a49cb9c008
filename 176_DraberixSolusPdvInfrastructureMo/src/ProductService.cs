/*
 * Loads a company's marketing classifications and products through an Akavache user-account cache
 * refreshed by remote API calls, and prepares product data for sale. GetAllClassifications and
 * GetAllProducts serve the cached list and refresh it through GetRemoteClassificationsAsync and
 * GetRemoteProductsAsync. Those two fall back on the cached copy when offline, retry network
 * failures, map API records into view models and publish a LoadingMessage when done.
 * ValidateProducts runs each product through ValidateProduct's chain of injected fiscal
 * validators, and combos also through ValidateProductsCombo, splitting products into a validated
 * list and a rejection log. The other methods adjust in-memory product, printer, cart and combo
 * data: root classifications, printer settings, composition quantity limits, combo step prices,
 * availability windows and image download.
 */
using Fusillade;
using Draberix.Solus.Pdv.Application.Messages;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core.Messages;
using Draberix.Solus.Pdv.Core.Validators;
using MvvmCross.Plugin.Messenger;
using Polly;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using MvvmCross;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class ProductService : IProductService
    {
        /// <summary>
        /// Exposes the Background, UserInitiated and Speculative request lanes; the remote loaders
        /// pick one of these by the Priority they are given.
        /// </summary>
        private readonly IApiService _apiService;
        private readonly IConnectivityService _connectivityService;
        /// <summary>
        /// Receives a LoadingMessage with MessageType Finish after each remote load that does not
        /// throw.
        /// </summary>
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// The five validators below are called only by ValidateProduct, in a fixed order, each one
        /// only if the previous one returned Code 1.
        /// </summary>
        private readonly IBarcodeDescripitionUnitValidator _barcodeDescriptionUnitValidator;
        private readonly IConfinsValidator _coFinsValidator;
        private readonly IPisValidator _pisValidator;
        private readonly INcmCfopCestValidator _ncmCfOpValidator;
        private readonly IIcmsValidator _icMsValidator;

        public ProductService(IApiService apiService,
            IConnectivityService connectivityService, IMvxMessenger messenger,
            IBarcodeDescripitionUnitValidator barcodeDescriptionUnitValidator,
            IConfinsValidator coFinsValidator,
            IPisValidator pisValidator,
            INcmCfopCestValidator ncmCfOpValidator,
            IIcmsValidator icMsValidator) 
        {
            _apiService = apiService;
            _connectivityService = connectivityService;
            _messenger = messenger;
            _barcodeDescriptionUnitValidator = barcodeDescriptionUnitValidator;
            _coFinsValidator = coFinsValidator;
            _pisValidator = pisValidator;
            _ncmCfOpValidator = ncmCfOpValidator;
            _icMsValidator = icMsValidator;
        }

        /// <summary>
        /// With an observer, the observer gets every value the cache sequence emits and the method
        /// returns null at once. Without one, the method awaits the sequence and returns a list or
        /// null.
        /// </summary>
        public async Task<IEnumerable<MarketingClassificationModel>> GetAllClassifications(int companyId, IObserver<IEnumerable<MarketingClassificationModel>> observer)
        {
            IEnumerable<MarketingClassificationModel> classifications = null;

            // GetAndFetchLatest emits the cached list first, if there is one, and then the fetched
            // list. The predicate asks for a fetch whenever the cached entry is more than one
            // second old, so in practice nearly every call goes to GetRemoteClassificationsAsync.
            // The cache key is "classifications" plus the company id, e.g. "classifications42".
            IObservable<IEnumerable<MarketingClassificationModel>> getClassificationsTask = BlobCache
                .UserAccount.GetAndFetchLatest("classifications" + companyId, async () =>
                {
                    return await GetRemoteClassificationsAsync(Priority.UserInitiated, companyId);
                }, offset => DateTimeOffset.Now - offset > new TimeSpan(0, 0, 0, 1));

            if (observer != null)
            {
                getClassificationsTask.Subscribe(observer);
            }
            else
            {
                // LastOrDefaultAsync waits for the whole sequence, including the fetch, and yields
                // the newest value. Only if that value is null does the code subscribe again and
                // take the first value.
                classifications = await getClassificationsTask.LastOrDefaultAsync() ??
                                     await getClassificationsTask.FirstOrDefaultAsync();
            }

            return classifications;
        }

        /// <summary>
        /// Same flow as GetAllClassifications, under the key "products" plus the company id. With
        /// an observer it returns null and the data arrives only through the observer.
        /// </summary>
        public async Task<IEnumerable<ProductModel>> GetAllProducts(int companyId, IObserver<IEnumerable<ProductModel>> observer)
        {
            IEnumerable<ProductModel> products = null;
            IObservable<IEnumerable<ProductModel>> getProductsTask = BlobCache.UserAccount.GetAndFetchLatest("products" + companyId, async () =>
            {
                return await GetRemoteProductsAsync(Priority.UserInitiated, companyId);
            }, offset => DateTimeOffset.Now - offset > new TimeSpan(0, 0, 0, 1));

            if (observer != null)
            {
                getProductsTask.Subscribe(observer);
            }
            else
            {
                products = await getProductsTask.LastOrDefaultAsync() ?? await getProductsTask.FirstOrDefaultAsync();
            }

            return products;
        }

        /// <summary>
        /// Returns the freshly mapped remote list when connected, otherwise the cached list under
        /// the same key, or null if neither exists. Because GetAllClassifications uses this as its
        /// fetch function, an offline fetch yields the cached copy instead of failing.
        /// </summary>
        public async Task<IEnumerable<MarketingClassificationModel>> GetRemoteClassificationsAsync(Priority priority, int companyId)
        {
            IEnumerable<MarketingClassificationModel> classificationModels = null;
            Func<Task<IEnumerable<MarketingClassificationModel>>> getClassificationsTask;

            // Reads the key list first so that GetObject is asked only for a key that exists.
            var allKeys = await BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();

            if (allKeys != null && allKeys.Contains("classifications" + companyId))
            {
                var localCls = await BlobCache.UserAccount.GetObject<List<MarketingClassificationModel>>("classifications" + companyId).FirstOrDefaultAsync();
                classificationModels = localCls;
            }

            switch (priority)
            {
                case Priority.Background:
                    // The request is chosen here and sent only after the connectivity check.
                    getClassificationsTask = () => _apiService.Background.GetMarketingClassifications(companyId);
                    break;
                case Priority.UserInitiated:
                    getClassificationsTask = () => _apiService.UserInitiated.GetMarketingClassifications(companyId);
                    break;
                case Priority.Speculative:
                    getClassificationsTask = () => _apiService.Speculative.GetMarketingClassifications(companyId);
                    break;
                default:
                    getClassificationsTask = () => _apiService.UserInitiated.GetMarketingClassifications(companyId);
                    break;
            }

            // If every retry still throws, the exception leaves this method before the
            // LoadingMessage below is published, and the cached list is not returned.
            if (await _connectivityService.IsConnected())
            {
                // Retries only WebException, up to 5 times, waiting 2, 4, 8, 16 and 32 seconds.
                // Each attempt sends a new request.
                var response = await Policy.Handle<WebException>()
                    .WaitAndRetryAsync(5, retry => TimeSpan.FromSeconds(Math.Pow(2, retry)))
                    .ExecuteAsync(async () => await getClassificationsTask());

                // A null response also yields null and discards the cached list. Select is lazy,
                // so each enumeration of the result builds new model objects. Empty background and
                // text colours default to black and white.
                classificationModels = response?.Select(n => new MarketingClassificationModel
                {
                    Id = n.Id,
                    ParentId = n.ParentId,
                    Name = n.Name,
                    BackgroundColor = string.IsNullOrEmpty(n.BackgroundColor) ? "#000000" : n.BackgroundColor,
                    TextColor = string.IsNullOrEmpty(n.TextColor) ? "#ffffff" : n.TextColor,
                    HasChild = n.HasChild,
                    RootId = n.RootId,
                    Order = n.Order,
                    Level = n.Level,
                    ProductNotes = n.ProductNotes?.Select(p => new ProductNote
                    {
                        Id = p.Id,
                        ProductNoteId = p.ProductNoteId,
                        ProductNoteName = p.ProductNoteName,
                        IsRequired = p.IsRequired,
                        ProductNoteType = ""
                    })
                });
            }

            // Published on both the online and the offline path, after the result is ready.
            _messenger.Publish(new LoadingMessage(this)
            {
                Entity = Entity.MarketingClassification,
                MessageType = Application.Messages.MessageType.Finish
            });

            return classificationModels;
        }
        /// <summary>
        /// Same cache-then-remote flow as GetRemoteClassificationsAsync, using the key "products"
        /// plus the company id and the GetProducts call on the chosen lane.
        /// </summary>
        public async Task<IEnumerable<ProductModel>> GetRemoteProductsAsync(Priority priority, int companyId)
        {
            IEnumerable<ProductModel> productModels = null;
            Func<Task<IEnumerable<ProductModel>>> getProductsTask;

            var allKeys = await BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();

            if (allKeys != null && allKeys.Contains("products" + companyId))
            {
                var localProds = await BlobCache.UserAccount.GetObject<List<ProductModel>>("products" + companyId).FirstOrDefaultAsync();
                productModels = localProds;
            }

            switch (priority)
            {
                case Priority.Background:
                    getProductsTask = () => _apiService.Background.GetProducts(companyId);
                    break;
                case Priority.UserInitiated:
                    getProductsTask = () => _apiService.UserInitiated.GetProducts(companyId);
                    break;
                case Priority.Speculative:
                    getProductsTask = () => _apiService.Speculative.GetProducts(companyId);
                    break;
                default:
                    getProductsTask = () => _apiService.UserInitiated.GetProducts(companyId);
                    break;
            }

            if (await _connectivityService.IsConnected())
            {
                // Retries only WebException, up to 5 times, waiting 2, 4, 8, 16 and 32 seconds.
                // Each attempt sends a new request.
                var response = await Policy.Handle<WebException>()
                    .WaitAndRetryAsync(5, retry => TimeSpan.FromSeconds(Math.Pow(2, retry)))
                    .ExecuteAsync(async () => await getProductsTask());

                // Unlike the classification mapping, this mapping has no null check on the
                // response, and it needs non-null Name, ShortName and ProductTypeName on each
                // record. Name and ShortName are lower-cased, title-cased in the current culture
                // and end-trimmed: "COCA COLA  " becomes "Coca Cola".
                productModels = response.Select(n => new ProductModel
                {
                    Id = n.Id,
                    Name = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(n.Name.ToLower()).TrimEnd(),
                    MicroName = n.MicroName?.TrimEnd(),
                    NcmCode = n.NcmCode,
                    CestCode = n.CestCode,
                    Observation = n.Observation,
                    IsSplitOnSale = n.IsSplitOnSale,
                    ProductGoalName = n.ProductGoalName,
                    ProductTypeName = n.ProductTypeName,
                    SellPrice = Math.Abs(Math.Round(n.MainPrice?.Sell ?? 0, 2, MidpointRounding.ToEven)),
                    ShortName = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(n.ShortName.ToLower()).TrimEnd(),
                    ProductUnitName = n.ProductUnitName,
                    ProductUnitAcronym = n.ProductUnitAcronym,
                    AdditionalInfo = n.AdditionalInfo,
                    ApplyServiceCharge = n.ApplyServiceCharge,
                    MainBarcode = n.MainBarcode,
                    MainImageUrl = n.MainImageUrl,
                    MainSmallImageUrl = n.MainSmallImageUrl,
                    MarketingClassificationId = n.MarketingClassificationId,
                    MarketingClassificationName = n.MarketingClassificationName,
                    ProductTypeAllowComposition = n.ProductTypeAllowComposition,
                    ProductUnitCanBeFractioned = n.ProductUnitCanBeFractioned,
                    RootMarketingClassificationId = n.RootMarketingClassificationId,
                    GetWeight = n.GetWeight,
                    AllowDirectSale = n.AllowDirectSale,
                    IsComboExclusive = n.IsComboExclusive,
                    NcmFederalTax = n.NcmFederalTax,
                    NcmImportTax = n.NcmImportTax,
                    NcmStateTax = n.NcmStateTax,
                    NcmMunicipalTax = n.NcmMunicipalTax,
                    IsFavorite = n.IsFavorite,
                    IsFiscalOk = n.MainFiscalRule != null || n.ProductTypeName.ToUpper() == "COMBO",
                    MainPrice = new ProductPriceModel
                    {
                        Id = n.MainPrice?.Id,
                        Entry = n.MainPrice?.Entry,
                        Cost = n.MainPrice?.Cost,
                        GrossMargin = n.MainPrice?.GrossMargin,
                        Sell = n.MainPrice?.Sell,
                        ParameterMargin = n.MainPrice?.ParameterMargin
                    },
                    Barcodes = n.Barcodes?.Select(b => b.ToString()),
                    CompositionMembers = n.CompositionMembers?.Select(c => new ProductCompositionMemberModel
                    {
                        Id = c.Id,
                        ProductName = c.ProductName,
                        TotalCost = c.TotalCost,
                        ProductId = c.ProductId,
                        Quantity = c.Quantity
                    }),
                    MainFiscalRule = new ProductFiscalRuleModel
                    {
                        Id = n.MainFiscalRule?.Id,
                        FiscalScenarioCstOriginCode = n.MainFiscalRule?.FiscalScenarioCstOriginCode,
                        CfopCode = n.MainFiscalRule?.CfopCode,
                        CstIcmsCode = n.MainFiscalRule?.CstIcmsCode,
                        CstIcmsTaxTypeName = n.MainFiscalRule?.CstIcmsTaxTypeName,
                        IcmsAliquot = n.MainFiscalRule?.IcmsAliquot,
                        IcmsReduction = n.MainFiscalRule?.IcmsReduction,
                        IcmsDeterminationMethodCode = n.MainFiscalRule?.IcmsDeterminationMethodCode,
                        IcmsFcp = n.MainFiscalRule?.IcmsFcp,
                        IcmsExemptionReasonCode = n.MainFiscalRule?.IcmsExemptionReasonCode,
                        IcmsExemptionPercentage = n.MainFiscalRule?.IcmsExemptionPercentage,
                        SubstitutionIcmsAliquot = n.MainFiscalRule?.SubstitutionIcmsAliquot,
                        SubstitutionIcmsReduction = n.MainFiscalRule?.SubstitutionIcmsReduction,
                        SubstitutionIcmsMargin = n.MainFiscalRule?.SubstitutionIcmsMargin,
                        SubstitutionIcmsDeterminationMethodCode = n.MainFiscalRule?.SubstitutionIcmsDeterminationMethodCode,
                        SubstitutionIcmsFcp = n.MainFiscalRule?.SubstitutionIcmsFcp,
                        CstPisCode = n.MainFiscalRule?.CstPisCode,
                        PisOperationNatureCode = n.MainFiscalRule?.PisOperationNatureCode,
                        PisAliquot = n.MainFiscalRule?.PisAliquot,
                        CstCofinsCode = n.MainFiscalRule?.CstCofinsCode,
                        CofinsOperationNatureCode = n.MainFiscalRule?.CofinsOperationNatureCode,
                        CofinsAliquot = n.MainFiscalRule?.CofinsAliquot,
                        CstIpiCode = n.MainFiscalRule?.CstIpiCode,
                        IpiAliquot = n.MainFiscalRule?.IpiAliquot,
                    },
                    Printers = n.Printers?.Select(r => new ProductPrinter
                    {
                        Id = r.Id,
                        PrinterId = r.PrinterId,
                        PrinterName = r.PrinterName,
                        OrderOriginName = r.OrderOriginName
                    }),
                    AvailabilityPeriods = n.AvailabilityPeriods?.Select(a => new ProductAvailabilityPeriod
                    {
                        EndTime = a.EndTime,
                        Id = a.Id,
                        StartTime = a.StartTime,
                        WeekdayCode = a.WeekdayCode,
                        WeekdayName = a.WeekdayName
                    })
                });
            }

            _messenger.Publish(new LoadingMessage(this)
            {
                Entity = Entity.Product,
                MessageType = Application.Messages.MessageType.Finish,
            });

            return productModels;
        }

        /// <summary>
        /// Runs synchronously and returns a completed task. The result is the first failing
        /// validator's message, or the last validator's message when all return Code 1. Code 999
        /// means no fiscal rule, 93 means the PIS and COFINS CST codes differ, and 2 means some
        /// step threw.
        /// </summary>
        public Task<MessageModel> ValidateProduct(ProductModel product, bool simpleNational, bool isNfCe)
        {
            MessageModel messageResult;
            try
            {
                // A null Barcodes sequence makes FirstOrDefault throw, which the catch below turns
                // into code 2.
                string barcode = product.Barcodes.FirstOrDefault();
                string productsName = product.Name;
                string prodUnitName = product.ProductUnitName;

                var productFiscalRule = product.MainFiscalRule;
                if (productFiscalRule == null)
                {
                    messageResult = MessageResult.ReturnMessage(999);
                }
                else
                {
                    // Barcode, name and unit are passed by reference to locals, so anything the
                    // validator writes to them never reaches the product.
                    messageResult = _barcodeDescriptionUnitValidator.BarcodeDescriptionUnitValidation(ref barcode,
                            ref productsName, ref prodUnitName);

                    if (messageResult.Code == 1)
                    {
                        messageResult = _ncmCfOpValidator.NcmCfopCestValidation(product.NcmCode,
                            productFiscalRule?.CfopCode, productFiscalRule?.CstIcmsCode, product.CestCode, isNfCe);

                        if (messageResult.Code == 1)
                        {
                            // A null origin code is converted to 0.
                            messageResult = _icMsValidator.IcmsValidation(productFiscalRule?.CstIcmsCode,
                                productFiscalRule?.IcmsAliquot, Convert.ToInt32(productFiscalRule?.FiscalScenarioCstOriginCode),
                                simpleNational);

                            if (messageResult.Code == 1)
                            {
                                // PIS and COFINS are checked only when both use the same CST code;
                                // two nulls count as equal.
                                if (productFiscalRule?.CstPisCode == productFiscalRule?.CstCofinsCode)
                                {
                                    messageResult = _pisValidator.PisValidation(simpleNational,
                                        productFiscalRule?.CstPisCode, productFiscalRule?.PisAliquot, product.MainPrice?.Sell);

                                    if (messageResult.Code == 1)
                                    {
                                        messageResult = _coFinsValidator.ConfinsValidation(simpleNational,
                                            productFiscalRule?.CstCofinsCode, productFiscalRule?.CofinsAliquot, product.MainPrice?.Sell);
                                    }
                                }
                                else
                                {
                                    messageResult = MessageResult.ReturnMessage(93);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                messageResult = MessageResult.ReturnMessage(2);
            }

            return Task.FromResult(messageResult);
        }

        /// <summary>
        /// Mutates each product in place; the ref parameter is never reassigned. The root id comes
        /// from the product's own classification's RootId, and the root name comes from looking
        /// that root id up in the same list. Products whose classification is not in the list get
        /// null for both.
        /// </summary>
        public void GetRootMarketingClassification(ref IEnumerable<ProductModel> products, List<MarketingClassificationModel> marketingClassifications)
        {
            if (products != null && marketingClassifications != null)
            {
                foreach (var product in products)
                {
                    product.RootMarketingClassificationId = marketingClassifications.FirstOrDefault(n => n.Id == product.MarketingClassificationId)?.RootId;
                    product.RootMarketingClassificationName = marketingClassifications.FirstOrDefault(n => n.Id == product.RootMarketingClassificationId)?.Name;
                }
            }
        }
        /// <summary>
        /// Mutates and returns the same list. Products and each product's MainPrice must be
        /// non-null.
        /// </summary>
        public List<ProductModel> FillProductSellAndPrinters(List<ProductModel> products, List<PrinterModel> printers)
        {
            foreach (var product in products)
            {
                //Preeche o preço principal
                product.SellPrice = product.MainPrice.Sell;

                //Preenche a configuração das impressoras
                if (product.Printers != null)
                {
                    var productPrinters = product.Printers.ToList();
                    if (productPrinters.Count > 0)
                    {
                        var productPrinterTemp = new List<ProductPrinter>();
                        foreach (var printer in productPrinters)
                        {
                            // A product printer with no match in printers keeps its ids, but its
                            // name and connection settings become null and PrinterModelIsPanel
                            // becomes false.
                            var printerItem = printers.FirstOrDefault(p => p.Id == printer.PrinterId);
                            printer.IpAddress = printerItem?.IpAddress;
                            printer.MonitorCode = printerItem?.MonitorCode;
                            printer.Port = printerItem?.Port;
                            printer.PrinterModelIsPanel = printerItem?.PrinterModelIsPanel ?? false;
                            printer.PrinterTypeName = printerItem?.PrinterTypeName;
                            printer.WindowsPrinterName = printerItem?.WindowsPrinterName;
                            printer.PrinterModelName = printerItem?.PrinterModelName;
                            printer.PrinterName = printerItem?.Name;
                            printer.PrintIndividual = printerItem?.PrintIndividual;
                            productPrinterTemp.Add(printer);
                        }

                        // Replaces the original sequence with the materialised list, so the
                        // updated printer objects are what later enumerations see.
                        product.Printers = productPrinterTemp.AsEnumerable();
                    }
                }
            }
            return products;
        }
        /// <summary>
        /// True if the product is a member of any non-cancelled composite item in either the order
        /// or the cart. Items with a null or empty member list are ignored.
        /// </summary>
        public bool CheckProductComposition(List<CartModel> orderCheckProducts, List<CartModel> cartItems, ProductModel productCompositionMember)
        {
            var filteredComposition = new List<CartModel>();

            orderCheckProducts.Where(n => n.ProductCompositionMembers != null &&
                                          n.ProductCompositionMembers.Any()
                                          && !n.IsCanceled).ToList().ForEach(filteredComposition.Add);

            cartItems.Where(n => n.ProductCompositionMembers != null &&
                                 n.ProductCompositionMembers.Any()
                                 && !n.IsCanceled).ToList().ForEach(filteredComposition.Add);

            foreach (var itemFilteredComposition in filteredComposition)
            {
                if (itemFilteredComposition.ProductCompositionMembers.Any(n => n.ProductId == productCompositionMember.Id))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks whether one more unit of the product fits within the quantities that the cart's
        /// composite items allow for it. Only cartItems is examined. Example: two composite items
        /// each allowing 1 unit give a limit of 2; with 1 unit already in the cart, 1 + 1 = 2
        /// passes, and with 2 units, 3 fails.
        /// </summary>
        public bool CheckQuantityProductComposition(List<CartModel> cartItems, ProductModel productCompositionMember)
        {
            var filteredComposition = new List<CartModel>();
            cartItems.Where(n => n.ProductCompositionMembers != null &&
                                 n.ProductCompositionMembers.Any()
                                 && !n.IsCanceled).ToList().ForEach(filteredComposition.Add);

            var totalQuantityByComposition = 0.0;

            var solusQuantity = cartItems.Where(n => n.ProductId == productCompositionMember.Id
                                                     && !n.IsCanceled).Sum(i => i.Quantity);

            foreach (var itemFilteredComposition in filteredComposition)
            {
                // Takes only the first member entry for the product in each composite item;
                // composites without that product add 0.
                totalQuantityByComposition = totalQuantityByComposition +
                                 (itemFilteredComposition.ProductCompositionMembers.FirstOrDefault(n => n.ProductId == productCompositionMember.Id)?.Quantity ?? 0);
            }

            solusQuantity++;

            if (solusQuantity <= totalQuantityByComposition)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same limit check as the overload above, but adds newQuantity instead of 1. The cart
        /// total matches on the item's Id, while the composition lookup matches on its ProductId.
        /// </summary>
        public bool CheckQuantityProductComposition(List<CartModel> cartItems, CartModel productCompositionMember, double newQuantity)
        {
            var filteredComposition = new List<CartModel>();
            cartItems.Where(n => n.ProductCompositionMembers != null &&
                                 n.ProductCompositionMembers.Any()
                                 && !n.IsCanceled).ToList().ForEach(filteredComposition.Add);

            var totalQuantityByComposition = 0.0;

            var solusQuantity = cartItems.Where(n => n.ProductId == productCompositionMember.Id
                                                     && !n.IsCanceled).Sum(i => i.Quantity);

            foreach (var itemFilteredComposition in filteredComposition)
            {
                totalQuantityByComposition = totalQuantityByComposition +
                                (itemFilteredComposition.ProductCompositionMembers.First(n => n.ProductId == productCompositionMember.ProductId)?.Quantity ?? 0);
            }

            solusQuantity += newQuantity;

            if (solusQuantity <= totalQuantityByComposition)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// For each step, sets every item priced above 0.01 to the step's maximum (type 1), minimum
        /// (type 2) or average (type 3) price; any other type leaves prices unchanged. Items at
        /// 0.01 or below are neither used for max and min nor changed.
        /// </summary>
        public CustomObservableCollection<ProductComboStepItem> CalculatePriceAccordingValueCalculationType(CustomObservableCollection<ProductComboStepItem> comboProducts,
            List<ProductComboStep> stepsFromComboSelected)
        {
            foreach (var step in stepsFromComboSelected)
            {
                switch (step.ValueCalculationType)
                {
                    case 1:
                        var maxValue = comboProducts.Where(i => i.StepId == step.Id && i.SellPrice > 0.01).Max(i => i.SellPrice);
                        comboProducts.Where(i => i.StepId == step.Id && i.SellPrice > 0.01).ToList().ForEach(f =>
                        {
                            f.SellPrice = maxValue;
                        });
                        break;
                    case 2:
                        var minValue = comboProducts.Where(i => i.StepId == step.Id && i.SellPrice > 0.01).Min(i => i.SellPrice);
                        comboProducts.Where(i => i.StepId == step.Id && i.SellPrice > 0.01).ToList().ForEach(f =>
                        {
                            f.SellPrice = minValue;
                        });
                        break;
                    case 3:
                        // The sum covers only items above 0.01, but the divisor counts every item
                        // in the step. Example: prices 10, 20 and 0.01 give 30 / 3 = 10, and the
                        // two priced items are set to 10.
                        var averageValue = comboProducts.Where(i => i.StepId == step.Id && i.SellPrice > 0.01).Sum(i => i.SellPrice) /
                                           comboProducts.Count(i => i.StepId == step.Id);
                            comboProducts.Where(i => i.StepId == step.Id && i.SellPrice > 0.01).ToList().ForEach(f =>
                            {
                                f.SellPrice = averageValue;
                            });

                        break;
                }
            }
            
            return comboProducts;
        }

        /// <summary>
        /// Raises every zero or negative price to 0.01 and takes the same total back from the
        /// highest-priced item, so the combo total is kept. Example: 15, 0 and 0 become 14.98, 0.01
        /// and 0.01.
        /// </summary>
        public CustomObservableCollection<ProductComboStepItem> CalculateComboProductsWithoutPrice(CustomObservableCollection<ProductComboStepItem> comboProducts)
        {
            var numberOfProductsWithZeroPrice = 0;
            // The highest item is picked before the prices are raised, so when every price is zero
            // or below it is one of the raised items.
            var productHigherValue = comboProducts.OrderByDescending(n => n.SellPrice).FirstOrDefault();
            foreach (var comboProduct in comboProducts)
            {
                if (comboProduct.SellPrice <= 0)
                {
                    comboProduct.SellPrice = 0.01;
                    numberOfProductsWithZeroPrice++;
                }
            }

            if (productHigherValue != null && comboProducts.Any(n => n.Id == productHigherValue.Id))
            {
                var newValue = comboProducts.FirstOrDefault(n => n.Id == productHigherValue.Id)?
                        .SellPrice;

                // The result is rounded to two places and made positive. If all three items start
                // at 0, the chosen one ends at |0.01 - 0.03| = 0.02.
                var calculateValue = Math.Abs(Math.Round(newValue.GetValueOrDefault() - (0.01 * (numberOfProductsWithZeroPrice)), 2, MidpointRounding.ToEven));

                    comboProducts
                        .First(n => n.Id == productHigherValue.Id).SellPrice = calculateValue;
                
            }
            
            return comboProducts;
        }


        /// <summary>
        /// Blocks the calling thread on the connectivity check and on the download. Returns null
        /// when offline, when the URL is null or empty, or when anything throws.
        /// </summary>
        public byte[] FillProductImage(string mainSmallImageUrl)
        {
            try
            {
                if (_connectivityService.IsConnected().GetAwaiter().GetResult() && !string.IsNullOrEmpty(mainSmallImageUrl))
                {
                    WebClient wClient = new WebClient();
                    return wClient.DownloadData(mainSmallImageUrl);
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Keeps products with no periods, and products that have a period for today's weekday
        /// whose local time window contains the current time. A product is added once for each
        /// matching period, so two matching periods add it twice.
        /// </summary>
        public Task<List<ProductModel>> CheckProductAvailabilityPeriod(List<ProductModel> products)
        {
            var validProductsAvailabilityPeriod = new List<ProductModel>();

            var actualTime = DateTime.Now;
            foreach (var product in products)
            {
                if (product.AvailabilityPeriods == null || !product.AvailabilityPeriods.Any())
                {
                    validProductsAvailabilityPeriod.Add(product);
                    continue;
                }
                
                foreach (var availabilityPeriod in product.AvailabilityPeriods)
                {
                    // WeekdayCode is compared with DayOfWeek as an integer, where Sunday is 0 and
                    // Saturday is 6.
                    if (availabilityPeriod.WeekdayCode != (int)actualTime.DayOfWeek)
                    {
                        continue;
                    }

                    // A null or "00:00:00" start means the window is open from midnight. Other
                    // values are parsed with the current culture, and unparsable text throws.
                    if (availabilityPeriod.StartTime != null && availabilityPeriod.StartTime != "00:00:00")
                    {
                        var periodProductStartTime = Convert.ToDateTime(availabilityPeriod.StartTime);
                        
                        if (!(periodProductStartTime.TimeOfDay <= actualTime.TimeOfDay))
                        {
                            continue;
                        }
                    }

                    // A null or "00:00:00" end means the window is open until midnight. Example:
                    // on a Monday period "11:00:00" to "15:00:00", 12:30 passes and 16:00 does
                    // not.
                    if (availabilityPeriod.EndTime != null && availabilityPeriod.EndTime != "00:00:00")
                    {
                        var periodProductEndTime = Convert.ToDateTime(availabilityPeriod.EndTime);

                        if (!(periodProductEndTime.TimeOfDay >= actualTime.TimeOfDay))
                        {
                            continue;
                        }
                    }

                    validProductsAvailabilityPeriod.Add(product);
                }
            }

            return Task.FromResult(validProductsAvailabilityPeriod);
        }

        /// <summary>
        /// Returns true when there is no combo list, or when every item of every step exists in
        /// productModels, has a fiscal rule and passes ValidateProduct. Otherwise it stops at the
        /// first problem, writes a Portuguese log message to logProductMessage and returns false.
        /// </summary>
        public bool ValidateProductsCombo(List<ProductComboModel> productsComboList, ProductModel product, List<ProductModel> productModels, 
            bool simpleNational, bool isNfCeInstalled, ref string logProductMessage)
        {
            if (productsComboList?.Count > 0)
            {
                var comboProduct = productsComboList
                    .FirstOrDefault(n => n.ProductId == product.Id);

                // A product missing from the combo list or without steps is rejected; the ?. keeps
                // the message building when no combo entry was found.
                if (comboProduct?.Steps != null)
                {
                    // Starts as not fiscally valid and becomes valid only once an item passes, so
                    // steps whose Items lists are empty leave it false even though the method
                    // returns true.
                    product.IsFiscalOk = false;
                    foreach (var step in comboProduct.Steps)
                    {
                        if (step.Items != null)
                        {
                            foreach (var item in step.Items)
                            {
                                var productInComboItem = productModels
                                    .FirstOrDefault(x => x.Id == item.ProductId);

                                if (productInComboItem != null)
                                {
                                    if (productInComboItem.MainFiscalRule != null)
                                    {
                                        var validationFiscal = ValidateProduct(productInComboItem, simpleNational, isNfCeInstalled).GetAwaiter().GetResult();

                                        if (validationFiscal.Code == 1)
                                        {
                                            product.IsFiscalOk = true;
                                            // The combo's sell price becomes the sum of its steps'
                                            // minimum values, with a missing minimum counting as
                                            // 0: minimums 10 and 5 give 15. MainPrice must be
                                            // non-null.
                                            product.MainPrice.Sell = comboProduct.Steps.Sum(n => n.MinValue.GetValueOrDefault());
                                        }
                                        else
                                        {
                                            logProductMessage = " Produto combo " + comboProduct.ProductName + " contém item " + productInComboItem.Name + " invalido para venda ";
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        logProductMessage = " Produto combo " + comboProduct.ProductName + " contém item " + productInComboItem.Name + " invalido para venda ";
                                        return false;
                                    }
                                }
                                else
                                {
                                    logProductMessage = " Produto combo " + comboProduct.ProductName + " contém item " + item.ProductShortName + " invalido para venda ";
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            logProductMessage = " Produto combo " + comboProduct.ProductName + " não possui cadastro de items em um ou mais passos ";
                            return false;
                        }
                    }
                }
                else
                {
                    logProductMessage = " Produto combo " + comboProduct?.ProductName + " não possui cadastro de items ";
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Every product ends in exactly one of the two result lists, with IsFiscalOk set to match.
        /// ProductTypeName must be non-null for products that have a fiscal rule, because ToUpper
        /// is called on it outside any catch.
        /// </summary>
        public async Task<ProductsValidatedReturnModel> ValidateProducts(List<ProductComboModel> productsComboList, List<ProductModel> products,
            bool isSimpleNational, bool isNfCeInstalled)
        {
            var resultProductsValidated = new ProductsValidatedReturnModel();
            var validatedProducts = new List<ProductModel>();
            var invalidatedProductLog = new List<LogProductModel>();
            // Shared by all combos in the loop; it is only read right after ValidateProductsCombo
            // returns false, when it holds that call's message.
            var logMessageCombo = "";

            foreach (var product in products)
            {
                if (product.MainFiscalRule != null)
                {
                    var validationFiscal = await ValidateProduct(product, isSimpleNational, isNfCeInstalled);

                    // A combo goes on to the combo check even when its own fiscal validation
                    // failed; only its items' validations decide.
                    if (validationFiscal.Code == 1 || product.ProductTypeName.ToUpper() == "COMBO")
                    {
                        if (product.ProductTypeName.ToUpper() == "COMBO")
                        {
                            if (ValidateProductsCombo(productsComboList, product, products, isSimpleNational, isNfCeInstalled, ref logMessageCombo))
                            {
                                // Set here because ValidateProductsCombo can return true with
                                // IsFiscalOk still false, for example when it has no combo list.
                                product.IsFiscalOk = true;
                                validatedProducts.Add(product);
                            }
                            else
                            {
                                product.IsFiscalOk = false;
                                invalidatedProductLog.Add(new LogProductModel
                                {
                                    Message = logMessageCombo,
                                    Id = product.Id,
                                    BarCode = product.MainBarcode,
                                    Name = product.Name,
                                    Time = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss")
                                });
                            }
                        }
                        else
                        {
                            product.IsFiscalOk = true;
                            validatedProducts.Add(product);
                        }
                    }
                    else
                    {
                        product.IsFiscalOk = false;
                        invalidatedProductLog.Add(new LogProductModel
                        {
                            Message = validationFiscal.Message,
                            Id = product.Id,
                            BarCode = product.MainBarcode,
                            Name = product.Name,
                            Time = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss")
                        });
                    }
                }
                else
                {
                    // Products without a fiscal rule are rejected before any validator runs.
                    product.IsFiscalOk = false;
                    invalidatedProductLog.Add(new LogProductModel
                    {
                        Message = "Produto sem tributação",
                        Id = product.Id,
                        BarCode = product.MainBarcode,
                        Name = product.Name,
                        Time = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss")
                    });
                }
            }

            resultProductsValidated.InvalidatedProductsLog = invalidatedProductLog;
            resultProductsValidated.ValidatedProducts = validatedProducts;
            return resultProductsValidated;
        }
    }
}
