/*
 * A bindable filter entry with an index, a display name and a border colour string, each raising
 * change notifications through the MvvmCross base class.
 */
using MvvmCross.ViewModels;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels
{
    public class OrderCheckFilterModel : MvxNotifyPropertyChanged
    {
        private int _filterIndex;
        private string _filterName;
        private string _filterBorderColor;

        public int FilterIndex
        {
            get { return _filterIndex; }
            set
            {
                // SetProperty stores the value and notifies only when it differs. The
                // RaisePropertyChanged after it notifies again unconditionally, so bound views
                // hear of every assignment, and hear twice when the value actually changes.
                SetProperty(ref _filterIndex, value);
                RaisePropertyChanged(() => FilterIndex);
            }
        }

        public string FilterName
        {
            get { return _filterName; }
            set
            {
                // Same double notification as FilterIndex: once from SetProperty on a change, then
                // always once more.
                SetProperty(ref _filterName, value);
                RaisePropertyChanged(() => FilterName);
            }
        }

        public string FilterBorderColor
        {
            get { return _filterBorderColor; }
            set
            {
                // Same double notification pattern, so assigning an unchanged colour still
                // notifies once.
                SetProperty(ref _filterBorderColor, value);
                RaisePropertyChanged(() => FilterBorderColor);
            }
        }
    }
}
