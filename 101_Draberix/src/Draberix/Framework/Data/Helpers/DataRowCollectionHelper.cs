/*
 * Reads single cells from a DataRowCollection, either at a given row or at the first row, with the
 * column addressed by name, position or DataColumn. The generic overloads fetch the raw cell
 * through the matching object overload and pass it to ConvertType.ConvertTo. Both paths therefore
 * use the same indexers and raise the same exceptions.
 */
using System.Data;

using Draberix.Framework.Core;

namespace Draberix.Framework.Data.Helpers
{
    public static class DataRowCollectionHelper
    {
        /// <summary>
        /// A rowIndex outside the collection throws IndexOutOfRangeException; an unknown columnName
        /// throws ArgumentException from the DataRow indexer.
        /// </summary>
        public static object GetRowCell(DataRowCollection collection, int rowIndex, string columnName)
        {
            return collection[rowIndex][columnName];
        }

        public static object GetRowCell(DataRowCollection collection, int rowIndex, int columnIndex)
        {
            return collection[rowIndex][columnIndex];
        }

        public static object GetRowCell(DataRowCollection collection, int rowIndex, DataColumn column)
        {
            return collection[rowIndex][column];
        }


        /// <summary>
        /// Conversion only happens after the lookup succeeds, and a DBNull cell is handed to
        /// ConvertTo as it is.
        /// </summary>
        public static T GetRowCell<T>(DataRowCollection collection, int rowIndex, string columnName)
        {
            return ConvertType.ConvertTo<T>(GetRowCell(collection, rowIndex, columnName));
        }

        public static T GetRowCell<T>(DataRowCollection collection, int rowIndex, int columnIndex)
        {
            return ConvertType.ConvertTo<T>(GetRowCell(collection, rowIndex, columnIndex));
        }

        public static T GetRowCell<T>(DataRowCollection collection, int rowIndex, DataColumn column)
        {
            return ConvertType.ConvertTo<T>(GetRowCell(collection, rowIndex, column));
        }


        /// <summary>
        /// Always row zero: an empty collection throws IndexOutOfRangeException here rather than
        /// returning null.
        /// </summary>
        public static object GetCell(DataRowCollection collection, string columnName)
        {
            return collection[0][columnName];
        }

        public static object GetCell(DataRowCollection collection, int columnIndex)
        {
            return collection[0][columnIndex];
        }

        public static object GetCell(DataRowCollection collection, DataColumn column)
        {
            return collection[0][column];
        }


        public static T GetCell<T>(DataRowCollection collection, string columnName)
        {
            return ConvertType.ConvertTo<T>(GetCell(collection, columnName));
        }

        public static T GetCell<T>(DataRowCollection collection, int columnIndex)
        {
            return ConvertType.ConvertTo<T>(GetCell(collection, columnIndex));
        }

        public static T GetCell<T>(DataRowCollection collection, DataColumn column)
        {
            return ConvertType.ConvertTo<T>(GetCell(collection, column));
        }
    }
}
