namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    /// <summary>
    /// Offer type codes of a promotion offer (PromotionOfferModel.OfferTypeCode).
    /// </summary>
    public static class EnumPromotions
    {
        public enum EnumPromotionTypes
        {
            FixedPrice = 1,
            TakeAndPay = 2,
            ProgressiveDiscount = 3
        }
    }
}
