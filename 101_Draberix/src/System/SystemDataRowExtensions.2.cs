/*
 * Adds GetCell extension methods to DataRow that forward to DataRowHelper, choosing the column by
 * name, index or DataColumn in object and generic T forms. All lookup and conversion rules live in
 * the helper.
 */
using Draberix.Framework.Data.Helpers;
using System.Data;

namespace System
{
    public static class SystemDataRowExtensions
    {

        public static object GetCell(this DataRow row, string columnName)
        {
            return DataRowHelper.GetCell(row, columnName);
        }

        public static object GetCell(this DataRow row, int columnIndex)
        {
            return DataRowHelper.GetCell(row, columnIndex);
        }

        public static object GetCell(this DataRow row, DataColumn column)
        {
            return DataRowHelper.GetCell(row, column);
        }

        /// <summary>
        /// Generic overloads leave the conversion to T to DataRowHelper.
        /// </summary>
        public static T GetCell<T>(this DataRow row, string columnName)
        {
            return DataRowHelper.GetCell<T>(row, columnName);
        }

        public static T GetCell<T>(this DataRow row, int columnIndex)
        {
            return DataRowHelper.GetCell<T>(row, columnIndex);
        }

        public static T GetCell<T>(this DataRow row, DataColumn column)
        {
            return DataRowHelper.GetCell<T>(row, column);
        }

    }
}
