/*
 * Reads single cells from a DataTable, by row and column or from its first row, and links two
 * tables with a named DataRelation. The generic overloads take the raw value from the matching
 * object overload and convert it with ConvertType.ConvertTo.
 */
using System.Data;

using Draberix.Framework.Core;

namespace Draberix.Framework.Data.Helpers
{
    public static class DataTableHelper
    {
        /// <summary>
        /// referenceKey is the parent column and foreignKey the child column, and the relation goes
        /// into childTable's parent relations, so childTable is expected to be foreignKey's table.
        /// Example: Clientes.Id and Pedidos.ClienteId give the name fk_Clientes_Pedidos, and a
        /// second call for the same two tables builds that same name again.
        /// </summary>
        public static void AddForeignKeyRelation(DataTable childTable, DataColumn referenceKey, DataColumn foreignKey)
        {
            /*
             * Começando através da tabela que guarda o valor a qual a chave estrangeira referencia.
             */
            childTable.ParentRelations.Add(new DataRelation("fk_" + referenceKey.Table.TableName + "_" + foreignKey.Table.TableName, referenceKey, foreignKey));
        }

        public static object GetRowCell(DataTable dataTable, int rowIndex, string columnName)
        {
            return dataTable.Rows[rowIndex][columnName];
        }

        public static object GetRowCell(DataTable dataTable, int rowIndex, int columnIndex)
        {
            return dataTable.Rows[rowIndex][columnIndex];
        }

        public static object GetRowCell(DataTable dataTable, int rowIndex, DataColumn column)
        {
            return dataTable.Rows[rowIndex][column];
        }


        /// <summary>
        /// A DBNull cell is passed to ConvertTo unchanged; what comes back for it depends on
        /// ConvertType.
        /// </summary>
        public static T GetRowCell<T>(DataTable dataTable, int rowIndex, string columnName)
        {
            return ConvertType.ConvertTo<T>(GetRowCell(dataTable, rowIndex, columnName));
        }

        public static T GetRowCell<T>(DataTable dataTable, int rowIndex, int columnIndex)
        {
            return ConvertType.ConvertTo<T>(GetRowCell(dataTable, rowIndex, columnIndex));
        }

        public static T GetRowCell<T>(DataTable dataTable, int rowIndex, DataColumn column)
        {
            return ConvertType.ConvertTo<T>(GetRowCell(dataTable, rowIndex, column));
        }


        /// <summary>
        /// Row zero only; an empty table throws IndexOutOfRangeException.
        /// </summary>
        public static object GetCell(DataTable dataTable, string columnName)
        {
            return dataTable.Rows[0][columnName];
        }

        public static object GetCell(DataTable dataTable, int columnIndex)
        {
            return dataTable.Rows[0][columnIndex];
        }

        public static object GetCell(DataTable dataTable, DataColumn column)
        {
            return dataTable.Rows[0][column];
        }


        public static T GetCell<T>(DataTable dataTable, string columnName)
        {
            return ConvertType.ConvertTo<T>(GetCell(dataTable, columnName));
        }

        public static T GetCell<T>(DataTable dataTable, int columnIndex)
        {
            return ConvertType.ConvertTo<T>(GetCell(dataTable, columnIndex));
        }

        public static T GetCell<T>(DataTable dataTable, DataColumn column)
        {
            return ConvertType.ConvertTo<T>(GetCell(dataTable, column));
        }
    }
}
