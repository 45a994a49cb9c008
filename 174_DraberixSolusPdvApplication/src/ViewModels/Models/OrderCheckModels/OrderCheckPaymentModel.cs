/*
 * Holds one payment against an order check: ids for the payment, its check and the payment form,
 * plus name, group, amount, change, discount, addition and time. There is no logic or validation,
 * and all amounts are plain doubles.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels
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

        public DateTime OrderCheckPaymentTime { get; set; }
    }
}
