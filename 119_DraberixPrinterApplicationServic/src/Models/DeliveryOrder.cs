/*
 * Data model of a delivery order as it reaches the printer. It holds the order, a nested customer
 * and address, a tree of items and the payments, plus HeaderInformation for the slip header and
 * the PrinterModel to print on. Items nest recursively through SubItems, and each item may name
 * its own printers, so a consumer walks the tree to route lines. No relation between values such
 * as BuyValue, DeliveryFee and TotalValue is enforced; they are whatever the sender set.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Printer.Application.Models
{
    /// <summary>
    /// An order-center (delivery platform) order as printed on the counter printer.
    /// </summary>
    public class DeliveryOrder
    {
        public Guid Id { get; set; }
        public int CompanyId { get; set; }
        public string CompanyName { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// Nullable, so an order that was never modified can arrive with no timestamp instead of a
        /// default date.
        /// </summary>
        public DateTime? LastModifiedOn { get; set; }
        public string LastModifiedBy { get; set; }
        public string PlatformCode { get; set; }
        public string PlatformName { get; set; }
        public string IntegrationId { get; set; }
        /// <summary>
        /// Kept alongside IntegrationId as a separate string; the model does not derive one from
        /// the other.
        /// </summary>
        public string ShortIntegrationId { get; set; }
        public string PickupCode { get; set; }
        public DateTime OrderDate { get; set; }
        public DateTime DeliveryDate { get; set; }
        public int StepCode { get; set; }
        public string StatusCode { get; set; }
        public string StatusName { get; set; }
        public double BuyValue { get; set; }
        public double DeliveryFee { get; set; }
        public double TotalValue { get; set; }
        public double PaidValue { get; set; }
        public double ChangeValue { get; set; }
        public DeliveryOrderCustomer OrderCustomer { get; set; }
        public DeliveryOrderAddress DeliveryAddress { get; set; }
        public bool IsScheduled { get; set; }
        public bool IsToGo { get; set; }
        public bool IsPrepaid { get; set; }
        public bool IsCancelled { get; set; }
        /// <summary>
        /// CancelDate and CancelCode are independent of IsCancelled here; nothing keeps the three
        /// consistent.
        /// </summary>
        public DateTime? CancelDate { get; set; }
        public string CancelCode { get; set; }
        /// <summary>
        /// Both collections are null when absent from the payload, so readers must check before
        /// enumerating.
        /// </summary>
        public IEnumerable<DeliveryOrderItem> Items { get; set; }
        public IEnumerable<DeliveryOrderPayment> PaymentForms { get; set; }
        public HeaderInformation HeaderInformation { get; set; }
        public PrinterModel Printer { get; set; }
    }

    public class DeliveryOrderCustomer
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Document { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
    }

    public class DeliveryOrderAddress
    {
        public Guid Id { get; set; }
        public string FormattedAddress { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string Neighborhood { get; set; }
        public string StreetName { get; set; }
        public string StreetNumber { get; set; }
        public string Complement { get; set; }
        public string PostalCode { get; set; }
        public string Reference { get; set; }
        /// <summary>
        /// Coordinates are kept as text, so any parsing and number format are the consumer's
        /// concern.
        /// </summary>
        public string Latitude { get; set; }
        public string Longitude { get; set; }
    }

    public class DeliveryOrderItem
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string ProductBarcode { get; set; }
        public string Observations { get; set; }
        public double Quantity { get; set; }
        public double SellValue { get; set; }
        public double AdditionValue { get; set; }
        public double DiscountValue { get; set; }
        public double SubItemsValue { get; set; }
        public double TotalValue { get; set; }
        /// <summary>
        /// Per-item printers, separate from the order-level Printer; an item can target printers
        /// other than the order's.
        /// </summary>
        public IEnumerable<PrinterModel> Printers { get; set; }
        /// <summary>
        /// Recursive list of the same type; the type sets no limit on nesting depth, and leaf items
        /// may have a null or empty list.
        /// </summary>
        public IEnumerable<DeliveryOrderItem> SubItems { get; set; }
    }

    public class DeliveryOrderPayment
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public double GrossValue { get; set; }
        public double Value { get; set; }
        public double TotalPaid { get; set; }
        public double ChangeValue { get; set; }
        public string Collector { get; set; }
        public string Issuer { get; set; }
        /// <summary>
        /// Prepaid is flagged per payment as well as on the order, and the two flags are not tied
        /// together here.
        /// </summary>
        public bool IsPrepaid { get; set; }
    }
}
