/*
 * Wraps one OLE DB connection with query, fill, schema, backup and restore helpers, and a provider
 * value fixed at construction picks the SQL text and file handling for each operation. Each
 * constructor stores the connection settings and resolves the provider. All but the overload that
 * takes an existing DbConnection then build an OleDbConnection from the ConnectionString property.
 * For the Access values the database is a file, handled by file copies and existence checks; the
 * Oracle branches send their own catalog queries, and the default branch issues T-SQL. Query paths
 * such as Fill, GetListData and the server-clock readers record their text in the inherited
 * last-executed, last-succeeded and last-error fields. Many public operations have a Try
 * counterpart that swallows any exception and returns 0, false, null or the local clock.
 */
namespace Draberix.Framework.Data
{
    using Draberix.Framework.Core;
    using Draberix.Framework.Core.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.Objects;
    using System.Data.OleDb;
    using System.Globalization;
    using System.IO;
    using System.Text;

    /// <summary>
    /// For the Access enum values _databaseName holds a database file path, while other providers
    /// place it in the connection string as a catalog or data source. Every provider switch in the
    /// class reads _provider, and only InitDbVars assigns it, so the provider cannot change after
    /// construction.
    /// </summary>
    [Serializable]
    public class OleDbBaseConnection : BaseConnection, IBaseConnection, IDisposable
    {
        // Fields
        private OleDbDataAdapter dbDataAdapter;
        /// <summary>
        /// For the Access values this is the database file path: BackupDatabase copies from it,
        /// ExistsTable passes it on, and ExistsTableDatabase swaps it briefly so that
        /// ConnectionString points at another file.
        /// </summary>
        private string _databaseName;
        private string _userName;
        private string _serverName;
        /// <summary>
        /// Passed into most connection strings as the password; for the Access values it becomes
        /// the database password rather than a user password.
        /// </summary>
        private string _userPassword;
        /// <summary>
        /// Only the OleDbNetezzaDBMS connection string reads the port; every other provider ignores
        /// it.
        /// </summary>
        private string _serverPort;
        /// <summary>
        /// Resolved once in InitDbVars from the driver string; it selects the branch in every
        /// provider switch below, including the ConnectionString property.
        /// </summary>
        private DbConnectionProvider _provider;

        // Methods
        public OleDbBaseConnection(string provider, DbConnection dbConnection)
        {
            // This overload keeps the caller's connection instead of building one from
            // ConnectionString. Server, database, user, password and port are therefore empty
            // strings, so the Access file operations and the Oracle name checks that read
            // _databaseName see an empty name.
            this.InitDbVars(provider, "", "", "", "", "");
            this.dbConnection = dbConnection;
            // The command is bound to the supplied connection; a later assignment through the
            // DbConnection property does not rebind it.
            this.dbCommand = new OleDbCommand();
            this.dbCommand.Connection = this.dbConnection;
        }

        public OleDbBaseConnection()
        {
            // With an empty driver string the provider is whatever DataFactory resolves for "",
            // and the connection is built from the ConnectionString branch for that provider.
            this.Init("", "", "", "", "", "");
        }

        public OleDbBaseConnection(string provider)
        {
            this.Init(provider, "", "", "", "", "");
        }

        public OleDbBaseConnection(string provider, string databaseServerName)
        {
            this.Init(provider, databaseServerName, "", "", "", "");
        }

        public OleDbBaseConnection(string provider, string databaseServerName, string databaseName)
        {
            this.Init(provider, databaseServerName, databaseName, "", "", "");
        }

        public OleDbBaseConnection(string provider, string databaseServerName, string databaseName, string databaseUserName)
        {
            this.Init(provider, databaseServerName, databaseName, databaseUserName, "", "");
        }

        public OleDbBaseConnection(string provider, string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword)
        {
            this.Init(provider, databaseServerName, databaseName, databaseUserName, databaseUserPassword, "");
        }

