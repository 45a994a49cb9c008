/*
 * Describes one item of an order transaction: product identity and barcode, quantity, unit and
 * total values, short name, unit acronym and a service charge flag.
 */
using System;

namespace Draberix.OrderCheck.Application.RequestModels
{
    public class OrderItemTransactionRequestModel
    {
        public Guid Id { get; set; }
        public string ProductBarCode { get; set; }
        public Guid ProductId { get; set; }
        public Guid MarketingClassificationId { get; set; }
        public double Quantity { get; set; }
        public double SellValue { get; set; }
        /// <summary>
        /// Stored as given; nothing here computes it from Quantity and SellValue.
        /// </summary>
        public double TotalValue { get; set; }
        public string ProductShortName { get; set; }
        public string ProductUnityAcronym { get; set; }
        public bool ApplyServiceCharge { get; set; }

    }
}
