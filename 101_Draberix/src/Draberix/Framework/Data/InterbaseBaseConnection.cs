using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Objects;
using System.IO;
using System.Text;

using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;

namespace Draberix.Framework.Data
{
/// <summary>
/// Connection to an Interbase/Firebird database.
/// </summary>
[Serializable()]
public class InterbaseBaseConnection : BaseConnection, IBaseConnection, IDisposable
{
    private const DbConnectionProvider DRIVER =
                            DbConnectionProvider.Interbase;

    private FbDataAdapter dbDataAdapter;

    private string _databaseName;
    private string _userName;
    private string _serverName;
    private string _userPassword;
    private string _serverPort;

    /// <summary>
    /// Initializes a new instance of the <see cref="InterbaseBaseConnection"/> class.
    /// </summary>
    /// <param name="dbConnection">The db connection.</param>
    public InterbaseBaseConnection(DbConnection dbConnection)
    {
        // This constructor leaves all the name fields empty. ConnectionString and the
        // relative-path helpers therefore do not describe the connection that was passed in.
        InitDbVars("", "", "", "", "");
        this.dbConnection = dbConnection;
        this.dbCommand = new FbCommand();
        // The cast requires the supplied connection to be an FbConnection; any other DbConnection
        // throws InvalidCastException here.
        this.dbCommand.Connection = (FbConnection)this.dbConnection;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InterbaseBaseConnection"/> class.
    /// </summary>
    public InterbaseBaseConnection()
    {
        this.Init("", "", "", "", "");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InterbaseBaseConnection"/> class.
    /// </summary>
    /// <param name="databaseServerName">Name of the database server.</param>
    public InterbaseBaseConnection(string databaseServerName)
    {
        this.Init(databaseServerName, "", "", "", "");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InterbaseBaseConnection"/> class.
    /// </summary>
    /// <param name="databaseServerName">Name of the database server.</param>
    /// <param name="databaseName">Name of the database.</param>
    public InterbaseBaseConnection(string databaseServerName, string databaseName)
    {
        this.Init(databaseServerName, databaseName, "", "", "");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InterbaseBaseConnection"/> class.
    /// </summary>
    /// <param name="databaseServerName">Name of the database server.</param>
    /// <param name="databaseName">Name of the database.</param>
    /// <param name="databaseUserName">Name of the database user.</param>
    public InterbaseBaseConnection(string databaseServerName, string databaseName, string databaseUserName)
    {
        this.Init(databaseServerName, databaseName, databaseUserName, "", "");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InterbaseBaseConnection"/> class.
    /// </summary>
    /// <param name="databaseServerName">Name of the database server.</param>
    /// <param name="databaseName">Name of the database.</param>
    /// <param name="databaseUserName">Name of the database user.</param>
    /// <param name="databaseUserPassword">The database user password.</param>
    public InterbaseBaseConnection(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword)
    {
        this.Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, "");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InterbaseBaseConnection"/> class.
    /// </summary>
    /// <param name="databaseServerName">Name of the database server.</param>
    /// <param name="databaseName">Name of the database.</param>
    /// <param name="databaseUserName">Name of the database user.</param>
    /// <param name="databaseUserPassword">The database user password.</param>
    /// <param name="databasePort">The database port.</param>
    public InterbaseBaseConnection(string databaseServerName, string databaseName, string databaseUserName,
                                    string databaseUserPassword, string databasePort)
    {
        this.Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
    }

    public string DatabaseName
    {
        get { return _databaseName; }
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
        get { return _userPassword; }
    }

    public string ServerPort
    {
        get { return _serverPort; }
    }

    /// <summary>
    /// Gets the provider.
    /// </summary>
    /// <value>The provider.</value>
    public DbConnectionProvider Provider
    {
        get { return DbConnectionProvider.Interbase; }
    }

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
        get
        {
            return this.lastSqlError;
        }
        set
        {
            this.lastSqlError = value;
        }
    }

    public int CommandTimeout
    {
        get
        {
            return this.commandTimeout;
        }
        set
        {
            this.commandTimeout = value;
        }
    }

    public bool CanExecWindowsFormEvents
    {
        get { return this.canExecWindowsFormEvents; }
        set { this.canExecWindowsFormEvents = value; }
    }

    /// <summary>
    /// Gets the connection string.
    /// </summary>
    /// <value>The connection string.</value>
    public string ConnectionString
    {
        get
        {
            // Dialect 3 and Charset NONE are fixed for every connection. Port is left empty when
            // no port is given, for example "Port=;".
            const string connSettings = @"User={0}; Password={1}; Database={2}; DataSource={3}; " +
                                            "Port={4}; Dialect=3; Charset=NONE; Role=; Connection lifetime=0; " +
                                            "Connection timeout=15; Pooling=True; Packet Size=8192; Server Type=0";
            object[] oargs = { this.UserName, this.UserPassword, this.DatabaseName, this.ServerName, this.ServerPort };
            return String.Format(connSettings, oargs);
        }
    }
                    
                    

    /// <summary>
    /// Cria um backup do banco de dados
    /// </summary>
    /// <param name="toPathNameOrName">Caminho do arquivo do backup</param>
    /// <returns>Total de aquivos copiados</returns>
    private int CreateBackup(string toPathNameOrName)
    {
        // Returns 1 when the service call completes and 0 on any exception. The exception itself
        // is discarded, so callers see only the count.
        int copied = 0;
        var bkpService = new FbBackup();

        try
        {
            // The backup service uses the live connection's string, so the source database is
            // always the one this instance points at.
            bkpService.ConnectionString = this.dbConnection.ConnectionString;
            // The second argument is the backup file length passed to the Firebird service.
            bkpService.BackupFiles.Add(new FbBackupFile(toPathNameOrName, 2048));
            bkpService.Verbose = true;
            // Transactions in limbo are ignored, so the backup does not fail on them.
            bkpService.Options = FbBackupFlags.IgnoreLimbo;
            bkpService.Execute();

            copied = 1;
        }
        catch
        {
            return copied;
        }

        return copied;
    }

    private bool RestoreBacukp(string toPathNameOrName, string toDatabaseFile)
    {
        // Only a thrown exception marks failure; any other completed call of Execute counts as
        // success.
        bool sucess = true;

        var restore = new FbRestore();
        try
        {
            restore.ConnectionString = new FbConnectionStringBuilder(this.dbConnection.ConnectionString) { Database = toDatabaseFile }.ConnectionString;
            restore.BackupFiles.Add(new FbBackupFile(toPathNameOrName, 2048));
            restore.Verbose = true;
            // The restored database is written with a page size of 4096 regardless of the page
            // size it was backed up with.
            restore.PageSize = 4096;
            // Create together with Replace lets the restore write over an existing database file
            // at the connection's target instead of failing.
            restore.Options = FbRestoreFlags.Create | FbRestoreFlags.Replace;
            restore.Execute();
        }
        catch (Exception)
        {
            sucess = false;
        }

        return sucess;
    }

    /// <summary>
    /// Metodo que retorna a data no servidor
    /// </summary>
    /// <returns>Data no servidor.</returns>
    public DateTime GetDateTimeServer()
    {
        // Adding CURRENT_TIME to CURRENT_DATE yields a timestamp taken from the server clock
        // rather than the local machine.
        var VQrySql = "SELECT CURRENT_DATE + CURRENT_TIME FROM RDB$DATABASE";

        // This local time is kept only when the query returns no row.
        var dtTime = DateTime.Now;
        var dbCom = new FbCommand(VQrySql, (FbConnection)dbConnection);
        FbDataReader dbReader = null;

        try
        {
            base.Open();

            lastSqlExecuted = VQrySql;
            dbReader = dbCom.ExecuteReader();
            lastSqlSucceded = VQrySql;

            if (dbReader.HasRows)
            {
                dbReader.Read();
                dtTime = dbReader.GetDateTime(0);
            }
        }
        catch (Exception e)
        {
            lastSqlError = VQrySql;
            // Throwing the caught variable resets the stack trace to this line. The finally block
            // still closes the connection.
            throw e;
        }
        finally
        {
            Close();
        }

        return dtTime;
    }

    /// <summary>
    /// Tentar obter a data e hora do servidor, caso aconteça
    /// uma exceção retorna a data do local.
    /// </summary>
    /// <returns>
    /// Caso aconteça uma exceção retorna a data do local.
    /// </returns>
    public DateTime TryGetDateTimeServer()
    {
        try
        {
            return GetDateTimeServer();
        }
        catch
        {
            // The fallback is the local clock, so callers cannot tell it apart from a successful
            // server read.
            return DateTime.Now;
        }
    }

    /// <summary>
    /// Creates the database.
    /// </summary>
    /// <param name="databaseName">Name of the database.</param>
    /// <returns>The number of records affected</returns>
    public int CreateDatabase(string databaseName)
    {
        int result = 0;
        if (String.IsNullOrEmpty(databaseName))
        {
            var nullParam = "databaseName cannot be null or empty." + databaseName;
            throw new ArgumentNullException(nullParam);
        }

        var connecBuilder = new FbConnectionStringBuilder();

        // The new database is created next to the configured one. For example, with the database
        // at C:\db\main.fdb and the name "new.fdb", the file becomes C:\db\new.fdb.
        string directoryPath = Path.GetDirectoryName(this._databaseName);
        
        connecBuilder.DataSource = this._serverName;
        connecBuilder.UserID = this._userName;
        connecBuilder.Password = this._userPassword;
        connecBuilder.Database = directoryPath + "\\" + databaseName;
        connecBuilder.ServerType = FbServerType.Default;
        
        string connString = connecBuilder.ConnectionString;

        FbConnection.CreateDatabase(connString);

        // The return value comes from a file check on the same relative name, not from the create
        // call. So 1 means the file exists afterwards, and 0 means the check found no file.
        if (ExistsDatabase(databaseName))
        {
            result = 1;
        }

        return result;
    }

    /// <summary>
    /// Tries the create database.
    /// </summary>
    /// <param name="databaseName">Name of the database.</param>
    /// <returns>The number of records affected</returns>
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
    /// Creates the view.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="query">The query.</param>
    /// <returns>The number of records affected</returns>
    public int CreateView(string name, string query)
    {
        if (String.IsNullOrEmpty(name))
        {
            var nullParam = "name cannot be null or empty." + name;
            throw new ArgumentNullException(nullParam);
        }

        if (String.IsNullOrEmpty(query))
        {
            var nullParam = "query cannot be null or empty." + query;
            throw new ArgumentNullException(nullParam);
        }

        // The name and query are joined into the statement text as given, with no quoting or
        // escaping.
        var sql = "create view " + name + " as " + query;
        return base.ExecuteNonQuery(sql);
    }

    /// <summary>
    /// Tries the create view.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="query">The query.</param>
    /// <returns>The number of records affected</returns>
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
    /// Open connection to database.
    /// </summary>
    public void Open()
    {
        base.Open();
    }

    /// <summary>
    /// Close connection to database.
    /// </summary>
    public void Close()
    {
        base.Close();
    }

    /// <summary>
    /// Executes the non query.
    /// </summary>
    /// <param name="cmdText">The CMD text.</param>
    /// <returns>The number of records affected.</returns>
    public int ExecuteNonQuery(string cmdText)
    {
        if (String.IsNullOrEmpty(cmdText))
        {
            throw new ArgumentNullException("cmdText cannot be null or empty." + cmdText);
        }

        return base.ExecuteNonQuery(cmdText);
    }

    /// <summary>
    /// Tries the execute non query.
    /// </summary>
    /// <param name="cmdText">The CMD text.</param>
    /// <returns>The number of records affected or 0 if could not execute the command.</returns>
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
    /// Gets the list data.
    /// </summary>
    /// <param name="queryText">The query text.</param>
    public List<T> GetListData<T>(string queryText) where T : class, new()
    {
        if (String.IsNullOrEmpty(queryText))
        {
            throw new ArgumentNullException("queryText cannot be null or empty." + queryText);
        }
        
        // The query is recorded as executed before the call and as succeeded only after it
        // returns. On failure it is recorded as the error and rethrown unchanged.
        List<T> result = null;

        try
        {
            lastSqlExecuted = queryText;

            result = base.GetListData<T>(queryText);

            lastSqlSucceded = queryText;
        }
        catch
        {
            lastSqlError = queryText;
            throw;
        }

        return result;
    }

    /// <summary>
    /// Tries the get list data.
    /// </summary>
    /// <param name="queryText">The query text.</param>
    public List<T> TryGetListData<T>(string queryText) where T : class, new()
    {
        // Returns null, not an empty list, when the query fails.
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
    /// Backups the database.
    /// </summary>
    /// <param name="toFilePathName">Destination file path name.</param>
    /// <returns>The number of file copied.</returns>
    public int BackupDatabase(string toFilePathName)
    {
        // The overwrite flag comes from the IO settings initialised in InitDbVars.
        int val = BackupDatabase(toFilePathName, this._ioSettings.OVERWRITE_FILE_TO_COPY_IF_EXIST);
        
        return val;
    }

    /// <summary>
    /// Tries the backup database using this connection properties to find the file.
    /// </summary>
    /// <param name="toFilePathName">Destination file path name.</param>
    /// <returns>The number of file copied.</returns>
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

    /// <summary>
    /// Backups the database.
    /// </summary>
    /// <param name="toFilePathName">Destination file path name.</param>
    /// <param name="overwrite">If true overwrite when destination file exists.</param>
    /// <returns>The number of file copied.</returns>
    public int BackupDatabase(string toFilePathName, bool overwrite)
    {
        // Whether a missing destination directory is created also comes from the IO settings.
        int val = BackupDatabase(toFilePathName, overwrite, this._ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST);

        return val;
    }

    /// <summary>
    /// Tries the backup database.
    /// </summary>
    /// <param name="toFilePathName">Destination file path name.</param>
    /// <param name="overwrite">If true overwrite when destination file exists.</param>
    /// <returns>The number of file copied.</returns>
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
    /// Backups the database.
    /// </summary>
    /// <param name="toFilePathName">Destination file path name.</param>
    /// <param name="overwrite">If true overwrite when destination file exists.</param>
    /// <param name="createDestDirectoryPath">If true and the directory path to file not exist create the directory path to destination file.</param>
    /// <returns>The number of file copied.</returns>
    public int BackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
    {
        int copied = 0;

        if (String.IsNullOrEmpty(toFilePathName))
        {
            throw new ArgumentNullException("toFilePathName cannot be null or empty."
                                            + toFilePathName);
        }

        // A path containing ":\" is treated as absolute and used as given; anything else is taken
        // as a file name relative to the directory of the configured database file. For example,
        // with the database at C:\db\main.fdb, "copy.fbk" becomes C:\db\copy.fbk.
        if (toFilePathName.Contains(@":\"))
        {
            string directoryPath = Path.GetDirectoryName(toFilePathName);
            if (Directory.Exists(directoryPath))
            {
                string fileName = Path.GetFileName(toFilePathName);
                if (!String.IsNullOrEmpty(fileName))
                {
                    if (File.Exists(toFilePathName))
                    {
                        if (overwrite)
                        {
                            copied = CreateBackup(toFilePathName);
                        }
                        else
                        {
                            throw new ArgumentException("Arquivo de destino já existe e não pode ser sobrescrito.");
                        }
                    }
                    else
                    {
                        copied = CreateBackup(toFilePathName);
                    }
                }
                else
                {
                    throw new ArgumentException("Nome do arquivo não encontrado!"
                                                + toFilePathName);
                }
            }
            else
            {
                if (createDestDirectoryPath)
                {
                    // CreateDirectory also creates any missing parent directories.
                    var dirInfo = Directory.CreateDirectory(directoryPath);
                    if (dirInfo.Exists)
                    {
                        string fileName = Path.GetFileName(toFilePathName);
                        if (!String.IsNullOrEmpty(fileName))
                        {
                            copied = CreateBackup(toFilePathName);
                        }
                        else
                        {
                            throw new ArgumentException(" Não é possível localizar o nome do arquivo  "
                                                        + toFilePathName);
                        }
                    }
                    else
                    {
                        throw new DirectoryNotFoundException
                            (" Não é possível criar/encontrar o diretório de destino. "
                             + toFilePathName);
                    }
                }
                else
                {
                    throw new DirectoryNotFoundException
                        (" Não é possível criar/encontrar o diretório de destino. "
                         + toFilePathName);
                }
            }
        }
        else
        {
            // A relative destination is joined with a backslash to the directory of the configured
            // database. If that database name has no directory part, the result starts with a bare
            // "\".
            string databasePath = Path.GetDirectoryName(this._databaseName);

            // ExistsDatabase is used here only as a file-existence check on the joined path, so
            // the overwrite rule applies to any existing file at that location.
            if (ExistsDatabase(databasePath + "\\" + toFilePathName))
            {
                if (overwrite)
                {
                    copied = CreateBackup(databasePath + "\\" + toFilePathName);
                }
                else
                {
                    throw new ArgumentException("Arquivo de destino já existe e não pode ser sobrescrito.");
                }
            }
            else
            {
                copied = CreateBackup(databasePath + "\\" + toFilePathName);
            }
        }
        return copied;
    }

    /// <summary>
    /// Tries the backup database.
    /// </summary>
    /// <param name="toFilePathName">Destination file path name.</param>
    /// <param name="overwrite">If true overwrite when destination file exists.</param>
    /// <param name="createDestDirectoryPath">If true and the directory path to file not exist create the directory path to destination file.</param>
    /// <returns>The number of file copied or 0 if could not backup the database.</returns>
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
    /// Restores the database.
    /// </summary>
    /// <param name="fromFilePathName">Source database file path name.</param>
    /// <param name="toFilePathName">Destination database file path name.</param>
    /// <returns>The number of records affected.</returns>
    public int RestoreDatabase(string fromFilePathName, string toFilePathName)
    {
        // Overwrite defaults to the IO setting. Directory creation during restore always reads the
        // IO setting, since no parameter controls it.
        int val = RestoreDatabase(fromFilePathName, toFilePathName, this._ioSettings.OVERWRITE_FILE_TO_COPY_IF_EXIST);
        return val;
    }

    /// <summary>
    ///Tries to restore the database.
    /// </summary>
    /// <param name="fromFilePathName">Source database file path name.</param>
    /// <param name="toFilePathOrDatabaseName">Destination database file path or database name.</param>
    /// <returns>The number of records affected or 0 if could not restore the database.</returns>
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
    /// Restores the database.
    /// </summary>
    /// <param name="fromFilePathName">Source database file path or database name.</param>
    /// <param name="toFilePathName">Destination database file path or database name.</param>
    /// <param name="overwrite">If true overwrite when destination file exists.</param>
    /// <returns>The number of database copied.</returns>
    public int RestoreDatabase(string fromFilePathName, string toFilePathName, bool overwrite)
    {
        int copied = 0;

        if (String.IsNullOrEmpty(fromFilePathName))
        {
            throw new ArgumentNullException(" fromFilePathName cannot be null or empty. "
                                            + fromFilePathName);
        }

        if (String.IsNullOrEmpty(toFilePathName))
        {
            throw new ArgumentNullException(" toFilePathName cannot be null or empty. "
                                            + toFilePathName);
        }

        if (!File.Exists(fromFilePathName))
        {
            throw new FileNotFoundException(" Não foi possível localizar o arquivo de backup. "
                                            + fromFilePathName);
        }
        
        bool restore = false;

        // The backup is restored into a temporary database file, which the destination is then
        // copied from; the temporary file is removed afterwards.
        string restoredFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        restore = RestoreBacukp(fromFilePathName, restoredFile);

        try
        {
            if (restore)
            {
                if (toFilePathName.Contains(@":\"))
                {
                    string directoryPath = Path.GetDirectoryName(toFilePathName);
                    if (Directory.Exists(directoryPath))
                    {
                        if (File.Exists(toFilePathName))
                        {
                            if (overwrite)
                            {
                                // The copy source is the temporary file the backup was just
                                // restored into. The destination therefore receives a copy of the
                                // restored database, not of the backup file.
                                File.Copy(restoredFile, toFilePathName, true);
                                copied = 1;
                            }
                            else
                            {
                                throw new ArgumentException
                                    (" Arquivo de destino já existe e não pode ser sobrescrito. " + toFilePathName);
                            }
                        }
                        else
                        {
                            string fileName = Path.GetFileName(toFilePathName);
                            if (!String.IsNullOrEmpty(fileName))
                            {
                                File.Copy(restoredFile, toFilePathName, true);
                                copied = 1;
                            }
                            else
                            {
                                throw new ArgumentException(" Não é possível localizar o nome do arquivo. "
                                                            + toFilePathName);
                            }
                        }
                    }
                    else
                    {
                        if (this._ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST)
                        {
                            var dirInfo = Directory.CreateDirectory(directoryPath);
                            if (dirInfo.Exists)
                            {
                                string fileName = Path.GetFileName(toFilePathName);
                                if (!String.IsNullOrEmpty(fileName))
                                {
                                    File.Copy(restoredFile, toFilePathName, true);
                                    copied = 1;
                                }
                                else
                                {
                                    throw new ArgumentException(" Não é possível localizar o nome do arquivo  "
                                                                + toFilePathName);
                                }
                            }
                            else
                            {
                                throw new DirectoryNotFoundException
                                    (" Não é possível criar/encontrar o diretório de destino. "
                                     + toFilePathName);
                            }
                        }
                        else
                        {
                            throw new DirectoryNotFoundException
                                (" Não é possível criar/encontrar o diretório de destino. "
                                 + toFilePathName);
                        }
                    }
                }
                else
                {
                    // ExistsDatabase resolves a relative name against the directory of the
                    // configured database, the same directory the copy below writes to.
                    if (ExistsDatabase(toFilePathName))
                    {
                        if (overwrite)
                        {
                            string databasePath = Path.GetDirectoryName(this._databaseName);
                            File.Copy(restoredFile, databasePath + "\\" + toFilePathName, true);
                            copied = 1;
                        }
                        else
                        {
                            throw new ArgumentException("Arquivo de destino já existe e não pode ser sobrescrito.");
                        }
                    }
                    else
                    {
                        string databasePath = Path.GetDirectoryName(this._databaseName);
                        File.Copy(restoredFile, databasePath + "\\" + toFilePathName, true);
                        copied = 1;
                    }
                }
            }
            else
            {
                throw new ArgumentException("Não foi possível realizar a restauração do banco de dados."
                                            + fromFilePathName);
            }

            return copied;
        }
        catch (Exception)
        {
            return 0;
        }
        finally
        {
            File.Delete(restoredFile);
        }
    }

    /// <summary>
    /// Tries the restore database.
    /// </summary>
    /// <param name="fromFilePathName">Source database file path or database name.</param>
    /// <param name="toFilePathOrDatabaseName">Destination database file path or database name.</param>
    /// <param name="overwrite">If true overwrite when destination file exists.</param>
    /// <returns>The number of database copied or 0 if could not restore the database.</returns>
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
    /// Gets the data set.
    /// </summary>
    /// <param name="sql">The SQL.</param>
    /// <returns>DataSet</returns>
    public DataSet GetDataSet(string sql)
    {
        var dataSet = new DataSet();
        Fill(dataSet, sql);
        return dataSet;
    }

    /// <summary>
    /// Gets the data set.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="sql">The SQL.</param>
    /// <returns>DataSet</returns>
    public DataSet GetDataSet(string tableName, string sql)
    {
        var dataSet = new DataSet();
        Fill(dataSet, tableName, sql);
        return dataSet;
    }

    /// <summary>
    /// Gets the data set.
    /// </summary>
    /// <param name="sql">The SQL.</param>
    /// <param name="startRecord">The start record.</param>
    /// <param name="maxRecords">The max records.</param>
    /// <returns>DataSet</returns>
    public DataSet GetDataSet(string sql, int startRecord, int maxRecords)
    {
        var dataSet = new DataSet();
        Fill(dataSet, sql, startRecord, maxRecords);
        return dataSet;
    }

    /// <summary>
    /// Gets the data set.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="sql">The SQL.</param>
    /// <param name="startRecord">The start record.</param>
    /// <param name="maxRecords">The max records.</param>
    /// <returns>DataSet</returns>
    public DataSet GetDataSet(string tableName, string sql, int startRecord, int maxRecords)
    {
        var dataSet = new DataSet();
        Fill(dataSet, tableName, sql, startRecord, maxRecords);
        return dataSet;
    }

    /// <summary>
    /// Gets the data table.
    /// </summary>
    /// <param name="sql">The SQL.</param>
    /// <returns>DataTable</returns>
    public DataTable GetDataTable(string sql)
    {
        var dataSet = new DataTable();
        Fill(dataSet, sql);
        return dataSet;
    }

    /// <summary>
    /// Gets the data table.
    /// </summary>
    /// <param name="sql">The SQL.</param>
    /// <param name="startRecord">The start record.</param>
    /// <param name="maxRecords">The max records.</param>
    /// <returns>DataTable</returns>
    public DataTable GetDataTable(string sql, int startRecord, int maxRecords)
    {
        var dataSet = new DataTable();
        Fill(dataSet, sql, startRecord, maxRecords);
        return dataSet;
    }

    /// <summary>
    /// Tries the get data set.
    /// </summary>
    /// <param name="sql">The SQL.</param>
    /// <returns>DataSet</returns>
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

    /// <summary>
    /// Tries the get data set.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="sql">The SQL.</param>
    /// <returns>DataSet</returns>
    public DataSet TryGetDataSet(string tableName, string sql)
    {
        try
        {
            return this.GetDataSet(tableName, sql);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Tries the get data set.
    /// </summary>
    /// <param name="sql">The SQL.</param>
    /// <param name="startRecord">The start record.</param>
    /// <param name="maxRecords">The max records.</param>
    /// <returns>DataSet</returns>
    public DataSet TryGetDataSet(string sql, int startRecord, int maxRecords)
    {
        try
        {
            return this.GetDataSet(sql, startRecord, maxRecords);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Tries the get data set.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="sql">The SQL.</param>
    /// <param name="startRecord">The start record.</param>
    /// <param name="maxRecords">The max records.</param>
    /// <returns>DataSet</returns>
    public DataSet TryGetDataSet(string tableName, string sql, int startRecord, int maxRecords)
    {
        try
        {
            return this.GetDataSet(tableName, sql, startRecord, maxRecords);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Tries the get data table.
    /// </summary>
    /// <param name="sql">The SQL.</param>
    /// <returns>DataTable</returns>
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

    /// <summary>
    /// Tries the get data table.
    /// </summary>
    /// <param name="sql">The SQL.</param>
    /// <param name="startRecord">The start record.</param>
    /// <param name="maxRecords">The max records.</param>
    /// <returns>DataTable.</returns>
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
    /// Fills the specified data set.
    /// </summary>
    /// <param name="dataSet">The data set.</param>
    /// <param name="sql">The SQL.</param>
    /// <returns>The number of records affected.</returns>
    public int Fill(DataSet dataSet, string sql)
    {
        if (String.IsNullOrEmpty(sql))
        {
            throw new ArgumentNullException(" sql cannot be null or empty " + sql);
        }

        int nRes = 0;
        try
        {
            // Each fill replaces the shared adapter, so the adapter field holds the most recent
            // query only.
            this.dbDataAdapter = new FbDataAdapter(sql, (FbConnection)this.dbConnection);

            // lastSqlExecuted is set before the call and lastSqlSucceded only after it returns. On
            // failure lastSqlError holds the same text, and the exception is rethrown with its
            // stack trace reset.
            this.lastSqlExecuted = sql;

            nRes = this.dbDataAdapter.Fill(dataSet);

            this.lastSqlSucceded = sql;
        }
        catch (Exception exception)
        {
            this.lastSqlError = sql;
            throw exception;
        }

        return nRes;
    }

    /// <summary>
    /// Fills the specified data set.
    /// </summary>
    /// <param name="dataSet">The data set.</param>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="sql">The SQL.</param>
    /// <returns>The number of records affected.</returns>
    public int Fill(DataSet dataSet, string tableName, string sql)
    {
        if (String.IsNullOrEmpty(tableName))
        {
            throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
        }

        if (String.IsNullOrEmpty(sql))
        {
            throw new ArgumentNullException(" sql cannot be null or empty " + sql);
        }

        int nRes = 0;
        try
        {
            this.dbDataAdapter = new FbDataAdapter(sql, (FbConnection)this.dbConnection);

            this.lastSqlExecuted = sql;

            nRes = this.dbDataAdapter.Fill(dataSet, tableName);

            this.lastSqlSucceded = sql;
        }
        catch (Exception exception)
        {
            this.lastSqlError = sql;
            throw exception;
        }

        return nRes;
    }

    /// <summary>
    /// Fills the specified DataSet.
    /// </summary>
    /// <param name="dataSet">The data set.</param>
    /// <param name="sql">The SQL.</param>
    /// <param name="startRecord">The start record.</param>
    /// <param name="maxRecords">The max records.</param>
    /// <returns>The number of records affected.</returns>
    public int Fill(DataSet dataSet, string sql, int startRecord, int maxRecords)
    {
        if (String.IsNullOrEmpty(sql))
        {
            throw new ArgumentNullException(" sql cannot be null or empty " + sql);
        }

        int nRes = 0;
        try
        {
            this.dbDataAdapter = new FbDataAdapter(sql, (FbConnection)this.dbConnection);

            this.lastSqlExecuted = sql;

            // With no table name given, the results are loaded into a table literally named
            // "TableName".
            nRes = this.dbDataAdapter.Fill(dataSet, startRecord, maxRecords, "TableName");

            this.lastSqlSucceded = sql;
        }
        catch (Exception exception)
        {
            this.lastSqlError = sql;
            throw exception;
        }

        return nRes;
    }

    /// <summary>
    /// Fills the specified DataSet.
    /// </summary>
    /// <param name="dataSet">The data set.</param>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="sql">The SQL.</param>
    /// <param name="startRecord">The start record.</param>
    /// <param name="maxRecords">The max records.</param>
    /// <returns>The number of records affected.</returns>
    public int Fill(DataSet dataSet, string tableName, string sql, int startRecord, int maxRecords)
    {
        if (String.IsNullOrEmpty(tableName))
        {
            throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
        }

        if (String.IsNullOrEmpty(sql))
        {
            throw new ArgumentNullException(" sql cannot be null or empty " + sql);
        }

        int nRes = 0;

        try
        {
            this.dbDataAdapter = new FbDataAdapter(sql, (FbConnection)this.dbConnection);

            this.lastSqlExecuted = sql;

            nRes = this.dbDataAdapter.Fill(dataSet, startRecord, maxRecords, tableName);

            this.lastSqlSucceded = sql;
        }
        catch (Exception exception)
        {
            this.lastSqlError = sql;
            throw exception;
        }

        return nRes;
    }

    /// <summary>
    /// Fills the specified data table.
    /// </summary>
    /// <param name="dataTable">The data table.</param>
    /// <param name="sql">The SQL.</param>
    /// <returns>The number of records affected.</returns>
    public int Fill(DataTable dataTable, string sql)
    {
        if (String.IsNullOrEmpty(sql))
        {
            throw new ArgumentNullException(" sql cannot be null or empty " + sql);
        }

        int fillCount = 0;

        try
        {
            this.dbDataAdapter = new FbDataAdapter(sql, (FbConnection)this.dbConnection);

            this.lastSqlExecuted = sql;

            fillCount = this.dbDataAdapter.Fill(dataTable);

            this.lastSqlSucceded = sql;
        }
        catch (Exception X)
        {
            this.lastSqlError = sql;
            throw X;
        }

        return fillCount;
    }

    /// <summary>
    /// Fills the specified data table.
    /// </summary>
    /// <param name="dataTable">The data table.</param>
    /// <param name="sql">The SQL.</param>
    /// <param name="startRecord">The start record.</param>
    /// <param name="maxRecords">The max records.</param>
    /// <returns>The number of records affected.</returns>
    public int Fill(DataTable dataTable, string sql, int startRecord, int maxRecords)
    {
        if (String.IsNullOrEmpty(sql))
        {
            throw new ArgumentNullException(" sql cannot be null or empty " + sql);
        }

        int fillCount = 0;
        
        try
        {
            this.dbDataAdapter = new FbDataAdapter(sql, (FbConnection)this.dbConnection);

            this.lastSqlExecuted = sql;

            fillCount = this.dbDataAdapter.Fill(startRecord, maxRecords, dataTable);

            this.lastSqlSucceded = sql;
        }
        catch (Exception X)
        {
            this.lastSqlError = sql;
            throw X;
        }

        return fillCount;
    }

    /// <summary>
    /// Tries to fill the specified DataSet.
    /// </summary>
    /// <param name="dataSet">The data set.</param>
    /// <param name="sql">The SQL.</param>
    /// <returns>The number of records affected or 0 if could not fill the dataSet.</returns>
    public int TryFill(DataSet dataSet, string sql)
    {
        try
        {
            return this.Fill(dataSet, sql);
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Tries to fill the specified DataSet.
    /// </summary>
    /// <param name="dataSet">The data set.</param>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="sql">The SQL.</param>
    /// <returns>The number of records affected or 0 if could not fill the dataSet.</returns>
    public int TryFill(DataSet dataSet, string tableName, string sql)
    {
        try
        {
            return this.Fill(dataSet, tableName, sql);
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Tries to fill the specified DataSet.
    /// </summary>
    /// <param name="dataSet">The data set.</param>
    /// <param name="sql">The SQL.</param>
    /// <param name="startRecord">The start record.</param>
    /// <param name="maxRecords">The max records.</param>
    /// <returns>The number of records affected or 0 if could not fill the dataSet.</returns>
    public int TryFill(DataSet dataSet, string sql, int startRecord, int maxRecords)
    {
        try
        {
            return this.Fill(dataSet, sql, startRecord, maxRecords);
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Tries to fill the specified DataSet.
    /// </summary>
    /// <param name="dataSet">The data set.</param>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="sql">The SQL.</param>
    /// <param name="startRecord">The start record.</param>
    /// <param name="maxRecords">The max records.</param>
    /// <returns>The number of records affected or 0 if could not fill the dataSet.</returns>
    public int TryFill(DataSet dataSet, string tableName, string sql, int startRecord, int maxRecords)
    {
        try
        {
            return this.Fill(dataSet, tableName, sql, startRecord, maxRecords);
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Tries to fill the specified dataTable.
    /// </summary>
    /// <param name="dataTable">The data table.</param>
    /// <param name="sql">The SQL.</param>
    /// <returns>The number of records affected or 0 if could not fill the dataTable.</returns>
    public int TryFill(DataTable dataTable, string sql)
    {
        try
        {
            return this.Fill(dataTable, sql);
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Tries to fill the specified dataTable.
    /// </summary>
    /// <param name="dataTable">The data table.</param>
    /// <param name="sql">The SQL.</param>
    /// <param name="startRecord">The start record.</param>
    /// <param name="maxRecords">The max records.</param>
    /// <returns>The number of records affected or 0 if could not fill the dataTable.</returns>
    public int TryFill(DataTable dataTable, string sql, int startRecord, int maxRecords)
    {
        try
        {
            return this.Fill(dataTable, sql, startRecord, maxRecords);
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Gets the next ID.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <returns>The id.</returns>
    public int GetNextID(string tableName, string columnName)
    {
        if (String.IsNullOrEmpty(tableName))
        {
            throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
        }

        if (String.IsNullOrEmpty(columnName))
        {
            throw new ArgumentNullException(" columnNamed cannot be null or empty." + columnName);
        }

        var sb = new StringBuilder();
        // The maximum is read without any lock or transaction. Two callers running at the same
        // moment can receive the same value.
        sb.Append("select max(").Append(columnName).Append(") from ").Append(tableName);

        var ds = new DataSet();
        this.Fill(ds, sb.ToString());

        // Fill is expected to produce one table with one row for an aggregate query. An empty
        // result would throw here, and the Try variant turns that into 0.
        DataTable dt = ds.Tables[0];
        int nRecno = 0;
        DataRow dr = dt.Rows[0];

        // An empty table makes MAX return NULL, so numbering starts at 1. Otherwise the value is
        // the current maximum plus 1, for example 41 gives 42.
        if (!dr.IsNull(0))
            nRecno = Convert.ToInt32(dr[0]) + 1;
        else
            nRecno = 1;

        return nRecno;
    }

    /// <summary>
    /// Tries the get next ID.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <returns>The id or 0 if could not get the next id.</returns>
    public int TryGetNextID(string tableName, string columnName)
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
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        base.Dispose();
    }
    
    /// <summary>
    /// Verify if the connection status is "on".
    /// </summary>
    ///<returns>
    ///true  -> if the state is 'connected' or 'open'
    ///false -> if the state is 'closed', 'connecting', 'executing', etc.
    ///</returns>
    public bool IsConnected()
    {
        return base.IsConnected();
    }

    /// <summary>
    /// Exists the database.
    /// </summary>
    /// <param name="databaseName">Name of database.</param>
    /// <returns>True if the database exists</returns>
    public bool ExistsDatabase(string databaseName)
    {
        if (String.IsNullOrEmpty(databaseName))
        {
            throw new ArgumentNullException(" databaseName cannot be null or empty." + databaseName);
        }

        bool hasDatabase = false;
        
        // The same ":\" rule as in the backup methods decides between an absolute path and a name
        // relative to the configured database's directory.
        if (databaseName.Contains(@":\"))
        {
            if (File.Exists(databaseName))
            {
                hasDatabase = true;
            }
        }
        else
        {
            string databasePath = Path.GetDirectoryName(this._databaseName);
            string databaseNamePath = databasePath + "\\" + databaseName;
            if (File.Exists(databaseNamePath))
            {
                hasDatabase = true;
            }
        }
        return hasDatabase;
    }

    /// <summary>
    /// Tries the check the database.
    /// </summary>
    /// <param name="databaseName">Name of database.</param>
    /// <returns>True if the database exists</returns>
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
    /// Exists the table.
    /// </summary>
    /// <param name="tableName">Name of table.</param>
    /// <returns>True if the table exists</returns>
    public bool ExistsTable(string tableName)
    {
        if (String.IsNullOrEmpty(tableName))
        {
            throw new ArgumentNullException(" tableName cannot be null or empty." + tableName);
        }

        var sb = new StringBuilder();
        // Doubling single quotes keeps the name inside the string literal. The name is compared
        // exactly, so case and padding in the stored relation name must match.
        sb.Append("SELECT * FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = '").Append(tableName.Replace("'", "''")).Append("'");

        var ds = new DataSet();
        this.Fill(ds, sb.ToString());

        DataTable dt = ds.Tables[0];
        bool hasTable = dt.Rows.Count > 0;

        return hasTable;
    }

    /// <summary>
    /// Tries the check the table.
    /// </summary>
    /// <param name="tableName">Name of table.</param>
    /// <returns>True if the table exists</returns>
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
    /// Executes the function.
    /// </summary>
    /// <param name="functionName">Name of the function.</param>
    /// <param name="parameters">The parameters of the function to execute.</param>
    /// <returns>The number of records affected.</returns>
    public int ExecuteFunction(string functionName, params ObjectParameter[] parameters)
    {
        if (String.IsNullOrEmpty(functionName))
        {
            throw new ArgumentNullException("functionName cannot be null or empty." + functionName);
        }

        int result = 0;

        // The connection is opened here and closed again before this method returns, whether the
        // call succeeds or throws.
        this.dbConnection.Open();
        try
        {
        this.dbCommand = new FbCommand(functionName, (FbConnection)this.dbConnection);
        this.dbCommand.CommandType = CommandType.StoredProcedure;
        var c = (FbCommand)this.dbCommand;

        if (parameters != null && parameters.Length > 0)
        {
            // The parameters are added only when the first element is non-null. A null in a later
            // position is still passed to AddWithValue.
            if (parameters[0] != null)
            {
                foreach (var param in parameters)
                {
                    c.Parameters.AddWithValue(param.Name, param.Value);
                }
            }
        }

        result = c.ExecuteNonQuery();
        }
        finally
        {
            this.dbConnection.Close();
        }

        return result;
    }

    /// <summary>
    /// Tries the execute the function.
    /// </summary>
    /// <param name="functionName">Name of the function.</param>
    /// <param name="parameters">The parameters of the function to execute.</param>
    /// <returns>The number of records affected or 0 if could not execute the function.</returns>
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
    /// Creates DbCommand.
    /// </summary>
    /// <returns>DbCommand</returns>
    public DbCommand CreateDbCommand()
    {
        var dbCommand = new FbCommand();
        dbCommand.Connection = (FbConnection)this.dbConnection;
        
        return dbCommand;
    }

    /// <summary>
    /// Gets the STR database value.
    /// </summary>
    /// <param name="dbType">Type of the database.</param>
    /// <param name="value">The value.</param>
    /// <returns>string database value.</returns>
    public string GetStrDbValue(DbType dbType, object value)
    {
        return GetStrDbValue(dbType, value, false);
    }

    /// <summary>
    /// Gets the STR database value.
    /// </summary>
    /// <param name="dbType">Type of the database.</param>
    /// <param name="value">The value.</param>
    /// <param name="isNullable">if set to <c>true</c> [is nullable].</param>
    /// <returns>string database value.</returns>
    public string GetStrDbValue(DbType dbType, object value, bool isNullable)
    {
        return DBValue.StrDbValue(DbConnectionProvider.Interbase, dbType, value, isNullable);
    }

    public void Init(string databaseServerName, string databaseName, string databaseUserName,
                    string databaseUserPassword, string databasePort)
    {
        InitDbVars(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);

        // The connection string is built from the fields that InitDbVars has just set, so the
        // order of these two steps matters.
        this.dbConnection = new FbConnection(this.ConnectionString);
        this.dbCommand = new FbCommand();
        this.dbCommand.Connection = (FbConnection)this.dbConnection;
    }

    private void InitDbVars ( string databaseServerName, string databaseName, string databaseUserName,
                            string databaseUserPassword, string databasePort ) 
    {
        // The IO settings are initialised first because the backup and restore defaults read them.
        base.InitIOSettings();
        
        this._serverName = databaseServerName;
        this._databaseName = databaseName;
        this._userName = databaseUserName;
        this._userPassword = databaseUserPassword;
        this._serverPort = databasePort;
    }


        /// <summary>
        /// Next value of the table's identity column: the current value of its generator plus the
        /// generator's increment (Firebird 3 identity columns).
        /// </summary>
        public int GetNextIdentID(string tableName)
        {
            if (string.IsNullOrEmpty(tableName)) { throw new ArgumentNullException("tableName cannot be null or empty." + tableName); }

            string strSql = "SELECT TRIM(g.RDB$GENERATOR_NAME), g.RDB$GENERATOR_INCREMENT FROM RDB$RELATION_FIELDS f " +
                            "JOIN RDB$GENERATORS g ON g.RDB$GENERATOR_NAME = f.RDB$GENERATOR_NAME " +
                            "WHERE f.RDB$RELATION_NAME = @TABLE_NAME";
            try
            {
                Open();
                string generator = null;
                int increment = 1;
                using (FbCommand cmd = new FbCommand(strSql, (FbConnection)this.dbConnection))
                {
                    cmd.Parameters.AddWithValue("@TABLE_NAME", tableName.ToUpper());
                    lastSqlExecuted = strSql;
                    using (FbDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            generator = dr.GetString(0);
                            increment = Core.ConvertType.ToInt32OrDefault(dr[1], 1);
                        }
                    }
                }
                if (generator == null) { throw new ArgumentException("Tabela sem coluna de identidade: " + tableName); }

                strSql = "SELECT GEN_ID(\"" + generator.Replace("\"", "\"\"") + "\", 0) FROM RDB$DATABASE";
                using (FbCommand cmd = new FbCommand(strSql, (FbConnection)this.dbConnection))
                {
                    lastSqlExecuted = strSql;
                    int current = Core.ConvertType.ToInt32OrDefault(cmd.ExecuteScalar(), 0);
                    lastSqlSucceded = strSql;
                    return current + (increment <= 0 ? 1 : increment);
                }
            }
            catch (Exception)
            {
                lastSqlError = strSql;
                throw;
            }
        }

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
