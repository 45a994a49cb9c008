using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Data;
using System.Globalization;
using Oracle.DataAccess.Client;
using System.Data.Objects;
using Draberix.Framework.Core;

namespace Draberix.Framework.Data
{
	[Serializable]
	public partial class OracleBaseConnection : BaseConnection, IBaseConnection, IDisposable
	{
		#region Vars

		/// <summary>
		/// This is fixed to Oracle and decides how GetStrDbValue formats literals.
		/// </summary>
		private const DbConnectionProvider DRIVER = DbConnectionProvider.Oracle;
		OracleDataAdapter dbOracleDataAdapter;

		private string _databaseName;
		private string _userName;
		private string _serverName;
		private string _userPassword;
		private string _serverPort;

		#endregion

		#region Constructors

		public OracleBaseConnection(DbConnection dbConnection)
			: base()
		{
			// This constructor keeps the caller's connection, so every name field stays empty. As
			// a result, ExistsTable and ExistsDatabaseTable throw ArgumentNullException for an
			// empty database name.
			InitDbVars("", "", "", "", "");
			this.dbConnection = dbConnection;
			dbCommand = new OracleCommand();
			// The cast requires the supplied DbConnection to be an OracleConnection. Any other
			// provider fails here with InvalidCastException.
			dbCommand.Connection = (OracleConnection)this.dbConnection;
		}

		/// <summary>
		/// Atribui valores para todas as variáveis de conexão.
		/// </summary>
		public OracleBaseConnection()
			: base()
		{
			this.Init("", "", "", "", "");
		}

		/// <summary>
		/// Atribui valores para as variáveis de conexão: servidor.
		/// </summary>
		/// <param name="databaseServerName">Nome do servidor onde o banco de dados residi.</param>
		public OracleBaseConnection(string databaseServerName)
			: base()
		{
			this.Init(databaseServerName, "", "", "", "");
		}

		/// <summary>
		/// Atribui valores para as variáveis de conexão: servidor e banco de dados.
		/// </summary>
		/// <param name="databaseServerName">Nome do servidor onde o banco de dados residi.</param>
		/// <param name="databaseName">Nome do banco de dados.</param>
		public OracleBaseConnection(string databaseServerName, string databaseName)
			: base()
		{
			this.Init(databaseServerName, databaseName, "", "", "");
		}

		/// <summary>
		/// Atribui valores para as variáveis de conexão: servidor, banco de dados e nome de usuário.
		/// </summary>
		/// <param name="databaseServerName">Nome do servidor onde o banco de dados residi.</param>
		/// <param name="databaseName">Nome do banco de dados.</param>
		/// <param name="databaseUserName">Nome do usuário.</param>
		public OracleBaseConnection(string databaseServerName, string databaseName, string databaseUserName)
			: base()
		{
			this.Init(databaseServerName, databaseName, databaseUserName, "", "");
		}

		/// <summary>
		/// Atribui valores para as variáveis de conexão: servidor, banco de dados, nome de usuário e senha.
		/// </summary>
		/// <param name="databaseServerName">Nome do servidor onde o banco de dados residi.</param>
		/// <param name="databaseName">Nome do banco de dados.</param>
		/// <param name="databaseUserName">Nome do usuário.</param>
		/// <param name="databaseUserPassword">Senha do usuário.</param>
		public OracleBaseConnection(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword)
			: base()
		{
			this.Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, "");
		}
		
