/*
 * Wraps the single DbCommand held by an IBaseConnection so callers can set its text, timeout, type
 * and transaction and then run it as a non-query, a reader, a scalar or a DataSet. Every property
 * except Parameters reads and writes that DbCommand, so it is state shared with the connection and
 * with any other wrapper built on the same connection. Building a wrapper or calling Clear
 * installs a fresh DbCommand. Reader and scalar runs record their text in LastSqlExecuted and then
 * in LastSqlSucceded or LastSqlError. ExecuteDataSet first inlines parameter values into the text
 * with CompileCommandText, then hands plain SQL to the connection's GetDataSet.
 */
using System;
using System.Data;
using System.Data.Objects;
using System.Data.Common;


namespace Draberix.Framework.Data
{
    /// <summary>
    /// Classe responsável por executar DbCommand.
    /// </summary>
    public class DatabaseCommand : IBaseCommand, IDisposable
    {
        /// <summary>
        /// Obtém ou define o texto de comando a ser executado.
        /// </summary>
        public string CommandText
        {
            // The text lives on the connection's DbCommand, not in this object. If another wrapper
            // is later built on the same connection, this getter returns that wrapper's text.
            get { return databaseConnection.DbCommand.CommandText; }
            set { databaseConnection.DbCommand.CommandText = value; }
        }
        /// <summary>
        /// Obtém ou define o tempo, em segundos, para a tentativa de execução do 
        /// comando antes de terminar a tentativa de erro.
        /// </summary>
        public int CommandTimeout
        {
            get { return databaseConnection.DbCommand.CommandTimeout; }
            set { databaseConnection.DbCommand.CommandTimeout = value; }
        }
        /// <summary>
        /// Obtém ou define o tipo de comando.
        /// </summary>
        public CommandType CommandType
        {
            get { return databaseConnection.DbCommand.CommandType; }
            set { databaseConnection.DbCommand.CommandType = value; }
        }
        /// <summary>
        /// Obtém a coleção de objetos de parâmetro.
        /// </summary>
        public DatabaseParameterCollection Parameters
        {
            // Parameters is the one property kept in this object rather than on the DbCommand.
            // Assigning it replaces only the field that CompileCommandText and Clear use.
            get { return databaseParameters; }
            set { databaseParameters = value; }
        }
        /// <summary>
        /// Obtém ou define a transação na qual um objeto é executado.
        /// </summary>
        public DbTransaction Transaction
        {
            // The transaction, timeout, command type and UpdatedRowSource all sit on the
            // DbCommand. Clear swaps in a new DbCommand, so after it they read back as that new
            // command's defaults.
            get { return databaseConnection.DbCommand.Transaction; }
            set { databaseConnection.DbCommand.Transaction = value; }
        }
        /// <summary>
        /// Obtém ou define o objeto responsável por atualizar o objeto dnCommand.
        /// </summary>
        public UpdateRowSource UpdatedRowSource
        {
            get { return databaseConnection.DbCommand.UpdatedRowSource; }
            set { databaseConnection.DbCommand.UpdatedRowSource = value; }
        }
        /// <summary>
        /// Obtém ou define o objeto de conexão.
        /// </summary>
        public IBaseConnection DatabaseConnection
        {
            get { return databaseConnection; }
            set { databaseConnection = value; }
        }

        /// <summary>
        /// Objeto de conexão interno.
        /// </summary>
        private IBaseConnection databaseConnection = null;
        /// <summary>
        /// Objeto de parâmetro interno.
        /// </summary>
        private DatabaseParameterCollection databaseParameters = null;
        
