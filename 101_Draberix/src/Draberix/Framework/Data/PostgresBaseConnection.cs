/*
 * Implements IBaseConnection on PostgreSQL through Npgsql. It builds a connection string from
 * server, port, user, password and database name, then creates an NpgsqlConnection and a default
 * NpgsqlCommand bound to it. Query helpers fill DataSets and DataTables through a new
 * NpgsqlDataAdapter. Existence checks query pg_catalog and information_schema, GetNextID computes
 * max plus one, and ExecuteFunction calls stored functions. Query paths record their text in
 * lastSqlExecuted before running, in lastSqlSucceded after success and in lastSqlError on failure.
 * Each Try variant calls its counterpart and turns any exception into 0, false, null or the local
 * clock time.
 */
namespace Draberix.Framework.Data
{
    #region References .NET
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.Objects;
    using System.Text;
    using System.Linq;

    using Npgsql;
    using NpgsqlTypes;
    #endregion

    [Serializable()]
    public partial class PostgresBaseConnection : BaseConnection, IBaseConnection
    {
        #region Variables
        const DbConnectionProvider DRIVER = DbConnectionProvider.Postgre;
        /// <summary>
        /// A new adapter is created on every Fill call, so this field only ever holds the adapter
        /// of the most recent Fill.
        /// </summary>
        NpgsqlDataAdapter dbNpgsqlDataAdapter;
        /// <summary>
        /// These five fields are set only through InitDbVars and are read by ConnectionString and
        /// the read-only properties below.
        /// </summary>
        private string _databaseName;
        private string _userName;
        private string _serverName;
        private string _userPassword;
        private string _serverPort;
        #endregion

        #region Constructors
        public PostgresBaseConnection(DbConnection dbConnection) 
        {
            // The fields are all set to empty strings, so ConnectionString and the name properties
            // do not describe the passed connection. ExistsTable falls back to the connection's
            // own Database in this case.
            this.InitDbVars("", "", "", "", "");
            this.dbConnection = dbConnection;
            this.dbCommand = new NpgsqlCommand();
            // The cast requires an NpgsqlConnection; any other DbConnection type throws
            // InvalidCastException here.
            this.dbCommand.Connection = (NpgsqlConnection)this.dbConnection;
        }

        public PostgresBaseConnection() {
            // The shorter constructors all go through Init and pass an empty string for every part
            // they do not take.
            this.Init("", "", "", "", "");
        }

        public PostgresBaseConnection(string databaseServerName) {
            this.Init(databaseServerName, "", "", "", "");
        }

        public PostgresBaseConnection(string databaseServerName, string databaseName) {
            this.Init(databaseServerName, databaseName, "", "", "");
        }
        
        public PostgresBaseConnection(string databaseServerName, string databaseName, 
            string databaseUserName) {
            this.Init(databaseServerName, databaseName, databaseUserName, "", "");
        }

        public PostgresBaseConnection(string databaseServerName, string databaseName,
            string databaseUserName, string databaseUserPassword) {
            this.Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, "");
        }

        public PostgresBaseConnection(string databaseServerName, string databaseName, 
            string databaseUserName, string databaseUserPassword, string databasePort) {
            this.Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
        }
        #endregion

        //--------------- INIT PROPERTIES ---------------
        #region Init Properties
        public string DatabaseName {
            get { return this._databaseName; }
        }

        public string UserName {
            get { return this._userName; }
        }

        public string ServerName {
            get { return this._serverName; }
        }

        public string UserPassword {
            get { return this._userPassword; }
        }

        public string ServerPort {
            get { return this._serverPort; }
        }
        #endregion

        //--------------- IBaseConnection PROPERTIES ---------------
        #region IBaseConnection interface Properties

        public DbConnectionProvider Provider
        {
            get { return DbConnectionProvider.Postgre; }
        }

        public DbConnection DbConnection
        {
            get { return this.dbConnection; }
            set { this.dbConnection = value; }
        }

        /// <summary>
        /// This is the command DatabaseCommand reads and writes. DatabaseCommand's constructor and
        /// Clear replace it, and so does ExecuteFunction.
        /// </summary>
        public DbCommand DbCommand
        {
            get { return this.dbCommand; }
            set { this.dbCommand = value; }
        }

