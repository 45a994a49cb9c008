/*
 * Generic contract that returns a sequence of TSource, built from a source sequence and a selector
 * that yields a TKey per element.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public interface IDistinctPropertyValidator
    {
        IEnumerable<TSource> DistinctBy<TSource, TKey>(IEnumerable<TSource> source, Func<TSource, TKey> keySelector);
    }
}
