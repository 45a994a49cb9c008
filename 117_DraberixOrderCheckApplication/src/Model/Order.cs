/*
 * Describes an incoming sales order as a plain set of properties. Header fields give the company,
 * table, check code, card and customer, and Items holds the ordered products. Each Order.OrderItem
 * can carry its own printers, nested sub-items and composition members, so an order forms a tree
 * rather than a flat list. No member validates or initialises anything, and every collection
 * starts null until whoever builds the object assigns it.
 */
using System;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.Model
{
    // Model que representa o pedido de venda
    public class Order
    {
        public int CompanyId { get; set; }
        public int TableNumber { get; set; }
        public int OrderCheckCode { get; set; }
        public bool IsGroupCheck { get; set; }
        public string CardId { get; set; }
        public string OrderControlId { get; set; }
        public string CustomerName { get; set; }
        public IEnumerable<OrderItem> Items { get; set; }

        /// <summary>
        /// Nested type, so outside code names it Order.OrderItem; it refers to itself through
        /// SubItems.
        /// </summary>
        public class OrderItem
        {
            /// <summary>
            /// Id is nullable but ProductId is not, so an item may lack its own identifier yet
            /// always holds a product Guid, which is Guid.Empty if never assigned.
            /// </summary>
            public Guid? Id { get; set; }
            public bool ProductIsCompositionMember { get; set; }
            public bool IsFractioned { get; set; }
            public string Observation { get; set; }
            public double TotalValue { get; set; }
            public double DiscountValue { get; set; }
            public double AdditionValue { get; set; }
            public double SellValue { get; set; }
            /// <summary>
            /// Quantity is a double, so fractional amounts such as 0.5 fit; IsFractioned is a
            /// separate flag and nothing here ties the two together.
            /// </summary>
            public double Quantity { get; set; }
            public string ProductName { get; set; }
            public string ProductBarcode { get; set; }
            public string MarketingClassificationName { get; set; }
            public Guid MarketingClassificationId { get; set; }
            public string ProductTypeName { get; set; }
            public Guid ProductId { get; set; }
            public int? StepIndex { get; set; }
            public Guid? SellerCode { get; set; }
            public string SellerLogin { get; set; }
            public bool ApplyServiceCharge { get; set; }
            public bool IsSplitOnSale { get; set; }
            public IEnumerable<OrderItemPrinter> Printers { get; set; }
            /// <summary>
            /// Recursive: each sub-item is itself an OrderItem, so code that walks an order must
            /// descend through SubItems and stop where it is null or empty.
            /// </summary>
            public IEnumerable<OrderItem> SubItems { get; set; }
            public IEnumerable<ProductCompositionMemberModel> ProductCompositionMembers { get; set; }
        }
        /// <summary>
        /// Printer target for an item; PrinterId and Id are non-nullable Guids, while the monitor
        /// code, port, speed and the other identifiers are nullable.
        /// </summary>
        public class OrderItemPrinter
        {
            public bool PrinterModelIsPanel { get; set; }
            public int? MonitorCode { get; set; }
            public string WindowsPrinterName { get; set; }
            public string InitCommand { get; set; }
            public int? PortSpeed { get; set; }
            public int? Port { get; set; }
            public Guid? OrderOriginId { get; set; }
            public string IpAddress { get; set; }
            public Guid? PrinterModelId { get; set; }
            public string PrinterTypeName { get; set; }
            public Guid? PrinterTypeId { get; set; }
            public string PrinterName { get; set; }
            public Guid PrinterId { get; set; }
            public Guid Id { get; set; }
            public string PrinterModelName { get; set; }
            public string OrderOriginName { get; set; }
        }
    }

}
