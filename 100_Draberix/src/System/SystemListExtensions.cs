using Draberix.Framework.Core;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace System
{
    /// <summary>
    /// Extension class for the System.Collections.Generic.List
    /// class that adds many more methods to it and leaves it
    /// ready to use in any type of application.
    /// </summary>
    public static class SystemListExtensions
    {
        /// <summary>
        /// Converts the specified list to a datatable object.
        /// </summary>
        /// <typeparam name="T">Type of the object used within the list.</typeparam>
        /// <param name="source">List with the detail for the table.</param>
        public static DataTable ToDataTable<T>( this IList<T> source )
        {
            // Column and row construction for T is left entirely to ConvertType.ToDataTable.
            return ConvertType.ToDataTable<T>( source );
        }
        /// <summary>
        /// Converts the specified IDataReader to a list with the
        /// specified type.
        /// </summary>
        /// <typeparam name="T">Type of the object to be set as the return type.</typeparam>
        /// <param name="dataReader">Data reader used as the data source.</param>
        public static List<T> ToList<T>( this IDataReader dataReader ) where T : class,new()
        {
            // T must be a reference type with a public parameterless constructor, so the helper
            // can create one instance per row.
            return ConvertType.ToList<T>( dataReader );
        }
        /// <summary>
        /// Converts the specified datatable to a list with the specified 
        /// type objects.
        /// </summary>
        /// <typeparam name="T">Type of the object to be set as the return type.</typeparam>
        /// <param name="table">Data table used as the data source.</param>
        public static List<T> ToList<T>( this DataTable table ) where T : class,new()
        {
            // Same constraint as the IDataReader overload: one new T per table row.
            return ConvertType.ToList<T>( table );
        }
    }
}
