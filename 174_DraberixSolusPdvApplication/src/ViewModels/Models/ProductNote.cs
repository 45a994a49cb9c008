/*
 * A bindable product note with ids, a required flag and three text values. Name, type and border
 * colour raise change notifications; the ids and IsRequired do not.
 */
using MvvmCross.ViewModels;
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ProductNote : MvxNotifyPropertyChanged
    {
        private string _productNoteType;
        private string _productNoteName;
        private string _borderColor;

        public Guid Id { get; set; }

        public Guid ProductNoteId { get; set; }

        public string ProductNoteName
        {
            get { return _productNoteName; }
            set
            {
                // SetProperty notifies only when the value differs, so reassigning the same name
                // raises nothing. Unlike the filter model, no second RaisePropertyChanged follows.
                SetProperty(ref _productNoteName, value);                                
            }
        }

        public bool IsRequired { get; set; }

        public string ProductNoteType
        {
            get { return _productNoteType; }
            set
            {
                SetProperty(ref _productNoteType, value);
            }
        }

        public string BorderColor
        {
            get { return _borderColor; }
            set
            {
                SetProperty(ref _borderColor, value);
            }
        }
    }
}
