/*
 * Carries a reduced view of an order check. Every property here has a counterpart with the same
 * name and type in OrderCheckModel, while items, payments, company, point of sale and every
 * timestamp except LastItemTime are left out. Nullable values such as TableNumber, LimitValue and
 * CouvertValue tell "not set" apart from zero.
 */
using Draberix.OrderCheck.Application.Enums;
using System;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.Model
{
    public class OrderCheckDto
    {
        public Guid OrderCheckId { get; set; }
        public int OrderCheckCode { get; set; }
        public int? TableNumber { get; set; }
        public Status Status { get; set; }
        public double? LimitValue { get; set; }
        public double? CouvertValue { get; set; }
        public double? ConsumptionValue { get; set; }
        public bool IsBlocked { get; set; }
        public int HeadCount { get; set; }
        public bool Historic { get; set; }
        public DateTime? LastItemTime { get; set; }
        public double TotalValue { get; set; }
        public double SubTotalValue { get; set; }
        public bool IsGroupCheck { get; set; }
        public bool LimitReleased { get; set; }

        /// <summary>
        /// Codes of other checks linked to this one; a List, so callers can add codes, and null
        /// until assigned.
        /// </summary>
        public List<int> OrderCheckCodesLinked { get; set; }
        public string TablePassword { get; set; }
        public bool ContainsProductComposition { get; set; }
        public string Observation { get; set; }
        public string PosDescription { get; set; }
        public string CustomerName { get; set; }
        public bool HideInOrderCheckMap { get; set; }
        public bool VisibleInFilterAll { get;  set; }
    }
}