        /// <summary>
        /// Construtor da classe.
        /// </summary>
        public DatabaseCommand(IBaseConnection conn)
        {
            // Passes "" so CommandText starts empty rather than null.
            InitDatabaseCommand(conn, "");
        }
        /// <summary>
        /// Construtor da classe.
        /// </summary>
        public DatabaseCommand(IBaseConnection conn, string cmdText)
        {
            InitDatabaseCommand(conn, cmdText);
        }
        /// <summary>
        /// Inicializa o objeto.
        /// </summary>
        /// <param name="conn">Objeto de conexão.</param>
        /// <param name="cmdText">Texto de comando a ser executado.</param>
        private void InitDatabaseCommand(IBaseConnection conn, string cmdText)
        {
            databaseConnection = conn;
            // Replaces whatever DbCommand the connection held. Any wrapper built earlier on this
            // connection now works on this new command too.
            databaseConnection.DbCommand = databaseConnection.CreateDbCommand();
            databaseParameters = new DatabaseParameterCollection(conn);
            // Must come after the DbCommand assignment, because the CommandText setter writes to
            // the DbCommand.
            CommandText = cmdText;
        }
        /// <summary>
        /// Tenta cancelar a execução de um objeto.
        /// </summary>
        public void Cancel()
        {
            databaseConnection.DbCommand.Cancel();
        }
        /// <summary>
        /// Cria um novo objeto DbParameter.
        /// </summary>
        /// <returns>Retorna o novo objeto DbParameter.</returns>
        public DbParameter CreateParameter()
        {
            return databaseConnection.DbCommand.CreateParameter();
        }
        /// <summary>
        /// Executa um comando SQL que não retorna valores.
        /// </summary>
        /// <returns>Retorna 1 se a operação foi realizada com sucesso, case contrário retorna 0</returns>
        public int ExecuteNonQuery()
        {
            // Only the text goes to the connection's ExecuteNonQuery, and the result is whatever
            // that method returns. The Parameters collection is not inlined here the way
            // ExecuteDataSet inlines it.
            return databaseConnection.ExecuteNonQuery(CommandText);
        }
        /// <summary>
        /// Executa um comando SQL que não retorna valores.
        /// </summary>
        /// <param name="cmdText">Comando a ser executado.</param>
        /// <returns>Retorna 1 se a operação foi realizada com sucesso, case contrário retorna 0</returns>
        public int ExecuteNonQuery(string cmdText)
        {
            // The new text stays on the shared DbCommand after the call returns.
            CommandText = cmdText;
            return ExecuteNonQuery();
        }
        /// <summary>
        /// Envia o CommandText para Connection e constrói um DbDataReader.
        /// </summary>
        /// <returns>Retorna um DbDataReader.</returns>
        public DbDataReader ExecuteReader()
        {
            DbDataReader result = null;
            // Recorded before execution, so LastSqlExecuted names the statement even when it
            // fails.
            databaseConnection.LastSqlExecuted = CommandText;
            
            try
            {
                // The connection is not opened here and must already be open. Fill opens it before
                // calling this.
                result = databaseConnection.DbCommand.ExecuteReader();
                databaseConnection.LastSqlSucceded = databaseConnection.LastSqlExecuted;
            }
            catch(Exception e)
            {
                // After a failure LastSqlError equals LastSqlExecuted, while LastSqlSucceded keeps
                // the last text that succeeded.
                databaseConnection.LastSqlError = CommandText;
                throw e;
            }
            return result;
        }
        /// <summary>
        /// Envia o CommandText para Connection e constrói um DbDataReader usando um dos valores CommanBehavior.
        /// </summary>
        /// <param name="behavior">Um dos valores CommanBehavior.</param>
        /// <returns>Retorna um DbDataReader.</returns>
        public DbDataReader ExecuteReader(CommandBehavior behavior)
        {
            DbDataReader result = null;
            databaseConnection.LastSqlExecuted = CommandText;
            
            try
            {
                // The behavior is passed through unchanged. For example,
                // CommandBehavior.CloseConnection closes the connection when the returned reader
                // is closed.
                result = databaseConnection.DbCommand.ExecuteReader(behavior);
                databaseConnection.LastSqlSucceded = databaseConnection.LastSqlExecuted;
            }
            catch(Exception e)
            {
                databaseConnection.LastSqlError = CommandText;
                throw e;
            }
            return result;
        }
        /// <summary>
        /// Executa uma consulta e retorna a primeira coluna da primeira linha no resultado 
        /// definido resultante. Todas as outras colunas, linhas e conjuntos de resultados são ignorados.
        /// </summary>
        /// <returns>Retorna a primeira coluna da primeira linha no resultado 
        /// definido resultante.</returns>
        public object ExecuteScalar()
        {
            object result = null;
            databaseConnection.LastSqlExecuted = CommandText;
            // Unlike ExecuteReader, this opens the connection itself and closes it in the finally
            // block, even when the query throws.
            databaseConnection.Open();

