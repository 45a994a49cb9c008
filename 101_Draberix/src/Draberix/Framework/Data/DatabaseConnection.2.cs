/*
 * Gives the program one connection type that works across several database engines. It picks a
 * concrete IBaseConnection implementation from a provider string and forwards every interface call
 * to it. A constructor, or a later call to the six-argument Init, turns the provider string into a
 * DbConnectionProvider through DataFactory and stores it in DRIVER. It then builds the matching
 * connection into the private dBase field, and everything else reads or writes through that field,
 * so the field must be set before any other member is used. Besides forwarding, the class formats
 * literal values for the chosen engine and keeps a legacy ID generator that reads and updates a
 * SYS_TABLE_CONTROL table.
 */
using Draberix.Framework.Data.Connection;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using System.Data.Objects;



namespace Draberix.Framework.Data
{
    /// <summary>
    /// Adapter over one IBaseConnection that implements the same interface itself, so callers can
    /// hold a DatabaseConnection wherever an IBaseConnection is expected while the engine-specific
    /// class stays hidden.
    /// </summary>
    [Serializable]
    public class DatabaseConnection : IBaseConnection, IDisposable
    {
        /// <summary>
        /// The engine-specific connection that all forwarding members call. It is only assigned by
        /// the switch statements in the DbConnection constructor and the six-argument Init. If the
        /// provider resolves to a value none of their cases list, it stays null and any forwarded
        /// call throws NullReferenceException.
        /// </summary>
        private IBaseConnection dBase;

        /// <summary>
        /// Engine chosen from the provider string, used by GetStrDbValue to format literals.
        /// Setting it later does not rebuild dBase, so it can then disagree with the Provider
        /// property, which asks dBase instead.
        /// </summary>
        public DbConnectionProvider DRIVER
        {
            get;
            set;
        }

        /// <summary>
        /// Wraps a DbConnection the caller already has instead of building one from server,
        /// database and user values; the same provider string decides which wrapper class receives
        /// it.
        /// </summary>
        public DatabaseConnection(string provider, DbConnection dbcon)
        {
            // The provider string is resolved first because the switch below and GetStrDbValue
            // both depend on DRIVER.
            DRIVER = DataFactory.CreateDbConnectionProvider(provider);

            switch (DRIVER)
            {
                case DbConnectionProvider.Firebird:
                    dBase = new FirebirdBaseConnection(dbcon);
                    break;

                case DbConnectionProvider.Interbase:
                    dBase = new InterbaseBaseConnection(dbcon);
                    break;

                case DbConnectionProvider.MySql:
                    dBase = new MySqlBaseConnection(dbcon);
                    break;

                case DbConnectionProvider.Access:
                    dBase = new MicrosoftAccessBaseConnection(dbcon);
                    break;

                case DbConnectionProvider.Oracle:
                    dBase = new OracleBaseConnection(dbcon);
                    break;

                case DbConnectionProvider.Postgre:
                    dBase = new PostgresBaseConnection(dbcon);
                    break;

                case DbConnectionProvider.SqlServer:
                    dBase = new SqlServerBaseConnection(dbcon);
                    break;

                // The three ODBC variants share one wrapper, and the raw provider string is passed
                // along so that wrapper can still tell which backend it talks to; the OLE DB cases
                // below work the same way.
                case DbConnectionProvider.OdbcAccess:
                case DbConnectionProvider.OdbcOracle:
                case DbConnectionProvider.OdbcSqlServer:
                    dBase = new OdbcBaseConnection(provider, dbcon);
                    break;

                case DbConnectionProvider.OleDbAccess:
                case DbConnectionProvider.OleDbOracle:
                case DbConnectionProvider.OleDbSqlServer:
                    dBase = new OleDbBaseConnection(provider, dbcon);
                    break;
            }
        }

        #region Construtores

