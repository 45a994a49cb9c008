using System;
using System.Collections.Generic;
using System.Linq;

namespace Draberix.Framework.Core.Helpers
{
    /// <summary>
    /// IEnumerableHelper Class
    /// </summary>
    public sealed class IEnumerableHelper
    {
        /// <summary>
        /// IEnumerableHelper constructor
        /// </summary>
        private IEnumerableHelper() { }

        /// <summary>
        /// FindAll
        /// </summary>
        public static IEnumerable<T> FindAll<T>(IEnumerable<T> source, Predicate<T> match)
        {
            // Only the predicate is checked; a null source fails inside ToList with the LINQ
            // argument error.
            if (match == null) throw new ArgumentNullException("match", "match cannot be null.");

            // The source is copied to a list first, so it is enumerated once and the result is a
            // new List that later changes to the source do not affect.
            return source.ToList().FindAll(t => match(t));
        }

        /// <summary>
        /// Exists
        /// </summary>
        public static bool Exists<T>(IEnumerable<T> source, Predicate<T> match)
        {
            if (match == null) throw new ArgumentNullException("match", "match cannot be null.");

            // Any element that satisfies the predicate counts as found, so a match equal to the
            // default value still counts as found.
            bool found = source.Any(t => match(t));

            return found;
        }

        /// <summary>
        /// ForEach
        /// </summary>
        public static void ForEach<TSource>(IEnumerable<TSource> source, Action<TSource> action)
        {
            if (action == null) throw new ArgumentNullException("action", "action cannot be null.");

            // The copy lets the action run over a snapshot, so the action may change the original
            // collection without breaking the loop.
            source.ToList().ForEach(t => action(t));
        }
    }
}
