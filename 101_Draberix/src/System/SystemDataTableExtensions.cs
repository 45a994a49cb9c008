/*
 * Gives DataTable the DataTableHelper cell reads as extension methods in namespace System, each
 * forwarding its arguments unchanged. Non-generic overloads return dynamic, so later use of the
 * value binds at run time; generic ones return ConvertType's result as T.
 */
using System.Data;

using Draberix.Framework.Data.Helpers;
using Draberix.Framework.Core;

namespace System
{
    public static class SystemDataTableExtensions
    {
        /// <summary>
        /// A rowIndex past Rows.Count - 1 throws IndexOutOfRangeException; an unknown columnName
        /// throws ArgumentException.
        /// </summary>
        public static dynamic GetRowCell(this DataTable dataTable, int rowIndex, string columnName)
        {
            return DataTableHelper.GetRowCell(dataTable, rowIndex, columnName);
        }

        public static dynamic GetRowCell(this DataTable dataTable, int rowIndex, int columnIndex)
        {
            return DataTableHelper.GetRowCell(dataTable, rowIndex, columnIndex);
        }

        public static dynamic GetRowCell(this DataTable dataTable, int rowIndex, DataColumn column)
        {
            return DataTableHelper.GetRowCell(dataTable, rowIndex, column);
        }


        /// <summary>
        /// The lookup runs first, so an indexing error is thrown before any conversion is tried.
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
        /// First row only: for a table with no rows this throws IndexOutOfRangeException.
        /// </summary>
        public static dynamic GetCell(this DataTable dataTable, string columnName)
        {
            return DataTableHelper.GetCell(dataTable, columnName);
        }

        public static dynamic GetCell(this DataTable dataTable, int columnIndex)
        {
            return DataTableHelper.GetCell(dataTable, columnIndex);
        }

        public static dynamic GetCell(this DataTable dataTable, DataColumn column)
        {
            return DataTableHelper.GetCell(dataTable, column);
        }


        /// <summary>
        /// Example: table.GetCell&lt;int&gt;("Id") reads row zero's Id and hands that value to
        /// ConvertType.ConvertTo&lt;int&gt; for the result.
        /// </summary>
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