        /// <summary>
        /// These three fields trace the most recent SQL. Executed is written before a run, Succeded
        /// after success and Error on failure, so after a failure Executed and Error normally hold
        /// the same text.
        /// </summary>
        public string LastSqlSucceded
        {
            get { return this.lastSqlSucceded; }
            set { this.lastSqlSucceded = value; }
        }
        
        public string LastSqlExecuted
        {
            get { return this.lastSqlExecuted; }
            set { this.lastSqlExecuted = value; }
        }

        public string LastSqlError
        {
            get { return this.lastSqlError; }
            set { this.lastSqlError = value; }
        }

        /// <summary>
        /// Stores the value only in commandTimeout. It is separate from DbCommand.CommandTimeout,
        /// which DatabaseCommand reads and writes.
        /// </summary>
        public int CommandTimeout
        {
            get { return this.commandTimeout; }
            set { this.commandTimeout = value; }
        }

        public bool CanExecWindowsFormEvents
        {
            get { return this.canExecWindowsFormEvents; }
            set { this.canExecWindowsFormEvents = value; }
        }
        #endregion

        //--------------- CONNECTION METHODS ---------------
        #region Connection Properties

        public string ConnectionString
        {
            get
            {
                // The string is rebuilt from the fields on every read. Server "S", port "5432",
                // user "U", password "P" and database "D" give "Server=S; Port=5432; User Id=U;
                // Password=P; Database=D; ".
                return string.Format("Server={0}; Port={1}; User Id={2}; Password={3}; Database={4}; ",
                   this.ServerName, this.ServerPort, this.UserName, this.UserPassword, this.DatabaseName);
            }
        }

        public DateTime GetDateTimeServer() {
            string strSql = "SELECT CURRENT_TIMESTAMP;";
            // A separate command is used so the shared dbCommand and its settings stay untouched.
            NpgsqlCommand cmdToGetDateTime = new NpgsqlCommand(strSql, (NpgsqlConnection)this.dbConnection);
            NpgsqlDataReader conInfExecReader = null;
            // The local clock time is the result if the query returns no rows.
            DateTime DateTimeServer = DateTime.Now;
            try
            {
                // If Open throws, the catch block still writes strSql to lastSqlError, while
                // lastSqlExecuted keeps its previous value.
                this.Open();
                this.lastSqlExecuted = strSql;
                conInfExecReader = cmdToGetDateTime.ExecuteReader();
                this.lastSqlSucceded = strSql;
                if (conInfExecReader.HasRows)
                {
                    conInfExecReader.Read();
                    DateTimeServer = conInfExecReader.GetDateTime(0);
                }
            }
            catch (Exception exc)
            {
                lastSqlError = strSql;
                throw exc;
            }
            finally
            {
                this.Close();
            }
            return DateTimeServer;
        }

        public DateTime TryGetDateTimeServer() {
            try
            {
                return GetDateTimeServer();
            }
            catch
            {
                // Any failure yields the local clock time, which the caller cannot tell apart from
                // a server time.
                return DateTime.Now;
            }
        }

        public int CreateDatabase(string databaseName) {
            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException("databaseName cannot be null or empty." + databaseName);
            }

