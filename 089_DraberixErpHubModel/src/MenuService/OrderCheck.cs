/*
 * Holds the state of an order check: header values for table, head count, status, limits and
 * totals, and a tree of OrderCheckItem entries that nest through SubItems. It mirrors the item
 * layout of Order but adds per-item cancellation, item time and an optional OrderCheckItemId, and
 * it declares its own ProductCompositionMember, separate from the one in Order.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Erp.Hub.Model.MenuService
{
    public class OrderCheck
    {
        public int CompanyId { get; set; }
        public int TableNumber { get; set; }
        public int HeadCount { get; set; }
        public OrderCheckStatusType Status { get; set; }
        public int OrderCheckCode { get; set; }
        public double LimitValue { get; set; }
        public double CouvertValue { get; set; }
        public double ConsumptionValue { get; set; }
        public double TotalValue { get; set; }
        /// <summary>
        /// Kept as a string, not a TimeSpan, so any arithmetic on it needs parsing first.
        /// </summary>
        public string TimeOfStay { get; set; }
        public DateTime OrderCheckOpeningDate { get; set; }
        /// <summary>
        /// Nullable, so it stays null until assigned, unlike OrderCheckOpeningDate, which defaults
        /// to DateTime.MinValue.
        /// </summary>
        public DateTime? LastItemTime { get; set; }
        public bool IsGroupCheck { get; set; }
        public bool LimitReleased { get; set; }
        public bool IsBlocked { get; set; }
        public string Observation { get; set; }
        public IEnumerable<OrderCheckItem> Items { get; set; }
        public string MachineInfo { get; set; }
        public string CustomerName { get; set; }

        public class OrderCheckItem
        {
            public Guid ProductId { get; set; }
            public string ProductTypeName { get; set; }
            public string ProductBarcode { get; set; }
            public string ProductName { get; set; }
            public double Quantity { get; set; }
            public double SellValue { get; set; }
            public double AdditionValue { get; set; }
            public double DiscountValue { get; set; }
            public double TotalValue { get; set; }
            public string Observation { get; set; }
            /// <summary>
            /// Only a flag; nothing here removes or excludes flagged items from Items or from the
            /// totals.
            /// </summary>
            public bool IsCancelled { get; set; }
            public int? StepIndex { get; set; }
            public bool IsFractioned { get; set; }
            public bool ApplyServiceCharge { get; set; }
            public bool IsSplitOnSale { get; set; }
            public bool ProductIsCompositionMember { get; set; }
            public string SellerLogin { get; set; }
            public string ClientName { get; set; }
            public DateTime? OrderCheckItemTime { get; set; }
            public IEnumerable<ProductCompositionMember> ProductCompositionMembers { get; set; }
            public IEnumerable<OrderCheckItem> SubItems { get; set; }
            /// <summary>
            /// Nullable item id, unlike the non-nullable ProductId, so code keyed on it has to
            /// handle null.
            /// </summary>
            public Guid? OrderCheckItemId { get; set; }
        }

        public class ProductCompositionMember
        {
            public Guid? ProductId { get; set; }
            public string ProductBarcode { get; set; }
            public double? MaxQuantity { get; set; }
        }
    }
}
