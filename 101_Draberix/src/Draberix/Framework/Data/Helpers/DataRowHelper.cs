/*
 * Reads one cell of a DataRow by column name, position or DataColumn; the generic overloads fetch
 * the value through the object overloads and hand it to ConvertType.ConvertTo.
 */
using System.Data;

using Draberix.Framework.Core;

namespace Draberix.Framework.Data.Helpers
{
    public static class DataRowHelper
    {
        public static object GetCell(DataRow row, string columnName)
        {
            return row[columnName];
        }

        public static object GetCell(DataRow row, int columnIndex)
        {
            return row[columnIndex];
        }

        /// <summary>
        /// The column must belong to this row's table; a null column throws ArgumentNullException.
        /// </summary>
        public static object GetCell(DataRow row, DataColumn column)
        {
            return row[column];
        }


        public static T GetCell<T>(DataRow row, string columnName)
        {
            return ConvertType.ConvertTo<T>(GetCell(row, columnName));
        }

        public static T GetCell<T>(DataRow row, int columnIndex)
        {
            return ConvertType.ConvertTo<T>(GetCell(row, columnIndex));
        }

        public static T GetCell<T>(DataRow row, DataColumn column)
        {
            return ConvertType.ConvertTo<T>(GetCell(row, column));
        }
    }
}
