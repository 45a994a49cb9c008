/*
 * Wraps an ODBC connection behind the BaseConnection and IBaseConnection contract, with the SQL
 * dialect and connection-string layout chosen by a DbConnectionProvider value fixed at
 * construction. Constructors pass server, database, user, password and port to InitDbVars. Init
 * then reads the ConnectionString getter to create an OdbcConnection, which it does not open, plus
 * a shared OdbcCommand bound to it. Query helpers (Fill, GetDataSet, GetDataTable, GetListData)
 * and administrative helpers (create, backup, restore, existence checks, next-id lookups) switch
 * on that same provider, and most non-default providers throw NotImplementedException. The
 * inherited lastSqlExecuted, lastSqlSucceded and lastSqlError fields record the text of each
 * traced statement, and every Try variant turns any exception into 0, false, null or the local
 * clock.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Core.Helpers;
using Draberix.Framework.IO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Objects;
using System.Data.Odbc;
using System.IO;
using System.Text;

namespace Draberix.Framework.Data
{
    /// <summary>
    /// Keeps the six connection settings in private fields that callers can only read, so the
    /// provider and credentials cannot change after construction. Because ConnectionString is
    /// rebuilt from these fields on every read, the one method that swaps _databaseName for a
    /// moment (ExistsTableDatabase) gets a string for another file without touching the caller's
    /// connection. The overloads that share the provider switches all follow the same layout:
    /// Access, Oracle, a long list of Odbc members that throw or fall through, and a default branch
    /// written against SQL Server catalog views.
    /// </summary>
    [Serializable]
    public class OdbcBaseConnection : BaseConnection, IBaseConnection, IDisposable
    {
        /// <summary>
        /// Every Fill overload replaces this with a new OdbcDataAdapter built over the current
        /// dbConnection, so it only ever holds the adapter from the most recent fill; nothing else
        /// in the class reads it.
        /// </summary>
        private OdbcDataAdapter dbDataAdapter;
        /// <summary>
        /// Filled only by InitDbVars. The Access branches treat this value as a file path (it
        /// becomes Dbq and is the source of file-copy backups), while the default branch treats it
        /// as a catalog name used in backup statements and existence checks.
        /// </summary>
        private string _databaseName;
        private string _userName;
        private string _serverName;
        /// <summary>
        /// The Access connection-string branch compares this to the empty string to decide whether
        /// to emit the Pwd, Uid and Exclusive keys; a null value also counts as non-empty there.
        /// </summary>
        private string _userPassword;
        /// <summary>
        /// Kept as text and inserted verbatim, so an empty port yields "Port=;" in the branches
        /// whose format has a Port key, and it is ignored by all the others.
        /// </summary>
        private string _serverPort;
        /// <summary>
        /// Resolved from the driver string by DataFactory.CreateDbConnectionProvider; every switch
        /// in the class keys on it, and any value that no case lists falls into the default branch.
        /// </summary>
        private DbConnectionProvider _provider;
        /// <summary>
        /// Adopts a connection the caller already built instead of creating one from
        /// ConnectionString. InitDbVars still runs so that _provider and _ioSettings are set, but
        /// every other setting is an empty string, so ConnectionString, ExistsTable and the Access
        /// file-copy paths see blanks. The connection must really be an OdbcConnection, or the cast
        /// that binds dbCommand throws InvalidCastException.
        /// </summary>
        public OdbcBaseConnection(string provider, DbConnection dbConnection)
        {
            // Only the provider is recorded; the server, database and user of the passed
            // connection are not read back into the private fields.
            InitDbVars(provider, "", "", "", "", "");
            // The this qualifier is required because the parameter has the same name as the field
            // it is stored in.
            this.dbConnection = dbConnection;
            dbCommand = new OdbcCommand();
            dbCommand.Connection = (OdbcConnection)this.dbConnection;
        }

        /// <summary>
        /// Every setting, the driver name included, is empty, so the provider is whatever
        /// DataFactory.CreateDbConnectionProvider returns for an empty string, and the connection
        /// is built from that provider's ConnectionString branch.
        /// </summary>
        public OdbcBaseConnection()
        {
            Init("", "", "", "", "", "");
        }

        /// <summary>
        /// The shorter constructors all forward to Init and fill the missing trailing settings with
        /// empty strings, so later code never sees null from these paths unless a caller passes
        /// null explicitly.
        /// </summary>
        public OdbcBaseConnection(string provider)
        {
            Init(provider, "", "", "", "", "");
        }

        /// <summary>
        /// For the file-based providers (SQLite, Excel, dBASE, text) ConnectionString takes the
        /// file or folder location from the server name, so this overload is already enough for
        /// them.
        /// </summary>
        public OdbcBaseConnection(string provider, string databaseServerName)
        {
            Init(provider, databaseServerName, "", "", "", "");
        }

        public OdbcBaseConnection(string provider, string databaseServerName, string databaseName)
        {
            Init(provider, databaseServerName, databaseName, "", "", "");
        }

        public OdbcBaseConnection(string provider, string databaseServerName, string databaseName, string databaseUserName)
        {
            Init(provider, databaseServerName, databaseName, databaseUserName, "", "");
        }

        public OdbcBaseConnection(string provider, string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword)
        {
            Init(provider, databaseServerName, databaseName, databaseUserName, databaseUserPassword, "");
        }

        /// <summary>
        /// Full form; the port only reaches the PostgreSQL, DB2 and Netezza connection strings,
        /// whose formats have a port key.
        /// </summary>
        public OdbcBaseConnection(string provider, string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            Init(provider, databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
        }

        #region Propriedades
        /// <summary>
        /// Nome da base de dados.
        /// </summary>
        public string DatabaseName
        {
            get { return _databaseName; }
        }

        /// <summary>
        /// Nome do usuário do banco de dados.
        /// </summary>
        public string UserName
        {
            get { return _userName; }
        }

        /// <summary>
        /// Nome do servidor de banco de dados.
        /// </summary>
        public string ServerName
        {
            get { return _serverName; }
        }

        /// <summary>
        /// Senha do banco de dados.
        /// </summary>
        public string UserPassword
        {
            get { return _userPassword; }
        }

        /// <summary>
        /// Porta do servidor de banco de dados.
        /// </summary>
        public string ServerPort
        {
            get { return _serverPort; }
        }

        /// <summary>
        /// Provedor do banco de dados.
        /// </summary>
        public DbConnectionProvider Provider
        {
            get { return _provider; }
        }

        /// <summary>
        /// Conexão com banco de dados.
        /// </summary>
        public DbConnection DbConnection
        {
            // Replacing the connection through this setter does not rebind dbCommand.Connection,
            // which still refers to the connection wired up in the constructor; CreateDbCommand
            // and the Fill overloads do use the new value.
            get { return dbConnection; }
            set { dbConnection = value; }
        }

        /// <summary>
        /// Comando SQL com banco de dados.
        /// </summary>
        public DbCommand DbCommand
        {
            get { return dbCommand; }
            set { dbCommand = value; }
        }

        /// <summary>
        /// Sql obtido com sucesso.
        /// </summary>
        public string LastSqlSucceded
        {
            // Assigned only after the traced call returns without throwing, so after a failure it
            // still holds the previous successful statement while LastSqlError holds the failing
            // one.
            get { return lastSqlSucceded; }
            set { lastSqlSucceded = value; }
        }

        /// <summary>
        /// Sql executado.
        /// </summary>
        public string LastSqlExecuted
        {
            // Assigned just before the traced statement runs, so when an exception follows it
            // names the same text as LastSqlError.
            get { return lastSqlExecuted; }
            set { lastSqlExecuted = value; }
        }

        /// <summary>
        /// Sql com erro.
        /// </summary>
        public string LastSqlError
        {
            // Set in the catch blocks of the traced helpers just before they rethrow; the
            // tableName Fill overload and the base ExecuteNonQuery calls made from this class do
            // not set it here.
            get { return lastSqlError; }
            set { lastSqlError = value; }
        }

        /// <summary>
        /// Tempo de espera do comando de execução no banco de dados.
        /// </summary>
        public int CommandTimeout
        {
            get { return commandTimeout; }
            set { commandTimeout = value; }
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
        /// Obtém a cadeia de conexão com o banco de dados.
        /// </summary>
        public string ConnectionString
        {
            // Built from the current fields each time it is read and never cached, which is what
            // lets ExistsTableDatabase retarget it by changing _databaseName just before reading
            // it. The result is handed to the OdbcConnection constructor by Init and by
            // ExistsTableDatabase.
            get
            {
                string connString = "";

                // Each managed enum member shares a case with its Odbc-prefixed twin, so MySql and
                // OdbcMySql, for example, yield exactly the same string.
                switch (_provider)
                {
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.OdbcMySql:
                        string mysqlconnString = "Driver=MySQL ODBC 5.1 Driver;Server={0};Database={1};User={2};Password={3};Option=3;";
                        // The placeholders run server, database, user, password; with server db1,
                        // database sales, user u and password p this gives
                        // Server=db1;Database=sales;User=u;Password=p followed by the fixed
                        // option.
                        connString = string.Format(mysqlconnString, ServerName, DatabaseName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.Firebird:
                    case DbConnectionProvider.OdbcFirebird:
                        connString = string.Format("Driver=Firebird/InterBase(r) driver;UID={0};PWD={1};DBNAME={2};", UserPassword, DatabaseName, UserName);
                        break;
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:
                        // A non-empty password selects the longer form, which also fixes the user
                        // as Admin and adds Exclusive=1; with no password only the driver and the
                        // file path are emitted.
                        if (_userPassword != "")
                        {
                            // DatabaseName must be the full path of the Access file here, since it
                            // is placed in Dbq.
                            connString = string.Format("Driver=Microsoft Access Driver (*.mdb, *.accdb);Dbq={0};Exclusive=1;Uid=Admin;Pwd={1};", DatabaseName, UserPassword);
                        }
                        else
                        {
                            // This short form ends right after the path with no trailing
                            // semicolon, which is fine as it is the last key.
                            connString = string.Format("Driver=Microsoft Access Driver (*.mdb, *.accdb);Dbq={0}", DatabaseName);
                        }
                        break;
                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OdbcOracle:
                        // DatabaseName and ServerPort are not used in this form; only server, user
                        // and password are emitted.
                        connString = string.Format("Driver=Microsoft ODBC for Oracle;Server={0};Uid={1};Pwd={2};", ServerName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.OdbcPostgre:
                        string postgreconnString = "Driver=PostgreSQL;Server={0};Port={1};Database={2};Uid={3};Pwd={4};";
                        // Example: server db1, port 5432, database sales, user u, password p gives
                        // Driver=PostgreSQL;Server=db1;Port=5432;Database=sales;Uid=u;Pwd=p; with
                        // every field in its own key.
                        connString = string.Format(postgreconnString, ServerName, ServerPort, DatabaseName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.Interbase:
                    case DbConnectionProvider.OdbcInterbase:
                        connString = string.Format("Driver=Firebird/InterBase(r) driver;UID={0};PWD={1};DBNAME={2};", DatabaseName, UserName, ServerName);
                        break;
                    case DbConnectionProvider.OdbcDB2:
                        string odbcdb2connString = "Driver=IBM DB2 ODBC DRIVER;Database={0};Hostname={1};Port={2};Protocol=TCPIP;Uid={3};Pwd={4};";
                        // Database is filled first here and the server name becomes Hostname, so
                        // the placeholder order differs from the MySQL and PostgreSQL branches
                        // even though the same five fields are used.
                        connString = string.Format(odbcdb2connString, DatabaseName, ServerName, ServerPort, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.OdbcSybaseAdaptive:
                        string sybasadaptivesconnString = "Driver=Adaptive Server Anywhere 7.0;ENG={0};UID={1};PWD={2};DBN={3};LINKS=TCPIP(HOST=serverNameOrAddress);";
                        connString = string.Format(sybasadaptivesconnString, ServerName, UserName, UserPassword, DatabaseName);
                        break;
                    case DbConnectionProvider.OdbcUniverse:
                        string unover = "Driver=IBM UniVerse ODBC Driver;Server={0};Database={1};Uid={2};Pwd={3};";
                        connString = string.Format(unover, ServerName, DatabaseName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.OdbcInformix:
                        string inform = "Driver=INFORMIX 3.30 32 BIT;Host=hostname;Server={0};Service=service-name;Protocol=olsoctcp;Database={1};Uid={2};Pwd={3};";
                        connString = string.Format(inform, ServerName, DatabaseName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.OdbcSybaseAdvantage:
                        connString = string.Format("DataDirectory={0};ServerTypes={1};", ServerName, DatabaseName);
                        break;
                    case DbConnectionProvider.OdbcAS400:
                        connString = string.Format("Driver=Client Access ODBC Driver (32-bit);System={0};Uid={1};Pwd={2};", ServerName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.OdbcParadox:
                        // Two locations are needed: ServerName goes into DefaultDir and
                        // DatabaseName into Dbq.
                        connString = string.Format("Driver=Microsoft Paradox Driver (*.db );DriverID=538;Fil=Paradox 5.X;DefaultDir={0};Dbq={1};CollatingSequence=ASCII;", ServerName, DatabaseName);
                        break;
                    case DbConnectionProvider.OdbcMimerSQL:
                        connString = string.Format("Driver=MIMER;Database={0};Uid={1};Pwd={2};", ServerName, DatabaseName, UserName);
                        break;
                    case DbConnectionProvider.OdbcPervasive:
                        connString = string.Format("Driver={Pervasive ODBC Client Interface};ServerName={0};dbq={1};", ServerName, DatabaseName);
                        break;
                    case DbConnectionProvider.OdbcCache:
                        string odbcCache = "DRIVER={InterSystems ODBC};SERVER={0};DATABASE={1};UID={2};PWD={3};";
                        connString = string.Format(odbcCache, ServerName, DatabaseName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.OdbcNetezzaDBMS:
                        string odbcNetizzaserver = "Driver=NetezzaSQL;servername={0};port={1};database={2};username={3};password={4};";
                        connString = string.Format(odbcNetizzaserver, ServerName, ServerPort, DatabaseName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.OdbcIngres:
                        connString = string.Format("Provider=MSDASQL;DRIVER=Ingres;SRVR=xxxxx;DB=xxxxx;Persist Security Info=False;Uid={0};Pwd={1};SELECTLOOPS=N;Extended Properties=\"SERVER=xxxxx;DATABASE=xxxxx;SERVERTYPE=INGRES\";", ServerName, DatabaseName);
                        break;
                    case DbConnectionProvider.OdbcSQLBase:
                        string odbcSQLBase = "Driver=SQLBaseODBC;ServerName={0};Database={1};LogonID={2};Password={3};";
                        // Same four fields in the usual server, database, user, password order,
                        // only with different key names.
                        connString = string.Format(odbcSQLBase, ServerName, DatabaseName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.OdbcTeradata:
                        string odbcTeradata = "Provider=Teradata;DBCName={0};Database={1};Uid={2};Pwd={3};";
                        connString = string.Format(odbcTeradata, ServerName, DatabaseName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.OdbcValentina:
                        connString = string.Format("Driver={Valentina ODBC Driver};IsDatabaseLocal=yes;Database={0};", ServerName);
                        break;
                    case DbConnectionProvider.OdbcSQLite:
                        // From here on the file-based branches (SQLite, Excel, dBASE, text) take
                        // their only location from ServerName and ignore DatabaseName, user and
                        // password; the remaining options in each string are fixed.
                        connString = string.Format("DRIVER=SQLite3 ODBC Driver;Database={0};Timeout=1000;NoTXN=0;SyncPragma=NORMAL;StepAPI=0;", ServerName);
                        break;
                    case DbConnectionProvider.OdbcExcel:
                        connString = string.Format("Driver=Microsoft Excel Driver (*.xls, *.xlsx, *.xlsm, *.xlsb);DBQ={0};", ServerName);
                        break;
                    case DbConnectionProvider.OdbcDBFFoxPro:
                        connString = string.Format("Driver=Microsoft dBASE Driver (*.dbf);DriverID=277;Dbq={0};", ServerName);
                        break;
                    case DbConnectionProvider.OdbcTextFile:
                        connString = string.Format("Driver=Microsoft Text Driver (*.txt; *.csv);Dbq={0};Extensions=asc,csv,tab,txt;", ServerName);
                        break;
                    case DbConnectionProvider.OdbcVisualFoxPro:
                        break;
                    case DbConnectionProvider.OdbcZIM:
                        connString = string.Format("Driver=Zim Technologies Inc. ODBC Driver 32;Remote=False;Dbq=PathOrDbName;Uid={0};Pwd={1};", ServerName, DatabaseName);
                        break;
                    default:
                        // Any provider no case lists, including whatever the factory returns for
                        // an unknown driver name, gets this native-client string with server,
                        // database, user and password. The default branches of the other methods
                        // are written for this dialect: GETDATE, sys.databases, bracket-quoted
                        // names, backup and restore statements.
                        string sqlserver = "Driver=SQL Server Native Client 10.0; Server={0}; Database={1}; Uid={2}; Pwd={3}; ";
                        connString = string.Format(sqlserver, ServerName, DatabaseName, UserName, UserPassword);
                        break;
                }

                return connString;
            }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Obtém a data e hora atual do servidor de banco de dados.
        /// </summary>
        private DateTime GetDateTimeServerSqlServer()
        {
            // Runs a one-column query through a reader and returns its first value. base.Open and
            // base.Close bracket the read, and the finally block closes even when ExecuteReader or
            // GetDateTime throws, after lastSqlError has been set in the catch.
            string sql = "SELECT GETDATE() AS DATA";
            OdbcCommand cmd = new OdbcCommand(sql, (OdbcConnection)dbConnection);
            OdbcDataReader dr = null;
            // Local time is the fallback, kept only when the query returns no rows.
            DateTime dataServer = DateTime.Now;
            try
            {
                base.Open();
                lastSqlExecuted = sql;
                dr = cmd.ExecuteReader();
                lastSqlSucceded = sql;
                // HasRows guards Read, so an empty result keeps the local clock value instead of
                // letting GetDateTime throw on a reader with no current row.
                if (dr.HasRows)
                {
                    dr.Read();
                    // Column 0 must come back as a date-time type; any other type makes
                    // GetDateTime throw InvalidCastException, which the catch records and
                    // rethrows.
                    dataServer = dr.GetDateTime(0);
                }
            }
            catch (Exception err)
            {
                lastSqlError = sql;
                throw err;
            }
            finally
            {
                base.Close();
            }
            return dataServer;
        }

        /// <summary>
        /// Obtém a data e hora atual do servidor de banco de dados.
        /// </summary>
        private DateTime GetDateTimeServerOracle()
        {
            // The server formats its timestamp as text in a fixed month/day/year 24-hour layout so
            // that the ParseExact below can use a matching pattern. The quoted alias is never
            // used, since the result is read by position.
            string cmdSql = "SELECT TO_CHAR(CURRENT_TIMESTAMP ,'MM/DD/YYYY HH24:MI:SS')\" DATE \" FROM DUAL";
            DateTime dataServer = DateTime.Now;
            OdbcCommand cmd = new OdbcCommand(cmdSql, (OdbcConnection)dbConnection);
            DataTable dt = new DataTable();
            // Fill builds its own adapter over dbConnection, and the adapter opens and closes the
            // connection around the read; Fill also updates the last-SQL fields.
            Fill(dt, cmdSql);

            // The server pattern MM/DD/YYYY HH24:MI:SS lines up field by field with MM/dd/yyyy
            // HH:mm:ss, where lowercase mm means minutes, and the invariant culture keeps the
            // parse independent of the machine's locale. With no rows, Rows[0] throws instead of
            // falling back, so the local value assigned earlier is always replaced or the method
            // throws.
            dataServer = DateTime.ParseExact(Convert.ToString(dt.Rows[0][0]), "MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

            return dataServer;
        }

        /// <summary>
        /// Obtém a data e hora atual do servidor de banco de dados.
        /// </summary>
        private DateTime GetDateTimeServerAccess()
        {
            // Same open, read and close sequence as GetDateTimeServerSqlServer, with only the
            // query text changed; an empty result keeps the local clock value.
            string cmdSql = "SELECT NOW";
            OdbcCommand cmd = new OdbcCommand(cmdSql, (OdbcConnection)dbConnection);
            OdbcDataReader dr = null;
            DateTime dataServer = DateTime.Now;
            try
            {
                base.Open();
                lastSqlExecuted = cmdSql;
                dr = cmd.ExecuteReader();
                lastSqlSucceded = cmdSql;
                if (dr.HasRows)
                {
                    dr.Read();
                    dataServer = dr.GetDateTime(0);
                }
            }
            catch (Exception err)
            {
                lastSqlError = cmdSql;
                throw err;
            }
            finally
            {
                base.Close();
            }
            return dataServer;
        }

        /// <summary>
        /// Verifica a existencia de uma base de dados.
        /// </summary>
        private static bool ExistsDataBase(string toPathFile)
        {
            // Differs from the public ExistsDatabase only by the capital B: it checks the file
            // system for a path and never consults the provider. A missing parent folder throws
            // DirectoryNotFoundException instead of returning false. For example, a bare
            // "report.mdb" has an empty directory part, which Directory.Exists reports as missing,
            // so the call throws; callers pass paths whose folder they have already checked, or
            // full paths.
            bool _exists = false;
            if (Directory.Exists(Path.GetDirectoryName(toPathFile)))
            {
                if (File.Exists(toPathFile))
                {
                    _exists = true;
                }
                else
                {
                    _exists = false;
                }
            }
            else
            {
                throw new DirectoryNotFoundException(" Não é possível encontrar o diretório. " + toPathFile);
            }
            return _exists;
        }

        /// <summary>
        /// Escapa um valor literal para uso entre aspas simples no SQL.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so the text can sit inside a quoted SQL literal; it''s is
            // what "it's" becomes. Null passes through as null, and string concatenation then
            // renders it as nothing. Used for every literal the class builds from caller values.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Delimita um nome de objeto do SQL Server entre colchetes.
        /// </summary>
        private static string QuoteSqlServerName(string name)
        {
            // Wraps a name in square brackets and doubles any closing bracket inside it, so a]b
            // becomes [a]]b] and spaces or dots stay inside one identifier. A null name throws
            // NullReferenceException from Replace.
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Verifica se uma tabela existe em uma base de dados.
        /// </summary>
        /// <param name="dataBase"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        private bool ExistsTableDatabase(string dataBase, string tableName)
        {
            // Treats a table as present when a full select from it succeeds against another
            // database file. It saves _databaseName and dbConnection, sets _databaseName to
            // dataBase so that ConnectionString builds a string for that file, and runs Fill on a
            // temporary OdbcConnection. The finally block disposes the temporary connection and
            // restores both fields on every path, so the caller's connection is left as it was.
            // Any failure, a missing table included, lands in the catch and gives false.
            bool exists = false;
            string _dataBase = _databaseName;
            DbConnection _connection = dbConnection;

            try
            {
                // Every row of the table is fetched; only whether the fill produced a table
                // matters, not how many rows it read.
                string sql = " select * from " + tableName;
                DataSet ds = new DataSet();
                // Order matters: _databaseName has to change before ConnectionString is read on
                // the next line, or the temporary connection would point at the current file.
                _databaseName = dataBase;
                dbConnection = new OdbcConnection(ConnectionString);
                Fill(ds, sql);
                // A select that runs without error adds one table to the DataSet even when it has
                // no rows, so in practice this is true whenever the query succeeded.
                if (ds.Tables.Count > 0)
                {
                    exists = true;
                }
                else
                {
                    exists = false;
                }
            }
            catch (Exception)
            {
                // Returning from inside the catch still runs the finally block, so the swapped
                // fields are restored on this path too.
                return exists;
            }
            finally
            {
                // Comparing references keeps the caller's own connection from being disposed when
                // the swap never happened, for example when building the connection string or the
                // OdbcConnection threw first.
                if (dbConnection != _connection)
                {
                    dbConnection.Dispose();
                }
                dbConnection = _connection;
                _databaseName = _dataBase;
            }
            return exists;
        }

        /// <summary>
        /// Retorna o diretório do servidor de banco de dados.
        /// </summary>
        private string GetDiretoryServer()
        {
            // Returns the folder that holds the physical file with the lowest file_id in
            // sys.master_files; RestoreDatabase appends a backslash and uses it as the target
            // folder for the restored data and log files. The loop keeps the last value it reads,
            // but top (1) limits the result to a single row.
            string sql = "SELECT top (1) physical_name FROM sys.master_files order by file_id ";
            string diretorySqlServer = "";
            OdbcCommand cmd = new OdbcCommand(sql, (OdbcConnection)dbConnection);
            // Opens dbConnection directly rather than through base.Open, and only when it is
            // Closed; the Close further down runs unconditionally, so a connection that was
            // already open when the call started ends up closed.
            if (dbConnection.State == ConnectionState.Closed)
            {
                dbConnection.Open();
            }
            OdbcDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                diretorySqlServer = dr.GetString(0);
            }

            // Drops the file name and keeps the folder, so D:\db\master.mdf gives D:\db.
            diretorySqlServer = Path.GetDirectoryName(diretorySqlServer);
            dbConnection.Close();
            return diretorySqlServer;
        }

        /// <summary>
        /// Retorna o nome do arquivo de backup no servidor.
        /// </summary>
        private string GetNameDataServerBkp(string diretorySQLServer)
        {
            // Runs RESTORE FILELISTONLY against the backup file and returns column 0 of the first
            // row, the logical name of the first file in the backup set. RestoreDatabase uses that
            // name as the MOVE source for the data file and derives the log file's source from it.
            string cmdSql = "";
            string dataSuport = "";
            // The path is embedded as a quoted literal, so EscapeSqlValue doubles any quote in it;
            // "with file = 1" selects the first backup set stored in that file.
            cmdSql = @"RESTORE FILELISTONLY from disk = '" + EscapeSqlValue(diretorySQLServer) + @"' with file  = 1 ";
            dataSuport = "";

            OdbcCommand comando = new OdbcCommand(cmdSql, (OdbcConnection)dbConnection);
            OdbcDataAdapter dA = new OdbcDataAdapter(cmdSql, (OdbcConnection)dbConnection);
            if (dbConnection.State == ConnectionState.Closed)
            {
                dbConnection.Open();
            }
            OdbcDataReader objReader = comando.ExecuteReader();
            // Read's result is not examined; when the backup lists no files there is no current
            // row, and the GetString call that follows throws.
            objReader.Read();
            dataSuport = objReader.GetString(0).ToString();
            dbConnection.Close();

            return dataSuport;
        }

        /// <summary>
        /// Realiza o backup de uma base de dados.
        /// </summary>

        private int BackupDatabaseFactory(string toFilePathName, bool overwrite)
        {
            // Builds a single backup statement for _databaseName and runs it with
            // base.ExecuteNonQuery, returning 1 when that does not throw. overwrite selects init
            // plus format, which starts a new media set in the file, while false selects noinit
            // plus noformat, which appends to the file. For database sales, path D:\b\s.bak and
            // overwrite true, the text is: backup database [sales] to disk = 'D:\b\s.bak' with
            // format, init, skip, norewind, nounload, no_compression, stats=10.
            string withInit = overwrite ? "init" : "noinit";
            string withFormatOrNoformat = "";
            try
            {
                if (withInit == "init")
                    withFormatOrNoformat = "format";
                else
                    withFormatOrNoformat = "noformat";
                StringBuilder strBackupDatabase = new StringBuilder();
                // The database name is bracket-quoted as an identifier, while the path on the next
                // line is escaped as a string literal; the two need different treatment.
                strBackupDatabase.Append("backup database ").Append(QuoteSqlServerName(_databaseName)).Append(" ");
                strBackupDatabase.Append("to disk = '").Append(EscapeSqlValue(toFilePathName)).Append("' with ").Append(withFormatOrNoformat).Append(", ");
                strBackupDatabase.Append(withInit).Append(", skip, norewind, nounload, no_compression, stats=10");
                base.ExecuteNonQuery(strBackupDatabase.ToString());
                return 1;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region Metodos publicos

        /// <summary>
        /// Obtém a data e hora atual do servidor de banco de dados.
        /// </summary>
        public DateTime GetDateTimeServer()
        {
            // Dispatches on _provider to the matching private helper. Only Access, Oracle and the
            // default branch can answer; every other listed provider throws
            // NotImplementedException before any query runs.
            DateTime dataServer = DateTime.Now;
            switch (_provider)
            {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OdbcAccess:
                    dataServer = GetDateTimeServerAccess();
                    break;
                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OdbcOracle:
                    dataServer = GetDateTimeServerOracle();
                    break;
                case DbConnectionProvider.Firebird:
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
                case DbConnectionProvider.OdbcMySql:
                case DbConnectionProvider.OdbcFirebird:
                case DbConnectionProvider.OdbcPostgre:
                case DbConnectionProvider.OdbcInterbase:
                case DbConnectionProvider.OdbcDB2:
                case DbConnectionProvider.OdbcSybaseAdaptive:
                case DbConnectionProvider.OdbcUniverse:
                case DbConnectionProvider.OdbcInformix:
                case DbConnectionProvider.OdbcSybaseAdvantage:
                case DbConnectionProvider.OdbcAS400:
                case DbConnectionProvider.OdbcParadox:
                case DbConnectionProvider.OdbcMimerSQL:
                case DbConnectionProvider.OdbcPervasive:
                case DbConnectionProvider.OdbcCache:
                case DbConnectionProvider.OdbcNetezzaDBMS:
                case DbConnectionProvider.OdbcIngres:
                case DbConnectionProvider.OdbcSQLBase:
                case DbConnectionProvider.OdbcTeradata:
                case DbConnectionProvider.OdbcValentina:
                case DbConnectionProvider.OdbcSQLite:
                case DbConnectionProvider.OdbcExcel:
                case DbConnectionProvider.OdbcDBFFoxPro:
                case DbConnectionProvider.OdbcTextFile:
                case DbConnectionProvider.OdbcVisualFoxPro:
                case DbConnectionProvider.OdbcZIM:
                    throw new NotImplementedException();
                default:
                    dataServer = GetDateTimeServerSqlServer();
                    break;
            }
            return dataServer;
        }

        /// <summary>
        /// Obtém a data e hora atual do servidor de banco de dados.
        /// </summary>
        public DateTime TryGetDateTimeServer()
        {
            // Any exception, including NotImplementedException for unsupported providers and
            // connection failures, becomes the local clock, so callers cannot tell a server time
            // from a fallback.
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
        /// Cria o banco de dados.
        /// </summary>
        /// <returns></returns>
        public int CreateDatabase(string databaseName)
        {
            // Creates a database and reduces the outcome to 1 or 0: a raw result of -1 becomes 1
            // and anything else 0. In the Access branch the -1 is set only when ExistsDatabase
            // finds the new file afterwards; in the default branch the raw value is whatever
            // base.ExecuteNonQuery returns for the create statement, so 1 is reported only when
            // that value is -1. Oracle and the other listed providers throw
            // NotImplementedException.
            int retorno = 0;
            if (String.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException("databaseName cannot be null or empty." + databaseName);
            }
            try
            {
                switch (_provider)
                {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:
                        // Instantiates the ADOX catalog through its COM class id instead of a
                        // typed constructor, so the catalog only has to be registered on the
                        // machine at run time; if it is not, CreateInstance throws before any file
                        // work starts.
                        ADOX.Catalog cat = (ADOX.Catalog)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00000602-0000-0010-8000-00AA006D2EA4")));

                        // Three cases: a name with an extension must end in exactly ".accdb"
                        // (Equals is case-sensitive, so .ACCDB is rejected); a bare name that
                        // StringHelper.IsAlphanumeric accepts becomes name.accdb; anything else
                        // throws ArgumentException.
                        if (Path.HasExtension(databaseName))
                        {
                            if (Path.GetExtension(databaseName).Equals(".accdb"))
                            {
                                string parentPathDest = Path.GetDirectoryName(databaseName);
                                if (Directory.Exists(parentPathDest))
                                {
                                    // Creation is confirmed afterwards with the public
                                    // ExistsDatabase, which for Access providers looks for the
                                    // file on disk; only a file that is then found sets the raw
                                    // result to -1, which the end of the method turns into 1.
                                    cat.Create("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databaseName);
                                    if (ExistsDatabase(databaseName))
                                    {
                                        retorno = -1;
                                    }
                                }
                                else
                                {
                                    // Whether a missing parent folder is created depends on the
                                    // shared _ioSettings flag, not on an argument; with the flag
                                    // off, a missing folder throws DirectoryNotFoundException.
                                    if (_ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST)
                                    {
                                        DirectoryInfo diRet = Directory.CreateDirectory(parentPathDest);
                                        if (diRet.Exists)
                                        {
                                            cat.Create("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databaseName);
                                            if (ExistsDatabase(databaseName))
                                            {
                                                retorno = -1;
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
                                }
                            }
                            else
                            {
                                throw new ArgumentException(" Extensão do arquivo inválida. " + databaseName);
                            }
                        }
                        else
                        {
                            if (StringHelper.IsAlphanumeric(databaseName))
                            {
                                // The bare name is resolved against the process's working
                                // directory with .accdb appended, while the check below passes the
                                // bare name, which ExistsDatabase resolves under
                                // Directory.GetCurrentDirectory by trying .mdb and then .accdb.
                                cat.Create("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databaseName + ".accdb");
                                if (ExistsDatabase(databaseName))
                                {
                                    retorno = -1;
                                }
                            }
                            else
                            {
                                throw new ArgumentException(" Nome da Database inválida. " + databaseName);
                            }
                        }
                        break;
                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OdbcOracle:
                        throw new NotImplementedException();
                    case DbConnectionProvider.Firebird:
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
                    case DbConnectionProvider.OdbcMySql:
                    case DbConnectionProvider.OdbcFirebird:
                    case DbConnectionProvider.OdbcPostgre:
                    case DbConnectionProvider.OdbcInterbase:
                    case DbConnectionProvider.OdbcDB2:
                    case DbConnectionProvider.OdbcSybaseAdaptive:
                    case DbConnectionProvider.OdbcUniverse:
                    case DbConnectionProvider.OdbcInformix:
                    case DbConnectionProvider.OdbcSybaseAdvantage:
                    case DbConnectionProvider.OdbcAS400:
                    case DbConnectionProvider.OdbcParadox:
                    case DbConnectionProvider.OdbcMimerSQL:
                    case DbConnectionProvider.OdbcPervasive:
                    case DbConnectionProvider.OdbcCache:
                    case DbConnectionProvider.OdbcNetezzaDBMS:
                    case DbConnectionProvider.OdbcIngres:
                    case DbConnectionProvider.OdbcSQLBase:
                    case DbConnectionProvider.OdbcTeradata:
                    case DbConnectionProvider.OdbcValentina:
                    case DbConnectionProvider.OdbcSQLite:
                    case DbConnectionProvider.OdbcExcel:
                    case DbConnectionProvider.OdbcDBFFoxPro:
                    case DbConnectionProvider.OdbcTextFile:
                    case DbConnectionProvider.OdbcVisualFoxPro:
                    case DbConnectionProvider.OdbcZIM:
                        throw new NotImplementedException();
                    default:
                        // Default branch: the name is bracket-quoted, so spaces or brackets in it
                        // stay part of one identifier; for sales the text is create database
                        // [sales].
                        string sql = "create database " + QuoteSqlServerName(databaseName);
                        retorno = base.ExecuteNonQuery(sql);
                        break;
                }
                if (retorno == -1)
                {
                    retorno = 1;
                }
                else
                {
                    retorno = 0;
                }
                return retorno;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Tenta cria o banco de dados.
        /// </summary>
        public int TryCreateDatabase(string databaseName)
        {
            // Every failure, argument errors and unsupported providers included, collapses into 0,
            // the same value CreateDatabase returns when it could not confirm the creation.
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
        /// Wraps nonquery in a procedure body and runs it with base.ExecuteNonQuery, discarding the
        /// result. Oracle gets the "is begin ... end;" form and the default branch the "as begin
        /// ... end" form. Name and body are inserted exactly as given, so the body must already be
        /// valid statement text for the target dialect: name p and body select 1 give " create
        /// procedure p as begin select 1 end " in the default branch.
        /// </summary>
        public void CreateProcedure(string name, string nonquery)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name cannot be null or empty." + name);
            }
            if (String.IsNullOrEmpty(nonquery))
            {
                throw new ArgumentNullException("nonquery cannot be null or empty." + nonquery);
            }
            string sql = "";

            switch (_provider)
            {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OdbcAccess:
                    throw new NotImplementedException();
                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OdbcOracle:
                    sql = " create procedure " + name + " is begin " + nonquery + " end; ";
                    base.ExecuteNonQuery(sql);
                    break;
                case DbConnectionProvider.Firebird:
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
                case DbConnectionProvider.OdbcMySql:
                case DbConnectionProvider.OdbcFirebird:
                case DbConnectionProvider.OdbcPostgre:
                case DbConnectionProvider.OdbcInterbase:
                case DbConnectionProvider.OdbcDB2:
                case DbConnectionProvider.OdbcSybaseAdaptive:
                case DbConnectionProvider.OdbcUniverse:
                case DbConnectionProvider.OdbcInformix:
                case DbConnectionProvider.OdbcSybaseAdvantage:
                case DbConnectionProvider.OdbcAS400:
                case DbConnectionProvider.OdbcParadox:
                case DbConnectionProvider.OdbcMimerSQL:
                case DbConnectionProvider.OdbcPervasive:
                case DbConnectionProvider.OdbcCache:
                case DbConnectionProvider.OdbcNetezzaDBMS:
                case DbConnectionProvider.OdbcIngres:
                case DbConnectionProvider.OdbcSQLBase:
                case DbConnectionProvider.OdbcTeradata:
                case DbConnectionProvider.OdbcValentina:
                case DbConnectionProvider.OdbcSQLite:
                case DbConnectionProvider.OdbcExcel:
                case DbConnectionProvider.OdbcDBFFoxPro:
                case DbConnectionProvider.OdbcTextFile:
                case DbConnectionProvider.OdbcVisualFoxPro:
                case DbConnectionProvider.OdbcZIM:
                    throw new NotImplementedException();
                default:
                    sql = " create procedure " + name + " as begin " + nonquery + " end ";
                    base.ExecuteNonQuery(sql);
                    break;
            }
        }

        /// <summary>
        /// Access, Oracle and the default branch all emit the same "create view name as query"
        /// text; only the listed Odbc providers throw. The raw ExecuteNonQuery value is then
        /// reduced so that -1 gives 1 and anything else gives 0.
        /// </summary>
        public int CreateView(string name, string query)
        {
            int retorno = 0;
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name cannot be null or empty." + name);
            }
            if (String.IsNullOrEmpty(query))
            {
                throw new ArgumentNullException("query cannot be null or empty." + query);
            }
            string sql = "";

            try
            {
                switch (_provider)
                {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:
                        // Name and query go in unquoted, so name can be schema-qualified and query
                        // must be a complete select for the target dialect.
                        sql = "create view " + name + " as " + query;
                        retorno = base.ExecuteNonQuery(sql);
                        break;
                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OdbcOracle:
                        sql = "create view " + name + " as " + query;
                        retorno = base.ExecuteNonQuery(sql);
                        break;
                    case DbConnectionProvider.Firebird:
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
                    case DbConnectionProvider.OdbcMySql:
                    case DbConnectionProvider.OdbcFirebird:
                    case DbConnectionProvider.OdbcPostgre:
                    case DbConnectionProvider.OdbcInterbase:
                    case DbConnectionProvider.OdbcDB2:
                    case DbConnectionProvider.OdbcSybaseAdaptive:
                    case DbConnectionProvider.OdbcUniverse:
                    case DbConnectionProvider.OdbcInformix:
                    case DbConnectionProvider.OdbcSybaseAdvantage:
                    case DbConnectionProvider.OdbcAS400:
                    case DbConnectionProvider.OdbcParadox:
                    case DbConnectionProvider.OdbcMimerSQL:
                    case DbConnectionProvider.OdbcPervasive:
                    case DbConnectionProvider.OdbcCache:
                    case DbConnectionProvider.OdbcNetezzaDBMS:
                    case DbConnectionProvider.OdbcIngres:
                    case DbConnectionProvider.OdbcSQLBase:
                    case DbConnectionProvider.OdbcTeradata:
                    case DbConnectionProvider.OdbcValentina:
                    case DbConnectionProvider.OdbcSQLite:
                    case DbConnectionProvider.OdbcExcel:
                    case DbConnectionProvider.OdbcDBFFoxPro:
                    case DbConnectionProvider.OdbcTextFile:
                    case DbConnectionProvider.OdbcVisualFoxPro:
                    case DbConnectionProvider.OdbcZIM:
                        throw new NotImplementedException();
                    default:
                        sql = "create view " + name + " as " + query;
                        retorno = base.ExecuteNonQuery(sql);
                        break;
                }
                if (retorno == -1)
                {
                    retorno = 1;
                }
                else
                {
                    retorno = 0;
                }
                return retorno;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 0 covers both a reported non-success from CreateView and any exception, argument errors
        /// included.
        /// </summary>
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
        /// Only the default branch is implemented: it creates a bracket-quoted schema, so app
        /// becomes create schema [app], and the ExecuteNonQuery result is discarded. Every other
        /// provider throws NotImplementedException.
        /// </summary>
        public void CreateSchema(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name cannot be null or empty." + name);
            }

            switch (_provider)
            {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OdbcAccess:
                    throw new NotImplementedException();
                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OdbcOracle:
                    throw new NotImplementedException();
                case DbConnectionProvider.Firebird:
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
                case DbConnectionProvider.OdbcMySql:
                case DbConnectionProvider.OdbcFirebird:
                case DbConnectionProvider.OdbcPostgre:
                case DbConnectionProvider.OdbcInterbase:
                case DbConnectionProvider.OdbcDB2:
                case DbConnectionProvider.OdbcSybaseAdaptive:
                case DbConnectionProvider.OdbcUniverse:
                case DbConnectionProvider.OdbcInformix:
                case DbConnectionProvider.OdbcSybaseAdvantage:
                case DbConnectionProvider.OdbcAS400:
                case DbConnectionProvider.OdbcParadox:
                case DbConnectionProvider.OdbcMimerSQL:
                case DbConnectionProvider.OdbcPervasive:
                case DbConnectionProvider.OdbcCache:
                case DbConnectionProvider.OdbcNetezzaDBMS:
                case DbConnectionProvider.OdbcIngres:
                case DbConnectionProvider.OdbcSQLBase:
                case DbConnectionProvider.OdbcTeradata:
                case DbConnectionProvider.OdbcValentina:
                case DbConnectionProvider.OdbcSQLite:
                case DbConnectionProvider.OdbcExcel:
                case DbConnectionProvider.OdbcDBFFoxPro:
                case DbConnectionProvider.OdbcTextFile:
                case DbConnectionProvider.OdbcVisualFoxPro:
                case DbConnectionProvider.OdbcZIM:
                    throw new NotImplementedException();
                default:
                    string sql = "create schema " + QuoteSqlServerName(name);
                    base.ExecuteNonQuery(sql);
                    break;
            }
        }

        /// <summary>
        /// Public pass-through to the base open logic. Helpers such as GetNextID, GetNextIdentID
        /// and the date lookups call base.Close when they finish, so a connection opened here is
        /// closed by the next of those calls.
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
        /// Executa 
        /// </summary>
        /// <returns></returns>
        public int ExecuteNonQuery(string cmdText)
        {
            // Rejects null or empty text before delegating; this method does not itself set the
            // last-SQL fields, unlike Fill and GetListData.
            if (String.IsNullOrEmpty(cmdText))
            {
                throw new ArgumentNullException("cmdText cannot be null or empty." + cmdText);
            }

            return base.ExecuteNonQuery(cmdText);
        }

        /// <summary>
        /// Tenta Executa 
        /// </summary>
        /// <returns></returns>
        public int TryExecuteNonQuery(string cmdText)
        {
            // A 0 returned for a failure cannot be told apart from a statement that affected no
            // rows.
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
        /// Obtém o objeto/dado preenchido de acordo com o sql passado como parâmetro.
        /// </summary>
        public List<T> GetListData<T>(string queryText) where T : class, new()
        {
            // Records the query in lastSqlExecuted, lets the base GetListData run it and map each
            // row to a new T, then records success; on failure it stores the query in lastSqlError
            // and rethrows the original exception.
            if (String.IsNullOrEmpty(queryText))
            {
                throw new ArgumentNullException("queryText cannot be null or empty." + queryText);
            }
            List<T> listT = null;
            try
            {
                lastSqlExecuted = queryText;
                listT = base.GetListData<T>(queryText);
                lastSqlSucceded = queryText;
            }
            catch
            {
                lastSqlError = queryText;
                throw;
            }
            return listT;
        }

        /// <summary>
        /// Tenta obtém o objeto/dado preenchido de acordo com o sql passado como parâmetro.
        /// </summary>
        public List<T> TryGetListData<T>(string queryText) where T : class, new()
        {
            // Returns null on any failure, so callers have to tell a null result (failed) from an
            // empty list (no rows).
            List<T> listT = null;
            try
            {
                return GetListData<T>(queryText);
            }
            catch
            {
                return listT;
            }
        }

        /// <summary>
        /// Realiza o backup de uma base de dados passada como parâmetro.
        /// </summary>
        public int BackupDatabase(string toFilePathName)
        {
            // First step of a three-level chain: this overload fills overwrite from
            // _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST, the next one fills
            // createDestDirectoryPath from CREATE_DIRECTORY_IF_NOT_EXIST, and the three-argument
            // overload does the work. Access and the default branch call the same overload, so the
            // switch here only decides which providers throw NotImplementedException.
            int retorno = 0;// Falha ao efetuar o backup do banco de dados
            if (String.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }
            try
            {
                switch (_provider)
                {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:
                        retorno = BackupDatabase(toFilePathName, _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);
                        break;
                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OdbcOracle:
                        throw new NotImplementedException();
                    case DbConnectionProvider.Firebird:
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
                    case DbConnectionProvider.OdbcMySql:
                    case DbConnectionProvider.OdbcFirebird:
                    case DbConnectionProvider.OdbcPostgre:
                    case DbConnectionProvider.OdbcInterbase:
                    case DbConnectionProvider.OdbcDB2:
                    case DbConnectionProvider.OdbcSybaseAdaptive:
                    case DbConnectionProvider.OdbcUniverse:
                    case DbConnectionProvider.OdbcInformix:
                    case DbConnectionProvider.OdbcSybaseAdvantage:
                    case DbConnectionProvider.OdbcAS400:
                    case DbConnectionProvider.OdbcParadox:
                    case DbConnectionProvider.OdbcMimerSQL:
                    case DbConnectionProvider.OdbcPervasive:
                    case DbConnectionProvider.OdbcCache:
                    case DbConnectionProvider.OdbcNetezzaDBMS:
                    case DbConnectionProvider.OdbcIngres:
                    case DbConnectionProvider.OdbcSQLBase:
                    case DbConnectionProvider.OdbcTeradata:
                    case DbConnectionProvider.OdbcValentina:
                    case DbConnectionProvider.OdbcSQLite:
                    case DbConnectionProvider.OdbcExcel:
                    case DbConnectionProvider.OdbcDBFFoxPro:
                    case DbConnectionProvider.OdbcTextFile:
                    case DbConnectionProvider.OdbcVisualFoxPro:
                    case DbConnectionProvider.OdbcZIM:
                        throw new NotImplementedException();
                    default:
                        retorno = BackupDatabase(toFilePathName, _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);
                        break;
                }
                return retorno;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Tenta realizar o backup de uma base de dados passada como parâmetro.
        /// </summary>
        public int TryBackupDatabase(string toFilePathName)
        {
            // Any failure in the chain, missing folders and unsupported providers included, is
            // reported as 0.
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
        /// Realiza o backup da base de dados.
        /// </summary>
        public int BackupDatabase(string toFilePathName, bool overwrite)
        {
            // Middle step of the chain: fills createDestDirectoryPath from the shared
            // CREATE_DIRECTORY_IF_NOT_EXIST setting and returns the inner result unchanged for
            // Access and the default branch.
            int retorno = 0;
            if (String.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }
            try
            {
                switch (_provider)
                {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:
                        retorno = BackupDatabase(toFilePathName, overwrite, _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST);
                        break;
                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OdbcOracle:
                        throw new NotImplementedException();
                    case DbConnectionProvider.Firebird:
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
                    case DbConnectionProvider.OdbcMySql:
                    case DbConnectionProvider.OdbcFirebird:
                    case DbConnectionProvider.OdbcPostgre:
                    case DbConnectionProvider.OdbcInterbase:
                    case DbConnectionProvider.OdbcDB2:
                    case DbConnectionProvider.OdbcSybaseAdaptive:
                    case DbConnectionProvider.OdbcUniverse:
                    case DbConnectionProvider.OdbcInformix:
                    case DbConnectionProvider.OdbcSybaseAdvantage:
                    case DbConnectionProvider.OdbcAS400:
                    case DbConnectionProvider.OdbcParadox:
                    case DbConnectionProvider.OdbcMimerSQL:
                    case DbConnectionProvider.OdbcPervasive:
                    case DbConnectionProvider.OdbcCache:
                    case DbConnectionProvider.OdbcNetezzaDBMS:
                    case DbConnectionProvider.OdbcIngres:
                    case DbConnectionProvider.OdbcSQLBase:
                    case DbConnectionProvider.OdbcTeradata:
                    case DbConnectionProvider.OdbcValentina:
                    case DbConnectionProvider.OdbcSQLite:
                    case DbConnectionProvider.OdbcExcel:
                    case DbConnectionProvider.OdbcDBFFoxPro:
                    case DbConnectionProvider.OdbcTextFile:
                    case DbConnectionProvider.OdbcVisualFoxPro:
                    case DbConnectionProvider.OdbcZIM:
                        throw new NotImplementedException();
                    default:
                        retorno = BackupDatabase(toFilePathName, overwrite, _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST);
                        break;
                }
                return retorno;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Tenta realizar o backup da base de dados.
        /// </summary>
        public int TryBackupDatabase(string toFilePathName, bool overwrite)
        {
            // Same 0-on-failure rule as the other Try overloads, with overwrite given by the
            // caller instead of the settings.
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
        /// Realiza o backup de uma base de dados.
        /// </summary>
        public int BackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
        {
            // Does the work of the backup chain. For Access the backup is a file copy of
            // _databaseName, which must be the database file's path, to a .mdb or .accdb target;
            // for the default branch it runs BackupDatabaseFactory once the target folder exists
            // or has been created. At the end a raw -1 becomes 1 and every other value 0.
            int retorno = 0;
            if (String.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }
            string parentPathDest = "";
            try
            {
                switch (_provider)
                {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:
                        string ext = "";
                        // A bare file name has an empty directory part, which Directory.Exists
                        // reports as missing, so such a target always goes down the create-folder
                        // path below.
                        parentPathDest = Path.GetDirectoryName(toFilePathName);
                        if (Directory.Exists(parentPathDest))
                        {
                            if (Path.HasExtension(toFilePathName))
                            {
                                ext = Path.GetExtension(toFilePathName);
                                // The extension check is case-sensitive: backup.MDB fails it and
                                // throws ArgumentException.
                                if (ext.Equals(".mdb") || ext.Equals(".accdb"))
                                {
                                    // This is the private file check; the folder was just
                                    // confirmed, so it cannot throw DirectoryNotFoundException
                                    // here.
                                    if (ExistsDataBase(toFilePathName))
                                    {
                                        if (overwrite)
                                        {
                                            File.Copy(_databaseName, toFilePathName, true);
                                        }
                                        else
                                        {
                                            throw new ArgumentException(" Arquivo de destino já existe e não pode ser sobrescrito. ", " overwrite " + toFilePathName);
                                        }
                                    }
                                    else
                                    {
                                        // Without an existing target the copy runs without
                                        // overwriting, and success is confirmed with the public
                                        // ExistsDatabase on the target path, which for Access
                                        // providers checks that file.
                                        File.Copy(_databaseName, toFilePathName);
                                        if (ExistsDatabase(toFilePathName))
                                        {
                                            retorno = -1;
                                        }
                                    }
                                }
                                else
                                {
                                    throw new ArgumentException(" Extensão do arquivo incorreta. " + toFilePathName);
                                }
                            }
                            else
                            {
                                throw new ArgumentException(" Arquivo sem extensão. " + toFilePathName);
                            }
                        }
                        else
                        {
                            if (createDestDirectoryPath)
                            {
                                // CreateDirectory creates every missing level of the path and
                                // returns its DirectoryInfo; the Exists check on it guards the
                                // copy that follows.
                                DirectoryInfo diRet = Directory.CreateDirectory(parentPathDest);
                                if (diRet.Exists)
                                {
                                    if (Path.HasExtension(toFilePathName))
                                    {
                                        ext = Path.GetExtension(toFilePathName);
                                        if (ext.Equals(".mdb") || ext.Equals(".accdb"))
                                        {
                                            // In this branch an existing target always throws,
                                            // whatever overwrite says.
                                            if (ExistsDataBase(toFilePathName))
                                            {
                                                throw new ArgumentException(" Já existe um arquivo com esse nome! " + toFilePathName);
                                            }
                                            File.Copy(_databaseName, toFilePathName);
                                            if (ExistsDatabase(toFilePathName))
                                            {
                                                retorno = -1;
                                            }
                                        }
                                        else
                                        {
                                            throw new ArgumentException(" Extensão do arquivo incorreta! " + toFilePathName);
                                        }
                                    }
                                    else
                                    {
                                        throw new ArgumentException(" Arquivo sem extensão ! " + toFilePathName);
                                    }
                                }
                                else
                                {
                                    throw new DirectoryNotFoundException(" Diretório não encontrado ! " + toFilePathName);
                                }
                            }
                            else
                            {
                                throw new DirectoryNotFoundException(" Diretório não encontrado ! " + toFilePathName);
                            }
                        }
                        break;
                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OdbcOracle:
                        throw new NotImplementedException();
                    case DbConnectionProvider.Firebird:
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
                    case DbConnectionProvider.OdbcMySql:
                    case DbConnectionProvider.OdbcFirebird:
                    case DbConnectionProvider.OdbcPostgre:
                    case DbConnectionProvider.OdbcInterbase:
                    case DbConnectionProvider.OdbcDB2:
                    case DbConnectionProvider.OdbcSybaseAdaptive:
                    case DbConnectionProvider.OdbcUniverse:
                    case DbConnectionProvider.OdbcInformix:
                    case DbConnectionProvider.OdbcSybaseAdvantage:
                    case DbConnectionProvider.OdbcAS400:
                    case DbConnectionProvider.OdbcParadox:
                    case DbConnectionProvider.OdbcMimerSQL:
                    case DbConnectionProvider.OdbcPervasive:
                    case DbConnectionProvider.OdbcCache:
                    case DbConnectionProvider.OdbcNetezzaDBMS:
                    case DbConnectionProvider.OdbcIngres:
                    case DbConnectionProvider.OdbcSQLBase:
                    case DbConnectionProvider.OdbcTeradata:
                    case DbConnectionProvider.OdbcValentina:
                    case DbConnectionProvider.OdbcSQLite:
                    case DbConnectionProvider.OdbcExcel:
                    case DbConnectionProvider.OdbcDBFFoxPro:
                    case DbConnectionProvider.OdbcTextFile:
                    case DbConnectionProvider.OdbcVisualFoxPro:
                    case DbConnectionProvider.OdbcZIM:
                        throw new NotImplementedException();
                    default:
                        // The default branch only handles the folder; the file name and extension
                        // are passed through to the backup statement unchanged, so any extension
                        // is accepted here.
                        parentPathDest = Path.GetDirectoryName(toFilePathName);
                        if (Directory.Exists(parentPathDest))
                        {
                            retorno = BackupDatabaseFactory(toFilePathName, overwrite);
                        }
                        else
                        {
                            if (!createDestDirectoryPath)
                            {
                                // Refusing to create the folder throws FileNotFoundException here,
                                // while the Access branch throws DirectoryNotFoundException in the
                                // same situation.
                                throw new FileNotFoundException(" Caminho de destino não encontrado! ");
                            }
                            string fDest = Path.GetDirectoryName(toFilePathName);
                            DirectoryInfo diRet = Directory.CreateDirectory(fDest);
                            if (!diRet.Exists)
                            {
                                throw new ArgumentException(" Caminho de destino não encontrado! " + diRet);
                            }
                            retorno = BackupDatabaseFactory(toFilePathName, overwrite);
                        }
                        break;
                }
                if (retorno == -1)
                {
                    retorno = 1;
                }
                else
                {
                    retorno = 0;
                }
                return retorno;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Tenta realizar o backup de uma base de dados.
        /// </summary>
        public int TryBackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
        {
            // Any failure of the three-argument BackupDatabase becomes 0.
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
        /// Realiza o restore da base de dados.
        /// </summary>
        public int RestoreDatabase(string fromFilePathName, string toFilePathName)
        {
            // Fills overwrite from the shared settings and forwards to the three-argument overload
            // for Access and the default branch. toFilePathName means a target file path for
            // Access and a target database name for the default branch.
            int retorno = 0;// Falha ao efetuar o restore do banco de dados
            if (String.IsNullOrEmpty(fromFilePathName))
            {
                throw new ArgumentNullException("fromFilePathName cannot be null or empty." + fromFilePathName);
            }
            if (String.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }
            try
            {
                switch (_provider)
                {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:
                        retorno = RestoreDatabase(fromFilePathName, toFilePathName, _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);
                        break;
                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OdbcOracle:
                        throw new NotImplementedException();
                    case DbConnectionProvider.Firebird:
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
                    case DbConnectionProvider.OdbcMySql:
                    case DbConnectionProvider.OdbcFirebird:
                    case DbConnectionProvider.OdbcPostgre:
                    case DbConnectionProvider.OdbcInterbase:
                    case DbConnectionProvider.OdbcDB2:
                    case DbConnectionProvider.OdbcSybaseAdaptive:
                    case DbConnectionProvider.OdbcUniverse:
                    case DbConnectionProvider.OdbcInformix:
                    case DbConnectionProvider.OdbcSybaseAdvantage:
                    case DbConnectionProvider.OdbcAS400:
                    case DbConnectionProvider.OdbcParadox:
                    case DbConnectionProvider.OdbcMimerSQL:
                    case DbConnectionProvider.OdbcPervasive:
                    case DbConnectionProvider.OdbcCache:
                    case DbConnectionProvider.OdbcNetezzaDBMS:
                    case DbConnectionProvider.OdbcIngres:
                    case DbConnectionProvider.OdbcSQLBase:
                    case DbConnectionProvider.OdbcTeradata:
                    case DbConnectionProvider.OdbcValentina:
                    case DbConnectionProvider.OdbcSQLite:
                    case DbConnectionProvider.OdbcExcel:
                    case DbConnectionProvider.OdbcDBFFoxPro:
                    case DbConnectionProvider.OdbcTextFile:
                    case DbConnectionProvider.OdbcVisualFoxPro:
                    case DbConnectionProvider.OdbcZIM:
                        throw new NotImplementedException();
                    default:
                        retorno = RestoreDatabase(fromFilePathName, toFilePathName, _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);
                        break;
                }
                return retorno;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Tenta realiza o restore da base de dados.
        /// </summary>
        public int TryRestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName)
        {
            // The parameter name reflects the two meanings the target takes: a file path for
            // Access, a database name for the default branch.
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
        /// Realiza o restore da base de dados.
        /// </summary>
        public int RestoreDatabase(string fromFilePathName, string toFilePathName, bool overwrite)
        {
            // Access restores by copying the backup file to the target path. The default branch
            // issues a restore statement: "with replace" when the target database already exists
            // and overwrite is true, or MOVE clauses that place new data and log files in the
            // server's data folder when it does not. A raw -1 becomes 1 and anything else 0.
            int retorno = 0;// Falha ao efetuar o restore do banco de dados
            if (String.IsNullOrEmpty(fromFilePathName))
            {
                throw new ArgumentNullException("fromFilePathName cannot be null or empty." + fromFilePathName);
            }
            if (String.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }
            try
            {
                string parentFolder = "";
                switch (_provider)
                {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:
                        // A missing backup file throws FileNotFoundException before any folder is
                        // checked or created.
                        if (File.Exists(fromFilePathName))// Verificar se o arquivo existe
                        {
                            if (Directory.Exists(Path.GetDirectoryName(toFilePathName)))
                            {
                                // The copy goes ahead when overwriting is allowed or the target is
                                // absent; File.Copy receives the same flag, so with overwrite
                                // false an existing target never reaches it.
                                if (overwrite || !File.Exists(toFilePathName))
                                {
                                    File.Copy(fromFilePathName, toFilePathName, overwrite);
                                    // Success is confirmed with the public ExistsDatabase on the
                                    // target path, which sets the raw result to -1 so it is
                                    // reported as 1.
                                    if (ExistsDatabase(toFilePathName))
                                    {
                                        retorno = -1;
                                    }
                                }
                                else
                                {
                                    throw new ArgumentException(" Arquivo de base de dados já existente e não pode ser sobrescrito. " + toFilePathName);
                                }
                            }
                            else
                            {
                                parentFolder = Path.GetDirectoryName(toFilePathName);
                                // A missing target folder is created only when the shared
                                // CREATE_DIRECTORY_IF_NOT_EXIST setting is on; otherwise the
                                // method throws ArgumentException.
                                if (_ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST)
                                {
                                    DirectoryInfo diRet = Directory.CreateDirectory(parentFolder);
                                    if (diRet.Exists)
                                    {
                                        File.Copy(fromFilePathName, toFilePathName, overwrite);
                                        if (ExistsDatabase(toFilePathName))
                                        {
                                            retorno = -1;
                                        }
                                    }
                                    else
                                    {
                                        throw new ArgumentException(" Não é possível criar diretório de destino. " + toFilePathName);
                                    }
                                }
                                else
                                {
                                    throw new ArgumentException(" Não é possível criar/encontrar o diretório de destino. " + toFilePathName);
                                }
                            }
                        }
                        else
                        {
                            throw new FileNotFoundException(" Não é possível encontrar o arquivo de backup não encontrado! " + fromFilePathName);
                        }
                        break;
                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OdbcOracle:
                        throw new NotImplementedException();
                    case DbConnectionProvider.Firebird:
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
                    case DbConnectionProvider.OdbcMySql:
                    case DbConnectionProvider.OdbcFirebird:
                    case DbConnectionProvider.OdbcPostgre:
                    case DbConnectionProvider.OdbcInterbase:
                    case DbConnectionProvider.OdbcDB2:
                    case DbConnectionProvider.OdbcSybaseAdaptive:
                    case DbConnectionProvider.OdbcUniverse:
                    case DbConnectionProvider.OdbcInformix:
                    case DbConnectionProvider.OdbcSybaseAdvantage:
                    case DbConnectionProvider.OdbcAS400:
                    case DbConnectionProvider.OdbcParadox:
                    case DbConnectionProvider.OdbcMimerSQL:
                    case DbConnectionProvider.OdbcPervasive:
                    case DbConnectionProvider.OdbcCache:
                    case DbConnectionProvider.OdbcNetezzaDBMS:
                    case DbConnectionProvider.OdbcIngres:
                    case DbConnectionProvider.OdbcSQLBase:
                    case DbConnectionProvider.OdbcTeradata:
                    case DbConnectionProvider.OdbcValentina:
                    case DbConnectionProvider.OdbcSQLite:
                    case DbConnectionProvider.OdbcExcel:
                    case DbConnectionProvider.OdbcDBFFoxPro:
                    case DbConnectionProvider.OdbcTextFile:
                    case DbConnectionProvider.OdbcVisualFoxPro:
                    case DbConnectionProvider.OdbcZIM:
                        throw new NotImplementedException();
                    default:
                        // The backup file's folder is checked before the file itself, so a missing
                        // folder and a missing file raise different exception types.
                        if (Directory.Exists(Path.GetDirectoryName(fromFilePathName)))// Verificar se o diretório existe
                        {
                            if (File.Exists(fromFilePathName))// Verificar se o arquivo existe
                            {
                                string sql;
                                // toFilePathName is a database name here; ExistsDatabase looks it
                                // up in sys.databases.
                                if (ExistsDatabase(toFilePathName))
                                {
                                    if (overwrite)
                                    {
                                        // "with replace" lets the restore overwrite the existing
                                        // database of that name; target sales and file D:\b\s.bak
                                        // give: restore database [sales] from disk = 'D:\b\s.bak'
                                        // with replace.
                                        sql = "restore database " + QuoteSqlServerName(toFilePathName) + " from disk = '" + EscapeSqlValue(fromFilePathName) + "' with replace";
                                        retorno = base.ExecuteNonQuery(sql);
                                    }
                                    else
                                    {
                                        throw new ArgumentException("Arquivo já existe e não pode ser sobrescrito.", "overwrite");
                                    }
                                }
                                else
                                {
                                    // Both helpers open and close dbConnection themselves and have
                                    // to run before the statement is built, since their results go
                                    // into it; the backslash turns the folder into a prefix for
                                    // the new file names.
                                    string parentFolderPathDest = GetDiretoryServer() + @"\";
                                    // The logical name of the first file in the backup is the MOVE
                                    // source for the data file, and the source for the log file is
                                    // built from the same name with a _log suffix in the SQL text.
                                    string dataNameServerBkp = GetNameDataServerBkp(fromFilePathName);
                                    string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fromFilePathName);
                                    // Example: target sales, server data folder D:\data and
                                    // logical name Db move the data file to D:\data\sales.mdf and
                                    // the log file to D:\data\sales.ldf, and "with recovery"
                                    // leaves the database online after the restore.
                                    sql = @"restore database " + QuoteSqlServerName(toFilePathName) + " from disk = '" + EscapeSqlValue(fromFilePathName) + "' with recovery,move '" + EscapeSqlValue(dataNameServerBkp)
                                        + @"' to '" + EscapeSqlValue(parentFolderPathDest + toFilePathName) + @".mdf', move '" + EscapeSqlValue(dataNameServerBkp) + @"_log " + "' to '" + EscapeSqlValue(parentFolderPathDest
                                        + toFilePathName) + @".ldf'";
                                    retorno = base.ExecuteNonQuery(sql);
                                }
                            }
                            else
                            {
                                throw new FileNotFoundException(" Não é possível localizar o arquivo de backup! " + fromFilePathName);
                            }
                        }
                        else
                        {
                            throw new DirectoryNotFoundException(" Diretório não encontrado! " + fromFilePathName);
                        }
                        break;
                }
                if (retorno == -1)
                {
                    retorno = 1;
                }
                else
                {
                    retorno = 0;
                }
                return retorno;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Tenta realiza o restore da base de dados.
        /// </summary>
        public int TryRestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName, bool overwrite)
        {
            // Any failure, unsupported providers and missing files included, becomes 0.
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
        /// Obtém um DataSet preenchido.
        /// </summary>
        public DataSet GetDataSet(string sql)
        {
            // Each GetDataSet and GetDataTable overload creates a new container, hands it to the
            // matching Fill overload, discards Fill's row count and lets its exceptions propagate.
            DataSet ds = new DataSet();
            Fill(ds, sql);
            return ds;
        }

        /// <summary>
        /// Obtém um DataSet preenchido.
        /// </summary>
        public DataSet GetDataSet(string tableName, string sql)
        {
            // Goes through the tableName Fill overload, so the result table carries that name and
            // the last-SQL fields are not updated.
            DataSet ds = new DataSet();
            Fill(ds, tableName, sql);
            return ds;
        }

        /// <summary>
        /// Obtém um DataSet preenchido.
        /// </summary>
        /// <param name="sql">Statement de pesquisa SQL.</param>
        /// <param name="startRecord">Posição inicial do registro</param>
        /// <param name="maxRecords">Quantidade máxima de registros a serem obtidos</param>
        public DataSet GetDataSet(string sql, int startRecord, int maxRecords)
        {
            DataSet ds = new DataSet();
            // This Fill overload names the result table "TableName", so callers find it under that
            // literal name or at index 0.
            Fill(ds, sql, startRecord, maxRecords);
            return ds;
        }

        /// <summary>
        /// Obtém um DataSet preenchido.
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="sql">Statement de pesquisa SQL.</param>
        /// <param name="startRecord">Posição inicial do registro</param>
        /// <param name="maxRecords">Quantidade máxima de registros a serem obtidos</param>
        public DataSet GetDataSet(string tableName, string sql, int startRecord, int maxRecords)
        {
            DataSet ds = new DataSet();
            // Same paging as the three-argument form, but the result table is named after
            // tableName.
            Fill(ds, tableName, sql, startRecord, maxRecords);
            return ds;
        }

        /// <summary>
        /// Obtém um DataTable preenchido.
        /// </summary>
        public DataTable GetDataTable(string sql)
        {
            DataTable dataTable = new DataTable();
            Fill(dataTable, sql);
            return dataTable;
        }

        /// <summary>
        /// Obtém um DataTable preenchido.
        /// </summary>
        /// <param name="sql">Statement de pesquisa SQL.</param>
        /// <param name="startRecord">Posição inicial do registro</param>
        /// <param name="maxRecords">Quantidade máxima de registros a serem obtidos</param>
        public DataTable GetDataTable(string sql, int startRecord, int maxRecords)
        {
            DataTable dataTable = new DataTable();
            // Skips startRecord rows and keeps at most maxRecords; start 20 and max 10 keep result
            // rows 20 to 29, counting from zero, and the skipped rows are still read from the
            // driver.
            Fill(dataTable, sql, startRecord, maxRecords);
            return dataTable;
        }

        /// <summary>
        /// Tenta obter um DataSet preenchido.
        /// </summary>
        public DataSet TryGetDataSet(string sql)
        {
            // The TryGetDataSet and TryGetDataTable overloads return null on any failure, which
            // also covers a null or empty sql argument.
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
        /// Tenta obter um DataSet preenchido.
        /// </summary>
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

        /// <summary>
        /// Tenta obter um DataSet preenchido.
        /// </summary>
        /// <param name="sql">Statement de pesquisa SQL.</param>
        /// <param name="startRecord">Posição inicial do registro</param>
        /// <param name="maxRecords">Quantidade máxima de registros a serem obtidos</param>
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

        /// <summary>
        /// Tenta obter um DataSet preenchido.
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="sql">Statement de pesquisa SQL.</param>
        /// <param name="startRecord">Posição inicial do registro</param>
        /// <param name="maxRecords">Quantidade máxima de registros a serem obtidos</param>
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

        /// <summary>
        /// Tenta obter um DataTable preenchido.
        /// </summary>
        public DataTable TryGetDataTable(string sql)
        {
            // Null here means the query failed; a query that matched nothing still returns an
            // empty table.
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
        /// Tenta obter um DataTable preenchido.
        /// </summary>
        /// <param name="sql">Statement de pesquisa SQL.</param>
        /// <param name="startRecord">Posição inicial do registro</param>
        /// <param name="maxRecords">Quantidade máxima de registros a serem obtidos</param>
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
        /// Preenche o DataSet.
        /// </summary>
        public int Fill(DataSet dataSet, string sql)
        {
            // Builds a new adapter over the current dbConnection on each call. The adapter opens a
            // closed connection for the fill and closes it afterwards, but leaves an already open
            // connection open. Returns the number of rows added.
            if (String.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int retorno = 0;// No registro no banco de dados = 0.
            try
            {
                dbDataAdapter = new OdbcDataAdapter(sql, (OdbcConnection)dbConnection);
                // Assigned before the fill, with LastSqlSucceded set only after it, so after a
                // failure LastSqlExecuted and LastSqlError agree while LastSqlSucceded keeps the
                // older value.
                lastSqlExecuted = sql;
                retorno = dbDataAdapter.Fill(dataSet);
                lastSqlSucceded = sql;
            }
            catch (Exception err)
            {
                lastSqlError = sql;
                throw err;
            }
            return retorno;
        }

        /// <summary>
        /// Unlike the other overloads, this one has no try block and does not touch the last-SQL
        /// fields; exceptions from the adapter reach the caller directly and leave those fields as
        /// they were.
        /// </summary>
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
            int retorno = 0;// No registro no banco de dados = 0.
            dbDataAdapter = new OdbcDataAdapter(sql, (OdbcConnection)dbConnection);
            retorno = dbDataAdapter.Fill(dataSet, tableName);
            return retorno;
        }

        /// <summary>
        /// Preenche o DataSet.
        /// </summary>
        /// <param name="ds">Objeto DataSet.</param>
        /// <param name="sql">Statement de pesquisa SQL.</param>
        /// <param name="startRecord">Posição inicial do registro</param>
        /// <param name="maxRecords">Quantidade máxima de registros a serem obtidos</param>
        public int Fill(DataSet dataSet, string sql, int startRecord, int maxRecords)
        {
            // Both arguments are passed straight to the adapter; the ArgumentNullException above
            // is the only input check, and startRecord and maxRecords are not validated here.
            if (String.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }

            int retorno = 0;// No registro no banco de dados = 0.
            try
            {
                dbDataAdapter = new OdbcDataAdapter(sql, (OdbcConnection)dbConnection);
                lastSqlExecuted = sql;
                // startRecord counts from zero and a maxRecords of 0 means every row after the
                // start; start 20 with max 10 adds rows 20 to 29 to a table named "TableName".
                retorno = dbDataAdapter.Fill(dataSet, startRecord, maxRecords, "TableName");
                lastSqlSucceded = sql;
            }
            catch (Exception err)
            {
                lastSqlError = sql;
                throw err;
            }

            return retorno;
        }

        /// <summary>
        /// Preenche o DataSet.
        /// </summary>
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

            int retorno = 0;// No registro no banco de dados = 0.
            try
            {
                dbDataAdapter = new OdbcDataAdapter(sql, (OdbcConnection)dbConnection);
                lastSqlExecuted = sql;
                // Same paging rules as the overload above, but rows go into a table named after
                // tableName, which is created if the DataSet lacks it.
                retorno = dbDataAdapter.Fill(dataSet, startRecord, maxRecords, tableName);
                lastSqlSucceded = sql;
            }
            catch (Exception err)
            {
                lastSqlError = sql;
                throw err;
            }

            return retorno;
        }

        /// <summary>
        /// Preenche o DataTable.
        /// </summary>
        public int Fill(DataTable dataTable, string sql)
        {
            // Rows are added to the given table, and its columns are created from the result when
            // the table has none yet.
            if (String.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException("sql cannot be null or empty." + sql);
            }
            int retorno = 0;// No registro no banco de dados = 0.
            try
            {
                dbDataAdapter = new OdbcDataAdapter(sql, (OdbcConnection)dbConnection);
                lastSqlExecuted = sql;
                retorno = dbDataAdapter.Fill(dataTable);
                lastSqlSucceded = sql;
            }
            catch (Exception err)
            {
                lastSqlError = sql;
                throw err;
            }
            return retorno;
        }

        /// <summary>
        /// Preenche o DataTable.
        /// </summary>
        /// <param name="sql">Statement de pesquisa SQL.</param>
        /// <param name="startRecord">Posição inicial do registro</param>
        /// <param name="maxRecords">Quantidade máxima de registros a serem obtidos</param>
        public int Fill(DataTable dataTable, string sql, int startRecord, int maxRecords)
        {
            if (String.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException("sql cannot be null or empty." + sql);
            }
            int retorno = 0;// No registro no banco de dados = 0.
            try
            {
                dbDataAdapter = new OdbcDataAdapter(sql, (OdbcConnection)dbConnection);
                lastSqlExecuted = sql;
                // The DataTable paging overload takes start and max before the table, the reverse
                // of the DataSet form's argument order.
                retorno = dbDataAdapter.Fill(startRecord, maxRecords, dataTable);
                lastSqlSucceded = sql;
            }
            catch (Exception err)
            {
                lastSqlError = sql;
                throw err;
            }
            return retorno;
        }

        /// <summary>
        /// Tenta preenche o DataSet.
        /// </summary>
        /// <returns></returns>
        public int TryFill(DataSet dataSet, string sql)
        {
            // Every TryFill returns 0 on failure, the same value as a successful query that added
            // no rows.
            try
            {
                return Fill(dataSet, sql);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Tenta preenche o DataSet.
        /// </summary>
        /// <returns></returns>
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

        /// <summary>
        /// Tenta preenche o DataSet.
        /// </summary>
        /// <returns></returns>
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

        /// <summary>
        /// Tenta preenche o DataSet.
        /// </summary>
        /// <returns></returns>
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

        /// <summary>
        /// Tenta preenche o DataTable.
        /// </summary>
        /// <returns></returns>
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

        /// <summary>
        /// Tenta preenche o DataTable.
        /// </summary>
        /// <returns></returns>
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
        /// Obtêm o próximo identificador da tabela definida como Identity. 
        /// </summary>
        public int GetNextIdentID(string tableName)
        {
            // Default branch: asks the server for the table's current identity value plus its
            // increment, so current 41 with increment 1 gives 42. Access and Oracle throw
            // NotImplementedException, and every other listed provider falls through and returns
            // -1 without running a query.
            if (String.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }
            int nextID = -1;
            switch (_provider)
            {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OdbcAccess:
                    throw new NotImplementedException();
                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OdbcOracle:
                    throw new NotImplementedException();
                case DbConnectionProvider.Firebird:
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
                case DbConnectionProvider.OdbcMySql:
                case DbConnectionProvider.OdbcFirebird:
                case DbConnectionProvider.OdbcPostgre:
                case DbConnectionProvider.OdbcInterbase:
                case DbConnectionProvider.OdbcDB2:
                case DbConnectionProvider.OdbcSybaseAdaptive:
                case DbConnectionProvider.OdbcUniverse:
                case DbConnectionProvider.OdbcInformix:
                case DbConnectionProvider.OdbcSybaseAdvantage:
                case DbConnectionProvider.OdbcAS400:
                case DbConnectionProvider.OdbcParadox:
                case DbConnectionProvider.OdbcMimerSQL:
                case DbConnectionProvider.OdbcPervasive:
                case DbConnectionProvider.OdbcCache:
                case DbConnectionProvider.OdbcNetezzaDBMS:
                case DbConnectionProvider.OdbcIngres:
                case DbConnectionProvider.OdbcSQLBase:
                case DbConnectionProvider.OdbcTeradata:
                case DbConnectionProvider.OdbcValentina:
                case DbConnectionProvider.OdbcSQLite:
                case DbConnectionProvider.OdbcExcel:
                case DbConnectionProvider.OdbcDBFFoxPro:
                case DbConnectionProvider.OdbcTextFile:
                case DbConnectionProvider.OdbcVisualFoxPro:
                case DbConnectionProvider.OdbcZIM:
                    break;
                default:
                    // Both functions receive the table name as an escaped string literal rather
                    // than as an identifier, so a schema-qualified name such as dbo.t is passed as
                    // text.
                    string sql = " select ident_current('" + EscapeSqlValue(tableName) + "') + ident_incr ('" + EscapeSqlValue(tableName) + "') ";
                    OdbcCommand cmd;
                    OdbcDataReader dr;
                    try
                    {
                        cmd = new OdbcCommand(sql, (OdbcConnection)dbConnection);
                        base.Open();
                        lastSqlExecuted = sql;
                        dr = cmd.ExecuteReader();
                        lastSqlSucceded = sql;
                        while (dr.Read())
                        {
                            // The -1 handed to ToInt32OrDefault matches the initial value, so a
                            // result it cannot convert looks the same to the caller as an
                            // unsupported provider.
                            nextID = ConvertType.ToInt32OrDefault(dr[0], -1);
                        }
                    }
                    catch (Exception err)
                    {
                        lastSqlError = sql;
                        throw err;
                    }
                    finally
                    {
                        base.Close();
                    }
                    break;
            }
            return nextID;
        }

        /// <summary>
        /// Tenta obter o próximo identificador do campo identity de uma tabela definida como Identity. 
        /// </summary>
        public int TryGetNextIdentID(string tableName)
        {
            // Failure gives 0, while GetNextIdentID itself uses -1 for an unsupported provider or
            // an unconvertible result, so the two methods have different no-value results.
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
        /// Obtém o próximo valor de sequência para o campo.
        /// </summary>
        public int GetNextID(string tableName, string columnName)
        {
            // Computes max(column) + 1 with plain SQL for every provider. An empty table yields
            // NULL, which the -1 fallback turns into -1 and which is then returned without the
            // increment, so callers get -1 rather than a first id. A stored maximum of exactly -1
            // is likewise returned as -1. Example: a maximum of 41 returns 42.
            if (String.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }
            if (String.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException(" columnName cannot be null or empty " + columnName);
            }
            string sql = "select max(" + columnName + ") from " + tableName;

            int nextID = -1;
            OdbcCommand cmd = new OdbcCommand(sql, (OdbcConnection)dbConnection);
            OdbcDataReader dr;
            try
            {
                base.Open();
                lastSqlExecuted = sql;
                dr = cmd.ExecuteReader();
                lastSqlSucceded = sql;
                while (dr.Read())
                {
                    nextID = ConvertType.ToInt32OrDefault(dr[0], -1);
                    if (nextID != -1)
                    {
                        nextID++;
                    }
                    // An aggregate query returns a single row, so the loop stops after reading it.
                    break;
                }
            }
            catch (Exception err)
            {
                lastSqlError = sql;
                throw err;
            }
            finally
            {
                base.Close();
            }
            return nextID;
        }

        /// <summary>
        /// Tenta obter o próximo valor de sequência para o campo.
        /// </summary>
        public int TryGetNextID(string tableName, string columnName)
        {
            // Any failure becomes 0, which is also a value GetNextID can return for a real maximum
            // of -1 plus one.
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
        /// Encerra a conexão com o banco de dados.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Verifica se existe conexão com banco de dados aberta.
        /// </summary>
        public bool IsConnected()
        {
            return base.IsConnected();
        }

        /// <summary>
        /// Verifica a existência de uma base de dados.
        /// </summary>
        public bool ExistsDatabase(string databaseName)
        {
            // For Access the name is a file: with an extension it is checked as given; without one
            // it is looked up in the current working directory as .mdb and then .accdb, so sales
            // becomes <cwd>\sales.mdb. The default branch queries sys.databases by exact name,
            // Oracle throws, and the other listed providers return false without checking
            // anything.
            if (String.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException(" databaseName cannot be null or empty." + databaseName);
            }
            bool exists = false;
            try
            {
                string rootPath, filePath;
                switch (_provider)
                {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:
                        // With an extension the private file check is used, which throws
                        // DirectoryNotFoundException when the folder part is missing instead of
                        // returning false.
                        if (Path.HasExtension(databaseName))
                        {
                            exists = ExistsDataBase(databaseName);
                        }
                        else
                        {
                            rootPath = Directory.GetCurrentDirectory();
                            filePath = rootPath + "\\" + databaseName;
                            if (ExistsDataBase(filePath + ".mdb")) //Access 2010, 2007, XP, 2000 e 97
                            {
                                exists = true;
                            }
                            else
                                if (ExistsDataBase(filePath + ".accdb")) //Access 2010
                                {
                                    exists = true;
                                }
                                else
                                {
                                    exists = false;
                                }
                        }
                        break;
                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OdbcOracle:
                        throw new NotImplementedException();
                    case DbConnectionProvider.Firebird:
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
                    case DbConnectionProvider.OdbcMySql:
                    case DbConnectionProvider.OdbcFirebird:
                    case DbConnectionProvider.OdbcPostgre:
                    case DbConnectionProvider.OdbcInterbase:
                    case DbConnectionProvider.OdbcDB2:
                    case DbConnectionProvider.OdbcSybaseAdaptive:
                    case DbConnectionProvider.OdbcUniverse:
                    case DbConnectionProvider.OdbcInformix:
                    case DbConnectionProvider.OdbcSybaseAdvantage:
                    case DbConnectionProvider.OdbcAS400:
                    case DbConnectionProvider.OdbcParadox:
                    case DbConnectionProvider.OdbcMimerSQL:
                    case DbConnectionProvider.OdbcPervasive:
                    case DbConnectionProvider.OdbcCache:
                    case DbConnectionProvider.OdbcNetezzaDBMS:
                    case DbConnectionProvider.OdbcIngres:
                    case DbConnectionProvider.OdbcSQLBase:
                    case DbConnectionProvider.OdbcTeradata:
                    case DbConnectionProvider.OdbcValentina:
                    case DbConnectionProvider.OdbcSQLite:
                    case DbConnectionProvider.OdbcExcel:
                    case DbConnectionProvider.OdbcDBFFoxPro:
                    case DbConnectionProvider.OdbcTextFile:
                    case DbConnectionProvider.OdbcVisualFoxPro:
                    case DbConnectionProvider.OdbcZIM:
                        break;
                    default:
                        // Fill adds a table even when no database matches, so Tables[0] exists and
                        // the row count alone decides the answer.
                        string sql = "select * from sys.databases where name = '" + EscapeSqlValue(databaseName) + "'";
                        DataSet dataSet = new DataSet();
                        Fill(dataSet, sql);
                        DataTable temp = dataSet.Tables[0];
                        exists = (temp.Rows.Count > 0);
                        break;
                }
                return exists;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Tenta verificar a existência de uma base de dados.
        /// </summary>
        public bool TryExistsDatabase(string databaseName)
        {
            // Every failure, Oracle's NotImplementedException and a missing folder included, is
            // reported as false.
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
        /// Verifica se uma tabela existe na conexão atual.
        /// </summary>
        public bool ExistsTable(string tableName)
        {
            // Looks in the configured database: the file at _databaseName for Access and the
            // catalog named _databaseName for Oracle and the default branch, all through
            // ExistsDatabaseTable. An empty _databaseName, which the short constructors leave
            // behind, makes ExistsDatabaseTable throw ArgumentNullException.
            bool exists = false;
            switch (_provider)
            {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OdbcAccess:
                    exists = ExistsDatabaseTable(_databaseName, tableName);
                    break;
                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OdbcOracle:
                    exists = ExistsDatabaseTable(_databaseName, tableName);
                    break;
                case DbConnectionProvider.Firebird:
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
                case DbConnectionProvider.OdbcMySql:
                case DbConnectionProvider.OdbcFirebird:
                case DbConnectionProvider.OdbcPostgre:
                case DbConnectionProvider.OdbcInterbase:
                case DbConnectionProvider.OdbcDB2:
                case DbConnectionProvider.OdbcSybaseAdaptive:
                case DbConnectionProvider.OdbcUniverse:
                case DbConnectionProvider.OdbcInformix:
                case DbConnectionProvider.OdbcSybaseAdvantage:
                case DbConnectionProvider.OdbcAS400:
                case DbConnectionProvider.OdbcParadox:
                case DbConnectionProvider.OdbcMimerSQL:
                case DbConnectionProvider.OdbcPervasive:
                case DbConnectionProvider.OdbcCache:
                case DbConnectionProvider.OdbcNetezzaDBMS:
                case DbConnectionProvider.OdbcIngres:
                case DbConnectionProvider.OdbcSQLBase:
                case DbConnectionProvider.OdbcTeradata:
                case DbConnectionProvider.OdbcValentina:
                case DbConnectionProvider.OdbcSQLite:
                case DbConnectionProvider.OdbcExcel:
                case DbConnectionProvider.OdbcDBFFoxPro:
                case DbConnectionProvider.OdbcTextFile:
                case DbConnectionProvider.OdbcVisualFoxPro:
                case DbConnectionProvider.OdbcZIM:
                    throw new NotImplementedException();
                default:
                    exists = ExistsDatabaseTable(_databaseName, tableName);
                    break;
            }
            return exists;
        }

        /// <summary>
        /// Tenta verificar se uma tabela existe na conexão atual.
        /// </summary>
        public bool TryExistsTable(string tableName)
        {
            // False covers both "table not found" and any failure, including unsupported
            // providers.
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
        /// Verifica se uma tabela existe em uma base de dados.
        /// </summary>
        public bool ExistsDatabaseTable(string databaseName, string tableName)
        {
            // Access confirms the file through ExistsDatabase and then probes the table with
            // ExistsTableDatabase over a temporary connection to that file. Oracle accepts only
            // the database already configured and reads dba_tables. The default branch checks
            // sys.databases first and then joins it with that database's own sys.tables. The other
            // listed providers return false.
            if (String.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException(" databaseName cannot be null or empty." + databaseName);
            }
            if (String.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }
            bool exists = false;
            string sql = "";
            DataTable dt = new DataTable();

            switch (_provider)
            {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OdbcAccess:

                    if (ExistsDatabase(databaseName))
                    {
                        if (Path.HasExtension(databaseName))
                        {
                            // With an extension the name is already a path, so it becomes Dbq for
                            // the temporary connection as given.
                            exists = ExistsTableDatabase(databaseName, tableName);
                        }
                        else
                        {
                            // Resolves a bare name the same way ExistsDatabase does, so the file
                            // probed is the one that was just found; .mdb is tried before .accdb
                            // when both exist.
                            string rootPath = Directory.GetCurrentDirectory();
                            string filePath = rootPath + "\\" + databaseName;
                            if (ExistsDataBase(filePath + ".mdb")) //Access 2010, 2007, XP, 2000 e 97
                            {
                                exists = ExistsTableDatabase(filePath + ".mdb", tableName);
                            }
                            else
                                if (ExistsDataBase(filePath + ".accdb")) //Access 2010
                                {
                                    exists = ExistsTableDatabase(filePath + ".accdb", tableName);
                                }
                        }
                    }
                    else
                    {
                        exists = false;
                    }
                    return exists;
                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OdbcOracle:
                    // Oracle works only against the database already configured on this instance;
                    // any other name throws ArgumentException.
                    if (databaseName == _databaseName)
                    {
                        // table_name is matched exactly as given, without the upper-casing that
                        // DatabaseTableExists applies.
                        sql = "select * from dba_tables where table_name = '" + EscapeSqlValue(tableName) + "'";

                        Fill(dt, sql);
                        exists = (dt.Rows.Count > 0);
                    }
                    else
                    {
                        throw new ArgumentException("Não foi possível encontra uma base de dados com o esse nome. " + databaseName);
                    }
                    return exists;
                case DbConnectionProvider.Firebird:
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
                case DbConnectionProvider.OdbcMySql:
                case DbConnectionProvider.OdbcFirebird:
                case DbConnectionProvider.OdbcPostgre:
                case DbConnectionProvider.OdbcInterbase:
                case DbConnectionProvider.OdbcDB2:
                case DbConnectionProvider.OdbcSybaseAdaptive:
                case DbConnectionProvider.OdbcUniverse:
                case DbConnectionProvider.OdbcInformix:
                case DbConnectionProvider.OdbcSybaseAdvantage:
                case DbConnectionProvider.OdbcAS400:
                case DbConnectionProvider.OdbcParadox:
                case DbConnectionProvider.OdbcMimerSQL:
                case DbConnectionProvider.OdbcPervasive:
                case DbConnectionProvider.OdbcCache:
                case DbConnectionProvider.OdbcNetezzaDBMS:
                case DbConnectionProvider.OdbcIngres:
                case DbConnectionProvider.OdbcSQLBase:
                case DbConnectionProvider.OdbcTeradata:
                case DbConnectionProvider.OdbcValentina:
                case DbConnectionProvider.OdbcSQLite:
                case DbConnectionProvider.OdbcExcel:
                case DbConnectionProvider.OdbcDBFFoxPro:
                case DbConnectionProvider.OdbcTextFile:
                case DbConnectionProvider.OdbcVisualFoxPro:
                case DbConnectionProvider.OdbcZIM:
                    break;
                default:
                    // Checking the database first avoids running a three-part name against a
                    // database that does not exist, which would make the query fail instead of
                    // giving false.
                    if (!ExistsDatabase(databaseName))
                    {
                        return false;
                    }
                    // Cross-database query: the bracket-quoted name selects that database's
                    // catalog, as in [sales].sys.tables, and the two literal filters keep only the
                    // matching database and table.
                    sql = " select * from sys.databases db, " + QuoteSqlServerName(databaseName) + ".sys.tables tb where db.name = '" + EscapeSqlValue(databaseName) + "' and tb.name = '" + EscapeSqlValue(tableName) + "'";
                    dt = new DataTable();
                    Fill(dt, sql);
                    bool temp = (dt.Rows.Count > 0);
                    return temp;
            }
            return exists;
        }

        /// <summary>
        /// Verifica se uma tabela existe em uma base de dados.
        /// </summary>
        public bool DatabaseTableExists(string schemaName, string databaseName, string tableName)
        {
            // Answers the same question as ExistsDatabaseTable but scoped by schema; note the
            // argument order is schema, database, table. Oracle upper-cases table and schema
            // before matching sys.all_tables; the default branch reads the database's
            // INFORMATION_SCHEMA.TABLES by table, catalog and schema, without first checking that
            // the database exists. Access throws NotImplementedException and the other listed
            // providers return false.
            if (String.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException("databaseName cannot be null or empty." + databaseName);
            }
            if (String.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException("tableName cannot be null or empty." + tableName);
            }
            if (String.IsNullOrEmpty(schemaName))
            {
                throw new ArgumentNullException("schemaName cannot be null or empty." + schemaName);
            }
            bool exists = false;
            StringBuilder sql = new StringBuilder();
            DataTable data = new DataTable();
            switch (_provider)
            {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OdbcAccess:
                    throw new NotImplementedException();
                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OdbcOracle:
                    if (databaseName == _databaseName)
                    {
                        sql.Append("select * from sys.all_tables where table_name='");
                        // Example: table orders in schema app becomes table_name='ORDERS' and
                        // owner = 'APP'.
                        sql.Append(EscapeSqlValue(tableName.ToUpper())).Append("'");
                        sql.Append(" and owner = '" + EscapeSqlValue(schemaName.ToUpper()) + "'");

                        Fill(data, sql.ToString());
                        exists = data.Rows.Count > 0;
                    }
                    else
                    {
                        throw new ArgumentException("Não foi possível encontra uma base de dados com o esse nome. " + databaseName);
                    }
                    return exists;
                case DbConnectionProvider.Firebird:
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
                case DbConnectionProvider.OdbcMySql:
                case DbConnectionProvider.OdbcFirebird:
                case DbConnectionProvider.OdbcPostgre:
                case DbConnectionProvider.OdbcInterbase:
                case DbConnectionProvider.OdbcDB2:
                case DbConnectionProvider.OdbcSybaseAdaptive:
                case DbConnectionProvider.OdbcUniverse:
                case DbConnectionProvider.OdbcInformix:
                case DbConnectionProvider.OdbcSybaseAdvantage:
                case DbConnectionProvider.OdbcAS400:
                case DbConnectionProvider.OdbcParadox:
                case DbConnectionProvider.OdbcMimerSQL:
                case DbConnectionProvider.OdbcPervasive:
                case DbConnectionProvider.OdbcCache:
                case DbConnectionProvider.OdbcNetezzaDBMS:
                case DbConnectionProvider.OdbcIngres:
                case DbConnectionProvider.OdbcSQLBase:
                case DbConnectionProvider.OdbcTeradata:
                case DbConnectionProvider.OdbcValentina:
                case DbConnectionProvider.OdbcSQLite:
                case DbConnectionProvider.OdbcExcel:
                case DbConnectionProvider.OdbcDBFFoxPro:
                case DbConnectionProvider.OdbcTextFile:
                case DbConnectionProvider.OdbcVisualFoxPro:
                case DbConnectionProvider.OdbcZIM:
                    break;
                default:
                    // For database sales, schema dbo and table t the query reads
                    // [sales].INFORMATION_SCHEMA.TABLES filtered on TABLE_NAME='t',
                    // TABLE_CATALOG='sales' and TABLE_SCHEMA='dbo'.
                    sql.Append("select * from ").Append(QuoteSqlServerName(databaseName)).Append(".INFORMATION_SCHEMA.TABLES where TABLE_NAME='").Append(EscapeSqlValue(tableName));
                    sql.Append("' and TABLE_CATALOG='").Append(EscapeSqlValue(databaseName)).Append("' and TABLE_SCHEMA='").Append(EscapeSqlValue(schemaName)).Append("'");
                    Fill(data, sql.ToString());
                    exists = (data.Rows.Count > 0);
                    return exists;
            }
            return exists;
        }

        /// <summary>
        /// Executa uma função ou procedure no banco de dados com o possui entradas de parâmetro (throw new ArgumentNullException).
        /// </summary>
        /// <param name="functionName">Nome da procedure de SQL a ser executada.</param>
        /// <param name="parameters">Parametros na entrada da procedure.</param>
        public int ExecuteFunction(string functionName, params ObjectParameter[] parameters)
        {
            // Runs a stored procedure by name with CommandType.StoredProcedure and returns the
            // driver's affected-row count. The connection is opened directly, without a state
            // check, and closed in the finally block once the command has run. Parameters are
            // added only when the array is non-null, non-empty and its first element is non-null;
            // a null element later in the array throws NullReferenceException when its Name is
            // read. Access throws, and the other listed providers return 0 without running
            // anything.
            if (String.IsNullOrEmpty(functionName))
            {
                throw new ArgumentNullException("functionName cannot be null or empty." + functionName);
            }
            int retorno = 0; //Não foi possível executar a procedure 
            switch (_provider)
            {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OdbcAccess:
                    throw new NotImplementedException();
                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OdbcOracle:

                    dbConnection.Open();
                    // Replaces the instance's dbCommand, so afterwards the DbCommand property
                    // returns this procedure command instead of the one built at construction.
                    dbCommand = new OdbcCommand(functionName, (OdbcConnection)dbConnection);
                    dbCommand.CommandType = CommandType.StoredProcedure;

                    OdbcCommand cmd = (OdbcCommand)dbCommand;
                    if (parameters != null)
                    {
                        if (parameters.Length > 0 && parameters[0] != null)
                        {
                            // The array order must follow the procedure's parameter order: the
                            // ODBC provider binds parameters by position, not by
                            // ObjectParameter.Name.
                            foreach (ObjectParameter par in parameters)
                            {
                                cmd.Parameters.Add(par.Name, par.Value);
                            }
                        }
                    }
                    try
                    {
                        retorno = cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        dbConnection.Close();
                    }
                    break;//OdbcOracle
                case DbConnectionProvider.Firebird:
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
                case DbConnectionProvider.OdbcMySql:
                case DbConnectionProvider.OdbcFirebird:
                case DbConnectionProvider.OdbcPostgre:
                case DbConnectionProvider.OdbcInterbase:
                case DbConnectionProvider.OdbcDB2:
                case DbConnectionProvider.OdbcSybaseAdaptive:
                case DbConnectionProvider.OdbcUniverse:
                case DbConnectionProvider.OdbcInformix:
                case DbConnectionProvider.OdbcSybaseAdvantage:
                case DbConnectionProvider.OdbcAS400:
                case DbConnectionProvider.OdbcParadox:
                case DbConnectionProvider.OdbcMimerSQL:
                case DbConnectionProvider.OdbcPervasive:
                case DbConnectionProvider.OdbcCache:
                case DbConnectionProvider.OdbcNetezzaDBMS:
                case DbConnectionProvider.OdbcIngres:
                case DbConnectionProvider.OdbcSQLBase:
                case DbConnectionProvider.OdbcTeradata:
                case DbConnectionProvider.OdbcValentina:
                case DbConnectionProvider.OdbcSQLite:
                case DbConnectionProvider.OdbcExcel:
                case DbConnectionProvider.OdbcDBFFoxPro:
                case DbConnectionProvider.OdbcTextFile:
                case DbConnectionProvider.OdbcVisualFoxPro:
                case DbConnectionProvider.OdbcZIM:
                    break;
                default:
                    // Same sequence as the Oracle branch; only the method used to add parameters
                    // differs.
                    dbConnection.Open();
                    dbCommand = new OdbcCommand(functionName, (OdbcConnection)dbConnection);
                    dbCommand.CommandType = CommandType.StoredProcedure;

                    OdbcCommand danCommand = (OdbcCommand)dbCommand;
                    if (parameters != null)
                    {
                        if (parameters.Length > 0 && parameters[0] != null)
                        {
                            foreach (ObjectParameter par in parameters)
                            {
                                danCommand.Parameters.AddWithValue(par.Name, par.Value);
                            }
                        }
                    }
                    try
                    {
                        retorno = danCommand.ExecuteNonQuery();
                    }
                    finally
                    {
                        dbConnection.Close();
                    }
                    break;
            }
            return retorno;
        }

        /// <summary>
        /// Tenta executa uma função ou procedure no banco de dados com o possui entradas de parâmetro (throw new ArgumentNullException).
        /// </summary>
        /// <param name="functionName">Nome da procedure de SQL a ser executada.</param>
        /// <param name="parameters">Parametros na entrada da procedure.</param>
        public int TryExecuteFunction(string functionName, params ObjectParameter[] parameters)
        {
            // Failure gives 0, which can also be a real affected-row count from ExecuteFunction.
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
        /// Cria um comando para execução em banco de dados.
        /// </summary>
        /// <returns>Retorna um DbCommand</returns>
        public DbCommand CreateDbCommand()
        {
            // Each call returns a new command bound to the current dbConnection; it is separate
            // from the shared dbCommand, and the caller owns and disposes it.
            OdbcCommand comm = new OdbcCommand();
            comm.Connection = (OdbcConnection)dbConnection;
            return comm;
        }

        /// <summary>
        /// Shortcut that formats the value as non-nullable.
        /// </summary>
        public string GetStrDbValue(DbType dbType, object value)
        {
            return GetStrDbValue(dbType, value, false);
        }

        public string GetStrDbValue(DbType dbType, object value, bool isNullable)
        {
            // Turning a value into SQL text is delegated to DBValue.StrDbValue, keyed by this
            // instance's provider and the given DbType.
            return DBValue.StrDbValue(_provider, dbType, value, isNullable);
        }
        #endregion

        /// <summary>
        /// Order matters: InitDbVars has to fill the fields first because ConnectionString reads
        /// them. The OdbcConnection is created but not opened, and dbCommand is bound to it. The
        /// constructor that accepts an existing connection calls InitDbVars directly and skips this
        /// method.
        /// </summary>
        private void Init(string driver, string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            InitDbVars(driver, databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
            dbConnection = new OdbcConnection(ConnectionString);
            dbCommand = new OdbcCommand();
            dbCommand.Connection = (OdbcConnection)dbConnection;
        }
        
        private void InitDbVars(string driver, string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            // Loads _ioSettings, which supplies the create, backup and restore paths with their
            // default folder-creation and overwrite flags.
            InitIOSettings();
            // The driver text is mapped to the enum only here; nothing else writes _provider, so
            // switching provider requires a new instance.
            _provider = DataFactory.CreateDbConnectionProvider(driver);
            _serverName = databaseServerName;
            _databaseName = databaseName;
            _userName = databaseUserName;
            _userPassword = databaseUserPassword;
            _serverPort = databasePort;
        }
    }
}
