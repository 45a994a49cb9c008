/*
 * Attaches marketing classifications to the cart and to products. SetClassificationLess adds a
 * classification tile to CurrentItems, but only when the list returned by
 * CheckValidClassifications contains that classification's id. The two product methods look up the
 * product's classification in _allMarketingClassifications and copy its colours, root id and root
 * name onto the product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using MvvmCross.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Windows.Input;
using MvvmCross.Base;
using MvvmCross;
using Draberix.Erp.Hub.Model;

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

        void SetClassificationLess(MarketingClassificationModel classificationparent, List<Guid> validated, bool doesNotValidateProducts)
        {
            // The reassignment is local, so the caller's variable still points at the list it
            // passed in.
            validated = CheckValidClassifications(classificationparent, validated, doesNotValidateProducts);
            
            // A null Id is compared as Guid.Empty. The tile's SellPrice is null, so it carries no
            // price.
            if (validated.Contains(classificationparent.Id ?? Guid.Empty))
                CurrentItems.Add(new CartItemModel()
                {
                    Type = CartItemModel.CartItemType.MarketingClassification,
                    BackGroundColor = classificationparent.BackgroundColor,
                    Reference = classificationparent,
                    SellPrice = null,
                    ShortName = classificationparent.Name,
                    TextColor = classificationparent.TextColor
                });
        }

        /// <summary>
        /// If no classification matches MarketingClassificationId, the product is left unchanged.
        /// </summary>
        void SetClassificationProduct(ProductModel product)
        {
            var classification = _allMarketingClassifications.FirstOrDefault(p => p.Id == product.MarketingClassificationId);
            if (classification != null)
            {
                product.BackgroundColor = classification.BackgroundColor;
                product.TextColor = classification.TextColor;

                // A classification with an empty RootId is its own root. This writes to the shared
                // entry in _allMarketingClassifications, so later lookups see the filled value.
                // For example, Id A with an empty RootId becomes RootId A, and the product takes
                // A's name as its root name.
                if (classification.RootId == Guid.Empty)
                {
                    classification.RootId = classification.Id;
                }

                product.RootMarketingClassificationId = classification.RootId;
                // The name is null when no classification has the root id.
                product.RootMarketingClassificationName = 
                _allMarketingClassifications.FirstOrDefault(x => x.Id == product.RootMarketingClassificationId)?.Name;
            }
        }
        
        /// <summary>
        /// Runs the same lookup, colour copy and root fill-in as SetClassificationProduct.
        /// </summary>
        void SetClassificationProductParent(ProductModel product)
        {
            var classification = _allMarketingClassifications.FirstOrDefault(p => p.Id == product.MarketingClassificationId);
            if (classification != null)
            {
                product.BackgroundColor = classification.BackgroundColor;
                product.TextColor = classification.TextColor;

                if (classification.RootId == Guid.Empty)
                {
                    classification.RootId = classification.Id;
                }

                product.RootMarketingClassificationId = classification.RootId;
                product.RootMarketingClassificationName = _allMarketingClassifications.FirstOrDefault(x => x.Id == product.RootMarketingClassificationId)?.Name;
            }
        }
    }
}
