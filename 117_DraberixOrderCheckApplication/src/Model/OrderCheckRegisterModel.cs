/*
 * Holds register settings for order checks: StartNumber and EndNumber bounds, default limit,
 * couvert and consumption values, audit fields and active state. Nearly every property is
 * nullable, so a partly filled object states only what it sets. HideInOrderCheckMap is the
 * exception and reads false when omitted.
 */
using System;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.Model
{
    public class OrderCheckRegisterModel
    {
        public bool? IsGroupCheck { get; set; }
        public double? ConsumptionValue { get; set; }
        public double? CouvertValue { get; set; }
        public double? LimitValue { get; set; }
        public int? EndNumber { get; set; }
        public int? StartNumber { get; set; }
        public string CompanyName { get; set; }
        public int? CompanyId { get; set; }
        public string IntegrationId { get; set; }
        public DateTime? CreatedOn { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime? LastModifiedOn { get; set; }
        public string CreatedBy { get; set; }
        public Guid? Id { get; set; }
        public string OrderCheckType { get; set; }
        public bool? IsActive { get; set; }
        public string PosDescription { get; set; }
        /// <summary>
        /// Individual codes marked inactive; an IEnumerable that starts null.
        /// </summary>
        public IEnumerable<int> InactiveCodes { get; set; }
        public bool HideInOrderCheckMap { get; set; }
    }
}
