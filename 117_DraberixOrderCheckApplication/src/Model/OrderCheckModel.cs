/*
 * Holds the full state of an order check: identity, table and status, limit and couvert settings,
 * opening and closing times, totals, its items and payments, linked checks and service charges. A
 * ServiceChargeModel can be copied through Clone, so the copy can be adjusted without touching the
 * original. No collection is initialised. Nothing here computes TotalValue or SubTotalValue, so
 * both hold whatever the producer assigns.
 */
using Draberix.OrderCheck.Application.Enums;
using System;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.Model
{
    public class OrderCheckModel
    {
        public int CompanyId { get; set; }
        public Guid PointOfSaleId { get; set; }
        public Guid OrderCheckId { get; set; }
        public int OrderCheckCode { get; set; }
        public int? TableNumber { get; set; }
        public Status Status { get; set; }
        public double? LimitValue { get; set; }
        public double? CouvertValue { get; set; }
        public double? ConsumptionValue { get; set; }
        public bool IsBlocked { get; set; }
        public int HeadCount { get; set; }
        public string CancellationJustification { get; set; }
        public DateTime? CancellationTime { get; set; }
        public DateTime OrderCheckOpeningTime { get; set; }
        public DateTime MovementDate { get; set; }
        public DateTime? OrderCheckClousingTime { get; set; }
        public DateTime? LastItemTime { get; set; }
        public string TimeOfStay { get; set; }
        public double TotalValue { get; set; }
        public double SubTotalValue { get; set; }
        public bool Historic { get; set; }
        public bool IsGroupCheck { get; set; }
        public bool LimitReleased { get; set; }
        /// <summary>
        /// Items and Payments are IEnumerable and start null; enumerate them only after a null
        /// check.
        /// </summary>
        public IEnumerable<OrderCheckItemModel> Items { get; set; }
        public IEnumerable<OrderCheckPaymentModel> Payments { get; set; }

        public List<int> OrderCheckCodesLinked { get; set; }
        public bool SentWithSuccess { get; set; }
        public string TablePassword { get; set; }
        public bool ContainsProductComposition { get; set; }
        public List<string> OrdersIdControl { get; set; }
        public string CardId { get; set; }
        public string CustomerId { get; set; }
        /// <summary>
        /// A list, so one check can carry several named charges, each with its own calculated
        /// values.
        /// </summary>
        public List<ServiceChargeModel> ServiceCharge { get; set; }

        public string Observation { get; set; }
        public string PosDescription { get; set; }
        public string CustomerName { get; set; }
        public bool HideInOrderCheckMap { get; set; }
        public bool VisibleInFilterAll { get; set; }
        public double DiscountValue { get; set; }
        /// <summary>
        /// DiscountValue, PercentDiscountValue and DiscountTypePercent are stored side by side;
        /// nothing in this class derives one from another.
        /// </summary>
        public double PercentDiscountValue { get; set; }
        public bool DiscountTypePercent { get; set; }

        public List<OperationReasonPos> OperationReasons { get; set; }
        public bool IsPosPaidEasyChoppEnabled { get; set; }
        /// <summary>
        /// A nullable bool, unlike IsPosPaidEasyChoppEnabled, so an unknown state stays distinct
        /// from false.
        /// </summary>
        public bool? IsEasyChoppTransaction { get; set; }
    }

    public class ServiceChargeModel : ICloneable
    {
        public string Name { get; set; }
        public double Value { get; set; }
        public double CalculatedValue { get; set; }
        public double CalculatedTotalValue { get; set; }
        public double CalculatedHeadValue { get; set; }
        public double CalculatedHeadTotalValue { get; set; }
        /// <summary>
        /// Copies all six properties into a new instance. Each is a double or an immutable string,
        /// so the copy shares no mutable state: cloning a charge with Value 10 and setting the
        /// copy's Value to 12 leaves the original at 10. The result is typed object, so callers
        /// cast it back to ServiceChargeModel.
        /// </summary>
        public object Clone()
        {
            return new ServiceChargeModel
            {
                CalculatedTotalValue = this.CalculatedTotalValue,
                Value = this.Value,
                CalculatedValue = this.CalculatedValue,
                CalculatedHeadTotalValue = this.CalculatedHeadTotalValue,
                CalculatedHeadValue = this.CalculatedHeadValue,
                Name = this.Name
            };
        }
    }
}
