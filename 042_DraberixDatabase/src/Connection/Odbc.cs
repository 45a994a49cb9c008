/*
 * Runs queries and modifications through System.Data.Odbc on a connection handed in from outside,
 * because neither constructor builds one: Conn comes from the IDbConnection constructor or a later
 * assignment. Each method opens the connection on demand. The DataSet methods and the server-time
 * read close it again, and fill exceptions reach the caller after cleanup, while AsString and
 * ToModify leave the connection open. ToModify reports errors through DataBaseLog, OpenDatabase
 * shows open failures in a message box, and LoadConnectionString formats the virtual
 * StrOdbcConnection template with the database and server.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Odbc;

namespace Draberix.Database.Connection
{
    [Serializable]
    public class Odbc : Base
    {
        public Odbc(string aDatabase, string aServerName)
            : base(aDatabase, aServerName)
        {
        }

        public Odbc(IDbConnection aConn)
            : base(aConn)
        {
        }

        override public bool Backup(string DirBackup)
        {
            return false;
        }

        override public bool Restore(string BackupFile)
        {
            return false;
        }

        /// <summary>
        /// Asks RDB$DATABASE for CURRENT TIMESTAMP; a null Conn, no row or any error returns the
        /// local DateTime.Now, and the connection is closed after the read attempt.
        /// </summary>
        override public DateTime DateTimeServer()
        {
			LastSql = "SELECT CURRENT TIMESTAMP FROM RDB$DATABASE";
			string strSql = "SELECT CURRENT TIMESTAMP FROM RDB$DATABASE";
			DateTime dDateResult = DateTime.Now;

			if (Conn != null)
			{
				OpenDatabase();
				OdbcCommand cmd = new OdbcCommand(strSql, (OdbcConnection)Conn);
				OdbcDataReader reader = null;

				try
				{
					reader = cmd.ExecuteReader();

					if (reader.HasRows)
					{
						reader.Read();
						dDateResult = reader.GetDateTime(0);
					}
					else
					{
						dDateResult = DateTime.Now;
					}
				}
				catch
				{
					dDateResult = DateTime.Now;
				}
				CloseDatabase();
			}
			else
			{
				dDateResult = DateTime.Now;
			}

			return dDateResult;
        }

        /// <summary>
        /// Virtual so a subclass can supply another template; LoadConnectionString fills it with
        /// the database as {0} and the server as {1}.
        /// </summary>
        protected virtual string StrOdbcConnection()
        {
            return Strings.Odbc;
        }

        override public string LoadConnectionString()
        {
            string strServer = this.ServerName;
            string strDatabase = this.Database;

            return string.Format(StrOdbcConnection(), strDatabase, strServer);
        }

        /// <summary>
        /// Errors are not caught here: a failed command or read throws to the caller. Returns the
        /// first column of the first row, or "" when there are no rows, and leaves the connection
        /// open. Unlike Interbase, it updates neither LastSql nor ErrorInSql.
        /// </summary>
        override public string AsString(string sql)
        {
            string strStrTmp;
            this.OpenDatabase();
            OdbcCommand oCmd = new OdbcCommand(sql, (OdbcConnection)Conn);
            OdbcDataReader oRead = oCmd.ExecuteReader();
            strStrTmp = "";
            if (oRead.HasRows)
            {
                oRead.Read();
                strStrTmp = oRead.GetString(0);
            }
            oRead.Close();
            oCmd.Dispose();
            return strStrTmp;
        }

        /// <summary>
        /// On a fill error, the connection is closed and the exception is passed to the caller.
        /// </summary>
        override public DataSet AsDataset(string sql)
        {
            int iResult;
            DataSet oData;
            OdbcDataAdapter oAdapt;

            // A null sql throws on Length; an empty one returns null without opening the
            // connection.
            if (sql.Length > 0)
            {
                OpenDatabase();
                oAdapt = new OdbcDataAdapter(sql, (OdbcConnection)Conn);
                oData = new DataSet();
                try
                {
                    iResult = oAdapt.Fill(oData);
                }
                catch
                {
                    // Disposes the adapter and closes the connection before rethrowing, so a
                    // failed fill does not leave the connection open.
                    oAdapt.Dispose();
                    CloseDatabase();
                    throw;
                }
                oAdapt.Dispose();
                CloseDatabase();
                return oData;
            }
            else
            {
                return null;
            }
        }

        override public DataSet AsDataset(string sql, int rows)
        {
            return null;
        }

        /// <summary>
        /// Same as the one-argument overload, except that the first result table is named table.
        /// </summary>
        override public DataSet AsDataset(string sql, string table)
        {
            int iResult;
            DataSet oData;
            OdbcDataAdapter oAdapt;

            if (sql.Length > 0)
            {
                OpenDatabase();
                oAdapt = new OdbcDataAdapter(sql, (OdbcConnection)Conn);
                oData = new DataSet();
                try
                {
                    iResult = oAdapt.Fill(oData, table);
                }
                catch
                {
                    oAdapt.Dispose();
                    CloseDatabase();
                    throw;
                }
                oAdapt.Dispose();
                CloseDatabase();
                return oData;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the same system-table query as Interbase. When no result table comes back or
        /// anything throws, it returns a one-element array holding "", so callers see Length 1
        /// rather than 0.
        /// </summary>
        override public string[] ShowTables()
        {
            string strSQL;
            DataSet oDS;

            strSQL = " SELECT DISTINCT RDB$RELATION_NAME TABLES FROM RDB$RELATION_FIELDS WHERE RDB$SYSTEM_FLAG = 0 AND RDB$VIEW_CONTEXT IS NULL ORDER BY RDB$RELATION_NAME";
            try
            {
                oDS = this.AsDataset(strSQL);

                if (oDS.Tables.Count != 0)
                {
                    // Reads column TABLES, the alias the query gives it, through ConvertValue.
                    string[] aTables = new string[oDS.Tables[0].Rows.Count - 1 + 1];
                    for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                    {
                        aTables[i] = Draberix.Class.ConvertValue.ToString("TABLES", i, oDS);
                    }

                    return aTables;
                }
                else
                {
                    string[] aTables = {"" };
                    return aTables;
                }
            }
            catch
            {
                string[] aTables = { "" };
                return aTables;
            }
        }

        /// <summary>
        /// Returns true when Conn exists and is open; a failed open returns false and is shown to
        /// the user in a message box.
        /// </summary>
        override public bool OpenDatabase()
        {
            bool bResult = false;

            if (this.Conn != null)
            {
                // Set before the state check, so an already-open connection returns true; only a
                // failed open turns it back to false.
                bResult = true;
                if (((OdbcConnection)this.Conn).State != ConnectionState.Open)
                {
                    try
                    {
                        this.Conn.Open();
                    }
                    catch (Exception generatedExceptionName)
                    {
                        System.Windows.Forms.MessageBox.Show(generatedExceptionName.Message);
                        bResult = false;
                    }
                }
                return bResult;
            }

            return bResult;
        }

        override public void CloseDatabase()
        {
            if (this.Conn != null)
            {
                if (this.Conn.State == ConnectionState.Open)
                {
                    this.Conn.Close();
                }
            }
        }

        /// <summary>
        /// Records the SQL, opens the connection and leaves it open. An execution error goes to
        /// DataBaseLog.Add, which either logs it, so the method returns false, or rethrows it when
        /// ShowErros is true.
        /// </summary>
        override public bool ToModify(string sql)
        {
            bool aResult;
            OdbcCommand oCmd = null;

            LastSql = sql;
            this.OpenDatabase();
            aResult = false;

            try
            {
                oCmd = new OdbcCommand(sql, (OdbcConnection)this.Conn);
                oCmd.ExecuteNonQuery();
                aResult = true;
            }
            catch (Exception e)
            {
                string strError = "Erro executando uma modificação no banco.\n"
                    + "Mensagem Original: " + e.Message + "\n"
                    + "SQL: " + sql + "\n"
                    + "Data e Hora: " + DateTime.Now.ToString() + "\n"
                    + "\n";

                DataBaseLog.Add(strError);

                aResult = false;
            }
            finally
            {
                oCmd.Dispose();
            }
            return aResult;
        }

        override public string getDateField(string field)
        {
            return "";
        }

        override public string getDateValue(enmTypeDateField dtType, DateTime dtValue)
        {
            return "";
        }

        override public string getFieldJoin(string[] Fields, string AliasName)
        {
            return "";
        }

        /// <summary>
        /// Joins with ||, e.g. ("D","T") gives "(D||T)"; Interbase joins the same two parts with +
        /// instead.
        /// </summary>
        override public string getDateTimeConcatenado(string campoDate, string campoTime)
        {
            return "(" + campoDate + "||" + campoTime + ")";
        }

        /// <summary>
        /// Appends " ROWS n" to the end of the text, as Interbase does, e.g. 10 gives "... ROWS
        /// 10".
        /// </summary>
        override public string getSqlLimitandoRegistros(string sqlSelect, int quantidadeLinhas)
        {
            sqlSelect = sqlSelect + " ROWS " + quantidadeLinhas.ToString();
            return sqlSelect;
        }

        /// <summary>
        /// Returns EXTRACT expressions for day, month and year in that order, each padded with
        /// spaces so it can sit between other SQL words.
        /// </summary>
        override public string[] getSqlExtracaoDiaMesAno(string data)
        {
            string[] retorna = new string[3];
            retorna[0] = " EXTRACT (DAY FROM " + data + ") ";
            retorna[1] = " EXTRACT (MONTH FROM " + data + ") ";
            retorna[2] = " EXTRACT (YEAR FROM " + data + ") ";

            return retorna;
        }

        override public string[] getSqlExtracaoDiaMesAno(string dataParaDia, string dataParaMes, string dataParaAno)
        {
            string[] retorna = new string[3];
            retorna[0] = " EXTRACT (DAY FROM " + dataParaDia + ") ";
            retorna[1] = " EXTRACT (MONTH FROM " + dataParaMes + ") ";
            retorna[2] = " EXTRACT (YEAR FROM " + dataParaAno + ") ";

            return retorna;
        }

        override public int GetNextIdFromTable(string nomeTabela, string nomeColuna)
        {
            return 0;
        }
    }
}
