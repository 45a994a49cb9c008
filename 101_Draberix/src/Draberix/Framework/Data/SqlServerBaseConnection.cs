namespace Draberix.Framework.Data
{
    using System;
    using System.Collections.Generic;
    using Draberix.Framework.Core;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.IO;
    using System.Text;
    using System.Data.Objects;

    /// <summary>
    /// Classe concreta para manipulação de conexões com bases de dados SQL Server.
    /// </summary>
    [Serializable]
    public class SqlServerBaseConnection : BaseConnection, IBaseConnection, IDisposable
    {
        /// <summary>
        /// Constante que identifica um pacote de acesso a bases de dados SQL Server.
        /// </summary>
        private const DbConnectionProvider DRIVER = DbConnectionProvider.SqlServer;

        /// <summary>
        /// SqlDataAdapter específico que permite enchimento
        /// dos objetos DataSet, DataTable e DataReader
        /// </summary>
        private SqlDataAdapter dbDataAdapter;

        /// <summary>
        /// These fields hold the constructor values, and the first four feed ConnectionString. They
        /// have no setters, so they are fixed after construction.
        /// </summary>
        private string _databaseName;

        private string _userName;

        private string _serverName;

        private string _userPassword;

        private string _serverPort;

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="dbConnection">DbConnection</param>
        public SqlServerBaseConnection(DbConnection dbConnection)
        {
            // Init first builds a connection from empty values so that the name fields and
            // _ioSettings are set. That connection is then replaced by the one supplied, and the
            // command is rebound to it. A connection that is not a SqlConnection fails with
            // InvalidCastException on the cast.
            Init("", "", "", "", "");
            this.dbConnection = dbConnection;
            dbCommand = new SqlCommand();
            dbCommand.Connection = (SqlConnection)this.dbConnection;
        }

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        public SqlServerBaseConnection()
        {
            Init("", "", "", "", "");
        }

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="databaseServerName">string</param>
        public SqlServerBaseConnection(string databaseServerName)
        {
            Init(databaseServerName, "", "", "", "");
        }

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="databaseServerName">string</param>
        /// <param name="databaseName">string</param>
        public SqlServerBaseConnection(string databaseServerName, string databaseName)
        {
            Init(databaseServerName, databaseName, "", "", "");
        }

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="databaseServerName">string</param>
        /// <param name="databaseName">string</param>
        /// <param name="databaseUserName">string</param>
        public SqlServerBaseConnection(string databaseServerName, string databaseName, string databaseUserName)
        {
            Init(databaseServerName, databaseName, databaseUserName, "", "");
        }

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="databaseServerName">string</param>
        /// <param name="databaseName">string</param>
        /// <param name="databaseUserName">string</param>
        /// <param name="databaseUserPassword">string</param>
        public SqlServerBaseConnection(string databaseServerName, string databaseName,
            string databaseUserName, string databaseUserPassword)
        {
            Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, "");
        }

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="databaseServerName">string</param>
        /// <param name="databaseName">string</param>
        /// <param name="databaseUserName">string</param>
        /// <param name="databaseUserPassword">string</param>
        /// <param name="databasePort">string</param>
        public SqlServerBaseConnection(string databaseServerName, string databaseName,
            string databaseUserName, string databaseUserPassword, string databasePort)
        {
            Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
        }

        #region Propriedades

        /// <summary>
        /// Propriedade que exponibiliza uma string com o nome da base de dados
        /// </summary>
        public string DatabaseName
        {
            get { return _databaseName; }
        }

        /// <summary>
        ///  Propriedade que exponibiliza uma string com o nome do usuario
        /// </summary>
        public string UserName
        {
            get { return _userName; }
        }

        /// <summary>
        /// Propriedade que exponibiliza uma string com o nome do servidor
        /// </summary>
        public string ServerName
        {
            get { return _serverName; }
        }

        /// <summary>
        /// Propriedade que exponibiliza uma string com a senha do banco
        /// </summary>
        public string UserPassword
        {
            get { return _userPassword; }
        }

        /// <summary>
        /// Propriedade que exponibiliza uma string com a porta de acesso do servidor
        /// </summary>
        public string ServerPort
        {
            get { return _serverPort; }
        }

        /// <summary>
        /// Propriedade que exponibiliza o provedor do banco de dados
        /// </summary>
        public DbConnectionProvider Provider
        {
            // Same value as the DRIVER constant.
            get { return DbConnectionProvider.SqlServer; }
        }

        /// <summary>
        /// Prorpiedade que define o objeto de conexão com a base de dados
        /// </summary>
        public DbConnection DbConnection
        {
            get { return dbConnection; }
            // Setting a new connection does not rebind dbCommand. The command keeps the connection
            // it was given in Init or the constructor.
            set { dbConnection = value; }
        }

        /// <summary>
        /// Propriedade que retorna o objeto de execução do comando sql
        /// </summary>
        public DbCommand DbCommand
        {
            get { return dbCommand; }
            set { dbCommand = value; }
        }

        /// <summary>
        /// Propriedade que define o ultimo comando diparado e executado com sucesso
        /// </summary>
        public string LastSqlSucceded
        {
            get { return lastSqlSucceded; }
            set { lastSqlSucceded = value; }
        }

        /// <summary>
        /// Propriedade que define o ultimo comando diparado
        /// </summary>
        public string LastSqlExecuted
        {
            get { return lastSqlExecuted; }
            set { lastSqlExecuted = value; }
        }

        /// <summary>
        /// Propriedade que define o ultimo comando diparado que retornou erro 
        /// </summary>
        public string LastSqlError
        {
            get { return lastSqlError; }
            set { lastSqlError = value; }
        }

        /// <summary>
        /// Propriedade que determina o TimeOut da Consulta
        /// </summary>
        public int CommandTimeout
        {
            // Only the Fill methods use this value, copying it to each adapter's SelectCommand.
            get { return commandTimeout; }
            set { commandTimeout = value; }
        }

        /// <summary>
        /// Propriedade que determina se disparamos eventos do windows form de forma programada
        /// </summary>
        public bool CanExecWindowsFormEvents
        {
            get { return canExecWindowsFormEvents; }
            set { canExecWindowsFormEvents = value; }
        }
	
        /// <summary>
        /// Representa uma string de conexão.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // A server name that begins with "[WA]", in any letter case, selects Windows
                // authentication. The four-character prefix is removed, and the user name and
                // password are ignored. For example, "[WA]DBHOST\SQLEXPRESS" with database "Sales"
                // gives "Server=DBHOST\SQLEXPRESS;Database=Sales;Trusted_Connection=Yes;".
                // ServerName must not be null here, since StartsWith is called on it.
                if (ServerName.StartsWith("[WA]", StringComparison.InvariantCultureIgnoreCase))
                {
                    string serverName = ServerName.Remove(0, 4);
                    return (string.Format(
                        "Server={0};Database={1};Trusted_Connection=Yes;",
                        serverName, DatabaseName));
                }

                // Without the prefix, a SQL Server login is used with the stored user name and
                // password. The string is rebuilt from the fields each time it is read. It
                // therefore does not describe a connection handed to the DbConnection constructor,
                // which leaves these fields empty.
                return (string.Format(
                    "packet size=4096; user id={0}; password={1}; data source={2}; persist security info=false; initial catalog={3}",
                    UserName, UserPassword, string.IsNullOrEmpty(ServerPort) ? ServerName : ServerName + "," + ServerPort, DatabaseName));
            }
        }
        #endregion Propriedades
        
        #region Metodos Privados

        /// <summary>
        /// Escapa aspas simples de um valor usado dentro de um literal sql.
        /// </summary>
        /// <param name="value">valor</param>
        /// <returns>string</returns>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubling single quotes keeps the value inside the surrounding '...' literal, so
            // "O'Brien" becomes "O''Brien". Null is returned as null, and concatenating it adds
            // nothing to the statement text.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Delimita um identificador sql simples entre colchetes.
        /// </summary>
        /// <param name="name">identificador</param>
        /// <returns>string</returns>
        private static string QuoteIdentifier(string name)
        {
            // Trimming and stripping one outer pair of brackets lets the method take names that
            // are already bracketed without wrapping them twice. Inside such a name, "]]" is
            // turned back into "]" so it is not doubled again below. "Sales" and "[Sales]" both
            // give "[Sales]", and "a]b" gives "[a]]b]". The name must not be null.
            name = name.Trim();
            if (name.Length > 1 && name.StartsWith("[") && name.EndsWith("]"))
            {
                name = name.Substring(1, name.Length - 2).Replace("]]", "]");
            }
            // Doubling every "]" keeps the whole name inside one delimited identifier, as SQL
            // Server requires for a closing bracket that is part of a name.
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Delimita cada parte de um identificador sql composto (ex.: schema.tabela).
        /// </summary>
        /// <param name="name">identificador</param>
        /// <returns>string</returns>
        private static string QuoteMultiPartIdentifier(string name)
        {
            // Every dot separates parts, including a dot written inside brackets. Each part is
            // quoted on its own: "dbo.Orders" gives "[dbo].[Orders]". An empty part stays empty,
            // so "Db..Orders" gives "[Db]..[Orders]" and the server picks the default schema.
            string[] parts = name.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = parts[i].Trim().Length == 0 ? "" : QuoteIdentifier(parts[i]);
            }
            return string.Join(".", parts);
        }

        /// <summary>
        /// Carrega o diretório do arquivo principal do servidor de banco de dados.
        /// </summary>
        /// <returns>string</returns>
        private string GetDiretoryServer()
        {

            // The file with the lowest file_id across all databases on the server is the
            // reference. Its folder is where RestoreDatabase places a database that does not exist
            // yet. For example, "C:\Data\master.mdf" yields "C:\Data".
            string cmdText = "SELECT top (1) physical_name FROM sys.master_files order by file_id ";
            string GetDir = "";

            // A local command is used so that the shared dbCommand field keeps whatever it held.
            SqlCommand dbCommand = new SqlCommand(cmdText, (SqlConnection)dbConnection);
            if (dbConnection.State == ConnectionState.Closed)
            {
                dbConnection.Open();
            }
            SqlDataReader reader = dbCommand.ExecuteReader();

            while (reader.Read())
            {
                GetDir = reader.GetString(0);
            }

            // With no row, GetDir stays empty, and under .NET Framework Path.GetDirectoryName
            // throws ArgumentException for an empty string.
            GetDir = Path.GetDirectoryName(GetDir);

            // The connection is closed even when it was already open on entry. Closing it also
            // ends the open reader.
            dbConnection.Close();
            return GetDir;
        }

        /// <summary>
        /// Disparando comando para retornar o nome do arquivo principal do backup.
        /// </summary>
        /// <param name="diretorySQLServer"></param>
        /// <returns>string</returns>
        private string GetNameDataServerBkp(string diretorySQLServer)
        {
            // RESTORE FILELISTONLY returns one row per file held in the backup, and "file = 1"
            // reads the first backup set on the media. Column 0 of the first row is that file's
            // logical name, which feeds the MOVE clauses of the restore statements. The parameter
            // holds the backup file path, not a directory.
            string cmdText = "RESTORE FILELISTONLY from disk = '" + EscapeSqlLiteral(diretorySQLServer) + "' with file  = 1 ";
            string GetBkp = "";

            SqlCommand dbCommand = new SqlCommand(cmdText, (SqlConnection)dbConnection);

            try
            {                
                if (dbConnection.State == ConnectionState.Closed)
                {
                    dbConnection.Open();
                }
                SqlDataReader reader = dbCommand.ExecuteReader();
                // lastSqlExecuted is set only after ExecuteReader returns. A statement rejected at
                // once is therefore recorded in lastSqlError alone.
                lastSqlExecuted = cmdText;
                reader.Read();
                lastSqlSucceded = cmdText;

                // An empty file list makes Read return false, and GetString then throws. That
                // failure is recorded as lastSqlError and rethrown.
                GetBkp = reader.GetString(0).ToString();

                dbConnection.Close();
            }
            catch (Exception e)
            {
                lastSqlError = cmdText;
                throw e;
            }
            return GetBkp;
        }

        /// <summary>
        /// Fábrica do comando que realiza o processo de backup de uma base de dados.
        /// 
        /// Implementamos uma condição do tipo ternário para determinar se queremos que o 
        /// arquivo de backup seja inicializado em caso de existência de um arquivo já 
        /// anteriormente gerado com nome fornecido ou não.
        /// </summary>
        /// <param name="toFilePathName"></param>
        /// <param name="overwrite"></param>
        /// <returns>int(0 sucesso/1 falha)</returns>
        private int BackupDatabaseFactory(string toFilePathName, bool overwrite)
        {
            int sqlResult = 0;

            // With overwrite true the options are "format, init": a new media header is written
            // and existing backup sets in the file are replaced. With false they are "noformat,
            // noinit", and the new set is appended to the file. "skip" ignores backup-set
            // expiration, and "stats=10" reports progress every ten percent.
            string showDisplayMsg = (overwrite ? "init" : "noinit");
            string argInit = "";

            try
            {
                if (showDisplayMsg == "init")
                    argInit = "format";
                else
                    argInit = "noformat";

				StringBuilder sqlBuilder = new StringBuilder();
                // The database backed up is always the one given to the constructor, not a
                // parameter. A typical statement is "backup database [Sales] to disk =
                // 'D:\Bk\Sales.bak' with format, init, skip, norewind, nounload, no_compression,
                // stats=10". The path is opened by the SQL Server service on the server machine.
                sqlBuilder.Append("backup database ").Append(QuoteIdentifier(_databaseName)).Append(" ");
                sqlBuilder.Append("to disk = '").Append(EscapeSqlLiteral(toFilePathName)).Append("' with ").Append(argInit).Append(", ");
                sqlBuilder.Append(showDisplayMsg).Append(", skip, norewind, nounload, no_compression, stats=10");

                sqlResult = base.ExecuteNonQuery(sqlBuilder.ToString());

                // A result of -1 is reported as 1, which callers take as success. Any other value
                // is returned as it is.
                if (sqlResult == -1)
                {
                    sqlResult = 1;
                }

                return sqlResult;
            }
            catch (Exception exc)
            {
                throw (exc);
            }
        }
        #endregion Metodos Privados


        #region Metodos Publicos
        /// <summary>
        /// Retorna a data/hora do sistema de banco de dados 
        /// </summary>
        /// <returns>DateTime</returns>
        public DateTime GetDateTimeServer()
        {
            // GETDATE() reads the server clock. The result starts as the local clock and keeps
            // that value only when no row comes back.
            string cmdText = "SELECT GETDATE() AS DATA";

            // A local command is used so the shared dbCommand field is left as it is.
            SqlCommand dbCommand = new SqlCommand(cmdText, (SqlConnection)dbConnection);
            SqlDataReader dbReader = null;

            DateTime result = DateTime.Now;

            try
            {
                base.Open();
                lastSqlExecuted = cmdText;

                dbReader = dbCommand.ExecuteReader();
                lastSqlSucceded = cmdText;

                if (dbReader.HasRows)
                {
                    dbReader.Read();
                    result = dbReader.GetDateTime(0);
                }
            }
            catch (Exception exc)
            {
                lastSqlError = cmdText;
                throw exc;
            }
            finally
            {
                base.Close();
            }
            return result;
        }

        public DateTime TryGetDateTimeServer()
        {
            try
            {
                return (this.GetDateTimeServer());
            }
            catch
            {
                // Any failure falls back to the local clock, so callers cannot tell server time
                // from local time.
                return (DateTime.Now);
            }
        }

        /// <summary>
        /// Cria uma base de dados
        /// </summary>
        /// <param name="databaseName">nome da base de dados a ser criada.</param>
        /// <returns>int(0 falha/1 sucesso)</returns>
        public int CreateDatabase(string databaseName)
        {
            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException("databaseName cannot be null or empty." + databaseName);
            }

            int sqlReturn;
            // The name is bracket-quoted, so "My Db" gives "create database [My Db]". A -1 result
            // is reported as 1.
            string query = "create database " + QuoteIdentifier(databaseName);

            try
            {
                sqlReturn = base.ExecuteNonQuery(query);

                if (sqlReturn == -1)
                {
                    sqlReturn = 1;
                }

                return sqlReturn;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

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
        /// Cria uma view
        /// </summary>
        /// <param name="name"> nome da view</param>
        /// <param name="query"> selct da view</param>
        /// <returns>int</returns>
        public int CreateView(string name, string query)
        {
            
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name cannot be null or empty." + name);
            }

            if (string.IsNullOrEmpty(query))
            {
                throw new ArgumentNullException("query cannot be null or empty." + query);
            }

            int sqlReturn;
            // The view name may be schema-qualified: "dbo.vwSales" gives "[dbo].[vwSales]". query
            // is appended as written and becomes the view body. The result of base.ExecuteNonQuery
            // is returned without mapping.
            string queryInternal = "create view " + QuoteMultiPartIdentifier(name) + " as " + query;

            try
            {
                sqlReturn = base.ExecuteNonQuery(queryInternal);

                return sqlReturn;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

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

        public int CreateSchema(string name)
        {
            int sqlReturn = 0;

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name cannot be null or empty." + name);
            }

            // CREATE SCHEMA must be the only statement in its batch, which holds because it is
            // sent alone. A -1 result is reported as 1.
            string formattedQueryText = "create schema " + QuoteIdentifier(name);

            try
            {
                sqlReturn = base.ExecuteNonQuery(formattedQueryText);

                if (sqlReturn == -1)
                {
                    sqlReturn = 1;
                }

                return sqlReturn;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        public int TryCreateSchema(string name)
        {
            try
            {
                return CreateSchema(name);
            }

            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Abre uma conexao ao banco de dados
        /// </summary>
        public void Open()
        {
            base.Open();
        }

        /// <summary>
        /// Fecha uma conexao ao banco de dados
        /// </summary>
        public void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Executa um script que nao retorna nenhum valor
        /// </summary>
        /// <param name="cmdText"> script sql</param>
        /// <returns>int</returns>
        public int ExecuteNonQuery(string cmdText)
        {
            if (string.IsNullOrEmpty(cmdText))
            {
                throw new ArgumentNullException("cmdText cannot be null or empty." + cmdText);
            }
            else
            {
                return base.ExecuteNonQuery(cmdText);
            }
        }

        /// <summary>
        /// Returns 0 on failure, the same value as a statement that affected no rows.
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
        /// Retorna Dados a partir de uma consulta
        /// </summary>
        /// <typeparam name="T">Tipo</typeparam>
        /// <param name="queryText">Consulta</param>
        /// <returns>List</returns>
        public List<T> GetListData<T>(string queryText) where T : class, new()
        {
            if (string.IsNullOrEmpty(queryText))
            {
                throw new ArgumentNullException("queryText cannot be null or empty." + queryText);
            }

            List<T> dt = null;
            try
            {
                // Unlike the Fill methods, lastSqlExecuted is set before the call. "throw;" keeps
                // the original stack trace.
                lastSqlExecuted = queryText;
                dt = base.GetListData<T>(queryText);
                lastSqlSucceded = queryText;
                return dt;
            }
            catch
            {
                lastSqlError = queryText;
                throw;
            }
        }

        /// <summary>
        /// Retorna Dados a partir de uma consulta
        /// </summary>
        /// <typeparam name="T">Tipo</typeparam>
        /// <param name="queryText">Consulta</param>
        /// <returns>List</returns>
        public List<T> TryGetListData<T>(string queryText) where T : class, new()
        {
            List<T> dt = null;

            try
            {
                return this.GetListData<T>(queryText);
            }
            catch
            {
                // Returns null on failure rather than an empty list.
                return dt;
            }
        }

        /// <summary>
        /// Realiza o backup da base de dados.
        /// </summary>
        /// <param name="toFilePathName">Caminho+nome Arquivo de backup.</param>
        /// <returns>int</returns>
        public int BackupDatabase(string toFilePathName)
        {
            if (string.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }

            int result = this.BackupDatabase(toFilePathName,
                _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);
            return result;
        }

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
        /// Realiza o backup da base de dados.
        /// </summary>
        /// <param name="toFilePathName">Caminho+nome Arquivo de backup.</param>
        /// <param name="overwrite">Sobre escrever o arquivo gerado.?</param>
        /// <returns>int (0 falha/1 sucesso)</returns>
        public int BackupDatabase(string toFilePathName, bool overwrite)
        {
            if (string.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }

            return (this.BackupDatabase(toFilePathName, overwrite,
                _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST));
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
        /// Realiza o backup da base de dados.
        /// </summary>
        /// <param name="toFilePathName">Caminho+nome Arquivo de backup.</param>
        /// <param name="overwrite">Sobre escrever o arquivo gerado.?</param>
        /// <param name="createDestDirectoryPath">Cria o diretório caso não exista.?</param>
        /// <returns>int (0 falha/1 sucesso)</returns>
        public int BackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
        {
            if (string.IsNullOrEmpty(toFilePathName))
            {
                throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName);
            }

            int sqlResult;
            // Directory checks and creation run on the machine executing this code, while the
            // backup file is written by the SQL Server service. The two agree only when both see
            // the same path. A bare file name has an empty directory part: Directory.Exists
            // reports it missing, and Directory.CreateDirectory rejects it with ArgumentException.
            string destPathName = Path.GetDirectoryName(toFilePathName);

            if (Directory.Exists(destPathName))
            {
                sqlResult = this.BackupDatabaseFactory(toFilePathName, overwrite);
            }
            else
            {
                // A missing directory with creation turned off is reported as
                // FileNotFoundException, not DirectoryNotFoundException.
                if (!createDestDirectoryPath)
                {
                    throw (new FileNotFoundException(
                            " Caminho de destino não encontrado! "));
                }

                string dirPathName = Path.GetDirectoryName(toFilePathName);

                DirectoryInfo dInfo = Directory.CreateDirectory(dirPathName);
                if (!dInfo.Exists)
                {
                    throw (new ArgumentException(
                            " Caminho de destino não encontrado! " + dInfo));
                }

                sqlResult = this.BackupDatabaseFactory(toFilePathName, overwrite);
            }

            return sqlResult;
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
        /// Realiza o restore da base de dados.
        /// </summary>
        /// <param name="fromFilePathName">Caminho+nome do Arquivo de backup.</param>
        /// <param name="toFilePathOrDatabaseName">Caminho+nome do Arquivo de destino.</param>
        /// <returns>int (0 falha/1 sucesso)</returns>
        public int RestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName)
        {
            if (string.IsNullOrEmpty(fromFilePathName))
            {
                throw new ArgumentNullException(" fromFilePathName cannot be null or empty " + fromFilePathName);
            }

            if (string.IsNullOrEmpty(toFilePathOrDatabaseName))
            {
                throw new ArgumentNullException(" toFilePathOrDatabaseName cannot be null or empty " + toFilePathOrDatabaseName);
            }

            // The overload called here uses the second argument as a database name. overwrite
            // comes from _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST.
            int resultRestore = this.RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName,
                _ioSettings.OVERWRITE_FILE_TO_WRITE_IF_EXIST);

            return resultRestore;
        }
        public int TryRestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName)
        {
            try
            {
                return (this.RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName));
            }
            catch
            {
                return 0;
            }

        }

        /// <summary>
        /// Realiza o restore da base de dados.
        /// </summary>
        /// <param name="fromFilePathName">Caminho+nome do Arquivo de backup.</param>
        /// <param name="toFilePath">Caminho de destino.</param>
        /// <param name="databaseName">Nome da nova Base de Dados</param>
        /// <returns>int (0 falha/1 sucesso)</returns>
        public int RestoreDatabase(string fromFilePathName, string toFilePath, string databaseName)
        {
            int resultRestore = 0;

            if (string.IsNullOrEmpty(fromFilePathName))
            {
                throw new ArgumentNullException("fromFilePathName cannot be null or empty." + fromFilePathName);
            }

            if (string.IsNullOrEmpty(toFilePath))
            {
                throw new ArgumentNullException("toFilePath cannot be null or empty." + toFilePath);
            }

            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException("databaseName cannot be null or empty." + databaseName);
            }
            string query = "";
            string dataServer = "";

            // The backup folder and then the backup file are checked first, each failing with its
            // own exception type. The later ".mdf" test uses Equals, so it is case-sensitive and
            // ".MDF" is rejected.
            if (Directory.Exists(Path.GetDirectoryName(fromFilePathName)))
            {
                if (File.Exists(fromFilePathName))
                {
                    if (Directory.Exists(Path.GetDirectoryName(toFilePath)))
                    {
                        if (Path.GetExtension(toFilePath).Equals(".mdf"))
                        {
                            // This overload never restores over a database that already exists.
                            if (this.ExistsDatabase(databaseName))
                            {
                                throw new ArgumentException("Base de dados já existente!");
                            }
                            else
                            {
                                dataServer = this.GetNameDataServerBkp(fromFilePathName);
                                // The logical name read from the backup is moved to the
                                // destination. The log's logical name is built from that name with
                                // the suffix "_log".
                                query = "restore database "
                                                + QuoteIdentifier(databaseName) + " "
                                                + "from disk = '"
                                                + EscapeSqlLiteral(fromFilePathName) + "' "
                                                + "with recovery,move '"
                                                + EscapeSqlLiteral(dataServer) + "' to '"
                                                + EscapeSqlLiteral(toFilePath)
                                                + "', move '"
                                                + EscapeSqlLiteral(dataServer)
                                                + "_log ' to '"
                                                + EscapeSqlLiteral(Path.ChangeExtension(toFilePath, ".ldf"))
                                                + "'";
                                resultRestore = base.ExecuteNonQuery(query);
                            }
                        }
                        else
                        {
                            throw new ArgumentException("Arquivo de destino não é de extensão .mdf!");
                        }
                    }
                    else
                    {
                        // A missing destination folder is created only when
                        // _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST allows it. The folder is
                        // created before the database and extension checks, so it remains when
                        // those checks throw.
                        if (_ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST)
                        {

                            string dirPathNameInternal = Path.GetDirectoryName(toFilePath);

                            DirectoryInfo dInfo = Directory.CreateDirectory(dirPathNameInternal);

                            if (!dInfo.Exists)
                            {
                                throw new ArgumentException("Caminho de destino não encontrado!");
                            }

                            if (this.ExistsDatabase(databaseName))
                            {
                                throw new ArgumentException("Base de dados já existente!");
                            }

                            if (Path.GetExtension(toFilePath).Equals(".mdf"))
                            {

                                dataServer = this.GetNameDataServerBkp(fromFilePathName);

                                // In this branch the files are named after the database, inside
                                // the folder part of toFilePath. toFilePath "D:\New\x.mdf" with
                                // database "Sales" gives "D:\New\Sales.mdf" and
                                // "D:\New\Sales.ldf".
                                query = "restore database "
                                                + QuoteIdentifier(databaseName) + " "
                                                + "from disk = '"
                                                + EscapeSqlLiteral(fromFilePathName) + "' "
                                                + "with recovery,move '"
                                                + EscapeSqlLiteral(dataServer) + "' to '"
                                                + EscapeSqlLiteral(dirPathNameInternal) + @"\" + EscapeSqlLiteral(databaseName)
                                                + ".mdf', move '"
                                                + EscapeSqlLiteral(dataServer)
                                                + "_log ' to '"
                                                + EscapeSqlLiteral(dirPathNameInternal) + @"\" + EscapeSqlLiteral(databaseName)
                                                + ".ldf'";

                                resultRestore = base.ExecuteNonQuery(query);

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
            // A -1 from base.ExecuteNonQuery becomes 1, and 0 remains the failure value.
            if (resultRestore == -1)
            {
                resultRestore = 1;
            }
            return resultRestore;
        }

        public int TryRestoreDatabase(string fromFilePathName, string toFilePath, string databaseName)
        {
            try
            {
                return this.RestoreDatabase(fromFilePathName, toFilePath, databaseName);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Realiza o restore da base de dados.
        /// </summary>
        /// <param name="fromFilePathName">Caminho+nome do Arquivo de backup.</param>
        /// <param name="toFilePathOrDatabaseName">Caminho+nome do Arquivo de destino.</param>
        /// <param name="overwrite">Sobre escrever o arquivo gerado.?</param>
        /// <returns>int (0 falha/1 sucesso)</returns>
        public int RestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName, bool overwrite)
        {
            int resultRestore = 0;

            if (string.IsNullOrEmpty(fromFilePathName))
            {
                throw new ArgumentNullException(" fromFilePathName cannot be null or empty " + fromFilePathName);
            }

            if (string.IsNullOrEmpty(toFilePathOrDatabaseName))
            {
                throw new ArgumentNullException(" toFilePathOrDatabaseName cannot be null or empty " + toFilePathOrDatabaseName);
            }

            string query;

            if (Directory.Exists(Path.GetDirectoryName(fromFilePathName)))
            {
                if (File.Exists(fromFilePathName))
                {
                    // An existing database is replaced only when overwrite is true, and the
                    // statement then carries no MOVE clause. Otherwise an ArgumentException is
                    // thrown naming "overwrite" as the parameter.
                    if (this.ExistsDatabase(toFilePathOrDatabaseName))
                    {
                        if (overwrite)
                        {
                            query = "restore database "
                                                + QuoteIdentifier(toFilePathOrDatabaseName) + " "
                                                + "from disk = '"
                                                + EscapeSqlLiteral(fromFilePathName) + "' with replace";
                            resultRestore = base.ExecuteNonQuery(query);
                        }
                        else
                        {
                            throw new ArgumentException(
                                    "Arquivo já existe e não pode ser sobrescrito.", "overwrite");
                        }
                    }
                    else
                    {

                        // A database that does not exist yet is placed in the server's reference
                        // folder and named after the database. Folder "C:\Data" and name "Sales"
                        // give "C:\Data\Sales.mdf" and "C:\Data\Sales.ldf". Both helper calls
                        // close the connection when they succeed.
                        string diretoryServer = this.GetDiretoryServer() + @"\";

                        string dataServer = this.GetNameDataServerBkp(fromFilePathName);

                        query = "restore database "
                                                + QuoteIdentifier(toFilePathOrDatabaseName) + " "
                                                + "from disk = '"
                                                + EscapeSqlLiteral(fromFilePathName) + "' "
                                                + "with recovery,move '"
                                                + EscapeSqlLiteral(dataServer) + "' to '"
                                                + EscapeSqlLiteral(diretoryServer)
                                                + EscapeSqlLiteral(toFilePathOrDatabaseName) + ".mdf"
                                                + "', move '"
                                                + EscapeSqlLiteral(dataServer)
                                                + "_log ' to '"
                                                + EscapeSqlLiteral(diretoryServer)
                                                + EscapeSqlLiteral(toFilePathOrDatabaseName) + ".ldf'";
                    
                        resultRestore = base.ExecuteNonQuery(query);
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
            if (resultRestore == -1)
            {
                resultRestore = 1;
            }

            return resultRestore;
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
        /// Método que retorna um DataSet com os dados gerados pela execução do sql informado
        /// </summary>
        /// <param name="sql">String</param>
        /// <returns>DataSet</returns>
        public DataSet GetDataSet(string sql)
        {
            // Each call returns a new DataSet. Errors propagate, and the Try variants return null
            // instead.
            DataSet resultDataSet = new DataSet();

            this.Fill(resultDataSet, sql);

            return resultDataSet;
        }

        /// <summary>
        /// Método que retorna um DataSet com os dados gerados pela execução do sql informado
        /// </summary>
        /// <param name="tableName">String</param>
        /// <param name="sql">String</param>
        /// <returns>DataSet</returns>
        public DataSet GetDataSet(string tableName, string sql)
        {
            DataSet resultDataSet = new DataSet();

            this.Fill(resultDataSet, tableName, sql);

            return resultDataSet;
        }

        /// <summary>
        /// Método que retorna um DataSet com os dados gerados pela execução do sql informado
        /// </summary>
        /// <param name="sql">String</param>
        /// <param name="startRecord">Int</param>
        /// <param name="maxRecords">Int</param>
        /// <returns>DataSet</returns>
        public DataSet GetDataSet(string sql, int startRecord, int maxRecords)
        {
            DataSet resultDataSet = new DataSet();

            this.Fill(resultDataSet, sql, startRecord, maxRecords);

            return resultDataSet;
        }

        /// <summary>
        /// Método que retorna um DataSet com os dados gerados pela execução do sql informado
        /// </summary>
        /// <param name="tableName">String</param>
        /// <param name="sql">String</param>
        /// <param name="startRecord">Int</param>
        /// <param name="maxRecords">Int</param>
        /// <returns>DataSet</returns>
        public DataSet GetDataSet(string tableName, string sql, int startRecord, int maxRecords)
        {
            DataSet resultDataSet = new DataSet();

            this.Fill(resultDataSet, tableName, sql, startRecord, maxRecords);

            return resultDataSet;
        }

        /// <summary>
        /// Método que retorna um DataTable com os dados gerados pela execução do sql informado
        /// </summary>
        /// <param name="sql">String</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataTable(string sql)
        {
            DataTable resultDataTable = new DataTable();

            this.Fill(resultDataTable, sql);

            return resultDataTable;
        }

        /// <summary>
        /// Método que retorna um DataTable com os dados gerados pela execução do sql informado
        /// </summary>
        /// <param name="sql">String</param>
        /// <param name="startRecord">Int</param>
        /// <param name="maxRecords">Int</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataTable(string sql, int startRecord, int maxRecords)
        {
            DataTable resultDataTable = new DataTable();

            this.Fill(resultDataTable, sql, startRecord, maxRecords);

            return resultDataTable;
        }

        /// <summary>
        /// Método que retorna um DataSet com os dados gerados pela execução do sql informado caso aconteça erro
        /// retorna null
        /// </summary>
        /// <param name="sql">String</param>
        /// <returns>DataSet</returns>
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

        /// <summary>
        /// Método que retorna um DataSet com os dados gerados pela execução do sql informado caso aconteça erro
        /// retorna null
        /// </summary>
        /// <param name="tableName">String</param>
        /// <param name="sql">String</param>
        /// <returns>DataSet</returns>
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
        /// Método que retorna um DataSet com os dados gerados pela execução do sql informado caso aconteça erro
        /// retorna null
        /// </summary>
        /// <param name="sql">String</param>
        /// <param name="startRecord">Int</param>
        /// <param name="maxRecords">Int</param>
        /// <returns>DataSet</returns>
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
        /// Método que retorna um DataSet com os dados gerados pela execução do sql informado caso aconteça erro
        /// retorna null
        /// </summary>
        /// <param name="tableName">String</param>
        /// <param name="sql">String</param>
        /// <param name="startRecord">Int</param>
        /// <param name="maxRecords">Int</param>
        /// <returns>DataSet</returns>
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
        /// Método que retorna um DataTable com os dados gerados pela execução do sql informado caso aconteça erro
        /// retorna null
        /// </summary>
        /// <param name="sql">String</param>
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
        /// Método que retorna um DataTable com os dados gerados pela execução do sql informado caso aconteça erro
        /// retorna null
        /// </summary>
        /// <param name="sql">String</param>
        /// <param name="startRecord">Int</param>
        /// <param name="maxRecords">Int</param>
        /// <returns>DataTable</returns>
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
        /// Preenche um Dataset com os dados gerados pela execução do sql informado.
        /// </summary>
        /// <param name="dataSet">DataSet a ser preenchido</param>
        /// <param name="sql">String contendo o sql a ser executado para preencher o dataset</param>
        public int Fill(DataSet dataSet, string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }

            int result = 0;

            try
            {
                // Each call builds a new adapter and keeps it in dbDataAdapter, replacing the
                // previous one. SqlDataAdapter.Fill opens a closed connection and closes it again
                // afterwards, and it leaves an open connection open.
                dbDataAdapter = new SqlDataAdapter(sql, (SqlConnection)dbConnection);
                lastSqlExecuted = sql;

                // Only the Fill methods apply commandTimeout. The commands built locally elsewhere
                // in this class keep SqlCommand's default of 30 seconds.
                dbDataAdapter.SelectCommand.CommandTimeout = commandTimeout;

                // Without a table name the adapter names the new table "Table". The return value
                // is the number of rows added.
                result = dbDataAdapter.Fill(dataSet);
                lastSqlSucceded = sql;

                return result;
            }
            catch (Exception exc)
            {
                lastSqlError = sql;
                throw exc;
            }
        }

        /// <summary>
        /// Preenche um Dataset com os dados gerados pela execução do sql informado.
        /// </summary>
        /// <param name="dataSet">DataSet a ser preenchido</param>
        /// <param name="tableName">String contendo o nome da tabela a ser criada no dataset</param>
        /// <param name="sql">String contendo o sql a ser executado para preencher o dataset</param>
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

            int result = 0;

            try
            {
                dbDataAdapter = new SqlDataAdapter(sql, (SqlConnection)dbConnection);
                lastSqlExecuted = sql;

                dbDataAdapter.SelectCommand.CommandTimeout = commandTimeout;

                result = dbDataAdapter.Fill(dataSet, tableName);
                lastSqlSucceded = sql;

                return result;
            }
            catch (Exception exc)
            {
                lastSqlError = sql;
                throw exc;
            }
        }

        /// <summary>
        /// Preenche um Dataset com os dados gerados pela execução do sql informado.
        /// </summary>
        /// <param name="dataSet">DataSet a ser preenchido</param>
        /// <param name="sql">String contendo o sql a ser executado para preencher o dataset</param>
        /// <param name="startRecord">Numero que indica de onde começa preenchimento do Dataset</param>
        /// <param name="maxRecords">Numero de registros a serem usados para preencher o Dataset</param>
        public int Fill(DataSet dataSet, string sql, int startRecord, int maxRecords)
        {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }

            int result = 0;

            try
            {
                dbDataAdapter = new SqlDataAdapter(sql, (SqlConnection)dbConnection);
                lastSqlExecuted = sql;

                dbDataAdapter.SelectCommand.CommandTimeout = commandTimeout;

                // startRecord is zero-based, and maxRecords 0 means all remaining rows, so 20 and
                // 10 load the 21st to 30th rows. The skipped rows are still read from the server.
                // This overload always names the table "TableName".
                result = dbDataAdapter.Fill(dataSet, startRecord, maxRecords, "TableName");
                lastSqlSucceded = sql;

                return result;
            }
            catch (Exception exc)
            {
                lastSqlError = sql;
                throw exc;
            }
        }


        /// <summary>    
        /// Preenche um Dataset com os dados gerados pela execução do sql informado.
        /// </summary>
        /// <param name="dataSet">DataSet a ser preenchido</param>
        /// <param name="tableName">String contendo o nome da tabela a ser criada no dataset</param>
        /// <param name="sql">String contendo o sql a ser executado para preencher o dataset</param>
        /// <param name="startRecord">Numero que indica de onde começa preenchimento do Dataset</param>
        /// <param name="maxRecords">Numero de registros a serem usados para preencher o Dataset</param>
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

            int result = 0;

            try
            {
                dbDataAdapter = new SqlDataAdapter(sql, (SqlConnection)dbConnection);
                lastSqlExecuted = sql;

                dbDataAdapter.SelectCommand.CommandTimeout = commandTimeout;

                result = dbDataAdapter.Fill(dataSet, startRecord, maxRecords, tableName);
                lastSqlSucceded = sql;

                return result;
            }
            catch (Exception exc)
            {
                lastSqlError = sql;
                throw exc;
            }
        }

        /// <summary>
        /// Preenche um Dataset com os dados gerados pela execução do sql informado.
        /// </summary>
        /// <param name="dataTable">DataTable a ser preenchido</param>
        /// <param name="sql">String contendo o sql a ser executado para preencher o dataset</param>
        public int Fill(DataTable dataTable, string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }

            int result = 0;

            try
            {
                dbDataAdapter = new SqlDataAdapter(sql, (SqlConnection)dbConnection);
                lastSqlExecuted = sql;

                dbDataAdapter.SelectCommand.CommandTimeout = commandTimeout;

                result = dbDataAdapter.Fill(dataTable);
                lastSqlSucceded = sql;

                return result;
            }
            catch (Exception exc)
            {
                lastSqlError = sql;
                throw exc;
            }
        }

        /// <summary>
        /// Preenche um Dataset com os dados gerados pela execução do sql informado.
        /// </summary>
        /// <param name="dataTable">DataTable a ser preenchido</param>
        /// <param name="sql">String contendo o sql a ser executado para preencher o dataset</param>
        /// <param name="startRecord">Numero que indica de onde começa preenchimento do Dataset</param>
        /// <param name="maxRecords">Numero de registros a serem usados para preencher o Dataset</param>
        public int Fill(DataTable dataTable, string sql, int startRecord, int maxRecords)
        {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }

            int result = 0;

            try
            {
                dbDataAdapter = new SqlDataAdapter(sql, (SqlConnection)dbConnection);
                lastSqlExecuted = sql;

                dbDataAdapter.SelectCommand.CommandTimeout = commandTimeout;

                // The same paging rule applies here, loading straight into the given table.
                result = dbDataAdapter.Fill(startRecord, maxRecords, dataTable);
                lastSqlSucceded = sql;

                return result;
            }
            catch (Exception exc)
            {
                lastSqlError = sql;
                throw exc;
            }
        }

        /// <summary>
        /// Preenche um Dataset com os dados gerados pela execução do sql informado.
        /// </summary>
        /// <param name="dataSet">DataSet a ser preenchido</param>
        /// <param name="sql">String contendo o sql a ser executado para preencher o dataset</param>
        /// <returns>Numero de linhas afetadas na execução do comando</returns>
        public int TryFill(DataSet dataSet, string sql)
        {
            // Returns 0 on failure, the same value as a query that returns no rows.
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
        /// Preenche um Dataset com os dados gerados pela execução do sql informado.
        /// </summary>
        /// <param name="dataSet">DataSet a ser preenchido</param>
        /// <param name="tableName">String contendo o nome da tabela a ser criada no dataset</param>
        /// <param name="sql">String contendo o sql a ser executado para preencher o dataset</param>
        /// <returns>Numero de linhas afetadas na execução do comando</returns>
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
        /// Preenche um Dataset com os dados gerados pela execução do sql informado.
        /// </summary>
        /// <param name="dataSet">DataSet a ser preenchido</param>
        /// <param name="sql">String contendo o sql a ser executado para preencher o dataset</param>
        /// <param name="startRecord">Numero que indica de onde começa preenchimento do Dataset</param>
        /// <param name="maxRecords">Numero de registros a serem usados para preencher o Dataset</param>
        /// <returns>Numero de linhas afetadas na execução do comando</returns>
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
        /// Preenche um Dataset com os dados gerados pela execução do sql informado.
        /// </summary>
        /// <param name="dataSet">DataSet a ser preenchido</param>
        /// <param name="tableName">String contendo o nome da tabela a ser criada no dataset</param>
        /// <param name="sql">String contendo o sql a ser executado para preencher o dataset</param>
        /// <param name="startRecord">Numero que indica de onde começa preenchimento do Dataset</param>
        /// <param name="maxRecords">Numero de registros a serem usados para preencher o Dataset</param>
        /// <returns>Numero de linhas afetadas na execução do comando</returns>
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
        /// Preenche um Dataset com os dados gerados pela execução do sql informado.
        /// </summary>
        /// <param name="dataTable">DataTable a ser preenchido</param>
        /// <param name="sql">String contendo o sql a ser executado para preencher o dataset</param>
        /// <returns>Numero de linhas afetadas na execução do comando</returns>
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
        /// Preenche um Dataset com os dados gerados pela execução do sql informado.
        /// </summary>
        /// <param name="dataTable">DataTable a ser preenchido</param>
        /// <param name="sql">String contendo o sql a ser executado para preencher o dataset</param>
        /// <param name="startRecord">Numero que indica de onde começa preenchimento do Dataset</param>
        /// <param name="maxRecords">Numero de registros a serem usados para preencher o Dataset</param>
        /// <returns>Numero de linhas afetadas na execução do comando</returns>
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
        /// Busca o proximo codigo da tabela baseado no seu valor de auto incremento
        /// </summary>
        /// <param name="tableName">nome da tabela</param>
        /// <returns>Próximo Id</returns>
        public int GetNextIdentID(string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException("tableName cannot be null or empty." + tableName);
            }

            // -1 stays the result when no row is read. A NULL from the server is passed to
            // ConvertType.ToInt32OrDefault with -1 as its fallback.
            int resultId = -1;

            // IDENT_CURRENT gives the last identity value issued for the table and IDENT_INCR its
            // step, so a last value of 41 with step 1 gives 42. The table name goes in as a string
            // literal, not bracketed, so "dbo.Orders" is written as it is. Nothing reserves the
            // number: another insert can take it before the caller uses it.
            string cmdText = " select ident_current('"
                            + EscapeSqlLiteral(tableName) + "') + ident_incr ('"
                            + EscapeSqlLiteral(tableName) + "') ";
            try
            {
                SqlCommand dbCommand = new SqlCommand(cmdText, (SqlConnection)dbConnection);
                this.Open();
                lastSqlExecuted = cmdText;

                SqlDataReader reader = dbCommand.ExecuteReader();
                lastSqlSucceded = cmdText;

                while (reader.Read())
                {
                    resultId = ConvertType.ToInt32OrDefault(reader[0], -1);
                }
                reader.Close();
            }
            catch (Exception e)
            {
                lastSqlError = cmdText;
                throw e;
            }
            finally
            {
                this.Close();
            }
            return resultId;
        }

        public int TryGetNextIdentID(string tableName)
        {
            try
            {
                return this.GetNextIdentID(tableName);
            }
            catch
            {
                // Failure returns 0, whereas GetNextIdentID itself uses -1 when it gets no value.
                return 0;
            }
        }

        /// <summary>
        /// Busca o proximo codigo da tabela baseado em uma coluna númerica
        /// </summary>
        /// <param name="tableName">nome da tabela</param>
        /// <param name="columnName">coluna númerica</param>
        /// <returns>Próximo Id</returns>
        public int GetNextID(string tableName, string columnName)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
            }
            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException(" columnNamed cannot be null or empty." + columnName);
            }

            int resultId = -1;

            // "dbo.Orders" with "Id" gives "select max([Id]) from [dbo].[Orders]". The column is
            // quoted as a single part, so it must not carry a table prefix.
            string cmdText = "select max(" + QuoteIdentifier(columnName) + ") from " + QuoteMultiPartIdentifier(tableName);

            try
            {

                SqlCommand dbCommand = new SqlCommand(cmdText, (SqlConnection)dbConnection);
                this.Open();
                lastSqlExecuted = cmdText;

                SqlDataReader reader = dbCommand.ExecuteReader();
                lastSqlSucceded = cmdText;

                while (reader.Read())
                {
                    resultId = ConvertType.ToInt32OrDefault(reader[0], -1);

                    // -1 is the fallback value and is returned without adding 1. Otherwise the
                    // next number is the maximum plus one, so 17 gives 18. As with GetNextIdentID,
                    // the number is not reserved.
                    if (resultId != -1)
                    {
                        resultId++;
                    }

                    // MAX returns a single row, so the loop stops after it.
                    break;
                }
                reader.Close();
            }
            catch (Exception e)
            {
                lastSqlError = cmdText;
                throw e;
            }
            finally
            {
                this.Close();
            }
            return resultId;

        }

        /// <summary>
        /// Busca o proximo codigo da tabela baseado em uma coluna númerica
        /// </summary>
        /// <param name="tableName">nome da tabela</param>
        /// <param name="columnName">coluna númerica</param>
        /// <returns>Próximo Id</returns>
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
        /// Verifica se a base de dados existe.
        /// </summary>
        /// <param name="databaseName">Nome da base a ser verificada.</param>
        /// <returns>bool</returns>
        public bool ExistsDatabase(string databaseName)
        {
            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException(" databaseName cannot be null or empty." + databaseName);
            }

            try
            {
                // The name is compared as a string literal, so case sensitivity follows the server
                // collation. Fill creates Tables[0] from the result schema even when no row
                // matches, so an unknown name gives false rather than an error.
                string sql = "select * from sys.databases where name = '" + EscapeSqlLiteral(databaseName) + "'";

                DataSet resultQuery = new DataSet();

                this.Fill(resultQuery, sql);

                DataTable tableData = resultQuery.Tables[0];

                bool result = tableData.Rows.Count > 0;

                return result;
            }
            catch (Exception exc)
            {
                throw exc;
            }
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
        /// Verifica se a base de dados existe.
        /// </summary>
        /// <param name="databaseName">Nome da base a ser verificada.</param>
        /// <param name="tableName">Nome da tabela a ser verificada.</param>
        /// <returns>bool</returns>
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

            if (!this.ExistsDatabase(databaseName))
            {
                return false;
            }
            string sql = " select * from sys.databases db, " + QuoteIdentifier(databaseName) + ".sys.tables tb where db.name = '"
                                    + EscapeSqlLiteral(databaseName) + "' and tb.name = '" + EscapeSqlLiteral(tableName) + "'";
            try
            {
                DataSet resultQuery = new DataSet();

                this.Fill(resultQuery, sql);

                DataTable tableData = resultQuery.Tables[0];

                bool result = tableData.Rows.Count > 0;

                return result;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }


        /// <summary>
        /// Verifica se determinada tabela existe na base de dados.
        /// </summary>
        /// <param name="tableName">Nome da tabela a ser verificada.</param>
        /// <returns>bool</returns>
        public bool ExistsTable(string tableName)
        {
            // Uses the database name given to the constructor. When none was given it is empty,
            // and ExistsDatabaseTable throws ArgumentNullException.
            return ExistsDatabaseTable(_databaseName, tableName);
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
        /// Verifica determinada tabela em uma base de dados está aderente a um determinado schema
        /// </summary>
        /// <param name="schemaName">Nome do Schema</param>
        /// <param name="databaseName">Nome da base de dados</param>
        /// <param name="tableName">Nome d tabela</param>
        /// <returns>True ou False</returns>
        public bool DatabaseTableExists(string schemaName, string databaseName, string tableName)
        {
            // Arguments are checked in the order databaseName, tableName, schemaName, not in
            // parameter order.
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


            StringBuilder sql = new StringBuilder();
            // The database name appears twice. It is bracket-quoted in the three-part name, which
            // lets the query read another database on the same server, and it is compared as a
            // literal with TABLE_CATALOG. INFORMATION_SCHEMA.TABLES also lists views, so a view
            // with that name gives true as well. An unknown database raises a server error, which
            // the Try variant turns into false.
            sql.Append("select * from ").Append(QuoteIdentifier(databaseName)).Append(".INFORMATION_SCHEMA.TABLES where TABLE_NAME='").Append(EscapeSqlLiteral(tableName));
            sql.Append("' and TABLE_CATALOG='").Append(EscapeSqlLiteral(databaseName)).Append("' and TABLE_SCHEMA='").Append(EscapeSqlLiteral(schemaName)).Append("'" );

			DataTable dtTemp = new DataTable();
			this.Fill(dtTemp, sql.ToString());

            bool result = dtTemp.Rows.Count > 0;

            return result;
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

        public int ExecuteFunction(string functionName, params ObjectParameter[] parameters)
        {
            if (string.IsNullOrEmpty(functionName))
            {
                throw new ArgumentNullException("functionName cannot be null or empty." + functionName);
            }

            int result = 0;
            // SqlConnection.Open throws InvalidOperationException when the connection is already
            // open, so the connection must be closed on entry.
            dbConnection.Open();

            try
            {
                // The shared dbCommand field is replaced by this stored-procedure command, so later
                // readers of the DbCommand property see it.
                dbCommand = new SqlCommand(functionName, (SqlConnection)dbConnection);
                dbCommand.CommandType = CommandType.StoredProcedure;

                SqlCommand objCommand = (SqlCommand)dbCommand;

                if (parameters != null && parameters.Length > 0)
                {
                    // Only the first element is checked for null, and when it is null no parameter is
                    // added at all. AddWithValue infers each SQL type from the .NET value.
                    if (parameters[0] != null)
                    {
                        foreach (ObjectParameter parm in parameters)
                        {
                            objCommand.Parameters.AddWithValue(parm.Name, parm.Value);
                        }
                    }
                }

                result = objCommand.ExecuteNonQuery();
            }
            finally
            {
                dbConnection.Close();
            }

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
        /// Libera objetos com conexão.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Verifica o status da conexão
        /// </summary>
        /// <returns>bool</returns>
        public bool IsConnected()
        {
            return base.IsConnected();
        }

        /// <summary>
        /// Gera o objeto do comando de execução do sql.
        /// </summary>
        /// <returns>DbCommand</returns>
        public DbCommand CreateDbCommand()
        {
            // A fresh command bound to the current connection. It is not stored in dbCommand.
            SqlCommand resultCommand = new SqlCommand();
            resultCommand.Connection = (SqlConnection)dbConnection;

            return resultCommand;
        }

        /// <summary>
        /// Permite que todos os valores sejam convertidos de acordo com o SGBD.
        /// Caso deseje que valores possam ser nulos, utilize o outro método e forneça
        /// "true" como parametro.
        /// </summary>
        /// <param name="dbType">O tipo do dado a ser convertido.</param>
        /// <param name="value">O valor a ser convertido em uma string de acordo com o SGBD. Caso value venha Null,
        /// será retornado "null".</param>
        /// <returns>string</returns>
        public string GetStrDbValue(DbType dbType, object value)
        {
            // Passes isNullable as false.
            return GetStrDbValue(dbType, value, false);
        }

        /// <summary>
        /// Permite que os dados informados sejam convertidos em uma string de acordo com o SGBD.
        /// </summary>
        /// <param name="dbType">O tipo do dado a ser convertido.</param>
        /// <param name="value">O valor a ser convertido em uma string de acordo com o SGBD. Caso value venha Null,
        /// será retornado "null".</param>
        /// <param name="isNullable">Informa se o valor é nulo.</param>
        /// <returns>string</returns>
        public string GetStrDbValue(DbType dbType, object value, bool isNullable)
        {
            return DBValue.StrDbValue(DbConnectionProvider.SqlServer, dbType, value, isNullable);
        }
        #endregion Metodos Publicos

        #region Inicialização
        /// <summary>
        /// Inicializa o objeto com 
        ///     -Connection, 
        ///     -Command, 
        ///     -Nome da Base, 
        ///     -Nome do Servidor 
        ///     -Usuario de conexao 
        ///     -Senha
        /// </summary>
        private void Init(string databaseServerName, string databaseName,
            string databaseUserName, string databaseUserPassword, string databasePort)
        {
            // InitDbVars must run first. ConnectionString reads the fields it sets, and
            // InitIOSettings fills the _ioSettings defaults that the shorter BackupDatabase and
            // RestoreDatabase overloads read.
            InitDbVars(databaseServerName, databaseName,
                       databaseUserName, databaseUserPassword, databasePort);

            dbConnection = new SqlConnection(ConnectionString);
            dbCommand = new SqlCommand();
            dbCommand.Connection = (SqlConnection)dbConnection;
        }

        /// <summary>
        /// Inicializa as variaveis padroes
        /// </summary>
        private void InitDbVars(string databaseServerName, string databaseName,
            string databaseUserName, string databaseUserPassword, string databasePort)
        {
            InitIOSettings();

            this._serverName = databaseServerName;
            this._databaseName = databaseName;
            this._userName = databaseUserName;
            this._userPassword = databaseUserPassword;
            this._serverPort = databasePort;
        }
        #endregion Inicialização
    }
}
