/*
 * Adds DataTable extension methods that forward to DataTableHelper. GetRowCell reads a cell at a
 * given row index, GetCell omits the row index, and each picks the column by name, index or
 * DataColumn in object and generic T forms. Nothing is checked or converted here, so out-of-range
 * indices, missing columns and type conversion behave as the helper defines.
 */
using Draberix.Framework.Data.Helpers;
using System.Data;

namespace System
{
    public static class SystemDataTableExtensions
    {
        public static object GetRowCell(this DataTable dataTable, int rowIndex, string columnName)
        {
            return DataTableHelper.GetRowCell(dataTable, rowIndex, columnName);
        }

        public static object GetRowCell(this DataTable dataTable, int rowIndex, int columnIndex)
        {
            return DataTableHelper.GetRowCell(dataTable, rowIndex, columnIndex);
        }

        public static object GetRowCell(this DataTable dataTable, int rowIndex, DataColumn column)
        {
            return DataTableHelper.GetRowCell(dataTable, rowIndex, column);
        }

        /// <summary>
        /// Conversion of the cell value to T happens in DataTableHelper.
        /// </summary>
        public static T GetRowCell<T>(this DataTable dataTable, int rowIndex, string columnName)
        {
            return DataTableHelper.GetRowCell<T>(dataTable, rowIndex, columnName);
        }

        public static T GetRowCell<T>(this DataTable dataTable, int rowIndex, int columnIndex)
        {
            return DataTableHelper.GetRowCell<T>(dataTable, rowIndex, columnIndex);
        }

        public static T GetRowCell<T>(this DataTable dataTable, int rowIndex, DataColumn column)
        {
            return DataTableHelper.GetRowCell<T>(dataTable, rowIndex, column);
        }

        /// <summary>
        /// No row index is passed; DataTableHelper decides which row is read.
        /// </summary>
        public static object GetCell(this DataTable dataTable, string columnName)
        {
            return DataTableHelper.GetCell(dataTable, columnName);
        }

        public static object GetCell(this DataTable dataTable, int columnIndex)
        {
            return DataTableHelper.GetCell(dataTable, columnIndex);
        }

        public static object GetCell(this DataTable dataTable, DataColumn column)
        {
            return DataTableHelper.GetCell(dataTable, column);
        }

        public static T GetCell<T>(this DataTable dataTable, string columnName)
        {
            return DataTableHelper.GetCell<T>(dataTable, columnName);
        }

        public static T GetCell<T>(this DataTable dataTable, int columnIndex)
        {
            return DataTableHelper.GetCell<T>(dataTable, columnIndex);
        }

        public static T GetCell<T>(this DataTable dataTable, DataColumn column)
        {
            return DataTableHelper.GetCell<T>(dataTable, column);
        }
    }
}
