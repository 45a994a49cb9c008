/*
 * Wraps an IBaseConnection as a command object that keeps no command of its own. Every property
 * and execute call goes to the connection's current DbCommand, which each constructor replaces
 * with a fresh one from CreateDbCommand. The execute paths write the text to the connection's
 * LastSqlExecuted before running, to LastSqlSucceded after success and to LastSqlError on failure,
 * then rethrow. A separate DatabaseParameterCollection holds parameters that CompileCommandText
 * splices into the text as literal values. Because all state lives on the connection, two
 * DatabaseCommand objects over one connection share the same DbCommand and overwrite each other's
 * settings.
 */
namespace Draberix.Framework.Data
{
    #region References .NET

    using System;
    using System.Data;
    using System.Data.Common;
    #endregion

    public class DatabaseCommand : IBaseCommand
    {
        #region Init Variables
        /// <summary>
        /// Holds the connection whose DbCommand property is the actual command. Assigning another
        /// connection through DatabaseConnection makes every property act on that connection's
        /// DbCommand instead.
        /// </summary>
        private IBaseConnection databaseConnection = null;
        /// <summary>
        /// Built against the same connection as the command. Within this class it is read only by
        /// CompileCommandText.
        /// </summary>
        private DatabaseParameterCollection parameters = null;
        #endregion

        #region Init Properties
        /// <summary>
        /// This and the other pass-through properties read and write the connection's current
        /// DbCommand. Values set here are lost when Clear or ExecuteFunction puts a new DbCommand
        /// on the connection.
        /// </summary>
        public string CommandText
        {
            get
            {
                return this.databaseConnection.DbCommand.CommandText;
            }
            set
            {
                this.databaseConnection.DbCommand.CommandText = value;
            }
        }

        public int CommandTimeout
        {
            get
            {
                return this.databaseConnection.DbCommand.CommandTimeout;
            }
            set
            {
                this.databaseConnection.DbCommand.CommandTimeout = value;
            }
        }

        public CommandType CommandType
        {
            get
            {
                return this.databaseConnection.DbCommand.CommandType;
            }
            set
            {
                this.databaseConnection.DbCommand.CommandType = value;
            }
        }

        public DatabaseParameterCollection Parameters
        {
            get
            {
                return this.parameters;
            }
            set
            {
                this.parameters = value;
            }
        }

        public DbTransaction Transaction
        {
            get
            {
                return this.databaseConnection.DbCommand.Transaction;
            }
            set
            {
                this.databaseConnection.DbCommand.Transaction = value;
            }
        }

        public UpdateRowSource UpdatedRowSource
        {
            get
            {
                return this.databaseConnection.DbCommand.UpdatedRowSource;
            }
            set
            {
                this.databaseConnection.DbCommand.UpdatedRowSource = value;
            }
        }

        public IBaseConnection DatabaseConnection
        {
            get { return this.databaseConnection; }
            set { this.databaseConnection = value; }
        }
        #endregion
        
        // Constructors
        #region Constructors

        public DatabaseCommand(IBaseConnection conn)
        {
            this.databaseConnection = conn;
            // Replacing the connection's DbCommand is what gives this object a command, so any
            // earlier DatabaseCommand on the same connection now acts on this new command too.
            this.databaseConnection.DbCommand = this.databaseConnection.CreateDbCommand();
            this.parameters = new DatabaseParameterCollection(conn);
            this.CommandText = "";
        }

        public DatabaseCommand(IBaseConnection conn, string cmdText)
        {
            this.databaseConnection = conn;
            this.databaseConnection.DbCommand = this.databaseConnection.CreateDbCommand();
            this.parameters = new DatabaseParameterCollection(conn);
            this.CommandText = cmdText;
        }
        #endregion

        #region Public Methods

        public void Cancel()
        {
            this.databaseConnection.DbCommand.Cancel();
        }

        public DbParameter CreateParameter()
        {
            // The parameter is created by the underlying command but not added to any collection;
            // the caller must add it.
            return this.databaseConnection.DbCommand.CreateParameter();
        }

        public int ExecuteNonQuery()
        {
            // Only the text is handed to the connection's ExecuteNonQuery. With
            // PostgresBaseConnection an empty CommandText throws ArgumentNullException there
            // before anything runs.
            return this.databaseConnection.ExecuteNonQuery(this.CommandText);
        }

        public int ExecuteNonQuery(string cmdText)
        {
            // The overload overwrites CommandText, so the new text stays on the command after the
            // call.
            this.CommandText = cmdText;
            return this.ExecuteNonQuery();
        }

        public DbDataReader ExecuteReader()
        {
            DbDataReader rs = null;
            // The text is recorded before execution, so after a failure LastSqlExecuted and
            // LastSqlError both hold it while LastSqlSucceded keeps the last successful text. The
            // connection is not opened here and must already be open. The returned reader is left
            // open for the caller to close.
            this.databaseConnection.LastSqlExecuted = this.CommandText;
            try
            {
                rs = this.databaseConnection.DbCommand.ExecuteReader();
                this.databaseConnection.LastSqlSucceded = this.databaseConnection.LastSqlExecuted;
            }
            catch (Exception exc)
            {
                this.databaseConnection.LastSqlError = this.CommandText;
                throw exc;
            }
            finally
            {
            }
            return rs;
        }

