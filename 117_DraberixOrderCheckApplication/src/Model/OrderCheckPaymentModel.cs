/*
 * Records one payment on an order check: payment form and group name, paid value, change,
 * discount, addition and payment time. OrderCheckId defaults to Guid.Empty if never set.
 */
using System;

namespace Draberix.OrderCheck.Application.Model
{
    public class OrderCheckPaymentModel
    {
        public Guid OrderCheckPaymentModelId { get; set; }
        public Guid OrderCheckId { get; set; }
        public Guid PaymentFormId { get; set; }
        public string Name { get; set; }
        public double Value { get; set; }
        public double ChangeValue { get; set; }
        public string PaymentGroupName { get; set; }
        public double DiscountValue { get; set; }
        public double AdditionValue { get; set; }
        public DateTime OrderCheckPaymentTime { get;  set; }
    }
}
