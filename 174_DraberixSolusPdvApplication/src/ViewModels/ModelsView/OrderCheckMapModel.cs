/*
 * Holds the bindable state of one order check on the order-check map: code, status, blocked flag,
 * description, colours, total, head count, time of stay, time of the last item, group flag, and
 * flags that choose which details are shown. Each setter stores through MvvmCross SetProperty and
 * then raises a further explicit PropertyChanged, so every assignment notifies bound views, even
 * one with an unchanged value. All values are set from outside. Nothing here derives one property
 * from another, so whoever updates the status, total or times must also update the matching
 * colours and texts.
 */
using MvvmCross.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;

namespace Draberix.Solus.Pdv.Application.ViewModels.ModelsView
{
    public class OrderCheckMapModel : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// OrderCheckCode accepts any int; there is no range or uniqueness check here.
        /// </summary>
        private int _orderCheckCode;
        public int OrderCheckCode
        {
            get { return _orderCheckCode; }
            set
            {
                SetProperty(ref _orderCheckCode, value);
                RaisePropertyChanged(() => OrderCheckCode);
            }
        }

        private Models.OrderCheckModels.Status _status;
        public Models.OrderCheckModels.Status Status
        {
            get { return _status; }
            set
            {
                SetProperty(ref _status, value);
                RaisePropertyChanged(() => Status);
            }
        }

        private bool _isBlocked;
        public bool IsBlocked
        {
            get { return _isBlocked; }
            set
            {
                SetProperty(ref _isBlocked, value);
                RaisePropertyChanged(() => IsBlocked);
            }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                SetProperty(ref _description, value);
                RaisePropertyChanged(() => Description);
            }
        }

        /// <summary>
        /// StatusColor and BorderColor are stored as given. Nothing derives them from Status or
        /// IsBlocked, so a change of status or blocking needs a matching colour assignment.
        /// </summary>
        private string _statusColor;
        public string StatusColor
        {
            get { return _statusColor; }
            set
            {
                SetProperty(ref _statusColor, value);
                RaisePropertyChanged(() => StatusColor);
            }
        }

        private string _borderColor;

        public string BorderColor
        {
            get { return _borderColor; }
            set
            {
                SetProperty(ref _borderColor, value);
                RaisePropertyChanged(() => BorderColor);
            }
        }

        /// <summary>
        /// TotalValue is a stored display total and is not recomputed from any item list in this
        /// class.
        /// </summary>
        private double _totalValue;
        public double TotalValue
        {
            get { return _totalValue; }
            set
            {
                SetProperty(ref _totalValue, value);
                RaisePropertyChanged(() => TotalValue);
            }
        }
        private bool _headIsVisible;
        public bool HeadIsVisible
        {
            get { return _headIsVisible; }
            set
            {
                SetProperty(ref _headIsVisible, value);
                RaisePropertyChanged(() => HeadIsVisible);
            }
        }

        private bool _statusVisible;
        public bool StatusVisible
        {
            get { return _statusVisible; }
            set
            {
                SetProperty(ref _statusVisible, value);
                RaisePropertyChanged(() => HeadIsVisible);
            }
        }

        private bool _totalValueVisible;
        public bool TotalValueVisible
        {
            get { return _totalValueVisible; }
            set
            {
                SetProperty(ref _totalValueVisible, value);
                RaisePropertyChanged(() => HeadIsVisible);
            }
        }

        private bool _timeIdleVisible;
        public bool TimeIdleVisible
        {
            get { return _timeIdleVisible; }
            set
            {
                SetProperty(ref _timeIdleVisible, value);
                RaisePropertyChanged(() => HeadIsVisible);
            }
        }

        /// <summary>
        /// HeadCount is a plain int with no lower bound, so zero or negative values are kept as
        /// given.
        /// </summary>
        private int _headCount;
        public int HeadCount
        {
            get { return _headCount; }
            set
            {
                SetProperty(ref _headCount, value);
                RaisePropertyChanged(() => HeadCount);
            }
        }
        /// <summary>
        /// TimeOfStay is a preformatted string, not a TimeSpan, so the caller formats it and must
        /// refresh it as time passes. LastOrderItemTime works the same way.
        /// </summary>
        private string _timeOfStay;
        public string TimeOfStay
        {
            get { return _timeOfStay; }
            set
            {
                SetProperty(ref _timeOfStay, value);
                RaisePropertyChanged(() => TimeOfStay);
            }
        }

        private string _lastOrderItemTime;
        public string LastOrderItemTime
        {
            get { return _lastOrderItemTime; }
            set
            {
                SetProperty(ref _lastOrderItemTime, value);
                RaisePropertyChanged(() => LastOrderItemTime);
            }
        }

        /// <summary>
        /// IsGroupCheck is set independently of OrderCheckCode. Nothing here links a group check to
        /// other checks.
        /// </summary>
        private bool _isGroupCheck;
        public bool IsGroupCheck
        {
            get { return _isGroupCheck; }
            set
            {
                SetProperty(ref _isGroupCheck, value);
                RaisePropertyChanged(() => IsGroupCheck);
            }
        }

    }
}
