/*
 * Extends DataSet with cell-reading shortcuts that pass every argument to DataSetHelper, where the
 * lookup and conversion rules are defined. The methods narrow the target step by step.
 * GetTableRowCell names a table by index or name, plus a row and a column; GetRowCell drops the
 * table, GetCell drops the row too, and its parameterless form drops the column. HasItems forwards
 * to the helper as well.
 */
using Draberix.Framework.Data.Helpers;
using System.Data;

namespace System
{
    public static class SystemDataSetExtension
    {
        public static object GetTableRowCell(this DataSet dataSet, int tableIndex, int rowIndex, string columnName)
        {
            return DataSetHelper.GetTableRowCell(dataSet, tableIndex, rowIndex, columnName);
        }

        /// <summary>
        /// Picks the table by name instead of by position; the row index and column name pass
        /// through as given.
        /// </summary>
        public static object GetTableRowCell(this DataSet dataSet, string tableName, int rowIndex, string columnName)
        {
            return DataSetHelper.GetTableRowCell(dataSet, tableName, rowIndex, columnName);
        }

        public static T GetTableRowCell<T>(this DataSet dataSet, int tableIndex, int rowIndex, string columnName)
        {
            return DataSetHelper.GetTableRowCell<T>(dataSet, tableIndex, rowIndex, columnName);
        }

        public static T GetTableRowCell<T>(this DataSet dataSet, string tableName, int rowIndex, string columnName)
        {
            return DataSetHelper.GetTableRowCell<T>(dataSet, tableName, rowIndex, columnName);
        }

        /// <summary>
        /// No table argument, so the table read is decided by DataSetHelper.
        /// </summary>
        public static object GetRowCell(this DataSet dataSet, int rowIndex, string columnName)
        {
            return DataSetHelper.GetRowCell(dataSet, rowIndex, columnName);
        }

        public static T GetRowCell<T>(this DataSet dataSet, int rowIndex, string columnName)
        {
            return DataSetHelper.GetRowCell<T>(dataSet, rowIndex, columnName);
        }

        /// <summary>
        /// Takes no table, row or column, so the cell returned is chosen wholly by DataSetHelper.
        /// </summary>
        public static object GetCell(this DataSet dataSet)
        {
            return DataSetHelper.GetCell(dataSet);
        }

        public static object GetCell(this DataSet dataSet, string columnName)
        {
            return DataSetHelper.GetCell(dataSet, columnName);
        }

        public static object GetCell(this DataSet dataSet, int columnIndex)
        {
            return DataSetHelper.GetCell(dataSet, columnIndex);
        }

        public static object GetCell(this DataSet dataSet, DataColumn column)
        {
            return DataSetHelper.GetCell(dataSet, column);
        }

        /// <summary>
        /// Same lookup as the object form; the conversion to T happens in the helper.
        /// </summary>
        public static T GetCell<T>(this DataSet dataSet)
        {
            return DataSetHelper.GetCell<T>(dataSet);
        }

        public static T GetCell<T>(this DataSet dataSet, string columnName)
        {
            return DataSetHelper.GetCell<T>(dataSet, columnName);
        }

        public static T GetCell<T>(this DataSet dataSet, int columnIndex)
        {
            return DataSetHelper.GetCell<T>(dataSet, columnIndex);
        }

        public static T GetCell<T>(this DataSet dataSet, DataColumn column)
        {
            return DataSetHelper.GetCell<T>(dataSet, column);
        }

        public static bool HasItems(this DataSet dataSet)
        {
            return DataSetHelper.HasItems(dataSet);
        }
    }
}
