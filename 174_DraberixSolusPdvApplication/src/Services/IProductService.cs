/*
 * Declares product operations for the till: loading classifications and products for a company,
 * validating products and combos against the isSimpleNational and NFC-e flags, pricing combo step
 * items, checking composition quantities in the cart, and filtering products by availability
 * period. Loading methods accept an optional observer; the checking and pricing helpers are
 * synchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core.Messages;
using System;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IProductService
    {
        Task<IEnumerable<MarketingClassificationModel>> GetAllClassifications(int simplifiedId, IObserver<IEnumerable<MarketingClassificationModel>> observer = null);

		Task<IEnumerable<ProductModel>> GetAllProducts(int companySimplifiedId, IObserver<IEnumerable<ProductModel>> observer = null);

		Task<MessageModel> ValidateProduct(ProductModel product, bool isSimpleNational, bool isNfce);

        /// <summary>
        /// The products sequence is passed by ref, so an implementation may replace the caller's
        /// variable with a new sequence rather than only changing its items.
        /// </summary>
        void GetRootMarketingClassification(ref IEnumerable<ProductModel> products, List<MarketingClassificationModel> marketingClassifications);

        List<ProductModel> FillProductSellAndPrinters(List<ProductModel> products, List<PrinterModel> printers);

        bool CheckProductComposition(List<CartModel> orderCheckProducts, List<CartModel> cartItems, ProductModel productCompositionMember);

        bool CheckQuantityProductComposition(List<CartModel> cartItems, ProductModel productCompositionMember);

        /// <summary>
        /// This overload checks a proposed newQuantity for a CartModel entry, where the other
        /// overload takes a ProductModel and no quantity.
        /// </summary>
        bool CheckQuantityProductComposition(List<CartModel> cartItems, CartModel productCompositionMember, double newQuantity);

        /// <summary>
        /// Both combo pricing methods take and return the same collection type, so their results
        /// can be passed from one to the other.
        /// </summary>
        CustomObservableCollection<ProductComboStepItem> CalculateComboProductsWithoutPrice(CustomObservableCollection<ProductComboStepItem> comboProducts);
        CustomObservableCollection<ProductComboStepItem> CalculatePriceAccordingValueCalculationType(CustomObservableCollection<ProductComboStepItem> comboProducts, List<ProductComboStep> stepsFromComboSelected);

        /// <summary>
        /// Returns image bytes for a URL string and is synchronous, unlike the loading methods.
        /// </summary>
        byte[] FillProductImage(string mainSmallImageUrl);

        Task<List<ProductModel>> CheckProductAvailabilityPeriod(List<ProductModel> products);

	    /// <summary>
	    /// logProductMessage is passed by ref so that a message text can come back together with
	    /// the bool result.
	    /// </summary>
	    bool ValidateProductsCombo(List<ProductComboModel> productsComboList, ProductModel product, List<ProductModel> productModels, bool simpleNational, bool isNfCeInstalled, ref string logProductMessage);

        Task<ProductsValidatedReturnModel> ValidateProducts(List<ProductComboModel> productsComboList, List<ProductModel> products, bool isSimpleNational, bool isNfCeInstalled);
    }
}
