/*
 * Wraps one ODBC connection and one command behind a provider-aware API. A DbConnectionProvider
 * value, chosen at construction, decides the connection-string format and the SQL or file
 * operation each administrative method uses. Constructors pass settings through Init and
 * InitDbVars, which store server, database, user, password and port, resolve the provider, build
 * an OdbcConnection from ConnectionString and bind a fresh OdbcCommand to it. Fill, GetDataSet,
 * GetListData and the ID and clock lookups run SQL on that shared connection and record the text
 * in the inherited lastSqlExecuted, lastSqlSucceded and lastSqlError fields. Create, backup,
 * restore and existence methods treat Access providers as files on disk, mostly send T-SQL in
 * their default branch, and throw NotImplementedException or return a default for the other listed
 * providers, while each Try-prefixed method turns any exception into 0, false, null or the local
 * clock.
 */
namespace Draberix.Framework.Data {
    using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.Objects;
    using System.IO;
    using System.Text;
    using Draberix.Framework.Core.Helpers;
    using ADOX;

    /// <summary>
    /// Keeps the connection settings in private fields that only InitDbVars writes, apart from a
    /// temporary swap in ExistsTableDatabase. The properties expose these settings read-only, so
    /// changing server, database or credentials means calling an Init overload, which also replaces
    /// the connection and the command. The connection and command objects are the inherited
    /// dbConnection and dbCommand fields, and the DbConnection and DbCommand setters can replace
    /// them directly.
    /// </summary>
    [Serializable()]
    public class OdbcBaseConnection : BaseConnection, IBaseConnection, IDisposable {

        /// <summary>
        /// Adapter from the most recent Fill call. Every Fill overload replaces it with a new
        /// OdbcDataAdapter built on the current connection, so it only reflects the last query.
        /// </summary>
        private OdbcDataAdapter dbDataAdapter;

        /// <summary>
        /// For Access providers this holds the database file path: ConnectionString puts it in Dbq
        /// and the backup code copies the file it names. For the default branch it is the
        /// server-side database name used by backup and by the table checks.
        /// </summary>
        private string _databaseName;

        private string _userName;

        private string _serverName;

        /// <summary>
        /// Inserted into ConnectionString by the providers that take a password. For Access, an
        /// empty string selects the shorter form that has only Dbq.
        /// </summary>
        private string _userPassword;

        private string _serverPort;

        /// <summary>
        /// Resolved from the driver string by DataFactory.CreateDbConnectionProvider and read by
        /// every provider switch in this class, including ConnectionString.
        /// </summary>
        private DbConnectionProvider _provider;

        /// <summary>
        /// Wraps a caller-supplied connection instead of building one. InitDbVars stores the
        /// provider with empty server, database, user, password and port, so ConnectionString and
        /// any method that reads _databaseName see empty values. The cast to OdbcConnection throws
        /// InvalidCastException if another DbConnection type is passed.
        /// </summary>
        public OdbcBaseConnection(string provider, DbConnection dbConnection) {
            InitDbVars(provider, "", "", "", "", "");

            this.dbConnection = dbConnection;
            dbCommand = new OdbcCommand();
            dbCommand.Connection = (OdbcConnection)this.dbConnection;
        }

        /// <summary>
        /// Each of these constructor overloads forwards to the six-argument Init and fills the
        /// settings it does not take with empty strings. The shorter overloads therefore give a
        /// connection string with blank fields.
        /// </summary>
        public OdbcBaseConnection() {
            Init("", "", "", "", "", "");
        }

        public OdbcBaseConnection(string provider) {
            Init(provider, "", "", "", "", "");
        }

        public OdbcBaseConnection(string provider, string databaseServerName) {
            Init(provider, databaseServerName, "", "", "", "");
        }

        public OdbcBaseConnection(string provider, string databaseServerName, string databaseName) {
            Init(provider, databaseServerName, databaseName, "", "", "");
        }

        public OdbcBaseConnection(string provider, string databaseServerName, string databaseName, string databaseUserName) {
            Init(provider, databaseServerName, databaseName, databaseUserName, "", "");
        }

        public OdbcBaseConnection(string provider, string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword) {
            Init(provider, databaseServerName, databaseName, databaseUserName, databaseUserPassword, "");
        }

