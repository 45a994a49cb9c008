/*
 * Records one operation event with company, point of sale, cashier opening and collaborator
 * identifiers, occurrence and movement dates, and the order checks or sale involved.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class OperationEventModel
    {
        public Guid Id { get; set; }
        public int CompanyId { get; set; }
        public Guid PointOfSaleId { get; set; }
        public int PointOfSaleCode { get; set; }
        public Guid CashierOpeningId { get; set; }
        public Guid CollaboratorId { get; set; }
        public string CollaboratorLogin { get; set; }
        public DateTime OccurrenceDate { get; set; }
        public DateTime MovementDate { get; set; }
        public IEnumerable<int> OrderCheckCodes { get; set; }
        /// <summary>
        /// These last four are nullable so an event can omit them; the Guid and DateTime fields
        /// above always hold a value, defaulting to Guid.Empty or DateTime.MinValue.
        /// </summary>
        public Guid? SaleId { get; set; }
        public int? SaleCode { get; set; }
        public bool? IsOrder { get; set; }
        public int? ItemIndex { get; set; }
        public string PermissionType { get; set; }
    }
}
