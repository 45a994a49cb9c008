/*
 * Flat record for printing a delivery order. Each instance carries the order codes, the delivery
 * time, one item's barcode, quantity, prices and observation, the vendor, the delivery address
 * fields and any combo details.
 */
using System;

namespace Draberix.Delivery.Ifood.Infrastructure.Models
{
    public class PrintDeliveryOrderModel
    {
        public int Code { get; set; }
        public string IFoodCode { get; set; }
        public string IFoodShortCode { get; set; }
        public DateTime DeliveryDateTime { get; set; }
        public string Barcode { get; set; }
        public decimal Quantity { get; set; }
        public decimal SellPrice { get; set; }
        public decimal TotalValue { get; set; }
        public string Observation { get; set; }
        public int VendorCode { get; set; }
        public string VendorName { get; set; }

        public string Endereco { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string Estado { get; set; }
        /// <summary>
        /// The combo properties have internal setters, so only code in this assembly can fill them;
        /// other assemblies can only read them.
        /// </summary>
        public string ComboName { get; internal set; }
        public int ComboId { get; internal set; }
        public string ComboObservation { get; internal set; }
        public decimal ComboQuantity { get; internal set; }
        public int FractionedComboId { get; internal set; }
    }
}
