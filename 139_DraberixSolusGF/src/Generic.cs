/*
 * Adds a Distinct overload that drops items a caller's predicate calls equal, by wrapping the
 * predicate in PredicateEqualityComparer for LINQ's Distinct.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace Draberix.Solus.GF
{
    public static class Generic
    {
        public static IEnumerable<TSource> Distinct<TSource>(this IEnumerable<TSource> source, Func<TSource, TSource, bool> predicate)
        {
                return source.Distinct(new PredicateEqualityComparer<TSource>(predicate));
             
        }
    }
    public class PredicateEqualityComparer<T> : EqualityComparer<T>
    {
        private Func<T, T, bool> predicate;
        public PredicateEqualityComparer(Func<T, T, bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool Equals(T x, T y)
        {
            // Two nulls count as equal, and the predicate never receives null.
            if (x == null)
                return y == null;

            if (y == null)
                return false;

            return predicate(x, y);
        }

        public override int GetHashCode(T obj)
        {
            // A constant hash sends every comparison on to Equals, so the predicate alone decides.
            return 0;
        }
    }
}
