/*
 * Wraps a SQL Server connection for the shared base connection type. Every constructor goes
 * through Init, which stores server, database, user, password and port and then builds a
 * SqlConnection from the ConnectionString property, plus a SqlCommand bound to it. Most public
 * operations come in pairs: the plain method checks its arguments and throws, and the Try variant
 * catches everything and returns 0, false or null. Query, backup, restore and ID helpers build
 * T-SQL text, escape literals and bracket identifiers with the private quoting helpers, and record
 * that text in lastSqlExecuted, lastSqlSucceded or lastSqlError as they run. Several helpers open
 * the shared dbConnection themselves and close it when done, so callers should not expect it to
 * stay open across calls.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data.Objects;

namespace Draberix.Framework.Data
{
    /// <summary>
    /// Implements IBaseConnection for SQL Server on top of BaseConnection. The inherited members
    /// supply dbConnection, dbCommand, commandTimeout, the last-SQL fields, _ioSettings and the
    /// Open, Close and ExecuteNonQuery calls used throughout.
    /// </summary>
    [Serializable]
    public class SqlServerBaseConnection : BaseConnection, IBaseConnection, IDisposable
    {
        //
        // Constants
        //

        private const DbConnectionProvider DRIVER = DbConnectionProvider.SqlServer;
        /// <summary>
        /// Each Fill overload replaces this with a new adapter for its own query, so it only holds
        /// the adapter of the most recent Fill.
        /// </summary>
        private SqlDataAdapter dbDataAdapter;

        //
        // Private Vars
        //
        private string _databaseName;
        /// <summary>
        /// These settings, together with _databaseName, are written only by InitDbVars and have
        /// getters only. New values therefore mean a new instance or a new Init call, which also
        /// rebuilds the connection.
        /// </summary>
        private string _userName;
        private string _serverName;
        private string _userPassword;
        private string _serverPort;

        //
        // Constructors
        //

        public SqlServerBaseConnection(DbConnection dbConnection)
        {
            // Init first builds its own SqlConnection from empty settings. The following lines
            // swap in the given connection, so the name, user and port properties remain empty
            // strings for this instance.
            Init("", "", "", "", "");
            this.dbConnection = dbConnection;
            // The command is recreated because the one Init made is bound to the connection that
            // was just replaced.
            dbCommand = new SqlCommand();
            dbCommand.Connection = dbConnection;

        }

        public SqlServerBaseConnection()
        {
            Init("","","","","");
        }

        /// <summary>
        /// Each shorter overload fills the remaining settings with empty strings rather than null.
        /// That keeps the StartsWith and IsNullOrEmpty checks in ConnectionString working on real
        /// strings.
        /// </summary>
        public SqlServerBaseConnection(string databaseServerName)
        {
            Init(databaseServerName, "", "", "", "");
        }

        public SqlServerBaseConnection(string databaseServerName, string databaseName)
        {
            Init(databaseServerName, databaseName, "", "", "");
        }

        public SqlServerBaseConnection(string databaseServerName, string databaseName, string databaseUserName)
        {
            Init(databaseServerName, databaseName, databaseUserName, "", "");
        }

        public SqlServerBaseConnection(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword)
        {
            Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, "");
        }

        public SqlServerBaseConnection(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
        }


        //
        // Propertys
        //

        public string DatabaseName
        {
            get { return _databaseName;}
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
        /// Returns the same provider value as the DRIVER constant, whatever connection object has
        /// been assigned.
        /// </summary>
        public DbConnectionProvider Provider
        {
            get { return DbConnectionProvider.SqlServer; }
        }

        /// <summary>
        /// Setting this does not rebind dbCommand, which keeps pointing at the previous connection
        /// until DbCommand is set as well.
        /// </summary>
        public DbConnection DbConnection
        {
            get { return dbConnection; }
            set { dbConnection = value; }
        }

        public DbCommand DbCommand
        {
            get { return dbCommand; }
            set { dbCommand = value; }
        }

        /// <summary>
        /// The helpers write the SQL text here only after the command has run without throwing.
        /// </summary>
        public string LastSqlSucceded
        {
            get { return lastSqlSucceded; }
            set { lastSqlSucceded = value; }
        }

        /// <summary>
        /// The helpers set this right before or right after starting a command, so it holds the
        /// most recent text whether or not that text succeeded.
        /// </summary>
        public string LastSqlExecuted
        {
            get { return lastSqlExecuted; }
            set { lastSqlExecuted = value; }
        }

        /// <summary>
        /// The helpers write the failing SQL text here in their catch blocks, just before
        /// rethrowing.
        /// </summary>
        public string LastSqlError
        {
            get { return lastSqlError; }
            set { lastSqlError = value; }
        }

        /// <summary>
        /// Applied to the SelectCommand of every Fill adapter. The connection string keeps its own
        /// fixed Connect Timeout of 10.
        /// </summary>
        public int CommandTimeout
        {
            get { return commandTimeout; }
            set { commandTimeout = value; }
        }

        public bool CanExecWindowsFormEvents
        {
            get { return canExecWindowsFormEvents; }
            set { canExecWindowsFormEvents = value; }
        }

        public string ConnectionString
        {
            get
            {
                // A server name with the prefix "[WA]", compared case-insensitively, selects
                // integrated authentication. For example, "[WA]srv01" becomes
                // "Server=srv01;Database=Loja;Trusted_Connection=Yes;", and the user and password
                // are ignored.
                if (ServerName.StartsWith("[WA]", StringComparison.InvariantCultureIgnoreCase))
                {
                    string strServerName = ServerName.Remove(0, 4);
                    return string.Format("Server={0};Database={1};Trusted_Connection=Yes;", strServerName, DatabaseName);
                }
                else
                {
                    // Otherwise this builds a SQL-authentication string. A non-empty port is
                    // joined to the server with a comma, so ServerName "db1" and ServerPort "1433"
                    // give "data source=db1,1433", while an empty port leaves just "db1".
                    return string.Format("packet size=4096; user id={0}; password={1}; data source={2}; persist security info=false; initial catalog={3};Connect Timeout=10", UserName, UserPassword, string.IsNullOrEmpty(ServerPort) ? ServerName : ServerName + "," + ServerPort, DatabaseName, commandTimeout);
                }
            }
        }

        #region Métodos Privados
        /// <summary>
        /// Escapa aspas simples de um valor usado dentro de um literal SQL
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' literal; for example,
            // O'Brien becomes O''Brien. A null value is returned as null, and string concatenation
            // then treats it as empty text.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Delimita um identificador SQL Server de uma parte (banco, schema, coluna)
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            // Wraps a single name in brackets and doubles any closing bracket inside it. For
            // example, a]b becomes [a]]b]. A null name throws a NullReferenceException here.
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Delimita cada parte de um identificador SQL Server composto (ex: schema.tabela)
        /// </summary>
        private static string QuoteMultipartIdentifier(string name)
        {
            // Splits on every dot and brackets each part, so "dbo.Orders" becomes
            // "[dbo].[Orders]". A dot inside an already bracketed part is still treated as a
            // separator.
            string[] parts = name.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i].Trim();
                // Empty parts stay empty, so "db..tbl" becomes "[db]..[tbl]" and keeps the
                // default-schema form.
                if (part.Length == 0)
                {
                    parts[i] = part;
                    continue;
                }
                // Brackets that are already present are stripped and their "]]" undoubled before
                // quoting again. This way "[dbo].[Orders]" comes out unchanged instead of
                // double-wrapped.
                if (part.Length >= 2 && part.StartsWith("[") && part.EndsWith("]"))
                {
                    part = part.Substring(1, part.Length - 2).Replace("]]", "]");
                }
                parts[i] = QuoteIdentifier(part);
            }
            return string.Join(".", parts);
        }

        /// <summary>
        /// Busca o diretorio do BackUp do servidor SQLServer
        /// </summary>
        /// <returns></returns>
        private string GetDiretoryServer()
        {
            // busca o diretoria do servidor atual
            string sql = "SELECT top (1) physical_name FROM sys.master_files order by file_id ";
            // Takes the physical path of the first file in sys.master_files, ordered by file_id.
            // The restore code uses that file's folder as the place for new data and log files.
            string fileName = "";
            SqlCommand cmd = new SqlCommand(sql, (SqlConnection)dbConnection);
            // Opens the connection only if it is closed, but closes it at the end either way, so a
            // connection the caller had open is left closed.
            if (dbConnection.State == ConnectionState.Closed)
            {
                dbConnection.Open();
            }
            SqlDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                fileName = dr.GetString(0);
            }

            // Keeps only the folder; for example, "C:\Data\master.mdf" gives "C:\Data".
            fileName = Path.GetDirectoryName(fileName); // retorna apenas o diretorio

            dbConnection.Close();
            return fileName;
        }

        /// <summary>
        /// Busca o valor do servidor sql com base no diretorio do arquivo bkp
        /// </summary>
        /// <param name="diretorySQLServer">Diretorio do backup</param>
        /// <returns></returns>
        private string GetNameDataServerBkp(string diretorySQLServer)
        {
            // busca o diretoria do servidor atual
            string sql = "RESTORE FILELISTONLY from disk = '" + EscapeLiteral(diretorySQLServer) + "' with file  = 1 ";
            // RESTORE FILELISTONLY lists the files in the backup set, and its first column is the
            // logical file name. Only the first row is read, and the restore methods append "_log
            // " to that name for the log file's MOVE clause.
            string fileName = "";
            SqlCommand cmd = new SqlCommand(sql, (SqlConnection)dbConnection);
            try
            {
                if (dbConnection.State == ConnectionState.Closed)
                {
                    dbConnection.Open();
                }
                SqlDataReader dr = cmd.ExecuteReader();
                lastSqlExecuted = sql;
                dr.Read();
                lastSqlSucceded = sql;
                // If the backup lists no files, Read returns false and GetString throws. The catch
                // below then records the SQL in lastSqlError and rethrows.
                fileName = dr.GetString(0).ToString();
                dbConnection.Close();
            }
            catch (Exception ex)
            {
                lastSqlError = sql;
                throw ex;
            }
            return fileName;
        }
        
        #endregion Métodos Privados

        #region Métodos em Backup SQL Server ... (métodos em desenvolvimento 22/06/2016)

            // ------------------------------------------------------------------
            //  Backup
            // ------------------------------------------------------------------

        private int BackupDatabaseFactory(string toFilePathName, bool overwrite)
        {
            // Builds and runs a BACKUP DATABASE for the database given at construction.
            int result = 0;
            // Overwrite true pairs FORMAT with INIT so the target media is rewritten; false pairs
            // NOFORMAT with NOINIT so the backup set is appended. For example, database Loja, path
            // "D:\bk\loja.bak" and overwrite true give "backup database [Loja] to disk =
            // 'D:\bk\loja.bak' with format, init, skip, norewind, nounload, no_compression,
            // stats=10".
            string strCommandInit = overwrite ? "init" : "noinit";
            string strCommandFormat = "";
            try
            {
                if (strCommandInit == "init")
                    strCommandFormat = "format";
                else
                    strCommandFormat = "noformat";

                StringBuilder strBuilder = new StringBuilder();
                strBuilder.Append("backup database ").Append(QuoteIdentifier(_databaseName)).Append(" ");
                strBuilder.Append("to disk = '").Append(EscapeLiteral(toFilePathName)).Append("' with ").Append(strCommandFormat).Append(", ");
                strBuilder.Append(strCommandInit).Append(", skip, norewind, nounload, no_compression, stats=10");
                result = ExecuteNonQuery(strBuilder.ToString());

                // SqlCommand reports -1 for statements that affect no rows, such as BACKUP or
                // CREATE. The value is mapped to 1 so success is positive and stays distinct from
                // the 0 the Try variants return on failure.
                if (result == -1)
                {
                    result = 1;
                }

                return result;
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads the server clock with GETDATE(). The base Open and Close are used, and Close runs
        /// in the finally block even when the query throws.
        /// </summary>
        public DateTime GetDateTimeServer()
        {
            string strSql = "SELECT GETDATE() AS DATA";
            SqlCommand cmd = new SqlCommand( strSql, (SqlConnection)this.dbConnection);
            SqlDataReader dr = null;
            // The local clock is returned only when the query yields no rows; errors are rethrown.
            DateTime result = DateTime.Now;

            try
            {
                Open();
                lastSqlExecuted = strSql;
                dr = cmd.ExecuteReader();
                lastSqlSucceded = strSql;
                if (dr.HasRows)
                {
                    dr.Read();
                    result = dr.GetDateTime(0);
                }
            }
            catch (Exception ex)
            {
                lastSqlError = strSql;
                throw ex;
            }
            finally
            {
                Close();
            }
            return result;
        }

        /// <summary>
        /// Falls back to the local clock on any failure, so callers cannot tell from the value
        /// whether the server was reached.
        /// </summary>
        public DateTime TryGetDateTimeServer()
        {
            try
            {
                return GetDateTimeServer();
            }
            catch { return DateTime.Now; }
        }

        public int CreateDatabase(string databaseName)
        {
            if (string.IsNullOrEmpty(databaseName)) { throw new ArgumentNullException("databaseName cannot be null or empty." + databaseName); }

            int result;
            // The name is bracket-quoted as one identifier, so "Loja 2" gives "create database
            // [Loja 2]".
            string strSql = "create database " + QuoteIdentifier(databaseName);
            
            try {

                result = ExecuteNonQuery(strSql);

                if (result == -1) {
                    result = 1;
                }

                return result;
            } catch (Exception ex){
                throw ex;
            }

        }

        /// <summary>
        /// Returns 0 on any failure, including an empty name, and 1 or the base row count on
        /// success.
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

        public int CreateView(string name, string query)
        {
            if (string.IsNullOrEmpty(name)) { throw new ArgumentNullException("name cannot be null or empty." + name); }
            if (string.IsNullOrEmpty(query)) { throw new ArgumentNullException("query cannot be null or empty." + query); }

            int result;
            // The name is quoted part by part and the query is appended verbatim; for example,
            // "dbo.vClientes" gives "create view [dbo].[vClientes] as <query>". The base result is
            // returned without the -1 to 1 mapping used by CreateDatabase.
            string strSql = "create view " + QuoteMultipartIdentifier(name) + " as " + query;

            try {
                result = ExecuteNonQuery(strSql);

                return result;
            } catch (Exception ex){
                throw ex;
            }

        }

        /// <summary>
        /// Returns 0 on any failure. A success can also report 0 or -1, because CreateView passes
        /// the base result through unchanged.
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

        public int CreateSchema(string name)
        {
            int result = 0;
            if (string.IsNullOrEmpty(name)) { throw new ArgumentNullException("name cannot be null or empty." + name); }

            // Uses single-part quoting, so "a.b" becomes one schema named [a.b], not a dotted
            // name.
            string strSql = "create schema " + QuoteIdentifier(name);

            try
            {

                result = ExecuteNonQuery(strSql);

                if (result == -1) {
                    result = 1;
                }

                return result;

            } catch (Exception ex){
                throw ex;
            }

        }

        public int TryCreateSchema(string name)
        {
            try {
                return CreateSchema(name);
            } catch {
                return 0;
            }
        }
      

        /// <summary>
        /// Delegates to the base Open; GetDateTimeServer, GetNextIdentID, GetNextID and NewID call
        /// this before running their readers.
        /// </summary>
        public void Open()
        {
            base.Open();
        }

        /// <summary>
        /// Delegates to the base Close; the reader helpers call it in their finally blocks.
        /// </summary>
        public void Close()
        {
            base.Close();
        }

        public int ExecuteNonQuery(string cmdText)
        {
            // Rejects empty text before the base runs anything, so TryExecuteNonQuery returns 0
            // for it.
            if (string.IsNullOrEmpty(cmdText)) { throw new ArgumentNullException("cmdText cannot be null or empty." + cmdText); }
            return base.ExecuteNonQuery(cmdText);
        }

        public int TryExecuteNonQuery(string cmdText)
        {
            try {
                return ExecuteNonQuery(cmdText);
            } catch {
                return 0;
            }
        }



        /// <summary>
        /// The class and new() constraints let the base create one T per row. The query text is
        /// recorded as executed before the call, as succeeded after it, and as the error text if it
        /// throws; the bare throw keeps the original exception.
        /// </summary>
        public List<T> GetListData<T>(string queryText) where T : class, new()
        {
            if (string.IsNullOrEmpty(queryText)) { throw new ArgumentNullException("queryText cannot be null or empty." + queryText); }

            List<T> result = null;
            
            try {

                lastSqlExecuted = queryText;
                result = base.GetListData<T>(queryText);
                lastSqlSucceded = queryText;

            } catch {
                lastSqlError = queryText;
                throw;
            }
            return result;
        }

        /// <summary>
        /// Returns null on failure, not an empty list, so callers must check for null.
        /// </summary>
        public List<T> TryGetListData<T>(string queryText) where T : class, new()
        {
            List<T> result = null;
            try {
                return GetListData<T>(queryText);
            } catch {
                return result;
            }
        }

        /// <summary>
        /// Realiza o backup do banco de dados 
        /// </summary>
        /// <param name="toFilePathName">Caminho a ser gravado o backup</param>
        /// <returns></returns>
        public int BackupDatabase(string toFilePathName)
        {
            if (string.IsNullOrEmpty(toFilePathName)) { throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName); }

            // Takes the overwrite flag from _ioSettings; the next overload also takes the
            // directory-creation flag from there, so this call follows both settings.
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
            if (string.IsNullOrEmpty(toFilePathName)) { throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName); }

            // Fills in directory creation from _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST.
            return BackupDatabase(toFilePathName, overwrite, _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST);

        }

        public int TryBackupDatabase(string toFilePathName, bool overwrite)
        {
            try {
                return BackupDatabase(toFilePathName, overwrite);
            } catch {
                return 0;
            }
        }

        /// <summary>
        /// Directory.Exists and CreateDirectory act on the machine running this code, while BACKUP
        /// writes the file on the SQL Server machine. The checks therefore match the server only
        /// when both see the same path.
        /// </summary>
        public int BackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
        {
            if (string.IsNullOrEmpty(toFilePathName)) { throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName); }

            int result;

            // For example, "D:\bk\loja.bak" gives "D:\bk". A bare file name gives an empty
            // directory, which does not exist and falls into the creation branch.
            string destinyDirectory = Path.GetDirectoryName(toFilePathName);

            if (Directory.Exists(destinyDirectory)) {

                result = BackupDatabaseFactory(toFilePathName, overwrite);

            } else {

                // With creation disabled, a missing folder is reported as a FileNotFoundException.
                if (createDestDirectoryPath == false)
                    throw new FileNotFoundException(" Caminho de destino não encontrado! ");

                string directory = Path.GetDirectoryName(toFilePathName);
                DirectoryInfo d = Directory.CreateDirectory(directory);

                // Checks the DirectoryInfo that CreateDirectory returned before running the
                // backup.
                if (!d.Exists)
                    throw new ArgumentException(" Caminho de destino não encontrado! " + d.ToString());

                result = BackupDatabaseFactory(toFilePathName, overwrite);

            }

            return result;
        }

        public int TryBackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
        {
            try {
                return BackupDatabase(toFilePathName, overwrite, createDestDirectoryPath);
            } catch {
                return 0;
            }
        }
        #endregion Backup SQL Server 

        #region Métodos em Alteração SQLServer (métodos em desenvolvimento 22/06/2016)

        // ------------------------------------------------------------------
        //  Alteração de dados/estrutura 
        // ------------------------------------------------------------------


        public int RestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName)
        {
            if (string.IsNullOrEmpty(fromFilePathName)) {  throw new ArgumentNullException(" fromFilePathName cannot be null or empty " + fromFilePathName); }
            if (string.IsNullOrEmpty(toFilePathOrDatabaseName)) {  throw new ArgumentNullException(" toFilePathOrDatabaseName cannot be null or empty " + toFilePathOrDatabaseName); }

            // The settings flag is a bool, so this calls the (string, string, bool) overload. In
            // that overload the second argument is treated as a database name, not a file path.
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
        /// Realiza restore na base de dados adotando um novo caminho e/ou um novo tipo física
        /// </summary>
        /// <param name="fromFilePathName">Caminho do backup</param>
        /// <param name="toFilePath">Caminho e nome do arquivo a ser restaurado</param>
        /// <param name="databaseName">Nome da nova tabela</param>
        /// <returns></returns>
        public int RestoreDatabase(string fromFilePathName, string toFilePath, string databaseName)
        {
            // --------------------------------------------------
            // Neste método iremos "empacotar" o bd de um local em outro, no
            // mesmo servidor sql "atual" para mudar de tipo de sql, (ex: de
            // 2008 para 2012) valor para futuras atualizações no sistema, assim
            // trocamente o servidor ya aplicação gerenciará os mesmo scripts,
            // dlls etc ...
            // *************
            // Pode ser utilizar para migrar el sql de 64 p 32
            // *************
            // --------------------------------------------------
            // Param fromFilePathName : Carregar a pasta/Arquivo de Backup do servidor sql atual
            // Param toFilePath : path e o nome do arquivo a ser restaurado no
            // servidor sql "Novo"
            // Param databaseNome : Nome do banco de dados a ser restaurado no servidor sql "Novo"
            // ---------------------------------------------------
            int result = 0;
            if (string.IsNullOrEmpty(fromFilePathName)) {  throw new ArgumentNullException("fromFilePathName cannot be null or empty." + fromFilePathName); }
            if (string.IsNullOrEmpty(toFilePath)) {  throw new ArgumentNullException("toFilePath cannot be null or empty." + toFilePath); }
            if (string.IsNullOrEmpty(databaseName)) {  throw new ArgumentNullException("databaseName cannot be null or empty." + databaseName); }

            string strSql = "";
            string nameDataServerBkp = "";
            // The checks run in a fixed order: backup folder, backup file, then destination
            // folder. Each failure throws its own exception type, so no SQL runs unless the backup
            // file is found.
            if (Directory.Exists(Path.GetDirectoryName(fromFilePathName)))
            {
                if (File.Exists(fromFilePathName))
                {
                    // When the destination folder exists, toFilePath is the exact data file and
                    // the log goes beside it. For example, "E:\sql\Nova.mdf" gives E:\sql\Nova.mdf
                    // and E:\sql\Nova.ldf.
                    if (Directory.Exists(Path.GetDirectoryName(toFilePath)))
                    {
                        // Verifica se a extenção do arquivo que irar restaurar é valida
                        if (Path.GetExtension(toFilePath).Equals(".mdf"))
                        {
                            // Verifica se òa base de dasos já existe no destino
                            if (ExistsDatabase(databaseName))
                            {
                                throw new ArgumentException("Base de dados já existente!");
                            }
                            // The logical name from the backup feeds both MOVE clauses, so the
                            // restore moves the files the backup recorded under that name.
                            nameDataServerBkp = GetNameDataServerBkp(fromFilePathName);
                            strSql = "restore database " + QuoteIdentifier(databaseName) + " from disk = '" + EscapeLiteral(fromFilePathName) +
                                    "' with recovery,move '" + EscapeLiteral(nameDataServerBkp) + "' to '" + EscapeLiteral(toFilePath) + "'," +
                                    " move '" + EscapeLiteral(nameDataServerBkp) + "_log ' to '" + EscapeLiteral(Path.ChangeExtension(toFilePath, ".ldf")) + "'";

                            result = base.ExecuteNonQuery(strSql);
                        }
                        else
                        {
                            throw new ArgumentException("Arquivo de destino não é de extensão .mdf!");
                        }
                   }
                    else
                    {
                        // In this branch the folder is created first, and the database-exists
                        // check comes before the extension check. File names come from
                        // databaseName rather than from toFilePath, so "E:\novo\x.mdf" with name
                        // Nova gives E:\novo\Nova.mdf and E:\novo\Nova.ldf.
                        if (_ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST)
                        {
                            // Cria diretorio não exitente
                            string directory = Path.GetDirectoryName(toFilePath);
                            DirectoryInfo d = Directory.CreateDirectory(directory);
                            // Verifica se foi criado o diretorio
                            if (!d.Exists)
                            {
                                throw new ArgumentException("Caminho de destino não encontrado!");
                            }

                            // Verifica se òa base de dasos já existe no destino
                            if (ExistsDatabase(databaseName))
                            {
                                throw new ArgumentException("Base de dados já existente!");
                            }
                            // Verifica se a extenção do arquivo que irar restaurar é valida
                            if (Path.GetExtension(toFilePath).Equals(".mdf"))
                            {

                                //Nome de banco do backup
                                nameDataServerBkp = GetNameDataServerBkp(fromFilePathName);
                                strSql = "restore database " + QuoteIdentifier(databaseName) + " from disk = '" + EscapeLiteral(fromFilePathName) +
                                        "' with recovery,move '" + EscapeLiteral(nameDataServerBkp) + "' to '" + EscapeLiteral(directory) + "\\" + EscapeLiteral(databaseName) + ".mdf'," +
                                        " move '" + EscapeLiteral(nameDataServerBkp) + "_log ' to '" + EscapeLiteral(directory) + "\\" + EscapeLiteral(databaseName) + ".ldf'";

                                result = base.ExecuteNonQuery(strSql);
                            }
                            else
                            {
                                throw new ArgumentException("Arquivo de destino não é de extensão .mdf!");
                            }
                        }
                        else
                        {
                            throw new ArgumentException("Caminho de destino não encontrado!");
                        }
                   }
                }
                else
                {
                    throw new FileNotFoundException("Não é possível localizar o arquivo de backup!");
                }
            }
            else
            {
                throw new DirectoryNotFoundException("Não é possível localizar o diretório!");
            }
            // Maps the -1 a RESTORE reports to 1, as the other DDL helpers do.
            if (result == -1)
            {
                result = 1;
            }

            return result;
        }

        public int TryRestoreDatabase(string fromFilePathName, string toFilePath, string databaseName)
        {
            try {
                return RestoreDatabase(fromFilePathName, toFilePath, databaseName);
            } catch {
                return 0;
            }
        }


        /// <summary>
        /// The second argument is used as a database name. Existing databases follow the overwrite
        /// flag, and new ones are placed in the server's default data folder.
        /// </summary>
        public int RestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName, bool overwrite)
        {
            int result = 0;
            if (string.IsNullOrEmpty(fromFilePathName)) { throw new ArgumentNullException(" fromFilePathName cannot be null or empty " + fromFilePathName); }
            if (string.IsNullOrEmpty(toFilePathOrDatabaseName)) { throw new ArgumentNullException(" toFilePathOrDatabaseName cannot be null or empty " + toFilePathOrDatabaseName); }
            if (Directory.Exists(Path.GetDirectoryName(fromFilePathName)))
            {
                if (File.Exists(fromFilePathName))
                {
                    if(ExistsDatabase(toFilePathOrDatabaseName))
                    {
                        // Overwrite uses WITH REPLACE and gives no MOVE clauses, so the file
                        // locations come from the backup or the existing database.
                        if(overwrite)
                        {
                            string strSql = "restore database "+ QuoteIdentifier(toFilePathOrDatabaseName)+" from disk = '"+EscapeLiteral(fromFilePathName)+"' with replace";

                            result = base.ExecuteNonQuery(strSql);
                        }
                        else
                        {
                             throw new ArgumentException("Arquivo já existe e não pode ser sobrescrito.", "overwrite");
                        }
                    }
                    else
                    {
                        // GetDiretoryServer closes the connection; GetNameDataServerBkp opens it
                        // again if needed. For example, server folder "C:\Data" and name Loja
                        // place the files at C:\Data\Loja.mdf and C:\Data\Loja.ldf.
                        string diretoryServer = GetDiretoryServer() + "\\";
                        string nameDataServerBkp = GetNameDataServerBkp(fromFilePathName);
                        string strSql = "restore database " + QuoteIdentifier(toFilePathOrDatabaseName) + " from disk = '" + EscapeLiteral(fromFilePathName) +
                                "' with recovery,move '" + EscapeLiteral(nameDataServerBkp) + "' to '" + EscapeLiteral(diretoryServer + toFilePathOrDatabaseName) + ".mdf'," +
                                " move '" + EscapeLiteral(nameDataServerBkp) + "_log ' to '" + EscapeLiteral(diretoryServer + toFilePathOrDatabaseName) + ".ldf'";

                        result = base.ExecuteNonQuery(strSql);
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
            if (result == -1)
            {
                result = 1;
            }

            return result;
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
        #endregion
      

        #region Métodos em Consulta SQLServer (métodos em desenvolvimento 22/06/2016)
        //
        // Dataset
        //

        // Dataset
        public DataSet GetDataSet(string sql)
        {
            // Builds a new DataSet on every call. Fill errors propagate from here, and the Try
            // variants turn them into null.
            DataSet myDataSet = new DataSet();
            Fill(myDataSet, sql);
            return myDataSet;
        }

        public DataSet GetDataSet(string tableName, string sql)
        {
            DataSet myDataSet = new DataSet();
            Fill(myDataSet, tableName, sql);
            return myDataSet;
        }

        public DataSet GetDataSet(string sql, int startRecord, int maxRecords)
        {
            DataSet myDataSet = new DataSet();
            Fill(myDataSet, sql, startRecord, maxRecords);
            return myDataSet;
        }

        public DataSet GetDataSet(string tableName, string sql, int startRecord, int maxRecords)
        {
            DataSet myDataSet = new DataSet();
            Fill(myDataSet, tableName, sql, startRecord, maxRecords);
            return myDataSet;
        }

        //
        // DataTable
        //

        // DataTable
        public DataTable GetDataTable(string sql)
        {
            DataTable myDataTable = new DataTable();
            Fill(myDataTable, sql);
            return myDataTable;
        }

        public DataTable GetDataTable(string sql, int startRecord, int maxRecords)
        {
            DataTable myDataTable = new DataTable();
            Fill(myDataTable, sql, startRecord, maxRecords);
            return myDataTable;
        }

        /// <summary>
        /// Each of these wrappers returns null on any failure, including an empty SQL text or table
        /// name.
        /// </summary>
        public DataSet TryGetDataSet(string sql)
        {
            try { return GetDataSet(sql); } catch { return null; }
        }

        public DataSet TryGetDataSet(string tableName, string sql)
        {
            try { return GetDataSet(tableName, sql); } catch { return null; }
        }

        public DataSet TryGetDataSet(string sql, int startRecord, int maxRecords)
        {
            try { return GetDataSet(sql, startRecord, maxRecords); } catch { return null; }
        }

        public DataSet TryGetDataSet(string tableName, string sql, int startRecord, int maxRecords)
        {
            try { return GetDataSet(tableName, sql, startRecord, maxRecords); }  catch { return null; }
        }

        public DataTable TryGetDataTable(string sql)
        {
            try { return GetDataTable(sql); } catch { return null; }
        }

        public DataTable TryGetDataTable(string sql, int startRecord, int maxRecords)
        {
            try { return GetDataTable(sql, startRecord, maxRecords); } catch { return null; }
        }

        //
        // Fill
        //

        public int Fill(DataSet dataSet, string sql)
        {
            // SqlDataAdapter.Fill opens a closed connection and closes it again afterwards, so the
            // connection ends in the state it was found. The return value is the number of rows
            // added.
            if (string.IsNullOrEmpty(sql)) { throw new ArgumentNullException(" sql cannot be null or empty " + sql); }
            int result = 0;
            try {
                this.dbDataAdapter = new SqlDataAdapter( sql, (SqlConnection) this.dbConnection);
                this.lastSqlExecuted = sql;
                this.dbDataAdapter.SelectCommand.CommandTimeout = this.commandTimeout;
                result = this.dbDataAdapter.Fill(dataSet);
                this.lastSqlSucceded = sql;
            }
            catch (Exception ex)
            {
                this.lastSqlError = sql;
                throw ex;
            }
            return result;
        }

        public int Fill(DataSet dataSet, string tableName, string sql)
        {
            if (string.IsNullOrEmpty(tableName)) { throw new ArgumentNullException(" tableName cannot be null or empty " + tableName); }
            if (string.IsNullOrEmpty(sql)) { throw new ArgumentNullException(" sql cannot be null or empty " + sql); }

            int result = 0;
            try
            {
                this.dbDataAdapter = new SqlDataAdapter(sql, (SqlConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                this.dbDataAdapter.SelectCommand.CommandTimeout = this.commandTimeout;
                result = this.dbDataAdapter.Fill(dataSet, tableName);
                this.lastSqlSucceded = sql;
            }
            catch (Exception ex)
            {
                this.lastSqlError = sql;
                throw ex;
            }
            return result;
        }

        public int Fill(DataSet dataSet, string sql, int startRecord, int maxRecords)
        {
            if (string.IsNullOrEmpty(sql)) { throw new ArgumentNullException(" sql cannot be null or empty " + sql); }
            int result = 0;
            try
            {
                this.dbDataAdapter = new SqlDataAdapter(sql, (SqlConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                this.dbDataAdapter.SelectCommand.CommandTimeout = this.commandTimeout;
                // Without a table name, the source table name "TableName" is used for the rows
                // added. For example, startRecord 20 and maxRecords 10 skip the first 20 rows and
                // add at most the next 10.
                result = this.dbDataAdapter.Fill(dataSet, startRecord, maxRecords, "TableName");
                this.lastSqlSucceded = sql;
            }
            catch (Exception ex)
            {
                this.lastSqlError = sql;
                throw ex;
            }
            return result;
        }

        public int Fill(DataSet dataSet, string tableName, string sql, int startRecord, int maxRecords)
        {
            if (string.IsNullOrEmpty(tableName)) { throw new ArgumentNullException(" tableName cannot be null or empty " + tableName); }
            if (string.IsNullOrEmpty(sql)) { throw new ArgumentNullException(" sql cannot be null or empty " + sql); }

            int result = 0;
            try
            {
                this.dbDataAdapter = new SqlDataAdapter(sql, (SqlConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                this.dbDataAdapter.SelectCommand.CommandTimeout = this.commandTimeout;
                // Same paging as the overload above, with rows added under the caller's table
                // name.
                result = this.dbDataAdapter.Fill(dataSet, startRecord, maxRecords, tableName);
                this.lastSqlSucceded = sql;
            }
            catch (Exception ex)
            {
                this.lastSqlError = sql;
                throw ex;
            }
            return result;
        }

        public int Fill(DataTable dataTable, string sql)
        {
            if (string.IsNullOrEmpty(sql)) { throw new ArgumentNullException(" sql cannot be null or empty " + sql); }

            int result = 0;
            try
            {
                this.dbDataAdapter = new SqlDataAdapter(sql, (SqlConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                this.dbDataAdapter.SelectCommand.CommandTimeout = this.commandTimeout;
                result = this.dbDataAdapter.Fill(dataTable);
                // Sets the name "Table1" only when the table arrives unnamed, so callers always
                // get a named table and an existing name is kept.
                if (string.IsNullOrEmpty(dataTable.TableName)) {
                    dataTable.TableName = "Table1";
                }
                this.lastSqlSucceded = sql;
            }
            catch (Exception ex)
            {
                this.lastSqlError = sql;
                throw ex;
            }
            return result;
        }

        public int Fill(DataTable dataTable, string sql, int startRecord, int maxRecords)
        {
            if (string.IsNullOrEmpty(sql)) { throw new ArgumentNullException(" sql cannot be null or empty " + sql); }

            int result = 0;
            try
            {
                this.dbDataAdapter = new SqlDataAdapter(sql, (SqlConnection)this.dbConnection);
                this.lastSqlExecuted = sql;
                this.dbDataAdapter.SelectCommand.CommandTimeout = this.commandTimeout;
                result = this.dbDataAdapter.Fill(startRecord, maxRecords, dataTable);
                if (string.IsNullOrEmpty(dataTable.TableName))
                {
                    dataTable.TableName = "Table1";
                }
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
        /// A result of 0 can mean either no rows or a failure; lastSqlError tells the two apart
        /// only if it was cleared beforehand.
        /// </summary>
        public int TryFill(DataSet dataSet, string sql)
        {
            try {
                return Fill(dataSet, sql);
            } catch {
                return 0;
            }
        }

        public int TryFill(DataSet dataSet, string tableName, string sql)
        {
            try {
                return Fill(dataSet, tableName, sql);
            } catch {
                return 0;
            }
        }

        public int TryFill(DataSet dataSet, string sql, int startRecord, int maxRecords)
        {
            try {
                return Fill(dataSet, sql, startRecord, maxRecords);
            } catch {
                return 0;
            }
        }

        public int TryFill(DataSet dataSet, string tableName, string sql, int startRecord, int maxRecords)
        {
            try {
                return Fill(dataSet, tableName, sql, startRecord, maxRecords);
            } catch {
                return 0;
            }
        }

        public int TryFill(DataTable dataTable, string sql)
        {
            try {
                return Fill(dataTable, sql);
            } catch {
                return 0;
            }
        }

        public int TryFill(DataTable dataTable, string sql, int startRecord, int maxRecords)
        {
            try {
                return Fill(dataTable, sql, startRecord, maxRecords);
            } catch {
                return 0;
            }
        }
        #endregion

        #region Métodos Adicionais SQLServer ... (métodos em desenvolvimento 22/06/2016)

        public int GetNextIdentID(string tableName)
        {
            if (string.IsNullOrEmpty(tableName)) {  throw new ArgumentNullException("tableName cannot be null or empty." + tableName); }
            
            int result = -1;
            // When the table is empty and IDENT_CURRENT is 1 or less, the batch selects 0, which
            // covers a fresh identity that has not been used. Otherwise it selects IDENT_CURRENT.
            // The table name is quoted for the FROM clause but passed as an escaped string literal
            // to IDENT_CURRENT.
            string strSql = " if (select count(*) from " + QuoteMultipartIdentifier(tableName) + " ) <=0 "
                + " if(select ident_current('" + EscapeLiteral(tableName) + "')) <= 1 select 0; "
                + "   else select ident_current('" + EscapeLiteral(tableName) + "') "
                + " else select ident_current('" + EscapeLiteral(tableName) + "') ";

            // Próximo IDENT
            string strSql2 = " select ident_incr('" + EscapeLiteral(tableName) + "') ";

            try
            {
                // IDENT1
                int val1 = 0;
                int val2 = 0;
                SqlDataReader dr;
                // Opens through the base and does not close afterwards; both readers share that
                // open connection.
                SqlCommand cmd = new SqlCommand( strSql, (SqlConnection)this.dbConnection);
                Open();
                lastSqlExecuted = strSql;
                dr = cmd.ExecuteReader();
                lastSqlSucceded = strSql;
                while (dr.Read())
                {
                    val1 = Core.ConvertType.ToInt32OrDefault(dr[0], -1);
                }
                // Closing the first reader is needed before the second command runs on the same
                // connection.
                dr.Close();

                // Próximo IDENT
                SqlDataReader dr2;
                SqlCommand cmd2 = new SqlCommand(strSql2, (SqlConnection)this.dbConnection);
                lastSqlExecuted = strSql2;
                dr2 = cmd2.ExecuteReader();
                lastSqlSucceded = strSql2;
                while (dr2.Read())
                {
                    val2 = Core.ConvertType.ToInt32OrDefault(dr2[0], -1);
                }
                dr2.Close();

                // Negative values, including the -1 default passed to the converter, become 0, and
                // a non-positive increment becomes 1. For example, current 57 with increment 1
                // gives 58; a fresh empty table gives 0 + 1 = 1; an emptied table whose identity
                // reached 40 gives 41.
                val1 = val1 < 0 ? 0 : val1;
                val2 = val2 <= 0 ? 1 : val2;
                result = val1 + val2;

            }
            catch (Exception err)
            {
                lastSqlError = strSql;
                throw err;
            }
            return result;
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

        public int GetNextID(string tableName, string columnName)
        {
            if (string.IsNullOrEmpty(tableName)) { throw new ArgumentNullException(" tableName cannot be null or empty " + tableName); }
            if (string.IsNullOrEmpty(columnName)) { throw new ArgumentNullException(" columnNamed cannot be null or empty." + columnName); }

            int result = -1;
            // For example, table "dbo.Pedidos" and column Id give "select max([Id]) from
            // [dbo].[Pedidos]".
            string strSql = "select max(" + QuoteIdentifier(columnName) + ") from " + QuoteMultipartIdentifier(tableName);
            try
            {
                SqlDataReader dr;
                SqlCommand cmd = new SqlCommand( strSql, (SqlConnection)this.dbConnection);
                try
                {
                    //Retorna o maior valor (MAX)
                    Close();
                    Open();
                    lastSqlExecuted = strSql;
                    using (dr = cmd.ExecuteReader())
                    {
                        lastSqlSucceded = strSql;
                        while (dr.Read())
                        {
                            // MAX over an empty table yields NULL, which converts to the default 0
                            // and becomes 1. A maximum of 57 gives 58.
                            result = Core.ConvertType.ToInt32OrDefault(dr[0], 0);
                            if (result != -1)
                            {
                                result++;
                            }
                            break;
                        }
                    }
                }
                catch (Exception err)
                {
                    lastSqlError = strSql;
                    throw err;
                }
            }
            finally
            {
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
            catch
            {
                return 0;
            }
        }

        public int NewID(string table, string column)
        {
            if (String.IsNullOrEmpty(table)) {throw new ArgumentNullException(" table cannot be null or empty " + table); }
            if (String.IsNullOrEmpty(column)) {throw new ArgumentNullException(" column cannot be null or empty." + column); }

            // The batch keeps a per-table counter in SYS_TABLE_CONTROL. When a positive CURRENT_ID
            // exists, it uses the larger of that value and the table's MAX plus one, and updates
            // the counter only if the result is larger. Otherwise it starts from MAX plus one, or
            // 1, and inserts a counter row. @RWTYPE is fixed at 1, so those writes always apply.
            string strSql = " DECLARE @MAX_ID BIGINT = 0; " + 
			                " DECLARE @NEW_ID BIGINT = 0; " +
			                " DECLARE @RWTYPE BIT = 1; " +
			                " DECLARE @MAX_TBL_ID BIGINT = 0; " +
			                " DECLARE @TABLE VARCHAR(100) = '{0}';  " +
			                " DECLARE @COLUMN VARCHAR(128) = '{1}'; " +
			                " DECLARE @SQL1 NVARCHAR(MAX) = ''; " +
			                " SELECT @MAX_ID = CURRENT_ID FROM SYS_TABLE_CONTROL WHERE TABLE_NAME = @TABLE " +
			                " IF(@MAX_ID > 0) " +
			                " BEGIN " +
				            " SET @SQL1 = N'SELECT @val1=MAX({3}) FROM {2}';" +
				            " EXEC sp_executesql @SQL1, N' @val1 BIGINT output', @MAX_TBL_ID OUTPUT " +
				            " IF(@MAX_ID > @MAX_TBL_ID) " +
				            " BEGIN SET @NEW_ID = @MAX_ID; END " +
				            " ELSE BEGIN SET @NEW_ID = @MAX_TBL_ID + 1; END " +
				            " IF(@RWTYPE = 1 AND @NEW_ID > @MAX_ID) " +
				            " BEGIN UPDATE SYS_TABLE_CONTROL SET CURRENT_ID = @NEW_ID WHERE TABLE_NAME = @TABLE; END " +
			                " END " +
			                " ELSE " +
			                " BEGIN " +
				            " SET @SQL1 = N'SELECT @val1=MAX({3}) FROM {2}';" +
				            " EXEC sp_executesql @SQL1, N' @val1 BIGINT output', @MAX_TBL_ID OUTPUT " +
				            " IF(@MAX_TBL_ID > 0) " +
				            " BEGIN SET @NEW_ID = @MAX_TBL_ID + 1; END " +
				            " ELSE BEGIN SET @NEW_ID = 1; END " +
				            " IF(@RWTYPE = 1) " +
				            " BEGIN INSERT INTO SYS_TABLE_CONTROL(TABLE_NAME, CURRENT_ID) " +
                                " VALUES(@TABLE, @NEW_ID) END  " +
			                " END " +
			                " SELECT @NEW_ID";

            // Placeholders {0} and {1} go into plain literals. {2} and {3} are bracket-quoted and
            // then quote-escaped, because they sit inside the N'...' string run by sp_executesql.
            // For example, counter 50 and table max 45 give 50 with no update; counter 50 and max
            // 60 give 61 and store 61; no counter and an empty table give 1 and insert a row.
            strSql = string.Format(strSql, EscapeLiteral(table), EscapeLiteral(column),
                EscapeLiteral(QuoteMultipartIdentifier(table)), EscapeLiteral(QuoteIdentifier(column)));

            int result = -1;
            try
            {
                SqlDataReader dr;
                SqlCommand cmd = new SqlCommand( strSql, (SqlConnection)this.dbConnection);
                try
                {
                    //Retorna o maior valor (MAX)
                    Close();
                    // Same close-then-open sequence as GetNextID, with Close again in the finally
                    // block.
                    Open();
                    lastSqlExecuted = strSql;
                    using (dr = cmd.ExecuteReader())
                    {
                        lastSqlSucceded = strSql;
                        while (dr.Read())
                        {
                            result = dr[0].ConvertTo<int>();
                            break;
                        }
                    }
                }
                catch (Exception err)
                {
                    lastSqlError = strSql;
                    throw err;
                }
            }
            finally
            {
                Close();
            }
            return result;
        }

        public bool ExistsDatabase(string databaseName)
        {
            if (string.IsNullOrEmpty(databaseName)) { throw new ArgumentNullException(" databaseName cannot be null or empty." + databaseName); }

            try
            {
                // Compares the name as a string literal against sys.databases, so no database
                // context is needed.
                string strSql = "select * from sys.databases where name = '" + EscapeLiteral(databaseName) + "'";

                DataSet ds = new DataSet();

                Fill(ds, strSql);

                // The SELECT always returns a result schema, so Tables[0] exists even when no row
                // matches and the count decides the answer.
                DataTable dt = ds.Tables[0];

                bool result = dt.Rows.Count > 0;

                return result;

            }
            catch (Exception ex)
            {
                throw ex;
            }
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
        /// Verifica se uma determinada base de dados tem uma tabela criada com
        /// o mesmo nome
        /// </summary>
        /// <param name="databaseName">Nome do banco de dados</param>
        /// <param name="tableName">Nome da tabela</param>
        public bool ExistsDatabaseTable(string databaseName, string tableName)
        {
            if (string.IsNullOrEmpty(databaseName)) { throw new ArgumentNullException(" databaseName cannot be null or empty." + databaseName); }
            if (string.IsNullOrEmpty(tableName)) { throw new ArgumentNullException(" tableName cannot be null or empty " + tableName); }

            // The two views are joined without a common column. A row exists when a database with
            // that name is listed and a table with that name is in sys.tables of that database.
            if (!ExistsDatabase(databaseName)) { return false; }
            // Checking the database first matters because SQL Server cannot compile a three-part
            // name such as [Nope].sys.tables when the database is missing.
            string strSql = " select * from sys.databases db, " + QuoteIdentifier(databaseName) + ".sys.tables tb where db.name = '" + EscapeLiteral(databaseName) + "'" +
                            " and tb.name = '" + EscapeLiteral(tableName) + "'";

            try
            {
                DataSet ds = new DataSet();
                Fill(ds, strSql);
                DataTable dt = ds.Tables[0];
                bool result = dt.Rows.Count > 0;
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool ExistsTable(string tableName)
        {
            // Uses the database given at construction. When that name is empty,
            // ExistsDatabaseTable throws ArgumentNullException, and TryExistsTable returns false.
            return ExistsDatabaseTable(_databaseName, tableName);
        }

        public bool TryExistsTable(string tableName)
        {
            try {
                return ExistsTable( tableName );
            } catch {                
                return false;
            }
        }

        public bool DatabaseTableExists(string schemaName, string databaseName, string tableName)
        {
            if (string.IsNullOrEmpty(databaseName)) { throw new ArgumentNullException("databaseName cannot be null or empty." + databaseName); }
            if (string.IsNullOrEmpty(tableName)) { throw new ArgumentNullException("tableName cannot be null or empty." + tableName); }
            if (string.IsNullOrEmpty(schemaName)) { throw new ArgumentNullException("schemaName cannot be null or empty." + schemaName); }

            StringBuilder strSql = new StringBuilder();
            // For example, ("dbo", "Loja", "Clientes") queries [Loja].INFORMATION_SCHEMA.TABLES
            // with TABLE_NAME 'Clientes', TABLE_CATALOG 'Loja' and TABLE_SCHEMA 'dbo'. TABLE_TYPE
            // is not filtered, so views match as well.
            strSql.Append("select * from ").Append(QuoteIdentifier(databaseName)).Append(".INFORMATION_SCHEMA.TABLES where TABLE_NAME='").Append(EscapeLiteral(tableName));
            strSql.Append("' and TABLE_CATALOG='").Append(EscapeLiteral(databaseName)).Append("' and TABLE_SCHEMA='").Append(EscapeLiteral(schemaName)).Append("'");

            DataTable dt = new DataTable();
            // Uses the DataTable Fill, which throws on empty SQL and leaves the connection as it
            // found it.
            Fill(dt, strSql.ToString());
            bool result = dt.Rows.Count > 0;

            return result;
        }

        public bool TryDatabaseTableExists(string schemaName, string databaseName, string tableName)
        {
            try
            {
                return DatabaseTableExists( schemaName,  databaseName,  tableName);
            }
            catch
            {
                return false;
            }
        }

        public int ExecuteFunction(string functionName, params ObjectParameter[] parameters)
        {
            if (string.IsNullOrEmpty(functionName)) { throw new ArgumentNullException("functionName cannot be null or empty." + functionName); }
            int result = 0;
            // The connection is opened when closed and closed again after the call. This method
            // replaces the shared dbCommand.
            if (this.dbConnection.State == ConnectionState.Closed)
            {
                this.dbConnection.Open();
            }
            this.dbCommand = new SqlCommand(functionName, (SqlConnection)this.dbConnection);
            this.dbCommand.CommandType = CommandType.StoredProcedure;
            
            SqlCommand command = (SqlCommand) this.dbCommand;
            if (parameters != null) {
                // Parameters are added only when the array is non-empty and its first element is
                // not null. A call that passes a single null therefore sends no parameters.
                if (parameters.Length > 0 && parameters[0] != null) {
                    foreach (ObjectParameter param in parameters) {
                        // AddWithValue infers the SQL type from each value's runtime type, and
                        // ObjectParameter.Name becomes the procedure parameter name.
                        command.Parameters.AddWithValue(param.Name, param.Value);
                    }
                }
            }
            try
            {
                // Returns the row count ExecuteNonQuery reports, without the -1 to 1 mapping.
                result = command.ExecuteNonQuery();
            }
            finally
            {
                // Closes the connection even if it was already open before this call.
                this.dbConnection.Close();
            }
            return result;
        }

        /// <summary>
        /// Returns 0 on any failure, the same value a procedure affecting no rows can return.
        /// </summary>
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

        public void Dispose()
        {
            base.Dispose();
        }

        public bool IsConnected()
        {
            return base.IsConnected();
        }

        /// <summary>
        /// Each call builds a new command on the current connection, separate from the shared
        /// dbCommand; the caller owns it.
        /// </summary>
        public DbCommand CreateDbCommand()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = (SqlConnection)this.dbConnection;
            return cmd;
        }

        public string GetStrDbValue(DbType dbType, object value)
        {
            // Formats the value as a non-nullable field.
            return GetStrDbValue(dbType, value, false);
        }

        public string GetStrDbValue(DbType dbType, object value, bool isNullable)
        {
            // Delegates formatting to DBValue with the SQL Server provider, so the output follows
            // that provider's rules.
            return DBValue.StrDbValue(DbConnectionProvider.SqlServer, dbType, value, isNullable);
        }

        #endregion Métodos Adicionais SQLServer

        /// <summary>
        /// InitDbVars must run first because ConnectionString reads the stored fields. Calling this
        /// again replaces both the connection and the command.
        /// </summary>
        public void Init(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            // I/O settings
            InitDbVars(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
            
            // instanciar libs for sqlserver connection
            dbConnection = new SqlConnection( ConnectionString ); // Aberta/fechada pelo "pool" de conexões!
            // A fresh command bound to the new connection, which is what the dbCommand-based base
            // calls use.
            dbCommand = new SqlCommand();
            dbCommand.Connection = dbConnection;
        }

        private void InitDbVars(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {

            // Runs on every construction path, because every constructor goes through Init.
            InitIOSettings();

            // database's
            _serverName = databaseServerName;
            _databaseName = databaseName;
            _userName = databaseUserName;
            _userPassword = databaseUserPassword;
            _serverPort = databasePort;
        }
    }
}
