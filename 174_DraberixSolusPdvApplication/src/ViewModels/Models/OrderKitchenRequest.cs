/*
 * Holds one order sent to the kitchen: header fields, origin and package type, customer and
 * delivery data, and its item lines as OrderKitchenItemRequest.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class OrderKitchenRequest
    {
        public Guid Id { get; set; }
        public int Code { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// These four DateTime fields are not nullable, so an unset one reads as DateTime.MinValue
        /// rather than null; only DeliveryDateTime can be null.
        /// </summary>
        public DateTime MovementDate { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public DateTime UpdatedDateTime { get; set; }
        public DateTime ReleasedDateTime { get; set; }
        public OriginType OriginType { get; set; }
        public string Origin { get; set; }
        /// <summary>
        /// Items is null until assigned, so enumerating it without a check throws.
        /// </summary>
        public IEnumerable<OrderKitchenItemRequest> Items { get; set; }
        public string PlatformCode { get; set; }
        public bool IsToGo { get; set; }
        public string TypeOfDelivery { get; set; }
        public string Observation { get; set; }
        public string CustomerName { get; set; }
        public int OrderCheckCode { get; set; }
        public int OrderCheckTableCode { get; set; }
        public PackageTypes PackageType { get; set; }
        public string IfoodShortCode { get; set; }
        public DateTime? DeliveryDateTime { get; set; }
        public string PasswordOrder { get; set; }
        public string Title{ get; set; }
    }
}
