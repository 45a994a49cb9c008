/*
 * Builds named collections of dynamic row objects from tabular data. AddQuery has the connection's
 * Fill load a DataSet, and AddDataSet takes a set's first table. Both end in AddDataTable, which
 * turns every row into a DynamicDataEntity. The resulting list is stored on the context under the
 * source name, beside an empty companion list for entities marked for removal. The connection also
 * backs CommandTimeout, so it has to be assigned before that property is touched.
 */
using System;
using System.Text;
using System.Dynamic;
using System.Data;

using Draberix.Framework.Core;
using Draberix.Framework.Core.Dynamic;

namespace Draberix.Framework.Data.Dynamic
{
    public class DynamicDataContext : DictionaryDynamicObject
    {
        private IBaseConnection connection;

        /// <summary>
        /// Both accessors go straight to the connection's DbCommand, so a null connection makes
        /// either one throw NullReferenceException.
        /// </summary>
        public int CommandTimeout
        {
            get
            {
                return this.connection.DbCommand.CommandTimeout;
            }
            set
            {
                this.connection.DbCommand.CommandTimeout = value;
            }
        }

        public IBaseConnection Connection
        {
            get
            {
                return this.connection;
            }
            set
            {
                this.connection = value;
            }
        }


        public DynamicDataContext(IBaseConnection iconnection)
        {
            this.connection = iconnection;
        }


        /// <summary>
        /// Método herdado que impede o programador faça alterações nesta classe em tempo de execução.
        /// </summary>
        public override bool TrySetMember(System.Dynamic.SetMemberBinder binder, dynamic value)
        {
            // Dynamic assignments such as context.Clientes = x end here and always throw; entity
            // lists are attached through SetMember calls instead, as AddDataTable does.
            throw new Microsoft.CSharp.RuntimeBinder.RuntimeBinderException("Não é possível adicionar novos membros do lado externo da classe em tempo de execução.");
        }

        public void AddObject(string sourceName, dynamic entity)
        {

        }

        public void DeleteObject(string sourceName, dynamic entity)
        {

        }

        public int SaveChanges()
        {

            return -1;
        }


        public void AddDataTable(string sourceName, DataTable dataTable)
        {
            try
            {
                DynamicDataEntityList entities = new DynamicDataEntityList();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    DataRow row = dataTable.Rows[i];
                    DataColumnCollection columnList = dataTable.Columns;

                    dynamic entity = new DynamicDataEntity();

                    string hash = string.Empty;
                    StringBuilder sb = new StringBuilder("=");

                    for (int j = 0; j < columnList.Count; j++)
                    {
                        DataColumn column = columnList[j];
                        // Each cell is copied under its column name, so the entity gets one member
                        // per column; a null database value arrives as DBNull.Value, not null.
                        object value = row[column.ColumnName];

                        // estrutura da entidade
                        entity.SetMember(column.ColumnName, value);
                    }

                    // hash da entidade
                    hash = sb.ToString();

                    // propriedade que contém a assinatura hash da entidade
                    entity.SetMember(this.GetType().Name + "_entity_hash", hash);

                    // carrego a entidade na lista do contexto
                    entities.Add(entity);
                }

                // Example: sourceName "Clientes" adds the member Clientes with one entity per row
                // and Clientes_deleted as a fresh empty list; a table with no rows still registers
                // both, the first one empty.
                this.SetMember(sourceName, entities);
                
                // registra a lista de entidades marcadas para remoção
                this.SetMember(sourceName + "_deleted", new DynamicDataEntityList());
            }
            catch (Exception ex)
            {

            }
        }

        public void AddDataSet(string sourceName, DataSet dataSet)
        {
            // Only the first table is used; a set with no tables throws IndexOutOfRangeException
            // here, outside AddDataTable's try block, so it reaches the caller.
            DataTable dataTable = dataSet.Tables[0];
            this.AddDataTable(sourceName, dataTable);
        }

        public void AddQuery(string sourceName, string query)
        {
            DataSet dataSet = new DataSet();
            // sourceName is handed to Fill as well, and whichever table ends up at index zero is
            // wrapped under that same name.
            this.connection.Fill(dataSet, sourceName, query);

            DataTable dataTable = dataSet.Tables[0];

            this.AddDataTable(sourceName, dataTable);
        }
    }
}
