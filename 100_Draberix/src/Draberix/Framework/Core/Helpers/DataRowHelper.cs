/*
 * Appends one row built from an object to a DataTable. A value whose type passes the
 * IsPrimitiveType check goes into the first column; for any other value, each property whose name
 * matches a column copies its value.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace Draberix.Framework.Core.Helpers
{
    public static class DataRowHelper
    {
        /// <summary>
        /// Call 
        /// DataTable dt = new DataTable();
        /// DataRowHelper.SetDataRow(dt, microSec);
        /// return dt;
        /// </summary>
        /// <param name="table"></param>
        /// <param name="obj"></param>
        public static void SetDataRow(DataTable table, object obj)
        {
            // A table with no columns is left untouched. A null obj throws at GetType.
            if (table.Columns.Count > 0)
            {
                Type objectType = obj.GetType();
                DataRow row = null;
                if (objectType.IsPrimitiveType())
                {
                    row = table.NewRow();

                    row[0] = obj;
                    table.Rows.Add(row);
                }
                else
                {

                    row = table.NewRow();

                    var properties = TypeDescriptor.GetProperties(objectType);
                    foreach (PropertyDescriptor property in properties)
                    {
                        // Properties with no column of the same name are skipped, and null values
                        // are stored as DBNull.Value.
                        if (row.Table.Columns.Contains(property.Name))
                        {
                            try
                            {
                                row[property.Name] = property.GetValue(obj) ?? DBNull.Value;
                            }
                            catch
                            {

                                // If the getter or the cell assignment throws, that cell gets
                                // DBNull instead of the whole row failing.
                                row[property.Name] = DBNull.Value;
                            }
                        }
                    }
                    // The row is added even when no property matched, so it keeps its column
                    // defaults.
                    table.Rows.Add(row);
                }
            }
        }
    }
}
