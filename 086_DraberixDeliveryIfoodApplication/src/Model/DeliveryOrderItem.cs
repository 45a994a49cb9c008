/*
 * One line of a delivery order, held in DeliveryOrder.Items: product identity, quantity and stock,
 * price and total figures, discount and fee as both value and percent, and combo grouping fields.
 * It carries no behavior.
 */
using System;

namespace Draberix.Delivery.Ifood.Application.Model
{
    public class DeliveryOrderItem
    {
        /// <summary>
        /// Stays Guid.Empty unless a caller assigns it.
        /// </summary>
        public System.Guid Id { get; set; }
        public int Code { get; set; }
        public string Barcode { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Decimal, so fractional quantities such as 0.5 are allowed.
        /// </summary>
        public decimal Quantity { get; set; }
        public decimal Stock { get; set; }
        public int GenreCode { get; set; }
        public int GroupCode { get; set; }
        public int SubGroupCode { get; set; }
        public decimal OriginalSellPrice { get; set; }
        public decimal SellPrice { get; set; }
        public decimal LiquidPrice { get; set; }
        public decimal CostPrice { get; set; }
        public decimal SubTotalValue { get; set; }
        public decimal UnitSubTotalValue { get; set; }
        public decimal TotalValue { get; set; }
        public string Observation { get; set; }
        public string Unity { get; set; }
        public int VendorCode { get; set; }
        public string VendorName { get; set; }
        public string Status { get; set; }
        public int TablePriceCode { get; set; }
        /// <summary>
        /// Value and percent are stored separately, and nothing here keeps them consistent with
        /// each other or with the prices.
        /// </summary>
        public decimal DiscountValue { get; set; }
        public decimal DiscountPercent { get; set; }
        public decimal FeeValue { get; set; }
        public decimal FeePercent { get; set; }
        /// <summary>
        /// Combo fields default to 0 and null when a caller leaves them unset.
        /// </summary>
        public int FractionedComboId { get; set; }
        public string ComboName { get; set; }
        public int ComboId { get; set; }
        public string ComboObservation { get; set; }
        public decimal ComboQuantity { get; set; }
    }
}
