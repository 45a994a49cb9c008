/*
 * Adds a Distinct overload that dedupes a sequence by a caller's pairwise predicate, wrapped in an
 * equality comparer, and declares the enmTipoSeparacaoProducao enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LayoutImpressao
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
        Func<T, T, bool> predicate;

        public PredicateEqualityComparer(Func<T, T, bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool Equals(T x, T y)
        {
            // Nulls are settled here, so the predicate never receives one: two nulls match, and
            // null against non-null does not.
            if (x == null)
            {
                return y == null;
            }
            else if (y == null)
            {
                return false;
            }

            return predicate(x, y);
        }

        public override int GetHashCode(T obj)
        {
            // A constant hash puts every item in one bucket, so Distinct checks each item against
            // every kept item through Equals.
            return 0;
        }
    }

    public enum enmTipoSeparacaoProducao
    {
        NENHUM,
        GENERO,
        GRUPO
    };
}
