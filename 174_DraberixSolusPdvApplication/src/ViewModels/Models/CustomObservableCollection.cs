/*
 * Writes each batch straight into the inner Items list, so ObservableCollection raises no per-item
 * events, then announces the batch once through OnRangeChanged.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    /// <summary>
    /// Observable collection that adds or removes a range of items with one Reset notification.
    /// </summary>
    public class CustomObservableCollection<T> : ObservableCollection<T>
    {
        public CustomObservableCollection()
        {
        }

        public CustomObservableCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
                Items.Add(item);
            // Runs even for an empty batch, so a call with no items still raises a Reset.
            OnRangeChanged();
        }

        public void RemoveRange(IEnumerable<T> items)
        {
            // Copying first lets callers pass this collection itself; each Remove deletes only the
            // first equal element and skips items not present.
            foreach (var item in new List<T>(items))
                Items.Remove(item);
            OnRangeChanged();
        }

        private void OnRangeChanged()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
