using Draberix.Framework.Core.Helpers;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System
{
    /// <summary>
    /// Extension class for the IEnumerable class that adds 
    /// many more methods to it, to make usage of it easier in
    /// any type of application.
    /// </summary>
    public static class SystemEnumerableExtensions
    {
        /// <summary>
        /// Invokes a method per each time on the enumerable object.
        /// </summary>
        /// <typeparam name="T">Type of the enumerable object.</typeparam>
        /// <param name="action">Anonymous method to call each time on the object.</param>
        public static void ForEach<T>( this IEnumerable<T> sequence, Action<T> action )
        {
            // Extension methods are static calls, so a null sequence reaches the helper instead of
            // failing at the call site.
            EnumerableHelper.ForEach<T>( sequence, action );
        }
        /// <summary>
        /// Determines whether one object is displayed within a
        /// collection of such objects.
        /// </summary>
        /// <typeparam name="T">Type of the objects within the collection.</typeparam>
        /// <param name="obj">The object to check over the collection of objects.</param>
        public static bool ExistsIn<T>( this T obj, IEnumerable<T> collection )
        {
            // The receiver is the item and the collection is the argument: item.ExistsIn(list).
            return EnumerableHelper.ExistsIn<T>( obj, collection );
        }
        /// <summary>
        /// Indicates if an enumerable object is NULL or empty.
        /// </summary>
        /// <typeparam name="T">Type of the object within enumerable.</typeparam>
        public static bool IsNullOrEmpty<T>( this IEnumerable<T> obj )
        {
            // This can be called on a null reference without a NullReferenceException at the call
            // site, because extension methods are static calls.
            return EnumerableHelper.IsNullOrEmpty<T>( obj );
        }
        /// <summary>
        /// Converts the IEnumerable object into an ObservableCollection
        /// object.
        /// </summary>
        /// <typeparam name="T">Type of the elements inside the collection.</typeparam>
        /// <param name="source">Object to be converted into ObservableCollection.</param>
        public static ObservableCollection<T> ToObservableCollection<T>( this IEnumerable<T> source )
        {
            // The result is whatever the helper builds from source. It is not a live view of
            // source.
            return EnumerableHelper.ToObservableCollection<T>( source );
        }
    }
}
