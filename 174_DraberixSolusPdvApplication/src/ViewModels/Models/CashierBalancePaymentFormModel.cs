/*
 * Represents one payment form during cashier balancing, pairing the value the system registered
 * with the value the operator reports.
 */
using MvvmCross.ViewModels;
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class CashierBalancePaymentFormModel : MvxNotifyPropertyChanged
    {
        public Guid Id { get; set; }
        public Guid PaymentFormId { get; set; }
        public string PaymentFormName { get; set; }
        /// <summary>
        /// RegisteredValue, like the other auto-properties, raises no change notification. Only
        /// ReportedValue, PaymentSelected and ReportedValueString notify bound views.
        /// </summary>
        public double RegisteredValue { get; set; }

        private double _reportedValue;
        public double ReportedValue
        {
            get
            {
                return _reportedValue;
            }
            set
            {
                SetProperty(ref _reportedValue, value);
            }
        }

        private bool _paymentSelected;
        public bool PaymentSelected
        {
            get
            {
                return _paymentSelected;
            }
            set
            {
                SetProperty(ref _paymentSelected, value);
            }
        }

        /// <summary>
        /// ReportedValueString is kept apart from ReportedValue. Nothing here parses the string
        /// into the double, so the caller must keep the two in step.
        /// </summary>
        private string _reportedValueString;
        public string ReportedValueString
        {
            get
            {
                return _reportedValueString;
            }
            set
            {
                SetProperty(ref _reportedValueString, value);
            }
        }
    }
}
