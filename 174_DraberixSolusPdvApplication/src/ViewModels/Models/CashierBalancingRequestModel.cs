/*
 * Carries a cashier balancing request: the company, cashier opening, point of sale, operator,
 * movement and closing dates, and movement type, plus the value reported for each payment form.
 * IsCustomerCreditBalancing flags customer-credit balancing. CashierBalancingPaymentForm holds one
 * reported value per payment form.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class CashierBalancingRequestModel
    {
        public Guid Id { get; set; }
        public int CompanyId { get; set; }
        public Guid CashierOpeningId { get; set; }
        public Guid PointOfSaleId { get; set; }
        public Guid OperatorId { get; set; }
        public DateTime MovementDate { get; set; }
        public DateTime ClosingDate { get; set; }
        public IEnumerable<CashierBalancingPaymentForm> PaymentForms { get; set; }
        public Guid MovementTypeId { get; set; }
        public bool IsCustomerCreditBalancing { get; set; }
    }

    public class CashierBalancingPaymentForm
    {
        public Guid Id { get; set; }
        public Guid PaymentFormId { get; set; }
        public double ReportedValue { get; set; }
    }
}
