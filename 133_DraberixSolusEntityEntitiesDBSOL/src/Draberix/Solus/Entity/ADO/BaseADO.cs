/*
 * Wraps one database connection, command and reader so callers can run SQL statements or load
 * query results into lists of objects. A derived class must create the connection, command and
 * adapter; the base only stores server, database and credentials and builds a connection string
 * from them. Each call opens the connection, runs its command and closes it again, so between
 * calls the connection is normally closed. Query rows are copied by reflection into new objects
 * whose property names match result columns, and the filled list is returned as an in-memory
 * queryable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Draberix.Solus.Entity.Properties;

namespace Draberix.Solus.Entity.ADO
{
    public class BaseADO
        : IDisposable
    {
        /// <summary>
        /// Set by derived constructors; apart from the null check on the connection in the query
        /// method, the base methods use these without checking.
        /// </summary>
        protected DataAdapter dataAdapter;
        protected DbCommand dbCommand;
        protected DbConnection dbConnection;
        /// <summary>
        /// Shared across queries: reset to null before each query and then set to that query's
        /// reader.
        /// </summary>
        protected DbDataReader dataReader;
        private string database = string.Empty;
        private string user = string.Empty;
        private string password = string.Empty;
        private string server = string.Empty;
        private OdbcType connectionType = OdbcType.SqlServer;

        #region "Propriedades"

        /// <summary>
        /// Empty unless all four of server, database, user and password are non-empty. A server
        /// starting with "(W)", in any case, selects integrated Windows security: the three
        /// characters are removed from Server itself before the string is built, so a later read
        /// sees the bare name.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                if (!string.IsNullOrEmpty(Server) && !string.IsNullOrEmpty(Database) && !string.IsNullOrEmpty(User) && !string.IsNullOrEmpty(Password))
                {
                    if (Server.ToUpper().StartsWith("(W)"))
                    {
                        Server = Server.Remove(0, 3);
                        return string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True", Server, Database);
                    }
                    else
                    {
                        return String.Format(
                            "packet size=4096;user id={0};password={1};data source={2};persist security info=false;initial catalog={3}",
                            User, Password, Server, Database);
                    }
                }
                else
                    return "";
            }
        }

        /// <summary>
        /// Server and database must be non-empty. Only an exactly empty user or password is swapped
        /// for the built-in default; a null one is kept, which makes ConnectionString return an
        /// empty string.
        /// </summary>
        public BaseADO(string database, string server, string user = "", string password = "")
        {
            if (string.IsNullOrEmpty(server))
                throw new ArgumentNullException("server", "Value cannot be null or empty");

            if (string.IsNullOrEmpty(database))
                throw new ArgumentNullException("database", "Value cannot be null or empty");
 
            this.Database = database;
            this.Server = server;
            this.User = (user == string.Empty) ? "draberix" : user;
            this.Password = (password == string.Empty) ? "PASSWORD_PLACEHOLDER" : password;
        }

        public int ConnectionTimeout
        {
            get { return dbConnection.ConnectionTimeout; }
        }

        public string Database
        {
            get { return database; }
            set { database = value; }
        }

        public string User
        {
            get { return user; }
            set { user = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string Server
        {
            get { return server; }
            set { server = value; }
        }

        public ConnectionState State
        {
            get { return dbConnection.State; }
        }

        public OdbcType ConnectionType
        {
            get { return connectionType; }
            set { connectionType = value; }
        }
        #endregion "Propriedades"
        
        public void ChangeDatabase(string databaseName)
        {
            this.dbConnection.ChangeDatabase(databaseName);
        }

        public void Open()
        {
            if (this.dbConnection.State != ConnectionState.Open)
            {
                this.dbConnection.Open();
                this.dbConnection.Close();
            }
        }

        public void Close()
        {
            if (this.dbConnection.State == ConnectionState.Open)
            {
                this.dbConnection.Close();
            }
        }

        /// <summary>
        /// Opens the connection itself and closes it in finally, even when the command throws, so
        /// the connection should be closed before the call.
        /// </summary>
        public int ExecuteNonQuery(string cmdText)
        {
            var rowsAffected = 0;
           
            dbCommand.CommandText = cmdText;

            // Short timeouts are raised, for example the usual 30 seconds becomes 1200, while 700
            // is left unchanged.
            if (dbCommand.CommandTimeout < 600)
                dbCommand.CommandTimeout = 1200;

            this.dbConnection.Open();
            try
            {
                rowsAffected = this.dbCommand.ExecuteNonQuery();
            }
            finally
            {
                this.dbConnection.Close();
            }

            return rowsAffected;
        }
       
        /// <summary>
        /// Runs the given query, or selects every row from the table named like T, and builds one
        /// new T per row. It only runs when a connection exists and is closed; otherwise, or on any
        /// failure, it returns an empty queryable.
        /// </summary>
        public IQueryable<T> CreateQueryableObject<T>(string queryString = null) where T : class, new()
        {
            IQueryable<T> list;
            try
            {
                if (dbConnection != null)
                {
                    if (dbConnection.State == ConnectionState.Closed)
                    {
                        var obj = new T();
                        Type type = obj.GetType();
                        PropertyInfo[] objectPropertyInfos = type.GetProperties();

                        dataReader = null;
                        dbCommand.CommandTimeout = 1200;
                        
                        try
                        {
                            dbConnection.Open();

                            if (!string.IsNullOrEmpty(queryString))
                                dbCommand.CommandText = queryString;
                            else
                                dbCommand.CommandText = "select * from " + type.Name;

                            dataReader = dbCommand.ExecuteReader();                                                        

                            IList<T> dynamicList = new List<T>();
                            // The reader's schema table gives one row per result column, whose
                            // ColumnName is collected for matching.
                            DataTable schemaTable = dataReader.GetSchemaTable();

                            var colunas = new List<string>();
                            for (int i = 0; i < schemaTable.Rows.Count; i++)
                                colunas.Add(schemaTable.Rows[i]["ColumnName"].ToString());

                            // Only properties whose name equals a column name exactly, with case
                            // counting, are filled; other properties keep their defaults.
                            var validColumns = objectPropertyInfos.AsQueryable().FindAll(pro => colunas.Exists(c => (c == pro.Name)));
                            var validPropertyInfos = validColumns.ToArray();

                            var validtop = validPropertyInfos.Length;
                            while (dataReader.Read())
                            {
                                var dynType = new T();

                                // Lets a Windows Forms UI keep processing messages while long
                                // results are read, when the global flag is set.
                                if(Globals.ExecuteDoEvents)
                                    Application.DoEvents();

                                for (int i = 0; i < validtop; i++)
                                {
                                    object value = null;
                                    PropertyInfo pInfo = validPropertyInfos[i];
                                    
                                    try
                                    {
                                        value = dataReader[pInfo.Name];
                                    }
                                    catch
                                    {
                                        // A column that cannot be read is skipped and the property
                                        // keeps its default.
                                        continue;
                                    }

                                    // Database nulls leave the property at its default value.
                                    if (value == DBNull.Value)
                                        continue;

                                    if (value is string)
                                        value = ((string)value).Trim();

                                    // A short column value becomes an int before assignment, so
                                    // int properties can receive smallint columns.
                                    if (value is short)
                                        value = Convert.ToInt32(value);

                                    pInfo.SetValue(dynType, value, null);
                                }
                                dynamicList.Add(dynType);
                            }

                            list = dynamicList.AsQueryable();
                        }
                        catch (Exception ex)
                        {
                            // The failure is logged with the command text; the rethrown exception
                            // is then caught by the outer catch, so the caller receives an empty
                            // list.
                            Globals.Log.Save("Exceção gerada ao realizar a consulta = " + dbCommand.CommandText, ex);
                            throw ex;
                        }
                        finally
                        {
                            // Closes the connection whether or not reading succeeded.
                            this.Close();
                        }
                    }
                    else
                        list = new List<T>().AsQueryable();
                }
                else
                    list = new List<T>().AsQueryable();
            }
            catch
            {
                list = new List<T>().AsQueryable();
            }
            
            return list;
        }
        
        /// <summary>
        /// Disposes the connection and clears the stored credentials and names, so ConnectionString
        /// then returns an empty string.
        /// </summary>
        public void Dispose()
        {
            this.dbConnection.Dispose();

            this.database = string.Empty;
            this.user = string.Empty;
            this.password = string.Empty;
            this.server = string.Empty;
        }
        
    }

    /// <summary>
    /// SQL Server form that creates a SqlConnection, SqlCommand and SqlDataAdapter sharing one
    /// connection.
    /// </summary>
    internal sealed class SqlADO
        : BaseADO
    {
        public SqlADO(string database, string server, string user, string password)
            : base(database, server, user, password)
        {
            this.ConnectionType = Entity.OdbcType.SqlServer;
            // The connection string is read once here, so later changes to Server, User or
            // Password do not reach this connection.
            dbConnection = new SqlConnection(this.ConnectionString);
            dbCommand = new SqlCommand("", dbConnection as SqlConnection);
            dataAdapter = new SqlDataAdapter(dbCommand as SqlCommand);
            dataReader = null;
        }


    }
}
