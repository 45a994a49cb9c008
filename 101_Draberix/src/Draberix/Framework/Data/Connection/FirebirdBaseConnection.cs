/*
 * Wraps a Firebird connection and exposes queries, schema checks, ID helpers and file-level backup
 * and restore on top of the state held in BaseConnection. The constructors store server, database,
 * user, password and port, then Init builds an FbConnection from the ConnectionString property, so
 * the fields must be set before the connection exists. Query methods record their SQL text in the
 * base lastSqlExecuted, lastSqlSucceded and lastSqlError fields as they run. Backup and restore go
 * through the Firebird services classes, and a name without a drive-letter prefix is resolved
 * against the directory of the current database file. Each Try* method calls its partner and turns
 * any exception into 0, false or null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Objects;
using System.Text;

using FirebirdSql.Data.Services;
using FirebirdSql.Data.Common;
using FirebirdSql.Data.Schema;
using FirebirdSql.Data.FirebirdClient;

namespace Draberix.Framework.Data.Connection
{
    /// <summary>
    /// Each wrapper property below reads and writes the protected BaseConnection fields directly,
    /// so a value set through this class is the same one the base methods see.
    /// </summary>
    public class FirebirdBaseConnection : BaseConnection, IBaseConnection, IDisposable
    {
        #region Constantes Variáveis
        private const DbConnectionProvider DRIVER = DbConnectionProvider.Firebird;
        /// <summary>
        /// Holds only the adapter from the most recent Fill call; every Fill overload replaces it
        /// with a new adapter bound to the current dbConnection.
        /// </summary>
        private FbDataAdapter dbDataAdapter;
        /// <summary>
        /// Serves two roles: it is the Database entry of ConnectionString, and its directory
        /// anchors relative names, so with "C:\data\main.fdb" a relative name "copy.fdb" resolves
        /// to "C:\data\copy.fdb".
        /// </summary>
        private string _databaseName;
        private string _userName;
        private string _serverName;
        private string _userPassword;
        private string _serverPort;
        #endregion

        #region Construtores
        /// <summary>
        /// Wraps an existing connection instead of building one: every name field is set to an
        /// empty string, so the ConnectionString property no longer describes the wrapped
        /// connection, while backup and restore read dbConnection.ConnectionString and therefore
        /// use the passed connection's settings.
        /// </summary>
        public FirebirdBaseConnection(DbConnection dbConnection)
        {
            InitDbVars("", "", "", "", "");
            this.dbConnection = dbConnection;
            this.dbCommand = new FbCommand();
            // The cast requires the passed DbConnection to be an FbConnection; any other
            // provider's connection raises InvalidCastException here.
            this.dbCommand.Connection = (FbConnection)dbConnection;
        }
        /// <summary>
        /// Every constructor from here on funnels into Init and passes an empty string for each
        /// argument it lacks, so (server, database) leaves user, password and port empty.
        /// </summary>
        public FirebirdBaseConnection()
        {
            Init("", "", "", "", "");
        }
        public FirebirdBaseConnection(string databaseServerName)
        {
            Init(databaseServerName, "", "", "", "");
        }
        public FirebirdBaseConnection(string databaseServerName, string databaseName)
        {
            Init(databaseServerName, databaseName, "", "", "");
        }
        public FirebirdBaseConnection(string databaseServerName, string databaseName, string databaseUserName)
        {
            Init(databaseServerName, databaseName, databaseUserName, "", "");
        }
        public FirebirdBaseConnection(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword)
        {
            Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, "");
        }
        public FirebirdBaseConnection(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
        }
        #endregion

        #region Propriedades
        /// <summary>
        /// The name properties are read-only; the only way to change them is to call Init again,
        /// which also rebuilds the connection.
        /// </summary>
        public string DatabaseName
        {
            get { return this._databaseName; }
        }
        public string UserName
        {
            get { return _userName; }
        }
        public string ServerName
        {
            get { return _serverName; }
        }
        public string UserPassword
        {
            get { return this._userPassword; }
        }
        public string ServerPort
        {
            get { return _serverPort; }
        }
        /// <summary>
        /// Returns the Firebird value directly on every read.
        /// </summary>
        public DbConnectionProvider Provider
        {
            get { return DbConnectionProvider.Firebird; }
        }
        /// <summary>
        /// Replacing the connection here leaves the stored name fields and the ConnectionString
        /// property untouched, so they can then describe a different database than the one in use.
        /// </summary>
        public DbConnection DbConnection
        {
            get
            {
                return base.dbConnection;
            }
            set
            {
                base.dbConnection = value;
            }
        }
        public DbCommand DbCommand
        {
            get
            {
                return base.dbCommand;
            }
            set
            {
                base.dbCommand = value;
            }
        }
        /// <summary>
        /// Set by the methods in this class only after a statement runs without throwing, so after
        /// a failure it still holds the previous successful statement.
        /// </summary>
        public string LastSqlSucceded
        {
            get
            {
                return base.lastSqlSucceded;
            }
            set
            {
                base.lastSqlSucceded = value;
            }
        }
        /// <summary>
        /// Set before a statement runs, so after a failure it equals LastSqlError.
        /// </summary>
        public string LastSqlExecuted
        {
            get
            {
                return base.lastSqlExecuted;
            }
            set
            {
                base.lastSqlExecuted = value;
            }
        }
        public string LastSqlError
        {
            get
            {
                return base.lastSqlError;
            }
            set
            {
                base.lastSqlError = value;
            }
        }
        /// <summary>
        /// No method in this class reads this value; it is only stored in the base field.
        /// </summary>
        public int CommandTimeout
        {
            get
            {
                return base.commandTimeout;
            }
            set
            {
                base.commandTimeout = value;
            }
        }
        /// <summary>
        /// No method in this class reads this value; it is only stored in the base field.
        /// </summary>
        public bool CanExecWindowsFormEvents
        {
            get
            {
                return base.canExecWindowsFormEvents;
            }
            set
            {
                base.canExecWindowsFormEvents = value;
            }
        }
        /// <summary>
        /// Rebuilt from the fields on every read, for example "User=u; Password=p;
        /// Database=C:\db\a.fdb; DataSource=srv; ..." with ServerType and MultipleActiveResultSets
        /// fixed as literals.
        /// </summary>
        public string ConnectionString
        {
            get { return String.Format("User={0}; Password={1}; Database={2}; DataSource={3}; Charset=NONE;ServerType={4}; MultipleActiveResultSets=True;",
                                        UserName, UserPassword, DatabaseName, ServerName, 1); }
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Backs up whichever database the live connection points to, into one backup file; it
        /// reports 1 on success and 0 on any exception, so the cause of a failed backup never
        /// reaches the caller.
        /// </summary>
        private int CreateBackup(string toPathNameOrName)
        {
            FbBackup dbBackup = new FbBackup();
            try
            {
                dbBackup.ConnectionString = dbConnection.ConnectionString;
                dbBackup.BackupFiles.Add(new FbBackupFile(toPathNameOrName, 2048));
                dbBackup.Verbose = true;
                // Asks the backup to skip transactions left in limbo instead of stopping on them.
                dbBackup.Options = FbBackupFlags.IgnoreLimbo;
                dbBackup.Execute();

                return 1;
            }
            catch
            {
                return 0;
            }

        }
        /// <summary>
        /// Restores into the database named by the current connection string; the Replace and
        /// Create flags let the restore either overwrite an existing file or create a new one.
        /// </summary>
        private bool RestoreBacukp(string toPathNameOrName)
        {
            bool ok = true;

            FbRestore dbRestore = new FbRestore();
            try
            {
                dbRestore.ConnectionString = dbConnection.ConnectionString;
                dbRestore.BackupFiles.Add(new FbBackupFile(toPathNameOrName, 2048));
                dbRestore.Verbose = true;
                dbRestore.PageSize = 4096;
                dbRestore.Options = FbRestoreFlags.Replace | FbRestoreFlags.Create;
                dbRestore.Execute();
            }
            catch (Exception)
            {
                ok = false;
            }

            return ok;
        }
        /// <summary>
        /// Copies the connection string and swaps only the Database entry, so server, user and
        /// password carry over while the restored file lands at toDatabaseFile; it returns true on
        /// success and false on any exception.
        /// </summary>
        private bool RestoreBackupTo(string fromBackupFile, string toDatabaseFile)
        {
            FbRestore dbRestore = new FbRestore();
            try
            {
                // Parsing the string into a builder keeps every other setting intact; editing the
                // text by hand would have to locate the Database entry itself.
                FbConnectionStringBuilder csb = new FbConnectionStringBuilder(dbConnection.ConnectionString);
                csb.Database = toDatabaseFile;
                dbRestore.ConnectionString = csb.ConnectionString;
                dbRestore.BackupFiles.Add(new FbBackupFile(fromBackupFile, 2048));
                dbRestore.Verbose = true;
                dbRestore.PageSize = 4096;
                dbRestore.Options = FbRestoreFlags.Replace | FbRestoreFlags.Create;
                dbRestore.Execute();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Asks the server for its clock through a reader, opening the connection first and closing
        /// it in finally; when the query returns no row, the client's DateTime.Now captured above
        /// is returned instead.
        /// </summary>
        public DateTime GetDateTimeServer()
        {
            // In Firebird, adding a TIME to a DATE yields a TIMESTAMP, which is read back below as
            // a single DateTime column.
            String cmd = "SELECT CURRENT_DATE + CURRENT_TIME FROM RDB$DATABASE";
            DateTime dt = DateTime.Now;

            FbCommand dbCmd = new FbCommand(cmd, (FbConnection)dbConnection);
            FbDataReader dbReader = null;

            try
            {
                base.Open();

                base.lastSqlExecuted = cmd;
                dbReader = dbCmd.ExecuteReader();

                // Marked as succeeded as soon as the reader opens, before any row is read.
                base.lastSqlSucceded = cmd;

                if (dbReader.HasRows)
                {
                    dbReader.Read();
                    dt = dbReader.GetDateTime(0);
                }
            }
            catch (Exception e)
            {
                // The failing text is recorded before rethrowing, so callers can inspect
                // LastSqlError in their own handler.
                base.lastSqlError = cmd;

                throw e;
            }
            finally
            {
                // Runs on both the success and failure paths, after the value has been read.
                base.Close();
            }

            return dt;
        }
        /// <summary>
        /// Falls back to the local machine's clock on any failure, so the result alone does not
        /// show whether the server answered.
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
        public string GetStrDbValue(DbType dbType, object value)
        {
            return GetStrDbValue(dbType, value, false);
        }
        /// <summary>
        /// Formats the value through DBValue with the provider fixed to Firebird; the two-argument
        /// overload passes isNullable as false.
        /// </summary>
        public string GetStrDbValue(DbType dbType, object value, bool isNullable)
        {
            return DBValue.StrDbValue(DbConnectionProvider.Firebird, dbType, value, isNullable);
        }
        /// <summary>
        /// Creates a database file beside the current one: with _databaseName "C:\data\main.fdb"
        /// and databaseName "new.fdb", the new file is "C:\data\new.fdb". It returns 1 only when
        /// ExistsDatabase then finds that file, and 0 otherwise.
        /// </summary>
        public int CreateDatabase(string databaseName)
        {
            int value = 0;

            if (String.IsNullOrEmpty(databaseName)) { throw new ArgumentNullException("databaseName cannot be null or empty." + databaseName); }

            // Starts from an empty builder rather than from the live connection string, so only
            // the values set below reach CreateDatabase.
            FbConnectionStringBuilder csb = new FbConnectionStringBuilder();
            string destDir = System.IO.Path.GetDirectoryName(_databaseName);

            csb.DataSource = _databaseName;
            csb.UserID = _userName;
            csb.Password = _userPassword;
            csb.Database = destDir + @"\" + databaseName ;
            csb.ServerType = FbServerType.Default;

            string connString = csb.ConnectionString;

            // A failure here throws and propagates; only TryCreateDatabase turns it into 0.
            FbConnection.CreateDatabase(connString);

            if (ExistsDatabase(databaseName))
            {
                value = 1;
            }

            return value;
        }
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
        /// Builds the DDL by plain concatenation, so name "V_A" and query "select * from t" give
        /// "create view V_A as select * from t"; the count comes from the base ExecuteNonQuery.
        /// </summary>
        public int CreateView(string name, string query)
        {
            if (String.IsNullOrEmpty(name)) { throw new ArgumentNullException("name cannot be null or empty." + name); }
            if (String.IsNullOrEmpty(query)) { throw new ArgumentNullException("query cannot be null or empty." + query); }

            string cmdStr = "create view " + name + " as " + query;

            int value = base.ExecuteNonQuery(cmdStr);

            return value;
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
        /// Declared with new, so these members hide the base ones: a call through a BaseConnection
        /// reference reaches the base member, and a call through this type reaches this one.
        /// </summary>
        public new void Open()
        {
            base.Open();
        }
        public new void Close()
        {
            base.Close();
        }
        /// <summary>
        /// Adds an empty-text check before handing the command to the base implementation.
        /// </summary>
        public new int ExecuteNonQuery(string cmdText)
        {
            if (String.IsNullOrEmpty(cmdText)) { throw new ArgumentNullException("cmdText cannot be null or empty." + cmdText); }

            return base.ExecuteNonQuery(cmdText);
        }
        /// <summary>
        /// A result of 0 can mean either that no row was affected or that the command failed.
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
        /// Wraps the base mapping call with the executed, succeeded and error tracking; the bare
        /// throw keeps the original exception and stack trace.
        /// </summary>
        public List<T> GetListData<T>(string queryText) where T : class, new()
        {
            if (String.IsNullOrEmpty(queryText)) { throw new ArgumentNullException("queryText cannot be null or empty." + queryText); }

            List<T> list = null;

            try
            {
                base.lastSqlExecuted = queryText;
                list = base.GetListData<T>(queryText);
                base.lastSqlSucceded = queryText;
            }
            catch
            {
                base.lastSqlError = queryText;
                throw;
            }

            return list;
        }
        /// <summary>
        /// Returns null, never an empty list, when the query fails.
        /// </summary>
        public List<T> TryGetListData<T>(string queryText) where T : class, new()
        {
            List<T> list = null;
            try
            {
                return GetListData<T>(queryText);
            }
            catch
            {
                return list;
            }
        }
        /// <summary>
        /// Takes the overwrite default from _ioSettings, then the next overload adds the
        /// create-directory default, so all three overloads end in the same method.
        /// </summary>
        public int BackupDatabase(string toFilePathName)
        {
            int result = this.BackupDatabase(toFilePathName, _ioSettings.OVERWRITE_FILE_TO_COPY_IF_EXIST);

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
            int result = this.BackupDatabase(toFilePathName, overwrite, _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST);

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
        /// Validates and resolves the destination, then calls CreateBackup. Path problems such as
        /// an existing file with overwrite off, or a missing directory, raise exceptions, while a
        /// failure of the backup engine itself only yields 0.
        /// </summary>
        public int BackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
        {
            int result = 0;

            if (String.IsNullOrEmpty(toFilePathName)) { throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName); }

            // Only a drive-letter path such as "D:\bk\a.fbk" takes this branch; any other name is
            // joined to the directory of the current database file.
            if (toFilePathName.Contains(@":\"))
            {
                string destDir = System.IO.Path.GetDirectoryName(toFilePathName);

                if (System.IO.Directory.Exists(destDir))
                {
                    string fileNameToCopy = System.IO.Path.GetFileName(toFilePathName);
                    // GetFileName returns an empty string when the path ends in a separator, so
                    // "D:\bk\" reaches the exception below instead of a backup.
                    if (!String.IsNullOrEmpty(fileNameToCopy))
                    {
                        if (System.IO.File.Exists(toFilePathName))
                        {
                            if (overwrite)
                            {
                                result = CreateBackup(toFilePathName);
                            }
                            else
                            {
                                throw new ArgumentException("Arquivo de destino já existe e não pode ser sobrescrito.");
                            }
                        }
                        else
                        {
                            result = CreateBackup(toFilePathName);
                        }
                    }
                    else
                    {
                        throw new ArgumentException("Nome do arquivo não encontrado!" + toFilePathName);
                    }
                }
                else
                {
                    if (createDestDirectoryPath)
                    {
                        // CreateDirectory creates every missing level of the path; the Exists
                        // check guards the case where the directory still cannot be found
                        // afterwards.
                        System.IO.DirectoryInfo dinfo = System.IO.Directory.CreateDirectory(destDir);
                        if (dinfo.Exists)
                        {
                            string fileNameToCopy = System.IO.Path.GetFileName(toFilePathName);
                            if (!String.IsNullOrEmpty(fileNameToCopy))
                            {
                                result = CreateBackup(toFilePathName);
                            }
                            else
                            {
                                throw new ArgumentException(" Não é possível localizar o nome do arquivo  " + toFilePathName);
                            }
                        }
                        else
                        {
                            throw new System.IO.DirectoryNotFoundException(" Não é possível criar/encontrar o diretório de destino. " + toFilePathName);
                        }
                    }
                    else
                    {
                        throw new System.IO.DirectoryNotFoundException(" Não é possível criar/encontrar o diretório de destino. " + toFilePathName);
                    }
                }
            }
            else
            {
                // With _databaseName "C:\data\main.fdb" and toFilePathName "b.fbk", the target
                // becomes "C:\data\b.fbk"; the same joined path is used for both the existence
                // check and the backup.
                string destDir = System.IO.Path.GetDirectoryName(_databaseName);
                if (ExistsDatabase(destDir + @"\" + toFilePathName))
                {
                    if (overwrite)
                    {
                        result = CreateBackup(destDir + @"\" + toFilePathName);
                    }
                    else
                    {
                        throw new ArgumentException("Arquivo de destino já existe e não pode ser sobrescrito.");
                    }
                }
                else
                {
                    result = CreateBackup(destDir + @"\" + toFilePathName);
                }
            }

            return result;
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
        /// Uses the overwrite default from _ioSettings; unlike backup, the create-directory setting
        /// is always read from _ioSettings inside the three-argument overload.
        /// </summary>
        public int RestoreDatabase(string fromFilePathName, string toFilePathName)
        {
            int result = RestoreDatabase(fromFilePathName, toFilePathName, _ioSettings.OVERWRITE_FILE_TO_COPY_IF_EXIST);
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
        /// Only the argument checks and the backup-file check throw. Every failure after the
        /// temporary restore, including a refused overwrite or a missing directory, is caught below
        /// and returned as 0, and a successful copy returns 1.
        /// </summary>
        public int RestoreDatabase(string fromFilePathName, string toFilePathName, bool overwrite)
        {
            int result = 0;
            if (String.IsNullOrEmpty(fromFilePathName)) { throw new ArgumentNullException(" fromFilePathName cannot be null or empty. " + fromFilePathName); }
            if (String.IsNullOrEmpty(toFilePathName)) { throw new ArgumentNullException(" toFilePathName cannot be null or empty. " + toFilePathName); }

            if (!System.IO.File.Exists(fromFilePathName))
            {
                throw new System.IO.FileNotFoundException(" Não foi possível localizar o arquivo de backup. " + fromFilePathName);
            }

            bool ok = false;
            // The backup is first restored into a temporary database file. The destination is then
            // produced by copying that file, and the temporary file is removed afterwards.
            string restoredFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            // RestoreBackupTo catches its own errors and returns false; in that case the throw
            // further down is caught and the method returns 0.
            ok = RestoreBackupTo(fromFilePathName, restoredFile);

            try
            {
                if (ok)
                {
                    // Uses the same drive-letter rule as BackupDatabase: a destination such as
                    // "E:\db\x.fdb" is used as given.
                    if (toFilePathName.Contains(@":\"))
                    {
                        string destDir = System.IO.Path.GetDirectoryName(toFilePathName);
                        if (System.IO.Directory.Exists(destDir))
                        {
                            if (System.IO.File.Exists(toFilePathName))
                            {
                                if (overwrite)
                                {
                                    // Overwriting is allowed at file level too; the overwrite
                                    // argument has already been checked above.
                                    System.IO.File.Copy(restoredFile, toFilePathName, true);
                                    result = 1;
                                }
                                else
                                {
                                    throw new ArgumentException(" Arquivo de destino já existe e não pode ser sobrescrito. " + toFilePathName);
                                }
                            }
                            else
                            {
                                string fileNameToCopy = System.IO.Path.GetFileName(toFilePathName);
                                if (!String.IsNullOrEmpty(fileNameToCopy))
                                {
                                    System.IO.File.Copy(restoredFile, toFilePathName, true);
                                    result = 1;
                                }
                                else
                                {
                                    throw new ArgumentException(" Não é possível localizar o nome do arquivo. " + toFilePathName);
                                }
                            }
                        }
                        else
                        {
                            // Unlike BackupDatabase, there is no parameter for creating a missing
                            // destination directory; only the setting in _ioSettings decides.
                            if (_ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST)
                            {
                                System.IO.DirectoryInfo dinfo = System.IO.Directory.CreateDirectory(destDir);
                                if (dinfo.Exists)
                                {
                                    string fileNameToCopy = System.IO.Path.GetFileName(toFilePathName);
                                    if (!String.IsNullOrEmpty(fileNameToCopy))
                                    {
                                        System.IO.File.Copy(restoredFile, toFilePathName, true);
                                        result = 1;
                                    }
                                    else
                                    {
                                        throw new ArgumentException(" Não é possível localizar o nome do arquivo  " + toFilePathName);
                                    }
                                }
                                else
                                {
                                    throw new System.IO.DirectoryNotFoundException(" Não é possível criar/encontrar o diretório de destino. " + toFilePathName);
                                }
                            }
                            else
                            {
                                throw new System.IO.DirectoryNotFoundException(" Não é possível criar/encontrar o diretório de destino. " + toFilePathName);
                            }
                        }
                    }
                    else
                    {
                        // A relative name is checked and copied in the directory of the current
                        // database file, so "x.fdb" becomes "C:\data\x.fdb" when the database is
                        // "C:\data\main.fdb".
                        if (ExistsDatabase(toFilePathName))
                        {
                            if (overwrite)
                            {
                                string destDir = System.IO.Path.GetDirectoryName(_databaseName);
                                System.IO.File.Copy(restoredFile, destDir + @"\" + toFilePathName, true);
                                result = 1;
                            }
                            else
                            {
                                throw new ArgumentException("Arquivo de destino já existe e não pode ser sobrescrito.");
                            }
                        }
                        else
                        {
                            string destDir = System.IO.Path.GetDirectoryName(_databaseName);
                            System.IO.File.Copy(restoredFile, destDir + @"\" + toFilePathName, true);
                            result = 1;
                        }
                    }
                }
                else
                {
                    // Raised inside the try, so it is caught below and turns into a return value
                    // of 0.
                    throw new ArgumentException("Não foi possível realizar a restauração do banco de dados." + fromFilePathName);
                }

                return result;
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                // Deleting a file that does not exist does not throw, so this line also runs when
                // the restore never produced the temporary file.
                System.IO.File.Delete(restoredFile);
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
        /// Each GetDataSet overload builds a fresh DataSet, fills it through the matching Fill
        /// overload and lets exceptions propagate.
        /// </summary>
        public DataSet GetDataSet(string sql)
        {
            DataSet dataSet = new DataSet();
            Fill(dataSet, sql);
            return dataSet;
        }
        public DataSet GetDataSet(string tableName, string sql)
        {
            DataSet dataSet = new DataSet();
            Fill(dataSet, tableName, sql);
            return dataSet;
        }
        /// <summary>
        /// Paged form: the rows land in a table named "TableName", as set by the matching Fill
        /// overload.
        /// </summary>
        public DataSet GetDataSet(string sql, int startRecord, int maxRecords)
        {
            DataSet dataSet = new DataSet();
            Fill(dataSet, sql, startRecord, maxRecords);
            return dataSet;
        }
        public DataSet GetDataSet(string tableName, string sql, int startRecord, int maxRecords)
        {
            DataSet dataSet = new DataSet();
            Fill(dataSet, tableName, sql, startRecord, maxRecords);
            return dataSet;
        }
        /// <summary>
        /// Returns a new table filled through Fill(DataTable, string); exceptions propagate to the
        /// caller.
        /// </summary>
        public DataTable GetDataTable(string sql)
        {
            DataTable dtabTable = new DataTable();
            Fill(dtabTable, sql);

            return dtabTable;
        }
        public DataTable GetDataTable(string sql, int startRecord, int maxRecords)
        {
            DataTable dtabTable = new DataTable();
            Fill(dtabTable, sql, startRecord, maxRecords);

            return dtabTable;
        }
        /// <summary>
        /// Returns null on any failure, so callers must check for null before touching Tables.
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
        /// Builds a new adapter on the current connection for every call; DbDataAdapter.Fill opens
        /// a closed connection and closes it again itself, and it returns the number of rows added.
        /// </summary>
        public int Fill(DataSet dataSet, string sql)
        {
            if (String.IsNullOrEmpty(sql)) { throw new ArgumentNullException(" sql cannot be null or empty " + sql); }

            int result = 0;

            try
            {
                dbDataAdapter = new FbDataAdapter(sql, (FbConnection)dbConnection);

                base.lastSqlExecuted = sql;

                result = dbDataAdapter.Fill(dataSet);
            }
            catch (Exception e)
            {
                base.lastSqlError = sql;

                // Rethrows the same exception object after recording the failing SQL text.
                throw e;
            }

            return result;
        }
        /// <summary>
        /// Same as the previous overload, but the rows go into the DataSet table named tableName,
        /// which must not be empty.
        /// </summary>
        public int Fill(DataSet dataSet, string tableName, string sql)
        {
            if (String.IsNullOrEmpty(tableName)) { throw new ArgumentNullException(" tableName cannot be null or empty " + tableName); }
            if (String.IsNullOrEmpty(sql)) { throw new ArgumentNullException(" sql cannot be null or empty " + sql); }

            int result = 0;

            try
            {
                dbDataAdapter = new FbDataAdapter(sql, (FbConnection)dbConnection);
                base.lastSqlExecuted = sql;

                result = dbDataAdapter.Fill(dataSet, tableName);
                base.lastSqlSucceded = sql;
            }
            catch (Exception e)
            {
                base.lastSqlError = sql;

                throw e;
            }

            return result;
        }
        public int Fill(DataSet dataSet, string sql, int startRecord, int maxRecords)
        {
            if (String.IsNullOrEmpty(sql)) { throw new ArgumentNullException(" sql cannot be null or empty " + sql); }

            int result = 0;

            try
            {
                dbDataAdapter = new FbDataAdapter(sql, (FbConnection)dbConnection);
                base.lastSqlExecuted = sql;

                // startRecord is zero-based: startRecord 20 with maxRecords 10 keeps result rows
                // 20 to 29. The adapter still reads and discards the earlier rows on the client.
                result = dbDataAdapter.Fill(dataSet, startRecord, maxRecords, "TableName");
                base.lastSqlSucceded = sql;
            }
            catch (Exception e)
            {
                base.lastSqlError = sql;

                throw e;
            }

            return result;
        }
        public int Fill(DataSet dataSet, string tableName, string sql, int startRecord, int maxRecords)
        {
            if (String.IsNullOrEmpty(tableName)) { throw new ArgumentNullException(" tableName cannot be null or empty " + tableName); }
            if (String.IsNullOrEmpty(sql)) { throw new ArgumentNullException(" sql cannot be null or empty " + sql); }

            int result = 0;

            try
            {
                dbDataAdapter = new FbDataAdapter(sql, (FbConnection)dbConnection);
                base.lastSqlExecuted = sql;

                // Same paging rule as the overload above, but the rows go into the caller's table
                // name instead of the literal "TableName".
                result = dbDataAdapter.Fill(dataSet, startRecord, maxRecords, tableName);
                base.lastSqlSucceded = sql;
            }
            catch (Exception e)
            {
                base.lastSqlError = sql;

                throw e;
            }

            return result;
        }
        public int Fill(DataTable dataTable, string sql)
        {
            if (String.IsNullOrEmpty(sql)) { throw new ArgumentNullException(" sql cannot be null or empty " + sql); }

            int result = 0;

            try
            {
                dbDataAdapter = new FbDataAdapter(sql, (FbConnection)dbConnection);
                base.lastSqlExecuted = sql;

                result = dbDataAdapter.Fill(dataTable);
                base.lastSqlSucceded = sql;
            }
            catch (Exception e)
            {
                base.lastSqlError = sql;

                throw e;
            }

            return result;
        }
        public int Fill(DataTable dataTable, string sql, int startRecord, int maxRecords)
        {
            if (String.IsNullOrEmpty(sql)) { throw new ArgumentNullException(" sql cannot be null or empty " + sql); }

            int result = 0;

            try
            {
                dbDataAdapter = new FbDataAdapter(sql, (FbConnection)dbConnection);
                base.lastSqlExecuted = sql;

                // Uses the DataTable-array form of Fill, passing the single table as its only
                // element.
                result = dbDataAdapter.Fill(startRecord, maxRecords, dataTable);
                base.lastSqlSucceded = sql;
            }
            catch (Exception e)
            {
                base.lastSqlError = sql;

                throw e;
            }

            return result;
        }
        /// <summary>
        /// 0 is returned both for a failed query and for an empty result, so the two cannot be told
        /// apart here.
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
        /// Returns the column's highest value plus one: with a maximum of 41 the result is 42, and
        /// for an empty table MAX yields NULL and the result is 1. A value outside the Int32 range
        /// makes Convert.ToInt32 throw.
        /// </summary>
        public int GetNextID(string tableName, string columnName)
        {
            if (String.IsNullOrEmpty(tableName)) { throw new ArgumentNullException(" tableName cannot be null or empty " + tableName); }
            if (String.IsNullOrEmpty(columnName)) { throw new ArgumentNullException(" columnNamed cannot be null or empty." + columnName); }

            string sql = "select max(" + columnName + ") from " + tableName;

            DataSet dataSet = new DataSet();
            Fill(dataSet, sql);

            // An aggregate query without GROUP BY always returns exactly one row, so Tables[0] and
            // Rows[0] are present when Fill succeeds.
            DataTable dtables = dataSet.Tables[0];
            int newId = 0;

            DataRow drow = dtables.Rows[0];
            if (!drow.IsNull(0))
                newId = Convert.ToInt32(drow[0]) + 1;
            else
                newId = 1;

            return newId;
        }
        /// <summary>
        /// Since GetNextID returns at least 1 in normal operation, 0 marks a failure here.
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
        /// <summary>
        /// Like Open and Close, these hide the base members with new rather than overriding them.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
        }
        public new bool IsConnected()
        {
            return base.IsConnected();
        }
        /// <summary>
        /// Checks the local file system with File.Exists and does not query the server: "D:\x.fdb"
        /// is tested as given, while "x.fdb" is tested in the directory of the current database
        /// file.
        /// </summary>
        public bool ExistsDatabase(string databaseName)
        {
            if (String.IsNullOrEmpty(databaseName)) { throw new ArgumentNullException(" databaseName cannot be null or empty." + databaseName); }

            bool result = false;

            if (databaseName.Contains(@":\"))
            {
                if (System.IO.File.Exists(databaseName))
                {
                    result = true;
                }
            }
            else
            {
                string destDir = System.IO.Path.GetDirectoryName(_databaseName);
                string filePathName = destDir + @"\" + databaseName;
                if (System.IO.File.Exists(filePathName))
                {
                    result = true;
                }
            }

            return result;
        }
        /// <summary>
        /// Any exception, including the one raised for an empty name, becomes false.
        /// </summary>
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
        /// Looks the name up in RDB$RELATIONS with single quotes doubled, so "O'X" is sent as
        /// 'O''X'. The match is exact, so unquoted names stored in uppercase will not match a
        /// lowercase argument, and because views are also listed in RDB$RELATIONS, a view name
        /// returns true as well.
        /// </summary>
        public bool ExistsTable(string tableName)
        {
            if (String.IsNullOrEmpty(tableName)) { throw new ArgumentNullException(" tableName cannot be null or empty." + tableName); }

            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("SELECT * FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = '").Append(tableName.Replace("'", "''")).Append("'");

            DataSet dataSet = new DataSet();
            Fill(dataSet, sbSql.ToString());

            DataTable dtTables = dataSet.Tables[0];
            // Any row at all means the name exists; the columns themselves are not read.
            bool value = dtTables.Rows.Count > 0;

            return value;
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
        /// Opens the connection if needed and leaves it open afterwards, replaces the shared
        /// dbCommand with a stored-procedure command named functionName, binds each parameter by
        /// name and value, and returns the provider's ExecuteNonQuery result.
        /// </summary>
        public int ExecuteFunction(string functionName, params ObjectParameter[] parameters)
        {
            if (String.IsNullOrEmpty(functionName)) { throw new ArgumentNullException("functionName cannot be null or empty." + functionName); }

            int result = 0;

            if (this.dbConnection.State != ConnectionState.Open)
                this.dbConnection.Open();
            // From here on the dbCommand field holds this procedure command instead of the one
            // created in Init.
            this.dbCommand = new FbCommand(functionName, (FbConnection)dbConnection);
            this.dbCommand.CommandType = CommandType.StoredProcedure;
            FbCommand fbCmd = (FbCommand)this.dbCommand;
            // A null params array, as when null is passed explicitly, skips the binding block.
            if (parameters != null && parameters.Length > 0)
            {
                // When the first element is null, no parameters are added at all, even if later
                // elements are set. An empty array adds no parameters.
                if (parameters[0] != null)
                {
                    foreach (ObjectParameter item in parameters)
                    {
                        fbCmd.Parameters.AddWithValue(item.Name, item.Value);
                    }
                }
            }

            result = fbCmd.ExecuteNonQuery();

            return result;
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
        /// Returns a new command bound to the current connection on every call; it is not stored in
        /// dbCommand.
        /// </summary>
        public DbCommand CreateDbCommand()
        {
            FbCommand dbCmd = new FbCommand();
            dbCmd.Connection = (FbConnection)this.dbConnection;

            return dbCmd;
        }
        #endregion

        #region Métodos - Init

        /// <summary>
        /// The fields must be set first because ConnectionString reads them when the FbConnection
        /// is built. Calling Init again replaces the connection and command objects without closing
        /// the previous ones.
        /// </summary>
        public void Init(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            InitDbVars(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);

            this.dbConnection = new FbConnection(ConnectionString);
            this.dbCommand = new FbCommand();
            this.dbCommand.Connection = (FbConnection)this.dbConnection;
        }

        /// <summary>
        /// InitIOSettings runs here because _ioSettings supplies the overwrite and create-directory
        /// defaults read by the backup and restore overloads.
        /// </summary>
        private void InitDbVars(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            InitIOSettings();

            this._serverName = databaseServerName;
            this._databaseName = databaseName;
            this._userName = databaseUserName;
            this._userPassword = databaseUserPassword;
            this._serverPort = databasePort;
        }

        #endregion
    
        /// <summary>
        /// Next value of the table's identity column: the current value of its generator plus the
        /// generator's increment (Firebird 3 identity columns).
        /// </summary>
        public int GetNextIdentID(string tableName)
        {
            if (string.IsNullOrEmpty(tableName)) { throw new ArgumentNullException("tableName cannot be null or empty." + tableName); }

            // Finds the generator behind the table's identity column by joining the table's fields
            // to RDB$GENERATORS; only the first row read is used.
            string strSql = "SELECT TRIM(g.RDB$GENERATOR_NAME), g.RDB$GENERATOR_INCREMENT FROM RDB$RELATION_FIELDS f " +
                            "JOIN RDB$GENERATORS g ON g.RDB$GENERATOR_NAME = f.RDB$GENERATOR_NAME " +
                            "WHERE f.RDB$RELATION_NAME = @TABLE_NAME";
            try
            {
                // Opens through this class's Open; the method does not close the connection
                // afterwards.
                Open();
                string generator = null;
                int increment = 1;
                using (FbCommand cmd = new FbCommand(strSql, (FbConnection)this.dbConnection))
                {
                    // Unquoted names are stored in uppercase in the system tables, so "clientes"
                    // is looked up as "CLIENTES"; a table created with a quoted mixed-case name
                    // will not match.
                    cmd.Parameters.AddWithValue("@TABLE_NAME", tableName.ToUpper());
                    lastSqlExecuted = strSql;
                    using (FbDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            generator = dr.GetString(0);
                            // Falls back to an increment of 1 when the column is NULL.
                            increment = Core.ConvertType.ToInt32OrDefault(dr[1], 1);
                        }
                    }
                }
                // Raised inside the try, so it is recorded in lastSqlError along with the lookup
                // query and rethrown to the caller.
                if (generator == null) { throw new ArgumentException("Tabela sem coluna de identidade: " + tableName); }

                // GEN_ID with a step of 0 reads the current value without advancing it; the name
                // is double-quoted with embedded quotes doubled.
                strSql = "SELECT GEN_ID(\"" + generator.Replace("\"", "\"\"") + "\", 0) FROM RDB$DATABASE";
                using (FbCommand cmd = new FbCommand(strSql, (FbConnection)this.dbConnection))
                {
                    lastSqlExecuted = strSql;
                    int current = Core.ConvertType.ToInt32OrDefault(cmd.ExecuteScalar(), 0);
                    lastSqlSucceded = strSql;
                    // With a current value of 10 and an increment of 5 the result is 15; an
                    // increment of zero or less is treated as 1, so 10 gives 11.
                    return current + (increment <= 0 ? 1 : increment);
                }
            }
            catch (Exception)
            {
                // strSql holds whichever query was assigned last, so a failure in the second step
                // records the GEN_ID query.
                lastSqlError = strSql;
                throw;
            }
        }

        /// <summary>
        /// Returns 0 on any failure, including tables that have no identity column.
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

        public int NewID(string table, string column)
        {
            if (String.IsNullOrEmpty(table)) { throw new ArgumentNullException(" table cannot be null or empty " + table); }
            if (String.IsNullOrEmpty(column)) { throw new ArgumentNullException(" column cannot be null or empty." + column); }
            return NewIDFromControlTable(table, column, "@p");
        }
}
}
