using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Draberix.Framework.Core.Helpers;

namespace System
{
    /// <summary>
    /// FindAll, Exists and ForEach here add to IEnumerable and IQueryable the equivalents of the
    /// List&amp;lt;T&amp;gt; methods, all delegating to IEnumerableHelper.
    /// </summary>
    public static class SystemIEnumerableExtensions
    {
        #region Búsqueda Secuencial

        /// <summary>
        /// Busca elementos en un rango de elementos
        /// </summary>
        /// <typeparam name="T">Tipo de datos del objeto</typeparam>
        /// <param name="source">Objeto lista donde se desea hacer la búsqueda</param>
        /// <param name="match">Predicado para determinar los elementos an buscar</param>
        /// <returns>IEnumerable con los elementos generados en la búsqueda</returns>
        public static IEnumerable<T> FindAll<T>(this IEnumerable<T> source, Predicate<T> match)
        {
            // List&lt;T&gt; has its own instance FindAll, which takes precedence over this
            // extension when the static type is List.
            return IEnumerableHelper.FindAll(source, match);
        }

        /// <summary>
        /// Determina si un elemento que coincida con las condiciones definidas en el predicado especificado està presente en el IQueryable
        /// </summary>
        /// <typeparam name="T">Tipo de datos de búsqueda de IQueryable</typeparam>
        /// <param name="source">Objeto IQueryable en donde se hará la operación Exists específica</param>
        /// <param name="match">Condición para comparar los elementos del objeto IQueryable source</param>
        /// <returns>Verdadero si un elemento que coincida con las condiciones se encuentra el IQueryable source. De lo contrario false</returns>
        public static bool Exists<T>(this IQueryable<T> source, Predicate<T> match)
        {
            // Taking a Predicate rather than an Expression means a query provider cannot translate
            // it, so whatever IEnumerableHelper does with source, the test itself runs in memory.
            return IEnumerableHelper.Exists(source, match);
        }
        #endregion

        #region Iteración

        /// <summary>
        /// Realiza una acción específica sobre cada elemento de una colección
        /// </summary>
        /// <typeparam name="TSource">Tipo de objeto genérico</typeparam>
        /// <param name="source">Objeto IQueryable al realizar la acción especificada</param>
        /// <param name="action">Acción que se realizará sobre cada elemento de la colección</param>
        public static void ForEach<TSource>(this IQueryable<TSource> source, Action<TSource> action)
        {
            // Calling this enumerates the query, so a database-backed IQueryable executes at this
            // point and every row is handed to the action.
            IEnumerableHelper.ForEach(source, action);
        }

        #endregion
    }
}
