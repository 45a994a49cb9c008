/*
 * Exposes DataRowCollectionHelper's cell-reading methods as extension methods on
 * DataRowCollection. Every method forwards its arguments unchanged, so range checks, null handling
 * and type conversion all come from the helper. The overloads come in sets that pick the column by
 * name, by index or by DataColumn, each with an object and a generic T version.
 */
using Draberix.Framework.Data.Helpers;
using System.Data;

namespace System
{
    public static class SystemDataRowCollectionExtensions
    {
        /// <summary>
        /// GetRowCell takes an explicit row index; the GetCell group below takes none and leaves
        /// the row choice to the helper.
        /// </summary>
        public static object GetRowCell(this DataRowCollection collection, int rowIndex, string columnName)
        {
            return DataRowCollectionHelper.GetRowCell(collection, rowIndex, columnName);
        }

        public static object GetRowCell(this DataRowCollection collection, int rowIndex, int columnIndex)
        {
            return DataRowCollectionHelper.GetRowCell(collection, rowIndex, columnIndex);
        }

        public static object GetRowCell(this DataRowCollection collection, int rowIndex, DataColumn column)
        {
            return DataRowCollectionHelper.GetRowCell(collection, rowIndex, column);
        }

        /// <summary>
        /// Generic versions return the helper's typed result; how the cell value becomes T is
        /// decided there.
        /// </summary>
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
        /// No row index is passed here, so which row is read depends entirely on
        /// DataRowCollectionHelper.GetCell.
        /// </summary>
        public static object GetCell(this DataRowCollection collection, string columnName)
        {
            return DataRowCollectionHelper.GetCell(collection, columnName);
        }

        public static object GetCell(this DataRowCollection collection, int columnIndex)
        {
            return DataRowCollectionHelper.GetCell(collection, columnIndex);
        }

        public static object GetCell(this DataRowCollection collection, DataColumn column)
        {
            return DataRowCollectionHelper.GetCell(collection, column);
        }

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
