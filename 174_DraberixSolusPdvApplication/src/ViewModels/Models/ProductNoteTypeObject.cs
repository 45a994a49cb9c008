/*
 * Pairs a note type with a bindable colour. Setting Color notifies through SetProperty on a change
 * and then once more unconditionally, while ProductNoteType raises nothing.
 */
using MvvmCross.ViewModels;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ProductNoteTypeObject : MvxNotifyPropertyChanged
    {
        private string _color;
        public ProductNoteType ProductNoteType { get; set; }
        public string Color { get {
                return _color;
            } set {
                SetProperty(ref _color, value);
                RaisePropertyChanged(() => Color);
            }
        }
    }
}
