/*
 * Describes one payment term attached to a payment form. Only PaymentTermName notifies bound views
 * when it changes; the two ids do not.
 */
using System;
using MvvmCross.ViewModels;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class PaymentFormTermModel : MvxNotifyPropertyChanged
    {
        private string _paymentTermName;
        
        public Guid? Id { get; set; }
        public Guid? PaymentTermId { get; set; }

        public string PaymentTermName
        {
            get => _paymentTermName;
            set
            {
                SetProperty(ref _paymentTermName, value);
                RaisePropertyChanged(() => PaymentTermName);
            }
        }
    }
}
