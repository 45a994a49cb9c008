/*
 * Describes a payment form with its terms and group links. Only Terms raises change notifications;
 * the other properties are plain, so views bound to them do not refresh when they change.
 */
using System;
using System.Collections.Generic;
using MvvmCross.ViewModels;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class PaymentFormModel : MvxNotifyPropertyChanged
    {
        private IEnumerable<PaymentFormTermModel> _terms;
        
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public string PaymentTypeName { get; set; }

        public IEnumerable<PaymentFormTermModel> Terms
        {
            get => _terms;
            set
            {
                SetProperty(ref _terms, value);
                RaisePropertyChanged(() => Terms);
            }
        }

        public IEnumerable<PaymentFormGroupItem> Groups { get; set; }
        public bool? PostIncomeFinanceAccount { get; set; }
        public bool? PostExpenseFinanceAccount { get; set; }
    }

    /// <summary>
    /// Links a payment form to one group by id and keeps the group name alongside the id.
    /// </summary>
    public class PaymentFormGroupItem
    {
        public Guid? Id { get; set; }
        public Guid? PaymentFormGroupId { get; set; }
        public string PaymentFormGroupName { get; set; }
    }
}
