/*
 * Common payload of the save, update, cancel and print order requests: order codes, dates, status,
 * totals, fee and zone codes, plus the nested customer, item lines and payments. The two lists
 * stay null unless the caller supplies them.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Delivery.Ifood.API.Request
{
    public class DeliveryOrderRequest
    {
        public string IFoodCode { get; set; }
        public string IFoodShortCode { get; set; }
        public DateTime EmissionDate { get; set; }
        /// <summary>
        /// Only the delivery time is nullable; an unset EmissionDate or EmissionTime stays at
        /// default(DateTime).
        /// </summary>
        public DateTime? DeliveryDateTime { get; set; }
        public DeliveryOrderClientRequest Client { get; set; }
        public string Observation { get; set; }
        public string Status { get; set; }
        public DateTime EmissionTime { get; set; }
        public double TotalValue { get; set; }
        public int DeliveryManCode { get; set; }
        public int ZoneCode { get; set; }
        public double DeliveryFeeValue { get; set; }
        public List<DeliveryOrderItemRequest> Items { get; set; }
        public List<DeliveryOrderPaymentRequest> DeliveryOrderPaymentsRequest { get; set; }
        public string Type { get; set; }
    }
}
