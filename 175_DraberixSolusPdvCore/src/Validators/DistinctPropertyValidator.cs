/*
 * Lazily yields the elements of a sequence whose key has not been seen yet, keeping only the first
 * element for each key, in source order.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public class DistinctPropertyValidator : IDistinctPropertyValidator
    {
        public IEnumerable<TSource> DistinctBy<TSource, TKey>(IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                // HashSet.Add returns false for a key it already holds, and keys are compared with
                // default equality. Every new enumeration starts with a fresh set.
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
    }
}
