using System;
using System.Collections.Generic;

namespace Draberix.Solus
{
    /// <summary>
    /// Comparer of Generic.Distinct (128 Generic.cs, built in this project): two items are equal
    /// when the predicate says so; nulls equal only each other.
    /// </summary>
    public class PredicateEqualityComparer<T> : EqualityComparer<T>
    {
        Func<T, T, bool> predicate;

        public PredicateEqualityComparer(Func<T, T, bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool Equals(T x, T y)
        {
            if (x == null)
                return y == null;
            if (y == null)
                return false;
            return predicate(x, y);
        }

        public override int GetHashCode(T obj)
        {
            return 0;
        }
    }
}