            try
            {
                // ADO.NET returns null when there is no row and DBNull when the first cell is
                // NULL, and neither case is converted here.
                result = databaseConnection.DbCommand.ExecuteScalar();
                databaseConnection.LastSqlSucceded = databaseConnection.LastSqlExecuted;
            }
            catch(Exception exc)
            {
                databaseConnection.LastSqlError = CommandText;
                throw exc;
            }
            finally
            {
                databaseConnection.Close();
            }

            return result;
        }
        /// <summary>
        /// Cria uma versão preparada ou compilada do comando no Npgsql PostgreSQL.
        /// </summary>
        public void Prepare()
        {
            
			try
			{
				// Preparing needs an open connection, which is closed again in the finally block
				// whether or not Prepare succeeds.
				databaseConnection.Open();
				databaseConnection.DbCommand.Prepare();
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				databaseConnection.Close();
			}
        }
        /// <summary>
        /// Elimina o comando
        /// </summary>
        public new void Dispose()
        {
            databaseConnection.Dispose();
        }
        /// <summary>
        /// Limpa os objetos do comando.
        /// </summary>
        public void Clear()
        {
            // The old DbCommand is disposed before a new one bound to the same connection replaces
            // it. Text, parameters, timeout, type and transaction all return to defaults.
            databaseConnection.DbCommand.Dispose();
            databaseConnection.DbCommand = databaseConnection.CreateDbCommand();
            databaseConnection.DbCommand.CommandText = string.Empty;
            Parameters.Clear();
        }
        /// <summary>
        /// Compila o comando texto modificando os parâmetros afetados que estiverem no 
        /// comando texto contido no objeto.
        /// </summary>
        /// <returns>Retorna uma querry recompilada.</returns>
        public string CompileCommandText()
        {
            // Example: the text is "update t set a=@id; select @id" and the parameter "id" has
            // value text 5. Each segment gets "@id" replaced, and the result is "update t set a=5;
            // select 5".
            string sqlText = CommandText;
            string newCommandText = "";
            // Splits on every ';', including one inside a quoted literal. Segments are rejoined
            // with ';' later, so the split itself changes no text.
            string[] arrSQL = sqlText.Split(';');
            for (int i = 0; i < arrSQL.Length; i++)
            {
                // Blank segments, such as the one after a trailing ';', are skipped but kept, so
                // the separators come back unchanged.
                if (arrSQL[i].Trim().Length > 0)
                {
                    // Every parameter is applied to every non-blank segment, in collection order.
                    for (int paramIndex = 0; paramIndex < databaseParameters.Count; paramIndex++)
                    {
                        DbParameter dbParam = databaseParameters[databaseParameters[paramIndex].ParameterName] as DbParameter;
                        DraberixDbParameter draberixParam = new DraberixDbParameter(databaseConnection.Provider, dbParam);
                        // The value as SQL text, produced by DraberixDbParameter for this
                        // connection's provider.
                        string dbValue = draberixParam.StrValue;
                        // Quoting applies only when the whole text contains the exact,
                        // case-sensitive phrase "with tabela as" after position 0. Text that
                        // starts with the phrase gets index 0 and stays unquoted.
                        if (sqlText.IndexOf("with tabela as") > 0)
                        {
                            dbValue = dbValue.ToQuoted();
                        }
                        string dbParamName = dbParam.ParameterName;
                        // Names are matched with a leading '@', so "id" becomes "@id". The first
                        // character is read, so a parameter name must not be empty.
                        if (dbParamName[0] != '@')
                        {
                            dbParamName = "@" + dbParamName;
                        }
                        string strSQL = arrSQL[i].ReplaceWord(dbParamName, dbValue);
                        arrSQL[i] = strSQL;
                    }
                }
            }
            // Rejoins with ';', the same separator used for the split, so statement boundaries
            // stay where they were.
            newCommandText = arrSQL.Join(";");
            return newCommandText;
        }
        /// <summary>
        /// Compila a query recebida como parâmetro.
        /// </summary>
        /// <param name="sql">Query a ser compilada.</param>
        /// <returns>Retorna o objeto DataSet da query recompilada.</returns>
        private DataSet ExecuteCompiledText(string sql)
        {
            // Leaves sql in the shared CommandText after the call.
            CommandText = sql;
            DataSet ds = ExecuteCompiledText();
            return ds;
        }
        /// <summary>
        /// Compila a query de consulta recebida no objeto através do método ExecuteDataSet().
        /// </summary>
        /// <returns>Retorna o objeto DataSet contendo o resultado da consulta compilado.</returns>
        private DataSet ExecuteCompiledText()
        {
            string recompiledSql = CompileCommandText();
            // The connection receives finished SQL text with values already inlined, not a
            // parameterized command.
            DataSet ds = databaseConnection.GetDataSet(recompiledSql);
            return ds;
        }
        /// <summary>
        /// Popula um conjunto de registros e um DataSet chamado Table1.
        /// </summary>
        /// <param name="ds">DataSet a ser preenchido.</param>
        /// <param name="sql">Comando a ser executado.</param>
        private void Fill(DataSet ds, string sql)
        {
            // The new table has no name when added. The inner Fill names it "Table1" if it is
            // still unnamed afterwards.
            DataTable dt = new DataTable();
            ds.Tables.Add(dt);
            Fill(dt, sql);
        }
        /// <summary>
        /// Popula um conjunto de registros e um DataSet chamado Table1.
        /// </summary>
        /// <param name="ds">DataSet a ser preenchido.</param>
        private void Fill(DataSet ds)
        {
            DataTable dt = new DataTable();
            ds.Tables.Add(dt);
            Fill(dt);
        }
        /// <summary>
        /// Preenche a DataTable recebida como parâmetro.
        /// </summary>
        /// <param name="dt">Objeto DataTable a ser preenchido.</param>
        /// <param name="sql">Comando a executar.</param>
        private void Fill(DataTable dt, string sql)
        {
            CommandText = sql;
            Fill(dt);
        }
        /// <summary>
        /// Preenche a DataTable corrente com o resultado da consulta executada.
        /// </summary>
        /// <param name="dt">Objeto DataTable a ser preenchido.</param>
        private void Fill(DataTable dt)
        {
            DataTable dtTemp = null;
            
            // Opened here because ExecuteReader does not open the connection itself.
            databaseConnection.Open();

            try
            {
                using (DbDataReader rs = ExecuteReader())
                {
                    // The schema table has one row per result column. Its ColumnName and DataType
                    // create typed columns before Load, so a result with two columns of the same
                    // name throws at Columns.Add.
                    dtTemp = rs.GetSchemaTable();
                    foreach (DataRowView dtrow in dtTemp.DefaultView)
                    {
                        string strName = (string)dtrow["ColumnName"];
                        Type type = (Type)dtrow["DataType"];
                        dt.Columns.Add(strName, type);
                    }
                    // Load reads all remaining rows from the reader into dt, matching them to the
                    // columns just created.
                    dt.Load(rs);

                }
                if (string.IsNullOrEmpty(dt.TableName))
                {
                    dt.TableName = "Table1";
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Closed in the finally block, so a failed query still leaves the connection
                // closed.
                databaseConnection.Close();
            }
        }
        /// <summary>
        /// Executa a query contida na propriedade interna CommandText do objeto 
        /// que está sendo utilizado pelo objeto.
        /// </summary>
        /// <returns>Retorna um Object DataSet contendo os registros 
        /// resultantes da query.</returns>
        public DataSet ExecuteDataSet()
        {
            // Runs the current CommandText after parameter values have been inlined by
            // CompileCommandText.
            DataSet ds = ExecuteCompiledText();
            return ds;
        }
        /// <summary>
        /// Executa a query conforme passada no parâmetro do método.
        /// </summary>
        /// <param name="sql">Query a ser executada</param>
        /// <returns>Retorna um Object DataSet contendo os registros 
        /// resultantes da query.</returns>
        public DataSet ExecuteDataSet(string sql)
        {
            DataSet ds = ExecuteCompiledText(sql);
            return ds;
        }
        /// <summary>
        /// Caso bem sucedido, executa a query conforme passada no parâmetro do método.
        /// Caso contrário, retorna null.
        /// </summary>
        /// <param name="sql">Query a ser executada.</param>
        /// <returns>Retorna um Object DataSet contendo os registros 
        /// resultantes da query.</returns>
        public DataSet TryExecuteDataSet(string sql)
        {
            try
            {
                // Any failure, including bad SQL or a failure while inlining values, becomes a
                // null result, so null means either failure or no DataSet.
                return ExecuteDataSet(sql);
            }
            catch { return null; }
        }
    }
}
