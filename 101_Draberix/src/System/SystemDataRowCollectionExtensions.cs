/*
 * Exposes the DataRowCollectionHelper reads as extension methods on DataRowCollection. They are
 * declared in namespace System, so they are in scope wherever that namespace is imported. Every
 * method forwards its arguments unchanged. The non-generic ones return dynamic, so whatever is
 * done with the result binds at run time against the cell's actual type, while the generic ones
 * return the converted T.
 */
using System.Data;

using Draberix.Framework.Data.Helpers;
using Draberix.Framework.Core;

namespace System
{
    public static class SystemDataRowCollectionExtensions
    {
        /// <summary>
        /// Example: rows.GetRowCell(0, "Total") + 1 is resolved at run time, so it works for an int
        /// cell but throws RuntimeBinderException when the cell is DBNull.
        /// </summary>
        public static dynamic GetRowCell(this DataRowCollection collection, int rowIndex, string columnName)
        {
            return DataRowCollectionHelper.GetRowCell(collection, rowIndex, columnName);
        }

        public static dynamic GetRowCell(this DataRowCollection collection, int rowIndex, int columnIndex)
        {
            return DataRowCollectionHelper.GetRowCell(collection, rowIndex, columnIndex);
        }

        public static dynamic GetRowCell(this DataRowCollection collection, int rowIndex, DataColumn column)
        {
            return DataRowCollectionHelper.GetRowCell(collection, rowIndex, column);
        }


        public static T GetRowCell<T>(this DataRowCollection collection, int rowIndex, string columnName)
        {
            return DataRowCollectionHelper.GetRowCell<T>(collection, rowIndex, columnName);
        }

        public static T GetRowCell<T>(this DataRowCollection collection, int rowIndex, int columnIndex)
        {
            return DataRowCollectionHelper.GetRowCell<T>(collection, rowIndex, columnIndex);
        }

        public static T GetRowCell<T>(this DataRowCollection collection, int rowIndex, DataColumn column)
        {
            return DataRowCollectionHelper.GetRowCell<T>(collection, rowIndex, column);
        }


        /// <summary>
        /// Called on a null collection, the extension still runs, and the helper throws
        /// NullReferenceException when it indexes it.
        /// </summary>
        public static dynamic GetCell(this DataRowCollection collection, string columnName)
        {
            return DataRowCollectionHelper.GetCell(collection, columnName);
        }

        public static dynamic GetCell(this DataRowCollection collection, int columnIndex)
        {
            return DataRowCollectionHelper.GetCell(collection, columnIndex);
        }

        public static dynamic GetCell(this DataRowCollection collection, DataColumn column)
        {
            return DataRowCollectionHelper.GetCell(collection, column);
        }


        /// <summary>
        /// Reads row zero, so an empty collection throws IndexOutOfRangeException before any
        /// conversion is tried.
        /// </summary>
        public static T GetCell<T>(this DataRowCollection collection, string columnName)
        {
            return DataRowCollectionHelper.GetCell<T>(collection, columnName);
        }

        public static T GetCell<T>(this DataRowCollection collection, int columnIndex)
        {
            return DataRowCollectionHelper.GetCell<T>(collection, columnIndex);
        }

        public static T GetCell<T>(this DataRowCollection collection, DataColumn column)
        {
            return DataRowCollectionHelper.GetCell<T>(collection, column);
        }
    }
}