        public OdbcBaseConnection(string provider, string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort) {
            Init(provider, databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
        }

        /// <summary>
        /// Returns the value stored by InitDbVars. ConnectionString reads these properties each
        /// time it is built, so the string follows the stored fields at the moment of reading.
        /// </summary>
        public string DatabaseName {
            get { return _databaseName; }
        }

        public string UserName {
            get { return _userName; }
        }

        public string ServerName {
            get { return _serverName; }
        }

        public string UserPassword {
            get { return _userPassword; }
        }

        public string ServerPort {
            get { return _serverPort; }
        }

        /// <summary>
        /// The five-argument Init passes Provider.ToString() back to DataFactory, so that it can
        /// change the other settings while keeping this provider.
        /// </summary>
        public DbConnectionProvider Provider {
            get { return _provider; }
        }

        /// <summary>
        /// Setting this replaces the shared connection used by the query helpers. It does not
        /// rebind dbCommand, which keeps the connection it was given. ConnectionString still
        /// reports the text built from the stored fields, not the string of the new connection.
        /// </summary>
        public DbConnection DbConnection {
            get { return dbConnection; }
            set { dbConnection = value; }
        }

        /// <summary>
        /// ExecuteFunction replaces this command with a stored-procedure command, so after that
        /// call the property returns that command.
        /// </summary>
        public DbCommand DbCommand {
            get { return dbCommand; }
            set { dbCommand = value; }
        }
        
        /// <summary>
        /// The three LastSql fields trace the query helpers. lastSqlExecuted is set before the
        /// command runs, lastSqlSucceded after it returns, and lastSqlError in the catch. After a
        /// failure, LastSqlExecuted and LastSqlError hold the failing text while LastSqlSucceded
        /// still holds the previous success. Fill(DataSet, string, string) does not touch them.
        /// </summary>
        public string LastSqlSucceded {
            get { return this.lastSqlSucceded; }
            set { this.lastSqlSucceded = value; }
        }

        public string LastSqlExecuted {
            get { return this.lastSqlExecuted; }
            set { this.lastSqlExecuted = value; }
        }

        public string LastSqlError {
            get { return this.lastSqlError; }
            set { this.lastSqlError = value; }
        }

        public int CommandTimeout {
            get { return this.commandTimeout; }
            set { this.commandTimeout = value; }
        }

        public bool CanExecWindowsFormEvents {
            get { return this.canExecWindowsFormEvents; }
            set { this.canExecWindowsFormEvents = value; }
        }

        /// <summary>
        /// Builds the ODBC connection string fresh on every read, from the stored fields, choosing
        /// the driver format by _provider; each native enum member shares its case with its Odbc
        /// counterpart. Example for OdbcPostgre with server "db1", port "5432", database "app",
        /// user "u" and password "p":
        /// "Driver=PostgreSQL;Server=db1;Port=5432;Database=app;Uid=u;Pwd=p;". Values are inserted
        /// as they are, without quoting.
        /// </summary>
        public string ConnectionString {
            get {
                string conn = "";
                switch (_provider) {
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.OdbcMySql:
                        // This format uses server, database, user and password, with a fixed
                        // Option=3. The port field plays no part in it.
                        conn = string.Format("Driver=MySQL ODBC 5.1 Driver;Server={0};Database={1};User={2};Password={3};Option=3;",
                            ServerName, DatabaseName, UserName, UserPassword);
                        break;
                    
                    case DbConnectionProvider.Firebird:
                    case DbConnectionProvider.OdbcFirebird:
                        conn = string.Format(
                            "Driver=Firebird/InterBase(r) driver;UID={0};PWD={1};DBNAME={2};",
                            UserPassword, DatabaseName, UserName);

                        break;
                
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:
                        // An empty password selects the form with only Dbq. Any other value
                        // selects the form with Exclusive=1, user Admin and Pwd set to that value.
                        // Null also takes that branch, because null != "" is true, and Format
                        // prints it as nothing, giving "Pwd=;". In both forms DatabaseName is the
                        // file path.
                        if (_userPassword != "")
                            conn = string.Format(
                                "Driver=Microsoft Access Driver (*.mdb, *.accdb);Dbq={0};Exclusive=1;Uid=Admin;Pwd={1};",
                                DatabaseName,
                                UserPassword);
                        else conn = string.Format(
                                        "Driver=Microsoft Access Driver (*.mdb, *.accdb);Dbq={0}",
                                        DatabaseName);
                        break;
                
                    // This form has no database key, so the server field alone selects the target.
                    // DatabaseName is still read by the Oracle table checks, which compare it with
                    // the name passed in.
                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OdbcOracle:
                        conn = string.Format(
                            "Driver=Microsoft ODBC for Oracle;Server={0};Uid={1};Pwd={2};",
                            ServerName, UserName, UserPassword);
                        break;

                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.OdbcPostgre:
                        conn = string.Format(
                            "Driver=PostgreSQL;Server={0};Port={1};Database={2};Uid={3};Pwd={4};",
                            ServerName, ServerPort, DatabaseName, UserName, UserPassword);

                        break;

                    case DbConnectionProvider.Interbase:
                    case DbConnectionProvider.OdbcInterbase:
                        conn = string.Format(
                            "Driver=Firebird/InterBase(r) driver;UID={0};PWD={1};DBNAME={2};",
                            DatabaseName, UserName, ServerName);
                        break;
                    
                    // Uses database, host and port, with the protocol fixed to TCPIP. Example:
                    // database "app", server "h1", port "9000" gives
                    // "Database=app;Hostname=h1;Port=9000;Protocol=TCPIP;" followed by the user
                    // and password keys.
                    case DbConnectionProvider.OdbcDB2:
                        conn = string.Format(
                            "Driver=IBM DB2 ODBC DRIVER;Database={0};Hostname={1};Port={2};Protocol=TCPIP;Uid={3};Pwd={4};",
                            DatabaseName, ServerName, ServerPort, UserName, UserPassword);

                        break;

                    // ServerName fills ENG, UserName fills UID, UserPassword fills PWD and
                    // DatabaseName fills DBN.
                    case DbConnectionProvider.OdbcSybaseAdaptive:
                        conn = string.Format(
                            "Driver=Adaptive Server Anywhere 7.0;ENG={0};UID={1};PWD={2};DBN={3};LINKS=TCPIP(HOST=serverNameOrAddress);",
                            ServerName, UserName, UserPassword, DatabaseName);

                        break;

                    case DbConnectionProvider.OdbcUniverse:
                        conn = string.Format(
                            "Driver=IBM UniVerse ODBC Driver;Server={0};Database={1};Uid={2};" +
                            "Pwd={3};",
                            ServerName,
                            DatabaseName,
                            UserName,
                            UserPassword);

                        break;

                    case DbConnectionProvider.OdbcInformix:
                        conn = string.Format(
                            "Driver=INFORMIX 3.30 32 BIT;Host=hostname;Server={0};Service=service-name;Protocol=olsoctcp;" +
                            "Database={1};Uid={2};Pwd={3};",
                            ServerName,
                            DatabaseName,
                            UserName,
                            UserPassword);

                        break;

                    // This form has no Driver key: ServerName becomes DataDirectory and
                    // DatabaseName becomes ServerTypes.
                    case DbConnectionProvider.OdbcSybaseAdvantage:
                        conn = string.Format(
                            "DataDirectory={0};ServerTypes={1};",
                            ServerName,
                            DatabaseName);

                        break;

                    // The system is identified by ServerName alone; the database field is not
                    // used.
                    case DbConnectionProvider.OdbcAS400:
                        conn = string.Format(
                            "Driver=Client Access ODBC Driver (32-bit);System={0};Uid={1};Pwd={2};",
                            ServerName,
                            UserName,
                            UserPassword);

                        break;

                    // ServerName is DefaultDir and DatabaseName is Dbq. The driver id, file format
                    // and collating sequence are fixed text.
                    case DbConnectionProvider.OdbcParadox:
                        conn = string.Format(
                            "Driver=Microsoft Paradox Driver (*.db )" +
                            ";DriverID=538;Fil=Paradox 5.X;" +
                            "DefaultDir={0};Dbq={1};CollatingSequence=ASCII;",
                            ServerName,
                            DatabaseName);

                        break;

                    case DbConnectionProvider.OdbcMimerSQL:
                        conn = string.Format(
                            "Driver=MIMER;Database={0};Uid={1};Pwd" +
                            "={2};",
                            ServerName,
                            DatabaseName,
                            UserName);

                        break;

                    // In string.Format a doubled brace prints one literal brace, so this yields
                    // Driver={Pervasive ODBC Client Interface}. Single braces around that text
                    // would make Format throw FormatException, because the text is not a valid
                    // placeholder.
                    case DbConnectionProvider.OdbcPervasive:
                        conn = string.Format(
                            "Driver={{Pervasive ODBC Client Interface}};ServerName={0};" +
                            "dbq={1};",
                            ServerName,
                            DatabaseName);

                        break;

                    // The same brace escaping gives DRIVER={InterSystems ODBC}. Server, database,
                    // user and password fill positions 0 to 3.
                    case DbConnectionProvider.OdbcCache:
                        conn = string.Format(
                            "DRIVER={{InterSystems ODBC}};SERVER={0};" +
                            "DATABASE={1};UID={2};PWD={3};",
                            ServerName,
                            DatabaseName,
                            UserName,
                            UserPassword);

                        break;

                    // Takes all five settings, with the port at position 1. An empty port gives
                    // "port=;".
                    case DbConnectionProvider.OdbcNetezzaDBMS:
                        conn = string.Format(
                            "Driver=NetezzaSQL;servername={0};port={1};database" +
                            "={2};username={3};password={4};",
                            ServerName,
                            ServerPort,
                            DatabaseName,
                            UserName,
                            UserPassword);
                        break;

                    case DbConnectionProvider.OdbcIngres:
                        conn = string.Format(
                            "Provider=MSDASQL;DRIVER=Ingres;SRVR=xxxxx;DB=xxxxx;Persist Security Info=False;" +
                            "Uid={0};Pwd={1};SELECTLOOPS=N;" +
                            "Extended Properties=\"SERVER=xxxxx;DATABASE=xxxxx;SERVERTYPE=INGRES\";",
                            ServerName,
                            DatabaseName);

                        break;

                    // The user key here is LogonID rather than Uid.
                    case DbConnectionProvider.OdbcSQLBase:
                        conn = string.Format(
                            "Driver=SQLBaseODBC;ServerName={0};" +
                            "Database={1};LogonID={2};Password={3};",
                            ServerName,
                            DatabaseName,
                            UserName,
                            UserPassword);
                        break;

                    // This form starts with a Provider key instead of Driver, and ServerName goes
                    // into DBCName.
                    case DbConnectionProvider.OdbcTeradata:
                        conn = string.Format(
                            "Provider=Teradata;DBCName={0};" +
                            "Database={1};Uid={2};Pwd={3};",
                            ServerName,
                            DatabaseName,
                            UserName,
                            UserPassword);

                        break;

                    // Opens a local database whose path comes from ServerName, not DatabaseName.
                    // The braces are escaped as in the Pervasive case.
                    case DbConnectionProvider.OdbcValentina:
                        conn = string.Format(
                            "Driver={{Valentina ODBC Driver}};IsDatabaseLocal=yes;" +
                             "Database={0};",
                            ServerName);

                        break;

                    // For the SQLite, Excel, dBASE and text-file formats, the single ServerName
                    // field holds the file or folder path. Here Timeout, NoTXN, SyncPragma and
                    // StepAPI are fixed values.
                    case DbConnectionProvider.OdbcSQLite:
                        conn = string.Format(
                            "DRIVER=SQLite3 ODBC Driver;Database={0};Timeout=1000;" +
                            "NoTXN=0;SyncPragma=NORMAL;StepAPI=0;",
                            ServerName);

                        break;

                    case DbConnectionProvider.OdbcExcel:
                        conn = string.Format(
                            "Driver=Microsoft Excel Driver (*.xls, *.xlsx, *.xlsm, *.xlsb);DBQ={0};",
                            ServerName);

                        break;

                    case DbConnectionProvider.OdbcDBFFoxPro:
                        conn = string.Format(
                            "Driver=Microsoft dBASE Driver (*.dbf);DriverID=277;Dbq={0};",
                            ServerName);

                        break;

                    case DbConnectionProvider.OdbcTextFile:
                        conn = string.Format(
                            "Driver=Microsoft Text Driver (*.txt; *.csv);Dbq={0};Extensions=asc,csv,tab,txt;",
                            ServerName);

                        break;

                    // No string is built for OdbcVisualFoxPro, so conn stays "" and Init creates
                    // an OdbcConnection with an empty connection string.
                    case DbConnectionProvider.OdbcVisualFoxPro:
                        break;

                    case DbConnectionProvider.OdbcZIM:
                        conn = string.Format(
                            "Driver=Zim Technologies Inc. ODBC Driver 32;Remote=False;Dbq=PathOrDbName;Uid={0};Pwd={1};",
                            ServerName,
                            DatabaseName);
                        
                        break;

                    // Covers SqlServer and any provider value not named above. Example with server
                    // "s1", database "app", user "u" and password "p": "... Server=s1;
                    // Database=app; Uid=u; Pwd=p; ".
                    default: //Provedor Padrão SQLSERVERNATIVECLIENT
                        conn = string.Format(
                            "Driver=SQL Server Native Client 10.0; Server={0}; Database={1}; Uid={2}; Pwd={3}; ",
                            ServerName,
                            DatabaseName,
                            UserName,
                            UserPassword);
                        break;
                }
                return conn;
            }
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' SQL literal: "it's" becomes
        /// "it''s". Null returns null, which string concatenation then treats as empty.
        /// </summary>
        private static string EscapeSqlValue(string value) {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Wraps a name in square brackets and doubles any closing bracket, so "a]b" becomes
        /// "[a]]b]". The whole string is one identifier: "dbo.t" becomes "[dbo.t]", not a two-part
        /// name. A null name throws NullReferenceException.
        /// </summary>
        private static string BracketIdentifier(string name) {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Splits on dots and quotes each part separately, using the quote characters that
        /// OdbcCommandBuilder gets from the driver through the given connection, then rejoins the
        /// parts with dots. "dbo.Orders" becomes two quoted parts joined by a dot. A part that
        /// should itself contain a dot is split there. GetNextID calls Open before it builds text
        /// with this.
        /// </summary>
        private string QuoteIdentifier(string name) {
            OdbcCommandBuilder builder = new OdbcCommandBuilder();
            string[] parts = name.Split('.');
            for (int i = 0; i < parts.Length; i++) {
                parts[i] = builder.QuoteIdentifier(parts[i], (OdbcConnection)dbConnection);
            }
            return string.Join(".", parts);
        }

        /// <summary>
        /// Opens the shared connection, reads GETDATE() from the first row and calls Close in
        /// finally. The local clock is the starting value and is kept when the result has no rows.
        /// </summary>
        private DateTime GetDateTimeServerSqlServer() {
            string cmdText = "SELECT GETDATE() AS DATA";
            OdbcCommand cmd = new OdbcCommand(cmdText, (OdbcConnection)dbConnection);
            OdbcDataReader dr = null;
            DateTime dateTime = DateTime.Now;
            try {
                Open();
                lastSqlExecuted = cmdText;
                dr = cmd.ExecuteReader();
                lastSqlSucceded = cmdText;

                // HasRows guards the Read, so an empty result leaves the local time already in
                // dateTime instead of throwing.
                if (dr.HasRows) {
                    dr.Read();
                    dateTime = dr.GetDateTime(0);
                }
            }
            catch (Exception ex) {
                // Records the failing text before rethrowing, so callers can read it from
                // LastSqlError.
                lastSqlError = cmdText;
                throw ex;
            }
            finally {
                // Runs after success and after the rethrow alike, including when Open itself
                // failed inside the try.
                Close();
            }

            return dateTime;
        }

        /// <summary>
        /// Oracle returns the time as text in MM/DD/YYYY HH24:MI:SS form, which is parsed in that
        /// exact form whatever the current culture. If the query returns no row, Rows[0] throws.
        /// </summary>
        private DateTime GetDateTimeServerOracle() {
            string sql = "SELECT TO_CHAR(CURRENT_TIMESTAMP ,'MM/DD/YYYY HH24:MI:SS')\" DATE \" FROM DUAL";
            DateTime dataServer = DateTime.Now;
            OdbcCommand comandoSql = new OdbcCommand(sql, (OdbcConnection)dbConnection);
            DataTable dt = new DataTable();
            // Goes through Fill(DataTable, string), which records the SQL in the LastSql fields.
            // The data adapter opens the connection if it is closed and closes it again
            // afterwards.
            Fill(dt, sql);
            dataServer = DateTime.ParseExact(Convert.ToString(dt.Rows[0][0]), "MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            
            return dataServer;
        }

        /// <summary>
        /// Same open, read and close pattern as the server clock query, using SELECT NOW. The first
        /// column must hold a date value, or GetDateTime throws InvalidCastException.
        /// </summary>
        private DateTime GetDateTimeServerAccess() {
            string cmdText = "SELECT NOW";
            OdbcCommand cmd = new OdbcCommand(cmdText, (OdbcConnection)dbConnection);
            OdbcDataReader dr = null;
            DateTime dateTime = DateTime.Now;
            try {
                Open();
                lastSqlExecuted = cmdText;
                dr = cmd.ExecuteReader();
                lastSqlSucceded = cmdText;

                if (dr.HasRows) {
                    dr.Read();
                    dateTime = dr.GetDateTime(0);
                }
            }
            catch (Exception ex) {
                // Recorded before rethrowing, as in the other clock helper.
                lastSqlError = cmdText;
                throw ex;
            }
            finally {
                Close();
            }

            return dateTime;
        }

        /// <summary>
        /// A file-level check, distinct from the provider-aware ExistsDatabase: it returns whether
        /// the file exists, but throws DirectoryNotFoundException when its folder is absent. A bare
        /// name such as "data.mdb" has an empty directory part, which Directory.Exists reports as
        /// absent. Such a name therefore throws instead of being looked up in the current folder.
        /// </summary>
        private static bool ExistsDataBase(string toPathFile) {
            bool exists = false;
            if (Directory.Exists(Path.GetDirectoryName(toPathFile))) {
                if (File.Exists(toPathFile)) {
                    exists = true;
                }
                else {
                    exists = false;
                }
            }
            else {
                throw new DirectoryNotFoundException(" Não é possível encontrar o diretório. " + toPathFile);
            }

            return exists;
        }

        /// <summary>
        /// Tests for a table in another Access file by pointing this object at that file for one
        /// query. It saves _databaseName and the connection, sets the name so ConnectionString
        /// yields a Dbq for that file, creates a new connection and selects from the bracketed
        /// table. Any exception, a missing table among them, yields false. The finally block
        /// disposes the temporary connection and restores both saved values, also when the catch
        /// returns, so callers get their original connection back.
        /// </summary>
        private bool ExistsTableDatabase(string dataBase, string tableName) {
            bool exists = false;
            string databaseBKP = _databaseName;
            DbConnection connectionBKP = dbConnection;
            try {
                // The table name is bracketed by BracketIdentifier; the leading space in the text
                // has no effect.
                string cmdText = " select * from " + BracketIdentifier(tableName);
                DataSet ds = new DataSet();
                _databaseName = dataBase;
                // The Access case of ConnectionString reads _databaseName, which was set just
                // above, so this connection targets the other file.
                dbConnection = new OdbcConnection(ConnectionString);
                Fill(ds, cmdText);
                if (ds.Tables.Count > 0) {
                    exists = true;
                }
                else {
                    exists = false;
                }
            }
            catch (Exception) {
                return exists;
            }
            finally {
                // Disposes only a connection created here. If ConnectionString or the
                // OdbcConnection constructor threw, dbConnection is still the saved one and is
                // left alone.
                if (dbConnection != connectionBKP) {
                    dbConnection.Dispose();
                }
                dbConnection = connectionBKP;
                _databaseName = databaseBKP;
            }

            return exists;
        }

        /// <summary>
        /// Finds the folder where the server keeps database files. It takes physical_name from the
        /// first row of sys.master_files ordered by file_id and strips the file name, so
        /// "X:\data\a.mdf" becomes "X:\data". RestoreDatabase appends a backslash and the new
        /// database name to this result.
        /// </summary>
        private string GetDiretoryServer() {
            string sql = "SELECT top (1) physical_name FROM sys.master_files order by file_id ";
            string databasePath = "";
            OdbcCommand cmd = new OdbcCommand(sql, (OdbcConnection)this.dbConnection);

            // Opens only a closed connection; a connection in any other state is used as it is.
            if (this.dbConnection.State == ConnectionState.Closed)
                this.dbConnection.Open();

            OdbcDataReader dr = cmd.ExecuteReader();
            while (dr.Read()) {
                databasePath = dr.GetString(0);
            }
            // Path.GetDirectoryName drops the file part of the path read from the server.
            databasePath = Path.GetDirectoryName(databasePath);
            
            // Closes the connection even when it was already open on entry.
            this.dbConnection.Close();

            return (databasePath);
        }

        /// <summary>
        /// Returns the logical name of the first file in the first backup set of the given file,
        /// read from column 0 (LogicalName) of RESTORE FILELISTONLY. The path is escaped as a
        /// string literal. If no row comes back, Read returns false and GetString throws. It opens
        /// and closes the connection in the same way as GetDiretoryServer.
        /// </summary>
        private string GetNameDataServerBkp(string diretorySQLServer) {
            string sql = "RESTORE FILELISTONLY from disk = '" + EscapeSqlValue(diretorySQLServer) + "' with file  = 1 ";
            string databaseName = "";
            OdbcCommand cmd = new OdbcCommand(sql, (OdbcConnection)this.dbConnection);
            OdbcDataAdapter adapt = new OdbcDataAdapter(sql, (OdbcConnection)this.dbConnection);
            
            if (this.dbConnection.State == ConnectionState.Closed)
                this.dbConnection.Open();

            OdbcDataReader dr = cmd.ExecuteReader();
            dr.Read();
            databaseName = dr.GetString(0).ToString();
            this.dbConnection.Close();
            
            return databaseName;
        }

        /// <summary>
        /// Builds one BACKUP DATABASE statement for _databaseName; overwrite selects "format" and
        /// "init", otherwise "noformat" and "noinit", followed by fixed options. Example: database
        /// "Sales", path "X:\bk\s.bak" and overwrite true give "backup database [Sales] to disk =
        /// 'X:\bk\s.bak' with format, init, skip, norewind, nounload, no_compression, stats=10".
        /// </summary>
        private int BackupDatabaseFactory(string toFilePathName, bool overwrite) {
            string init = overwrite ? "init" : "noinit";
            string isFormat = "";
            try {
                // The format and init options move together, so the media header and the backup
                // sets are either both rewritten or both kept.
                if (init == "init") isFormat = "format";
                else isFormat = "noformat";

                StringBuilder cmdText = new StringBuilder();
                cmdText.Append("backup database ").Append(BracketIdentifier(_databaseName)).Append(" ");
                cmdText.Append("to disk = '").Append(EscapeSqlValue(toFilePathName)).Append("' with ").Append(isFormat).Append(", ");
                cmdText.Append(init).Append(", skip, norewind, nounload, no_compression, stats=10");
                ExecuteNonQuery(cmdText.ToString());
                
                // Returns -1 whenever ExecuteNonQuery does not throw, whatever count it returned.
                // BackupDatabase maps that -1 to 1.
                return -1;
            }
            catch (Exception ex) {
                throw ex;
            }
        }
        
        /// <summary>
        /// Picks the clock query by provider. Access and Oracle have their own helpers, and the
        /// other listed providers throw NotImplementedException. The default branch covers
        /// SqlServer and any unlisted value, and reads GETDATE().
        /// </summary>
        public DateTime GetDateTimeServer() {
            DateTime dataServer = DateTime.Now;
            switch (_provider) {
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

                default: // Formato SqlServer
                    dataServer = GetDateTimeServerSqlServer();
                    break;
            }

            return dataServer;
        }

        /// <summary>
        /// Falls back to the local clock on any failure, so callers cannot tell a server time from
        /// a local one.
        /// </summary>
        public DateTime TryGetDateTimeServer() {
            try {
                return GetDateTimeServer();
            }
            catch {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Returns 1 when the database was created and confirmed, else 0, by mapping an internal -1
        /// to 1. For Access, an ADOX catalog creates the file through a Jet OLE DB connection
        /// string. A path must end in exactly ".accdb", compared case-sensitively. A bare name must
        /// pass StringHelper.IsAlphanumeric and gets ".accdb" appended. The default branch runs
        /// "create database [name]".
        /// </summary>
        public int CreateDatabase(string databaseName) {
            int ok = 0;

            if (string.IsNullOrEmpty(databaseName)) {
                throw new ArgumentNullException("databaseName cannot be null or empty." + databaseName);
            }

            try {
                Catalog catalog;
                switch (_provider) {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:
                        // Creates the COM object from a fixed class id and casts it to the ADOX
                        // Catalog type.
                        catalog = (Catalog)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00000602-0000-0010-8000-00AA006D2EA4")));
                        // Example: "X:\db\new.accdb" passes, with folder "X:\db".
                        // "X:\db\new.ACCDB" and "new.mdb" throw ArgumentException, because Equals
                        // compares ordinally.
                        if (Path.HasExtension(databaseName)) {
                            if (Path.GetExtension(databaseName).Equals(".accdb")) {
                                // existe o diretório
                                string pathDoW = Path.GetDirectoryName(databaseName);
                                if (Directory.Exists(pathDoW)) {
                                    catalog.Create("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databaseName);
                                    // Confirms creation through ExistsDatabase, which checks a
                                    // path with an extension as a file. Only after that check does
                                    // ok become -1.
                                    if (ExistsDatabase(databaseName)) {
                                        ok = -1;
                                    }
                                }
                                else {
                                    // Whether the folder is created comes from the inherited
                                    // _ioSettings, not from an argument.
                                    if (_ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST) {
                                        DirectoryInfo di = Directory.CreateDirectory(pathDoW);
                                        if (di.Exists) {
                                            catalog.Create("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databaseName);
                                            if (ExistsDatabase(databaseName)) {
                                                ok = -1;
                                            }
                                        }
                                        else {
                                            throw new DirectoryNotFoundException(" Não é possível criar diretório de destino. " + databaseName);
                                        }
                                    }
                                    else {
                                        throw new DirectoryNotFoundException(" Não é possível criar/encontrar o diretório de destino. " + databaseName);
                                    }
                                }
                            }
                            else {
                                throw new ArgumentException(" Extensão do arquivo inválida. " + databaseName);
                            }
                        }
                        else {
                            if (StringHelper.IsAlphanumeric(databaseName)) {
                                // ExistsDatabase, called next with the bare name, looks for
                                // name.mdb or name.accdb in the current directory.
                                catalog.Create("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databaseName + ".accdb");
                                if (ExistsDatabase(databaseName)) {
                                    ok = -1;
                                }
                            }
                            else {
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
                        string cmdText = "create database " + BracketIdentifier(databaseName);
                        // ADO.NET commands return -1 from ExecuteNonQuery for statements other
                        // than INSERT, UPDATE and DELETE. If the base method passes that value
                        // through, the mapping below gives 1.
                        ok = ExecuteNonQuery(cmdText);
                        break;
                }

                // Normalises -1 to 1 and every other value, row counts included, to 0.
                if (ok == -1)
                    ok = 1;
                else
                    ok = 0;

                return ok;
            }
            catch (Exception ex) {
                throw ex;
            }
        }
        
        /// <summary>
        /// Returns 0 both when creation threw and when it ran but was not confirmed.
        /// </summary>
        public int TryCreateDatabase(string databaseName) {
            try {
                return CreateDatabase(databaseName);
            }
            catch {
                return 0;
            }
        }

        /// <summary>
        /// Builds the procedure definition by plain concatenation; neither the name nor the body is
        /// quoted or checked beyond being non-empty. Example for the default branch with name "p1"
        /// and body "update t set x = 1;": " create procedure p1 as begin update t set x = 1; end
        /// ". The Oracle form uses "is" and ends with "end;". The result of ExecuteNonQuery is
        /// discarded, so success only means that no exception was thrown.
        /// </summary>
        public void CreateProcedure(string name, string nonquery) {
            if (string.IsNullOrEmpty(name)) {
                throw new ArgumentNullException("name cannot be null or empty." + name);
            }

            if (string.IsNullOrEmpty(nonquery)) {
                throw new ArgumentNullException("nonquery cannot be null or empty." + nonquery);
            }

            string cmdText = "";
            switch (_provider) {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OdbcAccess:
                    throw new NotImplementedException();
                
                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OdbcOracle:
                    // Não tem "sp_" no inicio do nome da procedure
                    cmdText = " create procedure " + name + " is" + " begin " + nonquery + " end; ";
                    ExecuteNonQuery(cmdText);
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
                
                default: // (SqlServer)
                    // Não tem "sp_" no inicio do nome da procedure
                    cmdText = " create procedure " + name + " as" + " begin " + nonquery + " end ";
                    ExecuteNonQuery(cmdText);
                    break;
            }
        }

        /// <summary>
        /// Builds "create view name as query" by concatenation for Access, Oracle and the default
        /// branch; name "v1" and query "select a from t" give "create view v1 as select a from t".
        /// Returns 1 when ExecuteNonQuery gives -1 and 0 otherwise. The other listed providers
        /// throw NotImplementedException.
        /// </summary>
        public int CreateView(string name, string query) {

            int ok = 0;

            if (string.IsNullOrEmpty(name)) {
                throw new ArgumentNullException("name cannot be null or empty." + name);
            }

            if (string.IsNullOrEmpty(query)) {
                throw new ArgumentNullException("query cannot be null or empty." + query);
            }

            string cmdText = "";
            try {
                switch (_provider) {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:
                        cmdText = "create view " + name + " as " + query;
                        ok = ExecuteNonQuery(cmdText);
                        break;
                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OdbcOracle:
                        cmdText = "create view " + name + " as " + query;
                        ok = ExecuteNonQuery(cmdText);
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
                    
                    default: // (SqlServer)
                        cmdText = "create view " + name + " as " + query;
                        ok = ExecuteNonQuery(cmdText);
                        break;
                }

                if (ok == -1)
                    ok = 1;
                else
                    ok = 0;

                return ok;
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Returns 0 on any failure, the null and empty argument checks included.
        /// </summary>
        public int TryCreateView(string name, string query) {
            try {
                return CreateView(name, query);
            } catch {
                return 0;
            }
        }
        
        /// <summary>
        /// Only the default branch does any work: it sends "create schema [name]" with the name
        /// passed through BracketIdentifier, so a dotted name becomes one identifier. Access,
        /// Oracle and the other listed providers throw NotImplementedException.
        /// </summary>
        public void CreateSchema(string name) {
            if (string.IsNullOrEmpty(name)) {
                throw new ArgumentNullException("name cannot be null or empty." + name);
            }
            
            switch (_provider) {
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
                
                default: // (SqlServer)
                    string cmdText = "create schema " + BracketIdentifier(name);
                    ExecuteNonQuery(cmdText);
                    break;
            }
        }

        /// <summary>
        /// Forwards to BaseConnection. The clock and ID helpers in this class open and close the
        /// shared connection through these two methods.
        /// </summary>
        public void Open() {
            base.Open();
        }
        
        public void Close() {
            base.Close();
        }

        /// <summary>
        /// Rejects null or empty text before handing it to BaseConnection. CreateDatabase,
        /// CreateView and RestoreDatabase map a -1 from this method to 1.
        /// </summary>
        public int ExecuteNonQuery(string cmdText) {
            if (string.IsNullOrEmpty(cmdText)) {
                throw new ArgumentNullException("cmdText cannot be null or empty." + cmdText);
            }

            return base.ExecuteNonQuery(cmdText);
        }

        /// <summary>
        /// A failure returns 0, the same value as zero rows affected, so callers cannot tell the
        /// two apart.
        /// </summary>
        public int TryExecuteNonQuery(string cmdText) {
            try {
                return ExecuteNonQuery(cmdText);
            }
            catch {
                return 0;
            }
        }

        /// <summary>
        /// Leaves the row-to-object mapping to BaseConnection.GetListData and wraps it with the
        /// LastSql tracking. The bare throw rethrows the original exception with its stack. T must
        /// be a class with a public parameterless constructor.
        /// </summary>
        public List<T> GetListData<T>(string queryText) where T : class, new() {

            if (string.IsNullOrEmpty(queryText)) {
                throw new ArgumentNullException("queryText cannot be null or empty." + queryText);
            }
            List<T> obList = null;
            try {
                lastSqlExecuted = queryText;
                obList = base.GetListData<T>(queryText);
                lastSqlSucceded = queryText;
            }
            catch {
                lastSqlError = queryText;
                throw;
            }
            return obList;
        }

        /// <summary>
        /// Returns null on failure.
        /// </summary>
        public List<T> TryGetListData<T>(string queryText) where T : class, new() {
            List<T> obList = null;
            try {
                return GetListData<T>(queryText);
            }
            catch {
                return obList;
            }
        }

        /// <summary>
        /// Reads the overwrite flag from _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST and forwards
        /// it. The Access and default branches make the same call. The chain runs from this method
        /// to the two-argument overload, which adds CREATE_DIRECTORY_IF_NOT_EXIST, and then to the
        /// three-argument overload, which does the work and returns 1 or 0. That value comes back
        /// here unchanged.
        /// </summary>
        public int BackupDatabase(string toFilePathName) {
            int ok = 0;

            if (string.IsNullOrEmpty(toFilePathName)) {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }
            
            try {
                switch (_provider) {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:
                        ok = BackupDatabase(toFilePathName, _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);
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
                        ok = BackupDatabase(toFilePathName, _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);
                        break;
                }
                return ok;
            }
            catch (Exception ex) {
                throw ex;
            }
        }
        
        /// <summary>
        /// Returns 0 on failure, the same value the worker overload returns for an unconfirmed
        /// copy.
        /// </summary>
        public int TryBackupDatabase(string toFilePathName) {
            try {
                return BackupDatabase(toFilePathName);
            }
            catch {
                return 0;
            }
        }

        /// <summary>
        /// Adds _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST as the directory flag and forwards to the
        /// three-argument overload, for Access and the default branch alike.
        /// </summary>
        public int BackupDatabase(string toFilePathName, bool overwrite) {
            int ok = 0;
            if (string.IsNullOrEmpty(toFilePathName)) {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }

            try {
                switch (_provider) {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:
                        ok = BackupDatabase(toFilePathName, overwrite, _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST);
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
                        ok = BackupDatabase(toFilePathName, overwrite, _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST);
                        break;
                }
                return ok;
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        public int TryBackupDatabase(string toFilePathName, bool overwrite) {
            try {
                return BackupDatabase(toFilePathName, overwrite);
            }
            catch {
                return 0;
            }
        }

        /// <summary>
        /// For Access, the backup is a copy of the file named by _databaseName, so DatabaseName
        /// must be a path, and the destination must end in exactly ".mdb" or ".accdb". A missing
        /// folder is created only when createDestDirectoryPath is true. For the default branch, the
        /// folder is checked or created and BackupDatabaseFactory sends the BACKUP statement.
        /// Returns 1 when ok was set to -1 and 0 otherwise.
        /// </summary>
        public int BackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath) {
            int ok = 0;

            if (string.IsNullOrEmpty(toFilePathName)) {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }

            string pathDoW = "";
            try {
                switch (_provider) {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:
                        pathDoW = Path.GetDirectoryName(toFilePathName);
                        if (Directory.Exists(pathDoW)) {
                            if (Path.HasExtension(toFilePathName)) {
                                string ext = Path.GetExtension(toFilePathName);
                                if (ext.Equals(".mdb") || ext.Equals(".accdb")) {
                                    // ExistsDataBase cannot throw for an absent folder here,
                                    // because the folder was checked just above.
                                    if (ExistsDataBase(toFilePathName)) {
                                        if (overwrite) {
                                            // Overwrites the existing destination with the file
                                            // named by _databaseName.
                                            File.Copy(_databaseName, toFilePathName, true);
                                        }
                                        else {
                                            throw new ArgumentException(" Arquivo de destino já existe e não pode ser sobrescrito. ", " overwrite " + toFilePathName);
                                        }
                                    }
                                    else {
                                        File.Copy(_databaseName, toFilePathName);
                                        // The copy counts as done only when ExistsDatabase finds
                                        // the new file; that check sets ok to -1.
                                        if (ExistsDatabase(toFilePathName)) {
                                            ok = -1;
                                        }
                                    }
                                }
                                else {
                                    throw new ArgumentException(" Extensão do arquivo incorreta. " + toFilePathName);
                                }
                            }
                            else {
                                throw new ArgumentException(" Arquivo sem extensão. " + toFilePathName);
                            }
                        }
                        else {
                            // With a freshly created folder, an existing file of the same name
                            // still throws rather than being replaced, whatever overwrite says.
                            if (createDestDirectoryPath) {
                                DirectoryInfo di = Directory.CreateDirectory(pathDoW);
                                if (di.Exists) {
                                    if (Path.HasExtension(toFilePathName)) {
                                        string ext = Path.GetExtension(toFilePathName);
                                        if (ext.Equals(".mdb") || ext.Equals(".accdb")) {
                                            if (ExistsDataBase(toFilePathName)) {
                                                throw new ArgumentException(" Já existe um arquivo com esse nome! " + toFilePathName);
                                            }
                                            else {
                                                File.Copy(_databaseName, toFilePathName);
                                                if (ExistsDatabase(toFilePathName)) {
                                                    ok = -1;
                                                }
                                            }
                                        }
                                        else {
                                            throw new ArgumentException(" Extensão do arquivo incorreta! " + toFilePathName);
                                        }
                                    }
                                    else {
                                        throw new ArgumentException(" Arquivo sem extensão ! " + toFilePathName);
                                    }
                                }
                                else {
                                    throw new DirectoryNotFoundException(" Diretório não encontrado ! " + toFilePathName);
                                }
                            }
                            else {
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
                    
                    default: // (SqlServer)
                        pathDoW = Path.GetDirectoryName(toFilePathName);

                        // Sends BACKUP directly when Directory.Exists finds the destination
                        // folder. Otherwise the folder is created first, but only when
                        // createDestDirectoryPath allows it.
                        if (Directory.Exists(pathDoW)) {
                            ok = BackupDatabaseFactory(toFilePathName, overwrite);
                        }
                        else {
                            if (createDestDirectoryPath) {
                                // Criando diretorio BKP
                                string outputPath = Path.GetDirectoryName(toFilePathName);
                                DirectoryInfo outputFile = Directory.CreateDirectory(outputPath);
                                if (!outputFile.Exists) {
                                    throw new ArgumentException(@" Caminho de destino não encontrado! " + outputFile);
                                }
                                // Criando back-up
                                ok = BackupDatabaseFactory(toFilePathName, overwrite);
                            }
                            else {
                                throw new FileNotFoundException(" Caminho de destino não encontrado! ");
                            }
                        }

                        break;
                }

                if (ok == -1)
                    ok = 1;
                else
                    ok = 0;

                return ok;
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        public int TryBackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath) {
            try {
                return BackupDatabase(toFilePathName, overwrite, createDestDirectoryPath);
            }
            catch {
                return 0;
            }
        }

        /// <summary>
        /// Same shape as BackupDatabase(string): reads overwrite from
        /// _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST and forwards to the three-argument
        /// overload, for Access and the default branch.
        /// </summary>
        public int RestoreDatabase(string fromFilePathName, string toFilePathName) {
            int ok = 0;

            if (string.IsNullOrEmpty(fromFilePathName)) {
                throw new ArgumentNullException("fromFilePathName cannot be null or empty." + fromFilePathName);
            }
            if (string.IsNullOrEmpty(toFilePathName)) {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }

            try {
                switch (_provider) {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:
                        ok = RestoreDatabase(fromFilePathName, toFilePathName, _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);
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
                    
                    default: // (SqlServer)
                        ok = RestoreDatabase(fromFilePathName, toFilePathName, _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);
                        break;
                }
                return ok;
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Returns 0 on failure.
        /// </summary>
        public int TryRestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName) {
            try {
                return RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName);
            }
            catch {
                return 0;
            }
        }

        /// <summary>
        /// For Access, restoring copies the backup file to the target path. The target folder is
        /// created only when _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST is set, and an existing
        /// target is refused unless overwrite is true. For the default branch, toFilePathName is a
        /// database name. An existing database is replaced with RESTORE WITH REPLACE only when
        /// overwrite is true. A new database is restored with its files moved into the server data
        /// folder under that name. Returns 1 when ok ends at -1, otherwise 0.
        /// </summary>
        public int RestoreDatabase(string fromFilePathName, string toFilePathName, bool overwrite) {
            int ok = 0;

            if (string.IsNullOrEmpty(fromFilePathName)) {
                throw new ArgumentNullException("fromFilePathName cannot be null or empty." + fromFilePathName);
            }
            if (string.IsNullOrEmpty(toFilePathName)) {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }

            try {
                switch (_provider) {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:
                        // The backup file must exist before any folder work starts; otherwise
                        // FileNotFoundException is thrown.
                        if (File.Exists(fromFilePathName)) {
                            if (Directory.Exists(Path.GetDirectoryName(toFilePathName))) {
                                // Copies when overwrite is true or the target is absent. The same
                                // flag goes to File.Copy, which throws IOException if overwrite is
                                // false and a file now exists at the target.
                                if (overwrite || !File.Exists(toFilePathName)) {
                                    File.Copy(fromFilePathName, toFilePathName, overwrite);
                                    if (ExistsDatabase(toFilePathName)) {
                                        ok = -1;
                                    }
                                }
                                else {
                                    throw new ArgumentException(" Arquivo de base de dados já existente e não pode ser sobrescrito. " + toFilePathName);
                                }
                            }
                            else {
                                string dir = Path.GetDirectoryName(toFilePathName);
                                // The folder flag comes from _ioSettings here, not from a
                                // parameter.
                                if (_ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST) {
                                    DirectoryInfo di = Directory.CreateDirectory(dir);
                                    if (di.Exists) {
                                        File.Copy(fromFilePathName, toFilePathName, overwrite);
                                        if (ExistsDatabase(toFilePathName)) {
                                            ok = -1;
                                        }
                                    }
                                    else {
                                        throw new ArgumentException(" Não é possível criar diretório de destino. " + toFilePathName);
                                    }
                                }
                                else {
                                    throw new ArgumentException(" Não é possível criar/encontrar o diretório de destino. " + toFilePathName);
                                }
                            }
                        }
                        else {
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
                    
                    default: // (SqlServer)
                        // Tests the folder of the backup before the file itself, so an absent
                        // folder and an absent file raise different exceptions.
                        if (Directory.Exists(Path.GetDirectoryName(fromFilePathName))) {
                            if (File.Exists(fromFilePathName)) {
                                // ExistsDatabase takes the target as a database name here and
                                // checks sys.databases.
                                if (ExistsDatabase(toFilePathName)) {
                                    // A database existe...
                                    if (overwrite) {

                                        // restore database banco_dados from disk = 'banco_dados.bkp'
                                        string cmdText = "restore database " + BracketIdentifier(toFilePathName) + " from disk = '" + EscapeSqlValue(fromFilePathName) + "' with replace";
                                        // The target is bracketed as an identifier and the backup
                                        // path is escaped as a string literal; WITH REPLACE
                                        // overwrites the existing database.
                                        ok = ExecuteNonQuery(cmdText);
                                    }
                                    else {
                                        // Refuses to replace an existing database when overwrite
                                        // is false.
                                        throw new ArgumentException("Arquivo já existe e não pode ser sobrescrito.", "overwrite");
                                    }
                                }
                                else {
                                    // Acho o diretório
                                    string outputPathDataBase = GetDiretoryServer() + "\\";
                                    // Example: backup "X:\bk\s.bak" with logical data name
                                    // "Sales", target "Sales2" and server folder "X:\data" gives
                                    // move 'Sales' to 'X:\data\Sales2.mdf' and move 'Sales_log '
                                    // to 'X:\data\Sales2.ldf'. The log's logical name is derived
                                    // from the data name, not read from the backup.
                                    string nameFileData = GetNameDataServerBkp(fromFilePathName);
                                    string nameFileDataBKP = Path.GetFileNameWithoutExtension(fromFilePathName);
                                    // WITH RECOVERY leaves the restored database ready for use,
                                    // and each MOVE places one logical file at a new physical path
                                    // on the server.
                                    string cmdText = "restore database " + BracketIdentifier(toFilePathName) + " from disk = '" + EscapeSqlValue(fromFilePathName) +
                                        "' with recovery," +
                                        "move '" + EscapeSqlValue(nameFileData) + "' to '" + EscapeSqlValue(outputPathDataBase + toFilePathName + ".mdf") + "', " +
                                        "move '" + EscapeSqlValue(nameFileData + "_log ") + "' to '" + EscapeSqlValue(outputPathDataBase + toFilePathName + ".ldf") + "'";
                                    ok = ExecuteNonQuery(cmdText);
                                }
                            }
                            else {
                                throw new FileNotFoundException(" Não é possível localizar o arquivo de backup! " + fromFilePathName);
                            }
                        }
                        else {
                            throw new DirectoryNotFoundException(" Diretório não encontrado! " + fromFilePathName);
                        }
                        break;
                }

                // Maps a -1 from ExecuteNonQuery, or from a confirmed Access copy, to 1.
                if (ok == -1)
                    ok = 1;
                else
                    ok = 0;

                return ok;
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        public int TryRestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName, bool overwrite) {
            try {
                return RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName, overwrite);
            }
            catch {
                return 0;
            }
        }

        /// <summary>
        /// Each GetDataSet and GetDataTable overload creates an empty container, fills it through
        /// the matching Fill overload and returns it. Exceptions from Fill reach the caller.
        /// </summary>
        public DataSet GetDataSet(string sql) {
            DataSet dataSet = new DataSet();
            Fill(dataSet, sql);
            return dataSet;
            
        }
        
        public DataSet GetDataSet(string tableName, string sql) {
            DataSet dataSet = new DataSet();
            Fill(dataSet, tableName, sql);
            return dataSet;
        }

        /// <summary>
        /// Passes startRecord and maxRecords through to the paged Fill; the result table is named
        /// "TableName".
        /// </summary>
        public DataSet GetDataSet(string sql, int startRecord, int maxRecords) {
            DataSet dataSet = new DataSet();
            Fill(dataSet, sql, startRecord, maxRecords);
            return dataSet;
        }

        public DataSet GetDataSet(string tableName, string sql, int startRecord, int maxRecords) {
            DataSet dataSet = new DataSet();
            Fill(dataSet, tableName, sql, startRecord, maxRecords);
            return dataSet;
        }

        public DataTable GetDataTable(string sql) {
            DataTable dataTable = new DataTable();
            Fill(dataTable, sql);
            return dataTable;
        }

        public DataTable GetDataTable(string sql, int startRecord, int maxRecords) {
            DataTable dataTable = new DataTable();
            Fill(dataTable, sql, startRecord, maxRecords);
            return dataTable;
        }

        /// <summary>
        /// The TryGetDataSet and TryGetDataTable overloads return null on any failure, the
        /// empty-argument checks included, so callers must test for null before use.
        /// </summary>
        public DataSet TryGetDataSet(string sql) {
            try {
                return GetDataSet(sql);
            } catch {
                return null;
            }
        }

        public DataSet TryGetDataSet(string tableName, string sql) {
            try {
                return GetDataSet(tableName, sql);
            } catch {
                return null;
            }
        }

        public DataSet TryGetDataSet(string sql, int startRecord, int maxRecords) {
            try {
                return GetDataSet(sql, startRecord, maxRecords);
            } catch {
                return null;
            }
        }

        public DataSet TryGetDataSet(string tableName, string sql, int startRecord, int maxRecords) {
            try {
                return GetDataSet(tableName, sql, startRecord, maxRecords);
            } catch {
                return null;
            }
        }

        public DataTable TryGetDataTable(string sql) {
            try {
                return GetDataTable(sql);
            } catch {
                return null;
            }
        }

        public DataTable TryGetDataTable(string sql, int startRecord, int maxRecords) {
            try {
                return GetDataTable(sql, startRecord, maxRecords);
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Creates a new adapter over the shared connection for each call. The adapter opens a
        /// closed connection and closes it after filling, but leaves an already open connection
        /// open. Returns the number of rows added and records the SQL in the LastSql fields.
        /// </summary>
        public int Fill(DataSet dataSet, string sql) {

            if (string.IsNullOrEmpty(sql)) {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int ok = 0;
            try {
                dbDataAdapter = new OdbcDataAdapter(sql, (OdbcConnection)dbConnection);
                lastSqlExecuted = sql;
                // DbDataAdapter.Fill returns the number of rows added or refreshed in the DataSet.
                ok = dbDataAdapter.Fill(dataSet);
                lastSqlSucceded = sql;
            }
            catch (Exception ex) {
                lastSqlError = sql;
                throw ex;
            }
            return ok;
        }

        /// <summary>
        /// This overload has no try block and leaves the LastSql fields unchanged. Rows go into a
        /// table named tableName.
        /// </summary>
        public int Fill(DataSet dataSet, string tableName, string sql) {

            if (string.IsNullOrEmpty(tableName)) {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }
            if (string.IsNullOrEmpty(sql)) {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int ok = 0;
            dbDataAdapter = new OdbcDataAdapter(sql, (OdbcConnection)dbConnection);
            ok = dbDataAdapter.Fill(dataSet, tableName);
            return ok;
        }

        /// <summary>
        /// Skips startRecord rows, counted from zero, and keeps at most maxRecords of them, in a
        /// table named "TableName". With startRecord 20 and maxRecords 10 it keeps the 21st to the
        /// 30th rows. The skipped rows are still read from the driver, and a maxRecords of 0 keeps
        /// every row after the start.
        /// </summary>
        public int Fill(DataSet dataSet, string sql, int startRecord, int maxRecords) {

            if (string.IsNullOrEmpty(sql)) {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int ok = 0;
            try {
                dbDataAdapter = new OdbcDataAdapter(sql, (OdbcConnection)dbConnection);
                lastSqlExecuted = sql;
                ok = dbDataAdapter.Fill(dataSet, startRecord, maxRecords, "TableName");
                lastSqlSucceded = sql;
            }
            catch (Exception ex) {
                lastSqlError = sql;
                throw ex;
            }
            return ok;
        }

        /// <summary>
        /// Same paging as the previous overload, but into a table named by the caller.
        /// </summary>
        public int Fill(DataSet dataSet, string tableName, string sql, int startRecord, int maxRecords) {

            if (string.IsNullOrEmpty(tableName)) {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }
            if (string.IsNullOrEmpty(sql)) {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int ok = 0;
            try {
                dbDataAdapter = new OdbcDataAdapter(sql, (OdbcConnection)dbConnection);
                lastSqlExecuted = sql;
                ok = dbDataAdapter.Fill(dataSet, startRecord, maxRecords, tableName);
                lastSqlSucceded = sql;
            }
            catch (Exception ex) {
                lastSqlError = sql;
                throw ex;
            }
            return ok;
        }

        /// <summary>
        /// Fills a DataTable supplied by the caller. Rows are added to any rows already there, or
        /// merged by primary key when the table has one.
        /// </summary>
        public int Fill(DataTable dataTable, string sql) {

            if (string.IsNullOrEmpty(sql)) {
                throw new ArgumentNullException("sql cannot be null or empty." + sql);
            }
            int ok = 0;
            try {
                dbDataAdapter = new OdbcDataAdapter(sql, (OdbcConnection)dbConnection);
                lastSqlExecuted = sql;
                ok = dbDataAdapter.Fill(dataTable);
                lastSqlSucceded = sql;
            }
            catch (Exception ex) {
                lastSqlError = sql;
                throw ex;
            }
            return ok;
        }

        public int Fill(DataTable dataTable, string sql, int startRecord, int maxRecords) {

            if (string.IsNullOrEmpty(sql)) {
                throw new ArgumentNullException("sql cannot be null or empty." + sql);
            }
            int ok = 0;
            try {
                dbDataAdapter = new OdbcDataAdapter(sql, (OdbcConnection)dbConnection);
                lastSqlExecuted = sql;
                // Uses the Fill(int, int, params DataTable[]) overload, with the table as the only
                // element of the params array.
                ok = dbDataAdapter.Fill(startRecord, maxRecords, dataTable);
                lastSqlSucceded = sql;
            }
            catch (Exception ex) {
                lastSqlError = sql;
                throw ex;
            }
            return ok;
        }

        /// <summary>
        /// The TryFill overloads return 0 on any failure, the same value as a query that added no
        /// rows.
        /// </summary>
        public int TryFill(DataSet dataSet, string sql) {
            try {
                return Fill(dataSet, sql);
            }
            catch {
                return 0;
            }
        }

        public int TryFill(DataSet dataSet, string tableName, string sql) {
            try {
                return Fill(dataSet, tableName, sql);
            }
            catch {
                return 0;
            }
        }

        public int TryFill(DataSet dataSet, string sql, int startRecord, int maxRecords) {
            try {
                return Fill(dataSet, sql, startRecord, maxRecords);
            }
            catch {
                return 0;
            }
        }

        public int TryFill(DataSet dataSet, string tableName, string sql, int startRecord, int maxRecords) {
            try {
                return Fill(dataSet, tableName, sql, startRecord, maxRecords);
            }
            catch {
                return 0;
            }
        }

        public int TryFill(DataTable dataTable, string sql) {
            try {
                return Fill(dataTable, sql);
            }
            catch {
                return 0;
            }
        }

        public int TryFill(DataTable dataTable, string sql, int startRecord, int maxRecords) {
            try {
                return Fill(dataTable, sql, startRecord, maxRecords);
            }
            catch {
                return 0;
            }
        }

        /// <summary>
        /// For the default branch, predicts the next identity value as IDENT_CURRENT plus
        /// IDENT_INCR: a last value of 41 with increment 1 gives 42. The result is converted with
        /// -1 as the fallback, and the table name is escaped as a string literal. The number is not
        /// reserved, so another insert can take it first. Access and Oracle throw
        /// NotImplementedException; the other listed providers break out and get -1.
        /// </summary>
        public int GetNextIdentID(string tableName) {
            if (string.IsNullOrEmpty(tableName)) {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }

            // -1 is the result for the providers that break out of the switch without running a
            // query.
            int NextID = -1;
            switch (_provider) {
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
                
                default: // SqlServer
                    string cmdText = " select ident_current('"
                        + EscapeSqlValue(tableName) + "') + ident_incr ('" + EscapeSqlValue(tableName) + "') ";
                    OdbcDataReader dr = null;
                    try {
                        OdbcCommand cmd = new OdbcCommand(cmdText, (OdbcConnection)dbConnection);
                        Open();
                        lastSqlExecuted = cmdText;
                        dr = cmd.ExecuteReader();
                        lastSqlSucceded = cmdText;
                        while (dr.Read()) {
                            NextID = Core.ConvertType.ToInt32OrDefault(dr[0], -1);
                        }
                    }
                    catch (Exception ex) {
                        lastSqlError = cmdText;
                        throw ex;
                    }
                    finally {
                        // Closes the reader, then the connection, in finally, so both run after
                        // success and after failure.
                        if (dr != null) {
                            dr.Close();
                        }
                        Close();
                    }
                    // Returns from inside the case; the return after the switch is reached only by
                    // the providers that break.
                    return NextID;
            }

            return NextID;
        }

        /// <summary>
        /// Returns 0 on failure, which differs from the -1 returned for unsupported providers.
        /// </summary>
        public int TryGetNextIdentID(string tableName) {
            try {
                return GetNextIdentID(tableName);
            }
            catch {
                return 0;
            }
        }

        /// <summary>
        /// Works for any provider: reads MAX(column) from the table and adds one, so a maximum of
        /// 41 gives 42. Open runs before the text is built, and QuoteIdentifier uses that
        /// connection to get the driver's quote characters. If the converted value equals the -1
        /// fallback, it is returned as it is, without the increment. As with GetNextIdentID, the
        /// number is not reserved.
        /// </summary>
        public int GetNextID(string tableName, string columnName) {
            if (string.IsNullOrEmpty(tableName)) {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }

            if (string.IsNullOrEmpty(columnName)) {
                throw new ArgumentNullException(" columnName cannot be null or empty " + columnName);
            }
            string cmdText = "";
            int nextID = -1;
            OdbcDataReader dr = null;
            
            try {
                Open();
                cmdText = "select max(" + QuoteIdentifier(columnName) + ") from " + QuoteIdentifier(tableName);
                OdbcCommand cmd = new OdbcCommand(cmdText, (OdbcConnection)dbConnection);
                lastSqlExecuted = cmdText;
                dr = cmd.ExecuteReader();
                lastSqlSucceded = cmdText;
                while (dr.Read()) {
                    nextID = Core.ConvertType.ToInt32OrDefault(dr[0], -1);
                    if (nextID != -1)
                    {
                        nextID++;
                    }
                    // Only the first row is read.
                    break;
                }
            }
            catch (Exception ex) {
                lastSqlError = cmdText;
                throw ex;
            }
            finally {
                if (dr != null) {
                    dr.Close();
                }
                Close();
            }
            return nextID;
        }

        public int TryGetNextID(string tableName, string columnName) {
            try {
                return GetNextID(tableName, columnName);
            }
            catch {
                return 0;
            }
        }

        public int NewID(string table, string column) {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Forwards disposal of the connection resources to BaseConnection.
        /// </summary>
        public void Dispose() {
            base.Dispose();
        }

        public bool IsConnected() {
            return base.IsConnected();
        }

        /// <summary>
        /// For Access, a name with an extension is checked as a file path through ExistsDataBase,
        /// which throws if the folder is absent. A bare name is looked up in the current directory
        /// as name.mdb, then name.accdb. The default branch queries sys.databases with the name
        /// escaped as a literal. Oracle throws, and the other listed providers return false.
        /// </summary>
        public bool ExistsDatabase(string databaseName) {
            if (string.IsNullOrEmpty(databaseName)) {
                throw new ArgumentNullException(" databaseName cannot be null or empty." + databaseName);
            }

            bool exists = false;
            try {
                switch (_provider) {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OdbcAccess:

                        if (Path.HasExtension(databaseName)) {
                            exists = ExistsDataBase(databaseName);
                        }
                        else {
                            // Example: "stock" with current directory "X:\app" checks
                            // "X:\app\stock.mdb" first, then "X:\app\stock.accdb".
                            string dir = Directory.GetCurrentDirectory();
                            string databasePath = dir + "\\" + databaseName;
                            
                            if (ExistsDataBase(databasePath + ".mdb"))
                                exists = true;
                            else if (ExistsDataBase(databasePath + ".accdb"))
                                exists = true;
                            else exists = false;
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
                    
                    default: // (SqlServer)
                        string cmdText = "select * from sys.databases where name = '" + EscapeSqlValue(databaseName) + "'";
                        DataSet ds = new DataSet();
                        Fill(ds, cmdText);
                        // Fill puts the result in Tables[0]; a matching database gives one row.
                        DataTable dt = ds.Tables[0];
                        exists = dt.Rows.Count > 0;
                        break;
                }
                return exists;
            }
            catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Returns false on failure, the same value as a database that does not exist.
        /// </summary>
        public bool TryExistsDatabase(string databaseName) {
            try {
                return ExistsDatabase(databaseName);
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// Checks a table in the database named by _databaseName. Access, Oracle and the default
        /// branch go to ExistsDatabaseTable, which throws ArgumentNullException when that name is
        /// empty, as it is after the connection-taking constructor.
        /// </summary>
        public bool ExistsTable(string tableName) {
            bool exists = false;
            switch (_provider) {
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

        public bool TryExistsTable(string tableName) {
            try {
                return ExistsTable(tableName);
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// Access: confirms the database with ExistsDatabase, then runs a test query against the
        /// file through ExistsTableDatabase, trying .mdb before .accdb for a bare name. Oracle:
        /// accepts only the current database name and searches dba_tables with tableName as given.
        /// Default: returns false when the database is absent, otherwise joins sys.databases with
        /// that database's sys.tables. The other listed providers return false.
        /// </summary>
        public bool ExistsDatabaseTable(string databaseName, string tableName) {
            if (string.IsNullOrEmpty(databaseName)) {
                throw new ArgumentNullException(" databaseName cannot be null or empty." + databaseName);
            }
            if (string.IsNullOrEmpty(tableName)) {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }

            bool exists = false;
            string cmdText = "";
            DataTable dt = new DataTable();
            switch (_provider) {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OdbcAccess:
                    if (ExistsDatabase(databaseName)) {
                        if (Path.HasExtension(databaseName)) {
                            exists = ExistsTableDatabase(databaseName, tableName);
                        }
                        else {
                            string dir = Directory.GetCurrentDirectory();
                            string databasePath = dir + "\\" + databaseName;
                            
                            if (ExistsDataBase(databasePath + ".mdb"))
                                exists = ExistsTableDatabase(databasePath + ".mdb", tableName);
                            else if (ExistsDataBase(databasePath + ".accdb"))
                                exists = ExistsTableDatabase(databasePath + ".accdb", tableName);
                        
                        }
                    }
                    else {
                        exists = false;
                    }

                    return exists;
                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OdbcOracle:
                    // The name must equal the stored DatabaseName exactly, since == compares
                    // ordinally; any other name throws ArgumentException.
                    if (databaseName == _databaseName) {
                        cmdText = "select * from dba_tables where table_name = '" + EscapeSqlValue(tableName) + "'";
                        Fill(dt, cmdText);
                        exists = dt.Rows.Count > 0;
                    }
                    else {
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
                
                default: // (SqlServer)
                    // sys.databases and sys.tables are cross-joined. The row count depends on a
                    // table with that name existing in that database's sys.tables, and a
                    // database of that name existing on the server.
                    if (!ExistsDatabase(databaseName)) {
                        return false;
                    }
                    // Example: database "Sales" and table "Orders" give " select * from
                    // sys.databases db, [Sales].sys.tables tb where db.name = 'Sales' and tb.name
                    // = 'Orders'", which returns a row when the table exists.
                    cmdText = " select * from sys.databases db, " + BracketIdentifier(databaseName) + ".sys.tables tb where db.name = '" +
                        EscapeSqlValue(databaseName) + "' and tb.name = '" + EscapeSqlValue(tableName) + "'";
                    dt = new DataTable();
                    Fill(dt, cmdText);
                    bool exist = dt.Rows.Count > 0;
                    return exist;
            }

            return exists;
        }

        /// <summary>
        /// Takes its arguments in the order schema, database, table. The Oracle branch accepts only
        /// the current database name and uppercases table and schema before matching sys.all_tables
        /// by table_name and owner, so "hr" and "orders" search for owner HR and table ORDERS. The
        /// default branch queries INFORMATION_SCHEMA.TABLES in the bracketed database, filtering by
        /// table, catalog and schema, all escaped. Access throws; the other listed providers return
        /// false.
        /// </summary>
        public bool DatabaseTableExists(string schemaName, string databaseName, string tableName) {
            if (string.IsNullOrEmpty(databaseName)) {
                throw new ArgumentNullException("databaseName cannot be null or empty." + databaseName);
            }
            if (string.IsNullOrEmpty(tableName)) {
                throw new ArgumentNullException("tableName cannot be null or empty." + tableName);
            }

            if (string.IsNullOrEmpty(schemaName)) {
                throw new ArgumentNullException("schemaName cannot be null or empty." + schemaName);
            }

            bool exists = false;
            StringBuilder cmdText = new StringBuilder();
            DataTable dt = new DataTable();
            switch (_provider) {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OdbcAccess:
                    throw new NotImplementedException();
                
                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OdbcOracle:
                    if (databaseName == _databaseName) {
                        cmdText.Append("select * from sys.all_tables where table_name='");
                        cmdText.Append(EscapeSqlValue(tableName.ToUpper())).Append("'");
                        cmdText.Append(" and owner = '" + EscapeSqlValue(schemaName.ToUpper()) + "'");
                        Fill(dt, cmdText.ToString());
                        exists = dt.Rows.Count > 0;
                    }
                    else {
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
                
                default: // (SqlServer)
                    cmdText.Append("select * from ")
                        .Append(BracketIdentifier(databaseName))
                        .Append(".INFORMATION_SCHEMA.TABLES where TABLE_NAME='")
                        .Append(EscapeSqlValue(tableName));
                    cmdText.Append("' and TABLE_CATALOG='")
                        .Append(EscapeSqlValue(databaseName))
                        .Append("' and TABLE_SCHEMA='")
                        .Append(EscapeSqlValue(schemaName)).Append("'");
                    Fill(dt, cmdText.ToString());
                    exists = dt.Rows.Count > 0;
                    return exists;
            }

            return exists;
        }

        /// <summary>
        /// Runs a stored procedure and returns the count from ExecuteNonQuery. The Oracle and
        /// default branches open a closed connection, leave it open and replace the shared
        /// dbCommand with a StoredProcedure command. Parameters are added only when the array is
        /// non-null and non-empty and its first element is non-null; a null element after the first
        /// throws NullReferenceException at parameter.Name. ODBC binds parameters by position, so
        /// the array order must match the procedure's parameters. The other listed providers return
        /// 0, and Access throws.
        /// </summary>
        public int ExecuteFunction(string functionName, params ObjectParameter[] parameters) {
            if (string.IsNullOrEmpty(functionName)) {
                throw new ArgumentNullException("functionName cannot be null or empty." + functionName);
            }

            int ok = 0;
            switch (_provider) {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OdbcAccess:
                    throw new NotImplementedException();
                
                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OdbcOracle:
                    if (dbConnection.State == ConnectionState.Closed)
                        dbConnection.Open();
                    // Replaces dbCommand, so the DbCommand property returns this procedure command
                    // from now on.
                    dbCommand = new OdbcCommand(functionName, (OdbcConnection)dbConnection);
                    dbCommand.CommandType = CommandType.StoredProcedure;

                    OdbcCommand odbcCommand = (OdbcCommand)dbCommand;

                    if (parameters != null && parameters.Length > 0) {
                        if (parameters[0] != null) {
                            // (@ID, default)
                            foreach (ObjectParameter parameter in parameters) {
                                odbcCommand.Parameters.Add(parameter.Name, parameter.Value);
                            }
                        }
                    }

                    // Runs on the connection opened above; this method does not close it.
                    ok = odbcCommand.ExecuteNonQuery();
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
                    break;
                
                default: //(SqlServer)
                    if (dbConnection.State == ConnectionState.Closed)
                        dbConnection.Open();
                    dbCommand = new OdbcCommand(functionName, (OdbcConnection)dbConnection);
                    dbCommand.CommandType = CommandType.StoredProcedure;

                    odbcCommand = (OdbcCommand)dbCommand;
                    
                    if (parameters != null && parameters.Length > 0) {
                        if (parameters[0] != null) {
                            // (@ID, default)
                            foreach (ObjectParameter parameter in parameters) {
                                odbcCommand.Parameters.AddWithValue(parameter.Name, parameter.Value);
                            }
                        }
                    }
                    ok = odbcCommand.ExecuteNonQuery();
                    break;
            }

            return ok;
        }

        /// <summary>
        /// Returns 0 on failure, the same value as zero rows affected.
        /// </summary>
        public int TryExecuteFunction(string functionName, params ObjectParameter[] parameters) {
            try {
                return ExecuteFunction(functionName, parameters);
            }
            catch {
                return 0;
            }
        }

        /// <summary>
        /// Returns a new command bound to the current connection. It is separate from the shared
        /// dbCommand, so the caller can set it up without changing the command that ExecuteFunction
        /// and the other members use.
        /// </summary>
        public DbCommand CreateDbCommand() {
            OdbcCommand dbCmd = new OdbcCommand();
            dbCmd.Connection = (OdbcConnection)dbConnection;
            return dbCmd;
        }

        /// <summary>
        /// Formats a value as SQL text for the current provider through DBValue.StrDbValue; this
        /// overload passes false for isNullable.
        /// </summary>
        public string GetStrDbValue(System.Data.DbType dbType, object value) {
            return GetStrDbValue(dbType, value, false);
        }

        public string GetStrDbValue(System.Data.DbType dbType, object value, bool isNullable) {
            return DBValue.StrDbValue(_provider, dbType, value, isNullable);
        }

        /// <summary>
        /// InitDbVars must store the settings before ConnectionString is read, because the property
        /// builds the string from those fields. A new connection and a command bound to it then
        /// replace the previous ones.
        /// </summary>
        public void Init(string driver, string databaseServerName, string databaseName,
            string databaseUserName, string databaseUserPassword, string databasePort) {
            InitDbVars(driver, databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
            // Built from the current ConnectionString. An empty string, as for OdbcVisualFoxPro,
            // still creates the object.
            dbConnection = new OdbcConnection(ConnectionString);
            this.dbCommand = new OdbcCommand();
            this.dbCommand.Connection = (OdbcConnection)dbConnection;
        }

        /// <summary>
        /// Runs InitIOSettings first, then resolves the provider from the driver string. The five
        /// settings are stored exactly as given, empty strings included.
        /// </summary>
        private void InitDbVars(string driver, string databaseServerName, string databaseName,
            string databaseUserName, string databaseUserPassword, string databasePort) {
            InitIOSettings();
            _provider = DataFactory.CreateDbConnectionProvider(driver);
            _serverName = databaseServerName;
            _databaseName = databaseName;
            _userName = databaseUserName;
            _userPassword = databaseUserPassword;
            _serverPort = databasePort;
        }

        /// <summary>
        /// Keeps the current provider while changing the other settings by passing
        /// Provider.ToString() back through DataFactory.CreateDbConnectionProvider. It then
        /// rebuilds the connection and the command in the same way as the six-argument Init.
        /// </summary>
        public void Init(string databaseServerName, string databaseName,
           string databaseUserName, string databaseUserPassword, string databasePort) {
            InitDbVars(Provider.ToString(),
                databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
            dbConnection = new OdbcConnection(ConnectionString);
            this.dbCommand = new OdbcCommand();
            this.dbCommand.Connection = (OdbcConnection)dbConnection;
        }

    }
}
