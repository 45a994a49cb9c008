/*
 * Represents a full order check as a request payload: header values such as table, status, head
 * count, money totals and dates, plus its items, payment forms and point-of-sale operation
 * reasons. Items can describe a transfer between order checks, and both items and payment forms
 * can carry the parent order check id. It only holds data, so totals are stored as given and
 * nothing here derives them from the items or payments.
 */
using System;
using System.Collections.Generic;
using Draberix.OrderCheck.Application.Model;

namespace Draberix.OrderCheck.Application.RequestModels
{
    public class OrderCheckCloudRequestModel
    {
        public Guid Id { get; set; }
        public int CompanyId { get; set; }
        public Guid PointOfSaleId { get; set; }
        public int OrderCheckCode { get; set; }
        public int TableNumber { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Null means no limit value is set; LimitReleased is a separate flag and is not tied to
        /// this value.
        /// </summary>
        public double? LimitValue { get; set; }
        public double CouvertValue { get; set; }
        public double ConsumptionValue { get; set; }
        public double TotalValue { get; set; }
        public double SubTotalValue { get; set; }
        public int HeadCount { get; set; }
        /// <summary>
        /// Kept as text, so any duration arithmetic needs parsing first.
        /// </summary>
        public string TimeOfStay { get; set; }
        public bool LimitReleased { get; set; }
        public DateTime MovementDate { get; set; }
        public DateTime OrderCheckOpeningDate { get; set; }
        /// <summary>
        /// Nullable, unlike the opening date, which falls back to DateTime.MinValue when never set.
        /// </summary>
        public DateTime? OrderCheckClosingDate { get; set; }
        public DateTime? LastItemTime { get; set; }
        public string CancellationJustification { get; set; }
        public DateTime? CancellationDate { get; set; }
        public bool IsGroupCheck { get; set; }
        public bool IsBlocked { get; set; }
        /// <summary>
        /// Both collections are null unless assigned, so consumers must check them before
        /// enumerating.
        /// </summary>
        public IEnumerable<OrderCheckRequestItem> Items { get; set; }
        public IEnumerable<OrderCheckRequestPaymentForm> PaymentForms { get; set; }
        public string CustomerName { get; set; }
        /// <summary>
        /// A List, unlike the items and payment forms, so entries can be added in place.
        /// </summary>
        public List<OperationReasonPos> OperationReasonsPos { get; set; }
        public string CardId { get; set; }


        /// <summary>
        /// One line of the order check; its money fields are independent, so TotalValue is not
        /// computed here from quantity, sell value, addition and discount.
        /// </summary>
        public class OrderCheckRequestItem
        {
            public Guid Id { get; set; }
            public Guid ProductId { get; set; }
            public string ProductBarcode { get; set; }
            public Guid MarketingClassificationId { get; set; }
            /// <summary>
            /// Optional link to another product; null when no owner product is set.
            /// </summary>
            public Guid? OwnerProductId { get; set; }
            public double Quantity { get; set; }
            public double SellValue { get; set; }
            public double AdditionValue { get; set; }
            public double DiscountValue { get; set; }
            public double TotalValue { get; set; }
            public string ProductName { get; set; }
            public DateTime OrderCheckItemDate { get; set; }
            public bool IsCancelled { get; set; }
            public string CancellationJustification { get; set; }
            public DateTime? CancellationDate { get; set; }
            public string Observation { get; set; }
            public Guid? SellerCode { get; set; }
            public string SellerLogin { get; set; }
            public bool IsCombo { get; set; }
            public bool IsComposition { get; set; }
            /// <summary>
            /// Nullable companions of IsCombo; nothing here requires them to be set when the flag
            /// is true.
            /// </summary>
            public int? ComboId { get; set; }
            public string ComboName { get; set; }
            public Guid? OrderCheckId { get; set; }
            public string ClientName { get; set; }
            public string PlatformName { get; set; }
            /// <summary>
            /// Null unless assigned; when present it gives the origin and destination check codes
            /// of the item.
            /// </summary>
            public OrderCheckRequestItemTransferInfo TransferInfo { get; set; }

        }

        /// <summary>
        /// One payment on the check, with its own total, change, discount and addition amounts.
        /// </summary>
        public class OrderCheckRequestPaymentForm
        {
            public Guid Id { get; set; }
            public Guid? OrderCheckId { get; set; }
            public Guid PaymentFormId { get; set; }
            public string PaymentFormName { get; set; }
            public string PaymentFormGroupName { get; set; }
            public double TotalValue { get; set; }
            public double ChangeValue { get; set; }
            public double DiscountValue { get; set; }
            public double AdditionValue { get; set; }
            public DateTime OrderCheckPaymentDate { get; set; }
        }
        /// <summary>
        /// Records an item transfer by origin and destination order check codes, together with the
        /// item date and collaborator id.
        /// </summary>
        public class OrderCheckRequestItemTransferInfo
        {
            public Guid Id { get; set; }
            public int OrderCheckOriginCode { get; set; }
            public int OrderCheckDestinyCode { get; set; }
            public DateTime OrderCheckItemDate { get; set; }
            public Guid CollaboratorId { get; set; }
        }
    }
}