		/// <summary>
		/// Atribui valores para as variáveis de conexão: servidor, banco de dados, nome de usuário e senha.
		/// </summary>
		/// <param name="databaseServerName">Nome do servidor onde o banco de dados residi.</param>
		/// <param name="databaseName">Nome do banco de dados.</param>
		/// <param name="databaseUserName">Nome do usuário.</param>
		/// <param name="databaseUserPassword">Senha do usuário.</param>
		/// <param name="databasePort">Porta do servidor onde está o banco de dados.</param>
		public OracleBaseConnection(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
			: base()
		{
			this.Init(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
		}
			
		#endregion


			
		#region Properties
		#region Database Connection

		/// <summary>
		/// Nome do banco de dados.
		/// </summary>
		public string DatabaseName
		{
			get
			{
				return this._databaseName;
			}
		}

		/// <summary>
		/// Nome do usuário no banco de dados.
		/// </summary>
		public string UserName
		{
			get
			{
				return this._userName;
			}
		}

		/// <summary>
		/// Nome do servidor onde está o banco de dados.
		/// </summary>
		public string ServerName
		{
			get
			{
				return this._serverName;
			}
		}

		/// <summary>
		/// Senha do usuário no banco de dados.
		/// </summary>
		public string UserPassword
		{
			get
			{
				return this._userPassword;
			}
		}

		/// <summary>
		/// Porta do servidor onde o banco de dados reside.
		/// </summary>
		public string ServerPort
		{
			get
			{
				return this._serverPort;
			}
		}
		
		/// <summary>
		/// Provedor de conexão SQL.
		/// </summary>
		public DbConnectionProvider Provider
		{
			get
			{
				return DbConnectionProvider.Oracle;
			}
		}

		/// <summary>
		/// Objeto de DBConnection.
		/// </summary>
		public DbConnection DbConnection
		{
			get { return this.dbConnection; }
			set { this.dbConnection = value; }
		}

		/// <summary>
		/// Objeto de DBCommand.
		/// </summary>
		public DbCommand DbCommand
		{
			get { return dbCommand; }
			set { dbCommand = value; }
		}

		/// <summary>
		/// Última sql com sucesso.
		/// </summary>
		public string LastSqlSucceded
		{
			get { return lastSqlSucceded; }
			set { lastSqlSucceded = value; }
		}

		/// <summary>
		/// Last executed Sql.
		/// </summary>
		public string LastSqlExecuted
		{
			get { return lastSqlExecuted; }
			set { lastSqlExecuted = value; }
		}

		/// <summary>
		/// Erro no Sql.
		/// </summary>
		public string LastSqlError
		{
			get { return lastSqlError; }
			set { lastSqlError = value; }
		}

		/// <summary>
		/// GET or SET CommandTimeout(seconds).
		/// </summary>
		public Int32 CommandTimeout
		{
			get { return commandTimeout; }
			set { commandTimeout = value; }
		}

		/// <summary>
		/// Permite executar os eventos de Windows.Forms.
		/// </summary>
		public bool CanExecWindowsFormEvents
		{
			get	{ return canExecWindowsFormEvents ; }
			set	{ canExecWindowsFormEvents = value; }
		}

		public string ConnectionString
		{
			get
			{
				// The string uses the "server/service" Data Source form, or "server:port/service"
				// when ServerPort is set. This value
				// is read once in Init to build the OracleConnection, and changing the fields
				// later does not rebuild it.
				if (!string.IsNullOrEmpty(this.ServerPort))
					return string.Format("Data Source={0}:{4}/{1}; User Id={2}; Password={3};", this.ServerName, this.DatabaseName, this.UserName, this.UserPassword, this.ServerPort);
				return string.Format("Data Source={0}/{1}; User Id={2}; Password={3};", this.ServerName, this.DatabaseName, this.UserName, this.UserPassword);
			}
		}
		
		#endregion
		#endregion


		#region Methods
		#region IBaseConnection Members

		/// <summary>
		/// Retorna data atual do servidor.
		/// </summary>
		/// <returns>DateTime</returns>
		public DateTime GetDateTimeServer()
		{
			// The timestamp is formatted as text on the server and parsed back with
			// Convert.ToDateTime, so the result has one-second precision and no time zone.
			string sqlDateTimeServer = @"SELECT TO_CHAR(CURRENT_TIMESTAMP ,'MM/DD/YYYY HH24:MI:SS')"" DATE "" FROM DUAL";
			DateTime dateTimeServer = System.DateTime.Now;
			DataTable dataDateTimeServer = new DataTable();
			Fill(dataDateTimeServer, sqlDateTimeServer);
			// An empty result cannot happen with DUAL, which returns exactly one row, so Rows[0]
			// is always present when Fill succeeds.
			dateTimeServer = Convert.ToDateTime(dataDateTimeServer.Rows[0][0], CultureInfo.InvariantCulture);
			return dateTimeServer;
		}

		/// <summary>
		/// Retorna data atual do servidor, caso aconteça algum erro retorna a data da máquina.
		/// </summary>
		/// <returns>DateTime</returns>
		public DateTime TryGetDateTimeServer()
		{	
			try
			{
				return this.GetDateTimeServer();
			}
			catch
			{
				// This falls back to the local clock, so callers cannot tell a server time from a
				// client time.
				return DateTime.Now;
			}
		}

		/// <summary>
		/// Cria um banco de dados, caso aconteça algum erro retorna 0.
		/// </summary>
		/// <param name="databaseName">Nome do banco de dados.</param>
		/// <returns>Número de linhas afetadas.</returns>
		public Int32 TryCreateDatabase(string databaseName)
		{
			try
			{
				return this.CreateDatabase(databaseName);
			}
			catch
			{
				// A return of 0 does not separate a failure from a statement that affected no
				// rows.
				return 0;
			}
		}

		/// <summary>
		/// Creates a view in database.
		/// </summary>
		/// <param name="name">Name of view.</param>
		/// <param name="query">Select instruction.</param>
		/// <returns>Total records.</returns>
		/// <exception cref="System.ArgumentNullException"></exception>
		/// <exception cref="System.Exception"></exception>
		public Int32 CreateView(string name, string query)
		{
			Int32 result = 0;

			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException(" name cannot be Null or empty " + name);
			}

			if (string.IsNullOrEmpty(query))
			{
				throw new ArgumentNullException(" query cannot be Null or empty " + query);
			}

			// The name and query are concatenated into the DDL as given, so both must already be
			// valid Oracle SQL text; no quoting or escaping is applied here.
			string sqlText = "create view " + name + " as " + query;
			result = this.ExecuteNonQuery(sqlText);
			// DDL such as CREATE VIEW reports -1 rows affected through ExecuteNonQuery, so it is
			// mapped to 1 to make success non-zero. TryCreateView returns 0 on failure, so the two
			// cases stay distinguishable.
			if (result == -1) result = 1;
			return result;
		}

		/// <summary>
		/// Creates a view in database, if it fails returns 0.
		/// </summary>
		/// <param name="name">Name of view.</param>
		/// <param name="query">Select instruction.</param>
		/// <returns>Total records.</returns>
		public Int32 TryCreateView(string name, string query)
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
		/// Opens a DbConnection.
		/// </summary>
		public void Open()
		{
			base.Open();
		}

		/// <summary>
		/// Closes a DbConnection.
		/// </summary>
		public void Close()
		{
			base.Close();
		}



		/// <summary>
		/// Executes a Sql statement against a connection db
		/// </summary>
		/// <param name="cmdText">SQL command to execute (select, insert, update, delete)</param>
		/// <returns>The number of rows affected</returns>
		public Int32 ExecuteNonQuery(string cmdText)
		{
			return base.ExecuteNonQuery(cmdText);
		}

		/// <summary>
		/// Executes a Sql statement against a connection db, if it fails returns 0.
		/// </summary>
		/// <param name="cmdText">SQL command to execute (select, insert, update, delete)</param>
		/// <returns>The number of rows affected</returns>
		public Int32 TryExecuteNonQuery(string cmdText)
		{
			try
			{
				return this.ExecuteNonQuery(cmdText);
			}
			catch
			{
				// A return of 0 here covers both a failure and a statement that affected no rows.
				return 0;
			}
		}

		/// <summary>
		/// Null or empty query text throws before anything is recorded in the last-SQL properties.
		/// </summary>
		public List<DataSetType> GetListData<DataSetType>(string queryText)
			where DataSetType : class,new()
		{
			if (string.IsNullOrEmpty(queryText))
			{
				throw new ArgumentNullException(" queryText cannot be Null or empty " + queryText);
			}

			List<DataSetType> result = null;
			try
			{
				// lastSqlExecuted is recorded before the call and lastSqlSucceded only after it
				// returns, matching Fill.
				base.lastSqlExecuted = queryText;
				result = base.GetListData<DataSetType>(queryText);
				base.lastSqlSucceded = queryText;
			}
			catch
			{
				base.lastSqlError = queryText;
				throw;
			}
			return result;
		}

		/// <summary>
		/// This returns null on any failure, including empty query text.
		/// </summary>
		public List<DataSetType> TryGetListData<DataSetType>(string queryText)
			where DataSetType : class,new()
		{
			List<DataSetType> result = null;

			try
			{
				return this.GetListData<DataSetType>(queryText);
			}
			catch
			{
				// result is still null here, so a failure returns null rather than an empty list.
				return result;
			}
		}



		/// <summary>
		/// Retorna um DataSet contendo o resultado da query em um DataTable com o nome padrão(Table).
		/// </summary>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <returns>Retorna DataSet.</returns>
		public DataSet GetDataSet(string sql)
		{
			DataSet dataSet = new DataSet();
			Fill(dataSet, sql);
			return dataSet;
		}

		/// <summary>
		/// Retorna um DataSet contendo o resultado da query.
		/// </summary>
		/// <param name="tableName">Nome da tabela onde estará os resultados.</param>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <returns>Retorna DataSet.</returns>
		public DataSet GetDataSet(string tableName, string sql)
		{
			DataSet dataSet = new DataSet();
			Fill(dataSet, tableName, sql);
			return dataSet;
		}

		/// <summary>
		/// Retorna um DataSet contendo o resultado da query.
		/// </summary>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <param name="startRecord">Número do registro onde se iniciará a consulta.</param>
		/// <param name="maxRecords">Quantidade máxima de registros retornados.</param>
		/// <returns>Retorna DataSet.</returns>
		public DataSet GetDataSet(string sql, int startRecord, int maxRecords)
		{
			DataSet dataSet = new DataSet();
			Fill(dataSet, sql, startRecord, maxRecords);
			return dataSet;
		}

		/// <summary>
		/// Retorna um DataSet contendo o resultado da query.
		/// </summary>
		/// <param name="tableName">Nome da tabela onde estará os resultados.</param>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <param name="startRecord">Número do registro onde se iniciará a consulta.</param>
		/// <param name="maxRecords">Quantidade máxima de registros retornados.</param>
		/// <returns>Retorna DataSet.</returns>
		public DataSet GetDataSet(string tableName, string sql, int startRecord, int maxRecords)
		{
			DataSet dataSet = new DataSet();
			Fill(dataSet, tableName, sql, startRecord, maxRecords);
			return dataSet;
		}

		/// <summary>
		/// Retorna um DataTable com o resultado da consulta sql.
		/// </summary>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <returns>Retorna DataTable com o resultado da query.</returns>
		public DataTable GetDataTable(string sql)
		{
			DataTable dataTable = new DataTable();
			Fill(dataTable, sql);
			return dataTable;
		}

		public DataTable GetDataTable(string sql, int startRecord, int maxRecords)
		{
			DataTable dataTable = new DataTable();
			Fill(dataTable, sql, startRecord, maxRecords);
			return dataTable;
		}

		/// <summary>
		/// Retorna um DataSet contendo o resultado da query, caso aconteça algum erro retorna nulo.
		/// </summary>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <returns>Retorna DataSet.</returns>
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
		/// Retorna um DataSet contendo o resultado da query, caso aconteça algum erro retorna nulo.
		/// </summary>
		/// <param name="tableName">Nome da tabela onde estará os resultados.</param>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <returns>Retorna DataSet.</returns>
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
		/// Retorna um DataSet contendo o resultado da query, caso aconteça algum erro retorna nulo.
		/// </summary>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <param name="startRecord">Número do registro onde se iniciará a consulta.</param>
		/// <param name="maxRecords">Quantidade máxima de registros retornados.</param>
		/// <returns>Retorna DataSet.</returns>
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
		/// Retorna um DataSet contendo o resultado da query, caso aconteça algum erro retorna nulo.
		/// </summary>
		/// <param name="tableName">Nome da tabela onde estará os resultados.</param>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <param name="startRecord">Número do registro onde se iniciará a consulta.</param>
		/// <param name="maxRecords">Quantidade máxima de registros retornados.</param>
		/// <returns>Retorna DataSet.</returns>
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
		/// Retorna um DataTable com o resultado da query, caso aconteça algum erro retorna nulo.
		/// </summary>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <returns>Retorna DataTable.</returns>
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
		/// Preenche o DataSet com o resultado da query.
		/// </summary>
		/// <param name="dataSet">DataSet que será preenchido.</param>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <returns>O número de linhas adicionados ou atualizados no DataSet.</returns>
		/// <exception cref="System.ArgumentNullException"></exception>
		/// <exception cref="System.Exception"></exception>
		public Int32 Fill(DataSet dataSet, string sql)
		{
			if (string.IsNullOrEmpty(sql))
			{
				throw new ArgumentNullException("sql cannot be null or empty." + sql);
			}

			Int32 result = 0;
			try
			{
				// A new adapter replaces the field on every call, so the field only ever refers to
				// the adapter of the most recent Fill. The same holds for each Fill overload.
				dbOracleDataAdapter = new OracleDataAdapter(sql, (OracleConnection)dbConnection);
				// lastSqlExecuted is set before the query runs and lastSqlSucceded only after Fill
				// returns. After a failure, LastSqlExecuted and LastSqlError name the failing
				// text, while LastSqlSucceded still holds the previous success.
				base.lastSqlExecuted = sql;
				result = dbOracleDataAdapter.Fill(dataSet);
				base.lastSqlSucceded = sql;
			}
			catch (Exception ex)
			{
				// The failing SQL is recorded and the exception is rethrown, so callers of Fill
				// always see the error. Only the Try variants swallow it.
				base.lastSqlError = sql;
				throw ex;
			}
			return result;
		}

		/// <summary>
		/// Preenche o DataSet com o resultado da query.
		/// </summary>
		/// <param name="dataSet">DataSet que será preenchido.</param>
		/// <param name="tableName">Nome da tabela onde estará os resultados.</param>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <returns>O número de linhas adicionados ou atualizados no DataSet.</returns>
		/// <exception cref="System.ArgumentNullException"></exception>
		/// <exception cref="System.Exception"></exception>
		public Int32 Fill(DataSet dataSet, string tableName, string sql)
		{
			if (string.IsNullOrEmpty(tableName))
			{
				throw new ArgumentNullException(" tableName cannot be Null or empty " + tableName);
			}

			if (string.IsNullOrEmpty(sql))
			{
				throw new ArgumentNullException("sql cannot be null or empty." + sql);
			}

			Int32 result = 0;
			try
			{
				dbOracleDataAdapter = new OracleDataAdapter(sql, (OracleConnection)dbConnection);
				base.lastSqlExecuted = sql;
				result = dbOracleDataAdapter.Fill(dataSet, tableName);
				base.lastSqlSucceded = sql;
			}
			catch (Exception ex)
			{
				base.lastSqlError = sql;
				throw ex;
			}
			return result;
		}

		/// <summary>
		/// Preenche o DataSet com o resultado da query.
		/// </summary>
		/// <param name="dataSet">DataSet que será preenchido.</param>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <param name="startRecord">Número do registro onde se iniciará a consulta.</param>
		/// <param name="maxRecords">Quantidade máxima de registros retornados.</param>
		/// <returns>O número de linhas adicionados ou atualizados no DataSet.</returns>
		/// <exception cref="System.ArgumentNullException"></exception>
		/// <exception cref="System.Exception"></exception>
		public Int32 Fill(DataSet dataSet, string sql, int startRecord, int maxRecords)
		{
			if (string.IsNullOrEmpty(sql))
			{
				throw new ArgumentNullException("sql cannot be null or empty." + sql);
			}

			Int32 result = 0;
			try
			{
				dbOracleDataAdapter = new OracleDataAdapter(sql, (OracleConnection)dbConnection);
				base.lastSqlExecuted = sql;
				// This overload has no table name parameter, so page results always land in a
				// DataTable named "TableName". In ADO.NET, startRecord is zero-based and
				// maxRecords is the page size. For example, 20 and 10 load rows 21 to 30.
				result = dbOracleDataAdapter.Fill(dataSet, startRecord, maxRecords, "TableName");
				base.lastSqlSucceded = sql;
			}
			catch (Exception ex)
			{
				base.lastSqlError = sql;
				throw ex;
			}
			return result;
		}

		/// <summary>
		/// Preenche o DataSet com o resultado da query.
		/// </summary>
		/// <param name="dataSet">DataSet que será preenchido.</param>
		/// <param name="tableName">Nome da tabela onde estará os resultados.</param>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <param name="startRecord">Número do registro onde se iniciará a consulta.</param>
		/// <param name="maxRecords">Quantidade máxima de registros retornados.</param>
		/// <returns>O número de linhas adicionados ou atualizados no DataSet.</returns>
		/// <exception cref="System.ArgumentNullException"></exception>
		/// <exception cref="System.Exception"></exception>
		public Int32 Fill(DataSet dataSet, string tableName, string sql, int startRecord, int maxRecords)
		{
			if (string.IsNullOrEmpty(tableName))
			{
				throw new ArgumentNullException(" tableName cannot be null or empty " + tableName);
			}

			if (string.IsNullOrEmpty(sql))
			{
				throw new ArgumentNullException(" sql cannot be null or empty " + sql);
			}

			Int32 result = 0;
			try
			{
				dbOracleDataAdapter = new OracleDataAdapter(sql, (OracleConnection)dbConnection);
				base.lastSqlExecuted = sql;
				// startRecord is zero-based and maxRecords caps the rows added. The adapter still
				// reads past the skipped rows on the client side, because the SQL itself is not
				// limited.
				result = dbOracleDataAdapter.Fill(dataSet, startRecord, maxRecords, tableName);
				base.lastSqlSucceded = sql;
			}
			catch (Exception ex)
			{
				base.lastSqlError = sql;
				throw ex;
			}
			return result;
		}

		/// <summary>
		/// Preenche o DataTable com o resultado da query.
		/// </summary>
		/// <param name="dataTable">DataTable que será preenchido.</param>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <returns>O número de linhas adicionados ou atualizados no DataSet.</returns>
		/// <exception cref="System.ArgumentNullException"></exception>
		/// <exception cref="System.Exception"></exception>
		public Int32 Fill(DataTable dataTable, string sql)
		{
			if (string.IsNullOrEmpty(sql))
			{
				throw new ArgumentNullException("sql cannot be null or empty." + sql);
			}

			Int32 result = 0;
			try
			{
				dbOracleDataAdapter = new OracleDataAdapter(sql, (OracleConnection)dbConnection);
				base.lastSqlExecuted = sql;
				result = dbOracleDataAdapter.Fill(dataTable);
				base.lastSqlSucceded = sql;
			}
			catch (Exception ex)
			{
				base.lastSqlError = sql;
				throw ex;
			}
			return result;
		}

		/// <summary>
		/// Preenche o DataTable com o resultado da query.
		/// </summary>
		/// <param name="dataTable">DataTable que será preenchido.</param>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <param name="startRecord">Número do registro onde se iniciará a consulta.</param>
		/// <param name="maxRecords">Quantidade máxima de registros retornados.</param>
		/// <returns>O número de linhas adicionados ou atualizados no DataSet.</returns>
		/// <exception cref="System.ArgumentNullException"></exception>
		/// <exception cref="System.Exception"></exception>
		public Int32 Fill(DataTable dataTable, string sql, int startRecord, int maxRecords)
		{
			if (string.IsNullOrEmpty(sql))
			{
				throw new ArgumentNullException("sql cannot be null or empty." + sql);
			}

			Int32 result = 0;
			try
			{
				dbOracleDataAdapter = new OracleDataAdapter(sql, (OracleConnection)dbConnection);
				base.lastSqlExecuted = sql;
				// The same zero-based paging applies as in the DataSet overloads, with the rows
				// added straight to the given table.
				result = dbOracleDataAdapter.Fill(startRecord, maxRecords, dataTable);
				base.lastSqlSucceded = sql;
			}
			catch (Exception ex)
			{
				base.lastSqlError = sql;
				throw ex;
			}
			return result;
		}

		/// <summary>
		/// Preenche o DataSet com o resultado da query, caso aconteça algum erro retorna 0.
		/// </summary>
		/// <param name="dataSet">DataSet que será preenchido.</param>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <returns>O número de linhas adicionados ou atualizados no DataSet.</returns>
		public Int32 TryFill(DataSet dataSet, string sql)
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
		/// Preenche o DataSet com o resultado da query, caso aconteça algum erro retorna 0.
		/// </summary>
		/// <param name="dataSet">DataSet que será preenchido.</param>
		/// <param name="tableName">Nome da tabela onde estará os resultados.</param>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <returns>O número de linhas adicionados ou atualizados no DataSet.</returns>
		public Int32 TryFill(DataSet dataSet, string tableName, string sql)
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
		/// Preenche o DataSet com o resultado da query, caso aconteça algum erro retorna 0.
		/// </summary>
		/// <param name="dataSet">DataSet que será preenchido.</param>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <param name="startRecord">Número do registro onde se iniciará a consulta.</param>
		/// <param name="maxRecords">Quantidade máxima de registros retornados.</param>
		/// <returns>O número de linhas adicionados ou atualizados no DataSet.</returns>
		public Int32 TryFill(DataSet dataSet, string sql, int startRecord, int maxRecords)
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
		/// Preenche o DataSet com o resultado da query, caso aconteça algum erro retorna 0.
		/// </summary>
		/// <param name="dataSet">DataSet que será preenchido.</param>
		/// <param name="tableName">Nome da tabela onde estará os resultados.</param>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <param name="startRecord">Número do registro onde se iniciará a consulta.</param>
		/// <param name="maxRecords">Quantidade máxima de registros retornados.</param>
		/// <returns>O número de linhas adicionados ou atualizados no DataSet.</returns>
		public Int32 TryFill(DataSet dataSet, string tableName, string sql, int startRecord, int maxRecords)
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
		/// Preenche o DataTable com o resultado da query, caso aconteça algum erro retorna 0.
		/// </summary>
		/// <param name="dataTable">DataTable que será preenchido.</param>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <returns>O número de linhas adicionados ou atualizados no DataTable.</returns>
		public Int32 TryFill(DataTable dataTable, string sql)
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
		/// Preenche o DataTable com o resultado da query, caso aconteça algum erro retorna 0.
		/// </summary>
		/// <param name="dataTable">DataTable que será preenchido.</param>
		/// <param name="sql">Comando sql a ser executado.</param>
		/// <param name="startRecord">Número do registro onde se iniciará a consulta.</param>
		/// <param name="maxRecords">Quantidade máxima de registros retornados.</param>
		/// <returns>O número de linhas adicionados ou atualizados no DataSet.</returns>
		public Int32 TryFill(DataTable dataTable, string sql, int startRecord, int maxRecords)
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
		/// Retorna o próximo id sequencial.
		/// </summary>
		/// <param name="tableName">Nome da tabela.</param>
		/// <param name="columnName">Nome da coluna.</param>
		/// <returns>Next id.</returns>
		/// <exception cref="System.ArgumentNullException"></exception>
		/// <exception cref="System.Exception"></exception>
		public Int32 GetNextID(string tableName, string columnName)
		{
			if (string.IsNullOrEmpty(tableName))
			{
				throw new ArgumentNullException(" tableName cannot be Null or empty " + tableName);
			}
			
			if (string.IsNullOrEmpty(columnName))
			{
				throw new ArgumentNullException(" columnName cannot be Null or empty " + columnName);
			}

			try
			{
				// An empty table or an all-null column makes MAX return NULL. The IsNull check
				// then leaves cult at 0, so the result is 1. For example, a max of 41 returns 42.
				string sql = "select max(" + columnName + ") from " + tableName;
				DataSet dataSet = new DataSet();
				this.Fill(dataSet, sql);

				DataTable dataTable = dataSet.Tables[0];
				// This reads a single MAX value; two callers reading at the same time get the same
				// number, because nothing here reserves it.
				int cult = 0;
				DataRow row = dataTable.Rows[0];
				if (!row.IsNull(0))
					cult = ConvertType.ToInt32OrDefault(row[0], -1);
				if (cult != -1)
					cult++;
				// Returned ids start at 1 for an empty table.
				return cult;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Retorna o próximo id sequencial, caso aconteça algum erro retorna 0.
		/// </summary>
		/// <param name="tableName">Nome da tabela.</param>
		/// <param name="columnName">Nome da coluna.</param>
		/// <returns>Next id.</returns>
		public Int32 TryGetNextID(string tableName, string columnName)
		{
			try
			{
				return this.GetNextID(tableName, columnName);
			}
			catch
			{
				// A return of 0 is never a valid next id, because GetNextID returns at least 1 or
				// -1. So 0 marks a failure.
				return 0;
			}
		}

		public void Dispose()
		{
			base.Dispose();
		}
		
		/// <summary>
		/// Returns the state of connection.
		/// </summary>
		/// <returns>True is connected.</returns>
		public bool IsConnected()
		{
			return base.IsConnected();
		}



		/// <summary>
		/// Verifica se uma determinada tabela existe.
		/// </summary>
		/// <param name="tableName">Nome da tabela.</param>
		/// <returns>True para sim e false para não.</returns>
		public bool ExistsTable(string tableName)
		{
			// This checks the database name held by this instance, so it needs one of the
			// constructors that sets it.
			return ExistsDatabaseTable(this._databaseName, tableName);
		}

		/// <summary>
		/// Verifica se uma determinada tabela existe, caso aconteça um erro retorna false.
		/// </summary>
		/// <param name="tableName">Nome da tabela.</param>
		/// <returns>True para sim e false para não.</returns>
		public bool TryExistsTable(string tableName)
		{
			try
			{
				return this.ExistsTable(tableName);
			}
			catch
			{
				// False is returned both when the table is absent and when the check itself fails.
				return false;
			}
		}

		/// <summary>
		/// Verifica se uma determinada tabela existe num determinado banco de dados.
		/// </summary>
		/// <param name="databaseName">Nome do banco de dados.</param>
		/// <param name="tableName">Nome da tabela.</param>
		/// <returns>True para sim e false para não.</returns>
		/// <exception cref="System.ArgumentNullException"></exception>
		/// <exception cref="System.Exception"></exception>
		public bool ExistsDatabaseTable(string databaseName, string tableName)
		{
			if (string.IsNullOrEmpty(databaseName))
			{
				throw new ArgumentNullException(" databaseName cannot be Null or empty " + databaseName);
			}

			if (string.IsNullOrEmpty(tableName))
			{
				throw new ArgumentNullException(" tableName cannot be Null or empty " + tableName);
			}

			bool result = false;

			// Only the database name this instance was built with is accepted; any other name
			// throws ArgumentException instead of querying. The comparison is case-sensitive.
			if (databaseName == this._databaseName)
			{
				// Single quotes are doubled so that the name stays inside the literal. The name is
				// compared as given, without upper-casing, so it must match the dictionary
				// spelling. Unquoted Oracle names are stored in upper case. Reading dba_tables
				// needs the matching privilege, otherwise Fill throws.
				string sql = "select * from dba_tables where table_name = '" + tableName.Replace("'", "''") + "'";
				DataTable tempTable = new DataTable();
				this.Fill(tempTable, sql);
				// This matches the table in any schema; use DatabaseTableExists to restrict the
				// check to one owner.
				result = tempTable.Rows.Count > 0;
			}
			else
			{
				throw new ArgumentException("Não foi possível encontra uma base de dados com o esse nome. " + databaseName);
			}

			return result;
		}

		/// <summary>
		/// Verifica se uma determinada tabela existe num determinado banco de dados, caso aconteça um erro retorna false.
		/// </summary>
		/// <param name="databaseName">Nome do banco de dados.</param>
		/// <param name="tableName">Nome da tabela.</param>
		/// <returns>True para sim e false para não.</returns>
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
		/// Verifica se uma determinada tabela existe num determinado banco de dados.
		/// </summary>
		/// <param name="schemaName">Nome do esquema da tabela.</param>
		/// <param name="databaseName">Nome do banco de dados.</param>
		/// <param name="tableName">Nome da tabela.</param>
		/// <returns>True para sim e false para não.</returns>
		/// <exception cref="System.ArgumentNullException"></exception>
		/// <exception cref="System.Exception"></exception>
		public bool DatabaseTableExists(string schemaName, string databaseName, string tableName)
		{
			if (string.IsNullOrEmpty(schemaName))
			{
				throw new ArgumentNullException(" schemaName cannot be Null or empty " + schemaName);
			}
			
			if (string.IsNullOrEmpty(databaseName))
			{
				throw new ArgumentNullException(" databaseName cannot be Null or empty " + databaseName);
			}

			if (string.IsNullOrEmpty(tableName))
			{
				throw new ArgumentNullException(" tableName cannot be Null or empty " + tableName);
			}

			StringBuilder sb = new StringBuilder();
			bool result = false;

			if (databaseName == this._databaseName)
			{
				sb.Append("select * from sys.all_tables where table_name='");
				// Table and owner are upper-cased to match how Oracle stores unquoted identifiers,
				// so mixed-case quoted names are not found. all_tables lists only tables visible
				// to the connected user.
				sb.Append(tableName.ToUpper().Replace("'", "''")).Append("'");
				sb.Append(" and owner = '" + schemaName.ToUpper().Replace("'", "''") + "'");
				DataTable temp = new DataTable();
				this.Fill(temp, sb.ToString());
				result = temp.Rows.Count > 0;
			}
			else
			{
				throw new ArgumentException("Não foi possível encontra uma base de dados com o esse nome. " + databaseName);
			}

			return result;
		}

		/// <summary>
		/// Verifica se uma determinada tabela existe num determinado banco de dados, caso aconteça um erro retorna false.
		/// </summary>
		/// <param name="schemaName">Nome do esquema da tabela.</param>
		/// <param name="databaseName">Nome do banco de dados.</param>
		/// <param name="tableName">Nome da tabela.</param>
		/// <returns>True para sim e false para não.</returns>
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
		/// Executes a Function against a connection db.
		/// </summary>
		/// <param name="functionName">Function Name</param>
		/// <param name="parameters">Parâmetros a serem enviados para função.</param>
		/// <returns>The number of rows affected</returns>
		public Int32 ExecuteFunction(string functionName, params ObjectParameter[] parameters)
		{
			if (string.IsNullOrEmpty(functionName))
			{
				throw new ArgumentNullException(" functionName cannot be Null or empty " + functionName);
			}

			Int32 result = 0;

			// The connection is opened here directly rather than through Open. Calling this on an
			// already open connection throws InvalidOperationException, and this method closes
			// it before returning.
			dbConnection.Open();
			try
			{
			// The shared dbCommand is replaced, so the DbCommand property afterwards returns this
			// procedure call.
			dbCommand = new OracleCommand(functionName, (OracleConnection)dbConnection);
			dbCommand.CommandType = CommandType.StoredProcedure;
			OracleCommand cmd = (OracleCommand)dbCommand;
			if (parameters != null && parameters.Length > 0)
			{
				// Parameters are added only when the first element is non-null. This covers a
				// single null passed to params, which arrives as a one-element array holding null.
				if (parameters[0] != null)
				{
					foreach (ObjectParameter item in parameters)
					{
						// Parameters are bound by their Name in array order, with the direction
						// left at the provider default (input).
						cmd.Parameters.Add(item.Name, item.Value);
					}
				}
			}
			// For a stored procedure call, the provider may report -1 rather than a row count.
			result = cmd.ExecuteNonQuery();
			}
			finally
			{
				dbConnection.Close();
			}

			return result;
		}

		/// <summary>
		/// Executes a Function against a connection db, if it fails returns 0.
		/// </summary>
		/// <param name="functionName">Function Name</param>
		/// <param name="parameters">Parâmetros a serem enviados para função.</param>
		/// <returns>The number of rows affected</returns>
		public Int32 TryExecuteFunction(string functionName, params ObjectParameter[] parameters)
		{
			try
			{
				return this.ExecuteFunction(functionName, parameters);
			}
			catch
			{
				// A return of 0 covers both a failure and a call that affected no rows.
				return 0;
			}
		}

		/// <summary>
		/// Create a DbCommand.
		/// </summary>
		/// <returns>Returns a DbCommand.</returns>
		public DbCommand CreateDbCommand()
		{
			// This builds a separate command bound to the current connection and does not touch
			// the shared dbCommand.
			OracleCommand dbCommand = new OracleCommand();
			dbCommand.Connection = (OracleConnection)dbConnection;
			return dbCommand;
		} 



			

		/// <summary>
		/// Retorna o parâmetro onde o valor passado foi convertido conforme o database.
		/// </summary>
		/// <param name="dbType">Tipo de dado que será recuperado(verificar MSDN para mais detalhes do DbType).</param>
		/// <param name="value">Valor que será passado.</param>
		/// <returns>Valor modificado conforme o databases.</returns>
		public string GetStrDbValue(DbType dbType, object value)
		{
			return this.GetStrDbValue(dbType, value, false);
		}

		/// <summary>
		/// Retorna o parâmetro onde o valor passado foi convertido de acordo o database.
		/// </summary>
		/// <param name="dbType">Tipo de dado que será recuperado(verificar MSDN para mais detalhes do DbType).</param>
		/// <param name="value">Valor que será passado.</param>
		/// <param name="isNullable">Indica se aceita null ou não.</param>
		/// <returns>Valor modificado de acordo o databases.</returns>
		public string GetStrDbValue(DbType dbType, object value, bool isNullable)
		{
			// Formatting is always done for the Oracle driver, whatever connection was supplied.
			return DBValue.StrDbValue(DRIVER, dbType, value, isNullable);
		}


		

		/// <summary>
		/// Inicializa os parâmetros da conexão.
		/// </summary>
		public void Init(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
		{
			InitDbVars(databaseServerName, databaseName, databaseUserName, databaseUserPassword, databasePort);
			InitIOSettings();

			// InitDbVars must run first, because ConnectionString reads the fields it sets.
			this.dbConnection = new OracleConnection(this.ConnectionString);
			this.dbCommand = new OracleCommand();
			this.dbCommand.Connection = (OracleConnection)this.dbConnection;
		}

		private void InitDbVars(string databaseServerName, string databaseName, string databaseUserName, string databaseUserPassword, string databasePort)
		{
			this._serverName = databaseServerName;
			this._databaseName = databaseName;
			this._userName = databaseUserName;
			this._userPassword = databaseUserPassword;
			this._serverPort = databasePort;
		}



		#endregion
		#endregion
	
        /// <summary>
        /// An Oracle "database" here is a schema (user): it is created with the connection's password.
        /// </summary>
        public Int32 CreateDatabase(string databaseName)
        {
            if (string.IsNullOrEmpty(databaseName)) { throw new ArgumentNullException("databaseName cannot be null or empty." + databaseName); }
            return this.ExecuteNonQuery("CREATE USER " + databaseName + " IDENTIFIED BY \"" + this._userPassword.Replace("\"", "") + "\"");
        }

        public bool ExistsDatabase(string databaseName)
        {
            if (string.IsNullOrEmpty(databaseName)) { throw new ArgumentNullException(" databaseName cannot be null or empty." + databaseName); }
            OracleCommand cmd = (OracleCommand)CreateDbCommand();
            cmd.CommandText = "select count(*) from all_users where username = :name";
            cmd.Parameters.Add("name", databaseName.ToUpper());
            base.Open();
            try
            {
                return Core.ConvertType.ToInt32(cmd.ExecuteScalar()) > 0;
            }
            finally
            {
                base.Close();
            }
        }

        public bool TryExistsDatabase(string databaseName)
        {
            try
            {
                return ExistsDatabase(databaseName);
            }
            catch { return false; }
        }

        /// <summary>
        /// Oracle backups run on the server through Data Pump (expdp/impdp) or RMAN; no client
        /// statement writes a backup file.
        /// </summary>
        public Int32 BackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
        {
            throw new NotSupportedException("Backup do Oracle é feito no servidor (expdp/RMAN).");
        }

        public Int32 RestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName, bool overwrite)
        {
            throw new NotSupportedException("Restauração do Oracle é feita no servidor (impdp/RMAN).");
        }

        /// <summary>
        /// Next value of the sequence behind the table's identity column (Oracle 12c and later).
        /// </summary>
        public Int32 GetNextIdentID(string tableName)
        {
            if (string.IsNullOrEmpty(tableName)) { throw new ArgumentNullException("tableName cannot be null or empty." + tableName); }
            OracleCommand cmd = (OracleCommand)CreateDbCommand();
            cmd.CommandText = "select s.last_number from user_tab_identity_cols i join user_sequences s on s.sequence_name = i.sequence_name where i.table_name = :name";
            cmd.Parameters.Add("name", tableName.ToUpper());
            base.Open();
            try
            {
                return Core.ConvertType.ToInt32(cmd.ExecuteScalar());
            }
            finally
            {
                base.Close();
            }
        }

        public Int32 NewID(string table, string column)
        {
            if (String.IsNullOrEmpty(table)) { throw new ArgumentNullException(" table cannot be null or empty " + table); }
            if (String.IsNullOrEmpty(column)) { throw new ArgumentNullException(" column cannot be null or empty." + column); }
            return NewIDFromControlTable(table, column, ":p");
        }

        public Int32 BackupDatabase(string toFilePathName)
        {
            return BackupDatabase(toFilePathName, _ioSettings.OVERWRITE_FILE_TO_COPY_IF_EXIST);
        }

        public Int32 TryBackupDatabase(string toFilePathName)
        {
            try
            {
                return BackupDatabase(toFilePathName);
            }
            catch { return 0; }
        }

        public Int32 BackupDatabase(string toFilePathName, bool overwrite)
        {
            return BackupDatabase(toFilePathName, overwrite, _ioSettings.CREATE_DIRECTORY_IF_NOT_EXIST);
        }

        public Int32 TryBackupDatabase(string toFilePathName, bool overwrite)
        {
            try
            {
                return BackupDatabase(toFilePathName, overwrite);
            }
            catch { return 0; }
        }

        public Int32 TryBackupDatabase(string toFilePathName, bool overwrite, bool createDestDirectoryPath)
        {
            try
            {
                return BackupDatabase(toFilePathName, overwrite, createDestDirectoryPath);
            }
            catch { return 0; }
        }

        public Int32 RestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName)
        {
            return RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName, _ioSettings.OVERWRITE_FILE_TO_COPY_IF_EXIST);
        }

        public Int32 TryRestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName)
        {
            try
            {
                return RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName);
            }
            catch { return 0; }
        }

        public Int32 TryRestoreDatabase(string fromFilePathName, string toFilePathOrDatabaseName, bool overwrite)
        {
            try
            {
                return RestoreDatabase(fromFilePathName, toFilePathOrDatabaseName, overwrite);
            }
            catch { return 0; }
        }

        public Int32 TryGetNextIdentID(string tableName)
        {
            try
            {
                return GetNextIdentID(tableName);
            }
            catch { return 0; }
        }
}
}
