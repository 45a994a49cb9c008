/*
 * Describes a promotion applied to one cart product: the offer type code, the normal and
 * promotional price, the discount or margin, minimum, take and pay quantities, and accumulated
 * totals. The nullable fields may stay unset.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class CartItemPromotion
    {
        public int OfferTypeCode { get; set; }
        public Guid? ProductId { get; set; }
        public string ProductName { get; set; }
        public double SellPrice { get; set; }
        public double? PromotionPrice { get; set; }
        public double? PromotionDiscount { get; set; }
        public double? PromotionMargin { get; set; }
        public double? MinQuantity { get; set; }
        public double? QuantityToTake { get; set; }
        public double? QuantityToPay { get; set; }
        public string Name { get; set; }
        public double TotalQuantity { get; set; }
        public double TotalDiscount { get; set; }
    }
}