        /// <summary>
        /// The shorter overloads below call Init with an empty string for each value they leave
        /// out; for example new DatabaseConnection(p, server, db) passes an empty user, password
        /// and port.
        /// </summary>
        public DatabaseConnection(string provider, string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            Init(provider, databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
        }

        public DatabaseConnection(string provider, string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword)
        {
            Init(provider, databaseServerName, databaseName, databaseUserName, databaseUserPassword, "");
        }

        public DatabaseConnection(string provider, string databaseServerName, string databaseName, string databaseUserName)
        {
            Init(provider, databaseServerName, databaseName, databaseUserName, "", "");
        }

        public DatabaseConnection(string provider, string databaseServerName, string databaseName)
        {
            Init(provider, databaseServerName, databaseName, "", "", "");
        }

        public DatabaseConnection(string provider, string databaseServerName)
        {
            Init(provider, databaseServerName, "", "", "", "");
        }

        public DatabaseConnection(string provider)
        {
            Init(provider, "", "", "", "", "");
        }

        /// <summary>
        /// The program's database: DraberixDbSetting as XmlFileHelper writes it, in DraberixDbSetting.xml beside the
        /// program; without that file every value is "".
        /// </summary>
        public DatabaseConnection()
        {
            // A null result from TryDeserialize is replaced here, so s is never null when its
            // fields are read on the next line.
            DraberixDbSetting s = Draberix.Framework.IO.XmlFileHelper.TryDeserialize<DraberixDbSetting>(AppDomain.CurrentDomain.BaseDirectory + "DraberixDbSetting.xml")
                ?? new DraberixDbSetting { Provider = "", Server = "", Database = "", User = "", Password = "" };
            // The settings object supplies no port, so Init always receives an empty port on this
            // path.
            Init(s.Provider, s.Server, s.Database, s.User, s.Password, "");
        }

        #endregion Construtores

        #region IBaseConnection Members

        /// <summary>
        /// This and the properties below hold no state of their own: getters and setters go
        /// straight to dBase. Values set here belong to the wrapped connection and are gone if Init
        /// later replaces it.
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
        /// The connection-detail properties from here to ServerPort are read-only. The only way
        /// this class offers to change them is Init, which either hands new values to dBase or
        /// builds a new one.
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
        /// Asked from dBase rather than taken from DRIVER; both come from the same provider string
        /// unless DRIVER has been set afterwards.
        /// </summary>
        public DbConnectionProvider Provider
        {
            get
            {
                return dBase.Provider;
            }
        }

        /// <summary>
        /// Each operation from here on is a one-line pass-through to dBase. Every X/TryX pair calls
        /// the matching pair on dBase, so any difference between them, such as how failures are
        /// reported, lives in the wrapped class.
        /// </summary>
        public int CreateDatabase(string databaseName)
        {
            return dBase.CreateDatabase(databaseName);
        }

        public int TryCreateDatabase(string databaseName)
        {
            return dBase.TryCreateDatabase(databaseName);
        }

        public int CreateView(string name, string query)
        {
            return dBase.CreateView(name, query);
        }

        public int TryCreateView(string name, string query)
        {
            return dBase.TryCreateView(name, query);
        }

        public void Open()
        {
            dBase.Open();
        }

        public void Close()
        {
            dBase.Close();
        }

        public int ExecuteNonQuery(string cmdText)
        {
            return dBase.ExecuteNonQuery(cmdText);
        }

        public int TryExecuteNonQuery(string cmdText)
        {
            return dBase.TryExecuteNonQuery(cmdText);
        }

        /// <summary>
        /// T must be a class with a public parameterless constructor, the same constraint the call
        /// on dBase carries.
        /// </summary>
        public List<T> GetListData<T>(string queryText) where T : class, new()
        {
            return dBase.GetListData<T>(queryText);
        }

        public List<T> TryGetListData<T>(string queryText) where T : class, new()
        {
            return dBase.TryGetListData<T>(queryText);
        }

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

        public DataSet GetDataSet(string sql)
        {
            return dBase.GetDataSet(sql);
        }

        public DataSet GetDataSet(string tableName, string sql)
        {
            return dBase.GetDataSet(tableName, sql);
        }

        /// <summary>
        /// startRecord and maxRecords are passed on unchanged; how they page the result is decided
        /// by dBase.
        /// </summary>
        public DataSet GetDataSet(string sql, int startRecord, int maxRecords)
        {
            return dBase.GetDataSet(sql, startRecord, maxRecords);
        }

        public DataSet GetDataSet(string tableName, string sql, int startRecord, int maxRecords)
        {
            return dBase.GetDataSet(tableName, sql, startRecord, maxRecords);
        }

        public DataTable GetDataTable(string sql)
        {
            return dBase.GetDataTable(sql);
        }

        public DataTable GetDataTable(string sql, int startRecord, int maxRecords)
        {
            return dBase.GetDataTable(sql, startRecord, maxRecords);
        }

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

        public int Fill(DataTable dataTable, string sql)
        {
            return dBase.Fill(dataTable, sql);
        }

        public int Fill(DataTable dataTable, string sql, int startRecord, int maxRecords)
        {
            return dBase.Fill(dataTable, sql, startRecord, maxRecords);
        }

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
        /// Unlike GenerateID further down, this forwards to dBase, so the engine-specific class
        /// decides how the ID is produced.
        /// </summary>
        public int NewID(string table, string column)
        {
            return dBase.NewID(table, column);
        }

        /// <summary>
        /// Disposes only the wrapped connection, since this class holds no other resources.
        /// </summary>
        public void Dispose()
        {
            dBase.Dispose();
        }

        public bool IsConnected()
        {
            return dBase.IsConnected();
        }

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
        /// ObjectParameter comes from System.Data.Objects, and the params array is handed to dBase
        /// as one array.
        /// </summary>
        public int ExecuteFunction(string functionName, params ObjectParameter[] parameters)
        {
            return dBase.ExecuteFunction(functionName, parameters);
        }

        public int TryExecuteFunction(string functionName, params ObjectParameter[] parameters)
        {
            return dBase.TryExecuteFunction(functionName, parameters);
        }

        public DbCommand CreateDbCommand()
        {
            return dBase.CreateDbCommand();
        }
        #endregion IBaseConnection Members

        /// <summary>
        /// Outside the interface region, but still a plain forward to dBase.
        /// </summary>
        public DateTime GetDateTimeServer()
        {
            return dBase.GetDateTimeServer();
        }

        public DateTime TryGetDateTimeServer()
        {
            return dBase.TryGetDateTimeServer();
        }

        /// <summary>
        /// Shorthand for the three-argument overload with isNullable set to false.
        /// </summary>
        public string GetStrDbValue(DbType dbType, object value)
        {
            return GetStrDbValue(dbType, value, false);
        }

        /// <summary>
        /// Unlike the members above, this does not go through dBase: it formats the value for the
        /// engine stored in DRIVER through DBValue.StrDbValue.
        /// </summary>
        public string GetStrDbValue(DbType dbType, object value, bool isNullable)
        {
            return DBValue.StrDbValue(DRIVER, dbType, value, isNullable);
        }

        /// <summary>
        /// Picks and builds the engine-specific connection from the provider string and connection
        /// values; every constructor except the DbConnection one goes through here. Because it is
        /// public, calling it again swaps in a new dBase, and this method does not call Dispose on
        /// the one it replaces.
        /// </summary>
        public void Init(string provider, string databaseServerName, string databaseName, string databaseUserName,
                         string databaseUserPassword, string databasePort)
        {
            DRIVER = DataFactory.CreateDbConnectionProvider(provider);

            // These cases mirror the DbConnection constructor's switch in a different order, so a
            // new engine has to be added to both for both construction paths to support it.
            switch (DRIVER)
            {
                case DbConnectionProvider.Interbase:
                    dBase = new InterbaseBaseConnection(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);

                    break;

                case DbConnectionProvider.Firebird:
                    dBase = new FirebirdBaseConnection(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);

                    break;

                case DbConnectionProvider.MySql:
                    dBase = new MySqlBaseConnection(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);

                    break;

                case DbConnectionProvider.Access:
                dBase = new MicrosoftAccessBaseConnection(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);

                    break;

                case DbConnectionProvider.Oracle:
                    dBase = new OracleBaseConnection(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);

                    break;

                case DbConnectionProvider.Postgre:
                    dBase = new PostgresBaseConnection(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);

                    break;

                case DbConnectionProvider.SqlServer:
                    dBase = new SqlServerBaseConnection(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);

                    break;

                case DbConnectionProvider.OdbcAccess:
                case DbConnectionProvider.OdbcOracle:
                case DbConnectionProvider.OdbcSqlServer:
                    dBase = new OdbcBaseConnection(provider, databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);

                    break;

                case DbConnectionProvider.OleDbAccess:
                case DbConnectionProvider.OleDbOracle:
                case DbConnectionProvider.OleDbSqlServer:
                    dBase = new OleDbBaseConnection(provider, databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);

                    break;
            }
        }

        /// <summary>
        /// Keeps the current engine and hands new connection values to the existing dBase. The
        /// provider must therefore already have been set by a constructor or the six-argument Init.
        /// </summary>
        public void Init(string databaseServerName, string databaseName, string databaseUserName,
                         string databaseUserPassword, string databasePort)
        {
            dBase.Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
        }

        /// <summary>
        /// This two-argument form always uses TypeGenerator.Reading, so it returns the next value
        /// without storing it in SYS_TABLE_CONTROL.
        /// </summary>
        [ObsoleteAttribute("Use o NewId para SqlServer")]
        public long GenerateID(string table, string column)
        {
            return GenerateID(table, column, TypeGenerator.Reading);
        }

        /// <summary>
        /// Makes the same reading-only call as GenerateID(table, column), but any exception is
        /// swallowed and 0 is returned. GenerateID also returns 0 when a write fails, so callers
        /// can treat 0 as no ID.
        /// </summary>
        public long TryGenerateID(string table, string column)
        {
            long fPos = 0;

            try
            {
                fPos = GenerateID(table, column, TypeGenerator.Reading);
            }
            catch
            {
            }

            return fPos;
        }

        /// <summary>
        /// Lets the caller choose Reading or Writing. Exceptions, for example from the GetDataTable
        /// calls inside GenerateID, give 0 as in the overload above.
        /// </summary>
        public long TryGenerateID(string table, string column, TypeGenerator aType)
        {
            long fPos = 0;

            try
            {
                fPos = GenerateID(table, column, aType);
            }
            catch
            {
            }

            return fPos;
        }

        #region Legado

        /// <summary>
        /// Returns the next ID for a table, preferring the counter stored in SYS_TABLE_CONTROL and
        /// falling back to the column's current maximum when the table has no counter row yet. With
        /// Writing the new value is saved; with Reading nothing is written, so two readers can get
        /// the same number.
        /// </summary>
        [ObsoleteAttribute("Use o NewId para SqlServer")]
        public long GenerateID(string table, string column, TypeGenerator rwType)
        {
            long Cod = 0;
            // The table name is quoted as a string literal because it is compared with the
            // TABLE_NAME column's values.
            string Identifica = "SELECT TABLE_NAME, CURRENT_ID FROM SYS_TABLE_CONTROL WHERE TABLE_NAME = " +
                                table.ToQuoted();

            // This uses GetDataTable rather than TryGetDataTable, so a query failure here reaches
            // the caller unless the call came through TryGenerateID.
            DataTable CodReader = dBase.GetDataTable(Identifica);
            if (CodReader != null && CodReader.Rows.Count > 0)
            {
                // When a counter row exists, the result is the stored value plus one; for example,
                // CURRENT_ID 41 gives 42.
                Cod = CodReader.Rows[0]["CURRENT_ID"].ConvertTo<long>();
                Cod = Cod + 1;
                if (rwType == TypeGenerator.Writing)
                {
                    // The WHERE clause also requires CURRENT_ID to still hold the value read above
                    // (41 in the example). If another caller has already moved it to 42, no row is
                    // updated, the count is below 1, and 0 is returned instead of a duplicate.
                    if (dBase.TryExecuteNonQuery("UPDATE SYS_TABLE_CONTROL SET CURRENT_ID = " + Cod.ToString() +
                                                 " WHERE TABLE_NAME = " + table.ToQuoted() +
                                                 " AND CURRENT_ID = " + (Cod - 1).ToString()) < 1)
                        Cod = 0;
                }
            }
            else
            {
                // Clearing only empties the first result's rows; the variable is then reused for
                // the MAX query.
                if (CodReader != null) CodReader.Clear();

                // table and column are placed into the SQL as written, unquoted, so they must be
                // valid identifiers for the current engine.
                string sqlText = "SELECT MAX( " + column + " ) AS MAXIMO FROM " + table;

                CodReader = dBase.GetDataTable(sqlText);
                // A maximum of 7 gives 8, while no rows or a maximum that is not above zero gives
                // 1.
                if (CodReader != null && CodReader.Rows.Count > 0 && CodReader.GetCell<long>("MAXIMO") > 0)
                {
                    Cod = CodReader.GetCell<long>("MAXIMO");
                    Cod = Cod + 1;
                }
                else
                {
                    Cod = 1;
                }

                // No counter row existed, so Writing inserts one holding the value about to be
                // returned. Later calls then take the SYS_TABLE_CONTROL branch and count on from
                // it.
                if (rwType == TypeGenerator.Writing)
                {
                    string Comando = "INSERT INTO SYS_TABLE_CONTROL(TABLE_NAME, CURRENT_ID) VALUES(" +
                                     table.ToQuoted() + "," + Cod.ToString() + ")";

                    // A failed or zero-row insert, which TryExecuteNonQuery reports as a count
                    // below 1, turns the result into 0.
                    if (dBase.TryExecuteNonQuery(Comando) < 1)
                        Cod = 0;
                }
            }

            // In Reading mode the value comes straight from the queries; in Writing mode 0 signals
            // that storing it failed.
            return Cod;
        }

        #endregion Legado

    }
}
