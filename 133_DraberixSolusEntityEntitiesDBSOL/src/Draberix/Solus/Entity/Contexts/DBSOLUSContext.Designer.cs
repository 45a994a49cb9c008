using System;
using System.Data;
using System.Linq;
using Draberix.Solus.Entity.ADO;
using Draberix.Solus.Entity.Entries;
using Draberix.Solus.Entity.Interfaces;

namespace Draberix.Solus.Entity.Contexts
{
    /// <summary>
    /// Database connection class with built-in database commands.
    /// </summary>
    public sealed class DBSOLUSContext : IDisposable
    {
        #region Private Members
        private BaseADO connectionDO;
        private DBSOLUSEntityObjects tables;

        #endregion

        #region Properties

        /// <summary>
        /// Provides quick access to entity table data.
        /// </summary>
        public DBSOLUSEntityObjects Tables
        {
            get { return this.tables; }
        }

        /// <summary>
        /// Gets or sets whether or not the system refreshes forms when executing database commands.
        /// </summary>
        public bool ExecuteDoEvents
        {
            get { return Globals.ExecuteDoEvents; }
            set { Globals.ExecuteDoEvents = value; }
        }

        /// <summary>
        /// Gets the connection type used in this connection.
        /// </summary>
        public OdbcType ConnectionType { get { return this.connectionDO.ConnectionType; } }

        /// <summary>
        /// Gets the connection string used to connect to the database.
        /// </summary>
        public string ConnectionString { get { return this.connectionDO.ConnectionString; } }

        /// <summary>
        /// Gets the time (in seconds) to wait while trying to establish a connection before terminating the attempt and generating an error.
        /// </summary>
        public int ConnectionTimeout { get { return this.connectionDO.ConnectionTimeout; } }

        /// <summary>
        /// Gets the name of the current database or database to be used after a connection is opened.
        /// </summary>
        public string Database { get { return this.connectionDO.Database; } }

        /// <summary>
        /// Gets the current state of the connection.
        /// </summary>
        public ConnectionState State { get { return this.connectionDO.State; } }
        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DBSOLUSContext()
        {
            tables = new DBSOLUSEntityObjects(connectionDO);
        }

        /// <summary>
        /// Constructor overload to allow quick connections to databases from anywhere in code
        /// </summary>
        /// <param name="driver">Database type: SqlServer, Interbase, Oracle, OleDB, ODBC, Access, Postgre, MySql</param>
        /// <param name="server">Name of the database server</param>
        /// <param name="database">Name of the database</param>
        /// <param name="user">Database username</param>
        /// <param name="password">Database password</param>
        public DBSOLUSContext(string driver, string server, string database, string user = "", string password = "")
        {
            try 
            {
                OdbcType? conType = Enum.Parse(typeof(OdbcType), driver, true) as OdbcType?;
                if(conType != null)
                switch(conType)
                {
                    case OdbcType.SqlServer:
                        connectionDO = new SqlADO(database, server, user, password);
                        break;
                    case OdbcType.Access:
                    case OdbcType.Interbase:
                    case OdbcType.MySql:
                    case OdbcType.Odbc:
                    case OdbcType.OleDb:
                    case OdbcType.Oracle:
                    case OdbcType.Postgre:
                        {
                            throw new ArgumentException("ADO Not implemented.");
                        }
                }
                
                connectionDO.Open();
                tables = new DBSOLUSEntityObjects(connectionDO);
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Changes the current database for an open connection.
        /// </summary>
        /// <param name="databaseName">The name of the database to use in place of the current database. This name cannot contain a quotation mark character (").</param>
        public void ChangeDatabase(string databaseName)
        {
            this.connectionDO.ChangeDatabase(databaseName);
        }

        /// <summary>
        /// Executes a SQL statement against the database and returns the number of rows affected.
        /// </summary>
        /// <returns>The number of rows affected.</returns>
        public int ExecuteNonQuery(string cmdText)
        {
            return this.connectionDO.ExecuteNonQuery(cmdText);
        }
        
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.connectionDO.Dispose();
        }

        /// <summary>
        /// Refreshes the tables property and pulls from database any manual or inserted changes that have occurred after the context was initialized.
        /// </summary>
        public void Refresh()
        {
            tables = new DBSOLUSEntityObjects(this.connectionDO);
        }
        
        /// <summary>
        /// Allows users to quickly query the database without going through the trouble of developing a new DataClasses Object. This method returns a generic object that implements IEnumerable&lt;T&gt;, IQueryable&lt;T&gt;, IEnumerable, and IQueryable.
        /// </summary>
        /// <typeparam name="T">Generic Entity Object</typeparam>
        /// <param name="queryString">SQL query text</param>
        /// <returns>IQueryable Objects</returns>
        public IQueryable<T> CreateQueryableObject<T>(string queryString)
           where T : class, new()
        {
            return connectionDO.CreateQueryableObject<T>(queryString);
        }
        #endregion
    }
}
