/*
 * Printer-side copy of an order check with its items, payments and service charges, plus a
 * two-valued Status. The classes only carry data. Totals such as SubTotalValue, DiscountValue and
 * TotalValue arrive already computed and are not checked against the item and payment lists.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Printer.Application.Models
{
    public enum Status
    {
        /// <summary>
        /// Printed is 0, the enum default, so a model deserialized without a Status reads as
        /// Printed.
        /// </summary>
        Printed,
        Canceled,
        /// <summary>
        /// Both spellings share the value 1, so Enum.Parse accepts either and they compare equal.
        /// ToString on that value may return either name, so compare values rather than names.
        /// </summary>
        Cancelled = Canceled
    }

    public class OrderCheckModel
    {
        public int CompanyId { get; set; }
        public Guid PointOfSaleId { get; set; }
        public Guid OrderCheckId { get; set; }
        public int OrderCheckCode { get; set; }
        /// <summary>
        /// Nullable, so a check need not carry a table number.
        /// </summary>
        public int? TableNumber { get; set; }
        public Status Status { get; set; }
        /// <summary>
        /// The limit, couvert and consumption values are nullable: an absent value stays null
        /// instead of reading as 0.
        /// </summary>
        public double? LimitValue { get; set; }
        public double? CouvertValue { get; set; }
        public double? ConsumptionValue { get; set; }
        public bool IsBloqued { get; set; }
        public int HeadCount { get; set; }
        public string CancellationJustification { get; set; }
        public DateTime? CancellationTime { get; set; }
        public DateTime OrderCheckOpeningTime { get; set; }
        public DateTime? OrderCheckClousingTime { get; set; }
        public DateTime? LastItemTime { get; set; }
        /// <summary>
        /// Carried as preformatted text; no duration arithmetic is done on it.
        /// </summary>
        public string TimeOfStay { get; set; }
        public double TotalValue { get; set; }
        public double SubTotalValue { get; set; }
        public double DiscountValue { get; set; }
        public bool Historic { get; set; }
        public bool IsGroupCheck { get; set; }
        public string Observation { get; set; }
        public List<OrderCheckItemModel> Items { get; set; }
        public List<OrderCheckPaymentModel> Payments { get; set; }
        public List<ServiceChargeModel> ServiceCharge { get; set; }
    }

    public class OrderCheckItemModel
    {
        public Guid OrderCheckId { get; set; }
        public Guid OrderCheckItemId { get; set; }
        public int ItemId { get; set; }
        public string ClientName { get; set; }
        public string CancelationJustification { get; set; }
        public DateTime? CancelationTime { get; set; }
        public bool IsCanceled { get; set; }
        public string Observation { get; set; }
        public string ProductBarCode { get; set; }
        public Guid ProductId { get; set; }
        public Guid MarketingClassificationId { get; set; }
        public double Quantity { get; set; }
        public double SellValue { get; set; }
        public double TotalValue { get; set; }
        public string ProductShortName { get; set; }
        public DateTime OrderCheckItemTime { get; set; }
        public Guid SellerCode { get; set; }
        public string SellerLogin { get; set; }
        /// <summary>
        /// ComboId and OwnerProductId are nullable, so an item may carry no combo or owner
        /// reference while IsCombo is still a plain bool.
        /// </summary>
        public int? ComboId { get; set; }
        public string ComboName { get; set; }
        public bool IsCombo { get; set; }
        public Guid? OwnerProductId { get; set; }
    }

    public class OrderCheckPaymentModel
    {
        public Guid OrderCheckPaymentModelId { get; set; }
        public Guid OrderCheckId { get; set; }
        public Guid PaymentFormId { get; set; }
        public string Name { get; set; }
        public string PaymentGroupName { get; set; }
        public double Value { get; set; }
        public double AdditionValue { get; set; }
        public double DiscountValue { get; set; }
        public double ChangeValue { get; set; }
        public DateTime OrderCheckPaymentTime { get; set; }
    }

    public class ServiceChargeModel
    {
        public string Name { get; set; }
        public double Value { get; set; }
        /// <summary>
        /// The four calculated figures arrive precomputed; this class does not derive them from
        /// Value.
        /// </summary>
        public double CalculatedValue { get; set; }
        public double CalculatedTotalValue { get; set; }
        public double CalculatedHeadValue { get; set; }
        public double CalculatedHeadTotalValue { get; set; }
    }
}
