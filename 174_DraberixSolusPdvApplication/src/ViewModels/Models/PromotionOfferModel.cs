/*
 * Describes one offer within a promotion: the product and its normal price, a promotion price,
 * discount or margin, a minimum quantity and take-versus-pay quantities. All numbers are nullable,
 * and which ones apply is not decided here.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class PromotionOfferModel
    {
        public Nullable<Guid> Id { get; set; }
        public Nullable<int> OfferTypeCode { get; set; }
        public Nullable<Guid> ProductId { get; set; }
        public string ProductName { get; set; }
        public Nullable<double> ProductPriceSell { get; set; }
        public Nullable<double> PromotionPrice { get; set; }
        public Nullable<double> PromotionDiscount { get; set; }
        public Nullable<double> PromotionMargin { get; set; }
        public Nullable<double> MinQuantity { get; set; }
        public Nullable<double> QuantityToTake { get; set; }
        public Nullable<double> QuantityToPay { get; set; }
    }
}
