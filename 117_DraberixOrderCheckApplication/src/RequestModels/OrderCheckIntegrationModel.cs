/*
 * Describes an order check as exchanged with an integration: identity and table data, integration
 * codes and flags, timestamps and a list of items. Items form a tree, since each item can hold
 * sub-items of the same type, and each item can carry the printers attached to it, with connection
 * details such as IP address, port and Windows printer name.
 */
using Draberix.OrderCheck.Application.Enums;
using System;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.RequestModels
{
    public class OrderCheckIntegrationModel
    {
        public Guid Id { get; set; }
        public int CompanyId { get; set; }
        public string IntegrationId { get; set; }
        public int TableNumber { get; set; }
        public int OrderCheckCode { get; set; }
        public bool IsGroupCheck { get; set; }
        public string CustomerName { get; set; }
        public bool IsIntegrated { get; set; }
        /// <summary>
        /// Null unless assigned; an empty list and a null list are both possible.
        /// </summary>
        public List<OrderCheckIntegrationItem> Items { get; set; }
        public string IntegrationCode { get; set; }
        /// <summary>
        /// Kept as a string rather than an enum, so any value is accepted here.
        /// </summary>
        public string OperationType { get; set; }
        public string AppVersion { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime LastModifiedOn { get; set; }

        /// <summary>
        /// One product line, with identity, classification, unit, money values and flags for
        /// fractioning, composition membership, service charge and split on sale.
        /// </summary>
        public class OrderCheckIntegrationItem
        {
            public Guid Id { get; set; }
            public Guid ProductId { get; set; }
            public string ProductTypeName { get; set; }
            public Guid MarketingClassificationId { get; set; }
            public string MarketingClassificationName { get; set; }
            public string ProductBarcode { get; set; }
            public string ProductName { get; set; }
            public string ProductUnitAcronym { get; set; }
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
            /// <summary>
            /// Recursive: a sub-item may have its own sub-items, so code walking the tree must
            /// recurse and handle null at each level.
            /// </summary>
            public IEnumerable<OrderCheckIntegrationItem> SubItems { get; set; }
            public IEnumerable<OrderCheckIntegrationPrinter> Printers { get; set; }
        }

        /// <summary>
        /// Connection and model data for one printer, covering both network settings and a Windows
        /// printer name.
        /// </summary>
        public class OrderCheckIntegrationPrinter
        {
            public Guid Id { get; set; }
            public Guid PrinterId { get; set; }
            public string PrinterName { get; set; }
            public Guid? PrinterTypeId { get; set; }
            public string PrinterTypeName { get; set; }
            public Guid? PrinterModelId { get; set; }
            public string PrinterModelName { get; set; }
            public string IpAddress { get; set; }
            /// <summary>
            /// Port and PortSpeed are nullable, so a printer without them stays null rather than
            /// zero.
            /// </summary>
            public int? Port { get; set; }
            public int? PortSpeed { get; set; }
            public string InitCommand { get; set; }
            public string WindowsPrinterName { get; set; }
            public int? MonitorCode { get; set; }
            public bool PrinterModelIsPanel { get; set; }
            public Guid? OrderOriginId { get; set; }
            public string OrderOriginName { get; set; }
        }
    }
}