        public DbDataReader ExecuteReader(CommandBehavior behavior)
        {
            DbDataReader rs = null;
            this.databaseConnection.LastSqlExecuted = this.CommandText;
            try
            {
                // Passing CommandBehavior.CloseConnection makes closing the returned reader also
                // close the connection.
                rs = this.databaseConnection.DbCommand.ExecuteReader(behavior);
                this.databaseConnection.LastSqlSucceded = this.databaseConnection.LastSqlExecuted;
            }
            catch (Exception exc)
            {
                this.databaseConnection.LastSqlError = this.CommandText;
                throw exc;
            }
            finally
            {
            }
            return rs;
        }

        public object ExecuteScalar()
        {
            object res = null;
            this.databaseConnection.LastSqlExecuted = this.CommandText;
            // Unlike ExecuteReader, this path calls Open itself and calls Close in the finally
            // block, whether the query succeeds or fails.
            this.databaseConnection.Open();
            try
            {
                res = this.databaseConnection.DbCommand.ExecuteScalar();
                this.databaseConnection.LastSqlSucceded = this.databaseConnection.LastSqlExecuted;
            }
            catch (Exception exc)
            {
                this.databaseConnection.LastSqlError = this.CommandText;
                throw exc;
            }
            finally
            {
                this.databaseConnection.Close();
            }
            return res;
        }

        public void Prepare()
        {
            try
            {
                // Open and Close wrap the Prepare call. Any exception is rethrown after the
                // finally block runs.
                this.databaseConnection.Open();
                this.databaseConnection.DbCommand.Prepare();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                this.databaseConnection.Close();
            }
        }

        public void Dispose()
        {
            // Disposes the whole connection, not only the command, so the connection cannot be
            // used after this object is disposed.
            this.databaseConnection.Dispose();
        }

        public void Clear()
        {
            // The old command is disposed before it is replaced. The new one has empty text and no
            // parameters, but the Parameters collection of this object is not changed.
            this.databaseConnection.DbCommand.Dispose();
            this.databaseConnection.DbCommand = this.databaseConnection.CreateDbCommand();
            this.databaseConnection.DbCommand.CommandText = String.Empty;
            this.databaseConnection.DbCommand.Parameters.Clear();
        }
        
        /// <summary>
        /// Compiles all command text into sql text includeing parameters specified 
        /// </summary>
        public string CompileCommandText()
        {
            // Each parameter in collection order is replaced in the text that earlier parameters
            // have already changed. Its name gets an "@" prefix when missing, for example "a"
            // becomes "@a".
            string sqlCmdText = CommandText;
            for (int i = 0; i < parameters.Count; i++)
            {
                DraberixParameter draberixParam = this.parameters.GetDraberixParameter(this.parameters[i].ParameterName);
                string parameterStrValue = draberixParam.StrValue;
                string strParameterName = draberixParam.ParameterName;
                if (!strParameterName.StartsWith("@"))
                {
                    strParameterName = "@" + strParameterName;
                }
                int pos1 = sqlCmdText.IndexOf(strParameterName);
                int pos2 = sqlCmdText.LastIndexOf(strParameterName);
                // With zero or one occurrence, the first and last positions are equal (both -1
                // when the name is absent), and a plain Replace is used, which does nothing when
                // the name is absent.
                if (pos2 != pos1)
                {
                    // The two appended spaces let Substring read two characters past a name that
                    // ends the text without going out of range.
                    string subsString1 = (sqlCmdText + "  ").Substring(pos1, (strParameterName.Length + 2));

                    string subsString2 = (sqlCmdText + "  ").Substring(pos2, (strParameterName.Length + 2));
                    string striped1 = subsString1.Replace(" ", "").Replace(",", "");
                    string striped2 = subsString2.Replace(" ", "").Replace(",", "");
                    // The stripped window equals the name only when the two characters after the
                    // first occurrence are spaces, commas or padding.
                    if (striped1.Equals(strParameterName, StringComparison.OrdinalIgnoreCase))
                    {
                        string subExtend = sqlCmdText + "          ";
                        string subsString3 = subExtend.Substring(pos1, (strParameterName.Length + 10));
                        // For "values (@a, @a)" with value "5", the ten-space-padded window from
                        // the first "@a" contains a comma at index 2, so subLength is 3. The text
                        // "@a," is then replaced by "5," wherever it appears. When the window has
                        // no comma, IndexOf returns -1, subLength is 0 and every occurrence of the
                        // name is replaced.
                        int subLength = (subsString3.IndexOf(",")) + 1;
                        string subsString3Extract = sqlCmdText.Substring(pos1, subLength);
                        sqlCmdText = subLength == 0 ? sqlCmdText.Replace(strParameterName, parameterStrValue) : sqlCmdText.Replace(subsString3Extract, parameterStrValue + ",");
                    }
                    else
                    {
                        // Reached when other characters follow the first occurrence. For "x = @a
                        // or y = @a" the window "@a o" strips to "@ao", so both occurrences are
                        // replaced.
                        sqlCmdText = sqlCmdText.Replace(strParameterName, parameterStrValue);
                    }
                }
                else {
                    sqlCmdText = sqlCmdText.Replace(strParameterName, parameterStrValue);
                }
            }
            return sqlCmdText;
        }
        #endregion
    }
}
