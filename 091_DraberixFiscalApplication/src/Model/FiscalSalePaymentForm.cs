/*
 * A payment on a sale, linked to a payment form through PaymentFormId, with a double Value.
 */
using System;

namespace Draberix.Fiscal.Application.Model
{
    public class FiscalSalePaymentForm
    {
        public Guid Id { get; set; }
        public Guid PaymentFormId { get; set; }
        public string Name { get; set; }
        public double Value { get; set; }
    }
}