            // The name goes into the statement unquoted, so PostgreSQL folds it to lower case as
            // it does for any unquoted identifier.
            string strSql = "create database " + databaseName;
            return this.ExecuteNonQuery(strSql);
        }

        public int TryCreateDatabase(string databaseName) {
            try
            {
                return CreateDatabase(databaseName);
            }
            catch
            {
                // A failure returns 0, the same value the call can return on success, so 0 does
                // not signal an error on its own.
                return 0;
            }
        }

        public int CreateView(string name, string query) {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name cannot be null or empty." + name);
            }
            if (string.IsNullOrEmpty(query))
            {
                throw new ArgumentNullException("query cannot be null or empty." + query);
            }
            // Both name and query are inserted verbatim; the query text must be a complete SELECT
            // for the statement to be valid.
            string strSql = "create view " + name + " as " + query;
            return this.ExecuteNonQuery(strSql);
        }

        public int TryCreateView(string name, string query) {
            try
            {
                return CreateView(name, query);
            }
            catch
            {
                return 0;
            }
        }

        public void Open() {
            base.Open();
        }

        public void Close() {
            base.Close();
        }

        public int ExecuteNonQuery(string cmdText)
        {
            // An empty or null text is rejected before the base ExecuteNonQuery runs.
            if (string.IsNullOrEmpty(cmdText))
            {
                throw new ArgumentNullException("cmdText cannot be null or empty." + cmdText);
            }
            return base.ExecuteNonQuery(cmdText);
        }

        public int TryExecuteNonQuery(string cmdText) {
            try
            {
                return this.ExecuteNonQuery(cmdText);
            }
            catch
            {
                // A result of 0 can mean either a failure or a statement that affected no rows.
                return 0;
            }
        }

        public List<T> GetListData<T>(string queryText) where T : class, new()
        {
            if (string.IsNullOrEmpty(queryText))
            {
                throw new ArgumentNullException("queryText cannot be null or empty." + queryText);
            }

            List<T> obj = null;
            try
            {
                // The same trace pattern as Fill, but the exception is rethrown with a bare throw.
                this.lastSqlExecuted = queryText;
                obj = base.GetListData<T>(queryText);
                this.lastSqlSucceded = queryText;
            }
            catch
            {
                this.lastSqlError = queryText;
                throw;
            }
            return obj;
        }

        public List<T> TryGetListData<T>(string queryText) where T : class, new() {
            List<T> obj = null;
            try
            {
                return this.GetListData<T>(queryText);
            }
            catch
            {
                // On any failure the result is null, never an empty list.
                return obj;
            }
        }

        public DataSet GetDataSet(string sql) {
            // Every call returns a new DataSet. With no table name given, the adapter names the
            // table "Table".
            DataSet ds = new DataSet();
            this.Fill(ds, sql);
            return ds;
        }

        public DataSet GetDataSet(string tableName, string sql) {
            DataSet ds = new DataSet();
            this.Fill(ds, tableName, sql);
            return ds;
        }
        
        public DataSet GetDataSet(string sql, int startRecord, int maxRecords) {
            DataSet ds = new DataSet();
            // The paging overloads skip startRecord rows and keep up to maxRecords; startRecord 20
            // with maxRecords 10 keeps result rows 21 through 30.
            this.Fill(ds, sql, startRecord, maxRecords);
            return ds;
        }

        public DataSet GetDataSet(string tableName, string sql, int startRecord, int maxRecords) {
            DataSet ds = new DataSet();
            this.Fill(ds, tableName, sql, startRecord, maxRecords);
            return ds;
        }

        public DataTable GetDataTable(string sql) {
            DataTable dt = new DataTable();
            this.Fill(dt, sql);
            return dt;
        }

        public DataTable GetDataTable(string sql, int startRecord, int maxRecords) {
            DataTable dt = new DataTable();
            this.Fill(dt, sql, startRecord, maxRecords);
            return dt;
        }

        public DataSet TryGetDataSet(string sql) {
            try
            {
                return GetDataSet(sql);
            }
            catch {
                // Any exception, including an empty sql, yields null.
                return null;
            }
        }

        public DataSet TryGetDataSet(string tableName, string sql) {
            try
            {
                return GetDataSet(tableName, sql);
            }
            catch {
                return null;
            }
        }

        public DataSet TryGetDataSet(string sql, int startRecord, int maxRecords) {
            try
            {
                return GetDataSet(sql, startRecord, maxRecords);
            }
            catch {
                return null;
            }
        }

        public DataSet TryGetDataSet(string tableName, string sql, int startRecord, int maxRecords) {
            try
            {
                return GetDataSet(tableName, sql, startRecord, maxRecords);
            }
            catch {
                return null;
            }
        }

        public DataTable TryGetDataTable(string sql) {
            try
            {
                return GetDataTable(sql);
            }
            catch {
                return null;
            }
        }

        public DataTable TryGetDataTable(string sql, int startRecord, int maxRecords) {
            try
            {
                return GetDataTable(sql, startRecord, maxRecords);
            }
            catch {
                return null;
            }
        }

        public int Fill(DataSet dataSet, string sql) {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int res = 0;
            try
            {
                // No Open call is needed because a data adapter opens a closed connection for the
                // fill and closes it again, while leaving an already open connection open. The
                // return value is the number of rows added or refreshed.
                this.dbNpgsqlDataAdapter = new NpgsqlDataAdapter(sql, (NpgsqlConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                res = this.dbNpgsqlDataAdapter.Fill(dataSet);
                this.lastSqlSucceded = sql;
            }
            catch (Exception ex)
            {
                this.lastSqlError = sql;
                throw ex;
            }
            return res;
        }

        public int Fill(DataSet dataSet, string tableName, string sql) {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int res = 0;
            try
            {
                this.dbNpgsqlDataAdapter = new NpgsqlDataAdapter(sql, (NpgsqlConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                res = this.dbNpgsqlDataAdapter.Fill(dataSet, tableName);
                this.lastSqlSucceded = sql;
            }
            catch (Exception ex)
            {
                this.lastSqlError = sql;
                throw ex;
            }
            return res;
        }
        
        public int Fill(DataSet dataSet, string sql, int startRecord, int maxRecords) {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int res = 0;
            try
            {
                this.dbNpgsqlDataAdapter = new NpgsqlDataAdapter(sql, (NpgsqlConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                // In this overload the source table name is the fixed literal "TableName".
                res = this.dbNpgsqlDataAdapter.Fill(dataSet, startRecord, maxRecords, "TableName");
                this.lastSqlSucceded = sql;
            }
            catch (Exception ex)
            {
                this.lastSqlError = sql;
                throw ex;
            }
            return res;
        }

        public int Fill(DataSet dataSet, string tableName, string sql, int startRecord, 
            int maxRecords) {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int res = 0;
            try
            {
                this.dbNpgsqlDataAdapter = new NpgsqlDataAdapter(sql, (NpgsqlConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                // The caller's tableName names the table that receives the paged rows.
                res = this.dbNpgsqlDataAdapter.Fill(dataSet, startRecord, maxRecords, tableName);
                this.lastSqlSucceded = sql;
            }
            catch (Exception ex)
            {
                this.lastSqlError = sql;
                throw ex;
            }
            return res;
        }
        
        public int Fill(DataTable dataTable, string sql) {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int res = 0;
            try
            {
                this.dbNpgsqlDataAdapter = new NpgsqlDataAdapter(sql, (NpgsqlConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                res = this.dbNpgsqlDataAdapter.Fill(dataTable);
                this.lastSqlSucceded = sql;
            }
            catch (Exception ex)
            {
                this.lastSqlError = sql;
                throw ex;
            }
            return res;
        }

        public int Fill(DataTable dataTable, string sql, int startRecord, int maxRecords) {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int res = 0;
            try
            {
                this.dbNpgsqlDataAdapter = new NpgsqlDataAdapter(sql, (NpgsqlConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                // This DataTable overload takes the paging arguments before the table.
                res = this.dbNpgsqlDataAdapter.Fill(startRecord, maxRecords, dataTable);
                this.lastSqlSucceded = sql;
            }
            catch (Exception ex)
            {
                this.lastSqlError = sql;
                throw ex;
            }
            return res;
        }

        public int TryFill(DataSet dataSet, string sql) {
            try
            {
                return Fill(dataSet, sql);
            }
            catch
            {
                // A result of 0 is the same as a successful fill that added no rows.
                return 0;
            }
        }

        public int TryFill(DataSet dataSet, string tableName, string sql) {
            try
            {
                return Fill(dataSet, tableName, sql);
            }
            catch
            {
                return 0;
            }
        }

        public int TryFill(DataSet dataSet, string sql, int startRecord, int maxRecords) {
            try
            {
                return Fill(dataSet, sql, startRecord, maxRecords);
            }
            catch
            {
                return 0;
            }
        }

        public int TryFill(DataSet dataSet, string tableName, string sql, int startRecord, int maxRecords) {
            try
            {
                return Fill(dataSet, tableName, sql, startRecord, maxRecords);
            }
            catch
            {
                return 0;
            }
        }

        public int TryFill(DataTable dataTable, string sql) {
            try
            {
                return Fill(dataTable, sql);
            }
            catch
            {
                return 0;
            }
        }

        public int TryFill(DataTable dataTable, string sql, int startRecord, int maxRecords) {
            try
            {
                return Fill(dataTable, sql, startRecord, maxRecords);
            }
            catch
            {
                return 0;
            }
        }

        public int GetNextID(string tableName, string columnName) {
            int nextID;
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }
            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException(" columnNamed cannot be null or empty." + columnName);
            }
            
            // The table and column names are concatenated unquoted into "select max(column) from
            // table", so the query always returns exactly one row.
            string sql = "select max(" + columnName + ") from " + tableName;
            try
            {
                DataSet ds = new DataSet();
                this.Fill(ds, sql);
                DataTable dt = ds.Tables[0];
                nextID = 0;
                DataRow dr = dt.Rows[0];
                // On an empty table MAX yields NULL, so the next ID is 1.
                if (!dr.IsNull(0))
                {
                    // A maximum of 41 gives 42. Convert.ToInt32 throws OverflowException when the
                    // maximum does not fit in an int.
                    nextID = (Convert.ToInt32(dr[0])) + 1;
                }
                else
                {
                    nextID = 1;
                }
                return nextID;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int TryGetNextID(string tableName, string columnName) {
            try
            {
                return GetNextID(tableName, columnName);
            }
            catch {
                // A result of 0 marks failure, although a successful call also returns 0 when the
                // column maximum is -1.
                return 0;
            }
        }

        public void Dispose() {
            base.Dispose();
        }

        public bool IsConnected() {
            return base.IsConnected();
        }
        #endregion

        //--------------- DATABASE METHODS ---------------
        #region Database Methods

        public bool ExistsDatabase(string databaseName) {
            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException(" databaseName cannot be null or empty." + databaseName);
            }
            
            // Single quotes are doubled, so the name O'Brien is sent as 'O''Brien'. datname must
            // match exactly, including case.
            string sql = "select * from pg_catalog.pg_database where datname='" + databaseName.Replace("'", "''") + "'";
            try
            {
                DataSet ds = new DataSet();
                this.Fill(ds, sql);
                DataTable dt = ds.Tables[0];
                bool blnYes = dt.Rows.Count > 0;
                return blnYes;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool TryExistsDatabase(string databaseName) {
            try
            {
                return this.ExistsDatabase(databaseName);
            }
            catch
            {
                return false;
            }
        }
        #endregion

        //--------------- DATABASE TABLE METHODS ---------------
        #region Database Table Methods
        public bool ExistsTable(string tableName) {
            // The database name given at construction is used; when it is empty, the open
            // connection's Database property is used instead.
            return this.ExistsDatabaseTable(string.IsNullOrEmpty(_databaseName) ? this.dbConnection.Database : _databaseName, tableName);
        }

        public bool TryExistsTable(string tableName) {
            try
            {
                return this.ExistsTable(tableName);
            }
            catch
            {
                return false;
            }
        }

        public bool ExistsDatabaseTable(string databaseName, string tableName) {
            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException(" databaseName cannot be null or empty." + databaseName);
            }

            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }

            StringBuilder sql = new StringBuilder();
            try
            {

                // The filter is on catalog and table name only, so a table of that name in any
                // schema counts as existing.
                sql.Append("select * from information_schema.tables where ");
                sql.Append(" table_catalog='");
                sql.Append(databaseName.Replace("'", "''")).Append("' and table_name='").Append(tableName.Replace("'", "''")).Append("'");
                
                DataSet ds = new DataSet();
                this.Fill(ds, sql.ToString());
                DataTable dt = ds.Tables[0];
                bool blnYes = dt.Rows.Count > 0;
                return blnYes;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool TryExistsDatabaseTable(string databaseName, string tableName) {
            try
            {
                return this.ExistsDatabaseTable(databaseName, tableName);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The checks run in order (database, table, schema), and the first empty argument decides
        /// which ArgumentNullException is thrown. This method has no catch, so query errors reach
        /// the caller directly.
        /// </summary>
        public bool DatabaseTableExists(string schemaName, string databaseName, string tableName) {
            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException("databaseName cannot be null or empty." + databaseName);
            }
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException("tableName cannot be null or empty." + tableName);
            }
            if (string.IsNullOrEmpty(schemaName))
            {
                throw new ArgumentNullException("schemaName cannot be null or empty." + schemaName);
            }
            StringBuilder sql = new StringBuilder();
            sql.Append("select * from information_schema.tables where ");
            sql.Append("table_schema='").Append(schemaName.Replace("'", "''")).Append("' and table_catalog='");
            sql.Append(databaseName.Replace("'", "''")).Append("' and table_name='").Append(tableName.Replace("'", "''")).Append("'");
                
            DataSet ds = new DataSet();
            this.Fill(ds, sql.ToString());
            DataTable dt = ds.Tables[0];
            bool blnYes = dt.Rows.Count > 0;
            return blnYes;
        }

        public bool TryDatabaseTableExists(string schemaName, string databaseName, string tableName) {
            try
            {
                return this.DatabaseTableExists(schemaName, databaseName, tableName);
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        //--------------- STORED PROCEDURE METHODS ---------------
        #region Stored Procedure Methods

        public int ExecuteFunction(string functionName, params ObjectParameter[] parameters) {
            if (string.IsNullOrEmpty(functionName))
            {
                throw new ArgumentNullException("functionName cannot be null or empty." + functionName);
            }
            int res = 0;
            // The connection is opened directly rather than through Open. These calls do not
            // update the lastSql trace fields.
            this.dbConnection.Open();
            try
            {
                // The shared dbCommand is replaced with a StoredProcedure command, so
                // DatabaseCommand objects on this connection see this command afterwards.
                this.dbCommand = new NpgsqlCommand(functionName, (NpgsqlConnection)this.dbConnection);
                this.dbCommand.CommandType = CommandType.StoredProcedure;
                NpgsqlCommand cmd = (NpgsqlCommand)this.dbCommand;

                if (parameters != null)
                {
                    // A null array, an empty array or a null first element means no parameters are
                    // added. A null element after the first would still be dereferenced.
                    if (parameters.Length > 0 && parameters[0] != null)
                    {
                        foreach (ObjectParameter param in parameters)
                        {
                            // Each parameter is bound by name, with Npgsql inferring the type from
                            // the value.
                            cmd.Parameters.AddWithValue(param.Name, param.Value);
                        }
                    }
                }

                res = cmd.ExecuteNonQuery();
            }
            finally
            {
                // The connection is closed even when the call throws. The exception then reaches
                // the caller, or TryExecuteFunction turns it into 0.
                this.dbConnection.Close();
            }
            return res;
        }

        public int TryExecuteFunction(string functionName, params ObjectParameter[] parameters) {
            try
            {
                return this.ExecuteFunction(functionName, parameters);
            }
            catch {
                return 0;
            }
        }
        #endregion

        //--------------- CONNECTION METHODS ---------------
        #region Public Methods

        public DbCommand CreateDbCommand() {
            // The new command is bound to the current connection but is not stored in dbCommand.
            // DatabaseCommand stores it.
            NpgsqlCommand pgsqlCommand = new NpgsqlCommand();
            pgsqlCommand.Connection = (NpgsqlConnection)this.dbConnection;
            return pgsqlCommand;
        }

        public string GetStrDbValue(DbType dbType, object value) {
            // Defaults isNullable to false and passes the Postgre provider to DBValue.StrDbValue,
            // which does the conversion.
            return GetStrDbValue(dbType, value, false);
        }

        public string GetStrDbValue(DbType dbType, object value, bool isNullable)
        {
            return DBValue.StrDbValue(DbConnectionProvider.Postgre, dbType, value, isNullable);
        }
        #endregion

        //--------------- PRIVATE METHODS ---------------
        #region Private Methods

        private void Init(string databaseServerName, string databaseName, string databaseUserName,
            string databaseUserPassword, string databasePort) {
            // InitDbVars must run first because ConnectionString formats the fields it sets.
            InitDbVars(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
            this.dbConnection = new NpgsqlConnection(this.ConnectionString);
            this.dbCommand = new NpgsqlCommand();
            this.dbCommand.Connection = (NpgsqlConnection)this.dbConnection;
        }

        private void InitDbVars(string databaseServerName, string databaseName, string databaseUserName,
            string databaseUserPassword, string databasePort) {
            // The values are stored exactly as given, with no validation, so an empty part stays
            // empty in ConnectionString.
            this._serverName = databaseServerName;
            this._databaseName = databaseName;
            this._userName = databaseUserName;
            this._userPassword = databaseUserPassword;
            this._serverPort = databasePort;
        }
        #endregion
    }
}
