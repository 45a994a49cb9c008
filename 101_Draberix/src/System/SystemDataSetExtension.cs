/*
 * Puts the DataSetHelper reads on DataSet as extension methods in namespace System, each
 * forwarding its arguments unchanged. Non-generic overloads return the cell as dynamic, so later
 * use of it binds at run time; generic ones return it converted to T by ConvertType.
 */
using System.Data;

using Draberix.Framework.Data.Helpers;
using Draberix.Framework.Core;

namespace System
{
    public static class SystemDataSetExtension
    {
        public static dynamic GetTableRowCell(this DataSet dataSet, int tableIndex, int rowIndex, string columnName)
        {
            return DataSetHelper.GetTableRowCell(dataSet, tableIndex, rowIndex, columnName);
        }

        /// <summary>
        /// An unknown tableName ends in NullReferenceException from the helper, because the table
        /// lookup yields null.
        /// </summary>
        public static dynamic GetTableRowCell(this DataSet dataSet, string tableName, int rowIndex, string columnName)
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
        /// Always table zero; rowIndex and columnName address a cell there.
        /// </summary>
        public static dynamic GetRowCell(this DataSet dataSet, int rowIndex, string columnName)
        {
            return DataSetHelper.GetRowCell(dataSet, rowIndex, columnName);
        }

        public static T GetRowCell<T>(this DataSet dataSet, int rowIndex, string columnName)
        {
            return DataSetHelper.GetRowCell<T>(dataSet, rowIndex, columnName);
        }


        /// <summary>
        /// Example: for a result holding one row whose first column is 5, ds.GetCell() returns that
        /// 5 as dynamic, ready for arithmetic or comparison without a cast.
        /// </summary>
        public static dynamic GetCell(this DataSet dataSet)
        {
            return DataSetHelper.GetCell(dataSet);
        }

        public static dynamic GetCell(this DataSet dataSet, string columnName)
        {
            return DataSetHelper.GetCell(dataSet, columnName);
        }

        public static dynamic GetCell(this DataSet dataSet, int columnIndex)
        {
            return DataSetHelper.GetCell(dataSet, columnIndex);
        }

        public static dynamic GetCell(this DataSet dataSet, DataColumn column)
        {
            return DataSetHelper.GetCell(dataSet, column);
        }


        /// <summary>
        /// Reads the same cell as GetCell() and converts it to T.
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
    }
}
