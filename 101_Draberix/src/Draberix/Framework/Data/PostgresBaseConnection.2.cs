/*
 * Connects to a PostgreSQL server through Npgsql on top of BaseConnection, which holds the shared
 * dbConnection, dbCommand and the lastSqlExecuted, lastSqlSucceded and lastSqlError trail. The
 * constructors store server, database, user, password and port, and Init builds an
 * NpgsqlConnection from ConnectionString; one constructor instead adopts an existing connection.
 * Queries run through NpgsqlDataAdapter Fill overloads, which the DataSet, DataTable, existence
 * and next-id helpers build on. Each step records its SQL before running and then marks success or
 * error. Every throwing method has a Try twin that returns 0, null, false or the local clock
 * instead, and backups and restores run pg_dump and pg_restore as child processes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Objects;
using System.Data.Common;
using Npgsql;

namespace Draberix.Framework.Data
{
    /// <summary>
    /// Classe de conexão com um servidor PostgreSQL.
    /// </summary>
    [Serializable]
    public class PostgresBaseConnection : BaseConnection, IBaseConnection, IDisposable
    {
        /// <summary>
        /// The same value that Provider returns.
        /// </summary>
        private const DbConnectionProvider DRIVER = DbConnectionProvider.Postgre;
        /// <summary>
        /// Replaced by a new adapter on every Fill call, so it holds only the adapter used last.
        /// </summary>
        private NpgsqlDataAdapter dbNpgsqlDataAdapter;
        /// <summary>
        /// These five fields start empty and are set only through InitDbVars. ConnectionString and
        /// RunPgTool read them.
        /// </summary>
        private string _databaseName = "";
        private string _userName = "";
        private string _serverName = "";
        private string _userPassword = "";
        private string _serverPort = "";

        /// <summary>
        /// Adopts a ready connection. All five connection fields are set to "", so ConnectionString
        /// does not describe dbConnection here, and ExistsTable falls back to
        /// dbConnection.Database.
        /// </summary>
        public PostgresBaseConnection(DbConnection dbConnection)
            : base()
        {
            InitDbVars("", "", "", "", "");
            this.dbConnection = dbConnection;
            dbCommand = new NpgsqlCommand();
            // The cast requires an NpgsqlConnection; any other DbConnection throws
            // InvalidCastException.
            dbCommand.Connection = (NpgsqlConnection)this.dbConnection;
        }
        public PostgresBaseConnection()
        {
            // Even with every value empty, Init still builds an NpgsqlConnection and a command
            // bound to it.
            Init("", "", "", "", "");
        }
        public PostgresBaseConnection(string databaseServerName)
        {
            Init(databaseServerName, "", "", "", "");
        }
        public PostgresBaseConnection(string databaseServerName, string databaseName)
        {
            Init(databaseServerName, databaseName, "", "", "");
        }
        public PostgresBaseConnection(string databaseServerName, string databaseName, string databaseUserName)
        {
            Init(databaseServerName, databaseName, databaseUserName, "", "");
        }
        public PostgresBaseConnection(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword)
        {
            Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, "");
        }
        public PostgresBaseConnection(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
        {
            // The other string constructors pass "" for each trailing value they omit and end up
            // here in Init.
            Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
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

        public DbConnectionProvider Provider
        {
            get { return DbConnectionProvider.Postgre; }
        }

        public DbConnection DbConnection
        {
            get { return dbConnection; }
            set { dbConnection = value; }
        }

        /// <summary>
        /// The command that DatabaseCommand reads and writes through the connection.
        /// DatabaseCommand and ExecuteFunction both replace it.
        /// </summary>
        public DbCommand DbCommand
        {
            get { return dbCommand; }
            set { dbCommand = value; }
        }
        
        /// <summary>
        /// The trail works in three steps. LastSqlExecuted is set before a statement runs,
        /// LastSqlSucceded is set after it works, and LastSqlError is set when it fails, so after a
        /// failure LastSqlSucceded still holds the previous success.
        /// </summary>
        public string LastSqlSucceded
        {
            get { return lastSqlSucceded; }
            set { lastSqlSucceded = value; }
        }
        
        public string LastSqlExecuted
        {
            get { return lastSqlExecuted; }
            set { lastSqlExecuted = value; }
        }
        
        public string LastSqlError
        {
            get { return lastSqlError; }
            set { lastSqlError = value; }
        }
        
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

        /// <summary>
        /// Retorna a string de conexão.
        /// </summary>
        public string ConnectionString
        {
            // Rebuilt on each read. For example, server "db1", port "5433", user "app" and
            // database "main" give "Server=db1; Port=5433; User Id=app; Password=…; Database=main;
            // ". An empty value leaves an empty key such as "Port=; ".
            get { return "Server=" + ServerName + "; Port=" + ServerPort + "; User Id=" + UserName +
                    "; Password=" + UserPassword + "; Database=" + DatabaseName + "; "; }
        }
        public DateTime GetDateTimeServer()
        {
            string sql = "SELECT CURRENT_TIMESTAMP;";
            // Uses its own NpgsqlCommand on dbConnection, so the shared dbCommand and its text are
            // left untouched.
            NpgsqlCommand npgCmd = new NpgsqlCommand(sql, (NpgsqlConnection)dbConnection);
            NpgsqlDataReader npgReader = null;
            // Stays the local clock if the reader returns no row.
            DateTime dtime = DateTime.Now;
            
            try
            {
                Open();
                // Set after Open. If Open throws, LastSqlError becomes this query while
                // LastSqlExecuted still holds the previous text.
                lastSqlExecuted = sql;
                npgReader = npgCmd.ExecuteReader();
                lastSqlSucceded = sql ;

                if (npgReader.HasRows == true)
                {
                    npgReader.Read();
                    dtime = npgReader.GetDateTime(0);
                }
            }
            catch (Exception exc)
            {
                lastSqlError = sql;
                throw exc;
            }
            finally
            {
                // Runs even when the query fails, so the connection ends closed.
                Close();
            }

            return dtime;
        }

        public DateTime TryGetDateTimeServer()
        {
            try
            {
                // Any failure, including a connection failure, returns the local clock. The caller
                // cannot tell it apart from server time.
                return GetDateTimeServer();
            }
            catch { return DateTime.Now; }
        }
        /// <summary>
        /// Cria um banco de dados no servidor.
        /// </summary>
        /// <param name="databaseName">Nome do banco de dados a criar.</param>
        /// <returns>Retorna 1 se a operação foi realizada com sucesso.</returns>
        public int CreateDatabase(string databaseName)
        {
            if (string.IsNullOrEmpty(databaseName))
            {
                // An empty string also throws ArgumentNullException, with the value appended to
                // the message.
                throw new ArgumentNullException("databaseName cannot be null or empty." + databaseName);
            }

            // The name is added without quotes, so PostgreSQL folds it to lower case: "MyDb"
            // creates "mydb".
            string sql = "create database " + databaseName;
            // Runs through this class's ExecuteNonQuery, which rejects empty text and returns
            // whatever the base returns.
            return ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Cria um banco de dados no servidor.
        /// </summary>
        /// <param name="databaseName">Nome do banco de dados.</param>
        /// <returns>Retorna 1 se a operação foi realizada com sucesso, 
        /// case contrário retorna 0.</returns>
        public int TryCreateDatabase(string databaseName)
        {
            try
            {
                // Any failure, such as a database that already exists, returns 0.
                return CreateDatabase(databaseName);
            }
            catch { return 0; }
        }

        /// <summary>
        /// Cria c/ Create uma View no banco de dados.
        /// </summary>
        /// <param name="name">Nome da View a ser criada.</param>
        /// <param name="query">Query da nova view.</param>
        /// <returns>Returna 1 se a operação foi realizada com sucesso.</returns>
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
            // Builds "create view <name> as <query>" by concatenation, so query must be a complete
            // SELECT.
            string sql = "create view " + name + " as " + query;
            return ExecuteNonQuery(sql);
        }
        public int TryCreateView(string name, string query)
        {
            try
            {
                // Any failure, including the argument checks, returns 0.
                return CreateView(name, query);
            }
            catch { return 0; }
        }
        /// <summary>
        /// Abre a conexão com o banco de dados.
        /// </summary>
        public void Open()
        {
            base.Open();
        }
        
        /// <summary>
        /// Fecha a conexão com o banco de dados.
        /// </summary>
        public void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Executa um comando SQL que não retorna valores.
        /// </summary>
        /// <param name="cmdText">Comando SQL a ser executado.</param>
        /// <returns>Retorna 1 se a operação foi realizada com sucesso.</returns>
        public int ExecuteNonQuery(string cmdText)
        {
            if (string.IsNullOrEmpty(cmdText))
            {
                // Rejects null and "" before anything reaches the base.
                throw new ArgumentNullException("cmdText cannot be null or empty." + cmdText);
            }
            return base.ExecuteNonQuery(cmdText);
        }

        /// <summary>
        /// Executa um comando SQL que não retorna valores.
        /// </summary>
        /// <param name="cmdText">Comando SQL a ser executado.</param>
        /// <returns>Retorna 1 se a operação foi realizada com sucesso, 
        /// case contrário retrona 0.</returns>
        public int TryExecuteNonQuery(string cmdText)
        {
            try
            {
                // Returns 0 on failure, which is also a possible count of affected rows.
                return ExecuteNonQuery(cmdText);
            }
            catch { return 0; }
        }

        /// <summary>
        /// Retorna uma lista de objetos.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto da lista.</typeparam>
        /// <param name="queryText">Query a animar.</param>
        /// <returns>Retorna uma lista de objetos animados.</returns>
        public List<T> GetListData<T>(string queryText) where T : class, new()
        {
            if (string.IsNullOrEmpty(queryText))
            {
                throw new ArgumentNullException("queryText cannot be null or empty." + queryText);
            }
            List<T> obj = null;
            try
            {
                // Recorded before the base call, so a failing query is named in both
                // LastSqlExecuted and LastSqlError.
                lastSqlExecuted = queryText;
                obj = base.GetListData<T>(queryText);
                lastSqlSucceded = queryText;
            }
            catch
            {
                lastSqlError = queryText;
                // A bare throw rethrows the original exception after the error text is recorded.
                throw;
            }
            return obj;
        }

        /// <summary>
        /// Retorna uma lista de objetos caso a operação seja realizada com sucesso, case 
        /// contrário retorna null.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto da lista.</typeparam>
        /// <param name="queryText">Query a animar.</param>
        /// <returns>Retorna uma lista de objetos caso a operação seja realizada com sucesso, 
        /// case contrário retorna null.</returns>
        public List<T> TryGetListData<T>(string queryText) where T : class, new()
        {
            List<T> obj = null;
            try
            {
                // Returns null on failure, which a caller can tell apart from an empty list on
                // success.
                return GetListData<T>(queryText);
            }
            catch { return obj; }
        }
        
        /// <summary>
        /// Retorna um objeto DataSet.
        /// </summary>
        /// <param name="sql">Comando a ser executado.</param>
        /// <returns>Retorna um objeto DataSet.</returns>
        public DataSet GetDataSet(string sql)
        {
            DataSet ds = new DataSet();
            // The adapter puts the rows in a table named "Table", the DbDataAdapter default source
            // table name.
            Fill(ds, sql);
            return ds;
        }

        /// <summary>
        /// Retorna um objeto DataSet.
        /// </summary>
        /// <param name="tableName">Nome da table em memória.</param>
        /// <param name="sql">Comando a ser executado.</param>
        /// <returns>Retorna um objeto DataSet.</returns>
        public DataSet GetDataSet(string tableName, string sql)
        {
            DataSet ds = new DataSet();
            // The rows land in a table named tableName, which is created if missing.
            Fill(ds, tableName, sql);
            return ds;
        }

        /// <summary>
        /// Retorna um objeto DataSet.
        /// </summary>
        /// <param name="sql">Comando a ser executado.</param>
        /// <param name="startRecord">Registro inicial.</param>
        /// <param name="maxRecords">Número de registros a ser trazidos.</param>
        /// <returns>Retorna um objeto DataSet.</returns>
        public DataSet GetDataSet(string sql, int startRecord, int maxRecords)
        {
            DataSet ds = new DataSet();
            // The paged rows land in a table literally named "TableName", the name that Fill
            // overload passes.
            Fill(ds, sql, startRecord, maxRecords);
            return ds;
        }
        
        /// <summary>
        /// Retorna um objeto DataSet.
        /// </summary>
        /// <param name="tableName">Nome da table em memória.</param>
        /// <param name="sql">Comando a ser executado.</param>
        /// <param name="startRecord">Registro inicial.</param>
        /// <param name="maxRecords">Número de registros a ser trazidos.</param>
        /// <returns>Retorna um objeto DataSet.</returns>
        public DataSet GetDataSet(string tableName, string sql, int startRecord, int maxRecords)
        {
            DataSet ds = new DataSet();
            Fill(ds, tableName, sql, startRecord, maxRecords);
            return ds;
        }
        
        /// <summary>
        /// Retorna um objeto DataTable.
        /// </summary>
        /// <param name="sql">Comando a ser executado.</param>
        /// <returns>Retorna um objeto DataTable.</returns>
        public DataTable GetDataTable(string sql)
        {
            DataTable dt = new DataTable();
            // Fills a new, unnamed DataTable. Columns come from the result.
            Fill(dt, sql);
            return dt;
        }

        /// <summary>
        /// Retorna um objeto DataTable.
        /// </summary>
        /// <param name="sql">Comando a ser executado.</param>
        /// <param name="startRecord">Registro inicial.</param>
        /// <param name="maxRecords">Número de registros a ser trazidos.</param>
        /// <returns>Retorna um objeto DataTable.</returns>
        public DataTable GetDataTable(string sql, int startRecord, int maxRecords)
        {
            DataTable dt = new DataTable();
            Fill(dt, sql, startRecord, maxRecords);
            return dt;
        }
        
        /// <summary>
        /// Retorna um objeto DataSet caso a operação seja realizada com sucesso, 
        /// caso contrário retorna null.
        /// </summary>
        /// <param name="sql">Comando a ser executado.</param>
        /// <returns>Retorna um objeto DataSet caso a operação seja realizada 
        /// com sucesso, caso contrário retorna null.</returns>
        public DataSet TryGetDataSet(string sql)
        {
            try
            {
                // Returns null on any failure, including empty sql.
                return GetDataSet(sql);
            }
            catch { return null; }
        }

        /// <summary>
        /// Retorna um objeto DataSet caso a operação seja realizada com sucesso, 
        /// caso contrário retorna null.
        /// </summary>
        /// <param name="tableName">Nome da table em memória.</param>
        /// <param name="sql">Comando a ser executado.</param>
        /// <returns>Retorna um objeto DataSet caso a operação seja realizada 
        /// com sucesso, caso contrário retorna null.</returns>
        public DataSet TryGetDataSet(string tableName, string sql)
        {
            try
            {
                return GetDataSet(tableName, sql);
            }
            catch { return null; }
        }

        /// <summary>
        /// Retorna um objeto DataSet caso a operação seja realizada com sucesso, 
        /// caso contrário retorna null.
        /// </summary>
        /// <param name="sql">Comando a ser executado.</param>
        /// <param name="startRecord">Registro inicial.</param>
        /// <param name="maxRecords">Número de registros a trazer.</param>
        /// <returns>Retorna um objeto DataSet caso a operação seja realizada 
        /// com sucesso, caso contrário retorna null.</returns>
        public DataSet TryGetDataSet(string sql, int startRecord, int maxRecords)
        {
            try
            {
                return GetDataSet(sql, startRecord, maxRecords);
            }
            catch { return null; }
        }
        
        /// <summary>
        /// Retorna um objeto DataSet caso a operação seja realizada com sucesso, 
        /// caso contrário retorna null.
        /// </summary>
        /// <param name="tableName">Nome da table em memória.</param>
        /// <param name="sql">Comando a ser executado.</param>
        /// <param name="startRecord">Registro inicial.</param>
        /// <param name="maxRecords">Número de registros a ser trazidos.</param>
        /// <returns>Retorna um objeto DataSet caso a operação seja realizada 
        /// com sucesso, caso contrário retorna null.</returns>
        public DataSet TryGetDataSet(string tableName, string sql, int startRecord, int maxRecords)
        {
            try
            {
                // Returns null on any failure; startRecord and maxRecords follow the paged Fill
                // rules.
                return GetDataSet(tableName, sql, startRecord, maxRecords);
            }
            catch { return null; }
        }

        /// <summary>
        /// Retorna um objeto DataTable caso a operação seja realizada com sucesso, 
        /// caso contrário retorna null.
        /// </summary>
        /// <param name="sql">Comando a ser executado.</param>
        /// <returns>Retorna um objeto DataTable caso a operação seja realizada 
        /// com sucesso, caso contrário retorna null.</returns>
        public DataTable TryGetDataTable(string sql)
        {
            try
            {
                // Returns null on any failure.
                return GetDataTable(sql);
            }
            catch { return null; }
        }

        /// <summary>
        /// Retorna um objeto DataTable caso a operação seja realizada com sucesso, 
        /// caso contrário retorna null.
        /// </summary>
        /// <param name="sql">Comando a ser executado.</param>
        /// <param name="startRecord">Registro inicial.</param>
        /// <param name="maxRecords">Número de registro a ser trazidos.</param>
        /// <returns>Retorna um objeto DataTable caso a operação 
        /// seja realizada com sucesso, caso contrário retrona null.</returns>
        public DataTable TryGetDataTable(string sql, int startRecord, int maxRecords)
        {
            try
            {
                // Returns null on any failure; paging follows the DataTable paged Fill.
                return GetDataTable(sql, startRecord, maxRecords);
            }
            catch { return null; }
        }
        
        /// <summary>
        /// Preenche o DataSet informado.
        /// </summary>
        /// <param name="dataSet">Objeto dataSet para preencher.</param>
        /// <param name="sql">Comando a ser executado.</param>
        /// <returns>Retorna o número de linhas afetadas pelo comando.</returns>
        public int Fill(DataSet dataSet, string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int numReg = 0;
            try
            {
                // A new adapter per call, with sql as its select command on dbConnection.
                // DbDataAdapter.Fill opens a closed connection and closes it afterwards, and
                // leaves an open one open.
                dbNpgsqlDataAdapter = new NpgsqlDataAdapter(sql, (NpgsqlConnection)dbConnection);
                lastSqlExecuted = sql;
                // Returns the number of rows added to the DataSet.
                numReg = dbNpgsqlDataAdapter.Fill(dataSet);
                lastSqlSucceded = sql;
            }
            catch (Exception exc)
            {
                lastSqlError = sql;
                throw exc;
            }
            return numReg;
        }

        /// <summary>
        /// Preenche o DataSet informado.
        /// </summary>
        /// <param name="dataSet">Objeto dataSet para preencher.</param>
        /// <param name="tableName">Nome da table em memória.</param>
        /// <param name="sql">Comando a ser executado.</param>
        /// <returns>Retorna o número de linhas afetadas pelo comando.</returns>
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
            int numReg = 0;
            try
            {
                dbNpgsqlDataAdapter = new NpgsqlDataAdapter(sql, (NpgsqlConnection)dbConnection);
                lastSqlExecuted = sql;
                // Maps the first result into a DataTable named tableName, created if missing.
                // Further result sets get the name followed by 1, 2 and so on.
                numReg = dbNpgsqlDataAdapter.Fill(dataSet, tableName);
                lastSqlSucceded = sql;
            }
            catch (Exception exc)
            {
                lastSqlError = sql;
                throw exc;
            }
            return numReg;
        }

        /// <summary>
        /// Preenche o DataSet informado.
        /// </summary>
        /// <param name="dataSet">Objeto dataSet para preencher.</param>
        /// <param name="sql">Comando a ser executado.</param>
        /// <param name="startRecord">Registro inicial.</param>
        /// <param name="maxRecords">Número de registro a trazer.</param>
        /// <returns>Retorna o número de linhas afetadas pelo comando.</returns>
        public int Fill(DataSet dataSet, string sql, int startRecord, int maxRecords)
        {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int numReg = 0;
            try
            {
                dbNpgsqlDataAdapter = new NpgsqlDataAdapter(sql, (NpgsqlConnection)dbConnection);
                lastSqlExecuted = sql;
                // startRecord is zero-based and maxRecords 0 means all remaining rows. For
                // example, startRecord 20 and maxRecords 10 keep the 21st to 30th rows, in a table
                // named "TableName".
                numReg = dbNpgsqlDataAdapter.Fill(dataSet, startRecord, maxRecords, "TableName");
                lastSqlSucceded = sql;
            }
            catch (Exception exc)
            {
                lastSqlError = sql;
                throw exc;
            }
            return numReg;
        }

        /// <summary>
        /// Preenche o DataSet informado.
        /// </summary>
        /// <param name="dataSet">Objeto DataSet para preencher. </param>
        /// <param name="tableName">Nome da table em memória.</param>
        /// <param name="sql">Comando a ser executado.</param>
        /// <param name="startRecord">Registro inicial.</param>
        /// <param name="maxRecords">Número de registro a trazer.</param>
        /// <returns>Retorna o número de linhas afetadas pelo comando.</returns>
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
            int numReg = 0;

            try
            {
                dbNpgsqlDataAdapter = new NpgsqlDataAdapter(sql, (NpgsqlConnection)dbConnection);

                lastSqlExecuted = sql;
                // Same paging rules as the overload above, but the rows go into the table named
                // tableName.
                numReg = dbNpgsqlDataAdapter.Fill(dataSet, startRecord, maxRecords, tableName);
                lastSqlSucceded = sql;
            }
            catch (Exception exc)
            {
                lastSqlError = sql;
                throw exc;
            }

            return numReg;
        }

        /// <summary>
        /// Preenche o DataSet informado.
        /// </summary>
        /// <param name="dataTable">Objeto DataTable para preencher.</param>
        /// <param name="sql">Comando a ser executado.</param>
        /// <returns>Retorna o número de linhas afetadas pelo comando.</returns>
        public int Fill(DataTable dataTable, string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int numReg = 0;

            try
            {
                dbNpgsqlDataAdapter = new NpgsqlDataAdapter(sql, (NpgsqlConnection)dbConnection);

                lastSqlExecuted = sql;
                // Fills the given table and adds any result columns it lacks.
                numReg = dbNpgsqlDataAdapter.Fill(dataTable);
                lastSqlSucceded = sql;
            }
            catch (Exception exc)
            {
                lastSqlError = sql;
                throw exc;
            }

            return numReg;
        }

        /// <summary>
        /// Preenche o DataSet informado.
        /// </summary>
        /// <param name="dataTable">Objeto DataTable para preencher.</param>
        /// <param name="sql">Comando a ser executado.</param>
        /// <param name="startRecord">Registro inicial.</param>
        /// <param name="maxRecords">Número de registro a trazer.</param>
        /// <returns>Retorna o número de linhas afetadas pelo comando.</returns>
        public int Fill(DataTable dataTable, string sql, int startRecord, int maxRecords)
        {
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentNullException(" sql cannot be null or empty " + sql);
            }
            int numReg = 0;

            try
            {
                dbNpgsqlDataAdapter = new NpgsqlDataAdapter(sql, (NpgsqlConnection)dbConnection);

                lastSqlExecuted = sql;
                // Paged fill into the given table. For example, startRecord 0 and maxRecords 5
                // keep the first five rows.
                numReg = dbNpgsqlDataAdapter.Fill(startRecord, maxRecords, dataTable);
                lastSqlSucceded = sql;
            }
            catch (Exception exc)
            {
                lastSqlError = sql;
                throw exc;
            }

            return numReg;
        }

        /// <summary>
        /// Preenche o DataSet informado.
        /// </summary>
        /// <param name="dataSet">Objeto dataSet para preencher.</param>
        /// <param name="sql">Comando a ser executado.</param>
        /// <returns>Retorna o número de linhas afetadas pelo comando.</returns>
        public int TryFill(DataSet dataSet, string sql)
        {
            try
            {
                // Returns 0 on failure, which is the same as a query that added no rows.
                return Fill(dataSet, sql);
            }
            catch { return 0; }
        }

        /// <summary>
        /// Preenche o DataSet informado.
        /// </summary>
        /// <param name="dataSet">Objeto dataSet para preencher.</param>
        /// <param name="tableName">Nome da table em memória.</param>
        /// <param name="sql">Comando a ser executado.</param>
        /// <returns>Retorna o número de linhas afetadas pelo comando.</returns>
        public int TryFill(DataSet dataSet, string tableName, string sql)
        {
            try
            {
                return Fill(dataSet, tableName, sql);
            }
            catch { return 0; }
        }

        /// <summary>
        /// Preenche o DataSet informado.
        /// </summary>
        /// <param name="dataSet">Objeto dataSet para preencher.</param>
        /// <param name="sql">Comando a ser executado.</param>
        /// <param name="startRecord">Registro inicial.</param>
        /// <param name="maxRecords">Número de registros a trazer.</param>
        /// <returns>Retorna o número de linhas afetadas pelo comando.</returns>
        public int TryFill(DataSet dataSet, string sql, int startRecord, int maxRecords)
        {
            try
            {
                return Fill(dataSet, sql, startRecord, maxRecords);
            }
            catch { return 0; }
        }

        /// <summary>
        /// Preenche o DataSet informado.
        /// </summary>
        /// <param name="dataSet">Objeto DataSet para preencher. </param>
        /// <param name="tableName">Nome da table em memória.</param>
        /// <param name="sql">Comando a ser executado.</param>
        /// <param name="startRecord">Registro inicial.</param>
        /// <param name="maxRecords">Número de registro a trazer.</param>
        /// <returns>Retorna o número de linhas afetadas pelo comando.</returns>
        public int TryFill(DataSet dataSet, string tableName, string sql, int startRecord, int maxRecords)
        {
            try
            {
                return Fill(dataSet, tableName, sql, startRecord, maxRecords);
            }
            catch { return 0; }
        }

        /// <summary>
        /// Preenche o DataTable informado.
        /// </summary>
        /// <param name="dataTable">Objeto DataTable para preencher.</param>
        /// <param name="sql">Comando a ser executado.</param>
        /// <returns>Retorna o número de linhas afetadas pelo comando.</returns>
        public int TryFill(DataTable dataTable, string sql)
        {
            try
            {
                return Fill(dataTable, sql);
            }
            catch { return 0; }
        }

        /// <summary>
        /// Preenche o DataTable informado.
        /// </summary>
        /// <param name="dataTable">Objeto DataTable para preencher.</param>
        /// <param name="sql">Comando a ser executado.</param>
        /// <param name="startRecord">Registro inicial.</param>
        /// <param name="maxRecords">Número de registro a trazer.</param>
        /// <returns>Retorna o número de linhas afetadas pelo comando.</returns>
        public int TryFill(DataTable dataTable, string sql, int startRecord, int maxRecords)
        {
            try
            {
                return Fill(dataTable, sql, startRecord, maxRecords);
            }
            catch { return 0; }
        }

        /// <summary>
        /// Retorna o próximo Id de uma coluna.
        /// </summary>
        /// <param name="tableName">Nome da table.</param>
        /// <param name="columnName">Nome da coluna.</param>
        /// <returns>O próximo Id caso bem sucedido.</returns>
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
            // Example: table "orders" and column "id" give "select max(id) from orders". Both
            // names go into the text unquoted.
            string strSQL = "select max(" + columnName + ") from " + tableName;
            try
            {
                DataSet ds = new DataSet();
                Fill(ds, strSQL);
                // An aggregate without GROUP BY always returns exactly one row, so
                // Tables[0].Rows[0] exists.
                DataTable dt = ds.Tables[0];
                int id = 0;
                DataRow dr = dt.Rows[0];
                // If the max is 41, the next id is 42. An empty table gives NULL and the next id
                // is 1. A max outside the int range makes Convert.ToInt32 throw OverflowException.
                if (!dr.IsNull(0))
                    id = Convert.ToInt32(dr[0]) + 1;
                else
                    id = 1;

                return id;
            }
            catch(Exception exc)
            {
                // The exception is rethrown. Fill has already recorded the query in LastSqlError.
                throw exc;
            }
        }

        /// <summary>
        /// Retorna o próximo Id de uma coluna caso a operação seja realizada 
        /// com sucesso, case contrário retorna 0.
        /// </summary>
        /// <param name="tableName">Nome da table.</param>
        /// <param name="columnName">Nome da coluna.</param>
        /// <returns>O próximo Id de uma coluna caso a operação seja realizada
        /// com sucesso, case contrário retorna 0.</returns>
        public int TryGetNextID(string tableName, string columnName)
        {
            try
            {
                // Returns 0 on failure. A successful result is also 0 when the current max is -1.
                return GetNextID(tableName, columnName);
            }
            catch { return 0; }
        }
        
        /// <summary>
        /// Dispose no objeto.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Verifica se a conexão está aberta.
        /// </summary>
        /// <returns>True caso a conexão esteja aberta.</returns>
        public new bool IsConnected()
        {
            return base.IsConnected();
        }

        /// <summary>
        /// Verifica se o banco de dados informado existe no servidor.
        /// </summary>
        /// <param name="databaseName">Nome do banco de dados a verificar.</param>
        public bool ExistsDatabase(string databaseName)
        {
            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException(" databaseName cannot be null or empty." + databaseName);
            }

            // Single quotes are doubled, so o'neil becomes 'o''neil'. datname is compared exactly
            // and with case, so "MyDb" does not match a database created as mydb.
            string strSQL = "select * from pg_catalog.pg_database where datname='" + databaseName.Replace("'", "''") + "'";
            try
            {
                DataSet dst = new DataSet();
                Fill(dst, strSQL);
                DataTable dtb = dst.Tables[0];
                // The database exists when pg_database has at least one row with that name.
                bool isExists = (dtb.Rows.Count > 0);
                return isExists;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Verifica se o banco de dados informado existe no servidor.
        /// </summary>
        /// <param name="databaseName">Nome do banco de dados a verificar.</param>
        public bool TryExistsDatabase(string databaseName)
        {
            try
            {
                return ExistsDatabase(databaseName);
            }
            catch { return false; }
        }

        public bool ExistsTable(string tableName)
        {
            // Uses the database given to a constructor, or, when that is empty, the name of the
            // database dbConnection points at.
            return ExistsDatabaseTable(string.IsNullOrEmpty(_databaseName) ? dbConnection.Database : _databaseName, tableName);
        }

        public bool TryExistsTable(string tableName)
        {
            try
            {
                return ExistsTable(tableName);
            }
            catch { return false; }
        }

        /// <summary>
        /// Verifica se a tabela informada existe no banco de dados.
        /// </summary>
        /// <param name="databaseName">Nome o banco de dados.</param>
        /// <param name="tableName">Nome da tabela.</param>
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

            StringBuilder strSQL = new StringBuilder();

            try
            {
                strSQL.Append("select * from information_schema.tables where ");
                strSQL.Append(" table_catalog='");
                // Quotes are doubled as in ExistsDatabase. No schema filter is applied, so a table
                // of that name in any schema counts.
                strSQL.Append(databaseName.Replace("'", "''")).Append("' and table_name='").Append(tableName.Replace("'", "''")).Append("'");
                DataSet dst = new DataSet();
                // information_schema in PostgreSQL describes only the connected database and the
                // tables the user has rights on. A different databaseName therefore yields no rows
                // and returns false.
                Fill(dst, strSQL.ToString());

                DataTable dtb = dst.Tables[0];
                bool isExists = (dtb.Rows.Count > 0);
                return isExists;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Verifica se a tabela informada existe no banco de dados.
        /// </summary>
        /// <param name="databaseName">Nome o banco de dados.</param>
        /// <param name="tableName">Nome da tabela.</param>
        public bool TryExistsDatabaseTable(string databaseName, string tableName)
        {
            try
            {
                // Any exception, including the argument checks, returns false.
                return ExistsDatabaseTable(databaseName, tableName);
            }
            catch(Exception) { return false; }
        }

        /// <summary>
        /// Executa o procedimento de verificação da tabela informada e do banco de dados.
        /// </summary>
        /// <param name="databaseName">Nome da base de dados.</param>
        /// <param name="tableName">Nome da Tabela.</param>
        /// <returns>Retorna um bool com o resultado da validação.</returns>
        public bool DatabaseTableExists(string schemaName, string databaseName, string tableName)
        {
            // Checked in this order: databaseName, then tableName, then schemaName, even though
            // schemaName is the first parameter.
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
            StringBuilder strSQL = new StringBuilder();

            strSQL.Append("select * from information_schema.tables where ");
            // Adds a schema filter to the ExistsDatabaseTable query. For example, schemaName
            // "public" matches only public.tableName.
            strSQL.Append("table_schema='").Append(schemaName.Replace("'", "''")).Append("' and table_catalog='");
            strSQL.Append(databaseName.Replace("'", "''")).Append("' and table_name='").Append(tableName.Replace("'", "''")).Append("'");
            DataSet dst = new DataSet();
            // There is no catch here. Fill still records the query in LastSqlError before the
            // exception reaches the caller.
            Fill(dst, strSQL.ToString());
            DataTable dtb = dst.Tables[0];
            bool isExists = (dtb.Rows.Count > 0);
            return isExists;
        }


        /// <summary>
        /// Executa o procedimento de verificação da tabela informada e do banco de dados.
        /// </summary>
        /// <param name="databaseName">Nome da base de dados.</param>
        /// <param name="tableName">Nome da Tabela.</param>
        /// <returns>Retorna um bool com o resultado da validação.</returns>
        public bool TryDatabaseTableExists(string schemaName, string databaseName, string tableName)
        {
            try
            {
                // Any exception returns false, so false also covers a failed connection.
                return DatabaseTableExists(schemaName, databaseName, tableName);
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Executa uma function localizada no banco de dados.
        /// </summary>
        /// <param name="functionName">Nome da função a ser executada.</param>
        /// <param name="parameters">Parâmetros a informar na function.</param>
        /// <returns>Retorna 1 se a operação foi realizada com sucesso, case contrário retorna 0.</returns>
        public int ExecuteFunction(string functionName, params ObjectParameter[] parameters)
        {
            if (string.IsNullOrEmpty(functionName))
            {
                throw new ArgumentNullException("functionName cannot be null or empty." + functionName);
            }
            
            int result = 0;
            // Opens dbConnection directly and closes it in the finally block. If Open itself
            // fails, nothing runs and nothing is closed.
            dbConnection.Open();

            try
            {
                // Replaces the shared dbCommand field. A DatabaseCommand on this connection then
                // sees the function name as its text and StoredProcedure as its type.
                dbCommand = new NpgsqlCommand(functionName, (NpgsqlConnection)dbConnection);
                // With this command type, the text is the function name alone, not an SQL
                // statement.
                dbCommand.CommandType = CommandType.StoredProcedure;
                
                NpgsqlCommand mdbCommand = (NpgsqlCommand)dbCommand;

                if (parameters != null)
                {
                    // A null array and an array whose first element is null both mean the function
                    // is called without parameters.
                    if (parameters.Length > 0 && parameters[0] != null)
                    {
                        foreach (ObjectParameter parameter in parameters)
                        {
                            // Each value's type is inferred by Npgsql from the value, and the name
                            // must match the function's argument name.
                            mdbCommand.Parameters.AddWithValue(parameter.Name, parameter.Value);
                        }
                    }
                }

                // Returns what Npgsql's ExecuteNonQuery reports. This method writes no LastSql
                // trail.
                result = mdbCommand.ExecuteNonQuery();
            }
            finally
            {
                dbConnection.Close();
            }
            return result;
        }

        /// <summary>
        /// Executa uma function localizada no banco de dados.
        /// </summary>
        /// <param name="functionName">Nome da função a ser executada.</param>
        /// <param name="parameters">Parâmetros a informar na function.</param>
        /// <returns>Retorna 1 se a operação foi realizada com sucesso, 
        /// case contrário retorna 0.</returns>
        public int TryExecuteFunction(string functionName, params ObjectParameter[] parameters)
        {
            try
            {
                // Returns 0 on any failure.
                return ExecuteFunction(functionName, parameters);
            }
            catch { return 0; }
        }

        /// <summary>
        /// Retorna um objeto NpgsqlCommand já com referência da conexão.
        /// </summary>
        /// <returns>Retorna um objeto NpgsqlCommand já com referência da conexão.</returns>
        public DbCommand CreateDbCommand()
        {
            // A new command bound to the current dbConnection, not stored in dbCommand.
            // DatabaseCommand installs it itself.
            NpgsqlCommand cmd = new NpgsqlCommand();
            cmd.Connection = (NpgsqlConnection)dbConnection;
            return cmd;
        }

        public string GetStrDbValue(DbType dbType, object value)
        {
            // Formats with isNullable false.
            return GetStrDbValue(dbType, value, false);
        }

        public string GetStrDbValue(DbType dbType, object value, bool isNullable)
        {
            // Formatting is delegated to DBValue with the Postgre provider fixed.
            return DBValue.StrDbValue(DbConnectionProvider.Postgre, dbType, value, isNullable);
        }

        public void Init(string databaseServerName, string databaseName,
            string databaseUserName, string databaseUserPassword, string databasePort)
        {
            // Must run before the connection is created, because ConnectionString reads these
            // fields.
            InitDbVars(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
            InitIOSettings();

            // The connection string is read once here, when the connection is created.
            dbConnection = new NpgsqlConnection(ConnectionString);
            dbCommand = new NpgsqlCommand();
            dbCommand.Connection = (NpgsqlConnection)dbConnection;
        }

        private void InitDbVars(string databaseServerName, string databaseName,
            string databaseUserName, string databaseUserPassword, string databasePort)
        {
            _serverName = databaseServerName;
            _databaseName = databaseName;
            _userName = databaseUserName;
            _userPassword = databaseUserPassword;
            _serverPort = databasePort;
        }
    
        /// <summary>
        /// Writes a pg_dump archive (custom format) of the current database to toFilePathName.
        /// Returns 1 on success.
        /// </summary>
        public int BackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
        {
            if (string.IsNullOrEmpty(toFilePathName)) { throw new ArgumentNullException("toFilePathName cannot be null or empty." + toFilePathName); }
            // An existing target file is refused only when overwrite is false. With overwrite
            // true, pg_dump writes over it.
            if (System.IO.File.Exists(toFilePathName) && !overwrite) { throw new ArgumentException("Arquivo de destino já existe e não pode ser sobrescrito."); }

            // GetFullPath resolves a relative path against the current working directory before
            // taking its folder.
            string destDir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(toFilePathName));
            if (!System.IO.Directory.Exists(destDir))
            {
                // A missing folder is created only when createDestDirectoryPath is true; otherwise
                // this throws.
                if (!createDestDirectoryPath) { throw new System.IO.DirectoryNotFoundException(" Não é possível criar/encontrar o diretório de destino. " + toFilePathName); }
                System.IO.Directory.CreateDirectory(destDir);
            }
            // Dumps the database named at construction in pg_dump's custom format, the format
            // pg_restore reads. The path and name are quoted for the command line.
            RunPgTool("pg_dump", "--format=custom --file=\"" + toFilePathName + "\" \"" + _databaseName + "\"");
            // Reached only when pg_dump exits with code 0, because RunPgTool throws otherwise.
            return 1;
        }

        /// <summary>
        /// Restores a pg_dump archive into the database toFilePathOrDatabaseName, creating it when
        /// missing. An existing database is restored over (--clean) only with overwrite.
        /// </summary>
        public int RestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName, bool overwrite)
        {
            if (string.IsNullOrEmpty(fromFilePathName)) { throw new ArgumentNullException(" fromFilePathName cannot be null or empty. " + fromFilePathName); }
            if (string.IsNullOrEmpty(toFilePathOrDatabaseName)) { throw new ArgumentNullException(" toFilePathOrDatabaseName cannot be null or empty. " + toFilePathOrDatabaseName); }
            // Checked before the server is touched, so a missing file changes nothing.
            if (!System.IO.File.Exists(fromFilePathName)) { throw new System.IO.FileNotFoundException(" Não foi possível localizar o arquivo de backup. " + fromFilePathName); }

            // toFilePathOrDatabaseName is used as a database name on this connection's server in
            // every branch.
            if (ExistsDatabase(toFilePathOrDatabaseName))
            {
                if (!overwrite) { throw new ArgumentException("Banco de dados de destino já existe e não pode ser sobrescrito."); }
                // --clean drops the archive's objects before recreating them, and --if-exists
                // keeps missing objects from failing the drop.
                RunPgTool("pg_restore", "--clean --if-exists --dbname=\"" + toFilePathOrDatabaseName + "\" \"" + fromFilePathName + "\"");
            }
            else
            {
                // Creates an empty database, then restores the archive into it.
                CreateDatabase(toFilePathOrDatabaseName);
                RunPgTool("pg_restore", "--dbname=\"" + toFilePathOrDatabaseName + "\" \"" + fromFilePathName + "\"");
            }
            return 1;
        }

        /// <summary>
        /// Runs a PostgreSQL client tool against this connection's server; the password goes in
        /// PGPASSWORD. A non-zero exit code throws with the tool's error output.
        /// </summary>
        private void RunPgTool(string tool, string arguments)
        {
            // Example: tool "pg_dump", server "db1", empty port and user "app" give --host="db1"
            // --port=5432 --username="app" --no-password followed by the arguments. --no-password
            // keeps the tool from prompting.
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(tool,
                "--host=\"" + _serverName + "\" --port=" + (string.IsNullOrEmpty(_serverPort) ? "5432" : _serverPort) +
                " --username=\"" + _userName + "\" --no-password " + arguments);
            // Shell execution must be off to redirect standard error and set environment
            // variables. The tool is then looked up on PATH.
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            // The password reaches the tool through this variable in the child's environment, not
            // through its arguments.
            psi.EnvironmentVariables["PGPASSWORD"] = _userPassword;
            // The trail holds the tool and its own arguments, without the host, user and password
            // part.
            lastSqlExecuted = tool + " " + arguments;
            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(psi))
            {
                // Reading standard error to the end before WaitForExit keeps the child from
                // blocking on a full pipe.
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                // A non-zero exit code throws with the tool's error output and sets LastSqlError.
                if (process.ExitCode != 0)
                {
                    lastSqlError = lastSqlExecuted;
                    throw new InvalidOperationException(tool + ": " + error);
                }
            }
            lastSqlSucceded = lastSqlExecuted;
        }

        /// <summary>
        /// Next value of the sequence behind the table's serial or identity column.
        /// </summary>
        public int GetNextIdentID(string tableName)
        {
            if (string.IsNullOrEmpty(tableName)) { throw new ArgumentNullException("tableName cannot be null or empty." + tableName); }

            // @table::regclass resolves the name through search_path, so "orders" and
            // "sales.orders" both work, and an unknown table is an error. attnum > 0 skips system
            // columns, attisdropped skips dropped ones, and limit 1 takes the first column that
            // has a sequence.
            string strSql = "select pg_get_serial_sequence(@table, a.attname) from pg_attribute a " +
                     "where a.attrelid = @table::regclass and a.attnum > 0 and not a.attisdropped " +
                     "and pg_get_serial_sequence(@table, a.attname) is not null limit 1";
            try
            {
                // Opened through the base and closed in the finally block.
                base.Open();
                string sequence;
                using (NpgsqlCommand cmd = new NpgsqlCommand(strSql, (NpgsqlConnection)dbConnection))
                {
                    cmd.Parameters.AddWithValue("table", tableName);
                    lastSqlExecuted = strSql;
                    // ExecuteScalar gives null when no column has a sequence, and that case
                    // becomes the exception below.
                    sequence = cmd.ExecuteScalar() as string;
                }
                if (sequence == null) { throw new ArgumentException("Tabela sem coluna serial/identity: " + tableName); }

                // If is_called is true, the next value is last_value plus increment_by: 10 with
                // increment 1 gives 11. A sequence never used has is_called false, so last_value
                // itself is next.
                strSql = "select case when s.is_called then s.last_value + q.increment_by else s.last_value end " +
                         "from " + sequence + " s, pg_sequences q where (q.schemaname || '.' || q.sequencename)::regclass = @seq::regclass";
                using (NpgsqlCommand cmd = new NpgsqlCommand(strSql, (NpgsqlConnection)dbConnection))
                {
                    cmd.Parameters.AddWithValue("seq", sequence);
                    lastSqlExecuted = strSql;
                    // Only reads the sequence and never calls nextval, so two calls in a row
                    // return the same number.
                    int result = Core.ConvertType.ToInt32(cmd.ExecuteScalar());
                    lastSqlSucceded = strSql;
                    return result;
                }
            }
            catch (Exception)
            {
                // strSql holds whichever of the two queries was running, so LastSqlError names the
                // step that failed.
                lastSqlError = strSql;
                throw;
            }
            finally
            {
                base.Close();
            }
        }

        public int NewID(string table, string column)
        {
            if (String.IsNullOrEmpty(table)) { throw new ArgumentNullException(" table cannot be null or empty " + table); }
            if (String.IsNullOrEmpty(column)) { throw new ArgumentNullException(" column cannot be null or empty." + column); }
            // Both names must be non-empty. The work is passed to NewIDFromControlTable with "@p".
            return NewIDFromControlTable(table, column, "@p");
        }

        public int BackupDatabase(string toFilePathName)
        {
            // Overwrite comes from the I/O settings, and through the next overload so does folder
            // creation.
            return BackupDatabase(toFilePathName, _ioSettings.OVERWRITE_FILE_TO_COPY_IF_EXIST);
        }

        public int TryBackupDatabase(string toFilePathName)
        {
            try
            {
                // Returns 0 on failure. A success always returns 1.
                return BackupDatabase(toFilePathName);
            }
            catch { return 0; }
        }

        public int BackupDatabase(string toFilePathName, bool overwrite)
        {
            return BackupDatabase(toFilePathName, overwrite, _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST);
        }

        public int TryBackupDatabase(string toFilePathName, bool overwrite)
        {
            try
            {
                return BackupDatabase(toFilePathName, overwrite);
            }
            catch { return 0; }
        }

        public int TryBackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
        {
            try
            {
                return BackupDatabase(toFilePathName, overwrite, createDestDirectoryPath);
            }
            catch { return 0; }
        }

        public int RestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName)
        {
            // The overwrite default is the same setting the backup overloads use.
            return RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName, _ioSettings.OVERWRITE_FILE_TO_COPY_IF_EXIST);
        }

        public int TryRestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName)
        {
            try
            {
                return RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName);
            }
            catch { return 0; }
        }

        public int TryRestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName, bool overwrite)
        {
            try
            {
                return RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName, overwrite);
            }
            catch { return 0; }
        }

        public int TryGetNextIdentID(string tableName)
        {
            try
            {
                // Returns 0 on failure. A sequence that yields 0 also returns 0 on success.
                return GetNextIdentID(tableName);
            }
            catch { return 0; }
        }
}
}
