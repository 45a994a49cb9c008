/*
 * Holds one order check's data for binding in MvvmCross views: identifiers, status, opening and
 * closing times, values, items, payments, discount settings and display hints such as colors, icon
 * and visibility flags. Only OrderCheckCode, ConsumptionValue, IsBlocked, Description and the four
 * discount properties notify listeners when set; the rest are plain auto-properties, so a view
 * bound to them does not refresh when they change after binding.
 */
using System;
using System.Collections.Generic;
using MvvmCross.ViewModels;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels
{
    public class OrderCheckModel : MvxNotifyPropertyChanged, IOrderCheckResult
    {
        /// <summary>
        /// Backing fields for the properties that raise change notifications.
        /// </summary>
        private int _orderCheckCode;
        private bool _isBlocked;
        private double? _consumptionValue;
        private double _discountValue;
        private bool _discounApplied;
        private bool _discountTypePercent;
        private double _percentDiscountValue;
        private string _description;

        public int? CompanyId { get; set; }

        public Guid PointOfSaleId { get; set; }

        public Guid OrderCheckId { get; set; }

        public int OrderCheckCode
        {
            get { return _orderCheckCode; }
            set
            {
                // SetProperty notifies only when the value differs, but the RaisePropertyChanged
                // that follows fires regardless, so listeners hear of every assignment, even of an
                // unchanged value; the other notifying setters follow the same pattern.
                SetProperty(ref _orderCheckCode, value);
                RaisePropertyChanged(() => OrderCheckCode);
            }
        }

        public int? TableNumber { get; set; }

        public Status Status { get; set; }

        /// <summary>
        /// LimitValue, CouvertValue and ConsumptionValue are nullable, so null means no value was
        /// set, which is distinct from 0.
        /// </summary>
        public double? LimitValue { get; set; }

        public double? CouvertValue { get; set; }

        public double? ConsumptionValue
        {
            get { return _consumptionValue; }
            set
            {
                SetProperty(ref _consumptionValue, value);
                RaisePropertyChanged(() => ConsumptionValue);
            }
        }

        public bool IsBlocked
        {
            get { return _isBlocked; }
            set
            {
                SetProperty(ref _isBlocked, value);
                RaisePropertyChanged(() => IsBlocked);
            }
        }

        public int HeadCount { get; set; }

        public string CancellationJustification { get; set; }

        public DateTime? CancellationTime { get; set; }

        public DateTime MovementDate { get; set; }

        public DateTime OrderCheckOpeningTime { get; set; }

        public DateTime? OrderCheckClousingTime { get; set; }

        public DateTime? LastItemTime { get; set; }

        public string TimeOfStay { get; set; }

        public double TotalValue { get; set; }

        public double SubTotalValue { get; set; }

        /// <summary>
        /// Items and Payments are not initialised here and stay null until assigned.
        /// </summary>
        public List<OrderCheckItemModel> Items { get; set; }

        public List<OrderCheckPaymentModel> Payments { get; set; }

        public string LastOrderItemTime { get; set; }

        public string StatusColor { get; set; }

        public string BorderColor { get; set; }

        public string Icon { get; set; }

        public string Image { get; set; }

        public string PosDescription { get; set; }

        public bool HeadIsVisible { get; set; }

        public bool StatusVisible { get; set; }

        public bool TotalValueVisible { get; set; }

        public bool TimeIdleVisible { get; set; }

        public bool IsGroupCheck { get; set; }

        /// <summary>
        /// Historic and LimitReleased are set to false explicitly, which matches the default for
        /// bool.
        /// </summary>
        public bool Historic { get; set; } = false;

        public bool LimitReleased { get; set; } = false;

        public List<int> OrderCheckCodesLinked { get; set; }

        public string TablePassword { get; set; }

        public bool ContainsProductComposition { get; set; }

        public bool ResultOk { get; set; }

        public string CardId { get; set; }

        public bool LinkedCustomer { get; set; }

        public bool HideInOrderCheckMap { get; set; }

        //Propriedade para marcar no campo "Todos" aquelas comandas que estão no mapa.
        public bool VisibleInFilterAll { get; set; }

        public string Observation { get; set; }

        public string CustomerName { get; set; }

        public string Description
        {
            get { return _description; }
            set
            {
                SetProperty(ref _description, value);
                RaisePropertyChanged(() => Description);
            }
        }

        public string OrderRegisterDescription { get; set; }

        public double? OrderRegisterCouvertValue { get; set; }

        public double? OrderRegisterConsumptionValue { get; set; }

        public double DiscountValue
        {
            get { return _discountValue; }
            set
            {
                SetProperty(ref _discountValue, value);
                RaisePropertyChanged(() => DiscountValue);
                // The applied flag follows the amount: 5.0 sets DiscounApplied to true, while 0 or
                // a negative amount sets it to false. The DiscountValue notification goes out
                // before the flag changes, so a listener reacting to it still sees the old flag.
                DiscounApplied = value > 0;
            }
        }

        /// <summary>
        /// Setting only the percentage leaves DiscounApplied untouched; that flag changes only
        /// through its own setter or through DiscountValue.
        /// </summary>
        public double PercentDiscountValue
        {
            get { return _percentDiscountValue; }
            set
            {
                SetProperty(ref _percentDiscountValue, value);
                RaisePropertyChanged(() => PercentDiscountValue);
            }
        }

        public bool DiscounApplied
        {
            get { return _discounApplied; }
            set
            {
                SetProperty(ref _discounApplied, value);
                RaisePropertyChanged(() => DiscounApplied);
            }
        }

        /// <summary>
        /// DiscountTypePercent is a plain flag; nothing in this class converts between
        /// DiscountValue and PercentDiscountValue or keeps the two consistent.
        /// </summary>
        public bool DiscountTypePercent
        {
            get { return _discountTypePercent; }
            set
            {
                SetProperty(ref _discountTypePercent, value);
                RaisePropertyChanged(() => DiscountTypePercent);
            }
        }

        public List<OperationReasonPos> OperationReasons { get; set; }
        public bool IsPosOnlyOrderCheck { get; set; }
        public int NumPeople { get; set; }
    }

}
