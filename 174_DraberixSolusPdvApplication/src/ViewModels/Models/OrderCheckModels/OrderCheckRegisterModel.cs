/*
 * Describes a register of order checks with its number range, nullable couvert, consumption and
 * limit values, company, audit fields and a list of inactive codes, as plain properties with no
 * logic.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels
{
    public class OrderCheckRegisterModel
    {
        public bool IsGroupCheck { get; set; }

        public double? ConsumptionValue { get; set; }

        public double? CouvertValue { get; set; }

        public double? LimitValue { get; set; }

        /// <summary>
        /// Nothing here checks that StartNumber is not above EndNumber, or that InactiveCodes fall
        /// inside that range.
        /// </summary>
        public int EndNumber { get; set; }

        public int StartNumber { get; set; }

        public string CompanyName { get; set; }

        public int CompanyId { get; set; }

        public string IntegrationId { get; set; }

        public DateTime CreatedOn { get; set; }

        public string LastModifiedBy { get; set; }

        public DateTime? LastModifiedOn { get; set; }

        public string CreatedBy { get; set; }

        public Guid Id { get; set; }

        public string OrderCheckType { get; set; }

        public bool IsActive { get; set; }

        public string PosDescription { get; set; }

        public IEnumerable<int> InactiveCodes { get; set; }

        public bool HideInOrderCheckMap { get; set; }
    }
}
