/*
 * Describes an order as a tree of data with no behavior: the outer Order holds table, check and
 * customer fields plus a list of items, and each OrderItem can nest further items through
 * SubItems, carry its printers and list composition members. The nested classes are scoped inside
 * Order, so code refers to them as Order.OrderItem and so on, and they are distinct types from the
 * same-named ProductCompositionMember inside OrderCheck.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Erp.Hub.Model.MenuService
{
    public class Order
    {
        public string OrderControlId { get; set; }
        public int CompanyId { get; set; }
        public int TableNumber { get; set; }
        public int OrderCheckCode { get; set; }
        public bool IsGroupCheck { get; set; }
        public string CardId { get; set; }
        public string CustomerName { get; set; }
        public IEnumerable<OrderItem> Items { get; set; }

        /// <summary>
        /// One line of the order; value fields are doubles, so sums carry floating-point rounding,
        /// and nothing here computes TotalValue from the other values.
        /// </summary>
        public class OrderItem
        {
            public int? StepIndex { get; set; }
            public Guid ProductId { get; set; }
            public Guid? SellerCode { get; set; }
            public string SellerLogin { get; set; }
            public string ProductTypeName { get; set; }
            public Guid MarketingClassificationId { get; set; }
            public string MarketingClassificationName { get; set; }
            public string ProductBarcode { get; set; }
            public string ProductName { get; set; }
            public double Quantity { get; set; }
            public double SellValue { get; set; }
            public double AdditionValue { get; set; }
            public double DiscountValue { get; set; }
            public double TotalValue { get; set; }
            public string Observation { get; set; }
            public bool IsFractioned { get; set; }
            public bool ProductIsCompositionMember { get; set; }
            public bool ApplyServiceCharge { get; set; }
            public bool IsSplitOnSale { get; set; }
            public IEnumerable<OrderItemPrinter> Printers { get; set; }
            /// <summary>
            /// Items of the same type nested under this one; code walking an order must recurse
            /// here, and the collection is null until something assigns it.
            /// </summary>
            public IEnumerable<OrderItem> SubItems { get; set; }
            public IEnumerable<ProductCompositionMember> ProductCompositionMembers { get; set; }
        }

        /// <summary>
        /// Printer routing details for an item; Port, PortSpeed, MonitorCode and the type, model
        /// and origin ids are nullable, so null means not set.
        /// </summary>
        public class OrderItemPrinter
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

        public class ProductCompositionMember
        {
            public Guid? ProductId { get; set; }
            public string ProductBarcode { get; set; }
            public double? MaxQuantity { get; set; }
        }
    }
}
