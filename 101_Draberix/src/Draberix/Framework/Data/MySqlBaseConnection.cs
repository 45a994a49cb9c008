/*
 * Wraps a MySQL connection so callers can run commands, fill DataSet and DataTable objects, check
 * whether databases and tables exist, compute next ids, and dump or load databases through
 * MySqlBackup. Most constructors store server, database, user, password and port, then build a
 * MySqlConnection from the ConnectionString property, plus a command bound to it. The constructor
 * taking a DbConnection adopts that connection instead and leaves the stored settings empty. Most
 * queries go through the Fill overloads, which build a fresh adapter on the shared connection and
 * record the statement in lastSqlExecuted, then in lastSqlSucceded on success or lastSqlError on
 * failure. Most throwing methods have a Try twin that catches any exception and returns 0, false,
 * null or the local clock. Identifiers the class builds into SQL go through QuoteIdentifier, and
 * literal names through MySqlHelper.EscapeString.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Data.Common;

using System.Data.Objects;
using System.Data.Objects.DataClasses;

using System.IO;
using System.Linq;
using System.Text;

using MySql.Data.MySqlClient;

namespace Draberix.Framework.Data
{
  /// <summary>
  /// The connection, command, timeout and SQL-tracking fields used here (dbConnection, dbCommand,
  /// commandTimeout, lastSqlExecuted, lastSqlSucceded, lastSqlError, canExecWindowsFormEvents) come
  /// from BaseConnection. This class adds MySQL-specific construction, data adapters, schema
  /// lookups and backup.
  /// </summary>
  [Serializable]
  public class MySqlBaseConnection : BaseConnection, IBaseConnection, IDisposable
  {

    #region Members

    private const DbConnectionProvider DRIVER = DbConnectionProvider.MySql;
    /// <summary>
    /// Every Fill call replaces this with a new adapter, so only the adapter from the most recent
    /// query is kept.
    /// </summary>
    private MySqlDataAdapter dbMySqlDataAdapter;
    /// <summary>
    /// These hold the connection settings as given to the constructor, and ConnectionString is
    /// rebuilt from them on each read. They stay empty when the instance adopts an existing
    /// DbConnection.
    /// </summary>
    private string _databaseName;
    private string _userName;
    private string _serverName;
    private string _userPassword;
    private string _serverPort;

    /// <summary>
    /// Each backup or restore call assigns a new MySqlBackup here, so this holds the one from the
    /// last such call.
    /// </summary>
    private MySqlBackup mySqlBackup;

    #endregion

    #region Cosntructors

    /// <summary>
    /// Adopts an existing connection without reading its settings. The five fields stay empty, so
    /// ConnectionString and DatabaseName return empty values, and ExistsTable fails its empty-name
    /// check. The cast to MySqlConnection throws InvalidCastException for a connection of another
    /// provider type.
    /// </summary>
    public MySqlBaseConnection(DbConnection dbConnection)
    {
      InitDbVars("", "", "", "", "");

      this.dbConnection = dbConnection;
      this.dbCommand = new MySqlCommand();
      this.dbCommand.Connection = (MySqlConnection)this.dbConnection;
    }
    /// <summary>
    /// Each remaining constructor passes its arguments to Init and fills the rest with empty
    /// strings. An omitted part shows up as an empty value in the connection string, and an omitted
    /// port is left out entirely.
    /// </summary>
    public MySqlBaseConnection()
    {
      Init("", "", "", "", "");
    }
    public MySqlBaseConnection(String databaseServerName)
    {
      Init(databaseServerName, "", "", "", "");
    }
    public MySqlBaseConnection(String databaseServerName, String databaseName)
    {
      Init(databaseServerName, databaseName, "", "", "");
    }
    public MySqlBaseConnection(String databaseServerName,
                                 String databaseName,
                                 String databaseUserName)
    {
      Init(databaseServerName, databaseName, databaseUserName, "", "");
    }
    public MySqlBaseConnection(String databaseServerName,
                                 String databaseName,
                                 String databaseUserName,
                                 String databaseUserPassword)
    {
      Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, "");
    }
    /// <summary>
    /// Only this overload supplies a port; the others pass an empty one, so no Port clause is
    /// emitted for them.
    /// </summary>
    public MySqlBaseConnection(String databaseServerName,
                                 String databaseName,
                                 String databaseUserName,
                                 String databaseUserPassword,
                                 String databasePort)
    {
      Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// These are read-only views of the constructor values; there is no setter, so different
    /// settings need a new instance.
    /// </summary>
    public String DatabaseName
    {
      get { return _databaseName; }
    }

    public String UserName
    {
      get { return _userName; }
    }

    public String ServerName
    {
      get { return _serverName; }
    }

    public String UserPassword
    {
      get { return _userPassword; }
    }

    public String ServerPort
    {
      get { return _serverPort; }
    }

    public DbConnectionProvider Provider
    {
      get { return DbConnectionProvider.MySql; }
    }

    /// <summary>
    /// The setter replaces only the connection, and dbCommand keeps whatever Connection it already
    /// had. Fill, GetDateTimeServer and CreateDbCommand build their adapter or command from this
    /// property each time, so they pick up the new value.
    /// </summary>
    public DbConnection DbConnection
    {
      get { return this.dbConnection; }
      set { this.dbConnection = value; }
    }

    public DbCommand DbCommand
    {
      get { return this.dbCommand; }
      set { this.dbCommand = value; }
    }

    /// <summary>
    /// These expose the base tracking fields. A statement is stored as executed before it runs, as
    /// succeeded after it completes, and as the error when it throws, so after a failure
    /// LastSqlExecuted and LastSqlError hold the same text.
    /// </summary>
    public String LastSqlSucceded
    {
      get { return lastSqlSucceded; }
      set { lastSqlSucceded = value; }
    }

    public String LastSqlExecuted
    {
      get { return lastSqlExecuted; }
      set { lastSqlExecuted = value; }
    }

    public String LastSqlError
    {
      get { return lastSqlError; }
      set { lastSqlError = value; }
    }

    public Boolean CanExecWindowsFormEvents
    {
      get { return canExecWindowsFormEvents; }
      set { canExecWindowsFormEvents = value; }
    }

    public String ConnectionString
    {
      get
      {
        // Built on each read from the stored fields; an empty field yields an empty value in the
        // string, except the port, which is left out when empty.
        String connString = String.Format("Server={0}; Database={1}; Uid={2}; Pwd={3};",
                                     this.ServerName, this.DatabaseName,
                                     this.UserName, this.UserPassword);
        // For example, server db1 with every other part empty gives "Server=db1; Database=; Uid=;
        // Pwd=;". A port of 3307 appends " Port=3307;".
        if (!String.IsNullOrEmpty(this.ServerPort))
          connString += String.Format(" Port={0};", this.ServerPort);
        return connString;
      }
    }

    public Int32 CommandTimeout
    {
      get { return this.commandTimeout; }
      set { this.commandTimeout = value; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Asks the server for its clock with SELECT NOW() on a new command over the shared connection.
    /// The result starts as the local DateTime.Now, so an empty result still returns a value.
    /// base.Close sits in finally, so it runs whether the query succeeds or throws.
    /// </summary>
    public DateTime GetDateTimeServer()
    {
      String cmdText = "SELECT NOW()";
      DateTime serverDateTime = DateTime.Now;

      MySqlCommand dbCmdDynamic = new MySqlCommand(cmdText, (MySqlConnection)this.dbConnection);
      MySqlDataReader dbDataReader = null;

      try
      {
        base.Open();

        lastSqlExecuted = cmdText;
        dbDataReader = dbCmdDynamic.ExecuteReader();
        lastSqlSucceded = cmdText;

        // SELECT NOW() yields a single row, so one Read reaches it; without rows the local default
        // is returned.
        if (dbDataReader.HasRows)
        {
          dbDataReader.Read();
          serverDateTime = dbDataReader.GetDateTime(0);
        }
      }
      catch (Exception exc)
      {
        // The error text is recorded before rethrowing, and the finally block still closes the
        // connection afterwards.
        lastSqlError = cmdText;
        throw exc;
      }
      finally
      {
        base.Close();
      }

      return serverDateTime;
    }
    /// <summary>
    /// Falls back to the local clock on any failure, so the caller gets a time either way and
    /// cannot tell which clock it came from.
    /// </summary>
    public DateTime TryGetDateTimeServer()
    {
      try
      {
        return GetDateTimeServer();
      }
      catch
      {
        return DateTime.Now;
      }
    }

    /// <summary>
    /// The name is backtick-quoted, so for example sales gives create database `sales`. Returns
    /// whatever base.ExecuteNonQuery reports for the statement.
    /// </summary>
    public Int32 CreateDatabase(String databaseName)
    {
      if (String.IsNullOrEmpty(databaseName))
      {
        throw new ArgumentNullException("databaseName cannot be null or empty." + databaseName);
      }

      String cmdText = "create database " + QuoteIdentifier(databaseName);
      Int32 rowsAffected = base.ExecuteNonQuery(cmdText);

      return rowsAffected;
    }
    /// <summary>
    /// Any failure becomes 0, the same value a statement reporting no affected rows would give.
    /// </summary>
    public Int32 TryCreateDatabase(String databaseName)
    {
      try
      {
        return this.CreateDatabase(databaseName);
      }
      catch
      {
        return 0;
      }
    }

    /// <summary>
    /// Only the view name is quoted. The query is appended verbatim after "as", so it must already
    /// be a complete SELECT statement in MySQL syntax.
    /// </summary>
    public Int32 CreateView(String name, String query)
    {
      if (String.IsNullOrEmpty(name))
      {
        throw new ArgumentNullException("name cannot be null or empty." + name);
      }
      if (String.IsNullOrEmpty(query))
      {
        throw new ArgumentNullException("query cannot be null or empty." + query);
      }

      String cmdText = "create view " + QuoteIdentifier(name) + " as " + query;
      Int32 rowsAffected = base.ExecuteNonQuery(cmdText);

      return rowsAffected;
    }
    public Int32 TryCreateView(String name, String query)
    {
      try
      {
        return this.CreateView(name, query);
      }
      catch
      {
        return 0;
      }
    }

    /// <summary>
    /// Open and Close delegate to BaseConnection. This lets a caller working through the interface
    /// keep the shared connection open across several calls.
    /// </summary>
    public void Open()
    {
      base.Open();
    }
    public void Close()
    {
      base.Close();
    }

    /// <summary>
    /// Rejects null or empty text before handing it to the base implementation, which performs the
    /// execution.
    /// </summary>
    public Int32 ExecuteNonQuery(String cmdText)
    {
      if (String.IsNullOrEmpty(cmdText))
      {
        throw new ArgumentNullException("cmdText cannot be null or empty." + cmdText);
      }

      return base.ExecuteNonQuery(cmdText);
    }
    public Int32 TryExecuteNonQuery(String cmdText)
    {
      try
      {
        return ExecuteNonQuery(cmdText);
      }
      catch
      {
        return 0;
      }
    }

    /// <summary>
    /// Records the query as executed, lets the base class map the result rows to new T instances,
    /// then marks the query succeeded. On failure it records the error text and rethrows the same
    /// exception.
    /// </summary>
    public List<T> GetListData<T>(String queryText) where T : class, new()
    {
      if (String.IsNullOrEmpty(queryText))
      {
        throw new ArgumentNullException("queryText cannot be null or empty." + queryText);
      }

      List<T> list = null;

      try
      {
        lastSqlExecuted = queryText;
        list = base.GetListData<T>(queryText);
        lastSqlSucceded = queryText;
      }
      catch
      {
        lastSqlError = queryText;
        throw;
      }

      return list;
    }
    /// <summary>
    /// Returns null when the query is empty and when the base call fails. In the second case
    /// LastSqlError still holds the query text.
    /// </summary>
    public List<T> TryGetListData<T>(String queryText) where T : class, new()
    {
      List<T> list = null;

      try
      {
        list = this.GetListData<T>(queryText);
      }
      catch
      {
      }

      return list;
    }

    /// <summary>
    /// Exports the database described by the connection's ConnectionString into the given file
    /// through MySqlBackup, and returns 1 when Export completes. The backup object is built from
    /// the connection string, not from the shared connection object.
    /// </summary>
    public Int32 BackupDatabase(String toFilePathName)
    {
      if (String.IsNullOrEmpty(toFilePathName))
      {
        throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
      }

      try
      {
        mySqlBackup = new MySqlBackup(this.dbConnection.ConnectionString);
        mySqlBackup.ExportInfo.FileName = toFilePathName;
        mySqlBackup.Export();

        return 1;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    public Int32 TryBackupDatabase(String toFilePathName)
    {
      try
      {
        return BackupDatabase(toFilePathName);
      }
      catch
      {
        return 0;
      }
    }

    /// <summary>
    /// Performs the same export, but when overwrite is false an existing target file raises
    /// IOException before Export runs. When overwrite is true, the existing path is handed to
    /// MySqlBackup unchanged.
    /// </summary>
    public Int32 BackupDatabase(String toFilePathName, Boolean overwrite)
    {
      if (String.IsNullOrEmpty(toFilePathName))
      {
        throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
      }

      try
      {
        if (!overwrite && File.Exists(toFilePathName))
          throw new IOException("File already exists: " + toFilePathName);

        mySqlBackup = new MySqlBackup(this.dbConnection.ConnectionString);
        mySqlBackup.ExportInfo.FileName = toFilePathName;
        mySqlBackup.Export();

        return 1;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    public Int32 TryBackupDatabase(String toFilePathName, Boolean overwrite)
    {
      try
      {
        return BackupDatabase(toFilePathName, overwrite);
      }
      catch
      {
        return 0;
      }
    }

    /// <summary>
    /// Can create the destination folders first, then applies the same overwrite check and export
    /// as the two-argument overload.
    /// </summary>
    public Int32 BackupDatabase(String toFilePathName,
                               Boolean overwrite,
                               Boolean createDestDirectoryPath)
    {
      if (String.IsNullOrEmpty(toFilePathName))
      {
        throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
      }

      try
      {
        // Path.GetDirectoryName returns an empty string for a bare name, so for backups/db.sql the
        // backups folder is created, while for db.sql no folder is created.
        if (createDestDirectoryPath && !String.IsNullOrEmpty(Path.GetDirectoryName(toFilePathName)))
          Directory.CreateDirectory(Path.GetDirectoryName(toFilePathName));

        if (!overwrite && File.Exists(toFilePathName))
          throw new IOException("File already exists: " + toFilePathName);

        mySqlBackup = new MySqlBackup(this.dbConnection.ConnectionString);
        mySqlBackup.ExportInfo.FileName = toFilePathName;
        mySqlBackup.Export();

        return 1;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    public Int32 TryBackupDatabase(String toFilePathName,
                                      Boolean overwrite,
                                      Boolean createDestDirectoryPath)
    {
      try
      {
        return BackupDatabase(toFilePathName, overwrite, createDestDirectoryPath);
      }
      catch
      {
        return 0;
      }
    }

    /// <summary>
    /// Loads a dump from fromFilePathName through a MySqlBackup built on the shared MySqlConnection
    /// object itself. toFilePathName is passed to SetTargetDatabase, so it names the database the
    /// import goes into. Returns 1 once Import completes.
    /// </summary>
    public Int32 RestoreDatabase(String fromFilePathName,
                                     String toFilePathName)
    {
      if (String.IsNullOrEmpty(fromFilePathName))
      {
        throw new ArgumentNullException(" fromFilePathName cannot be null or empty " + fromFilePathName);
      }
      if (String.IsNullOrEmpty(toFilePathName))
      {
        throw new ArgumentNullException(" toFilePathOrDatabaseName cannot be null or empty " + toFilePathName);
      }

      try
      {
        mySqlBackup = new MySqlBackup((MySqlConnection)this.dbConnection);
        mySqlBackup.ImportInfo.SetTargetDatabase(toFilePathName);
        mySqlBackup.ImportInfo.FileName = fromFilePathName;
        mySqlBackup.Import();

        return 1;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    /// <summary>
    /// The second argument is passed through unchanged as the import's target.
    /// </summary>
    public Int32 TryRestoreDatabase(String fromFilePathName,
                                    String toFilePathOrDatabaseName)
    {
      try
      {
        return RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName);
      }
      catch
      {
        return 0;
      }
    }

    /// <summary>
    /// Each GetDataSet overload creates a new DataSet, fills it through the matching Fill overload
    /// and returns it, discarding Fill's row count.
    /// </summary>
    public DataSet GetDataSet(String sql)
    {
      DataSet _dataSet = new DataSet();

      Fill(_dataSet, sql);

      return _dataSet;
    }
    public DataSet GetDataSet(String tableName, String sql)
    {
      DataSet _dataSet = new DataSet();

      Fill(_dataSet, tableName, sql);

      return _dataSet;
    }
    /// <summary>
    /// Without a table name, the paged overload puts its rows in a table named "TableName", as set
    /// by the paged Fill. The unpaged overload instead gets the adapter's default name, Table.
    /// </summary>
    public DataSet GetDataSet(String sql, Int32 startRecord, Int32 maxRecords)
    {
      DataSet _dataSet = new DataSet();

      Fill(_dataSet, sql, startRecord, maxRecords);

      return _dataSet;
    }
    public DataSet GetDataSet(String tableName, String sql, Int32 startRecord, Int32 maxRecords)
    {
      DataSet _dataSet = new DataSet();

      Fill(_dataSet, tableName, sql, startRecord, maxRecords);

      return _dataSet;
    }

    /// <summary>
    /// Follows the same pattern, but for a single DataTable filled directly.
    /// </summary>
    public DataTable GetDataTable(String sql)
    {
      DataTable _dataTable = new DataTable();

      Fill(_dataTable, sql);

      return _dataTable;
    }
    public DataTable GetDataTable(String sql, Int32 startRecord, Int32 maxRecords)
    {
      DataTable _dataTable = new DataTable();

      Fill(_dataTable, sql, startRecord, maxRecords);

      return _dataTable;
    }

    /// <summary>
    /// Returns null on any failure, including an empty sql argument, so callers must check the
    /// result before using Tables.
    /// </summary>
    public DataSet TryGetDataSet(String sql)
    {
      try
      {
        return GetDataSet(sql);
      }
      catch
      {
        return null;
      }
    }
    public DataSet TryGetDataSet(String tableName, String sql)
    {
      try
      {
        return GetDataSet(tableName, sql);
      }
      catch
      {
        return null;
      }
    }
    public DataSet TryGetDataSet(String sql, Int32 startRecord, Int32 maxRecords)
    {
      try
      {
        return GetDataSet(sql, startRecord, maxRecords);
      }
      catch
      {
        return null;
      }
    }
    public DataSet TryGetDataSet(String tableName, String sql, Int32 startRecord, Int32 maxRecords)
    {
      try
      {
        return GetDataSet(tableName, sql, startRecord, maxRecords);
      }
      catch
      {
        return null;
      }
    }

    public DataTable TryGetDataTable(String sql)
    {
      try
      {
        return GetDataTable(sql);
      }
      catch
      {
        return null;
      }
    }
    public DataTable TryGetDataTable(String sql, Int32 startRecord, Int32 maxRecords)
    {
      try
      {
        return GetDataTable(sql, startRecord, maxRecords);
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Every Fill overload follows the same steps: validate, create a MySqlDataAdapter on the
    /// shared connection, record the statement as executed, fill, then record it as succeeded. The
    /// adapter opens a closed connection for the fill and closes it again, and it leaves an already
    /// open connection open. The result is the number of rows added or refreshed.
    /// </summary>
    public Int32 Fill(DataSet dataSet, String sql)
    {
      if (String.IsNullOrEmpty(sql))
      {
        throw new ArgumentNullException(" sql cannot be null or empty " + sql);
      }

      Int32 rowsCount = 0;

      try
      {
        // The new adapter replaces any earlier one in the field.
        dbMySqlDataAdapter = new MySqlDataAdapter(sql, (MySqlConnection)this.dbConnection);
        lastSqlExecuted = sql;
        rowsCount = dbMySqlDataAdapter.Fill(dataSet);
        lastSqlSucceded = sql;
      }
      catch (Exception ex)
      {
        lastSqlError = sql;
        throw ex;
      }

      return rowsCount;
    }
    /// <summary>
    /// Rows go into the named table, which the adapter creates when the DataSet lacks it and adds
    /// to when it already exists.
    /// </summary>
    public Int32 Fill(DataSet dataSet, String tableName, String sql)
    {
      if (String.IsNullOrEmpty(tableName))
      {
        throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
      }
      if (String.IsNullOrEmpty(sql))
      {
        throw new ArgumentNullException(" sql cannot be null or empty " + sql);
      }

      Int32 rowsCount = 0;

      try
      {
        dbMySqlDataAdapter = new MySqlDataAdapter(sql, (MySqlConnection)this.dbConnection);
        lastSqlExecuted = sql;
        rowsCount = dbMySqlDataAdapter.Fill(dataSet, tableName);
        lastSqlSucceded = sql;
      }
      catch (Exception ex)
      {
        lastSqlError = sql;
        throw ex;
      }

      return rowsCount;
    }
    /// <summary>
    /// startRecord is zero-based and maxRecords caps the rows added. For example, startRecord 20
    /// and maxRecords 10 add result rows 21 through 30, while maxRecords 0 takes all rows from
    /// startRecord on. The skipped rows are still read from the server.
    /// </summary>
    public Int32 Fill(DataSet dataSet, String sql, Int32 startRecord, Int32 maxRecords)
    {
      if (String.IsNullOrEmpty(sql))
      {
        throw new ArgumentNullException(" sql cannot be null or empty " + sql);
      }

      Int32 rowsCount = 0;

      try
      {
        dbMySqlDataAdapter = new MySqlDataAdapter(sql, (MySqlConnection)this.dbConnection);
        lastSqlExecuted = sql;
        // The literal "TableName" becomes the DataTable name in the DataSet, so callers of this
        // overload find their rows under Tables["TableName"].
        rowsCount = dbMySqlDataAdapter.Fill(dataSet, startRecord, maxRecords, "TableName");
        lastSqlSucceded = sql;
      }
      catch (Exception ex)
      {
        lastSqlError = sql;
        throw ex;
      }

      return rowsCount;
    }
    public Int32 Fill(DataSet dataSet, String tableName, String sql, Int32 startRecord, Int32 maxRecords)
    {
      if (String.IsNullOrEmpty(tableName))
      {
        throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
      }
      if (String.IsNullOrEmpty(sql))
      {
        throw new ArgumentNullException(" sql cannot be null or empty " + sql);
      }

      Int32 rowsCount = 0;

      try
      {
        dbMySqlDataAdapter = new MySqlDataAdapter(sql, (MySqlConnection)this.dbConnection);
        lastSqlExecuted = sql;
        rowsCount = dbMySqlDataAdapter.Fill(dataSet, startRecord, maxRecords, tableName);
        lastSqlSucceded = sql;
      }
      catch (Exception ex)
      {
        lastSqlError = sql;
        throw ex;
      }

      return rowsCount;
    }

    /// <summary>
    /// The DataTable overloads fill the caller's table directly, adding to any rows it already
    /// contains.
    /// </summary>
    public Int32 Fill(DataTable dataTable, String sql)
    {
      if (String.IsNullOrEmpty(sql))
      {
        throw new ArgumentNullException(" sql cannot be null or empty " + sql);
      }

      Int32 rowsCount = 0;

      try
      {
        dbMySqlDataAdapter = new MySqlDataAdapter(sql, (MySqlConnection)this.dbConnection);
        lastSqlExecuted = sql;
        rowsCount = dbMySqlDataAdapter.Fill(dataTable);
        lastSqlSucceded = sql;
      }
      catch (Exception ex)
      {
        lastSqlError = sql;
        throw ex;
      }

      return rowsCount;
    }
    public Int32 Fill(DataTable dataTable, String sql, Int32 startRecord, Int32 maxRecords)
    {
      if (String.IsNullOrEmpty(sql))
      {
        throw new ArgumentNullException(" sql cannot be null or empty " + sql);
      }

      Int32 rowsCount = 0;

      try
      {
        dbMySqlDataAdapter = new MySqlDataAdapter(sql, (MySqlConnection)this.dbConnection);
        lastSqlExecuted = sql;
        // This adapter overload takes start and max before the table, the reverse of the DataSet
        // paging overload's order.
        rowsCount = dbMySqlDataAdapter.Fill(startRecord, maxRecords, dataTable);
        lastSqlSucceded = sql;
      }
      catch (Exception ex)
      {
        lastSqlError = sql;
        throw ex;
      }

      return rowsCount;
    }

    /// <summary>
    /// Each TryFill returns 0 on any failure, which matches what a successful query with no rows
    /// returns.
    /// </summary>
    public Int32 TryFill(DataSet dataSet, String sql)
    {
      try
      {
        return Fill(dataSet, sql);
      }
      catch
      {
        return 0;
      }
    }
    public Int32 TryFill(DataSet dataSet, String tableName, String sql)
    {
      try
      {
        return Fill(dataSet, tableName, sql);
      }
      catch
      {
        return 0;
      }
    }
    public Int32 TryFill(DataSet dataSet, String sql, Int32 startRecord, Int32 maxRecords)
    {
      try
      {
        return Fill(dataSet, sql, startRecord, maxRecords);
      }
      catch
      {
        return 0;
      }
    }
    public Int32 TryFill(DataSet dataSet, String tableName, String sql, Int32 startRecord, Int32 maxRecords)
    {
      try
      {
        return Fill(dataSet, tableName, sql, startRecord, maxRecords);
      }
      catch
      {
        return 0;
      }
    }

    public Int32 TryFill(DataTable dataTable, String sql)
    {
      try
      {
        return Fill(dataTable, sql);
      }
      catch
      {
        return 0;
      }
    }
    public Int32 TryFill(DataTable dataTable, String sql, Int32 startRecord, Int32 maxRecords)
    {
      try
      {
        return Fill(dataTable, sql, startRecord, maxRecords);
      }
      catch
      {
        return 0;
      }
    }

    /// <summary>
    /// Reads the AUTO_INCREMENT counter for a table from information_schema. The name is escaped as
    /// a string literal rather than quoted as an identifier. The filter is on table_name alone, and
    /// Rows[0] takes the first matching row.
    /// </summary>
    public Int32 GetNextIdentID(String tableName)
    {
      if (String.IsNullOrEmpty(tableName))
      {
        throw new ArgumentNullException("tableName cannot be null or empty." + tableName);
      }

      StringBuilder sqlStr = new StringBuilder();
      // The initial -1 is never returned, because the method either reads a value or throws.
      Int32 id = -1;

      sqlStr.Append("select auto_increment from information_schema.tables ");
      sqlStr.Append("where table_name='").Append(MySqlHelper.EscapeString(tableName)).Append("'");

      try
      {
        DataSet dataSet = new DataSet();
        Fill(dataSet, sqlStr.ToString());
        // A table name with no match yields an empty table, so Rows[0] throws. The catch then
        // records the query and rethrows.
        DataTable dataTable = dataSet.Tables[0];
        DataRow dataRow = dataTable.Rows[0];
        id = Convert.ToInt32(dataRow[0]);
      }
      catch (Exception ex)
      {
        lastSqlError = sqlStr.ToString();
        throw ex;
      }

      return id;
    }
    /// <summary>
    /// Returns 0 on any failure, including an empty table name.
    /// </summary>
    public Int32 TryGetNextIdentID(String tableName)
    {
      try
      {
        return this.GetNextIdentID(tableName);
      }
      catch
      {
        return 0;
      }
    }

    /// <summary>
    /// Computes the next value as MAX(column) + 1 from a new query on each call, with no
    /// reservation of the value.
    /// </summary>
    public Int32 GetNextID(String tableName, String columnName)
    {
      if (String.IsNullOrEmpty(tableName))
      {
        throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
      }
      if (String.IsNullOrEmpty(columnName))
      {
        throw new ArgumentNullException(" columnNamed cannot be null or empty." + columnName);
      }

      // For example, table db.orders and column id produce select max(`id`) from `db`.`orders`.
      string sql = "select max(" + QuoteIdentifier(columnName) + ") from " + QuoteIdentifier(tableName);
      Int32 nextValue = 0;

      try
      {
        DataSet dataSet = new DataSet();
        Fill(dataSet, sql);
        DataTable dataTable = dataSet.Tables[0];
        DataRow dataRow = dataTable.Rows[0];

        // An empty table gives a NULL maximum, so the first id is 1. A maximum of 41 gives 42.
        if (!dataRow.IsNull(0))
          nextValue = Convert.ToInt32(dataRow[0]) + 1;
        else
          nextValue = 1;
      }
      catch (Exception ex)
      {
        lastSqlError = sql;
        throw ex;
      }

      return nextValue;
    }
    public Int32 TryGetNextID(String tableName, String columnName)
    {
      try
      {
        return this.GetNextID(tableName, columnName);
      }
      catch
      {
        return 0;
      }
    }

    /// <summary>
    /// Disposal and the connectivity check are delegated to BaseConnection.
    /// </summary>
    public void Dispose()
    {
      base.Dispose();
    }
    public bool IsConnected()
    {
      return base.IsConnected();
    }

    /// <summary>
    /// Looks the name up in information_schema.schemata, and a returned row means the database
    /// exists. The name is escaped as a string literal.
    /// </summary>
    public Boolean ExistsDatabase(String databaseName)
    {
      if (String.IsNullOrEmpty(databaseName))
      {
        throw new ArgumentNullException(" databaseName cannot be null or empty." + databaseName);
      }

      String sql = "select * from information_schema.schemata where schema_name='" + MySqlHelper.EscapeString(databaseName) + "'";

      try
      {
        DataSet dataSet = new DataSet();
        Fill(dataSet, sql);
        DataTable dataTable = dataSet.Tables[0];
        Boolean exists = (dataTable.Rows.Count > 0);
        return exists;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    public Boolean TryExistsDatabase(String databaseName)
    {
      try
      {
        return this.ExistsDatabase(databaseName);
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Uses the database name given at construction, so an instance built with an empty database
    /// name throws ArgumentNullException here.
    /// </summary>
    public Boolean ExistsTable(String tableName)
    {
      return this.ExistsDatabaseTable(_databaseName, tableName);
    }
    public Boolean TryExistsTable(String tableName)
    {
      try
      {
        return this.ExistsTable(tableName);
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Requires a row in INFORMATION_SCHEMA.TABLES matching both schema and table name. MySQL lists
    /// views in that table too, so a view name also returns true.
    /// </summary>
    public Boolean ExistsDatabaseTable(String databaseName, String tableName)
    {
      if (String.IsNullOrEmpty(databaseName))
      {
        throw new ArgumentNullException(" databaseName cannot be null or empty." + databaseName);
      }
      if (String.IsNullOrEmpty(tableName))
      {
        throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
      }

      StringBuilder sqlBuilder = new StringBuilder();

      try
      {
        sqlBuilder.Append("select * from INFORMATION_SCHEMA.TABLES ");
        sqlBuilder.Append("where TABLE_SCHEMA='").Append(MySqlHelper.EscapeString(databaseName)).Append("'");
        sqlBuilder.Append(" and TABLE_NAME='").Append(MySqlHelper.EscapeString(tableName)).Append("'");

        DataSet dataSet = new DataSet();
        Fill(dataSet, sqlBuilder.ToString());
        DataTable dataTable = dataSet.Tables[0];

        Boolean exists = (dataTable.Rows.Count > 0);
        return exists;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    /// <summary>
    /// Returns false on any failure, including empty arguments, which reads the same as "not
    /// found".
    /// </summary>
    public Boolean TryExistsDatabaseTable(String databaseName, String tableName)
    {
      try
      {
        return this.ExistsDatabaseTable(databaseName, tableName);
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Runs a stored procedure by name, passing each ObjectParameter's Name and Value, and returns
    /// the driver's ExecuteNonQuery count. It replaces the shared dbCommand with this procedure
    /// command, so later readers of DbCommand see it.
    /// </summary>
    public Int32 ExecuteFunction(String functionName, params ObjectParameter[] parameters)
    {
      if (String.IsNullOrEmpty(functionName))
      {
        throw new ArgumentNullException("functionName cannot be null or empty." + functionName);
      }

      Int32 rowsAffected = 0;

      // The connection is opened directly here rather than through base.Open, and this method
      // closes it again before returning.
      dbConnection.Open();

      try
      {
        dbCommand = new MySqlCommand(functionName, (MySqlConnection)this.dbConnection);
        dbCommand.CommandType = CommandType.StoredProcedure;

        MySqlCommand cmd = (MySqlCommand)dbCommand;

        if (parameters != null)
        {
          // A null array, an empty array or a null first element all result in no parameters being
          // added.
          if (parameters.Length > 0 && parameters[0] != null)
          {
            foreach (ObjectParameter parameter in parameters)
            {
              cmd.Parameters.AddWithValue(parameter.Name, parameter.Value);
            }
          }
        }

        rowsAffected = cmd.ExecuteNonQuery();
      }
      finally
      {
        // Closing in finally releases the connection even when the procedure throws.
        dbConnection.Close();
      }

      return rowsAffected;
    }
    public Int32 TryExecuteFunction(String functionName, params ObjectParameter[] parameters)
    {
      try
      {
        return ExecuteFunction(functionName, parameters);
      }
      catch
      {
        return 0;
      }
    }

    /// <summary>
    /// Returns a fresh command bound to the current connection, leaving the shared dbCommand as it
    /// is.
    /// </summary>
    public DbCommand CreateDbCommand()
    {
      MySqlCommand command = new MySqlCommand();
      command.Connection = (MySqlConnection)this.dbConnection;
      return command;
    }
    /// <summary>
    /// Formatting is delegated to DBValue.StrDbValue with the MySql provider, and the two-argument
    /// form passes isNullable as false.
    /// </summary>
    public String GetStrDbValue(System.Data.DbType dbType, Object value)
    {
      return GetStrDbValue(dbType, value, false);
    }
    public String GetStrDbValue(System.Data.DbType dbType, Object value, Boolean isNullable)
    {
      return DBValue.StrDbValue(DbConnectionProvider.MySql, dbType, value, isNullable);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Stores the settings first, then builds the connection. The order matters because
    /// ConnectionString reads the fields that InitDbVars has just set.
    /// </summary>
    public void Init(String databaseServerName,
                      String databaseName,
                      String databaseUserName,
                      String databaseUserPassword,
                      String databasePort)
    {
      InitDbVars(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);

      // The connection string is read only once, here. Later reads of the property rebuild the
      // text but never change this connection.
      this.dbConnection = new MySqlConnection(this.ConnectionString);
      this.dbCommand = new MySqlCommand();
      this.dbCommand.Connection = (MySqlConnection)this.dbConnection;
    }

    /// <summary>
    /// Plain assignment, so nulls are stored as they are. String.Format renders a null as empty
    /// text in ConnectionString.
    /// </summary>
    private void InitDbVars(String databaseServerName,
                             String databaseName,
                             String databaseUserName,
                             String databaseUserPassword,
                             String databasePort)
    {
      this._serverName = databaseServerName;
      this._databaseName = databaseName;
      this._userName = databaseUserName;
      this._userPassword = databaseUserPassword;
      this._serverPort = databasePort;
    }

    /// <summary>
    /// Splits a possibly dotted name on dots and wraps each part in backticks, doubling any
    /// backtick inside it. For example, db.`my table` becomes `db`.`my table`, and a`b becomes
    /// `a``b`.
    /// </summary>
    private static String QuoteIdentifier(String name)
    {
      String[] parts = name.Split('.');
      for (int i = 0; i < parts.Length; i++)
      {
        String part = parts[i];
        // A part that is already wrapped, at least two characters long, is unwrapped and its
        // doubled backticks collapsed. Quoting it again then reproduces the same text instead of
        // adding a second layer.
        if (part.Length >= 2 && part.StartsWith("`") && part.EndsWith("`"))
          part = part.Substring(1, part.Length - 2).Replace("``", "`");
        parts[i] = "`" + part.Replace("`", "``") + "`";
      }
      return String.Join(".", parts);
    }

    #endregion

  
    /// <summary>
    /// Without overwrite an existing target database is refused; otherwise the dump is applied to it.
    /// </summary>
    public Int32 RestoreDatabase(String fromFilePathName, String toFilePathOrDatabaseName, Boolean overwrite)
    {
      // When overwrite is false, ExistsDatabase runs first, so an empty target name fails there
      // with its own ArgumentNullException. With overwrite true, the check is skipped and the
      // import proceeds into the existing database.
      if (!overwrite && ExistsDatabase(toFilePathOrDatabaseName))
      {
        throw new ArgumentException("Banco de dados de destino já existe e não pode ser sobrescrito." + toFilePathOrDatabaseName);
      }
      return RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName);
    }
    /// <summary>
    /// Returns 0 on any failure, including a refused overwrite.
    /// </summary>
    public Int32 TryRestoreDatabase(String fromFilePathName, String toFilePathOrDatabaseName, Boolean overwrite)
    {
      try
      {
        return RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName, overwrite);
      }
      catch
      {
        return 0;
      }
    }

    public Int32 NewID(String table, String column)
    {
      if (String.IsNullOrEmpty(table)) { throw new ArgumentNullException(" table cannot be null or empty " + table); }
      if (String.IsNullOrEmpty(column)) { throw new ArgumentNullException(" column cannot be null or empty." + column); }
      return NewIDFromControlTable(table, column, "@p");
    }
}
}
