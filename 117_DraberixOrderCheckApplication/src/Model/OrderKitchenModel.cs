/*
 * Describes a whole kitchen order: identifiers, code, creator, movement, creation, update and
 * release times, origin, items, target printer, status, customer, check references and package
 * type. Every DateTime field is non-nullable, so an unset time reads as DateTime.MinValue rather
 * than null.
 */
using Draberix.OrderCheck.Application.Enums;
using Draberix.OrderCheck.Application.RequestModels;
using System;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.Model
{
    public class OrderKitchenModel : IDomain
    {
        /// <summary>
        /// Id and OrderKitchenId are two separate Guids; nothing here links or derives one from the
        /// other.
        /// </summary>
        public Guid Id { get; set; }
        public Guid OrderKitchenId { get; set; }
        public string Title { get; set; }
        public int Code { get; set; }
        public string CreatedBy { get; set; }
        public DateTime MovementDate { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public DateTime UpdatedDateTime { get; set; }
        public DateTime ReleasedDateTime { get; set; }
        public OriginType OriginType { get; set; }
        public string Origin { get; set; }
        public IEnumerable<OrderKitchenItemModel> Items { get; set; }
        public PrinterModel Printer { get; set; }
        public KitchenOrderStatus KitchenStatus { get; set; }
        public string Key { get; set; }
        public string PosDescription { get; set; }
        public string CustomerName { get; set; }
        public string Observation { get; set; }
        public int OrderCheckCode { get; set; }
        public int OrderCheckTableCode { get; set; }
        public PackageTypes PackageType { get; set; }
    }
}
