/*
 * Wraps one provider-specific database backend behind a single IBaseConnection object and forwards
 * every interface call to it. Construction turns the provider string into a DbConnectionProvider
 * value through DataFactory, then a switch picks the concrete backend class and stores it in
 * dBase. The backend is built either around an existing DbConnection or from server, database,
 * user, password and port strings. Every property and method after that passes straight through to
 * dBase, so state such as the last SQL text lives in the backend. The one exception is
 * GetStrDbValue, which formats values using the DRIVER value held here.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;


namespace Draberix.Framework.Data
{
    /// <summary>
    /// Can stand in for any supported backend, because callers use only IBaseConnection members and
    /// never the concrete connection class.
    /// </summary>
    [Serializable]
    public class DatabaseConnection : IBaseConnection, IDisposable
    {
        /// <summary>
        /// The backend chosen in the constructor; each IBaseConnection member below reads or calls
        /// through it. If the parsed provider matches no switch case, it is left null and every
        /// forwarded member would then dereference null.
        /// </summary>
        private IBaseConnection dBase;
        /// <summary>
        /// Backing field for DRIVER.
        /// </summary>
        private DbConnectionProvider c;

        /// <summary>
        /// Holds the provider value parsed at construction. The setter is public, but assigning a
        /// new value does not replace dBase; it changes only how GetStrDbValue formats values.
        /// </summary>
        public DbConnectionProvider DRIVER
        {
            get { return c; }
			set { c = value; }
        }

        /// <summary>
        /// Builds the backend around a DbConnection the caller already has, instead of building one
        /// from connection details.
        /// </summary>
        public DatabaseConnection(string provider, DbConnection dbConnection)
        {
            // The provider string is parsed once here, and the result chooses the branch below.
            DRIVER = DataFactory.CreateDbConnectionProvider(provider);

            // Each case creates exactly one backend. Several enum values can share one class when
            // that class uses the provider string to tell them apart.
            switch (DRIVER)
            {
                case DbConnectionProvider.Firebird:
                    // Firebird is the only backend here named through the Connection namespace;
                    // the other classes resolve without a qualifier.
                    dBase = new Connection.FirebirdBaseConnection(dbConnection);
                    break;
                case DbConnectionProvider.Interbase:
                    dBase = new InterbaseBaseConnection(dbConnection);
                    break;
                case DbConnectionProvider.MySql:
                    dBase = new MySqlBaseConnection(dbConnection);
                    break;
                case DbConnectionProvider.Access:
                    dBase = new MicrosoftAccessBaseConnection(dbConnection);
                    break;
                case DbConnectionProvider.Oracle:
                    dBase = new OracleBaseConnection(dbConnection);
                    break;
                case DbConnectionProvider.Postgre:
                    dBase = new PostgresBaseConnection(dbConnection);
                    break;
                case DbConnectionProvider.SqlServer:
                    dBase = new SqlServerBaseConnection(dbConnection);
                    break;
                // The three ODBC providers share one class, which also receives the raw provider
                // string so it can tell which target database it serves.
                case DbConnectionProvider.OdbcAccess:
                case DbConnectionProvider.OdbcOracle:
                case DbConnectionProvider.OdbcSqlServer:
                    dBase = new OdbcBaseConnection(provider, dbConnection);
                    break;
                // The three OLE DB providers share one class, which receives the provider string
                // in the same way as the ODBC case.
                case DbConnectionProvider.OleDbAccess:
                case DbConnectionProvider.OleDbOracle:
                case DbConnectionProvider.OleDbSqlServer:
                    dBase = new OleDbBaseConnection(provider, dbConnection);
                    break;
            }
        }

        /// <summary>
        /// The most complete constructor; the shorter overloads below reach the same Init and fill
        /// each missing argument with an empty string.
        /// </summary>
        public DatabaseConnection(string provider, string databaseServerName,
                                  string databaseName, string databaseUserName,
                                  string databaseUserPassword, string databasePort)
        {
            Init(provider, databaseServerName, databaseName, databaseUserName,
                 databaseUserPassword, databasePort);
        }

        /// <summary>
        /// With no port given, Init receives an empty port, so the backend works out the port from
        /// that empty value.
        /// </summary>
        public DatabaseConnection(string provider, string databaseServerName,
                                  string databaseName, string databaseUserName,
                                  string databaseUserPassword)
        {
            Init(provider, databaseServerName, databaseName, databaseUserName,
                 databaseUserPassword, "");
        }

        /// <summary>
        /// Both password and port are passed as empty strings.
        /// </summary>
        public DatabaseConnection(string provider, string databaseServerName,
                                  string databaseName, string databaseUserName)
        {
            Init(provider, databaseServerName, databaseName, databaseUserName, "", "");
        }

        /// <summary>
        /// User name, password and port are passed as empty strings.
        /// </summary>
        public DatabaseConnection(string provider, string databaseServerName,
                                  string databaseName)
        {
            Init(provider, databaseServerName, databaseName, "", "", "");
        }

        /// <summary>
        /// Only the provider and server name are passed on; the remaining arguments are empty
        /// strings.
        /// </summary>
        public DatabaseConnection(string provider, string databaseServerName)
        {
            Init(provider, databaseServerName, "", "", "", "");
        }

        /// <summary>
        /// The backend is chosen from the provider alone, and all connection details are empty
        /// strings.
        /// </summary>
        public DatabaseConnection(string provider)
        {
            Init(provider, "", "", "", "", "");
        }

        /// <summary>
        /// Even the provider is passed as an empty string, so which backend results, if any,
        /// depends entirely on how DataFactory maps an empty provider.
        /// </summary>
        public DatabaseConnection()
        {
            Init("", "", "", "", "", "");
        }

        #region IBaseConnection Members

        /// <summary>
        /// Reads and replaces the backend's underlying connection object; setting it here changes
        /// the object the backend itself uses.
        /// </summary>
        public DbConnection DbConnection
        {
            get
            {
                return dBase.DbConnection;
            }
            set
            {
                dBase.DbConnection = value;
            }
        }

        /// <summary>
        /// Passes the backend's command object through both ways, so a command assigned here is the
        /// one the backend holds.
        /// </summary>
        public DbCommand DbCommand
        {
            get
            {
                return dBase.DbCommand;
            }

            set
            {
                dBase.DbCommand = value;
            }
        }

        /// <summary>
        /// These three SQL-tracking strings are stored only in the backend, so reading them here
        /// gives the same values the backend last recorded.
        /// </summary>
        public string LastSqlSucceded
        {
            get
            {
                return dBase.LastSqlSucceded;
            }
            set
            {
                dBase.LastSqlSucceded = value;
            }
        }

        public string LastSqlExecuted
        {
            get
            {
                return dBase.LastSqlExecuted;
            }
            set
            {
                dBase.LastSqlExecuted = value;
            }
        }

        public string LastSqlError
        {
            get
            {
                return dBase.LastSqlError;
            }
            set
            {
                dBase.LastSqlError = value;
            }
        }

        /// <summary>
        /// Forwarded to the backend, which alone decides how the timeout is applied to its
        /// commands.
        /// </summary>
        public int CommandTimeout
        {
            get
            {
                return dBase.CommandTimeout;
            }
            set
            {
                dBase.CommandTimeout = value;
            }
        }

        /// <summary>
        /// The flag is stored only in the backend, and this wrapper never reads it itself.
        /// </summary>
        public bool CanExecWindowsFormEvents
        {
            get
            {
                return dBase.CanExecWindowsFormEvents;
            }
            set
            {
                dBase.CanExecWindowsFormEvents = value;
            }
        }

        /// <summary>
        /// The connection details from here on are read-only through this wrapper; their values
        /// come from what the backend was built with.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return dBase.ConnectionString;
            }
        }

        public string DatabaseName
        {
            get
            {
                return dBase.DatabaseName;
            }
        }

        public string UserName
        {
            get
            {
                return dBase.UserName;
            }
        }

        public string ServerName
        {
            get
            {
                return dBase.ServerName;
            }
        }

        public string UserPassword
        {
            get
            {
                return dBase.UserPassword;
            }
        }

        public string ServerPort
        {
            get
            {
                return dBase.ServerPort;
            }
        }

        /// <summary>
        /// Reports the backend's own provider value, which is separate from DRIVER; the two can
        /// differ if DRIVER is reassigned after construction.
        /// </summary>
        public DbConnectionProvider Provider
        {
            get
            {
                return dBase.Provider;
            }
        }

        /// <summary>
        /// Each Try-prefixed member below is paired with a plain one of the same signature and
        /// forwards to the matching Try member of the backend.
        /// </summary>
        public int CreateDatabase(string databaseName)
        {
            return dBase.CreateDatabase(databaseName);
        }

        public int TryCreateDatabase(string databaseName)
        {
            return dBase.TryCreateDatabase(databaseName);
        }

        /// <summary>
        /// The view name and query text reach the backend unchanged.
        /// </summary>
        public int CreateView(string name, string query)
        {
            return dBase.CreateView(name, query);
        }

        public int TryCreateView(string name, string query)
        {
            return dBase.TryCreateView(name, query);
        }

        /// <summary>
        /// Opening and closing are handled entirely by the backend; this wrapper keeps no open
        /// state of its own.
        /// </summary>
        public void Open()
        {
            dBase.Open();
        }

        public void Close()
        {
            dBase.Close();
        }

        /// <summary>
        /// The command text reaches the backend unchanged, and its integer result is returned as
        /// is.
        /// </summary>
        public int ExecuteNonQuery(string cmdText)
        {
            return dBase.ExecuteNonQuery(cmdText);
        }

        public int TryExecuteNonQuery(string cmdText)
        {
            return dBase.TryExecuteNonQuery(cmdText);
        }

        /// <summary>
        /// The constraint limits T to reference types with a public parameterless constructor,
        /// matching the same constraint on the backend method.
        /// </summary>
        public List<T> GetListData<T>(string queryText) where T : class, new()
        {
            return dBase.GetListData<T>(queryText);
        }

        public List<T> TryGetListData<T>(string queryText) where T : class, new()
        {
            return dBase.TryGetListData<T>(queryText);
        }

        /// <summary>
        /// Three backup overloads add overwrite and destination directory creation flags one at a
        /// time; each goes straight to the backend overload with the same arguments.
        /// </summary>
        public int BackupDatabase(string toFilePathName)
        {
            return dBase.BackupDatabase(toFilePathName);
        }

        public int TryBackupDatabase(string toFilePathName)
        {
            return dBase.TryBackupDatabase(toFilePathName);
        }

        public int BackupDatabase(string toFilePathName, bool overwrite)
        {
            return dBase.BackupDatabase(toFilePathName, overwrite);
        }

        public int TryBackupDatabase(string toFilePathName, bool overwrite)
        {
            return dBase.TryBackupDatabase(toFilePathName, overwrite);
        }

        public int BackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
        {
            return dBase.BackupDatabase(toFilePathName, overwrite, createDestDirectoryPath);
        }

        public int TryBackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
        {
            return dBase.TryBackupDatabase(toFilePathName, overwrite, createDestDirectoryPath);
        }

        /// <summary>
        /// The Try variants name the target toFilePathOrDatabaseName while the plain ones say
        /// toFilePathName, but both pass the string through unchanged.
        /// </summary>
        public int RestoreDatabase(string fromFilePathName, string toFilePathName)
        {
            return dBase.RestoreDatabase(fromFilePathName, toFilePathName);
        }

        public int TryRestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName)
        {
            return dBase.TryRestoreDatabase(fromFilePathName, toFilePathOrDatabaseName);
        }

        public int RestoreDatabase(string fromFilePathName, string toFilePathName, bool overwrite)
        {
            return dBase.RestoreDatabase(fromFilePathName, toFilePathName, overwrite);
        }

        public int TryRestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName, bool overwrite)
        {
            return dBase.TryRestoreDatabase(fromFilePathName, toFilePathOrDatabaseName, overwrite);
        }

        /// <summary>
        /// The GetDataSet overloads differ only in an optional table name and optional paging pair,
        /// and all forward their arguments unchanged.
        /// </summary>
        public DataSet GetDataSet(string sql)
        {

            return dBase.GetDataSet(sql);
        }

        public DataSet GetDataSet(string tableName, string sql)
        {
            return dBase.GetDataSet(tableName, sql);
        }

        /// <summary>
        /// startRecord and maxRecords are passed on as given, with no range check at this level.
        /// </summary>
        public DataSet GetDataSet(string sql, int startRecord, int maxRecords)
        {
            return dBase.GetDataSet(sql, startRecord, maxRecords);
        }

        public DataSet GetDataSet(string tableName, string sql, int startRecord, int maxRecords)
        {
            return dBase.GetDataSet(tableName, sql, startRecord, maxRecords);
        }


        /// <summary>
        /// Same as the DataSet readers, but the backend returns a single DataTable.
        /// </summary>
        public DataTable GetDataTable(string sql)
        {
            return dBase.GetDataTable(sql);
        }

        public DataTable GetDataTable(string sql, int startRecord, int maxRecords)
        {
            return dBase.GetDataTable(sql, startRecord, maxRecords);
        }

        /// <summary>
        /// The Try readers mirror the four GetDataSet overloads one for one.
        /// </summary>
        public DataSet TryGetDataSet(string sql)
        {

            return dBase.TryGetDataSet(sql);
        }

        public DataSet TryGetDataSet(string tableName, string sql)
        {
            return dBase.TryGetDataSet(tableName, sql);
        }

        public DataSet TryGetDataSet(string sql, int startRecord, int maxRecords)
        {
            return dBase.TryGetDataSet(sql, startRecord, maxRecords);
        }

        public DataSet TryGetDataSet(string tableName, string sql, int startRecord, int maxRecords)
        {
            return dBase.TryGetDataSet(tableName, sql, startRecord, maxRecords);
        }


        public DataTable TryGetDataTable(string sql)
        {
            return dBase.TryGetDataTable(sql);
        }

        public DataTable TryGetDataTable(string sql, int startRecord, int maxRecords)
        {
            return dBase.TryGetDataTable(sql, startRecord, maxRecords);
        }

        /// <summary>
        /// Fills a DataSet the caller supplies instead of creating a new one, and returns the
        /// backend's integer result.
        /// </summary>
        public int Fill(DataSet dataSet, string sql)
        {
            return dBase.Fill(dataSet, sql);
        }

        public int Fill(DataSet dataSet, string tableName, string sql)
        {
            return dBase.Fill(dataSet, tableName, sql);
        }

        public int Fill(DataSet dataSet, string sql, int startRecord, int maxRecords)
        {
            return dBase.Fill(dataSet, sql, startRecord, maxRecords);
        }

        public int Fill(DataSet dataSet, string tableName, string sql, int startRecord, int maxRecords)
        {
            return dBase.Fill(dataSet, tableName, sql, startRecord, maxRecords);
        }

        /// <summary>
        /// The DataTable overloads fill a table the caller supplies instead of a whole DataSet.
        /// </summary>
        public int Fill(DataTable dataTable, string sql)
        {
            return dBase.Fill(dataTable, sql);
        }

        public int Fill(DataTable dataTable, string sql, int startRecord, int maxRecords)
        {
            return dBase.Fill(dataTable, sql, startRecord, maxRecords);
        }

        /// <summary>
        /// TryFill mirrors each Fill overload with identical arguments.
        /// </summary>
        public int TryFill(DataSet dataSet, string sql)
        {
            return dBase.TryFill(dataSet, sql);
        }

        public int TryFill(DataSet dataSet, string tableName, string sql)
        {
            return dBase.TryFill(dataSet, tableName, sql);
        }

        public int TryFill(DataSet dataSet, string sql, int startRecord, int maxRecords)
        {
            return dBase.TryFill(dataSet, sql, startRecord, maxRecords);
        }

        public int TryFill(DataSet dataSet, string tableName, string sql, int startRecord, int maxRecords)
        {
            return dBase.TryFill(dataSet, tableName, sql, startRecord, maxRecords);
        }

        public int TryFill(DataTable dataTable, string sql)
        {
            return dBase.TryFill(dataTable, sql);
        }

        public int TryFill(DataTable dataTable, string sql, int startRecord, int maxRecords)
        {
            return dBase.TryFill(dataTable, sql, startRecord, maxRecords);
        }

        /// <summary>
        /// Asks the backend for the next identity value by table name alone; GetNextID below also
        /// names the column.
        /// </summary>
        public int GetNextIdentID(string tableName)
        {
            return dBase.GetNextIdentID(tableName);
        }

        public int TryGetNextIdentID(string tableName)
        {
            return dBase.TryGetNextIdentID(tableName);
        }

        public int GetNextID(string tableName, string columnName)
        {
            return dBase.GetNextID(tableName, columnName);
        }

        public int TryGetNextID(string tableName, string columnName)
        {
            return dBase.TryGetNextID(tableName, columnName);
        }

        /// <summary>
        /// Disposes only the backend, because the other field holds an enum value and owns no
        /// resources.
        /// </summary>
        public void Dispose()
        {
            dBase.Dispose();
        }

        /// <summary>
        /// The connection state check is done entirely by the backend.
        /// </summary>
        public bool IsConnected()
        {
            return dBase.IsConnected();
        }

        /// <summary>
        /// Existence checks for databases and tables both go to the backend, each with a Try
        /// variant.
        /// </summary>
        public bool ExistsDatabase(string databaseName)
        {
            return dBase.ExistsDatabase(databaseName);
        }

        public bool TryExistsDatabase(string databaseName)
        {
            return dBase.TryExistsDatabase(databaseName);
        }

        public bool ExistsTable(string tableName)
        {
            return dBase.ExistsTable(tableName);
        }

        public bool TryExistsTable(string tableName)
        {
            return dBase.TryExistsTable(tableName);
        }

        /// <summary>
        /// Parameters are typed as Entity Framework ObjectParameter values and passed on as the
        /// same params array.
        /// </summary>
        public int ExecuteFunction(string functionName, params System.Data.Objects.ObjectParameter[] parameters)
        {
            return dBase.ExecuteFunction(functionName, parameters);
        }

        public int TryExecuteFunction(string functionName, params System.Data.Objects.ObjectParameter[] parameters)
        {
            return dBase.TryExecuteFunction(functionName, parameters);
        }

        /// <summary>
        /// The backend creates the command, so its type matches the backend's provider.
        /// </summary>
        public DbCommand CreateDbCommand()
        {
            return dBase.CreateDbCommand();
        }

        /// <summary>
        /// The backend supplies the server-side date and time; the Try variant follows below.
        /// </summary>
        public DateTime GetDateTimeServer()
        {
            return dBase.GetDateTimeServer();
        }

        public DateTime TryGetDateTimeServer()
        {
            return dBase.TryGetDateTimeServer();
        }

        /// <summary>Formats value from data base</summary>
        public string GetStrDbValue(DbType dbType, object value)
        {
            // Treats the value as non-nullable by passing false to the three-argument overload.
            return GetStrDbValue(dbType, value, false);
        }
        /// <summary>Formats value from data base</summary>
        public string GetStrDbValue(DbType dbType, object value, bool isNullable)
        {
            // Formats using DRIVER instead of the backend's Provider, so a DRIVER reassigned after
            // construction changes the output here.
            return DBValue.StrDbValue(DRIVER, dbType, value, isNullable);
        }
        #endregion
        /// <summary>
        /// Shared by every constructor except the DbConnection one; it parses the provider and
        /// builds the backend from connection strings.
        /// </summary>
        private void Init(string provider, string databaseServerName,
                          string databaseName, string databaseUserName,
                          string databaseUserPassword, string databasePort)
        {
            // Uses the same provider parsing as the DbConnection constructor, so both paths agree
            // on which enum value a provider string gives.
            DRIVER = DataFactory.CreateDbConnectionProvider(provider);
            // Interbase and Firebird appear in the opposite order to the other switch, which
            // changes nothing because each case ends with break.
            switch (DRIVER)
            {
                case DbConnectionProvider.Interbase:
                    dBase = new InterbaseBaseConnection(databaseServerName,
                                                        databaseName, databaseUserName,
                                                        databaseUserPassword,
                                                        databasePort);
                    break;
                case DbConnectionProvider.Firebird:
                    dBase = new Connection.FirebirdBaseConnection(databaseServerName,
                                                        databaseName, databaseUserName,
                                                        databaseUserPassword,
                                                        databasePort);
                    break;
                case DbConnectionProvider.MySql:
                    dBase = new MySqlBaseConnection(databaseServerName,
                                                    databaseName, databaseUserName,
                                                    databaseUserPassword,
                                                    databasePort);
                    break;
                case DbConnectionProvider.Access:
                    dBase = new MicrosoftAccessBaseConnection(databaseServerName,
                                                              databaseName, databaseUserName,
                                                              databaseUserPassword,
                                                              databasePort);
                    break;
                case DbConnectionProvider.Oracle:
                    dBase = new OracleBaseConnection(databaseServerName,
                                                     databaseName, databaseUserName,
                                                     databaseUserPassword,
                                                     databasePort);
                    break;
                case DbConnectionProvider.Postgre:
                    dBase = new PostgresBaseConnection(databaseServerName,
                                                       databaseName, databaseUserName,
                                                       databaseUserPassword,
                                                       databasePort);
                    break;
                case DbConnectionProvider.SqlServer:
                    dBase = new SqlServerBaseConnection(databaseServerName,
                                                        databaseName, databaseUserName,
                                                        databaseUserPassword,
                                                        databasePort);
                    break;
                case DbConnectionProvider.OdbcAccess:
                case DbConnectionProvider.OdbcOracle:
                case DbConnectionProvider.OdbcSqlServer:
                    // Like the DbConnection path, the ODBC backend gets the raw provider string as
                    // its first argument, ahead of the connection details.
                    dBase = new OdbcBaseConnection(provider, databaseServerName,
                                                   databaseName, databaseUserName,
                                                   databaseUserPassword,
                                                   databasePort);
                    break;
                case DbConnectionProvider.OleDbAccess:
                case DbConnectionProvider.OleDbOracle:
                case DbConnectionProvider.OleDbSqlServer:
                    // The OLE DB backend likewise receives the provider string first, then the
                    // same five connection strings.
                    dBase = new OleDbBaseConnection(provider, databaseServerName,
                                                    databaseName, databaseUserName,
                                                    databaseUserPassword,
                                                    databasePort);
                    break;
            }
        }
    }
}
