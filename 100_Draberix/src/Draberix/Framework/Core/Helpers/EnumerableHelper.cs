/*
 * Small sequence helpers. ToObservableCollection copies items through ForEach, so it gets
 * ForEach's null checks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Draberix.Framework.Core.Helpers
{
    public class EnumerableHelper
    {
        public static void ForEach<T>(IEnumerable<T> sequence, System.Action<T> action)
        {
            // The single-string ArgumentNullException constructor takes the text as the parameter
            // name, not the message.
            if (sequence == null) throw new ArgumentNullException("The secuence is null!");
            if (action == null) throw new ArgumentNullException("The action is null!");

            foreach (var item in sequence) action(item);
        }
        public static bool ExistsIn<T>(T obj, IEnumerable<T> collection)
        {
            // Uses the default equality comparer, and a null collection throws.
            return collection.Contains(obj);
        }
        public static bool IsNullOrEmpty<T>(IEnumerable<T> obj)
        {
            // Count() walks the whole sequence unless the source exposes a count.
            return (obj == null || obj.Count() == 0);
        }
        public static ObservableCollection<T> ToObservableCollection<T>(IEnumerable<T> source)
        {
            ObservableCollection<T> obs = new ObservableCollection<T>();
            ForEach<T>(source, obs.Add);
            return obs;
        }
    }
}
