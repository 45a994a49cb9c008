/*
 * Models an order as a flat header plus nested parts: creation and modification stamps, platform
 * and integration ids, dates, step and status, money values, a customer, a delivery address,
 * cancellation data, and lists of items and payment forms. Items nest through SubItems and carry
 * their own printer routing, laid out like Order.OrderItemPrinter but declared separately.
 * OrderCenterOrderImport copies each property of this class by name through reflection, so a new
 * property with a setter is picked up there with no further change.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Erp.Hub.Model.OrderCenter
{
    public class OrderCenterOrder
    {
        public Guid Id { get; set; }

        public int CompanyId { get; set; }
        public string CompanyName { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue; the LastModified pair is
        /// nullable and stays null until set.
        /// </summary>
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? LastModifiedOn { get; set; }
        public string LastModifiedBy { get; set; }

        public string PlatformCode { get; set; }
        public string PlatformName { get; set; }
        public string IntegrationId { get; set; }
        public string ShortIntegrationId { get; set; }
        public string PickupCode { get; set; }

        /// <summary>
        /// Both dates are non-nullable, so an order that never had a delivery date set still holds
        /// DateTime.MinValue here.
        /// </summary>
        public DateTime OrderDate { get; set; }
        public DateTime DeliveryDate { get; set; }

        /// <summary>
        /// Step is numeric while status is a code and name pair of strings; nothing here ties the
        /// two together.
        /// </summary>
        public int StepCode { get; set; }
        public string StatusCode { get; set; }
        public string StatusName { get; set; }
        /// <summary>
        /// Money values are doubles with no link enforced between them; nothing here computes
        /// TotalValue or ChangeValue from the others.
        /// </summary>
        public double BuyValue { get; set; }
        public double DeliveryFee { get; set; }
        public double TotalValue { get; set; }
        public double PaidValue { get; set; }
        public double ChangeValue { get; set; }

        public OrderCenterOrderCustomer OrderCustomer { get; set; }
        public OrderCenterOrderAddress DeliveryAddress { get; set; }
        public string DeliveryRouteUrl { get; set; }

        public bool IsScheduled { get; set; }
        public bool IsToGo { get; set; }
        public bool IsPrepaid { get; set; }
        public bool PrintsOnRemotePrinters { get; set; }

        /// <summary>
        /// The flag, date and code are independent properties, so a set IsCancelled does not imply
        /// that CancelDate has a value.
        /// </summary>
        public bool IsCancelled { get; set; }
        public DateTime? CancelDate { get; set; }
        public string CancelCode { get; set; }

        public string MediatorCode { get; set; }

        /// <summary>
        /// Both lists are null until assigned, so readers have to check before enumerating.
        /// </summary>
        public IEnumerable<OrderCenterOrderItem> Items { get; set; }
        public IEnumerable<OrderCenterOrderPaymentForm> PaymentForms { get; set; }

        public class OrderCenterOrderCustomer
        {
            public Guid Id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string Document { get; set; }
            public string Phone { get; set; }
            public string Email { get; set; }
        }

        public class OrderCenterOrderAddress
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
            public string Latitude { get; set; }
            public string Longitude { get; set; }
        }

        public class OrderCenterOrderItem
        {
            public Guid Id { get; set; }
            public string Name { get; set; }
            public string ProductBarcode { get; set; }
            public string Observations { get; set; }
            public double Quantity { get; set; }
            public double SellValue { get; set; }
            public double AdditionValue { get; set; }
            public double DiscountValue { get; set; }
            /// <summary>
            /// SubItemsValue, GrossValue and TotalValue are stored, not derived; nothing here
            /// recomputes them when SubItems changes.
            /// </summary>
            public double SubItemsValue { get; set; }
            public double GrossValue { get; set; }
            public double TotalValue { get; set; }
            public IEnumerable<OrderCenterOrderItemPrinter> Printers { get; set; }
            /// <summary>
            /// Nested items of the same type; a traversal has to recurse to reach every level.
            /// </summary>
            public IEnumerable<OrderCenterOrderItem> SubItems { get; set; }
        }

        /// <summary>
        /// Same shape as Order.OrderItemPrinter but a separate type, so values move between them
        /// only by copying property by property.
        /// </summary>
        public class OrderCenterOrderItemPrinter
        {
            public Guid Id { get; set; }
            public Guid PrinterId { get; set; }
            public string PrinterName { get; set; }
            public Guid? PrinterTypeId { get; set; }
            public string PrinterTypeName { get; set; }
            public Guid? PrinterModelId { get; set; }
            public string PrinterModelName { get; set; }
            public string IpAddress { get; set; }
            public int? Port { get; set; }
            public int? PortSpeed { get; set; }
            public string InitCommand { get; set; }
            public string WindowsPrinterName { get; set; }
            public int? MonitorCode { get; set; }
            public bool PrinterModelIsPanel { get; set; }
            public Guid? OrderOriginId { get; set; }
            public string OrderOriginName { get; set; }
        }

        /// <summary>
        /// Each payment form has its own IsPrepaid and MediatorCode, separate from the order's
        /// properties of the same names.
        /// </summary>
        public class OrderCenterOrderPaymentForm
        {
            public Guid Id { get; set; }
            public string IntegrationId { get; set; }
            public string Name { get; set; }
            public string Code { get; set; }
            public double GrossValue { get; set; }
            public double Value { get; set; }
            public double ChangeValue { get; set; }
            public string Collector { get; set; }
            public string Issuer { get; set; }
            public bool IsPrepaid { get; set; }
            public string ReferenceId { get; set; }
            public string MediatorCode { get; set; }
        }
    }
}