        public OleDbBaseConnection(string provider, string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            // Each shorter constructor calls Init the same way, padding the trailing arguments
            // with empty strings. A value left out therefore reads as "" in ConnectionString: a
            // constructor given only provider and server yields Database=, Uid= and Pwd= with
            // nothing after them in the default string.
            this.Init(provider, databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
        }

        private DateTime GetDateTimeServerSqlServer()
        {
            // GETDATE returns the server clock as a single datetime column, which GetDateTime(0)
            // reads back below.
            string cmdText = "SELECT GETDATE() AS DATA";
            OleDbCommand command = new OleDbCommand(cmdText, (OleDbConnection)this.dbConnection);
            OleDbDataReader reader = null;
            // The local clock is the fallback result: if the reader returns no rows, the method
            // returns the DateTime.Now taken before the query ran.
            DateTime now = DateTime.Now;
            try
            {
                // ExecuteReader needs an open connection, so the base Open runs first. The base
                // Close in finally runs on success and on failure alike.
                base.Open();
                // lastSqlExecuted is written before execution and lastSqlSucceded only after
                // ExecuteReader returns. After a failure the two fields differ, and the catch
                // below stores the same text in lastSqlError.
                this.lastSqlExecuted = cmdText;
                reader = command.ExecuteReader();
                this.lastSqlSucceded = cmdText;
                // HasRows guards the Read, so GetDateTime(0) never runs against an empty result.
                if (reader.HasRows)
                {
                    reader.Read();
                    now = reader.GetDateTime(0);
                }
            }
            catch (Exception exception)
            {
                this.lastSqlError = cmdText;
                throw exception;
            }
            finally
            {
                base.Close();
            }
            return now;
        }

        private DateTime GetDateTimeServerAccess()
        {
            // Follows the same open, read and close sequence as GetDateTimeServerSqlServer,
            // including the local-clock fallback, with the query text used for the Access values.
            string cmdText = "SELECT NOW";
            OleDbCommand command = new OleDbCommand(cmdText, (OleDbConnection)this.dbConnection);
            OleDbDataReader reader = null;
            DateTime now = DateTime.Now;
            try
            {
                base.Open();
                this.lastSqlExecuted = cmdText;
                reader = command.ExecuteReader();
                this.lastSqlSucceded = cmdText;
                if (reader.HasRows)
                {
                    reader.Read();
                    now = reader.GetDateTime(0);
                }
            }
            catch (Exception exception)
            {
                this.lastSqlError = cmdText;
                throw exception;
            }
            finally
            {
                base.Close();
            }
            return now;
        }

        private DateTime GetDateTimeServerOracle()
        {
            // The server time comes back as text in MM/DD/YYYY HH24:MI:SS form, which corresponds
            // to the .NET pattern MM/dd/yyyy HH:mm:ss passed to ParseExact below. Changing one
            // pattern without the other makes ParseExact throw FormatException.
            string query = "SELECT TO_CHAR(CURRENT_TIMESTAMP ,'MM/DD/YYYY HH24:MI:SS')\" DATE \" FROM DUAL";
            DateTime serverTime = DateTime.Now;
            try
            {
                OleDbCommand command = new OleDbCommand(query, (OleDbConnection)this.dbConnection);
                DataTable table = new DataTable();
                // Fill goes through a data adapter, which opens a closed connection for the fill
                // and returns it to its previous state, so no Open/Close pair is needed here.
                this.Fill(table, query);
                // Rows[0][0] is the single formatted value. InvariantCulture keeps the parse
                // independent of the thread culture. An empty result makes Rows[0] throw
                // IndexOutOfRangeException, which reaches the caller.
                serverTime = DateTime.ParseExact(Convert.ToString(table.Rows[0][0]), "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                return serverTime;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// This static helper only inspects the file system and differs from the instance
        /// ExistsDatabase. A missing parent directory throws DirectoryNotFoundException rather than
        /// returning false. A bare name such as db.mdb has an empty directory part, which
        /// Directory.Exists reports as missing, so it throws as well.
        /// </summary>
        private static bool ExistsDataBase(string toPathFile)
        {
            bool flag = false;
            if (Directory.Exists(Path.GetDirectoryName(toPathFile)))
            {
                if (File.Exists(toPathFile))
                {
                    flag = true;
                    return flag;
                }
                flag = false;
                return flag;
            }
            throw new DirectoryNotFoundException(" Não é possível encontrar o diretório. " + toPathFile);
        }

        /// <summary>
        /// Checks for a table in another Access file by pointing this instance at that file for a
        /// single query. The original name and connection are saved first because both are
        /// overwritten, and the finally block restores them whether the query succeeds or throws.
        /// </summary>
        private bool ExistsTableDatabase(string dataBase, string tableName)
        {
            bool flag = false;
            string databaseName = this._databaseName;
            DbConnection connection = this.dbConnection;
            try
            {
                // A select against a missing table fails, and the catch turns that failure into
                // false. A table that exists but is empty still produces a DataTable from Fill, so
                // Tables.Count > 0 marks a query that ran, not one that returned rows.
                string queryText = " select * from " + tableName;
                DataSet dataSet = new DataSet();
                // _databaseName must be set before ConnectionString is read, because the Access
                // connection string is built from DatabaseName. In the other order the new
                // connection would point at the original file.
                this._databaseName = dataBase;
                this.dbConnection = new OleDbConnection(this.ConnectionString);
                this.Fill(dataSet, queryText);
                if (dataSet.Tables.Count > 0)
                {
                    flag = true;
                    return flag;
                }
                flag = false;
            }
            catch (Exception)
            {
                return flag;
            }
            finally
            {
                // ReferenceEquals keeps the original connection from being disposed when no new
                // one was assigned, for example when reading ConnectionString or constructing the
                // connection threw.
                if (!object.ReferenceEquals(this.dbConnection, connection))
                {
                    this.dbConnection.Dispose();
                }
                this.dbConnection = connection;
                this._databaseName = databaseName;
            }
            return flag;
        }

        /// <summary>
        /// Returns the folder of the first database file the server lists in sys.master_files,
        /// ordered by file_id. RestoreDatabase places the data and log files of a newly restored
        /// database in that folder. Unlike the reader methods above, it opens the connection itself
        /// only when the state is Closed, and it closes it directly at the end.
        /// </summary>
        private string GetDiretoryServer()
        {
            string cmdText = "SELECT top (1) physical_name FROM sys.master_files order by file_id ";
            string str2 = "";
            OleDbCommand command = new OleDbCommand(cmdText, (OleDbConnection)this.dbConnection);
            if (this.dbConnection.State == ConnectionState.Closed)
            {
                this.dbConnection.Open();
            }
            OleDbDataReader reader = command.ExecuteReader();
            // TOP (1) limits the result to one row, so the loop keeps at most one value; with no
            // row, str2 stays empty.
            while (reader.Read())
            {
                str2 = reader.GetString(0);
            }
            // GetDirectoryName strips the file part, so C:\Data\master.mdf becomes C:\Data.
            str2 = Path.GetDirectoryName(str2);
            this.dbConnection.Close();
            return str2;
        }

        /// <summary>
        /// RESTORE FILELISTONLY lists the files contained in the backup set. The first column of
        /// the first row is the logical name of the first file. RestoreDatabase moves that file to
        /// a new .mdf path, and moves the same name with _log appended to the .ldf path.
        /// </summary>
        private string GetNameDataServerBkp(string diretorySQLServer)
        {
            // Single quotes are doubled so that the path stays one T-SQL string literal:
            // C:\it's\a.bak is sent as C:\it''s\a.bak.
            string cmdText = "RESTORE FILELISTONLY from disk = '" + diretorySQLServer.Replace("'", "''") + "' with file  = 1 ";
            string str2 = "";
            OleDbCommand command = new OleDbCommand(cmdText, (OleDbConnection)this.dbConnection);
            if (this.dbConnection.State == ConnectionState.Closed)
            {
                this.dbConnection.Open();
            }
            // Only the first row is read. With an empty result, GetString(0) throws and the
            // connection is left as it was.
            OleDbDataReader reader = command.ExecuteReader();
            reader.Read();
            str2 = reader.GetString(0).ToString();
            this.dbConnection.Close();
            return str2;
        }

        /// <summary>
        /// Builds and runs the backup statement used by the default provider branch. overwrite
        /// selects paired options: true gives format and init, which start new media and replace
        /// existing backup sets; false gives noformat and noinit, which append to the existing
        /// media.
        /// </summary>
        private int BackupDatabaseFactory(string toFilePathName, bool overwrite)
        {
            int num = 0;
            string str = overwrite ? "init" : "noinit";
            string str2 = "";
            try
            {
				// The format choice follows the init choice rather than a separate argument, so
				// the two options always move together.
				if (str == "init") str2 = "format"; else str2 = "noformat";
				var query = new StringBuilder();
				// With database Sales, path C:\bk\s.bak and overwrite true, the statement reads:
				// backup database [Sales] to disk = 'C:\bk\s.bak' with format, init, skip,
				// norewind, nounload, no_compression, stats=10.
				query.Append("backup database ").Append(QuoteIdentifier(this._databaseName)).Append(" ");
				query.Append("to disk = '").Append(toFilePathName.Replace("'", "''")).Append("' with ").Append(str2).Append(", ");
				query.Append(str).Append(", skip, norewind, nounload, no_compression, stats=10");
                num = base.ExecuteNonQuery(query.ToString());
                // A -1 from the base ExecuteNonQuery is reported as 1 so the result is positive;
                // any other value passes through unchanged.
                if (num == -1)
                {
                    num = 1;
                    return num;
                }
                return num;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public DateTime GetDateTimeServer()
        {
            DateTime now = DateTime.Now;
            // Dispatches on _provider. The Access values read NOW, the Oracle values parse a
            // formatted timestamp, and any value not named in the switch falls through to the
            // GETDATE query after it.
            switch (this._provider)
            {
                case DbConnectionProvider.OleDbAccess:
                case DbConnectionProvider.Access:
                    now = this.GetDateTimeServerAccess();
                    return now;

                case DbConnectionProvider.OleDbAS400:
                case DbConnectionProvider.OleDbDB2:
                case DbConnectionProvider.OleDbDBFFoxPro:
                case DbConnectionProvider.OleDbDBMarker:
                case DbConnectionProvider.OleDbExcel:
                case DbConnectionProvider.OleDbInformix:
                case DbConnectionProvider.OleDbInterbase:
                case DbConnectionProvider.OleDbMySQL:
                case DbConnectionProvider.OleDbNetezzaDBMS:
                case DbConnectionProvider.OleDbParadox:
                case DbConnectionProvider.OleDbPervasive:
                case DbConnectionProvider.OleDbPostgre:
                case DbConnectionProvider.OleDbSQLBase:
                case DbConnectionProvider.OleDbSybaseAdaptive:
                case DbConnectionProvider.OleDbSybaseAdvantage:
                case DbConnectionProvider.OleDbTeradata:
                case DbConnectionProvider.OleDbTextFile:
                case DbConnectionProvider.OleDbUniverse:
                case DbConnectionProvider.OleDbVisualFoxPro:
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
                    throw new NotImplementedException();

                case DbConnectionProvider.OleDbOracle:
                case DbConnectionProvider.Oracle:
                    now = this.GetDateTimeServerOracle();
                    return now;
            }
            now = this.GetDateTimeServerSqlServer();
            return now;
        }

        /// <summary>
        /// Any failure, including a provider branch that throws, returns the local clock. From the
        /// result alone, a caller cannot tell server time from client time.
        /// </summary>
        public DateTime TryGetDateTimeServer()
        {
            try
            {
                return this.GetDateTimeServer();
            }
            catch
            {
                DateTime now = DateTime.Now;
                return now;
            }
        }

        /// <summary>
        /// Returns 1 when a database is created and confirmed. It returns 0 when an Access file
        /// cannot be confirmed afterwards, and the default branch returns the non-query count with
        /// -1 mapped to 1.
        /// </summary>
        public int CreateDatabase(string databaseName)
        {
            int num = 0;
            // Null and empty names are rejected before any provider logic runs, so
            // TryCreateDatabase returns 0 for them.
            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException("databaseName cannot be null or empty." + databaseName);
            }
            try
            {
                string dirChkDest;
                DirectoryInfo info;
                switch (this._provider)
                {
                    case DbConnectionProvider.OleDbAccess:
                    case DbConnectionProvider.Access:
                        {
                            // The catalog object is created from its COM class id. Its Create call
                            // writes a new, empty database file for the connection string passed
                            // to it.
                            ADOX.Catalog cat = (ADOX.Catalog)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00000602-0000-0010-8000-00AA006D2EA4")));
                            // In the path form the name must end in .accdb, compared
                            // case-sensitively: x.accdb passes, while x.ACCDB and x.mdb throw
                            // ArgumentException. A name without any extension goes to the
                            // alphanumeric branch further down.
                            if (Path.HasExtension(databaseName))
                            {
                                if (Path.GetExtension(databaseName).Equals(".accdb"))
                                {
                                    dirChkDest = Path.GetDirectoryName(databaseName);
                                    // An existing folder gets the file straight away. A missing
                                    // folder is created only when the inherited
                                    // _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST flag is on;
                                    // otherwise DirectoryNotFoundException is thrown.
                                    if (Directory.Exists(dirChkDest))
                                    {
                                        cat.Create("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databaseName);
                                        // num becomes -1 only when ExistsDatabase confirms the
                                        // file, and the shared tail turns -1 into 1. A create that
                                        // leaves no file therefore returns 0.
                                        if (this.ExistsDatabase(databaseName))
                                        {
                                            num = -1;
                                        }
                                    }
                                    else if (this._ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST)
                                    {
                                        // The DirectoryInfo returned by CreateDirectory is checked
                                        // through Exists before the catalog writes into the new
                                        // folder.
                                        info = Directory.CreateDirectory(dirChkDest);
                                        if (info.Exists)
                                        {
                                            cat.Create("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databaseName);
                                            if (this.ExistsDatabase(databaseName))
                                            {
                                                num = -1;
                                            }
                                        }
                                        else
                                        {
                                            throw new DirectoryNotFoundException(" Não é possível criar diretório de destino. " + databaseName);
                                        }
                                    }
                                    else
                                    {
                                        throw new DirectoryNotFoundException(" Não é possível criar/encontrar o diretório de destino. " + databaseName);
                                    }
                                    break;
                                }
                                throw new ArgumentException(" Extensão do arquivo inválida. " + databaseName);
                            }
                            // A bare name must pass StringHelper.IsAlphanumeric. The file is
                            // created as the name plus .accdb with no folder part. ExistsDatabase
                            // is then called with the bare name, so it searches the current
                            // directory for name.mdb and then name.accdb.
                            if (StringHelper.IsAlphanumeric(databaseName))
                            {
                                cat.Create("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databaseName + ".accdb");
                                if (this.ExistsDatabase(databaseName))
                                {
                                    num = -1;
                                }
                                break;
                            }
                            throw new ArgumentException(" Nome da Database inválida. " + databaseName);
                        }

                    case DbConnectionProvider.OleDbAS400:
                    case DbConnectionProvider.OleDbDB2:
                    case DbConnectionProvider.OleDbDBFFoxPro:
                    case DbConnectionProvider.OleDbDBMarker:
                    case DbConnectionProvider.OleDbExcel:
                    case DbConnectionProvider.OleDbInformix:
                    case DbConnectionProvider.OleDbInterbase:
                    case DbConnectionProvider.OleDbMySQL:
                    case DbConnectionProvider.OleDbNetezzaDBMS:
                    case DbConnectionProvider.OleDbParadox:
                    case DbConnectionProvider.OleDbPervasive:
                    case DbConnectionProvider.OleDbPostgre:
                    case DbConnectionProvider.OleDbSQLBase:
                    case DbConnectionProvider.OleDbSybaseAdaptive:
                    case DbConnectionProvider.OleDbSybaseAdvantage:
                    case DbConnectionProvider.OleDbTeradata:
                    case DbConnectionProvider.OleDbTextFile:
                    case DbConnectionProvider.OleDbUniverse:
                    case DbConnectionProvider.OleDbVisualFoxPro:
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
                        throw new NotImplementedException();

                    case DbConnectionProvider.OleDbOracle:
                    case DbConnectionProvider.Oracle:
                        throw new NotImplementedException();

                    default:
                        // The default branch sends create database with the name quoted by
                        // QuoteIdentifier, so Sales]X is sent as [Sales]]X].
                        string text = "create database " + QuoteIdentifier(databaseName);
                        num = base.ExecuteNonQuery(text);
                        break;
                }
                // Both branches meet here: -1 becomes 1 and any other count is returned unchanged,
                // so the Access branch yields 1 or 0.
                if (num == -1)
                {
                    num = 1;
                }
                return num;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Returns 0 for any exception, the same value an Access create reports when the new file
        /// cannot be confirmed.
        /// </summary>
        public int TryCreateDatabase(string databaseName)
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
        /// name and query are spliced into "create view &lt;name&gt; as &lt;query&gt;" without
        /// quoting. The name must already be a valid identifier and the query valid SQL for the
        /// target. The Access, Oracle and default branches send identical text.
        /// </summary>
        public int CreateView(string name, string query)
        {
            int num = 0;
            if (string.IsNullOrEmpty(name))
            {
                // Both arguments are checked for null or empty before the switch, so TryCreateView
                // returns 0 for either one missing.
                throw new ArgumentNullException("name cannot be null or empty." + name);
            }
            if (string.IsNullOrEmpty(query))
            {
                throw new ArgumentNullException("query cannot be null or empty." + query);
            }
            string cmdText = "";
            try
            {
                switch (this._provider)
                {
                    case DbConnectionProvider.OleDbAccess:
                    case DbConnectionProvider.Access:
                        cmdText = "create view " + name + " as " + query;
                        num = base.ExecuteNonQuery(cmdText);
                        break;

                    case DbConnectionProvider.OleDbAS400:
                    case DbConnectionProvider.OleDbDB2:
                    case DbConnectionProvider.OleDbDBFFoxPro:
                    case DbConnectionProvider.OleDbDBMarker:
                    case DbConnectionProvider.OleDbExcel:
                    case DbConnectionProvider.OleDbInformix:
                    case DbConnectionProvider.OleDbInterbase:
                    case DbConnectionProvider.OleDbMySQL:
                    case DbConnectionProvider.OleDbNetezzaDBMS:
                    case DbConnectionProvider.OleDbParadox:
                    case DbConnectionProvider.OleDbPervasive:
                    case DbConnectionProvider.OleDbPostgre:
                    case DbConnectionProvider.OleDbSQLBase:
                    case DbConnectionProvider.OleDbSybaseAdaptive:
                    case DbConnectionProvider.OleDbSybaseAdvantage:
                    case DbConnectionProvider.OleDbTeradata:
                    case DbConnectionProvider.OleDbTextFile:
                    case DbConnectionProvider.OleDbUniverse:
                    case DbConnectionProvider.OleDbVisualFoxPro:
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
                        throw new NotImplementedException();

                    case DbConnectionProvider.OleDbOracle:
                    case DbConnectionProvider.Oracle:
                        cmdText = "create view " + name + " as " + query;
                        num = base.ExecuteNonQuery(cmdText);
                        break;

                    default:
                        cmdText = "create view " + name + " as " + query;
                        num = base.ExecuteNonQuery(cmdText);
                        break;
                }
                // -1 becomes 1, as in CreateDatabase, and any other count is returned as is.
                if (num == -1)
                {
                    num = 1;
                }
                return num;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Returns 0 on any exception, including the argument checks in CreateView.
        /// </summary>
        public int TryCreateView(string name, string query)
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
        /// Creates a schema with the name quoted by QuoteIdentifier. The row count from the base
        /// ExecuteNonQuery is discarded, so success is signalled only by the absence of an
        /// exception.
        /// </summary>
        public void CreateSchema(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name cannot be null or empty." + name);
            }
            switch (this._provider)
            {
                case DbConnectionProvider.OleDbAccess:
                case DbConnectionProvider.Access:
                    throw new NotImplementedException();

                case DbConnectionProvider.OleDbAS400:
                case DbConnectionProvider.OleDbDB2:
                case DbConnectionProvider.OleDbDBFFoxPro:
                case DbConnectionProvider.OleDbDBMarker:
                case DbConnectionProvider.OleDbExcel:
                case DbConnectionProvider.OleDbInformix:
                case DbConnectionProvider.OleDbInterbase:
                case DbConnectionProvider.OleDbMySQL:
                case DbConnectionProvider.OleDbNetezzaDBMS:
                case DbConnectionProvider.OleDbParadox:
                case DbConnectionProvider.OleDbPervasive:
                case DbConnectionProvider.OleDbPostgre:
                case DbConnectionProvider.OleDbSQLBase:
                case DbConnectionProvider.OleDbSybaseAdaptive:
                case DbConnectionProvider.OleDbSybaseAdvantage:
                case DbConnectionProvider.OleDbTeradata:
                case DbConnectionProvider.OleDbTextFile:
                case DbConnectionProvider.OleDbUniverse:
                case DbConnectionProvider.OleDbVisualFoxPro:
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
                    throw new NotImplementedException();

                case DbConnectionProvider.OleDbOracle:
                case DbConnectionProvider.Oracle:
                    throw new NotImplementedException();
            }
            // The default path sends create schema [name]; a name such as a]b is sent as [a]]b].
            string text = "create schema " + QuoteIdentifier(name);
            base.ExecuteNonQuery(text);
        }

        /// <summary>
        /// Public pass-through to the base Open; the same applies to Close and ExecuteNonQuery
        /// below.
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
        /// This class adds no last-SQL bookkeeping around the call; the result is whatever the base
        /// method returns.
        /// </summary>
        public int ExecuteNonQuery(string cmdText)
        {
            return base.ExecuteNonQuery(cmdText);
        }

        /// <summary>
        /// Returns 0 on failure, which is also a valid count for a statement that affected no rows.
        /// </summary>
        public int TryExecuteNonQuery(string cmdText)
        {
            try
            {
                return this.ExecuteNonQuery(cmdText);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Records the query text around the base GetListData&lt;T&gt; call. The bare throw
        /// rethrows with the original stack trace after lastSqlError is set.
        /// </summary>
        public List<T> GetListData<T>(string queryText) where T : class, new()
        {
            if (string.IsNullOrEmpty(queryText))
            {
                throw new ArgumentNullException("queryText cannot be null or empty." + queryText);
            }
            List<T> listData = null;
            try
            {
                // Written before the call so that, after a failure, lastSqlExecuted and
                // lastSqlError both name this query while lastSqlSucceded still holds the previous
                // one.
                this.lastSqlExecuted = queryText;
                listData = base.GetListData<T>(queryText);
                this.lastSqlSucceded = queryText;
            }
            catch
            {
                this.lastSqlError = queryText;
                throw;
            }
            return listData;
        }

        /// <summary>
        /// Failure yields null, not an empty list, so callers must check for null before iterating.
        /// </summary>
        public List<T> TryGetListData<T>(string queryText) where T : class, new()
        {
            List<T> list = null;
            try
            {
                return this.GetListData<T>(queryText);
            }
            catch
            {
                return list;
            }
        }

        /// <summary>
        /// First step of a chain. The overwrite choice comes from the inherited
        /// _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST flag; the two-argument overload then adds
        /// CREATE_DIRECTORY_IF_NOT_EXIST, and the three-argument overload does the work.
        /// </summary>
        public int BackupDatabase(string toFilePathName)
        {
            int num = 0;
            if (string.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }
            switch (this._provider)
            {
                case DbConnectionProvider.OleDbAccess:
                case DbConnectionProvider.Access:
                    // The Access branch and the fallthrough after the switch make the same call,
                    // so both reach the same three-argument overload.
                    num = this.BackupDatabase(toFilePathName, this._ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);
                    return num;

                case DbConnectionProvider.OleDbAS400:
                case DbConnectionProvider.OleDbDB2:
                case DbConnectionProvider.OleDbDBFFoxPro:
                case DbConnectionProvider.OleDbDBMarker:
                case DbConnectionProvider.OleDbExcel:
                case DbConnectionProvider.OleDbInformix:
                case DbConnectionProvider.OleDbInterbase:
                case DbConnectionProvider.OleDbMySQL:
                case DbConnectionProvider.OleDbNetezzaDBMS:
                case DbConnectionProvider.OleDbParadox:
                case DbConnectionProvider.OleDbPervasive:
                case DbConnectionProvider.OleDbPostgre:
                case DbConnectionProvider.OleDbSQLBase:
                case DbConnectionProvider.OleDbSybaseAdaptive:
                case DbConnectionProvider.OleDbSybaseAdvantage:
                case DbConnectionProvider.OleDbTeradata:
                case DbConnectionProvider.OleDbTextFile:
                case DbConnectionProvider.OleDbUniverse:
                case DbConnectionProvider.OleDbVisualFoxPro:
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
                    throw new NotImplementedException();

                case DbConnectionProvider.OleDbOracle:
                case DbConnectionProvider.Oracle:
                    throw new NotImplementedException();
            }
            num = this.BackupDatabase(toFilePathName, this._ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);
            return num;
        }

        /// <summary>
        /// Returns 0 for any exception; the same holds for the other TryBackupDatabase overloads.
        /// </summary>
        public int TryBackupDatabase(string toFilePathName)
        {
            try
            {
                return this.BackupDatabase(toFilePathName);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Same chain step as the one-argument overload, with overwrite supplied by the caller and
        /// the directory flag taken from _ioSettings.
        /// </summary>
        public int BackupDatabase(string toFilePathName, bool overwrite)
        {
            int num = 0;
            if (string.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }
            switch (this._provider)
            {
                case DbConnectionProvider.OleDbAccess:
                case DbConnectionProvider.Access:
                    num = this.BackupDatabase(toFilePathName, overwrite, this._ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST);
                    return num;

                case DbConnectionProvider.OleDbAS400:
                case DbConnectionProvider.OleDbDB2:
                case DbConnectionProvider.OleDbDBFFoxPro:
                case DbConnectionProvider.OleDbDBMarker:
                case DbConnectionProvider.OleDbExcel:
                case DbConnectionProvider.OleDbInformix:
                case DbConnectionProvider.OleDbInterbase:
                case DbConnectionProvider.OleDbMySQL:
                case DbConnectionProvider.OleDbNetezzaDBMS:
                case DbConnectionProvider.OleDbParadox:
                case DbConnectionProvider.OleDbPervasive:
                case DbConnectionProvider.OleDbPostgre:
                case DbConnectionProvider.OleDbSQLBase:
                case DbConnectionProvider.OleDbSybaseAdaptive:
                case DbConnectionProvider.OleDbSybaseAdvantage:
                case DbConnectionProvider.OleDbTeradata:
                case DbConnectionProvider.OleDbTextFile:
                case DbConnectionProvider.OleDbUniverse:
                case DbConnectionProvider.OleDbVisualFoxPro:
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
                    throw new NotImplementedException();

                case DbConnectionProvider.OleDbOracle:
                case DbConnectionProvider.Oracle:
                    throw new NotImplementedException();
            }
            num = this.BackupDatabase(toFilePathName, overwrite, this._ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST);
            return num;
        }

        public int TryBackupDatabase(string toFilePathName, bool overwrite)
        {
            try
            {
                return this.BackupDatabase(toFilePathName, overwrite);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// For the Access values the backup is a copy of the file named by _databaseName. Other
        /// providers that reach the tail run a backup statement through BackupDatabaseFactory. The
        /// result is 1 when the copied file is confirmed, 0 when it is not, and the factory's count
        /// otherwise.
        /// </summary>
        public int BackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
        {
            int num = 0;
            if (string.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }
            string str = "";
            try
            {
                switch (this._provider)
                {
                    case DbConnectionProvider.OleDbAccess:
                    case DbConnectionProvider.Access:
                        {
                            // The target folder decides the path. When it is missing, it is
                            // created only if createDestDirectoryPath is true. In that path an
                            // existing target is always refused, even when overwrite is true.
                            str = Path.GetDirectoryName(toFilePathName);
                            if (!Directory.Exists(str))
                            {
                                if (!createDestDirectoryPath)
                                {
                                    throw new DirectoryNotFoundException(" Diretório não encontrado ! " + toFilePathName);
                                }
                                DirectoryInfo info = Directory.CreateDirectory(str);
                                if (!info.Exists)
                                {
                                    throw new DirectoryNotFoundException(" Diretório não encontrado ! " + toFilePathName);
                                }
                                // The extension checks come after the folder is created, so a
                                // rejected name still leaves the new folder behind.
                                if (!Path.HasExtension(toFilePathName))
                                {
                                    throw new ArgumentException(" Arquivo sem extensão ! " + toFilePathName);
                                }
                                string extension = Path.GetExtension(toFilePathName);
                                // Extensions are compared case-sensitively: .mdb and .accdb pass,
                                // while .MDB or .ACCDB throw ArgumentException.
                                if (!(extension.Equals(".mdb") || extension.Equals(".accdb")))
                                {
                                    throw new ArgumentException(" Extensão do arquivo incorreta! " + toFilePathName);
                                }
                                if (ExistsDataBase(toFilePathName))
                                {
                                    throw new ArgumentException(" Já existe um arquivo com esse nome! " + toFilePathName);
                                }
                                // ExistsDatabase confirms the copy. For a name with an extension
                                // it checks the file directly, so a missing copy leaves num at 0.
                                File.Copy(this._databaseName, toFilePathName);
                                if (ExistsDatabase(toFilePathName))
                                {
                                    num = 1;
                                }
                                return num;
                            }
                            // Existing folder: the same extension rules apply as in the branch
                            // above.
                            if (!Path.HasExtension(toFilePathName))
                            {
                                throw new ArgumentException(" Arquivo sem extensão. " + toFilePathName);
                            }
                            string str3 = Path.GetExtension(toFilePathName);
                            if (!(str3.Equals(".mdb") || str3.Equals(".accdb")))
                            {
                                throw new ArgumentException(" Extensão do arquivo incorreta. " + toFilePathName);
                            }
                            // An existing target is replaced only when overwrite is true,
                            // otherwise ArgumentException is thrown. For example, overwrite false
                            // with C:\bk\s.mdb already present throws, while overwrite true copies
                            // over it.
                            if (ExistsDataBase(toFilePathName))
                            {
                                if (overwrite)
                                {
                                    File.Copy(this.DatabaseName, toFilePathName, true);
                                    if (ExistsDatabase(toFilePathName))
                                    {
                                        num = 1;
                                    }
                                }
                                else
                                {
                                    throw new ArgumentException(" Arquivo de destino já existe e não pode ser sobrescrito. ", " overwrite " + toFilePathName);
                                }
                            }
                            else
                            {
                                // A new target is a plain copy, confirmed the same way as the
                                // overwrite case.
                                File.Copy(this._databaseName, toFilePathName);
                                if (ExistsDatabase(toFilePathName))
                                {
                                    num = 1;
                                }
                            }
                            return num;
                        }
                    case DbConnectionProvider.OleDbAS400:
                    case DbConnectionProvider.OleDbDB2:
                    case DbConnectionProvider.OleDbDBFFoxPro:
                    case DbConnectionProvider.OleDbDBMarker:
                    case DbConnectionProvider.OleDbExcel:
                    case DbConnectionProvider.OleDbInformix:
                    case DbConnectionProvider.OleDbInterbase:
                    case DbConnectionProvider.OleDbMySQL:
                    case DbConnectionProvider.OleDbNetezzaDBMS:
                    case DbConnectionProvider.OleDbParadox:
                    case DbConnectionProvider.OleDbPervasive:
                    case DbConnectionProvider.OleDbPostgre:
                    case DbConnectionProvider.OleDbSQLBase:
                    case DbConnectionProvider.OleDbSybaseAdaptive:
                    case DbConnectionProvider.OleDbSybaseAdvantage:
                    case DbConnectionProvider.OleDbTeradata:
                    case DbConnectionProvider.OleDbTextFile:
                    case DbConnectionProvider.OleDbUniverse:
                    case DbConnectionProvider.OleDbVisualFoxPro:
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
                        throw new NotImplementedException();

                    case DbConnectionProvider.OleDbOracle:
                    case DbConnectionProvider.Oracle:
                        throw new NotImplementedException();
                }
                // Tail for providers the switch does not name. The folder test uses the local file
                // system: an existing folder goes straight to BackupDatabaseFactory, and a missing
                // one throws FileNotFoundException unless createDestDirectoryPath allows creating
                // it first.
                str = Path.GetDirectoryName(toFilePathName);
                if (Directory.Exists(str))
                {
                    return this.BackupDatabaseFactory(toFilePathName, overwrite);
                }
                if (!createDestDirectoryPath)
                {
                    throw new FileNotFoundException(" Caminho de destino não encontrado! ");
                }
                string path = Path.GetDirectoryName(toFilePathName);
                // The created folder is checked through DirectoryInfo.Exists before the backup
                // statement is sent.
                DirectoryInfo info2 = Directory.CreateDirectory(path);
                if (!info2.Exists)
                {
                    throw new ArgumentException(@" Caminho de destino não encontrado! " + info2);
                }
                num = this.BackupDatabaseFactory(toFilePathName, overwrite);
                return num;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public int TryBackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
        {
            try
            {
                return this.BackupDatabase(toFilePathName, overwrite, createDestDirectoryPath);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Validates both paths, then, for the Access values and for providers not named in the
        /// switch, forwards to the three-argument overload with the overwrite flag from
        /// _ioSettings.
        /// </summary>
        public int RestoreDatabase(string fromFilePathName, string toFilePathName)
        {
            int num = 0;
            if (string.IsNullOrEmpty(fromFilePathName))
            {
                throw new ArgumentNullException("fromFilePathName cannot be null or empty." + fromFilePathName);
            }
            if (string.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }
            try
            {
                switch (this._provider)
                {
                    case DbConnectionProvider.OleDbAccess:
                    case DbConnectionProvider.Access:
                        num = this.RestoreDatabase(fromFilePathName, toFilePathName, this._ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);
                        return num;

                    case DbConnectionProvider.OleDbAS400:
                    case DbConnectionProvider.OleDbDB2:
                    case DbConnectionProvider.OleDbDBFFoxPro:
                    case DbConnectionProvider.OleDbDBMarker:
                    case DbConnectionProvider.OleDbExcel:
                    case DbConnectionProvider.OleDbInformix:
                    case DbConnectionProvider.OleDbInterbase:
                    case DbConnectionProvider.OleDbMySQL:
                    case DbConnectionProvider.OleDbNetezzaDBMS:
                    case DbConnectionProvider.OleDbParadox:
                    case DbConnectionProvider.OleDbPervasive:
                    case DbConnectionProvider.OleDbPostgre:
                    case DbConnectionProvider.OleDbSQLBase:
                    case DbConnectionProvider.OleDbSybaseAdaptive:
                    case DbConnectionProvider.OleDbSybaseAdvantage:
                    case DbConnectionProvider.OleDbTeradata:
                    case DbConnectionProvider.OleDbTextFile:
                    case DbConnectionProvider.OleDbUniverse:
                    case DbConnectionProvider.OleDbVisualFoxPro:
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
                        throw new NotImplementedException();

                    case DbConnectionProvider.OleDbOracle:
                    case DbConnectionProvider.Oracle:
                        break;

                    default:
                        num = this.RestoreDatabase(fromFilePathName, toFilePathName, this._ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);
                        return num;
                }
                return num;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Returns 0 for any exception; the parameter is passed on as the target path or database
        /// name.
        /// </summary>
        public int TryRestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName)
        {
            try
            {
                return this.RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// For the Access values the restore is a file copy from the backup file to the target
        /// path. For the default branch it is a restore database statement in which toFilePathName
        /// is the database name. Unlike the backup path, a -1 from the base ExecuteNonQuery is
        /// returned as is here.
        /// </summary>
        public int RestoreDatabase(string fromFilePathName, string toFilePathName, bool overwrite)
        {
            int num = 0;
            if (string.IsNullOrEmpty(fromFilePathName))
            {
                throw new ArgumentNullException("fromFilePathName cannot be null or empty." + fromFilePathName);
            }
            if (string.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }
            try
            {
                string path;
                DirectoryInfo info;
                switch (this._provider)
                {
                    case DbConnectionProvider.OleDbAccess:
                    case DbConnectionProvider.Access:
                        // Order of checks for Access: the backup file must exist, else
                        // FileNotFoundException. Then an existing target folder allows the copy
                        // when overwrite is true or the target is absent. A missing folder is
                        // created only under CREATE_DIRECTORY_IF_NOT_EXIST.
                        if (File.Exists(fromFilePathName))
                        {
                            if (Directory.Exists(Path.GetDirectoryName(toFilePathName)))
                            {
                                if (overwrite || !File.Exists(toFilePathName))
                                {
                                    // overwrite is passed to File.Copy as well, so a copy onto an
                                    // existing file is attempted only when overwrite is true.
                                    File.Copy(fromFilePathName, toFilePathName, overwrite);
                                    // ExistsDatabase confirms the copied file; if it cannot be
                                    // found, the method returns 0 without throwing.
                                    if (this.ExistsDatabase(toFilePathName))
                                    {
                                        num = 1;
                                    }
                                    return num;
                                }
                                throw new ArgumentException(" Arquivo de base de dados já existente e não pode ser sobrescrito. " + toFilePathName);
                            }
                            path = Path.GetDirectoryName(toFilePathName);
                            // The directory flag comes from _ioSettings, not from an argument, so
                            // callers cannot request folder creation per call here.
                            if (this._ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST)
                            {
                                info = Directory.CreateDirectory(path);
                                if (info.Exists)
                                {
                                    File.Copy(fromFilePathName, toFilePathName, overwrite);
                                    if (this.ExistsDatabase(toFilePathName))
                                    {
                                        num = 1;
                                    }
                                    return num;
                                }
                                throw new ArgumentException(" Não é possível criar diretório de destino. " + toFilePathName);
                            }
                            throw new ArgumentException(" Não é possível criar/encontrar o diretório de destino. " + toFilePathName);
                        }
                        throw new FileNotFoundException(" Não é possível encontrar o arquivo de backup não encontrado! " + fromFilePathName);

                    case DbConnectionProvider.OleDbAS400:
                    case DbConnectionProvider.OleDbDB2:
                    case DbConnectionProvider.OleDbDBFFoxPro:
                    case DbConnectionProvider.OleDbDBMarker:
                    case DbConnectionProvider.OleDbExcel:
                    case DbConnectionProvider.OleDbInformix:
                    case DbConnectionProvider.OleDbInterbase:
                    case DbConnectionProvider.OleDbMySQL:
                    case DbConnectionProvider.OleDbNetezzaDBMS:
                    case DbConnectionProvider.OleDbParadox:
                    case DbConnectionProvider.OleDbPervasive:
                    case DbConnectionProvider.OleDbPostgre:
                    case DbConnectionProvider.OleDbSQLBase:
                    case DbConnectionProvider.OleDbSybaseAdaptive:
                    case DbConnectionProvider.OleDbSybaseAdvantage:
                    case DbConnectionProvider.OleDbTeradata:
                    case DbConnectionProvider.OleDbTextFile:
                    case DbConnectionProvider.OleDbUniverse:
                    case DbConnectionProvider.OleDbVisualFoxPro:
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
                        throw new NotImplementedException();

                    case DbConnectionProvider.OleDbOracle:
                    case DbConnectionProvider.Oracle:
                        throw new NotImplementedException();
                }
                // The backup path becomes a quoted from disk clause: C:\bk\s.bak gives from disk =
                // 'C:\bk\s.bak'.
                string str3 = " from disk = '" + fromFilePathName.Replace("'", "''") + @"'";
                // The folder and file checks run against the local file system before any
                // statement is sent. A missing folder throws DirectoryNotFoundException, and a
                // missing file throws FileNotFoundException.
                if (Directory.Exists(Path.GetDirectoryName(fromFilePathName)))
                {
                    if (!File.Exists(fromFilePathName))
                    {
                        throw new FileNotFoundException(" Não é possível localizar o arquivo de backup! " + fromFilePathName);
                    }
                    // If sys.databases already lists the name, the database is overwritten with
                    // replace, but only when overwrite is true; otherwise ArgumentException is
                    // thrown.
                    if (this.ExistsDatabase(toFilePathName))
                    {
                        if (!overwrite)
                        {
                            throw new ArgumentException("Arquivo já existe e não pode ser sobrescrito.", "overwrite");
                        }
                        string cmdText = "restore database " + QuoteIdentifier(toFilePathName) + str3 + " with replace";
                        num = base.ExecuteNonQuery(cmdText);
                    }
                    else
                    {
                        // For a new database the data and log files are moved into the folder of
                        // the server's first database file. GetDiretoryServer and
                        // GetNameDataServerBkp each open and close the connection themselves
                        // before the final statement runs.
                        string str5 = this.GetDiretoryServer() + @"\";
                        string nameDataServerBkp = this.GetNameDataServerBkp(fromFilePathName);
                        // With folder C:\Data, name Sales and logical name S, the statement moves
                        // 'S' to 'C:\Data\Sales.mdf' and the logical name with _log appended to
                        // 'C:\Data\Sales.ldf'. All quoted parts have their single quotes doubled.
                        string text = string.Concat(new object[] { 
                "restore database ", QuoteIdentifier(toFilePathName), str3, " with recovery,move '", nameDataServerBkp.Replace("'", "''"), "' to '", (str5 + toFilePathName).Replace("'", "''"), ".mdf', move '", nameDataServerBkp.Replace("'", "''"), "_log ' to '", (str5 + toFilePathName).Replace("'", "''"), ".ldf'"
             });
                        num = base.ExecuteNonQuery(text);
                    }
                    return num;
                }
                throw new DirectoryNotFoundException(" Diretório não encontrado! " + fromFilePathName);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public int TryRestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName, bool overwrite)
        {
            try
            {
                return this.RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName, overwrite);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Each GetDataSet and GetDataTable overload creates a fresh container and fills it through
        /// the matching Fill overload. The argument checks and last-SQL bookkeeping are therefore
        /// those of Fill.
        /// </summary>
        public DataSet GetDataSet(string sql)
        {
            DataSet dataSet = new DataSet();
            this.Fill(dataSet, sql);
            return dataSet;
        }

        public DataSet GetDataSet(string tableName, string sql)
        {
            DataSet dataSet = new DataSet();
            // Rows land in the table named tableName inside the new DataSet.
            this.Fill(dataSet, tableName, sql);
            return dataSet;
        }

        public DataSet GetDataSet(string sql, int startRecord, int maxRecords)
        {
            DataSet dataSet = new DataSet();
            // Without a table name, the paged rows land in a table named TableName, set by the
            // Fill overload.
            this.Fill(dataSet, sql, startRecord, maxRecords);
            return dataSet;
        }

        public DataSet GetDataSet(string tableName, string sql, int startRecord, int maxRecords)
        {
            DataSet dataSet = new DataSet();
            this.Fill(dataSet, tableName, sql, startRecord, maxRecords);
            return dataSet;
        }

        public DataTable GetDataTable(string sql)
        {
            DataTable dataTable = new DataTable();
            this.Fill(dataTable, sql);
            return dataTable;
        }

        public DataTable GetDataTable(string sql, int startRecord, int maxRecords)
        {
            DataTable dataTable = new DataTable();
            this.Fill(dataTable, sql, startRecord, maxRecords);
            return dataTable;
        }

        /// <summary>
        /// The TryGetDataSet and TryGetDataTable overloads return null on any failure. A null
        /// result means the fill threw, while an empty container means the query ran.
        /// </summary>
        public DataSet TryGetDataSet(string sql)
        {
            try
            {
                return this.GetDataSet(sql);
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
                return this.GetDataSet(tableName, sql);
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
                return this.GetDataSet(sql, startRecord, maxRecords);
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
                return this.GetDataSet(tableName, sql, startRecord, maxRecords);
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
                return this.GetDataTable(sql);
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
                return this.GetDataTable(sql, startRecord, maxRecords);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a new adapter over the shared connection for each call. The adapter opens a
        /// closed connection for the fill and returns it to its previous state, so no Open/Close
        /// bracketing is needed. Returns the number of rows added.
        /// </summary>
        public int Fill(DataSet dataSet, string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int num = 0;
            try
            {
                // Replacing dbDataAdapter here means the field always reflects the last fill
                // attempted, including one that then failed.
                this.dbDataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                num = this.dbDataAdapter.Fill(dataSet);
                this.lastSqlSucceded = sql;
            }
            catch (Exception exception)
            {
                this.lastSqlError = sql;
                throw exception;
            }
            return num;
        }

        /// <summary>
        /// Fills a named table. This overload writes none of the last-SQL fields: with sql select *
        /// from Orders and tableName O, rows land in dataSet.Tables["O"] and the tracking fields
        /// keep their previous values.
        /// </summary>
        public int Fill(DataSet dataSet, string tableName, string sql)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int num = 0;
            this.dbDataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)this.dbConnection);
            num = this.dbDataAdapter.Fill(dataSet, tableName);
            return num;
        }

        /// <summary>
        /// Paged fill: rows before startRecord are skipped and at most maxRecords are added, into a
        /// table named TableName. With startRecord 20 and maxRecords 10, rows 21 to 30 of the
        /// result are added.
        /// </summary>
        public int Fill(DataSet dataSet, string sql, int startRecord, int maxRecords)
        {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int num = 0;
            try
            {
                this.dbDataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                num = this.dbDataAdapter.Fill(dataSet, startRecord, maxRecords, "TableName");
                this.lastSqlSucceded = sql;
            }
            catch (Exception exception)
            {
                this.lastSqlError = sql;
                throw exception;
            }
            return num;
        }

        /// <summary>
        /// Same paging as the previous overload, with a caller-chosen table name instead of
        /// TableName; tableName is required.
        /// </summary>
        public int Fill(DataSet dataSet, string tableName, string sql, int startRecord, int maxRecords)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int num = 0;
            try
            {
                this.dbDataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                num = this.dbDataAdapter.Fill(dataSet, startRecord, maxRecords, tableName);
                this.lastSqlSucceded = sql;
            }
            catch (Exception exception)
            {
                this.lastSqlError = sql;
                throw exception;
            }
            return num;
        }

        /// <summary>
        /// Fills a single table. When the table has no columns, the adapter adds the columns of the
        /// result.
        /// </summary>
        public int Fill(DataTable dataTable, string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException("sql cannot be null or empty." + sql);
            }
            int num = 0;
            try
            {
                if (dataTable == null)
                {
                    dataTable = new DataTable();
                }
                this.dbDataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                num = this.dbDataAdapter.Fill(dataTable);
                this.lastSqlSucceded = sql;
            }
            catch (Exception exception)
            {
                this.lastSqlError = sql;
                throw exception;
            }
            return num;
        }

        /// <summary>
        /// Paged fill into one DataTable through the Fill(int, int, params DataTable[]) overload.
        /// startRecord and maxRecords mean the same as in the DataSet variant.
        /// </summary>
        public int Fill(DataTable dataTable, string sql, int startRecord, int maxRecords)
        {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException("sql cannot be null or empty." + sql);
            }
            int num = 0;
            try
            {
                this.dbDataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                num = this.dbDataAdapter.Fill(startRecord, maxRecords, new DataTable[] { dataTable });
                this.lastSqlSucceded = sql;
            }
            catch (Exception exception)
            {
                this.lastSqlError = sql;
                throw exception;
            }
            return num;
        }

        /// <summary>
        /// The TryFill overloads return 0 on failure, a value that cannot be told apart from a
        /// query that returned no rows.
        /// </summary>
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
        /// In the default branch, ident_current gives the last identity value issued for the table
        /// and ident_incr its increment, so a current value of 41 with increment 1 yields 42. The
        /// providers listed with break skip the query and return -1.
        /// </summary>
        public int GetNextIdentID(string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }
            int num = -1;
            switch (this._provider)
            {
                case DbConnectionProvider.OleDbAccess:
                case DbConnectionProvider.Access:
                    throw new NotImplementedException();

                case DbConnectionProvider.OleDbAS400:
                case DbConnectionProvider.OleDbDB2:
                case DbConnectionProvider.OleDbDBFFoxPro:
                case DbConnectionProvider.OleDbDBMarker:
                case DbConnectionProvider.OleDbExcel:
                case DbConnectionProvider.OleDbInformix:
                case DbConnectionProvider.OleDbInterbase:
                case DbConnectionProvider.OleDbMySQL:
                case DbConnectionProvider.OleDbNetezzaDBMS:
                case DbConnectionProvider.OleDbParadox:
                case DbConnectionProvider.OleDbPervasive:
                case DbConnectionProvider.OleDbPostgre:
                case DbConnectionProvider.OleDbSQLBase:
                case DbConnectionProvider.OleDbSybaseAdaptive:
                case DbConnectionProvider.OleDbSybaseAdvantage:
                case DbConnectionProvider.OleDbTeradata:
                case DbConnectionProvider.OleDbTextFile:
                case DbConnectionProvider.OleDbUniverse:
                case DbConnectionProvider.OleDbVisualFoxPro:
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
                    break;

                case DbConnectionProvider.OleDbOracle:
                case DbConnectionProvider.Oracle:
                    throw new NotImplementedException();

                default:
                    {
                        // The table name sits inside string literals, so its single quotes are
                        // doubled: it's becomes it''s.
                        string str = " select ident_current('" + tableName.Replace("'", "''") + "') + ident_incr ('" + tableName.Replace("'", "''") + "') ";
                        OleDbDataReader reader2 = null;
                        try
                        {
                            OleDbCommand command2 = new OleDbCommand(str, (OleDbConnection)this.dbConnection);
                            // The reader needs an open connection. The base Open precedes it, and
                            // the finally block closes both reader and connection.
                            base.Open();
                            this.lastSqlExecuted = str;
                            reader2 = command2.ExecuteReader();
                            this.lastSqlSucceded = str;
                            while (reader2.Read())
                            {
                                // ConvertType.ToInt32OrDefault is given -1 as its second argument,
                                // the same -1 the method returns when no row is read.
                                num = ConvertType.ToInt32OrDefault(reader2[0], -1);
                            }
                        }
                        catch (Exception exception)
                        {
                            this.lastSqlError = str;
                            throw exception;
                        }
                        finally
                        {
                            // The reader is closed first, then the base Close runs; both happen
                            // whether the query succeeded or threw.
                            if (reader2 != null)
                            {
                                reader2.Close();
                            }
                            base.Close();
                        }
                        return num;
                    }
            }
            return num;
        }

        /// <summary>
        /// Returns 0 on failure, while GetNextIdentID itself uses -1 for no value, so the two
        /// signal different things.
        /// </summary>
        public int TryGetNextIdentID(string tableName)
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
        /// Reads max(column) and adds one, so stored values 1, 5 and 41 give 42. tableName and
        /// columnName go into the statement verbatim.
        /// </summary>
        public int GetNextID(string tableName, string columnName)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }
            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException(" columnName cannot be null or empty " + columnName);
            }
            string cmdText = "select max(" + columnName + ") from " + tableName;
            int num = -1;
            OleDbCommand command = new OleDbCommand(cmdText, (OleDbConnection)this.dbConnection);
            OleDbDataReader reader = null;
            try
            {
                base.Open();
                this.lastSqlExecuted = cmdText;
                reader = command.ExecuteReader();
                this.lastSqlSucceded = cmdText;
                // The loop returns on its first pass, so only the first row is read. With no row
                // at all, -1 is returned.
                while (reader.Read())
                {
                    num = ConvertType.ToInt32OrDefault(reader[0], -1);
                    // If the conversion yields -1, it is returned as is rather than incremented to
                    // 0.
                    if (num != -1)
                    {
                        num++;
                    }
                    return num;
                }
                return num;
            }
            catch (Exception exception)
            {
                this.lastSqlError = cmdText;
                throw exception;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                base.Close();
            }
        }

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
        /// new hides the base Dispose for callers holding this type; the call still disposes
        /// through the base class.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
        }

        public bool IsConnected()
        {
            return base.IsConnected();
        }

        /// <summary>
        /// For the Access values, a name with an extension is checked as a file path. A bare name
        /// is tried as .mdb, then .accdb, in the current directory: Sales with current directory
        /// C:\app checks C:\app\Sales.mdb, then C:\app\Sales.accdb.
        /// </summary>
        public bool ExistsDatabase(string databaseName)
        {
            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException(" databaseName cannot be null or empty." + databaseName);
            }
            bool flag = false;
            switch (this._provider)
            {
                case DbConnectionProvider.OleDbAccess:
                case DbConnectionProvider.Access:
                    {
                        if (Path.HasExtension(databaseName))
                        {
                            // A path with an extension goes to the static ExistsDataBase, so a
                            // missing parent folder throws rather than returning false.
                            return ExistsDataBase(databaseName);
                        }
                        string currentDirectory = Directory.GetCurrentDirectory();
                        string toPathFile = currentDirectory + @"\" + databaseName;
                        if (ExistsDataBase(toPathFile + ".mdb"))
                        {
                            return true;
                        }
                        if (ExistsDataBase(toPathFile + ".accdb"))
                        {
                            return true;
                        }
                        return false;
                    }
                case DbConnectionProvider.OleDbAS400:
                case DbConnectionProvider.OleDbDB2:
                case DbConnectionProvider.OleDbDBFFoxPro:
                case DbConnectionProvider.OleDbDBMarker:
                case DbConnectionProvider.OleDbExcel:
                case DbConnectionProvider.OleDbInformix:
                case DbConnectionProvider.OleDbInterbase:
                case DbConnectionProvider.OleDbMySQL:
                case DbConnectionProvider.OleDbNetezzaDBMS:
                case DbConnectionProvider.OleDbParadox:
                case DbConnectionProvider.OleDbPervasive:
                case DbConnectionProvider.OleDbPostgre:
                case DbConnectionProvider.OleDbSQLBase:
                case DbConnectionProvider.OleDbSybaseAdaptive:
                case DbConnectionProvider.OleDbSybaseAdvantage:
                case DbConnectionProvider.OleDbTeradata:
                case DbConnectionProvider.OleDbTextFile:
                case DbConnectionProvider.OleDbUniverse:
                case DbConnectionProvider.OleDbVisualFoxPro:
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
                    // The providers listed here leave the switch and return false without running
                    // any query.
                    break;

                case DbConnectionProvider.OleDbOracle:
                case DbConnectionProvider.Oracle:
                    throw new NotImplementedException();

                default:
                    {
                        // Default branch: true when sys.databases lists the name. Single quotes
                        // are doubled, so it's is matched as the literal it''s.
                        string selectCommandText = "select * from sys.databases where name = '" + databaseName.Replace("'", "''") + "'";
                        DataSet dataSet = new DataSet();
                        this.Fill(dataSet, selectCommandText);
                        // Tables[0] exists whenever Fill succeeds, because the adapter adds a
                        // table for the result even when it has no rows.
                        DataTable table = dataSet.Tables[0];
                        flag = table.Rows.Count > 0;
                        return flag;
                    }
            }
            return flag;
        }

        public bool TryExistsDatabase(string databaseName)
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
        /// Looks in the database this instance was built for by passing _databaseName to
        /// ExistsDatabaseTable. For Access that is the file path; for the default branch it is the
        /// database name.
        /// </summary>
        public bool ExistsTable(string tableName)
        {
            bool flag = false;
            switch (this._provider)
            {
                case DbConnectionProvider.OleDbAccess:
                case DbConnectionProvider.Access:
                    flag = this.ExistsDatabaseTable(this._databaseName, tableName);
                    return flag;

                case DbConnectionProvider.OleDbAS400:
                case DbConnectionProvider.OleDbDB2:
                case DbConnectionProvider.OleDbDBFFoxPro:
                case DbConnectionProvider.OleDbDBMarker:
                case DbConnectionProvider.OleDbExcel:
                case DbConnectionProvider.OleDbInformix:
                case DbConnectionProvider.OleDbInterbase:
                case DbConnectionProvider.OleDbMySQL:
                case DbConnectionProvider.OleDbNetezzaDBMS:
                case DbConnectionProvider.OleDbParadox:
                case DbConnectionProvider.OleDbPervasive:
                case DbConnectionProvider.OleDbPostgre:
                case DbConnectionProvider.OleDbSQLBase:
                case DbConnectionProvider.OleDbSybaseAdaptive:
                case DbConnectionProvider.OleDbSybaseAdvantage:
                case DbConnectionProvider.OleDbTeradata:
                case DbConnectionProvider.OleDbTextFile:
                case DbConnectionProvider.OleDbUniverse:
                case DbConnectionProvider.OleDbVisualFoxPro:
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
                    throw new NotImplementedException();

                case DbConnectionProvider.OleDbOracle:
                case DbConnectionProvider.Oracle:
                    flag = this.ExistsDatabaseTable(this._databaseName, tableName);
                    return flag;
            }
            flag = this.ExistsDatabaseTable(this._databaseName, tableName);
            return flag;
        }

        public bool TryExistsTable(string tableName)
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
        /// Access: confirms the file first, then runs ExistsTableDatabase against the resolved
        /// path. Oracle: only the current database name is accepted, and dba_tables is queried with
        /// the table name exactly as given. Default: the database must exist, then its sys.tables
        /// is searched by name.
        /// </summary>
        public bool ExistsDatabaseTable(string databaseName, string tableName)
        {
            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException(" databaseName cannot be null or empty." + databaseName);
            }
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }
            bool flag = false;
            string selectCommandText = "";
            DataTable table = new DataTable();
            switch (this._provider)
            {
                case DbConnectionProvider.OleDbAccess:
                case DbConnectionProvider.Access:
                    if (this.ExistsDatabase(databaseName))
                    {
                        // A name with an extension is used as the file path directly; otherwise it
                        // resolves as in ExistsDatabase.
                        if (Path.HasExtension(databaseName))
                        {
                            flag = this.ExistsTableDatabase(databaseName, tableName);
                            return flag;
                        }
                        // Bare names resolve as in ExistsDatabase, .mdb before .accdb, so when
                        // both files exist the .mdb file is the one searched.
                        string currentDirectory = Directory.GetCurrentDirectory();
                        string toPathFile = currentDirectory + @"\" + databaseName;
                        if (ExistsDataBase(toPathFile + ".mdb"))
                        {
                            flag = this.ExistsTableDatabase(toPathFile + ".mdb", tableName);
                            return flag;
                        }
                        if (ExistsDataBase(toPathFile + ".accdb"))
                        {
                            flag = this.ExistsTableDatabase(toPathFile + ".accdb", tableName);
                        }
                        return flag;
                    }
                    flag = false;
                    return flag;

                case DbConnectionProvider.OleDbAS400:
                case DbConnectionProvider.OleDbDB2:
                case DbConnectionProvider.OleDbDBFFoxPro:
                case DbConnectionProvider.OleDbDBMarker:
                case DbConnectionProvider.OleDbExcel:
                case DbConnectionProvider.OleDbInformix:
                case DbConnectionProvider.OleDbInterbase:
                case DbConnectionProvider.OleDbMySQL:
                case DbConnectionProvider.OleDbNetezzaDBMS:
                case DbConnectionProvider.OleDbParadox:
                case DbConnectionProvider.OleDbPervasive:
                case DbConnectionProvider.OleDbPostgre:
                case DbConnectionProvider.OleDbSQLBase:
                case DbConnectionProvider.OleDbSybaseAdaptive:
                case DbConnectionProvider.OleDbSybaseAdvantage:
                case DbConnectionProvider.OleDbTeradata:
                case DbConnectionProvider.OleDbTextFile:
                case DbConnectionProvider.OleDbUniverse:
                case DbConnectionProvider.OleDbVisualFoxPro:
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
                    break;

                case DbConnectionProvider.OleDbOracle:
                case DbConnectionProvider.Oracle:
                    // The comparison is ordinal and case-sensitive: the argument must equal
                    // _databaseName exactly, or ArgumentException is thrown.
                    if (!(databaseName == this._databaseName))
                    {
                        throw new ArgumentException("Não foi possível encontra uma base de dados com o esse nome. " + databaseName);
                    }
                    selectCommandText = "select * from dba_tables where table_name = '" + tableName.Replace("'", "''") + "'";
                    this.Fill(table, selectCommandText);
                    flag = table.Rows.Count > 0;
                    return flag;

                default:
                    {
                        // The database check runs first, so a missing database returns false
                        // instead of letting the catalog query throw.
                        if (!this.ExistsDatabase(databaseName))
                        {
                            return false;
                        }
                        // Database Sales and table Orders give: select * from [Sales].sys.tables
                        // tb where tb.name = 'Orders'.
                        selectCommandText = " select * from " + QuoteIdentifier(databaseName) + ".sys.tables tb where tb.name = '" + tableName.Replace("'", "''") + "'";
                        table = new DataTable();
                        this.Fill(table, selectCommandText);
                        bool flag2 = table.Rows.Count > 0;
                        return flag2;
                    }
            }
            return flag;
        }

        public bool TryExistsDatabaseTable(string databaseName, string tableName)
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
        /// Adds a schema filter to the table check, and all three names are required. Unlike
        /// ExistsDatabaseTable, the default branch makes no prior ExistsDatabase check, so a
        /// missing database surfaces as an exception from Fill.
        /// </summary>
        public bool DatabaseTableExists(string schemaName, string databaseName, string tableName)
        {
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
            bool flag = false;
            StringBuilder builder = new StringBuilder();
            DataTable table = new DataTable();
            try
            {
                switch (this._provider)
                {
                    case DbConnectionProvider.OleDbAccess:
                    case DbConnectionProvider.Access:
                        throw new NotImplementedException();

                    case DbConnectionProvider.OleDbAS400:
                    case DbConnectionProvider.OleDbDB2:
                    case DbConnectionProvider.OleDbDBFFoxPro:
                    case DbConnectionProvider.OleDbDBMarker:
                    case DbConnectionProvider.OleDbExcel:
                    case DbConnectionProvider.OleDbInformix:
                    case DbConnectionProvider.OleDbInterbase:
                    case DbConnectionProvider.OleDbMySQL:
                    case DbConnectionProvider.OleDbNetezzaDBMS:
                    case DbConnectionProvider.OleDbParadox:
                    case DbConnectionProvider.OleDbPervasive:
                    case DbConnectionProvider.OleDbPostgre:
                    case DbConnectionProvider.OleDbSQLBase:
                    case DbConnectionProvider.OleDbSybaseAdaptive:
                    case DbConnectionProvider.OleDbSybaseAdvantage:
                    case DbConnectionProvider.OleDbTeradata:
                    case DbConnectionProvider.OleDbTextFile:
                    case DbConnectionProvider.OleDbUniverse:
                    case DbConnectionProvider.OleDbVisualFoxPro:
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
                        break;

                    case DbConnectionProvider.OleDbOracle:
                    case DbConnectionProvider.Oracle:
                        if (!(databaseName == this._databaseName))
                        {
                            throw new ArgumentException("Não foi possível encontra uma base de dados com o esse nome. " + databaseName);
                        }
                        // Table name and owner are upper-cased before the all_tables lookup, so
                        // orders with owner sales matches ORDERS owned by SALES.
                        builder.Append("select * from sys.all_tables where table_name='");
                        builder.Append(tableName.ToUpper().Replace("'", "''")).Append("'");
                        builder.Append(" and owner = '" + schemaName.ToUpper().Replace("'", "''") + "'");
                        this.Fill(table, builder.ToString());
                        flag = table.Rows.Count > 0;
                        return flag;

                    default:
                        {
                            // Schema dbo, database Sales and table Orders give: select * from
                            // [Sales].INFORMATION_SCHEMA.TABLES where TABLE_NAME='Orders' and
                            // TABLE_CATALOG='Sales' and TABLE_SCHEMA='dbo'.
                            builder.Append("select * from ").Append(QuoteIdentifier(databaseName)).Append(".INFORMATION_SCHEMA.TABLES where TABLE_NAME='").Append(tableName.Replace("'", "''"));
                            builder.Append("' and TABLE_CATALOG='").Append(databaseName.Replace("'", "''")).Append("' and TABLE_SCHEMA='").Append(schemaName.Replace("'", "''")).Append("'");
                            this.Fill(table, builder.ToString());
                            bool flag2 = table.Rows.Count > 0;
                            return flag2;
                        }
                }
                return flag;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public bool TryDatabaseTableExists(string schemaName, string databaseName, string tableName)
        {
            try
            {
                return this.DatabaseTableExists(schemaName, databaseName, tableName);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs a stored procedure by name with the given parameters and returns its
        /// ExecuteNonQuery count. It replaces the shared dbCommand, so the DbCommand property
        /// afterwards returns this procedure command. The connection is opened directly rather than
        /// through the base Open; it must be closed on entry, because opening an open connection
        /// throws InvalidOperationException.
        /// </summary>
        public int ExecuteFunction(string functionName, params ObjectParameter[] parameters)
        {
            if (string.IsNullOrEmpty(functionName))
            {
                throw new ArgumentNullException("functionName cannot be null or empty." + functionName);
            }
            int num = 0;
            switch (this._provider)
            {
                case DbConnectionProvider.OleDbAccess:
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OleDbOracle:
                case DbConnectionProvider.Oracle:
                    {
                        this.dbCommand = new OleDbCommand(functionName, (OleDbConnection)this.dbConnection);
                        this.dbCommand.CommandType = CommandType.StoredProcedure;
                        OleDbCommand command = (OleDbCommand)this.dbCommand;
                        // Only the first element is tested for null. A null parameters array, an
                        // empty array, or an array that starts with null adds no parameters.
                        if (parameters != null && parameters.Length > 0 && parameters[0] != null)
                        {
                            foreach (ObjectParameter parameter in parameters)
                            {
                                command.Parameters.Add(parameter.Name, parameter.Value);
                            }
                        }
                        // The finally block closes the connection whether the procedure succeeds
                        // or throws, so each call leaves it closed.
                        this.dbConnection.Open();
                        try
                        {
                            num = command.ExecuteNonQuery();
                        }
                        finally
                        {
                            this.dbConnection.Close();
                        }
                        return num;
                    }

                case DbConnectionProvider.OleDbAS400:
                case DbConnectionProvider.OleDbDB2:
                case DbConnectionProvider.OleDbDBFFoxPro:
                case DbConnectionProvider.OleDbDBMarker:
                case DbConnectionProvider.OleDbExcel:
                case DbConnectionProvider.OleDbInformix:
                case DbConnectionProvider.OleDbInterbase:
                case DbConnectionProvider.OleDbMySQL:
                case DbConnectionProvider.OleDbNetezzaDBMS:
                case DbConnectionProvider.OleDbParadox:
                case DbConnectionProvider.OleDbPervasive:
                case DbConnectionProvider.OleDbPostgre:
                case DbConnectionProvider.OleDbSQLBase:
                case DbConnectionProvider.OleDbSybaseAdaptive:
                case DbConnectionProvider.OleDbSybaseAdvantage:
                case DbConnectionProvider.OleDbTeradata:
                case DbConnectionProvider.OleDbTextFile:
                case DbConnectionProvider.OleDbUniverse:
                case DbConnectionProvider.OleDbVisualFoxPro:
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
                    return num;
            }
            // For providers not named in the switch, the steps are the same, with parameters added
            // through AddWithValue.
            this.dbCommand = new OleDbCommand(functionName, (OleDbConnection)this.dbConnection);
            this.dbCommand.CommandType = CommandType.StoredProcedure;
            OleDbCommand command2 = (OleDbCommand)this.dbCommand;
            if (parameters != null && parameters.Length > 0 && parameters[0] != null)
            {
                foreach (ObjectParameter parameter2 in parameters)
                {
                    command2.Parameters.AddWithValue(parameter2.Name, parameter2.Value);
                }
            }
            this.dbConnection.Open();
            try
            {
                num = command2.ExecuteNonQuery();
            }
            finally
            {
                this.dbConnection.Close();
            }
            return num;
        }

        public int TryExecuteFunction(string functionName, params ObjectParameter[] parameters)
        {
            try
            {
                return this.ExecuteFunction(functionName, parameters);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns a new command bound to the current connection without storing it, so the shared
        /// dbCommand is left as it was.
        /// </summary>
        public DbCommand CreateDbCommand()
        {
            OleDbCommand command2 = new OleDbCommand();
            command2.Connection = (OleDbConnection)this.dbConnection;
            return command2;
        }

        public string GetStrDbValue(DbType dbType, object value)
        {
            return this.GetStrDbValue(dbType, value, false);
        }

        /// <summary>
        /// Formatting is left to DBValue.StrDbValue, which receives the current provider; the
        /// two-argument overload passes isNullable false.
        /// </summary>
        public string GetStrDbValue(DbType dbType, object value, bool isNullable)
        {
            return DBValue.StrDbValue(this._provider, dbType, value, isNullable);
        }

        /// <summary>
        /// Wraps a name in brackets and doubles every closing bracket, so Sales]X becomes
        /// [Sales]]X]. A null name throws NullReferenceException from Replace.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// InitDbVars must run first, because ConnectionString reads _provider and the stored
        /// names; the command is then bound to the new connection.
        /// </summary>
        private void Init(string driver, string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            this.InitDbVars(driver, databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
            this.dbConnection = new OleDbConnection(this.ConnectionString);
            this.dbCommand = new OleDbCommand();
            this.dbCommand.Connection = this.dbConnection;
        }

        private void InitDbVars(string driver, string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            // InitIOSettings runs before the provider is resolved. The _ioSettings flags read by
            // the create, backup and restore methods belong to the base class.
            this.InitIOSettings();
            // Every later provider switch, and the ConnectionString branch, depends on the value
            // stored here.
            this._provider = DataFactory.CreateDbConnectionProvider(driver);
            this._serverName = databaseServerName;
            this._databaseName = databaseName;
            this._userName = databaseUserName;
            this._userPassword = databaseUserPassword;
            this._serverPort = databasePort;
        }

        // Properties
        public string DatabaseName
        {
            get
            {
                return this._databaseName;
            }
        }

        public string UserName
        {
            get
            {
                return this._userName;
            }
        }

        public string ServerName
        {
            get
            {
                return this._serverName;
            }
        }

        public string UserPassword
        {
            get
            {
                return this._userPassword;
            }
        }

        public string ServerPort
        {
            get
            {
                return this._serverPort;
            }
        }

        public DbConnectionProvider Provider
        {
            get
            {
                return this._provider;
            }
        }

        /// <summary>
        /// Setting this swaps the connection used by Fill and the reader methods. It neither
        /// rebinds dbCommand nor disposes the previous connection.
        /// </summary>
        public DbConnection DbConnection
        {
            get
            {
                return this.dbConnection;
            }
            set
            {
                this.dbConnection = value;
            }
        }

        /// <summary>
        /// ExecuteFunction overwrites this with its own stored-procedure command.
        /// </summary>
        public DbCommand DbCommand
        {
            get
            {
                return this.dbCommand;
            }
            set
            {
                dbCommand = value;
            }
        }

        /// <summary>
        /// Set only after a tracked statement completes; compare it with LastSqlExecuted to tell
        /// whether the last tracked statement finished.
        /// </summary>
        public string LastSqlSucceded
        {
            get
            {
                return this.lastSqlSucceded;
            }
            set
            {
                this.lastSqlSucceded = value;
            }
        }

        public string LastSqlExecuted
        {
            get
            {
                return this.lastSqlExecuted;
            }
            set
            {
                this.lastSqlExecuted = value;
            }
        }

        /// <summary>
        /// Holds the text of the last tracked statement that threw; it is not cleared by a later
        /// success.
        /// </summary>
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
            get
            {
                return this.canExecWindowsFormEvents;
            }
            set
            {
                this.canExecWindowsFormEvents = value;
            }
        }

        /// <summary>
        /// Computed on every read from _provider and the stored fields, so changing _databaseName,
        /// as ExistsTableDatabase does, changes the next string. Providers not named in the switch
        /// get the default form at the end, built from server, database, user and password.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                string dataSource = "";
                switch (this._provider)
                {
                    case DbConnectionProvider.OleDbAccess:
                    case DbConnectionProvider.Access:
                        // DatabaseName is the file path and UserPassword the database password;
                        // the user name is not used.
                        dataSource = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Jet OLEDB:Database Password={1};", this.DatabaseName, this.UserPassword);
                        return dataSource;

                    case DbConnectionProvider.OleDbAS400:
                        dataSource = string.Format("Provider=IBMDA400;Data Source={0};User Id={1};Password={2};", new object[] { this.ServerName, this.UserName, this.UserPassword });
                        return dataSource;

                    case DbConnectionProvider.OleDbDB2:
                        // DatabaseName fills both Initial Catalog and Package Collection.
                        dataSource = string.Format("Provider=DB2OLEDB;Network Transport Library=TCPIP;Network Address={0};Initial Catalog={1};Package Collection={2};Default Schema=Schema;User ID={3};Password={4};", new object[] { this.ServerName, this.DatabaseName, this.DatabaseName, this.UserName, this.UserPassword });
                        return dataSource;

                    case DbConnectionProvider.OleDbDBFFoxPro:
                        dataSource = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=dBASE IV;User ID={1};", this.ServerName, this.UserPassword);
                        return dataSource;

                    case DbConnectionProvider.OleDbDBMarker:
                        dataSource = string.Format("Provider=DMOLE52;User ID={0};Password={1};Data Source={2};", this.UserName, this.UserPassword, this.DatabaseName);
                        return dataSource;

                    case DbConnectionProvider.OleDbExcel:
                        dataSource = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=\"Excel 12.0 Xml;HDR=YES\";", this.DatabaseName);
                        return dataSource;

                    case DbConnectionProvider.OleDbInformix:
                        dataSource = string.Format("Provider={0};Data Source={1};User ID={2};Password={3};", new object[] { this.ServerName, this.DatabaseName, this.UserName, this.UserPassword });
                        return dataSource;

                    case DbConnectionProvider.Interbase:
                    case DbConnectionProvider.OleDbInterbase:
                        dataSource = string.Format("provider=sibprovider;location={0}:;data source=c:{1};user id={2};Password={3};", new object[] { this.ServerName, this.DatabaseName, this.UserName, this.UserPassword });
                        return dataSource;

                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.OleDbMySQL:
                        dataSource = string.Format("Provider=MySQLProv;Data Source={0};User Id={1};Password={2};", this.ServerName, this.UserName, this.UserPassword);
                        return dataSource;

                    case DbConnectionProvider.OleDbNetezzaDBMS:
                        // This is the only string that uses ServerPort.
                        dataSource = string.Format("Driver=NetezzaSQL;servername={0};port={1};database={2};username={3};password={4};", new object[] { this.ServerName, this.ServerPort, this.DatabaseName, this.UserName, this.UserPassword });
                        return dataSource;

                    case DbConnectionProvider.OleDbOracle:
                    case DbConnectionProvider.Oracle:
                        dataSource = string.Format("Provider=OraOLEDB.Oracle;Data Source={0}:1521/XE;Initial Catalog={1};User Id={2};Password={3};", new object[] { this.ServerName, this.DatabaseName, this.UserName, this.UserPassword });
                        return dataSource;

                    case DbConnectionProvider.OleDbParadox:
                        dataSource = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=Paradox 5.x;", this.DatabaseName);
                        return dataSource;

                    case DbConnectionProvider.OleDbPervasive:
                        dataSource = string.Format("Provider=PervasiveOLEDB;Data Source={0};", new object[] { this.ServerName, this.DatabaseName, this.UserName, this.UserPassword });
                        return dataSource;

                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.OleDbPostgre:
                        dataSource = string.Format("Provider=PostgreSQL OLE DB Provider;Data Source={0};location={1};User ID={2};password={3};timeout=1000;", new object[] { this.DatabaseName, this.ServerName, this.UserName, this.UserPassword });
                        return dataSource;

                    case DbConnectionProvider.OleDbSQLBase:
                        dataSource = string.Format("Provider=SQLBaseOLEDB;Data source={0};Location={1};User Id={2};Password={3};", new object[] { this.DatabaseName, this.ServerName, this.UserName, this.UserPassword });
                        return dataSource;

                    case DbConnectionProvider.OleDbSybaseAdaptive:
                        dataSource = string.Format("Provider=Sybase.ASEOLEDBProvider;Srvr={0},5000;Catalog={1};User Id={2};Password={3};", new object[] { this.ServerName, this.DatabaseName, this.UserName, this.UserPassword });
                        return dataSource;

                    case DbConnectionProvider.OleDbSybaseAdvantage:
                        dataSource = string.Format("Provider=Advantage OLE DB Provider;User ID={1};Data Source={2};Advantage Server Type={3};", this.DatabaseName, this.UserName, this.ServerName, this.DatabaseName);
                        return dataSource;

                    case DbConnectionProvider.OleDbTeradata:
                        dataSource = string.Format("Provider=TDOLEDB;Data Source={0};Persist Security Info=True;User ID={1};Password={2};Session Mode=ANSI;", this.DatabaseName, this.UserName, this.UserPassword);
                        return dataSource;

                    case DbConnectionProvider.OleDbTextFile:
                        dataSource = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=\"text;HDR=Yes;FMT=Delimited\";", this.ServerName);
                        return dataSource;

                    case DbConnectionProvider.OleDbUniverse:
                        dataSource = string.Format("DATA SOURCE={0};LOCATION={1};USER ID={2};PASSWORD={3};", new object[] { this.ServerName, this.DatabaseName, this.UserName, this.UserPassword });
                        return dataSource;

                    case DbConnectionProvider.OleDbVisualFoxPro:
                        dataSource = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=dBASE IV;User ID={1};", this.ServerName, this.UserName);
                        return dataSource;
                }
                // Empty fields stay as empty values in the string, so a missing user name appears
                // as Uid= with nothing after it.
                dataSource = string.Format("Provider=SQLNCLI10; Server={0}; Database={1}; Uid={2}; Pwd={3}; ", new object[] { this.ServerName, this.DatabaseName, this.UserName, this.UserPassword });
                return dataSource;
            }
        }
    }
}
