/*
 * Adds a Distinct overload that takes a two-argument equality predicate and wraps it in a
 * PredicateEqualityComparer for the standard LINQ Distinct.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draberix.Solus
{
    public static class Generic
    {
        /// <summary>
        /// Retorna valores distintos de uma coleção. 
        /// </summary>
        public static IEnumerable<TSource> Distinct<TSource>(this IEnumerable<TSource> source, Func<TSource, TSource, bool> predicate)
        {
            return source.Distinct(new PredicateEqualityComparer<TSource>(predicate));
        }

    }
}
