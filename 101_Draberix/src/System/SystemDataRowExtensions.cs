/*
 * Adds GetCell to DataRow as extension methods in namespace System, each passing straight through
 * to DataRowHelper; the object overloads come back as dynamic, the generic ones as the converted
 * T.
 */
using System.Data;

using Draberix.Framework.Data.Helpers;
using Draberix.Framework.Core;

namespace System
{
    public static class SystemDataRowExtensions
    {
        /// <summary>
        /// Returning dynamic defers member and operator binding on the cell value to run time.
        /// </summary>
        public static dynamic GetCell(this DataRow row, string columnName)
        {
            return DataRowHelper.GetCell(row, columnName);
        }

        public static dynamic GetCell(this DataRow row, int columnIndex)
        {
            return DataRowHelper.GetCell(row, columnIndex);
        }

        public static dynamic GetCell(this DataRow row, DataColumn column)
        {
            return DataRowHelper.GetCell(row, column);
        }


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
