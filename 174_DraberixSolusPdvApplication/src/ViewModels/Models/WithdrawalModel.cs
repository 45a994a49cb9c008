/*
 * Records one withdrawal with the same fields as a supply plus an observation: cashier opening,
 * point of sale, company, amount, dates and operator.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class WithdrawalModel
    {
        public Guid Id { get; set; }
        public Guid CashierOpeningId { get; set; }
        public Guid PointOfSaleId { get; set; }
        public int CompanyId { get; set; }
        public double Value { get; set; }
        public DateTime MovementDate { get; set; }
        public DateTime EmissionDate { get; set; }
        public string Observation { get; set; }
        public Guid OperatorId { get; set; }
    }
}
