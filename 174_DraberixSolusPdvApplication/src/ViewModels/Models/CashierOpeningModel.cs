/*
 * Describes a cashier opening: its status, opening value, movement date, operator and whether
 * balancing is required. Only OpeningDateTime notifies bound views, and it does so on every
 * assignment, even an unchanged one.
 */
using MvvmCross.ViewModels;
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class CashierOpeningModel : MvxNotifyPropertyChanged
    {
        public enum CashierStatus
        {
            Open, Close
        }
        public Guid Id { get; set; }
        /// <summary>
        /// CompanyId is nullable here while CashierBalancingRequestModel uses a plain int, so a
        /// null value must be handled before one is copied into the other.
        /// </summary>
        public int? CompanyId { get; set; }
        public Guid PointOfSaleId { get; set; }
        public CashierStatus Status { get; set; }
        public double Value { get; set; }
        public DateTime MovementDate { get; set; }
        public Guid OperatorId { get; set; }

        public bool CashierBalancingRequired { get; set; }

        private DateTime _oOpeningDateTime;
        public DateTime OpeningDateTime
        {
            get
            {
                return _oOpeningDateTime;
            }
            set
            {
                SetProperty(ref _oOpeningDateTime, value);
                RaisePropertyChanged(() => OpeningDateTime);
            }
        }
    }
}
