/*
 * Wraps an OLE DB connection to one of many database engines, and picks the connection-string
 * format, clock query, DDL, backup and restore steps by the provider value set when the object is
 * built. The constructors call Init, which stores server, database, user, password and port
 * through InitDbVars, then creates an OleDbConnection from ConnectionString and a command bound to
 * it. Later methods read that shared connection, and some replace it for a while. Most queries run
 * through the Fill overloads, which record the SQL text before running, after success and on
 * failure. Each Try method calls its throwing counterpart and turns any exception into 0, false,
 * null or the local time. Many provider branches throw NotImplementedException, and the default
 * branches build T-SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.Objects;
using System.Data.SqlClient;
using System.IO;
using System.Data.OleDb;
using System.Globalization;

using Draberix.Framework.Core;
using Draberix.Framework.Core.Helpers;

namespace Draberix.Framework.Data
{
    /// <summary>
    /// Handles data source's CRUD & utility operations
    /// </summary>
    [Serializable]
    public class OleDbBaseConnection : BaseConnection, IBaseConnection, IDisposable
    {
        /// <summary>
        /// Each Fill overload replaces this with a new adapter built from its SQL text and the
        /// current dbConnection, so only the adapter from the most recent Fill is held here. No
        /// other method in this class reads it.
        /// </summary>
        private OleDbDataAdapter dbDataAdapter;

        #region Vars

        /// <summary>
        /// Connection settings stored by InitDbVars and read back through the getters when
        /// ConnectionString formats the string. ExistsTableDatabase swaps _databaseName for a while
        /// and restores it. The Access backup path copies the file whose path is held here.
        /// </summary>
        private string _databaseName;
        private string _userName;
        private string _serverName;
        private string _userPassword;
        private string _serverPort;
        /// <summary>
        /// Parsed from the driver text by DataFactory.CreateDbConnectionProvider. Every switch in
        /// this class branches on it, and any value a switch does not list falls into that switch's
        /// default branch, which the code marks as SQL Server.
        /// </summary>
        private DbConnectionProvider _provider;

        #endregion Vars

        #region Methods

        #region Constructors

        /// <summary>
        /// Adopts a connection the caller already built. Only the provider is parsed. Server,
        /// database, user, password and port become empty strings, and no connection is built from
        /// ConnectionString. The cast on the command's Connection throws InvalidCastException
        /// unless the supplied object is an OleDbConnection.
        /// </summary>
        public OleDbBaseConnection(string provider, DbConnection dbConnection)
        {
            this.InitDbVars(provider, "", "", "", "", "");
            this.dbConnection = dbConnection;
            // A fresh command is bound to the adopted connection, so DbCommand can be used right
            // away without calling Init.
            dbCommand = new OleDbCommand();
            dbCommand.Connection = (OleDbConnection) this.dbConnection;
        }

        /// <summary>
        /// Passes an empty driver text to Init. The provider is then whatever
        /// DataFactory.CreateDbConnectionProvider yields for that input, and a connection is built
        /// at once from the resulting ConnectionString.
        /// </summary>
        public OleDbBaseConnection()
        {
            Init("", "", "", "", "", "");
        }

        /// <summary>
        /// This overload and the ones after it fill every setting they do not take with an empty
        /// string before calling Init. A provider whose format uses those settings still gets a
        /// complete connection string, with blank fields.
        /// </summary>
        public OleDbBaseConnection(string provider)
        {
            Init(provider, "", "", "", "", "");
        }

        public OleDbBaseConnection(string provider, string databaseServerName)
        {
            Init(provider, databaseServerName, "", "", "", "");
        }

        public OleDbBaseConnection(string provider, string databaseServerName, string databaseName)
        {
            Init(provider, databaseServerName, databaseName, "", "", "");
        }
        
        public OleDbBaseConnection(string provider, string databaseServerName, string databaseName, string databaseUserName)
        {
            Init(provider, databaseServerName, databaseName, databaseUserName, "", "");
        }

        public OleDbBaseConnection(string provider, string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword)
        {
            Init(provider, databaseServerName, databaseName, databaseUserName, databaseUserPassword, "");
        }

        /// <summary>
        /// The only constructor that supplies a port. Of all the ConnectionString formats, only the
        /// OleDbNetezzaDBMS one reads ServerPort.
        /// </summary>
        public OleDbBaseConnection(string provider, string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            Init(provider, databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
        }

        #endregion Constructors

        #region IBaseConnection Members

        /// <summary>
        /// Get DatabaseName. Database name or file path. use when driver ADO.NET Firebird and MySQL.
        /// </summary>
        public string DatabaseName
        {
            get { return _databaseName; }
        }

        /// <summary>
        /// These getters return the values stored by InitDbVars and have no setters. To change a
        /// setting after construction, call one of the Init methods, which also builds a new
        /// connection from the new values.
        /// </summary>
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

        public DbConnectionProvider Provider
        {
            get { return _provider; }
        }

        public DbConnection DbConnection
        {
            // Setting a new connection here does not rebind dbCommand, which keeps the connection
            // it was created with until Init or ExecuteFunction replaces it. The methods of this
            // class cast the connection to OleDbConnection, so any other DbConnection type makes
            // those casts throw.
            get { return dbConnection; }
            set { dbConnection = value; }
        }

        public DbCommand DbCommand
        {
            // Init and ExecuteFunction both overwrite the command, so a command assigned here is
            // lost after either call.
            get { return dbCommand; }
            set { dbCommand = value; }
        }

        /// <summary>
        /// Get or Set last sql succeded
        /// </summary>
        public string LastSqlSucceded
        {
            // Written only after a statement returns without throwing. After a failure it still
            // holds the previous successful text, while LastSqlExecuted holds the failed text.
            get { return lastSqlSucceded; }
            set { lastSqlSucceded = value; }
        }

        /// <summary>
        /// Get and Set LastSqlExecuted
        /// </summary>
        public string LastSqlExecuted
        {
            // Written just before a statement runs, so it holds the text of the last attempt even
            // when that attempt then throws.
            get { return lastSqlExecuted; }
            set { lastSqlExecuted = value; }
        }

        /// <summary>
        /// Get and Set LastSqlError
        /// </summary>
        public string LastSqlError
        {
            // Catch blocks store the SQL text here, not the exception message. Nothing in this
            // class clears it on a later success, so a non-empty value does not mean the last call
            // failed.
            get { return lastSqlError; }
            set { lastSqlError = value; }
        }

        /// <summary>
        /// Get and Set CommandTimeout. Query time in seconds.
        /// </summary>
        public int CommandTimeout
        {
            get { return commandTimeout; }
            set { commandTimeout = value; }
        }

        /// <summary>
        /// Get and Set CanExecWindowsFormEvents
        /// </summary>
        public bool CanExecWindowsFormEvents
        {
            get { return canExecWindowsFormEvents; }
            set { canExecWindowsFormEvents = value; }
        }

        /// <summary>
        /// Built fresh on every read from the current provider and the stored settings, so a
        /// temporary change to _databaseName changes the next result. Reading it never changes a
        /// connection that already exists. Example: provider OleDbExcel with DatabaseName
        /// C:\data\book.xlsx gives Provider=Microsoft.ACE.OLEDB.12.0;Data
        /// Source=C:\data\book.xlsx;Extended Properties="Excel 12.0 Xml;HDR=YES";.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                String _connectionString = "";

                switch (_provider)
                {
                    // Paired members such as Access and OleDbAccess share one format by falling
                    // through to the same case.
                    case DbConnectionProvider.Access:  
                    case DbConnectionProvider.OleDbAccess:
                        // DatabaseName is the file path and UserPassword fills the database
                        // password property. UserName does not appear in this format.
                        _connectionString = String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Jet OLEDB:Database Password={1};", DatabaseName, UserPassword);
                        break;
                    case DbConnectionProvider.OleDbAS400:
                        // ServerName is the data source. DatabaseName is not used in this format.
                        _connectionString = String.Format("Provider=IBMDA400;Data Source={0};User Id={1};Password={2};", ServerName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.OleDbDB2:
                        // UserName is passed for two placeholders, so it fills both Package
                        // Collection and User ID. Default Schema is fixed text here, not a
                        // setting.
                        _connectionString = String.Format("Provider=DB2OLEDB;Network Transport Library=TCPIP;Network Address={0};Initial Catalog={1};Package Collection={2};Default Schema=Schema;User ID={3};Password={4};", ServerName, DatabaseName, UserName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.OleDbDBFFoxPro:
                        _connectionString = String.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=dBASE IV;User ID={1};", ServerName, UserPassword);
                        break;
                    case DbConnectionProvider.OleDbDBMarker:
                        _connectionString = String.Format("Provider=DMOLE52;User ID={0};Password={1};Data Source={2};", UserName, UserPassword, DatabaseName);
                        break;
                    case DbConnectionProvider.OleDbExcel:
                        // Only DatabaseName, the workbook path, is used. HDR=YES makes the
                        // provider treat the first sheet row as column names.
                        _connectionString = String.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=\"Excel 12.0 Xml;HDR=YES\";", DatabaseName);
                        break;
                    case DbConnectionProvider.OleDbInformix:
                        // ServerName fills the Provider keyword itself, so for this provider the
                        // server setting must hold the OLE DB provider name. DatabaseName becomes
                        // the data source.
                        _connectionString = String.Format("Provider={0};Data Source={1};User ID={2};Password={3};", ServerName, DatabaseName, UserName, UserPassword);
                        break;  
                    case DbConnectionProvider.Interbase:
                    case DbConnectionProvider.OleDbInterbase:
                        // ServerName is followed by a colon in location, and the data source gets
                        // a c: prefix, so DatabaseName must be a path on that drive without its
                        // letter. Example: ServerName host1 and DatabaseName \db\app.gdb give
                        // location=host1:;data source=c:\db\app.gdb.
                        _connectionString = String.Format("provider=sibprovider;location={0}:;data source=c:{1};user id={2};Password={3};", ServerName, DatabaseName, UserName, UserPassword);
                        break;    
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.OleDbMySQL:
                        _connectionString = String.Format("Provider=MySQLProv;Data Source={0};User Id={1};Password={2};", ServerName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.OleDbNetezzaDBMS:
                        // The only format that reads ServerPort. It uses a Driver keyword rather
                        // than Provider.
                        _connectionString = String.Format("Driver=NetezzaSQL;servername={0};port={1};database={2};username={3};password={4};", ServerName, ServerPort, DatabaseName, UserName, UserPassword);
                        break;
                  
                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OleDbOracle:
                        // The port and the service name after the host are fixed in the text, so
                        // ServerName supplies only the host part of the data source.
                        _connectionString = String.Format("Provider=OraOLEDB.Oracle;Data Source={0}:1521/XE;Initial Catalog={1};User Id={2};Password={3};", ServerName, DatabaseName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.OleDbParadox:
                        // Only DatabaseName is placed in the string. The Paradox version is fixed
                        // in Extended Properties.
                        _connectionString = String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=Paradox 5.x;", DatabaseName);
                        break;
                    case DbConnectionProvider.OleDbPervasive:
                        // The format has a single placeholder, so only ServerName is used.
                        // String.Format ignores the three extra arguments.
                        _connectionString = String.Format("Provider=PervasiveOLEDB;Data Source={0};", ServerName, DatabaseName, UserName, UserPassword);
                        break;  
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.OleDbPostgre:
                        // DatabaseName is the data source and ServerName the location. The timeout
                        // value is fixed text.
                        _connectionString = String.Format("Provider=PostgreSQL OLE DB Provider;Data Source={0};location={1};User ID={2};password={3};timeout=1000;", DatabaseName, ServerName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.OleDbSQLBase:
                        _connectionString = String.Format("Provider=SQLBaseOLEDB;Data source={0};Location={1};User Id={2};Password={3};", DatabaseName, ServerName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.OleDbSybaseAdaptive:
                        // The port follows ServerName as fixed text after a comma in Srvr.
                        _connectionString = String.Format("Provider=Sybase.ASEOLEDBProvider;Srvr={0},5000;Catalog={1};User Id={2};Password={3};", ServerName, DatabaseName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.OleDbSybaseAdvantage:
                        // Placeholder {0} is never referenced, so the first argument is ignored.
                        // UserName fills User ID, ServerName fills Data Source, and DatabaseName
                        // fills Advantage Server Type.
                        _connectionString = String.Format("Provider=Advantage OLE DB Provider;User ID={1};Data Source={2};Advantage Server Type={3};", DatabaseName, UserName, ServerName, DatabaseName);
                        break;
                    case DbConnectionProvider.OleDbTeradata:
                        _connectionString = String.Format("Provider=TDOLEDB;Data Source={0};Persist Security Info=True;User ID={1};Password={2};Session Mode=ANSI;", DatabaseName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.OleDbTextFile:
                        // ServerName is the folder that holds the delimited text files. HDR=Yes
                        // reads each file's first line as column names.
                        _connectionString = String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=\"text;HDR=Yes;FMT=Delimited\";", ServerName);
                        break;
                    case DbConnectionProvider.OleDbUniverse:
                        // No Provider keyword is written, so the provider must come from elsewhere
                        // for this string to open. ServerName is the data source and DatabaseName
                        // the location.
                        _connectionString = String.Format("DATA SOURCE={0};LOCATION={1};USER ID={2};PASSWORD={3};", ServerName, DatabaseName, UserName, UserPassword);
                        break;
                    case DbConnectionProvider.OleDbVisualFoxPro:
                        // Same provider and extended properties as the OleDbDBFFoxPro branch, with
                        // ServerName as data source and UserName in User ID.
                        _connectionString = String.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=dBASE IV;User ID={1};", ServerName, UserName);
                        break;   
                    // Every provider not listed above uses the SQLNCLI10 format, with server,
                    // database, user and password.
                    default:  
                 //SqlServer
                        _connectionString = String.Format("Provider=SQLNCLI10; Server={0}; Database={1}; Uid={2}; Pwd={3}; ", ServerName, DatabaseName, UserName, UserPassword);
                        break;
                }
                return _connectionString;
            }
        }

        #region Utils

        /// <summary>
        /// Synchronize connection and server date times and return it
        /// </summary>
        /// <returns></returns>
        private DateTime GetDateTimeServerSqlServer()
        {
            // Reads the server clock with GETDATE through a data reader. DateTime.Now is taken
            // first and returned unchanged if the query yields no row.
            String sql = "SELECT GETDATE() AS DATA";

            // This local command hides the dbCommand field, so the shared command's text and
            // parameters are left as they were.
            OleDbCommand dbCommand = new OleDbCommand(sql, (OleDbConnection)dbConnection);
            OleDbDataReader oleDbDataReader = null;

            DateTime dtResult = DateTime.Now;

            try
            {
                // Open and Close go through the base class. Close sits in finally, so the
                // connection is closed whether the read succeeds or throws.
                Open();

                this.lastSqlExecuted = sql;
                oleDbDataReader = dbCommand.ExecuteReader();
                this.lastSqlSucceded = sql;

                if (oleDbDataReader.HasRows)
                {
                    oleDbDataReader.Read();
                    dtResult = oleDbDataReader.GetDateTime(0);
                }

            }
            catch (Exception ex)
            {
                // The SQL text, not the message, is stored before the exception is passed on to
                // the caller.
                this.lastSqlError = sql;
                throw ex;
            }
            finally 
            {
                Close();
            }

            return dtResult;
        }

        private DateTime GetDateTimeServerAccess()
        {
            // Uses the Access form of the current-time query and follows the same open, read,
            // close sequence as the SQL Server version above.
            String sql = "SELECT NOW";

            OleDbCommand dbCommand = new OleDbCommand(sql, (OleDbConnection)dbConnection);
            OleDbDataReader oleDbDataReader = null;

            DateTime dtResult = DateTime.Now;

            try
            {
                Open();

                this.lastSqlExecuted = sql;
                oleDbDataReader = dbCommand.ExecuteReader();
                this.lastSqlSucceded = sql;

                if (oleDbDataReader.HasRows)
                {
                    oleDbDataReader.Read();
                    dtResult = oleDbDataReader.GetDateTime(0);
                }

            }
            catch (Exception ex)
            {
                this.lastSqlError = sql;
                throw ex;
            }
            finally
            {
                Close();
            }

            return dtResult;
        }

        private DateTime GetDateTimeServerOracle()
        {
            // The server formats its timestamp as month/day/year hours:minutes:seconds text under
            // the column alias DATE, and the text is parsed back below with the matching .NET
            // pattern.
            String sql = "SELECT TO_CHAR(CURRENT_TIMESTAMP ,'MM/DD/YYYY HH24:MI:SS')\" DATE \" FROM DUAL";

            DateTime dtResult = DateTime.Now;

            try
            {
                OleDbCommand cmd = new OleDbCommand(sql, (OleDbConnection)dbConnection);
                DataTable dtTable = new DataTable();

                // Fill builds its own adapter on dbConnection. The adapter opens a closed
                // connection and closes it again afterwards, so no Open/Close pair is needed here.
                // Fill also records the SQL in the LastSql fields.
                Fill(dtTable, sql);

                // The invariant culture with an exact pattern makes the parse independent of the
                // machine's regional settings. Rows[0] throws if no row came back, and ParseExact
                // throws FormatException if the text does not match. Either exception reaches the
                // caller.
                dtResult = DateTime.ParseExact(Convert.ToString(dtTable.Rows[0][0]), "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);

                return dtResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Checks that a file exists, with a stricter rule for its folder. It returns true if the
        /// file exists, false if the folder exists but the file does not, and throws
        /// DirectoryNotFoundException if the folder is missing. A bare name such as app.mdb has an
        /// empty directory part, which Directory.Exists reports as missing, so a bare name throws.
        /// Its name differs from the public ExistsDatabase only in the case of one letter.
        /// </summary>
        private static bool ExistsDataBase(String toPathFile)
        {
            bool exists = false;

            if (Directory.Exists(Path.GetDirectoryName(toPathFile)))
            {
                if (File.Exists(toPathFile))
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
        /// Probes for a table in another database through a temporary connection. It saves the
        /// current connection and _databaseName, points _databaseName at the given database so
        /// ConnectionString yields a string for it, and fills a DataSet from that table. Any
        /// exception, including a missing table or an unreadable file, yields false. The finally
        /// block restores both fields, so the instance's own connection is unchanged after the
        /// call.
        /// </summary>
        private bool ExistsTableDatabase(string dataBase, string tableName)
        {
            bool exists = false;

            DbConnection save_dbConnection = this.dbConnection;

            String save_databaseName = this._databaseName; 

            try
            {
                String sql = " select * from " + tableName;

                DataSet dataSet = new DataSet();
                this._databaseName = dataBase;
                // ConnectionString now reflects the temporary _databaseName, so the new connection
                // targets the other database with the same provider, server and credentials.
                this.dbConnection = new OleDbConnection(this.ConnectionString);
                // Fill always builds its adapter on this.dbConnection. That is why the field
                // itself is swapped instead of a local connection being used.
                Fill(dataSet, sql);

                // The adapter adds a table to the DataSet whenever the query runs, even with no
                // rows, so this is true for an existing but empty table. A missing table shows up
                // as an exception, not as a count of zero.
                if (dataSet.Tables.Count > 0)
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
                // Returning from inside catch still runs the finally block, so the saved
                // connection and name are restored before false is returned.
                return exists;
            }   
            finally
            {
                // The temporary connection is disposed only if it was actually created. If the
                // failure came before the swap, the field still holds the saved connection, which
                // must stay open for the caller.
                if (this.dbConnection != save_dbConnection)
                {
                    this.dbConnection.Dispose();
                }
                this.dbConnection = save_dbConnection;
                this._databaseName = save_databaseName;
            }

            return exists;
        }

        /// <summary>
        /// Finds the folder of the server's first database file. It takes the physical path with
        /// the lowest file_id from sys.master_files and strips the file name. RestoreDatabase uses
        /// the result as the target folder for the restored .mdf and .ldf files. The connection is
        /// opened only if it is closed, but it is closed at the end either way, so a connection the
        /// caller had open is closed on return.
        /// </summary>
        private String GetDiretoryServer()
        {
            String queryText = "SELECT top (1) physical_name FROM sys.master_files order by file_id ";

            String diretory = "";

            OleDbCommand dbCommand = new OleDbCommand(queryText, (OleDbConnection)dbConnection);

            if (dbConnection.State == ConnectionState.Closed)
                dbConnection.Open();

            OleDbDataReader dataReader = dbCommand.ExecuteReader();

            // The loop keeps the last value it reads. With TOP (1) that is the single row.
            while (dataReader.Read())
            {
                diretory = dataReader.GetString(0);
            }

            diretory = Path.GetDirectoryName(diretory);

            dbConnection.Close();

            return diretory;
        }

        /// <summary>
        /// Runs RESTORE FILELISTONLY on the backup file and returns the first column of the first
        /// row, the logical name of the first file in the backup set. RestoreDatabase uses it in
        /// the MOVE clauses. Single quotes in the path are doubled to keep it inside the literal,
        /// so it's.bak becomes 'it''s.bak'.
        /// </summary>
        private String GetNameDataServerBkp(String diretorySQLServer)
        {
            String queryText = "RESTORE FILELISTONLY from disk = '"+diretorySQLServer.Replace("'", "''") +"' with file  = 1 ";
            String name = "";

            OleDbCommand dbCommand = new OleDbCommand(queryText, (OleDbConnection)dbConnection);

            if (dbConnection.State == ConnectionState.Closed)
                dbConnection.Open();

            OleDbDataReader dataReader = dbCommand.ExecuteReader();

            // The result of Read is not checked, so an empty file list makes GetString throw
            // instead of returning an empty name.
            dataReader.Read();

            name = dataReader.GetString(0).ToString();

            dbConnection.Close();

            return name;
        }

        /// <summary>
        /// Wraps a name in square brackets for use as a T-SQL identifier. Any closing bracket
        /// inside is doubled so it cannot end the identifier early: sales]db becomes [sales]]db].
        /// Opening brackets need no escaping.
        /// </summary>
        private static String QuoteSqlServerName(String name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Builds and runs BACKUP DATABASE for the database named in _databaseName, writing to the
        /// given file. overwrite true selects format and init, which write a new media header and
        /// replace existing backup sets. False selects noformat and noinit, which append a new set.
        /// Example: database Shop, file D:\bk\shop.bak and overwrite true give backup database
        /// [Shop] to disk = 'D:\bk\shop.bak' with format, init, skip, norewind, nounload,
        /// no_compression, stats=10.
        /// </summary>
        private Int32 BackupDatabaseFactory(String toFilePathName, bool overwrite)
        {
            int affectedRows = 0;
            String overwriteCommand = overwrite ? "init" : "noinit";
            String formatCommand = "";

            try
            {
                // formatCommand is derived from the text already chosen for overwriteCommand, so
                // the two options always agree.
                if (overwriteCommand == "init")
                    formatCommand = "format"; 
                else
                    formatCommand = "noformat";

                StringBuilder sb = new StringBuilder();

                sb.Append("backup database ").Append(QuoteSqlServerName(this._databaseName)).Append(" ");
                sb.Append("to disk = '").Append(toFilePathName.Replace("'", "''")).Append("' with ").Append(formatCommand).Append(", ");
                sb.Append(overwriteCommand).Append(", skip, norewind, nounload, no_compression, stats=10");

                affectedRows = base.ExecuteNonQuery(sb.ToString());

                // A result of -1 is counted as success and reported as 1, so callers can test for
                // 1. Any other count passes through unchanged.
                if (affectedRows == -1)
                {
                    affectedRows = 1;//OK
                }
                
                return affectedRows;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion Utils

        /// <summary>
        /// Synchronize connection and server date times and return it
        /// </summary>
        /// <returns></returns>
        public DateTime GetDateTimeServer()
        {
            // Sends the clock query to the branch for the provider. Access and Oracle have their
            // own queries, every other listed provider throws NotImplementedException, and any
            // unlisted provider uses GETDATE. Each branch either assigns dtResult or throws, so
            // the initial DateTime.Now is never returned from here.
            DateTime dtResult = DateTime.Now;

            switch (_provider)
	        {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OleDbAccess:
                    dtResult = GetDateTimeServerAccess();
                    break;
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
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
                    throw new NotImplementedException();
                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OleDbOracle:
                    dtResult = GetDateTimeServerOracle();
                    break;    
                    //SqlServer
                    default:
                    dtResult = GetDateTimeServerSqlServer();
                    break;
	        }
            return dtResult;
        }

        /// <summary>
        /// Synchronize connection and server date times and return it
        /// </summary>
        /// <returns></returns>
        public DateTime TryGetDateTimeServer()
        {
            // Falls back to the local clock on any failure. From the result alone, a caller cannot
            // tell server time from local time.
            try
            {
                return GetDateTimeServer();
            }
            catch (Exception)
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Creates a database and returns 1 on success. Access and OleDbAccess create a file
        /// through ADOX.Catalog, and the default branch runs CREATE DATABASE with the
        /// bracket-quoted name. Oracle and the other listed providers throw
        /// NotImplementedException. An empty name is rejected before any branch runs.
        /// </summary>
        public int CreateDatabase(string databaseName)
        {
            int affectedRows = 0;

            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException(@"databaseName cannot be null or empty." + databaseName);
            }

            try
            {
                // Declared before the switch, so both Access cases can use it. Catalog.Create
                // makes a new empty database file at the Data Source path given in its connection
                // string.
                ADOX.Catalog db;

                switch (_provider)
                {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OleDbAccess:

                        db = new ADOX.Catalog();

                        if (Path.HasExtension(databaseName))
                        {
                            // Equals is an ordinal, case-sensitive comparison, so a name ending in
                            // .ACCDB or .mdb is rejected with ArgumentException.
                            if (Path.GetExtension(databaseName).Equals(@".accdb"))
                            {
                                String directory = Path.GetDirectoryName(databaseName);

                                if (Directory.Exists(directory))
                                {
                                    db.Create(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databaseName );
                                    
                                    // ExistsDatabase sees a path with an extension and checks the
                                    // file itself, so the result becomes -1 only if the file is
                                    // now on disk. Otherwise it stays 0, and the method returns 0
                                    // without throwing.
                                    if (ExistsDatabase(databaseName))
                                    {
                                        affectedRows = -1; //OK
                                    }
                                }
                                else if (_ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST)
                                {
                                    DirectoryInfo di = System.IO.Directory.CreateDirectory(directory);
                                    if (di.Exists)
                                    {
                                        db.Create(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databaseName);

                                        if (ExistsDatabase(databaseName))
                                        {
                                            affectedRows = -1; //OK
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
                            else
                            {
                                throw new ArgumentException(" Extensão do arquivo inválida. " + databaseName);
                            } 
                        }
                        else
                        {
                            // StringHelper.IsAlphanumeric is the only check on a name without an
                            // extension. Anything it rejects throws ArgumentException.
                            if (StringHelper.IsAlphanumeric(databaseName))
                            {
                                // For a bare name, .accdb is appended and the Data Source is a
                                // relative path. The next check passes the name without an
                                // extension, so ExistsDatabase looks for name.mdb and then
                                // name.accdb in Directory.GetCurrentDirectory().
                                db.Create(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databaseName + ".accdb");
                                
                                if (ExistsDatabase(databaseName))
                                {
                                    affectedRows = -1; //OK
                                }
                            }
                            else
                            {
                                throw new ArgumentException(" Nome da Database inválida. " + databaseName);
                            }
                        }

                        break;
                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OleDbOracle:
                        
                        throw new NotImplementedException();

                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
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
                        
                        throw new NotImplementedException();

                    //SqlServer
                    default:

                        string sql = "";
                        // The name is bracket-quoted, so a name with spaces or closing brackets is
                        // sent as one identifier.
                        sql = "create database " + QuoteSqlServerName(databaseName);

                        affectedRows = base.ExecuteNonQuery(sql);

                        break;
                }

                
                
                // A -1 here comes either from the Access branch's success marker or from the count
                // returned for CREATE DATABASE. Both end up as 1, while 0 means the Access file
                // was not found after creation.
                if (affectedRows == -1)
                {
                    affectedRows = 1;//OK
                }

                return affectedRows;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns 0 on any failure. The same 0 also comes back when the Access file could not be
        /// confirmed, so 0 alone does not tell the two apart.
        /// </summary>
        public int TryCreateDatabase(string databaseName)
        {
            try
            {
                return CreateDatabase(databaseName);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Runs CREATE VIEW name AS query. Access, Oracle and the default branch use identical
        /// text, and the other listed providers throw NotImplementedException. Unlike
        /// CreateDatabase, the view name is not bracket-quoted, so it reaches the server exactly as
        /// written, and a schema-qualified name such as dbo.v_sales is taken as schema and view.
        /// Example: name v1 and query select id from t give create view v1 as select id from t.
        /// </summary>
        public int CreateView(String name, String query)
        {
            int affectedRows = 0;

            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(@"name cannot be null or empty." + name);
            }

            if (String.IsNullOrEmpty(query))
            {
                throw new ArgumentNullException(@"query cannot be null or empty." + query);
            }

            String sql = "";

            try
            {
                switch (_provider)
                {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OleDbAccess:

                        sql = "create view " + name + " as " + query;

                        affectedRows = base.ExecuteNonQuery(sql);

                        break;
                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OleDbOracle:
                        
                        sql = "create view " + name + " as " + query;

                        affectedRows = base.ExecuteNonQuery(sql);

                        break;
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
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
                        
                        throw new NotImplementedException();

                    //SqlServer
                    default:
                       
                        sql = "create view " + name + " as " + query;

                        affectedRows = base.ExecuteNonQuery(sql);

                        break;
                }



                // A -1 count is reported as 1, the same convention as CreateDatabase. Other counts
                // pass through.
                if (affectedRows == -1)
                {
                    affectedRows = 1;//OK
                }

                return affectedRows;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns 0 on any failure, including the empty-argument checks, which throw before any
        /// SQL runs.
        /// </summary>
        public int TryCreateView(String name, String query)
        {
            try
            {
                return CreateView(name, query);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Only the default branch does anything. It runs CREATE SCHEMA with the bracket-quoted
        /// name and discards the count. Every listed provider, Access and Oracle included, throws
        /// NotImplementedException, and nothing is returned to signal success.
        /// </summary>
        public void CreateSchema(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(@"name cannot be null or empty." + name);
            }

            switch (_provider)
            {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OleDbAccess:
                    
                    throw new NotImplementedException();

                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OleDbOracle:

                    throw new NotImplementedException();

                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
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

                    throw new NotImplementedException();

                //SqlServer
                default:
                    string sql = "create schema " + QuoteSqlServerName(name);
                    
                    base.ExecuteNonQuery(sql);

                    break;
            }
        }

        /// <summary>
        /// Passes through to the base Open. The clock, identity and next-ID helpers call this
        /// before their reader and Close afterwards, so one of those calls leaves the connection
        /// closed.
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
        /// Hides the base method with new and forwards to it. This wrapper does not set the LastSql
        /// fields itself.
        /// </summary>
        public new int ExecuteNonQuery(string cmdText)
        {
            return base.ExecuteNonQuery(cmdText);
        }

        /// <summary>
        /// Any exception yields 0. A statement that changed no rows also returns 0, so 0 does not
        /// prove failure.
        /// </summary>
        public new int TryExecuteNonQuery(string cmdText)
        {
            try
            {
                return ExecuteNonQuery(cmdText);
            }
            catch (Exception ex )
            {
                return 0;
            }
        }

        /// <summary>
        /// Retorna uma Lista de objetos, onde T definirá o tipo da lista e consequentimente os objetos contidos nela (coluna = propriedades).
        /// </summary>
        /// <typeparam name="T">Tipo da Lista e consequentimente dos objetos contidos nela</typeparam>
        /// <param name="queryText">query sql para ser executada</param>
        /// <returns>Retorna uma lista de objetos onde T foi um objeto qualquer.</returns>
        public List<T> GetListData<T>(string queryText) where T : class, new()
        {
            // Sends the query to the base implementation, which turns rows into T objects, and
            // records the SQL text before and after the call. The bare throw passes on the
            // original exception after lastSqlError is set.
            if (String.IsNullOrEmpty(queryText))
            {
                throw new ArgumentNullException(@"queryText cannot be null or empty." + queryText);
            }

            List<T> list = null;

            try
            {
                this.lastSqlExecuted = queryText;

                list = base.GetListData<T>(queryText);

                this.lastSqlSucceded = queryText;
            }
            catch (Exception)
            {
                this.lastSqlError = queryText;
                throw;
            }

            return list;
        }

        /// <summary>
        /// Retorna uma Lista de objetos, onde T definirá o tipo da lista e consequentimente os objetos contidos nela (coluna = propriedades).
        /// </summary>
        /// <typeparam name="T">Tipo da Lista e consequentimente dos objetos contidos nela</typeparam>
        /// <param name="queryText">query sql para ser executada</param>
        /// <returns>Retorna uma lista de objetos onde T foi um objeto qualquer.</returns>
        public List<T> TryGetListData<T>(string queryText) where T : class, new()
        {
            // Returns null, not an empty list, on failure, so callers must check for null before
            // iterating.
            List<T> list = null;

            try
            {
                return this.GetListData<T>(queryText);
            }
            catch (Exception)
            {
                return list;
            }

        }

        /// <summary>
        /// Reads the overwrite flag from _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST and passes it
        /// to the two-argument overload. Access and the default branch make the same call, and the
        /// other listed providers throw NotImplementedException. Each overload repeats the
        /// empty-path check, so every entry point rejects an empty path before any branch runs.
        /// </summary>
        public int BackupDatabase(string toFilePathName)
        {
            int result = 0;

            if (string.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException(@"toFilePathName cannot be null or empty." + toFilePathName);
            }

            switch (_provider)
            {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OleDbAccess:

                    result = BackupDatabase(toFilePathName, _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);

                    break;
                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OleDbOracle:
                    
                    throw new NotImplementedException();

                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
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

                    throw new NotImplementedException();

                default:

                    result = BackupDatabase(toFilePathName, _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);

                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns 0 on any failure. The worker overload also returns 0 when a copied Access file
        /// cannot be confirmed, so 0 covers both cases.
        /// </summary>
        public int TryBackupDatabase(string toFilePathName)
        {
            try
            {
                return BackupDatabase(toFilePathName);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Adds _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST as the third argument. Starting from the
        /// one-argument overload, the chain is: settings overwrite flag, then settings directory
        /// flag, then the worker overload that does the copy or the server backup.
        /// </summary>
        public int BackupDatabase(string toFilePathName, bool overwrite)
        {
            int result = 0;

            if (string.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException(@"toFilePathName cannot be null or empty." + toFilePathName);
            }

            switch (_provider)
            {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OleDbAccess:

                    result = BackupDatabase(toFilePathName, overwrite, _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST);

                    break;
                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OleDbOracle:
                    
                    throw new NotImplementedException();

                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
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

                    throw new NotImplementedException();
  
                default:

                    result = BackupDatabase(toFilePathName, overwrite, _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST);


                    break;
            }

            return result;
        }

        public int TryBackupDatabase(string toFilePathName, bool overwrite)
        {
            try
            {
                return BackupDatabase(toFilePathName, overwrite);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// For Access, copies the current database file to the target path. For the default branch,
        /// runs a server-side BACKUP DATABASE through BackupDatabaseFactory. Returns 1 on success
        /// and 0 if the copied Access file cannot be found afterwards. Every rejected input throws,
        /// and the exception is passed on to the caller.
        /// </summary>
        public int BackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
        {
            int result = 0;

            if (string.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException(@"toFilePathName cannot be null or empty." + toFilePathName);
            }

            String directory = "";

            try
            {
                switch (_provider)
                {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OleDbAccess:

                        // With an existing target folder, the target must end in .mdb or .accdb
                        // (an exact, case-sensitive match). An existing target is replaced only
                        // when overwrite is true. Example: D:\bk\app.accdb already present with
                        // overwrite false throws ArgumentException, while with overwrite true
                        // File.Copy replaces it.
                        directory = Path.GetDirectoryName(toFilePathName);

                        if (Directory.Exists(directory))
                        {
                            if (Path.HasExtension(toFilePathName))
                            {
                                String ext = Path.GetExtension(toFilePathName);

                                if (ext.Equals(".mdb") || ext.Equals(".accdb"))
                                {
                                    // ExistsDataBase cannot throw for a missing folder here,
                                    // because Directory.Exists was checked just above.
                                    if (ExistsDataBase(toFilePathName))
                                    {
                                        
                                            if (overwrite)
                                            {
                                                File.Copy(this.DatabaseName, toFilePathName, true);//overwrite

                                                // The target has an extension, so ExistsDatabase
                                                // checks the copied file directly and the result
                                                // becomes 1 only if it is now on disk.
                                                if (ExistsDatabase(toFilePathName))
                                                {
                                                    result = 1;//Ok
                                                }
                                            }
                                            else
                                            {
                                                throw new ArgumentException(" Arquivo de destino já existe e não pode ser sobrescrito. " , " overwrite " + toFilePathName);
                                            }
                                        
                                    }
                                    else
                                    {
                                        File.Copy(this._databaseName, toFilePathName);

                                        if (ExistsDatabase(toFilePathName))
                                        {
                                            result = 1;//Ok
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
                            // When the target folder is missing and createDestDirectoryPath is
                            // true, the folder is created and the same extension rules apply.
                            // overwrite is not consulted on this path: a file found at the target
                            // throws.
                            if(createDestDirectoryPath)
                            {
                                DirectoryInfo di = System.IO.Directory.CreateDirectory(directory);

                                if (di.Exists)
                                {
                                    if (Path.HasExtension(toFilePathName))
                                    {
                                        String ext = Path.GetExtension(toFilePathName);

                                        if (ext.Equals(".mdb") || ext.Equals(".accdb"))
                                        {
                                            if (ExistsDataBase(toFilePathName))
                                            {
                                                throw new ArgumentException(" Já existe um arquivo com esse nome! " + toFilePathName);
                                            }
                                            else
                                            {
                                                File.Copy(this._databaseName, toFilePathName);

                                                if (ExistsDatabase(toFilePathName))
                                                {
                                                    result = 1;//Ok
                                                }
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
                                    throw new DirectoryNotFoundException( " Diretório não encontrado ! " + toFilePathName);
                                }
                            }
                            else
                            {
                                throw new DirectoryNotFoundException(" Diretório não encontrado ! " + toFilePathName);
                            }
                        }

                        break;
                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OleDbOracle:
                        
                        throw new NotImplementedException();

                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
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

                        throw new NotImplementedException();

                    //SqlServer
                    default:

                        // The folder is checked with Directory.Exists on the client, while BACKUP
                        // writes the file on the database server. The check and the backup refer
                        // to the same place only when the path means the same thing on both
                        // machines.
                        directory = Path.GetDirectoryName(toFilePathName);

                        if (Directory.Exists(directory))
                        {
                            result = BackupDatabaseFactory(toFilePathName, overwrite);
                        }
                        else
                        {
                            // If the folder may not be created, a missing folder raises
                            // FileNotFoundException. Otherwise the folder is created locally and
                            // the backup runs.
                            if (!createDestDirectoryPath)
                            {
                                throw new FileNotFoundException(" Caminho de destino não encontrado! ");
                            }
                            String saveDir = Path.GetDirectoryName(toFilePathName);
                            DirectoryInfo di = Directory.CreateDirectory(saveDir);
                            if (!di.Exists)
                            {
                                throw new ArgumentException(" Caminho de destino não encontrado! " + di);
                            }

                            result = BackupDatabaseFactory(toFilePathName, overwrite);
                        }

                        break;
                }



                return result;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }


        /// <summary>
        /// Returns 0 on any failure, including a missing folder when createDestDirectoryPath is
        /// false.
        /// </summary>
        public int TryBackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
        {
            try
            {
                return BackupDatabase(toFilePathName, overwrite, createDestDirectoryPath);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Uses _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST as the overwrite flag. Oracle and
        /// OleDbOracle only break here, so for them this overload returns 0 without throwing, while
        /// the three-argument overload throws NotImplementedException.
        /// </summary>
        public int RestoreDatabase(string fromFilePathName, string toFilePathName)
        {
            int result = 0;

            if (string.IsNullOrEmpty(fromFilePathName))
            {
                throw new ArgumentNullException(@"fromFilePathName cannot be null or empty." + fromFilePathName);
            }

            if (string.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException(@"toFilePathName cannot be null or empty." + toFilePathName);
            }

            try
            {
                switch (_provider)
                {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OleDbAccess:

                        result = RestoreDatabase(fromFilePathName, toFilePathName, _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);

                        break;
                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OleDbOracle:
                        
                        break;
                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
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

                        throw new NotImplementedException();

                    //SqlServer
                    default:

                        result = RestoreDatabase(fromFilePathName, toFilePathName, _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);

                        break;
                }

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int TryRestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName)
        {
            try
            {
                return RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// For Access, copies the backup file to toFilePathName. For the default branch, restores
        /// into a database whose name is toFilePathName. Returns 1 for a confirmed Access copy. The
        /// SQL branch returns what base.ExecuteNonQuery reports, without the -1 to 1 conversion
        /// that CreateDatabase and the backup use.
        /// </summary>
        public int RestoreDatabase(string fromFilePathName, string toFilePathName, bool overwrite)
        {
            int result = 0;

            if (string.IsNullOrEmpty(fromFilePathName))
            {
                throw new ArgumentNullException(@"fromFilePathName cannot be null or empty." + fromFilePathName);
            }

            if (string.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException(@"toFilePathName cannot be null or empty." + toFilePathName);
            }

            try
            {
                switch (_provider)
                {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OleDbAccess:

                        if (File.Exists(fromFilePathName))
                        {
                            if (Directory.Exists(Path.GetDirectoryName(toFilePathName)))
                            {
                                // Copies when overwrite is true or the target is absent. File.Copy
                                // receives the same flag, so with overwrite false a new file is
                                // copied normally.
                                if (overwrite || !File.Exists(toFilePathName))
                                {

                                    File.Copy(fromFilePathName, toFilePathName, overwrite);

                                    if (ExistsDatabase(toFilePathName))
                                    {
                                        result = 1;
                                    }
                                }
                                else
                                {
                                    throw new ArgumentException(@" Arquivo de base de dados já existente e não pode ser sobrescrito. " + toFilePathName);
                                }
                            }
                            else
                            {
                                // A missing target folder is created only when
                                // _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST is true. The methods'
                                // arguments cannot change this choice.
                                String saveDir = Path.GetDirectoryName(toFilePathName);
                                if (_ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST)
                                {
                                    DirectoryInfo di = Directory.CreateDirectory(saveDir);
                                    if (di.Exists)
                                    {
                                        File.Copy(fromFilePathName, toFilePathName, overwrite);

                                        if (ExistsDatabase(toFilePathName))
                                        {
                                            result = 1;
                                        }
                                    }
                                    else
                                    {
                                        throw new ArgumentException(@" Não é possível criar diretório de destino. " + toFilePathName);
                                    }
                                }
                                else
                                {
                                    throw new ArgumentException(@" Não é possível criar/encontrar o diretório de destino. " + toFilePathName);
                                }
                            }
                        }
                        else
                        {
                            throw new FileNotFoundException(@" Não é possível encontrar o arquivo de backup não encontrado! " + fromFilePathName);
                        }

                        break;
                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OleDbOracle:
                        
                        throw new NotImplementedException();

                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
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

                        throw new NotImplementedException();

                    //SqlServer
                    default:

                        // The backup file and its folder are checked on the client, then
                        // toFilePathName is used as a database name, not as a path. If that
                        // database already exists and overwrite is true, RESTORE WITH REPLACE
                        // writes over it. With overwrite false, ArgumentException is thrown.
                        if (Directory.Exists(Path.GetDirectoryName(fromFilePathName)))
                        {
                            if (File.Exists(fromFilePathName))
                            {
                                if (ExistsDatabase(toFilePathName))
                                {
                                    if (overwrite)
                                    {
                                        string sql = "restore database " + QuoteSqlServerName(toFilePathName) + " from disk = '" + fromFilePathName.Replace("'", "''") + "' with replace";
                                        result = base.ExecuteNonQuery(sql);
                                    }
                                    else
                                    { 
                                        throw new ArgumentException( "Arquivo já existe e não pode ser sobrescrito.", "overwrite");
                                    }
                                }
                                else
                                {                            
                                    // For a new database, the data and log files are moved into
                                    // the folder of the server's first database file, named after
                                    // the target database. Example: folder D:\SQLData, logical
                                    // name Shop and target NewShop give move 'Shop' to
                                    // 'D:\SQLData\NewShop.mdf', move 'Shop_log ' to
                                    // 'D:\SQLData\NewShop.ldf'. The log's logical name is built
                                    // from the data file's name plus _log.
                                    string sqlServeDir = GetDiretoryServer() + "\\";
                                    string sqlServerFileName = this.GetNameDataServerBkp(fromFilePathName);

                                    string sql = "restore database " + QuoteSqlServerName(toFilePathName) + " from disk = '" + fromFilePathName.Replace("'", "''") +"' with recovery," +
                                    "move '"+ sqlServerFileName.Replace("'", "''") +"' to '" + (sqlServeDir + toFilePathName).Replace("'", "''") + ".mdf', move '" + sqlServerFileName.Replace("'", "''") + "_log ' to '"+ (sqlServeDir + toFilePathName).Replace("'", "''") + ".ldf'";
                                    
                                    result = base.ExecuteNonQuery(sql);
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

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int TryRestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName, bool overwrite)
        {
            try
            {
                return RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName, overwrite);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Each GetDataSet and GetDataTable overload creates a new container, fills it through the
        /// matching Fill overload and returns it. Exceptions from Fill reach the caller unchanged.
        /// </summary>
        public DataSet GetDataSet(String sql)
        {
            DataSet dataSet = new DataSet();

            this.Fill(dataSet, sql);

            return dataSet;
        }

        public DataSet GetDataSet(String tableName, String sql)
        {
            DataSet dataSet = new DataSet();

            this.Fill(dataSet, tableName, sql);

            return dataSet;
        }

        /// <summary>
        /// Paged form. startRecord is zero-based and maxRecords caps the rows kept, so 20 and 10
        /// keep result rows 21 to 30. With maxRecords 0, the adapter keeps all rows from
        /// startRecord on.
        /// </summary>
        public DataSet GetDataSet(String sql, int startRecord, int maxRecords)
        {
            DataSet dataSet = new DataSet();

            this.Fill(dataSet, sql, startRecord, maxRecords);

            return dataSet;
        }

        public DataSet GetDataSet(String tableName, String sql, int startRecord, int maxRecords)
        {
            DataSet dataSet = new DataSet();

            this.Fill(dataSet, tableName, sql, startRecord, maxRecords);

            return dataSet;
        }

        public DataTable GetDataTable(String sql)
        {
            DataTable dataTable = new DataTable();

            this.Fill(dataTable, sql);

            return dataTable;
        }
        
        public DataTable GetDataTable(String sql, int startRecord, int maxRecords)
        {
            DataTable dataTable =  new DataTable();

            this.Fill(dataTable, sql, startRecord, maxRecords);

            return dataTable;
        }


        /// <summary>
        /// Any failure yields null. Fill has already written the SQL text to lastSqlError before
        /// the exception is swallowed here.
        /// </summary>
        public DataSet TryGetDataSet(String sql)
        {
            try
            {
                return GetDataSet(sql);
            }
            catch (Exception ex)
            {

                return null;
            }
        }

        /// <summary>
        /// The Fill overload called here does not record SQL text, so a failure leaves no trace in
        /// the LastSql fields before null is returned.
        /// </summary>
        public DataSet TryGetDataSet(String tableName, String sql)
        {
            
            try
            {
                return GetDataSet(tableName, sql);
            }
            catch (Exception ex)
            {

                return null;
            }
        }

        public DataSet TryGetDataSet(String sql, int startRecord, int maxRecords)
        {
            try
            {
                return GetDataSet(sql, startRecord, maxRecords);
            }
            catch (Exception ex)
            {

                return null;
            }
        }

        public DataSet TryGetDataSet(String tableName, String sql, int startRecord, int maxRecords)
        {

            try
            {
                return GetDataSet(tableName, sql, startRecord, maxRecords);
            }
            catch (Exception ex)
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
            catch (Exception ex)
            {

                return null;
            }
        }

        public DataTable TryGetDataTable(String sql, int startRecord, int maxRecords)
        {
            try
            {
                return GetDataTable(sql, startRecord, maxRecords);
            }
            catch (Exception ex)
            {

                return null;
            }
        }

        /// <summary>
        /// The adapter opens the connection if it is closed and closes it again afterwards. A
        /// closed connection therefore stays closed, and an open one stays open. The returned count
        /// is the number of rows added or refreshed in the DataSet.
        /// </summary>
        public int Fill(DataSet dataSet, String sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(@" sql cannot be null or empty " + sql);
            }

            int result = 0;

            try
            {
                // A new adapter is created for each call over the current dbConnection. While
                // ExistsTableDatabase has the field swapped, this is the temporary connection.
                dbDataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)dbConnection);

                this.lastSqlExecuted = sql;
                result = dbDataAdapter.Fill(dataSet);
                this.lastSqlSucceded = sql;
            }
            catch (Exception ex)
            {

                this.lastSqlError = sql;
                throw ex;
            }


            return result;
        }

        /// <summary>
        /// Fills into the named table. This overload sets none of the LastSql fields and has no
        /// try/catch, so errors leave those fields as they were.
        /// </summary>
        public int Fill(DataSet dataSet, String tableName, String sql)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(@" tableName cannot be null or empty " + tableName);
            }

            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(@" sql cannot be null or empty " + sql);
            }

            int result = 0;
            dbDataAdapter = new OleDbDataAdapter(sql,(OleDbConnection) dbConnection);

            result = dbDataAdapter.Fill(dataSet, tableName);

            return result;
        }

        public int Fill(DataSet dataSet, String sql, int startRecord, int maxRecords)
        {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(@" sql cannot be null or empty " + sql);
            }

            int result = 0;

            try
            {
                dbDataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)dbConnection);

                this.lastSqlExecuted = sql;
                // The target table name is the fixed text TableName. Repeated calls on one DataSet
                // add rows to that same table.
                result = dbDataAdapter.Fill(dataSet, startRecord, maxRecords, "TableName");
                this.lastSqlSucceded = sql;
            }
            catch (Exception ex)
            {

                this.lastSqlError = sql;
                throw ex;
            }

            return result;
        }

        public int Fill(DataSet dataSet, String tableName, String sql, int startRecord, int maxRecords)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(@" tableName cannot be null or empty " + tableName);
            }

            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(@" sql cannot be null or empty " + sql);
            }

            int result = 0;

            try
            {
                dbDataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)dbConnection);

                this.lastSqlExecuted = sql;
                result = dbDataAdapter.Fill(dataSet, startRecord, maxRecords, tableName);
                this.lastSqlSucceded = sql;
            }
            catch (Exception ex)
            {

                this.lastSqlError = sql;
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// A null dataTable is replaced by a new local table, but the caller's variable stays null.
        /// The rows are then kept only in that local table, and only the count comes back.
        /// </summary>
        public int Fill(DataTable dataTable, String sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(@"sql cannot be null or empty." + sql);
            }

            int result = 0;

            try
            {
                if (dataTable == null)
                {
                    dataTable = new DataTable();
                }

                dbDataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)dbConnection);

                this.lastSqlExecuted = sql;
                result = dbDataAdapter.Fill(dataTable);
                this.lastSqlSucceded = sql;
            }
            catch (Exception ex)
            {
                this.lastSqlError = sql;
                throw ex;
            }

            return result;
        }

        public int Fill(DataTable dataTable, String sql, int startRecord, int maxRecords)
        {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(@"sql cannot be null or empty." + sql);
            }

            int result = 0;

            try
            {
                dbDataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)dbConnection);

                this.lastSqlExecuted = sql;
                // The adapter's argument order here is start, max, then table, unlike the DataSet
                // overloads, which take the container first.
                result = dbDataAdapter.Fill(startRecord, maxRecords, dataTable);
                this.lastSqlSucceded = sql;
            }
            catch (Exception ex)
            {
                this.lastSqlError = sql;
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Returns 0 on failure. A query that returns no rows also gives 0, so the count alone does
        /// not tell the two apart.
        /// </summary>
        public int TryFill(DataSet dataSet, String sql)
        {
            try
            {
                return Fill(dataSet, sql);
            }
            catch (Exception ex)
            {

                return 0;
            }
        }

        public int TryFill(DataSet dataSet, String tableName, String sql)
        {
            try
            {
                return Fill(dataSet, tableName, sql);
            }
            catch (Exception ex)
            {

                return 0;
            }
        }

        public int TryFill(DataSet dataSet, String sql, int startRecord, int maxRecords)
        {
            try
            {
                return Fill(dataSet, sql, startRecord, maxRecords);
            }
            catch (Exception ex)
            {

                return 0;
            }
        }

        public int TryFill(DataSet dataSet, String tableName, String sql, int startRecord, int maxRecords)
        {
            try
            {
                return Fill(dataSet, tableName, sql, startRecord, maxRecords);
            }
            catch (Exception ex)
            {

                return 0;
            }
        }

        public int TryFill(DataTable dataTable, String sql)
        {

            try
            {
                return Fill(dataTable, sql);
            }
            catch (Exception)
            {

                return 0;
            }
        }

        public int TryFill(DataTable dataTable, String sql, int startRecord, int maxRecords)
        {
            try
            {
                return Fill(dataTable, sql, startRecord, maxRecords);
            }
            catch (Exception)
            {

                return 0;
            }
        }

        /// <summary>
        /// Default branch: predicts the next identity value as IDENT_CURRENT plus IDENT_INCR for
        /// the table. Example: current identity 41 with increment 1 gives 42. Access and Oracle
        /// throw NotImplementedException, and the other listed providers break out and return -1.
        /// </summary>
        public int GetNextIdentID(string tableName)
        {
            if (String.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(@" tableName cannot be null or empty " + tableName);
            }

            int result = -1;

            switch (_provider)
            {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OleDbAccess:

                    throw new NotImplementedException();

                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OleDbOracle:
                    
                    throw new NotImplementedException();

                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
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

                    break;

                //SqlServer
                default:

                    // Single quotes in the table name are doubled so it stays inside the string
                    // literals passed to the two identity functions.
                    string query = " select ident_current('" + tableName.Replace("'", "''") + "') + ident_incr ('" + tableName.Replace("'", "''") + "') ";
                    OleDbDataReader dataReader = null;

                    try
                    {
                        OleDbCommand dbCommand = new OleDbCommand(query, (OleDbConnection)dbConnection);

                        Open();

                        this.lastSqlExecuted = query;
                        dataReader = dbCommand.ExecuteReader();
                        this.lastSqlSucceded = query;

                        while (dataReader.Read())
                        {
                            // -1 is the fallback handed to ToInt32OrDefault for a value it cannot
                            // convert, such as the NULL that IDENT_CURRENT returns for an unknown
                            // table.
                            result = Core.ConvertType.ToInt32OrDefault(dataReader[0], -1);
                        }
                    }
                    catch (Exception ex)
                    {
                        this.lastSqlError = query;
                        throw ex;
                    }
                    finally
                    {
                        // The reader is closed before the connection in finally, whichever way the
                        // try block ends.
                        if (dataReader != null)
                        {
                            dataReader.Close();
                        }
                        Close();
                    }

                    return result;
            }
            return result;
        }

        public int TryGetNextIdentID(string tableName)
        {
            try
            {
                return GetNextIdentID(tableName);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns MAX(column)+1 from the first result row. The table and column names are placed
        /// into the SQL unquoted, so they reach the server exactly as written. On an empty table
        /// MAX yields NULL, which converts to -1 and is returned without the increment. Example:
        /// max 41 gives 42, an empty table gives -1, and a real maximum of -1 also returns -1.
        /// </summary>
        public int GetNextID(string tableName, string columnName)
        {
            if (String.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(@" tableName cannot be null or empty " + tableName);
            }

            if (String.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException(@" columnName cannot be null or empty " + columnName);
            }

            string query = "select max("+ columnName +") from " + tableName;
            int result = -1;
            OleDbDataReader dataReader = null;

            OleDbCommand dbCommand = new OleDbCommand(query, (OleDbConnection)dbConnection);

            try
            {
                Open();

                this.lastSqlExecuted = query;
                dataReader = dbCommand.ExecuteReader();
                this.lastSqlSucceded = query;

                while (dataReader.Read())
                {
                    result = Core.ConvertType.ToInt32OrDefault(dataReader[0], -1);

                    if (result != -1)
                    {
                        result++;
                    }

                    // break stops after the first row. An aggregate without GROUP BY returns
                    // exactly one row anyway.
                    break;
                }
            }
            catch (Exception ex)
            {
                this.lastSqlError = query;
                throw ex;
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
                Close();
            }

            

            return result;
        }

        public int TryGetNextID(string tableName, string columnName)
        {
            try
            {
                return GetNextID(tableName, columnName);
            }
            catch (Exception)
            {
                return 0;
            }
        }


        public int NewID(string table, string column)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Hides the base Dispose with new and forwards to it. A call through this type or through
        /// the base type reaches the same base code.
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
        /// Retorna se a base existe ou não
        /// </summary>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        public bool ExistsDatabase(string databaseName)
        {
            // For Access, databaseName is a file path. With an extension the file is checked
            // directly, and a missing folder throws DirectoryNotFoundException instead of
            // returning false. The default branch looks the name up in sys.databases. Oracle
            // throws NotImplementedException, and the other listed providers return false.
            if (String.IsNullOrEmpty(databaseName))
	        {
                throw new ArgumentNullException(@" databaseName cannot be null or empty." + databaseName);
	        }

            bool result = false;

            switch (_provider)
            {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OleDbAccess:
                    
                    bool exists = false;

                    if (Path.HasExtension(databaseName))
                    {
                        exists = ExistsDataBase(databaseName);
                    }
                    else
                    {
                        // A bare name is looked up in the process's working directory, first with
                        // .mdb and then with .accdb. Example: Shop with working directory C:\app
                        // checks C:\app\Shop.mdb, then C:\app\Shop.accdb. The same name can
                        // resolve differently depending on where the program was started.
                        String path = Directory.GetCurrentDirectory();
                        String pathName = path + "\\" + databaseName;

                        if (ExistsDataBase(pathName + ".mdb"))
                        {
                            exists = true;
                        }
                        else if (ExistsDataBase(pathName + ".accdb"))
                        {
                            exists = true;
                        }
                        else
                        {
                            exists = false;
                        }

                    }

                    return exists;

                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OleDbOracle:
                    
                    throw new NotImplementedException();

                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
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
                    
                    break;

                //SqlServer
                default:

                string query = "select * from sys.databases where name = '" + databaseName.Replace("'", "''") + "'";

                DataSet dataset = new DataSet();

                Fill(dataset, query);

                // Tables[0] exists because the adapter adds a table even when no database matches.
                // The row count makes the decision.
                DataTable dataTable = dataset.Tables[0];

                result = (dataTable.Rows.Count > 0);

                return result;
            }

            return result;
        }

        public bool TryExistsDatabase(string databaseName)
        {
            try 
	        {	        
		        return ExistsDatabase(databaseName);
	        }
	        catch (Exception)
	        {

                return false;
	        }
        }

        /// <summary>
        /// Checks a table in the connected database by passing _databaseName to
        /// ExistsDatabaseTable. For Access that is the connected file path. The empty-name checks
        /// happen inside ExistsDatabaseTable. Providers other than Access, Oracle and the default
        /// throw NotImplementedException.
        /// </summary>
        public bool ExistsTable(string tableName)
        {
            bool result = false;

            switch (_provider)
            {
                    
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OleDbAccess:
                    
                    result = ExistsDatabaseTable(this._databaseName, tableName);

                    break;
                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OleDbOracle:
                    
                    result = ExistsDatabaseTable(this._databaseName, tableName);

                    break;
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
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

                    throw new NotImplementedException();

                //SqlServer
                default:

                    result = ExistsDatabaseTable(this._databaseName, tableName);

                    break;
            }

            return result;
        }

        public bool TryExistsTable(string tableName)
        {
            try
            {
                return ExistsTable(tableName);
            }
            catch (Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// Retorna se a tabela do banco de dados existe ou não
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public bool ExistsDatabaseTable(string databaseName, string tableName)
        {
            // Access: confirms the file, then probes the table through ExistsTableDatabase on a
            // temporary connection to that file. A bare name resolves to .mdb before .accdb.
            // Oracle: only the connected database name is accepted, and dba_tables is searched
            // with table_name compared exactly as passed, whereas DatabaseTableExists upper-cases
            // it. The other listed providers return false.
            if (String.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException(@" databaseName cannot be null or empty." + databaseName);
            }

            if (String.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(@" tableName cannot be null or empty " + tableName);
            }

            bool result = false;

            string query = "";

            DataTable dataTable = new DataTable();

            switch (_provider)
            {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.OleDbAccess:

                    if (ExistsDatabase(databaseName))
                    {
                        if (Path.HasExtension(databaseName))
                        {
                            result = ExistsTableDatabase(databaseName, tableName);
                        }
                        else
                        {
                            String path = Directory.GetCurrentDirectory();
                            String pathName = path + "\\" + databaseName;

                            if (ExistsDataBase(pathName + ".mdb"))
                            {
                                result = ExistsTableDatabase(pathName + ".mdb", tableName);
                                
                            }
                            else if (ExistsDataBase(pathName + ".accdb"))
                            {
                                result = ExistsTableDatabase(pathName + ".accdb", tableName);
                            }
                        }

                    }
                    else
                    {
                        result = false;
                    }


                    return result;

                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OleDbOracle:
                    if (databaseName == this._databaseName)
                    {
                        query = "select * from dba_tables where table_name = '" + tableName.Replace("'", "''") + "'";

                        Fill(dataTable, query);

                        result = (dataTable.Rows.Count > 0);
                    }
                    else
                    {
                        throw new ArgumentException("Não foi possível encontra uma base de dados com o esse nome. " + databaseName);
                    }

                    return result;

                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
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

                    break;
    //Microsoft SQLServer
                default:

                    // The database is checked first, because naming a missing database in the
                    // three-part prefix would make the query fail instead of returning no rows.
                    if (!ExistsDatabase(databaseName)) { return false; }
                    // The database name is used twice: bracket-quoted as the prefix of sys.tables,
                    // and as a quoted literal matched against db.name. Example: Shop and Orders
                    // give select * from sys.databases db, [Shop].sys.tables tb where db.name =
                    // 'Shop' and tb.name = 'Orders'. sys.tables is not filtered by schema, so a
                    // table of that name in any schema matches.
                    query = " select * from sys.databases db, " + QuoteSqlServerName(databaseName) + ".sys.tables tb where db.name = '" + databaseName.Replace("'", "''") + "' and tb.name = '" + tableName.Replace("'", "''") + "'";
                      
                    dataTable = new DataTable();

                    Fill(dataTable, query);

                    bool ex = (dataTable.Rows.Count > 0);

                    return ex;
            }

            return result;
        }

        public bool TryExistsDatabaseTable(string databaseName, string tableName)
        {
            try
            {
                return ExistsDatabaseTable(databaseName, tableName);
            }
            catch (Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// A table check that also matches the schema. Oracle: only the connected database is
        /// accepted, and sys.all_tables is searched with table and owner upper-cased, so orders in
        /// schema app matches ORDERS owned by APP. Default: queries that database's
        /// INFORMATION_SCHEMA.TABLES by table name, catalog and schema, compared as given. Access
        /// throws, and the other listed providers return false.
        /// </summary>
        public bool DatabaseTableExists(string schemaName, string databaseName, string tableName)
        {
            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException(@"databaseName cannot be null or empty." + databaseName);
            }

            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(@"tableName cannot be null or empty." + tableName);
            }

            if (string.IsNullOrEmpty(schemaName))
            {
                throw new ArgumentNullException(@"schemaName cannot be null or empty." + schemaName);
            }

            bool result = false;

            StringBuilder sb = new StringBuilder();

            DataTable dataTable = new DataTable();

            try
            {
                switch (_provider)
                {
                    case DbConnectionProvider.Access:
                    case DbConnectionProvider.OleDbAccess:

                        throw new NotImplementedException();

                    case DbConnectionProvider.Oracle:
                    case DbConnectionProvider.OleDbOracle:
                        if (databaseName == this._databaseName)
                        {
                            sb.Append("select * from sys.all_tables where table_name='");
                            sb.Append(tableName.ToUpper().Replace("'", "''")).Append("'");
                            sb.Append(" and owner = '" + schemaName.ToUpper().Replace("'", "''") + "'");
                           
                            Fill(dataTable, sb.ToString());

                            result = (dataTable.Rows.Count > 0);
                        }
                        else
                        {
                            throw new ArgumentException("Não foi possível encontra uma base de dados com o esse nome. " + databaseName);
                        }

                        return result;

                    case DbConnectionProvider.MySql:
                    case DbConnectionProvider.Postgre:
                    case DbConnectionProvider.Interbase:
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

                        break;

                    //SqlServer
                    default:

                        sb.Append("select * from ").Append(QuoteSqlServerName(databaseName)).Append(".INFORMATION_SCHEMA.TABLES where TABLE_NAME='").Append(tableName.Replace("'", "''"));
                        sb.Append("' and TABLE_CATALOG='").Append(databaseName.Replace("'", "''")).Append("' and TABLE_SCHEMA='").Append(schemaName.Replace("'", "''")).Append("'");

                        Fill(dataTable, sb.ToString());

                        result = (dataTable.Rows.Count > 0);

                        return result;
                }

                return result;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public bool TryDatabaseTableExists(string schemaName, string databaseName, string tableName)
        {
            try
            {
                return DatabaseTableExists(schemaName,databaseName,tableName);
            }
            catch (Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// Runs a stored procedure by name with the given parameters and returns the
        /// ExecuteNonQuery count. It replaces the shared dbCommand with a new command, so anything
        /// previously set on DbCommand is lost. The raw connection is opened before the command is
        /// built and closed in finally, so it must be closed on entry or Open throws. Listed
        /// providers other than Access and Oracle skip everything and return 0.
        /// </summary>
        public int ExecuteFunction(string functionName, params ObjectParameter[] parameters)
        {
            if (string.IsNullOrEmpty(functionName))
            {
                throw new ArgumentNullException(@"functionName cannot be null or empty." + functionName);
            }

            int result = 0;

            switch (_provider)
            {
                case DbConnectionProvider.Access:
                case DbConnectionProvider.Oracle:
                case DbConnectionProvider.OleDbAccess:
                case DbConnectionProvider.OleDbOracle:

                    dbConnection.Open();

                    dbCommand = new OleDbCommand(functionName, (OleDbConnection)dbConnection);
                    dbCommand.CommandType = CommandType.StoredProcedure;

                    OleDbCommand cmd = (OleDbCommand)dbCommand;

                    if (parameters != null)
                    {
                        // Parameters are added only when the first element is non-null. A null
                        // placed later in the array still reaches the loop and throws when its
                        // Name is read.
                        if (parameters.Length > 0 && parameters[0] != null)
                        {
                            foreach (ObjectParameter paramData in parameters)
                            {
                                // Parameters are added by name and value. For a stored-procedure
                                // command, OLE DB binds parameters by position, so the array order
                                // must match the procedure's parameter order.
                                cmd.Parameters.Add(paramData.Name, paramData.Value);
                            }
                        }
                    }

                    try
                    {
                        result = cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        dbConnection.Close();
                    }

                    break;
                case DbConnectionProvider.MySql:
                case DbConnectionProvider.Postgre:
                case DbConnectionProvider.Interbase:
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

                    break;

                //SqlServer
                default:

                    dbConnection.Open();

                    dbCommand = new OleDbCommand(functionName, (OleDbConnection)dbConnection);
                    dbCommand.CommandType = CommandType.StoredProcedure;

                    cmd = (OleDbCommand)dbCommand;

                    if (parameters != null)
                    {
                        if (parameters.Length > 0 && parameters[0] != null)
                        {
                            foreach (ObjectParameter paramData in parameters)
                            {
                                // Same positional binding as the Access and Oracle branch. Here
                                // AddWithValue is used to add each name and value.
                                cmd.Parameters.AddWithValue(paramData.Name, paramData.Value);
                            }
                        }
                    }

                    try
                    {
                        result = cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        dbConnection.Close();
                    }

                    break;
            }

            return result;
        }

        public int TryExecuteFunction(string functionName, params ObjectParameter[] parameters)
        {
            try
            {
                return ExecuteFunction(functionName, parameters);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns a new command bound to the current connection. It is not stored in dbCommand, so
        /// the caller owns and disposes it.
        /// </summary>
        public DbCommand CreateDbCommand()
        {
            OleDbCommand command = new OleDbCommand();
            command.Connection = (OleDbConnection)dbConnection;
            
            return command;
        }

        public string GetStrDbValue(DbType dbType, object value)
        {
            return GetStrDbValue(dbType, value, false);
        }

        /// <summary>
        /// Formatting of a literal SQL value for the current provider is done by
        /// DBValue.StrDbValue. The two-argument overload passes isNullable as false.
        /// </summary>
        public string GetStrDbValue(DbType dbType, object value, bool isNullable)
        {
            return DBValue.StrDbValue(_provider, dbType, value, isNullable);
        }

        #endregion IBaseConnection Members

        #region Protected Methods

        /// <summary>
        /// Setup used by the constructors: stores the settings, then creates a new OleDbConnection
        /// from ConnectionString and a new command bound to it. The previous connection and command
        /// are replaced here without being closed or disposed.
        /// </summary>
        public void Init(string driver, string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            InitDbVars(driver, databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);

            dbConnection = new OleDbConnection(this.ConnectionString);

            dbCommand = new OleDbCommand();
            dbCommand.Connection = (OleDbConnection)dbConnection;
        }
        
        private void InitDbVars(string driver, string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            // InitIOSettings prepares _ioSettings, whose directory and overwrite flags
            // CreateDatabase and the backup and restore methods read. It runs first, so the flags
            // are ready even for the constructor that adopts an existing connection.
            InitIOSettings();

            // The driver text is the only input that decides _provider, and every later switch
            // depends on this result.
            _provider = DataFactory.CreateDbConnectionProvider(driver);
            _serverName = databaseServerName;
            _databaseName = databaseName;
            _userName = databaseUserName;
            _userPassword = databaseUserPassword;
            _serverPort = databasePort;
        }

        /// <summary>
        /// Inicializa variáveis da conexão
        /// </summary>
        /// <param name="databaseServerName"></param>
        /// <param name="databaseName"></param>
        /// <param name="databaseUserName"></param>
        /// <param name="databaseUserPassword"></param>
        public void Init(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            // Re-initialises with new settings while keeping the provider, by passing the enum
            // member's name back through DataFactory.CreateDbConnectionProvider. A new connection
            // and command then replace the current ones, as in the six-argument Init.
            InitDbVars(_provider.ToString(), databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);

            dbConnection = new OleDbConnection(this.ConnectionString);

            dbCommand = new OleDbCommand();
            dbCommand.Connection = (OleDbConnection)dbConnection;
        }

        #endregion Protected Methods

        #endregion Methods

    }
}
