/*
 * Adds List-style helpers to IQueryable sources: filtering by a Predicate, testing for a match,
 * running an action on each element, and a binary search driven by a caller-supplied comparison.
 * FindAll, ForEach and ExistsBinary first copy the whole source into a list with ToList, so the
 * query runs in full and the work happens in memory. Exists instead hands a lambda that calls the
 * predicate to Any on the source itself. FindAll, Exists and ForEach throw ArgumentNullException
 * when their delegate is null.
 */
using System.Linq;

namespace System
{
    public static class QueryableExtension
    {
        public static System.Linq.IQueryable<T> FindAll<T>(this System.Linq.IQueryable<T> source, Predicate<T> match)
        {
            if (match != null)
            {
                // The result is a new in-memory list wrapped with AsQueryable, so further queries
                // on it no longer reach the original source's provider.
                return source.ToList().FindAll(t => match(t)).AsQueryable();
            }
            else
            {
                throw new ArgumentNullException("match", "Value cannot be null.");
            }
        }

        /// <summary>
        /// Found means any element that matches, a null or default value included.
        /// </summary>
        public static bool Exists<T>(this System.Linq.IQueryable<T> source, Predicate<T> match)
        {
            if (match != null)
            {
                return source.Any(t => match(t));
            }
            else
            {
                throw new ArgumentNullException("match", "Value cannot be null.");
            }
        }
                
        public static void ForEach<TSource>(this System.Linq.IQueryable<TSource> source, Action<TSource> action) where TSource : class
        {
            if (action != null)
            {
                // The action runs over a snapshot list, so it sees the elements as they were when
                // the source was enumerated.
                source.ToList().ForEach(t => action(t));
                
            }
            else
            {
                throw new ArgumentNullException("action", "Value cannot be null.");
            }
        }

        /// <summary>
        /// Binary search over the source in its current order, which must already be sorted
        /// consistently with Compare; Compare receives the key Compared and one element and returns
        /// zero on a match.
        /// </summary>
        public static bool ExistsBinary<T>(this System.Linq.IQueryable<T> source, int Compared, Func<int, T, int> Compare)
        {
            try
            {
                int Inicio;
                int Fim;
                int Comparacao;
                int Medio;

                // The source is materialised once so the middle element can be reached by index.
                var l = source.ToList();

                Inicio = 0;
                Fim = l.Count - 1;
                Comparacao = -1;
                Medio = 0;

                // An empty source returns false without calling Compare.
                if (l.Count > 0)
                {

                    while (Inicio <= Fim && Medio < l.Count)
                    {
                        Medio = (Inicio + Fim) / 2;

                        var obj2 = l[Medio];                        
                        
                        Comparacao = Compare(Compared, obj2);

                        if (Comparacao != 0)
                        {
                            // A positive result narrows the search to the lower half, so Compare
                            // must have the sign of element minus key; e.g. list 1,3,5,7 with key
                            // 5: middle 3 gives -2, the search moves to 5,7, middle 5 gives 0 and
                            // returns true.
                            if (Comparacao > -1)
                                Fim = Medio - 1;
                            else
                                Inicio = Medio + 1;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}
