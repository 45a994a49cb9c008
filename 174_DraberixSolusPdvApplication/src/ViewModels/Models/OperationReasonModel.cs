using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    /// <summary>
    /// Operation reason of the company (GET /PosService/OperationReason): the general list the
    /// operator picks from.
    /// </summary>
    public class OperationReasonModel
    {
        public Guid OperationReasonId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool AllowStockMovement { get; set; }
        public Guid Id { get; set; }
        public int CompanyId { get; set; }
        public string CompanyName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedOn { get; set; }
        public string IntegrationId { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime? LastModifiedOn { get; set; }
    }
}
