/*
 * Loads catalog data for a point-of-sale cart view model and builds cart lines from it. The loader
 * methods take collections of products, marketing classifications, printers, promotions, combos
 * and service charges, and copy them into private fields and the shared OperationState, resetting
 * lists first so each load replaces the previous one. FillPressedProduct turns a catalog product
 * into a one-unit cart line and reads note rules from the loaded classifications, so it relies on
 * LoadMarketingClassifications having run first. GoLastComboStep moves a combo selection forward
 * and adds the combo to the cart once the last step is reached. MessageClosedCashier sets the
 * error state shown when the register is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>,
        IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>,
        IObserver<IEnumerable<PromotionModel>>, IObserver<IEnumerable<PrinterModel>>,
        IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        /// <summary>
        /// Replaces PressedProduct with a new one-unit cart line for obj; nothing is added to
        /// CartItems here. TotalValue and SellValue both come from MainPrice.Sell, falling back to
        /// 0 when there is no main price. ItemId is CartItems.Count + 1, so with 3 items already in
        /// the cart the new line gets 4. The seller fields fall back to Guid.Empty and null when no
        /// seller is current.
        /// </summary>
        public void FillPressedProduct(ProductModel obj)
        {
            // Notes come from the loaded classification whose Id matches the product's; if none
            // matches, FirstOrDefault passes null to CheckProductNotesClassifications. A null
            // result leaves ProductNotes null, just as null Printers or CompositionMembers leave
            // their lists null. Required notes get a red border. Composition members without a
            // ProductId appear as Guid.Empty in CompositionMembers.
            PressedProduct = new CartModel
            {
                ProductId = obj.Id,
                IsCombo = false,
                IsComposition = false,
                Quantity = 1,
                TotalValue = obj.MainPrice?.Sell ?? 0,
                StatusColor = "#070673",
                PrintOut = true,
                IsActive = true,
                ItemId = CartItems.Count + 1,
                OrderCheckItemId = Guid.NewGuid(),
                OrderCheckItemTime = DateTime.Now,
                SellerCode = OperationState.CurrentSeller?.Id ?? Guid.Empty,
                SellerLogin = OperationState.CurrentSeller?.Name,
                ProductIsCompositionMember = false,
                CestCode = obj.CestCode,
                ApplyServiceCharge = obj.ApplyServiceCharge,
                ProductUnitAcronym = obj.ProductUnitAcronym,
                MainBarcode = obj.MainBarcode,
                ProductName = obj.ShortName,
                ProductGoalName = obj.ProductGoalName,
                RootMarketingClassificationName = obj.RootMarketingClassificationName,
                ProductUnitCanBeFractioned = obj.ProductUnitCanBeFractioned ?? false,
                NcmCode = obj.NcmCode,
                CostValue = obj.MainPrice?.Cost,
                MarketingClassificationId = obj.MarketingClassificationId,
                ProductFiscalRule = obj.MainFiscalRule,
                SellValue = obj.MainPrice?.Sell ?? 0,
                NcmMunicipalTax = obj.NcmMunicipalTax,
                NcmStateTax = obj.NcmStateTax,
                NcmFederalTax = obj.NcmFederalTax,
                NcmImportTax = obj.NcmImportTax,
                IsSplitOnSale = obj.IsSplitOnSale ?? false,
                IsItemAlreadyAdded = false,
                IsItemVisible = true,
                ItemTypeColor = "White",
                Printers = obj.Printers?
                    .Select(p => new ProductPrinter
                    {
                        PrinterName = p.PrinterName,
                        Id = p.Id,
                        OrderOriginName = p.OrderOriginName,
                        PrinterId = p.PrinterId,
                        IpAddress = p.IpAddress,
                        MonitorCode = p.MonitorCode,
                        Port = p.Port,
                        PrinterModelIsPanel = p.PrinterModelIsPanel,
                        PrinterModelName = p.PrinterModelName,
                        PrinterTypeName = p.PrinterTypeName,
                        WindowsPrinterName = p.WindowsPrinterName,
                        OrderOriginId = p.OrderOriginId,
                        PrinterModelId = p.PrinterModelId,
                        PrinterTypeId = p.PrinterTypeId,
                        PrintIndividual = p.PrintIndividual
                    })
                    .ToList(),

                ProductNotes = CheckProductNotesClassifications(_allMarketingClassifications.FirstOrDefault(n => n.Id == obj.MarketingClassificationId))?
                    .Select(p => new ProductNote
                    {
                        Id = p.Id,
                        ProductNoteId = p.ProductNoteId,
                        ProductNoteName = p.ProductNoteName,
                        IsRequired = p.IsRequired,
                        BorderColor = p.IsRequired ? "Red" : "White"
                    })
                    .ToList(),
                CompositionMembers = obj.CompositionMembers?.Select(n => n.ProductId ?? Guid.Empty)
                    .ToList(),
                ProductCompositionMembers = obj.CompositionMembers?.ToList()
            };
        }

        /// <summary>
        /// Rebuilds the note-type selector from scratch, with one entry per value in
        /// ProductNoteTypeEnum. Only the value equal to zero gets the highlight colour and the
        /// others are transparent, so that type starts out looking selected.
        /// </summary>
        public async Task FillProductNoteObservation()
        {
            ProductNoteTypeObserver = new CustomObservableCollection<ProductNoteTypeObject>();
            foreach (ProductNoteType type in ProductNoteTypeEnum)
                ProductNoteTypeObserver.Add(new ProductNoteTypeObject
                {
                    ProductNoteType = type,
                    Color = type == 0 ? "#297DCE" : "Transparent"
                });

            // The collection is complete before this point; the one-millisecond delay only makes
            // the method yield once.
            await Task.Delay(1);
        }

        /// <summary>
        /// Chooses between finishing the combo and staying on the current step by comparing the
        /// step's Position with the step count. For example, a combo with 3 steps finishes when
        /// Position is 3 or more.
        /// </summary>
        private async Task GoLastComboStep(bool fillComboStep, bool addComboSteps = true)
        {
            if (CurrentProductComboStep.Position >= ComboSelected.Steps.Count())
            {
                // IsLoading is set around adding the combo to the cart, and the step grid is
                // hidden after the combo has been added.
                IsLoading = true;
                Task.Delay(5);
                await ExecuteAddComboToCart();
                StepComboGrid = false;
                IsLoading = false;
                Task.Delay(5);
            }
            else
            {
                // CurrentProductComboStep is recorded in ComboSteps at most once, and only when
                // addComboSteps is true.
                if (!ComboSteps.Contains(CurrentProductComboStep))
                    if (addComboSteps)
                        ComboSteps.Add(CurrentProductComboStep);

                // When fillComboStep is false, the steps are filled again and the per-step
                // selection counter is reset to zero.
                if (!fillComboStep)
                {
                    await FillsComboSteps();
                    TotalItemSelectedCurrentStep = 0;
                }
            }
        }

        /// <summary>
        /// Replaces the product lists. _allProducts and OperationState.AllProducts refer to the
        /// same new list, while CurrentProducts is a separate list holding the same items. The
        /// method is async void, so callers cannot await it.
        /// </summary>
        private async void LoadProducts(IEnumerable<ProductModel> products)
        {
            OperationState.CurrentProducts = new List<ProductModel>();
            _allProducts = new List<ProductModel>();
            // Because the reference is shared, the items added to _allProducts below are also
            // visible through OperationState.AllProducts.
            OperationState.AllProducts = _allProducts;
            if (products != null)
            {
                var productModels = products as ProductModel[] ?? products.ToArray();
                if (productModels.Any())
                {
                    productModels.ToList()
                        .ForEach(_allProducts.Add);
                    productModels.ToList()
                        .ForEach(OperationState.CurrentProducts.Add);
                    // CheckFinishedLoading runs when FillSellAndImageProducts is already set or
                    // the first initiation has not been performed. The flag is set after any
                    // nonempty load, so every later nonempty load also calls it.
                    if (FillSellAndImageProducts || !FirstInitiationAlReadPerformed)
                        CheckFinishedLoading();
                    FillSellAndImageProducts = true;
                }
                else
                {
                    // An empty collection marks the catalog as having no products. Both empty and
                    // null input clear ViewModelInitialize.
                    NoProducts = true;
                    ViewModelInitialize = false;
                }
            }
            else
            {
                ViewModelInitialize = false;
            }

            // The loading indicator is switched off only when the menu is closed and
            // ViewModelInitialize is false; otherwise it stays on.
            if (!MenuIsOpen && !ViewModelInitialize)
                IsLoading = false;
        }

        /// <summary>
        /// The three list fields reset here and, for nonempty input,
        /// OperationState.CurrentComboMarketingClassifications all receive the same classifications
        /// sorted by Order. With null or empty input that combo list keeps its previous contents,
        /// while the other three end up empty.
        /// </summary>
        private void LoadMarketingClassifications(IEnumerable<MarketingClassificationModel> marketingClassifications)
        {
            _allMarketingClassifications = new List<MarketingClassificationModel>();
            _allComboMarketingClassifications = new List<MarketingClassificationModel>();
            OperationState.CurrentMarketingClassifications = new List<MarketingClassificationModel>();
            if (marketingClassifications != null)
            {
                var classifications = marketingClassifications.ToList();
                if (classifications.Count > 0)
                {
                    OperationState.CurrentComboMarketingClassifications = new List<MarketingClassificationModel>();
                    classifications.OrderBy(n => n.Order)
                        .ToList()
                        .ForEach(_allMarketingClassifications.Add);
                    classifications.OrderBy(n => n.Order)
                        .ToList()
                        .ForEach(_allComboMarketingClassifications.Add);
                    classifications.OrderBy(n => n.Order)
                        .ToList()
                        .ForEach(OperationState.CurrentMarketingClassifications.Add);
                    classifications.OrderBy(n => n.Order)
                        .ToList()
                        .ForEach(OperationState.CurrentComboMarketingClassifications.Add);
                }
                else
                {
                    // Only an empty collection sets NoProducts; null input does not change it.
                    NoProducts = true;
                }
            }
        }

        /// <summary>
        /// PrinterModels is always replaced with a new list, which stays empty for null or empty
        /// input.
        /// </summary>
        private void LoadPrinters(IEnumerable<PrinterModel> printers)
        {
            OperationState.PrinterModels = new List<PrinterModel>();
            if (printers != null)
            {
                var printerModels = printers as PrinterModel[] ?? printers.ToArray();
                if (printerModels.Any()) printerModels.ToList().ForEach(OperationState.PrinterModels.Add);
            }
        }

        /// <summary>
        /// _promotions is always rebuilt. OperationState.CurrentPromotions is cleared and refilled
        /// in place when it exists, so anything else holding that list sees the new contents; a new
        /// list is created only when it is null. With null input the shared list is left as it was.
        /// </summary>
        private void LoadPromotions(IEnumerable<PromotionModel> promotions)
        {
            _promotions = new List<PromotionModel>();
            if (promotions != null)
            {
                var promotionModels = promotions.ToList();
                promotionModels.ForEach(_promotions.Add);
                if (OperationState.CurrentPromotions != null)
                {
                    OperationState.CurrentPromotions?.Clear();
                    promotionModels.ForEach(OperationState.CurrentPromotions.Add);
                }

                else
                {
                    OperationState.CurrentPromotions = new List<PromotionModel>();
                    promotionModels.ForEach(OperationState.CurrentPromotions.Add);
                }
            }
        }

        /// <summary>
        /// With null input the combo list is left unchanged. Otherwise the existing shared list is
        /// cleared and refilled in place, and a new one is created first only if none exists.
        /// </summary>
        private void LoadProductsCombo(IEnumerable<ProductComboModel> productCombo)
        {
            if (productCombo != null)
            {
                var combos = productCombo.ToList();
                if (OperationState.CurrentComboProducts == null)
                    OperationState.CurrentComboProducts = new List<ProductComboModel>();
                OperationState.CurrentComboProducts?.Clear();
                combos.ForEach(OperationState.CurrentComboProducts.Add);
            }
        }

        /// <summary>
        /// ServiceCharges is always replaced with a new list, which stays empty for null or empty
        /// input.
        /// </summary>
        private void LoadServiceCharge(IEnumerable<ServiceChargeModel> serviceCharges)
        {
            OperationState.ServiceCharges = new List<ServiceChargeModel>();
            if (serviceCharges != null)
            {
                var serviceChargeModels = serviceCharges as ServiceChargeModel[] ?? serviceCharges.ToArray();
                if (serviceChargeModels.Any()) serviceChargeModels.ToList().ForEach(OperationState.ServiceCharges.Add);
            }
        }

        /// <summary>
        /// Stops the loading indicator, sets the closed-register error state and the question about
        /// opening the register. The longer message, which mentions that the order could not be
        /// imported, is used only when the order center was visible, and the order center is then
        /// hidden.
        /// </summary>
        private void MessageClosedCashier()
        {
            IsLoading = false;
            TypedMessage = OrderCenterIsVisible ? "Caixa fechado!\n Não foi possivel importar o Pedido" : "Caixa fechado.";
            OrderCenterIsVisible = false;
            QuestionMessage = "Deseja abrir o caixa?";
            ApplicationError = true;
        }
    }
}
