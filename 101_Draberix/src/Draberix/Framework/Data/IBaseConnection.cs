/*
 * Defines the contract for a connection wrapper that exposes the underlying ADO.NET connection and
 * command, the connection details and the last SQL text handled. It also declares operations for
 * queries, fills, backups, restores, ID generation and existence checks. Most operations are
 * paired with a Try-prefixed member of the same signature, so each call site picks one of two
 * forms. The connection details are get-only, and Init is the one member that takes them, in the
 * order server, database, user, password, port.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Objects;

namespace Draberix.Framework.Data
{
    public interface IBaseConnection : IDisposable
    {
        /// <summary>
        /// Both ADO.NET objects are settable, so a caller can replace the connection or command an
        /// implementation works with.
        /// </summary>
        DbConnection DbConnection { get; set; }
        DbCommand DbCommand { get; set; }
        String DatabaseName { get; }
        String UserName { get; }
        String ServerName { get; }
        String UserPassword { get; }
        String ServerPort { get; }
        DbConnectionProvider Provider { get; }
        /// <summary>
        /// Three settable strings hold the last SQL text, so callers as well as implementations can
        /// overwrite them.
        /// </summary>
        String LastSqlSucceded { get; set; }
        String LastSqlExecuted { get; set; }
        String LastSqlError { get; set; }
        Int32 CommandTimeout { get; set; }
        Boolean CanExecWindowsFormEvents { get; set; }
        String ConnectionString { get; }

        Int32 CreateDatabase(String databaseName);
        Int32 TryCreateDatabase(String databaseName);

        Int32 CreateView(String name, String query);
        Int32 TryCreateView(String name, String query);

        void Open();
        void Close();

        Int32 ExecuteNonQuery(String cmdText);
        Int32 TryExecuteNonQuery(String cmdText);
        
        /// <summary>
        /// The class, new() constraint requires T to be a reference type with a public
        /// parameterless constructor, which lets an implementation construct T instances itself.
        /// </summary>
        List<T> GetListData<T>(String query) where T : class,new();
        List<T> TryGetListData<T>(String query) where T : class,new();
        
        Int32 BackupDatabase(String toFilePathName);
        Int32 TryBackupDatabase(String toFilePathName);

        /// <summary>
        /// The backup overloads add arguments step by step: the destination path first, then an
        /// overwrite flag, then a flag for creating the destination directory path.
        /// </summary>
        Int32 BackupDatabase(String toFilePathName, Boolean overwrite);
        Int32 TryBackupDatabase(String toFilePathName, Boolean overwrite);

        Int32 BackupDatabase(String toFilePathName, Boolean overwrite, Boolean createDestDirectoryPath);
        Int32 TryBackupDatabase(String toFilePathName, Boolean overwrite, Boolean createDestDirectoryPath);

        /// <summary>
        /// Restore overloads take a source file and a target, with an optional overwrite flag as
        /// the third argument.
        /// </summary>
        Int32 RestoreDatabase(String fromFilePathName, String toFilePathOrDatabaseName);
        Int32 TryRestoreDatabase(String fromFilePathName, String toFilePathOrDatabaseName);

        Int32 RestoreDatabase(String fromFilePathName, String toFilePathOrDatabaseName, Boolean overwrite);
        Int32 TryRestoreDatabase(String fromFilePathName, String toFilePathOrDatabaseName, Boolean overwrite);

        DataSet GetDataSet(String sql);
        DataSet GetDataSet(String tableName, String sql);
        /// <summary>
        /// startRecord and maxRecords follow the paging arguments of DbDataAdapter.Fill, and the
        /// tableName overloads let the result table be named.
        /// </summary>
        DataSet GetDataSet(String sql, Int32 startRecord, Int32 maxRecords);
        DataSet GetDataSet(String tableName, String sql, Int32 startRecord, Int32 maxRecords);

        DataTable GetDataTable(String sql);
        DataTable GetDataTable(String sql, Int32 startRecord, Int32 maxRecords);

        DataSet TryGetDataSet(String sql);
        DataSet TryGetDataSet(String tableName, String sql);
        DataSet TryGetDataSet(String sql, Int32 startRecord, Int32 maxRecords);
        DataSet TryGetDataSet(String tableName, String sql, Int32 startRecord, Int32 maxRecords);

        DataTable TryGetDataTable(String sql);
        DataTable TryGetDataTable(String sql, Int32 startRecord, Int32 maxRecords);

        /// <summary>
        /// Fill overloads load rows into a DataSet or DataTable the caller already owns, rather
        /// than returning a new container as GetDataSet and GetDataTable do.
        /// </summary>
        Int32 Fill(DataSet dataSet, String sql);
        Int32 Fill(DataSet dataSet, String tableName, String sql);
        Int32 Fill(DataSet dataSet, String sql, Int32 startRecord, Int32 maxRecords);
        Int32 Fill(DataSet dataSet, String tableName, String sql, Int32 startRecord, Int32 maxRecords);

        Int32 Fill(DataTable dataTable, String sql);
        Int32 Fill(DataTable dataTable, String sql, Int32 startRecord, Int32 maxRecords);

        Int32 TryFill(DataSet dataSet, String sql);
        Int32 TryFill(DataSet dataSet, String tableName, String sql);
        Int32 TryFill(DataSet dataSet, String sql, Int32 startRecord, Int32 maxRecords);
        Int32 TryFill(DataSet dataSet, String tableName, String sql, Int32 startRecord, Int32 maxRecords);

        Int32 TryFill(DataTable dataTable, String sql);
        Int32 TryFill(DataTable dataTable, String sql, Int32 startRecord, Int32 maxRecords);

        /// <summary>
        /// There are three ID members: GetNextIdentID takes only a table, GetNextID adds a column,
        /// and NewID takes a table and column but has no Try form.
        /// </summary>
        Int32 GetNextIdentID(String tableName);
        Int32 TryGetNextIdentID(String tableName);

        Int32 GetNextID(String tableName, String columnName);
        Int32 TryGetNextID(String tableName, String columnName);

        Int32 NewID(String table, String column);

        Boolean IsConnected();

        Boolean ExistsDatabase(String databaseName);
        Boolean TryExistsDatabase(String databaseName);

        Boolean ExistsTable(String tableName);
        Boolean TryExistsTable(String tableName);

        /// <summary>
        /// ObjectParameter comes from System.Data.Objects, and params lets callers pass any number
        /// of them, including none.
        /// </summary>
        Int32 ExecuteFunction(String functionName, params ObjectParameter[] parameters);
        Int32 TryExecuteFunction(String functionName, params ObjectParameter[] parameters);

        DbCommand CreateDbCommand();

        DateTime GetDateTimeServer();
        DateTime TryGetDateTimeServer();

        /// <summary>
        /// The second overload adds isNullable; both overloads turn a value and its DbType into a
        /// string.
        /// </summary>
        String GetStrDbValue(DbType dbType, Object value);
        String GetStrDbValue(DbType dbType, Object value, Boolean isNullable);

        void Init(String databaseServerName, 
                  String databaseName, 
                  String databaseUserName,
                  String databaseUserPassword,
                  String databasePort);
    }
}
