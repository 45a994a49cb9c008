/*
 * Reads single cells from a DataSet. A cell can come from any table by index or name, from the
 * first table by row, or from the first table's first row. The generic overloads read the raw
 * value through an object overload and convert it with ConvertType.ConvertTo. HasItems tells
 * whether the first-row overloads will find a row, since they index row zero without testing.
 */
using System.Data;

using Draberix.Framework.Core;

namespace Draberix.Framework.Data.Helpers
{
    public static class DataSetHelper
    {
        /// <summary>
        /// True when the set holds a first table with at least one row, the table the other
        /// helpers here read by default.
        /// </summary>
        public static bool HasItems(DataSet dataSet)
        {
            return dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0;
        }

        public static object GetTableRowCell(DataSet dataSet, int tableIndex, int rowIndex, string columnName)
        {
            return dataSet.Tables[tableIndex].Rows[rowIndex][columnName];
        }

        /// <summary>
        /// DataTableCollection returns null for an unknown name, so a missing table shows up as
        /// NullReferenceException on Rows rather than as an index error.
        /// </summary>
        public static object GetTableRowCell(DataSet dataSet, string tableName, int rowIndex, string columnName)
        {
            return dataSet.Tables[tableName].Rows[rowIndex][columnName];
        }

        public static T GetTableRowCell<T>(DataSet dataSet, int tableIndex, int rowIndex, string columnName)
        {
            return ConvertType.ConvertTo<T>(GetTableRowCell(dataSet, tableIndex, rowIndex, columnName));
        }

        public static T GetTableRowCell<T>(DataSet dataSet, string tableName, int rowIndex, string columnName)
        {
            return ConvertType.ConvertTo<T>(GetTableRowCell(dataSet, tableName, rowIndex, columnName));
        }


        /// <summary>
        /// Fixed to table zero, the same cell GetTableRowCell(dataSet, 0, rowIndex, columnName)
        /// returns.
        /// </summary>
        public static object GetRowCell(DataSet dataSet, int rowIndex, string columnName)
        {
            return dataSet.Tables[0].Rows[rowIndex][columnName];
        }

        public static T GetRowCell<T>(DataSet dataSet, int rowIndex, string columnName)
        {
            return ConvertType.ConvertTo<T>(GetRowCell(dataSet, rowIndex, columnName));
        }


        /// <summary>
        /// First column of the first row of the first table; for a result of one row and one column
        /// this is its only value.
        /// </summary>
        public static object GetCell(DataSet dataSet)
        {
            return dataSet.Tables[0].Rows[0][0];
        }

        public static object GetCell(DataSet dataSet, string columnName)
        {
            return dataSet.Tables[0].Rows[0][columnName];
        }

        public static object GetCell(DataSet dataSet, int columnIndex)
        {
            return dataSet.Tables[0].Rows[0][columnIndex];
        }

        public static object GetCell(DataSet dataSet, DataColumn column)
        {
            return dataSet.Tables[0].Rows[0][column];
        }


        /// <summary>
        /// Goes through the int overload with 0, so it reaches the same cell as GetCell(dataSet).
        /// </summary>
        public static T GetCell<T>(DataSet dataSet)
        {
            return ConvertType.ConvertTo<T>(GetCell(dataSet, 0));
        }

        public static T GetCell<T>(DataSet dataSet, string columnName)
        {
            return ConvertType.ConvertTo<T>(GetCell(dataSet, columnName));
        }

        public static T GetCell<T>(DataSet dataSet, int columnIndex)
        {
            return ConvertType.ConvertTo<T>(GetCell(dataSet, columnIndex));
        }

        public static T GetCell<T>(DataSet dataSet, DataColumn column)
        {
            return ConvertType.ConvertTo<T>(GetCell(dataSet, column));
        }
    }
}
