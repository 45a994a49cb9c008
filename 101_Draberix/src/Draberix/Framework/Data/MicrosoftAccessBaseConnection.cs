/*
 * Wraps an OLE DB connection to a Jet database file so callers can query it, fill DataSets and
 * DataTables, create databases and views, and copy database files for backup and restore. The
 * constructors store their arguments in private fields first. The connection string built from
 * those fields is then used to create the connection and command held in base-class fields. The
 * query and fill methods record their SQL in the shared tracking fields before running, after
 * success and on failure, so LastSqlExecuted, LastSqlSucceded and LastSqlError describe the latest
 * attempts. Many public operations have a Try twin that calls the throwing version and turns any
 * exception into 0, false or null.
 */
using Draberix.Framework.Core;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Objects;
using System.Data.OleDb;
using System.IO;
using System.Runtime.Remoting.Messaging;
namespace Draberix.Framework.Data
{
    [System.Serializable]
    public partial class MicrosoftAccessBaseConnection : BaseConnection, IBaseConnection, System.IDisposable
    {
        /// <summary>
        /// Returned by Provider; it is Access for every instance, whatever the constructor
        /// arguments.
        /// </summary>
        private const DbConnectionProvider DRIVER = DbConnectionProvider.Access;
        /// <summary>
        /// Each Fill call replaces this with a new adapter, so it only ever holds the adapter of
        /// the most recent fill.
        /// </summary>
        private OleDbDataAdapter dbDataAdapter;
        /// <summary>
        /// Path or name of the database file. It is the Data Source in ConnectionString, the source
        /// file BackupDatabase copies and the database ExistsTable checks. ExistsTableDatabase
        /// swaps it for the length of one query.
        /// </summary>
        private string _databaseName;
        /// <summary>
        /// The user, server and port values are only exposed through the read-only properties;
        /// ConnectionString does not use them.
        /// </summary>
        private string _userName;
        private string _serverName;
        /// <summary>
        /// Used as the Jet database password in ConnectionString.
        /// </summary>
        private string _userPassword;
        private string _serverPort;
        /// <summary>
        /// Wraps an existing connection instead of building one. All stored settings are left
        /// empty, so DatabaseName is empty even if the connection points at a file. The cast throws
        /// InvalidCastException when the connection is not an OleDbConnection.
        /// </summary>
        public MicrosoftAccessBaseConnection(DbConnection dbConnection)
        {
            InitDbVars("", "", "", "", "");
            this.dbConnection = dbConnection;
            dbCommand = new OleDbCommand();
            dbCommand.Connection = (OleDbConnection)this.dbConnection;
        }
        /// <summary>
        /// Each of these overloads fills the missing trailing arguments with empty strings and goes
        /// through Init, which builds a new OleDbConnection from the resulting ConnectionString.
        /// </summary>
        public MicrosoftAccessBaseConnection()
        {
            Init("", "", "", "", "");
        }
        public MicrosoftAccessBaseConnection(string databaseServerName)
        {
            Init(databaseServerName, "", "", "", "");
        }
        public MicrosoftAccessBaseConnection(string databaseServerName, string databaseName)
        {
            Init(databaseServerName, databaseName, "", "", "");
        }
        public MicrosoftAccessBaseConnection(string databaseServerName, string databaseName, string databaseUserName)
        {
            Init(databaseServerName, databaseName, databaseUserName, "", "");
        }
        public MicrosoftAccessBaseConnection(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword)
        {
            Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, "");
        }
        public MicrosoftAccessBaseConnection(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
        }
        public string DatabaseName
        {
            get
            {
                return _databaseName;
            }
        }
        public string UserName
        {
            get
            {
                return _userName;
            }
        }
        public string ServerName
        {
            get
            {
                return _serverName;
            }
        }
        public string UserPassword
        {
            get
            {
                return _userPassword;
            }
        }
        public string ServerPort
        {
            get
            {
                return _serverPort;
            }
        }
        public DbConnectionProvider Provider
        {
            get
            {
                return DRIVER;
            }
        }
        /// <summary>
        /// Setting a new connection does not rebind the Connection of the existing DbCommand, which
        /// keeps the old one. The query methods in this class read the dbConnection field on every
        /// call, so they do use the new connection.
        /// </summary>
        public DbConnection DbConnection
        {
            get
            {
                return dbConnection;
            }
            set
            {
                dbConnection = value;
            }
        }
        public DbCommand DbCommand
        {
            get
            {
                return dbCommand;
            }
            set
            {
                dbCommand = value;
            }
        }
        /// <summary>
        /// Set only after a tracked query completes. After a failure it still holds the last
        /// successful SQL, while LastSqlExecuted and LastSqlError both hold the failed one.
        /// </summary>
        public string LastSqlSucceded
        {
            get
            {
                return lastSqlSucceded;
            }
            set
            {
                lastSqlSucceded = value;
            }
        }
        /// <summary>
        /// Set just before each tracked query runs, so it shows the latest attempt whether or not
        /// that attempt succeeded.
        /// </summary>
        public string LastSqlExecuted
        {
            get
            {
                return lastSqlExecuted;
            }
            set
            {
                lastSqlExecuted = value;
            }
        }
        public string LastSqlError
        {
            get
            {
                return lastSqlError;
            }
            set
            {
                lastSqlError = value;
            }
        }
        public int CommandTimeout
        {
            get
            {
                return commandTimeout;
            }
            set
            {
                commandTimeout = value;
            }
        }
        public bool CanExecWindowsFormEvents
        {
            get
            {
                return canExecWindowsFormEvents;
            }
            set
            {
                canExecWindowsFormEvents = value;
            }
        }
        /// <summary>
        /// Built on every read from the current DatabaseName and UserPassword. Changing
        /// _databaseName, as ExistsTableDatabase does, therefore changes the string the next new
        /// connection receives. Example: DatabaseName sales.mdb and an empty password give Data
        /// Source=sales.mdb and an empty Database Password.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Jet OLEDB:Database Password={1};",
                                           DatabaseName, UserPassword);
            }
        }
        /// <summary>
        /// Checks the parent directory before the file, so a missing directory throws
        /// DirectoryNotFoundException instead of returning false. A bare file name has an empty
        /// directory part, which Directory.Exists reports as missing. This private method differs
        /// from the public ExistsDatabase only by letter case.
        /// </summary>
        private static bool ExistsDataBase(string toPathFile)
        {
            bool exists = false;
            // Only an existing directory lets the file check run.
            if (Directory.Exists(Path.GetDirectoryName(toPathFile)))
            {
                if (System.IO.File.Exists(toPathFile))
                {
                    exists = true;
                }
                else
                {
                    exists = false;
                }
            }
            else
            {
                throw new DirectoryNotFoundException(" Não é possível encontrar o diretório. " + toPathFile);
            }
            return exists;
        }
        /// <summary>
        /// Tests for a table by running select * against it on a temporary connection to the given
        /// file. Any failure, including a missing table or a missing file, gives false.
        /// </summary>
        private bool ExistsTableDatabase(string dataBase, string tableName)
        {
            bool exists = false;
            // The current database name and connection are saved so the finally block can restore
            // them. Fill reads this.dbConnection, and that swap is what points the query at the
            // other file.
            string databaseName = this.DatabaseName;
            DbConnection connection = this.dbConnection;
            OleDbConnection tempConnection = null;
            try
            {
                string sql = " select * from " + tableName;
                DataSet ds = new DataSet();
                // ConnectionString reads _databaseName, so the field must be set before the
                // temporary connection is built.
                _databaseName = dataBase;
                tempConnection = new OleDbConnection(this.ConnectionString);
                this.dbConnection = tempConnection;
                this.Fill(ds, sql);
                // Existence is judged by the DataSet gaining a table, not by any rows in it.
                if (ds.Tables.Count > 0)
                {
                    exists = true;
                }
                else
                {
                    exists = false;
                }
            }
            catch (System.Exception)
            {
                // Returning from the catch still runs the finally block, so the saved name and
                // connection are restored on every path and the temporary connection is disposed.
                return exists;
            }
            finally
            {
                this._databaseName = databaseName;
                this.dbConnection = connection;
                if (tempConnection != null)
                    tempConnection.Dispose();
            }
            return exists;
        }
        /// <summary>
        /// Reads the database's current date and time with the NOW function. It opens the
        /// connection through the base class and closes it in the finally block, so it leaves the
        /// connection closed even if it was open before.
        /// </summary>
        public System.DateTime GetDateTimeServer()
        {
            string cmdText = "SELECT NOW";
            OleDbCommand dbCmd = new OleDbCommand(cmdText, (OleDbConnection)(object)this.dbConnection);
            OleDbDataReader dbReader = null;
            // Defaults to the local clock, and that value is returned when the query gives no
            // rows.
            System.DateTime aDateTime = System.DateTime.Now;
            try
            {
                base.Open();
                this.lastSqlExecuted = cmdText;
                dbReader = dbCmd.ExecuteReader();
                this.lastSqlSucceded = cmdText;
                if (dbReader.HasRows)
                {
                    dbReader.Read();
                    aDateTime = dbReader.GetDateTime(0);
                }
            }
            catch (System.Exception e)
            {
                this.lastSqlError = cmdText;
                throw e;
            }
            finally
            {
                base.Close();
            }
            return aDateTime;
        }
        /// <summary>
        /// Falls back to the local clock on any failure, so the result alone does not tell a
        /// database time from a local one.
        /// </summary>
        public System.DateTime TryGetDateTimeServer()
        {
            System.DateTime aDateTime;
            try
            {
                aDateTime = GetDateTimeServer();
                return aDateTime;
            }
            catch
            {
                aDateTime = System.DateTime.Now;
                return aDateTime;
            }
        }
        /// <summary>
        /// Creates a new database file through an ADOX catalog. It returns 1 only when
        /// ExistsDatabase then finds the file and 0 when it does not. Invalid names and missing
        /// directories throw instead.
        /// </summary>
        public int CreateDatabase(string databaseName)
        {
            int result = 0;
            if (string.IsNullOrEmpty(databaseName))
            {
                throw new System.ArgumentNullException("databaseName cannot be null or empty." + databaseName);
            }
            ADOX.Catalog catalog;
            // The catalog object is created at run time from a COM class id and cast to the ADOX
            // type. Creation throws when that COM class cannot be instantiated on the machine.
            object dbCatalogObj = System.Activator.CreateInstance(System.Type.GetTypeFromCLSID(new System.Guid("00000602-0000-0010-8000-00AA006D2EA4")));
            catalog = (ADOX.Catalog)dbCatalogObj;
            // A name with an extension is treated as a path and must end in exactly .accdb. The
            // comparison is case-sensitive, so .ACCDB or .mdb reach the ArgumentException below.
            if ((System.IO.Path.HasExtension(databaseName) == true))
            {
                if ((System.IO.Path.GetExtension(databaseName).Equals(".accdb") == true))
                {
                    string dataBaseDir = System.IO.Path.GetDirectoryName(databaseName);
                    if ((System.IO.Directory.Exists(dataBaseDir) == true))
                    {
                        catalog.Create("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databaseName);
                        if ((this.ExistsDatabase(databaseName) == true))
                        {
                            result = 1;
                        }
                    }
                    else
                    {
                        // A missing directory is created only when the I/O setting allows it;
                        // otherwise a DirectoryNotFoundException is thrown.
                        if ((this._ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST == true))
                        {
                            System.IO.DirectoryInfo diT = System.IO.Directory.CreateDirectory(dataBaseDir);
                            if ((diT.Exists == true))
                            {
                                catalog.Create("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databaseName);
                                if ((this.ExistsDatabase(databaseName) == true))
                                {
                                    result = 1;
                                }
                            }
                            else
                            {
                                throw new System.IO.DirectoryNotFoundException(" Não é possível criar diretório de destino. " + databaseName);
                            }
                        }
                        else
                        {
                            throw new System.IO.DirectoryNotFoundException(" Não é possível criar/encontrar o diretório de destino. " + databaseName);
                        }
                    }
                }
                else
                {
                    throw new System.ArgumentException(" Extensão do arquivo inválida. " + databaseName);
                }
            }
            else
            {
                // A name without extension must pass the alphanumeric check and is created as the
                // name plus .accdb. The check afterwards passes the bare name, which
                // ExistsDatabase looks up in the current directory as .mdb and then as .accdb.
                if ((Draberix.Framework.Core.Helpers.StringHelper.IsAlphanumeric(databaseName) == true))
                {
                    catalog.Create("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databaseName + ".accdb");
                    if ((this.ExistsDatabase(databaseName) == true))
                    {
                        result = 1;
                    }

                }
                else
                {
                    throw new System.ArgumentException(" Nome da Database inválida. " + databaseName);
                }
            }
            return result;
        }
        /// <summary>
        /// Turns every exception, argument errors included, into 0. CreateDatabase also returns 0
        /// when the file cannot be confirmed, so 0 does not tell the two cases apart.
        /// </summary>
        public int TryCreateDatabase(string databaseName)
        {
            try
            {
                return CreateDatabase(databaseName);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Builds the statement by plain concatenation: name v1 and query select * from t become
        /// create view v1 as select * from t. It runs through the base class's ExecuteNonQuery and
        /// returns that result.
        /// </summary>
        public int CreateView(string name, string query)
        {
            if (string.IsNullOrEmpty(name))
                throw new System.ArgumentNullException("name cannot be null or empty." + name);
            if (string.IsNullOrEmpty(query))
                throw new System.ArgumentNullException("query cannot be null or empty." + query);
            string cmdText = "create view " + name + " as " + query;
            return base.ExecuteNonQuery(cmdText);
        }
        public int TryCreateView(string name, string query)
        {
            try
            {
                return CreateView(name, query);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// These members hide the base methods with new and simply forward to them. A call made
        /// through a variable typed as the base class runs the base method directly.
        /// </summary>
        public new void Open()
        {
            base.Open();
        }
        public new void Close()
        {
            base.Close();
        }
        public new int ExecuteNonQuery(string cmdText)
        {
            return base.ExecuteNonQuery(cmdText);
        }
        /// <summary>
        /// Returns 0 on failure, which is also a valid affected-row count.
        /// </summary>
        public int TryExecuteNonQuery(string cmdText)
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
        /// Wraps the base class's list mapping with SQL tracking. The bare throw rethrows the
        /// original exception with its stack trace intact.
        /// </summary>
        public List<T> GetListData<T>(string queryText) where T : class,new()
        {
            if (string.IsNullOrEmpty(queryText))
                throw new System.ArgumentNullException("queryText cannot be null or empty." + queryText);
            List<T> result = null;
            try
            {
                this.lastSqlExecuted = queryText;
                result = base.GetListData<T>(queryText);
                this.lastSqlSucceded = queryText;
            }
            catch
            {
                this.lastSqlError = queryText;
                throw;
            }
            return result;
        }
        /// <summary>
        /// Returns null on any failure, including an empty queryText, which GetListData rejects
        /// before tracking anything.
        /// </summary>
        public List<T> TryGetListData<T>(string queryText) where T : class,new()
        {
            List<T> result = null;
            try
            {
                return GetListData<T>(queryText);
            }
            catch
            {
                return result;
            }
        }
        /// <summary>
        /// Uses the configured overwrite setting. The 2-argument overload then adds the configured
        /// create-directory setting, so both I/O settings are read at call time, not at
        /// construction.
        /// </summary>
        public int BackupDatabase(string toFilePathName)
        {
            if (string.IsNullOrEmpty(toFilePathName))
            {
                throw new System.ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }
            int result = BackupDatabase(toFilePathName, _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);
            return result;
        }
        public int TryBackupDatabase(string toFilePathName)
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
        public int BackupDatabase(string toFilePathName, bool overwrite)
        {
            if (string.IsNullOrEmpty(toFilePathName))
            {
                throw new System.ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }
            int result = BackupDatabase(toFilePathName, overwrite, _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST);
            return result;
        }
        public int TryBackupDatabase(string toFilePathName, bool overwrite)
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
        /// Copies the file named by _databaseName to the destination and returns 1 only when
        /// ExistsDatabase then finds the copy. Only the null-or-empty check sits outside the try.
        /// Every exception thrown inside it, including the validation errors below, is caught and
        /// returned as 0.
        /// </summary>
        public int BackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
        {
            int result = 0;
            if (string.IsNullOrEmpty(toFilePathName))
            {
                throw new System.ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }
            try
            {
                string destDir = System.IO.Path.GetDirectoryName(toFilePathName);
                // When the directory exists, the destination must carry .mdb or .accdb with exact
                // case, and an existing file is replaced only when overwrite is true.
                if (System.IO.Directory.Exists(destDir) == true)
                {
                    if (System.IO.Path.HasExtension(toFilePathName) == true)
                    {
                        string fileExtension = System.IO.Path.GetExtension(toFilePathName);
                        if ((fileExtension.Equals(".mdb") == true)
                            || (fileExtension.Equals(".accdb") == true))
                        {
                            // This cannot throw for a missing directory here, because the
                            // directory check above already passed.
                            bool exist = ExistsDataBase(toFilePathName);
                            if (exist == true)
                            {
                                if (overwrite == true)
                                {
                                    // The third argument lets File.Copy replace the existing
                                    // destination.
                                    System.IO.File.Copy(this._databaseName, toFilePathName, true);
                                    if (ExistsDatabase(toFilePathName) == true)
                                    {
                                        result = 1;
                                    }
                                }
                                else
                                {
                                    throw new System.ArgumentException(" Arquivo de destino já existe e não pode ser sobrescrito. ", " overwrite " + toFilePathName);
                                }
                            }
                            else
                            {
                                // Without the overwrite argument, File.Copy throws IOException if
                                // the file has appeared since the check, and the catch turns that
                                // into 0.
                                System.IO.File.Copy(this._databaseName, toFilePathName);
                                if (ExistsDatabase(toFilePathName) == true)
                                {
                                    result = 1;
                                }
                            }
                        }
                        else
                        {
                            throw new System.ArgumentException(" Extensão do arquivo incorreta. " + toFilePathName);
                        }
                    }
                    else
                    {
                        throw new System.ArgumentException(" Arquivo sem extensão. " + toFilePathName);
                    }
                }
                else
                {
                    // In this branch an existing destination file is rejected whatever overwrite
                    // says.
                    if (createDestDirectoryPath == true)
                    {
                        System.IO.DirectoryInfo diT = System.IO.Directory.CreateDirectory(destDir);
                        if (diT.Exists == true)
                        {
                            if (System.IO.Path.HasExtension(toFilePathName) == true)
                            {
                                string fileExt = System.IO.Path.GetExtension(toFilePathName);
                                if ((fileExt.Equals(".mdb") == true)
                                    || (fileExt.Equals(".accdb") == true))
                                {
                                    bool exists = ExistsDataBase(toFilePathName);
                                    if (exists == true)
                                    {
                                        throw new System.ArgumentException(" Já existe um arquivo com esse nome! " + toFilePathName);
                                    }
                                    else
                                    {
                                        System.IO.File.Copy(this._databaseName, toFilePathName);
                                        if (ExistsDatabase(toFilePathName) == true)
                                        {
                                            result = 1;
                                        }
                                    }
                                }
                                else
                                {
                                    throw new System.ArgumentException(" Extensão do arquivo incorreta! " + toFilePathName);
                                }
                            }
                            else
                            {
                                throw new System.ArgumentException(" Arquivo sem extensão ! " + toFilePathName);
                            }
                        }
                        else
                        {
                            throw new System.IO.DirectoryNotFoundException(" Diretório não encontrado ! " + toFilePathName);
                        }
                    }
                    else
                    {
                        throw new System.IO.DirectoryNotFoundException(" Diretório não encontrado ! " + toFilePathName);
                    }
                }

                return result;

            }
            catch (System.Exception)
            {
                return 0;
            }
        }
        public int TryBackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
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
        /// Uses the configured overwrite setting. Whether a missing directory is created is read
        /// from the I/O settings inside the 3-argument overload, not passed in.
        /// </summary>
        public int RestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName)
        {
            if (string.IsNullOrEmpty(fromFilePathName))
            {
                throw new System.ArgumentNullException("fromFilePathName cannot be null or empty." + fromFilePathName);
            }
            if (string.IsNullOrEmpty(toFilePathOrDatabaseName))
            {
                throw new System.ArgumentNullException("toFilePathOrDatabaseName cannot be null or empty." + toFilePathOrDatabaseName);
            }
            int result = RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName, _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);
            return result;
        }
        public int TryRestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName)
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
        /// Copies a backup file to the target path and sets 1 right after File.Copy, without
        /// re-checking the target as BackupDatabase does. Only the null-or-empty checks throw;
        /// every exception inside the try becomes 0. Example: a fromFilePathName that does not
        /// exist raises FileNotFoundException, and the caller gets 0.
        /// </summary>
        public int RestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName, bool overwrite)
        {
            int result = 0;
            if (string.IsNullOrEmpty(fromFilePathName))
            {
                throw new System.ArgumentNullException("fromFilePathName cannot be null or empty." + fromFilePathName);
            }
            if (string.IsNullOrEmpty(toFilePathOrDatabaseName))
            {
                throw new System.ArgumentNullException("toFilePathOrDatabaseName cannot be null or empty." + toFilePathOrDatabaseName);
            }
            try
            {
                if (System.IO.File.Exists(fromFilePathName) == true)
                {
                    // Unlike BackupDatabase, this does not check the target for a .mdb or .accdb
                    // extension.
                    if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(toFilePathOrDatabaseName)) == true)
                    {
                        // When the destination directory exists, overwrite is false and the
                        // destination file exists, this throws, which results in 0.
                        if (overwrite == true || System.IO.File.Exists(toFilePathOrDatabaseName) == false)
                        {
                            // overwrite also goes to File.Copy, so when it is true an existing
                            // target is replaced.
                            System.IO.File.Copy(fromFilePathName, toFilePathOrDatabaseName, overwrite);
                            result = 1;
                        }
                        else
                        {
                            throw new System.ArgumentException(" Arquivo de base de dados já existente e não pode ser sobrescrito. " + toFilePathOrDatabaseName);
                        }
                    }
                    else
                    {
                        // Whether to create the directory comes from _ioSettings here, not from a
                        // parameter.
                        string destDir = System.IO.Path.GetDirectoryName(toFilePathOrDatabaseName);
                        if ((this._ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST == true))
                        {
                            System.IO.DirectoryInfo diT = System.IO.Directory.CreateDirectory(destDir);
                            if ((diT.Exists == true))
                            {
                                System.IO.File.Copy(fromFilePathName, toFilePathOrDatabaseName, overwrite);
                                result = 1;
                            }
                            else
                            {
                                throw new System.ArgumentException(" Não é possível criar diretório de destino. " + toFilePathOrDatabaseName);
                            }
                        }
                        else
                        {
                            throw new System.ArgumentException(" Não é possível criar/encontrar o diretório de destino. " + toFilePathOrDatabaseName);
                        }
                    }
                }
                else
                {
                    throw new System.IO.FileNotFoundException(" Não é possível encontrar o arquivo de backup não encontrado! " + fromFilePathName);
                }

                return result;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
        public int TryRestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName, bool overwrite)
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
        /// <summary>
        /// Each GetDataSet and GetDataTable overload creates an empty container, fills it with the
        /// matching Fill overload and returns it. Argument checks and SQL tracking happen in Fill.
        /// </summary>
        public DataSet GetDataSet(string sql)
        {
            DataSet ds = new DataSet();
            Fill(ds, sql);
            return ds;
        }
        public DataSet GetDataSet(string tableName, string sql)
        {
            DataSet ds = new DataSet();
            Fill(ds, tableName, sql);
            return ds;
        }
        public DataSet GetDataSet(string sql, int startRecord, int maxRecords)
        {
            DataSet ds = new DataSet();
            Fill(ds, sql, startRecord, maxRecords);
            return ds;
        }
        public DataSet GetDataSet(string tableName, string sql, int startRecord, int maxRecords)
        {
            DataSet ds = new DataSet();
            Fill(ds, tableName, sql, startRecord, maxRecords);
            return ds;
        }
        public DataTable GetDataTable(string sql)
        {
            DataTable dt = new DataTable();
            Fill(dt, sql);
            return dt;
        }
        public DataTable GetDataTable(string sql, int startRecord, int maxRecords)
        {
            DataTable dt = new DataTable();
            Fill(dt, sql, startRecord, maxRecords);
            return dt;
        }
        /// <summary>
        /// The TryGet overloads return null on any failure. The Get overloads always return a
        /// container, so null means the fill failed, not that no rows came back.
        /// </summary>
        public DataSet TryGetDataSet(string sql)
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
        public DataSet TryGetDataSet(string tableName, string sql)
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
        public DataSet TryGetDataSet(string sql, int startRecord, int maxRecords)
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
        public DataSet TryGetDataSet(string tableName, string sql, int startRecord, int maxRecords)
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
        public DataTable TryGetDataTable(string sql)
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
        public DataTable TryGetDataTable(string sql, int startRecord, int maxRecords)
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
        /// Builds a new adapter on the current connection for every call. DbDataAdapter.Fill opens
        /// a closed connection itself and closes it again afterwards, so no explicit Open is needed
        /// here. Returns the number of rows added.
        /// </summary>
        public int Fill(DataSet dataSet, string sql)
        {
            if (string.IsNullOrEmpty(sql))
                throw new System.ArgumentNullException("sql cannot be null or empty." + sql);
            int result = 0;
            try
            {
                dbDataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                result = this.dbDataAdapter.Fill(dataSet);
                this.lastSqlSucceded = sql;
            }
            catch (System.Exception e)
            {
                this.lastSqlError = sql;
                throw e;
            }
            return result;
        }
        /// <summary>
        /// Rows go into the DataSet table named tableName, which the adapter creates if the DataSet
        /// has no such table.
        /// </summary>
        public int Fill(DataSet dataSet, string tableName, string sql)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new System.ArgumentNullException("tableName cannot be null or empty." + tableName);
            }
            if (string.IsNullOrEmpty(sql))
            {
                throw new System.ArgumentNullException("sql cannot be null or empty." + sql);
            }
            int num = 0;
            try
            {
                this.dbDataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                num = this.dbDataAdapter.Fill(dataSet, tableName);
                this.lastSqlSucceded = sql;
            }
            catch (System.Exception e)
            {
                this.lastSqlError = sql;
                throw e;
            }
            return num;
        }
        /// <summary>
        /// Pages the result: the first startRecord rows are skipped and at most maxRecords are
        /// added, into a DataSet table literally named TableName. Example: startRecord 20 and
        /// maxRecords 10 load rows 21 to 30 of the result.
        /// </summary>
        public int Fill(DataSet dataSet, string sql, int startRecord, int maxRecords)
        {
            if (string.IsNullOrEmpty(sql))
                throw new System.ArgumentNullException("sql cannot be null or empty." + sql);
            int result = 0;
            try
            {
                this.dbDataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                result = this.dbDataAdapter.Fill(dataSet, startRecord, maxRecords, "TableName");
                this.lastSqlSucceded = sql;
            }
            catch (System.Exception e)
            {
                this.lastSqlError = sql;
                throw e;
            }
            return result;
        }
        /// <summary>
        /// Same paging as the previous overload, but into the table named by the caller.
        /// </summary>
        public int Fill(DataSet dataSet, string tableName, string sql, int startRecord, int maxRecords)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new System.ArgumentNullException("tableName cannot be null or empty." + tableName);
            }
            if (string.IsNullOrEmpty(sql))
            {
                throw new System.ArgumentNullException("sql cannot be null or empty." + sql);
            }
            int num = 0;
            try
            {
                this.dbDataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                num = this.dbDataAdapter.Fill(dataSet, startRecord, maxRecords, tableName);
                this.lastSqlSucceded = sql;
            }
            catch (System.Exception e)
            {
                this.lastSqlError = sql;
                throw e;
            }
            return num;
        }
        public int Fill(DataTable dataTable, string sql)
        {
            if (string.IsNullOrEmpty(sql))
                throw new System.ArgumentNullException("sql cannot be null or empty." + sql);
            int result = 0;
            try
            {
                this.dbDataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                result = this.dbDataAdapter.Fill(dataTable);
                this.lastSqlSucceded = sql;
            }
            catch (System.Exception e)
            {
                this.lastSqlError = sql;
                throw e;
            }
            return result;
        }
        /// <summary>
        /// Pages into a DataTable through the adapter's Fill overload that takes an array of
        /// tables; the array here holds only dataTable.
        /// </summary>
        public int Fill(DataTable dataTable, string sql, int startRecord, int maxRecords)
        {
            if (string.IsNullOrEmpty(sql))
                throw new System.ArgumentNullException("sql cannot be null or empty." + sql);
            int result = 0;
            try
            {
                this.dbDataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                result = this.dbDataAdapter.Fill(startRecord, maxRecords, new DataTable[]
			    {
				    dataTable
			    });
                this.lastSqlSucceded = sql;
            }
            catch (System.Exception e)
            {
                this.lastSqlError = sql;
                throw e;
            }
            return result;
        }
        /// <summary>
        /// Each TryFill returns 0 on failure, which is also what a successful query with no rows
        /// returns.
        /// </summary>
        public int TryFill(DataSet dataSet, string sql)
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
        public int TryFill(DataSet dataSet, string tableName, string sql)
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
        public int TryFill(DataSet dataSet, string sql, int startRecord, int maxRecords)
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
        public int TryFill(DataSet dataSet, string tableName, string sql, int startRecord, int maxRecords)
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
        public int TryFill(DataTable dataTable, string sql)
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
        public int TryFill(DataTable dataTable, string sql, int startRecord, int maxRecords)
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
        /// Computes the next key as the column's current maximum plus one. Only OleDbException is
        /// caught, and it returns -1. Other exceptions, such as an InvalidCastException from the
        /// connection cast, propagate to the caller.
        /// </summary>
        public int GetNextID(string tableName, string columnName)
        {
            if (string.IsNullOrEmpty(tableName))
                throw new System.ArgumentNullException("tableName cannot be null or empty." + tableName);
            if (string.IsNullOrEmpty(columnName))
                throw new System.ArgumentNullException("columnName cannot be null or empty." + columnName);
            int num = -1;
            // Names are concatenated into the SQL, so table orders and column id give select
            // max(id) from orders.
            string sql = "select max(" + columnName + ") from " + tableName;
            OleDbDataReader rec = null;
            System.Data.OleDb.OleDbCommand dbCmd = null;
            try
            {
                dbCmd = new System.Data.OleDb.OleDbCommand(sql, (OleDbConnection)this.dbConnection);
                // The connection is opened here and closed in the finally block.
                base.Open();
                this.lastSqlExecuted = sql;
                rec = dbCmd.ExecuteReader();
                this.lastSqlSucceded = sql;
                // A MAX query returns one row, so the loop body runs once. The value is converted
                // with 0 as its default before one is added. Example: a maximum of 41 returns 42.
                while (rec.Read())
                    num = ConvertType.ToInt32OrDefault(rec[0], 0) + 1;
                return num;
            }
            catch (System.Data.OleDb.OleDbException)
            {
                this.lastSqlError = sql;
                return num;
            }
            finally
            {
                if (rec != null)
                    rec.Close();
                if (dbCmd != null)
                    dbCmd.Dispose();
                base.Close();
            }
        }
        /// <summary>
        /// Returns 0 only for exceptions that GetNextID lets through; an OleDbException already
        /// comes back as -1.
        /// </summary>
        public int TryGetNextID(string tableName, string columnName)
        {
            try
            {
                return GetNextID(tableName, columnName);
            }
            catch
            {
                return 0;
            }
        }
        public bool IsConnected()
        {
            return base.IsConnected();
        }
        /// <summary>
        /// A name with an extension is checked as a full path. Any other name is looked up in the
        /// current directory, first as .mdb and then as .accdb: Sales becomes the current directory
        /// plus \Sales.mdb, then \Sales.accdb. A missing directory throws through ExistsDataBase.
        /// </summary>
        public bool ExistsDatabase(string databaseName)
        {
            if (string.IsNullOrEmpty(databaseName))
            {
                throw new System.ArgumentNullException("databaseName cannot be null or empty." + databaseName);
            }
            bool result = false;
            if ((System.IO.Path.HasExtension(databaseName) == true))
            {
                result = ExistsDataBase(databaseName);
            }
            else
            {
                string currentDirectory = System.IO.Directory.GetCurrentDirectory();
                // A literal backslash joins the current directory and the name, so lookups follow
                // Windows path form.
                string dbFile = currentDirectory + @"\" + databaseName;
                if ((ExistsDataBase(dbFile + ".mdb") == true))
                {
                    result = true;
                }
                else if ((ExistsDataBase(dbFile + ".accdb") == true))
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }
        public bool TryExistsDatabase(string databaseName)
        {
            try
            {
                return ExistsDatabase(databaseName);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Checks against the database this instance was constructed with.
        /// </summary>
        public bool ExistsTable(string tableName)
        {
            return ExistsDatabaseTable(this._databaseName, tableName);
        }
        public bool TryExistsTable(string tableName)
        {
            try
            {
                return ExistsTable(tableName);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Resolves the database as ExistsDatabase does, then tests the table in the first file
        /// found, preferring .mdb over .accdb. A database that is not found gives false. A null or
        /// empty databaseName throws from ExistsDatabase, and an empty tableName throws here.
        /// </summary>
        public bool ExistsDatabaseTable(string databaseName, string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new System.ArgumentNullException("tableName cannot be null or empty." + tableName);
            }
            bool result = false;
            if ((ExistsDatabase(databaseName) == true))
            {
                if ((System.IO.Path.HasExtension(databaseName) == true))
                {
                    result = ExistsTableDatabase(databaseName, tableName);
                }
                else
                {
                    string currentDirectory = System.IO.Directory.GetCurrentDirectory();
                    string dbFile = currentDirectory + @"\" + databaseName;
                    if ((ExistsDataBase(dbFile + ".mdb") == true))
                    {
                        result = ExistsTableDatabase(dbFile + ".mdb", tableName);
                    }
                    else if ((ExistsDataBase(dbFile + ".accdb") == true))
                    {
                        result = ExistsTableDatabase(dbFile + ".accdb", tableName);
                    }
                }
            }
            else
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Runs a saved Access query as a stored procedure, binding the parameters in order, as
        /// OleDbBaseConnection does for Access.
        /// </summary>
        public int ExecuteFunction(string functionName, params ObjectParameter[] parameters)
        {
            if (string.IsNullOrEmpty(functionName))
            {
                throw new System.ArgumentNullException(@"functionName cannot be null or empty." + functionName);
            }

            // Opens the connection directly instead of through base.Open, and this method does not
            // close it. OleDbConnection.Open throws if the connection is already open.
            dbConnection.Open();
            // Replaces the shared dbCommand field, so after this call DbCommand returns this
            // stored-procedure command.
            dbCommand = new OleDbCommand(functionName, (OleDbConnection)dbConnection);
            dbCommand.CommandType = CommandType.StoredProcedure;
            OleDbCommand cmd = (OleDbCommand)dbCommand;
            // Only the first element is tested for null. An empty array or a null first element
            // runs the procedure with no parameters.
            if (parameters != null && parameters.Length > 0 && parameters[0] != null)
            {
                foreach (ObjectParameter paramData in parameters)
                {
                    cmd.Parameters.AddWithValue(paramData.Name, paramData.Value);
                }
            }
            return cmd.ExecuteNonQuery();
        }
        public int TryExecuteFunction(string functionName, params ObjectParameter[] parameters)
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
        /// Returns a new command on the current connection, separate from the shared dbCommand
        /// field.
        /// </summary>
        public System.Data.Common.DbCommand CreateDbCommand()
        {
            OleDbCommand result = new OleDbCommand();
            result.Connection = (OleDbConnection)this.dbConnection;
            return result;
        }
        /// <summary>
        /// Defaults isNullable to false.
        /// </summary>
        public string GetStrDbValue(System.Data.DbType dbType, object value)
        {
            return GetStrDbValue(dbType, value, false);
        }
        /// <summary>
        /// Formatting is handed to DBValue with the Access provider fixed, whatever the instance's
        /// settings.
        /// </summary>
        public string GetStrDbValue(System.Data.DbType dbType, object value, bool isNullable)
        {
            return DBValue.StrDbValue(Draberix.Framework.Data.DbConnectionProvider.Access, dbType, value, isNullable);
        }
        /// <summary>
        /// The order matters: InitDbVars must store the settings before ConnectionString is read,
        /// because that property builds its text from DatabaseName and UserPassword.
        /// </summary>
        public void Init(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            InitDbVars(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
            dbConnection = new OleDbConnection(this.ConnectionString);
            dbCommand = new OleDbCommand();
            dbCommand.Connection = (OleDbConnection)this.dbConnection;
        }
        private void InitDbVars(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            // Runs on every constructor path, including the one that wraps an existing connection,
            // before the fields are stored.
            InitIOSettings();
            _serverName = databaseServerName;
            _databaseName = databaseName;
            _userName = databaseUserName;
            _userPassword = databaseUserPassword;
            _serverPort = databasePort;
        }

    
        /// <summary>
        /// Jet/ACE gives no query for a table's next AutoNumber value; use GetNextID instead.
        /// </summary>
        public int GetNextIdentID(string tableName)
        {
            throw new System.NotSupportedException("Microsoft Access não informa o próximo valor de AutoNumeração; use GetNextID.");
        }

        /// <summary>
        /// GetNextIdentID always throws, so this always returns 0.
        /// </summary>
        public int TryGetNextIdentID(string tableName)
        {
            try
            {
                return GetNextIdentID(tableName);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Checks both names, then hands them to the base class's NewIDFromControlTable with a
        /// fixed third argument. Unlike GetNextID, it does not read the table's maximum itself.
        /// </summary>
        public int NewID(string table, string column)
        {
            if (System.String.IsNullOrEmpty(table)) { throw new System.ArgumentNullException(" table cannot be null or empty " + table); }
            if (System.String.IsNullOrEmpty(column)) { throw new System.ArgumentNullException(" column cannot be null or empty." + column); }
            return NewIDFromControlTable(table, column, "?");
        }
}
}
