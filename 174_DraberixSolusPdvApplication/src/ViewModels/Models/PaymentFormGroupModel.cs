/*
 * Provides a bindable payment form group whose properties raise change notifications for views.
 * Every setter follows the same two-step pattern, and Clone builds a separate copy of all five
 * values.
 */
using System;
using MvvmCross.ViewModels;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class PaymentFormGroupModel : MvxNotifyPropertyChanged, ICloneable
    {
        private Guid? _id;
        private string _name;
        private bool? _allowTef;
        private bool _isSemParar = false;
        private bool _allowStone = false;

        public Guid? Id
        {
            get { return _id; }
            set
            {
                // SetProperty stores the value and raises PropertyChanged only when the value
                // differs. The RaisePropertyChanged call after it raises again regardless, so
                // views hear of every assignment, and hear twice when the value really changed.
                // The other setters repeat this pattern.
                SetProperty(ref _id, value);
                RaisePropertyChanged(() => Id);
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                SetProperty(ref _name, value);
                RaisePropertyChanged(() => Name);
            }
        }

        public bool? AllowTef
        {
            get { return _allowTef; }
            set
            {
                SetProperty(ref _allowTef, value);
                RaisePropertyChanged(() => AllowTef);
            }
        }

        public bool IsSemParar
        {
            get
            {
                return _isSemParar;
            }
            set
            {
                SetProperty(ref _isSemParar, value);
                RaisePropertyChanged(() => IsSemParar);
            }
        }

        public bool AllowStone
        {
            get { return _allowStone; }
            set
            {
                SetProperty(ref _allowStone, value);
                RaisePropertyChanged(() => AllowStone);
            }
        }

        /// <summary>
        /// Makes a new object copying Name, AllowTef, Id, IsSemParar and AllowStone.
        /// </summary>
        public object Clone()
        {
            // Every copied member is a string, a Guid? or a bool, so the copy shares no mutable
            // state with the source. Callers receive an object and must cast it.
            return new PaymentFormGroupModel
            {
                Name = Name,
                AllowTef = AllowTef,
                Id = Id,
                IsSemParar = IsSemParar,
                AllowStone = AllowStone
            };
        }
    }
}
