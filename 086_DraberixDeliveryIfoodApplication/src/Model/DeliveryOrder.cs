/*
 * Plain data for one delivery order: identifiers, client, money totals, staff and zone codes,
 * items and payments. In this code, only DeliveryServiceApplication writes to it, and only to
 * MovementDate.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Delivery.Ifood.Application.Model
{
    public class DeliveryOrder
    {
        public int Code { get; set; }
        public string IFoodCode { get; set; }
        public string IFoodShortCode { get; set; }
        public DateTime EmissionDate { get; set; }
        /// <summary>
        /// Nullable, unlike EmissionDate, so an order can have no delivery time.
        /// </summary>
        public DateTime? DeliveryDateTime { get; set; }
        /// <summary>
        /// Holds the client data, while ClientCode holds the numeric reference. Both are set
        /// independently.
        /// </summary>
        public DeliveryOrderClient Client { get; set; }
        public int ClientCode { get; set; }
        public string Observation { get; set; }
        public string Status { get; set; }
        public int OperatorCode { get; set; }
        public DateTime EmissionTime { get; set; }
        public decimal TotalValue { get; set; }
        public decimal SubTotalValue { get; set; }
        public decimal ChangeValue { get; set; }
        public decimal TotalPaid { get; set; }
        public decimal DiscountValue { get; set; }
        public decimal DiscountPercent { get; set; }
        public int DeliveryManCode { get; set; }
        public int ZoneCode { get; set; }
        public int VendorCode { get; set; }
        public decimal DeliveryFeeValue { get; set; }
        public decimal AdditionValue { get; set; }
        public decimal AdditionPercent { get; set; }
        /// <summary>
        /// Overwritten from the closing hour by DeliveryServiceApplication before every save or
        /// update.
        /// </summary>
        public DateTime MovementDate { get; set; }
        /// <summary>
        /// No initializer, so Items and DeliveryOrderPayments stay null until a caller assigns
        /// lists.
        /// </summary>
        public List<DeliveryOrderItem> Items { get; set; }
        public List<DeliveryOrderPayment> DeliveryOrderPayments { get; set; }
        public string Type { get; set; }
        public string PlatformCode { get; set; }
        public bool IsOrderCenter { get; set; }
    }
}
