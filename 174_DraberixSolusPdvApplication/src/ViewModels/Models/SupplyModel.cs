/*
 * Records one supply movement tied to a cashier opening and point of sale, with company, amount,
 * movement and emission dates and operator.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class SupplyModel
    {
        public Guid Id { get; set; }
        public Guid CashierOpeningId { get; set; }
        public Guid PointOfSaleId { get; set; }
        public int CompanyId { get; set; }
        public double Value { get; set; }
        public DateTime MovementDate { get; set; }
        public DateTime EmissionDate { get; set; }
        public Guid OperatorId { get; set; }
    }
}
