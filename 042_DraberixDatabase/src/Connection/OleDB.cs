/*
 * Runs queries and modifications through System.Data.OleDb on a connection handed in from outside,
 * because neither constructor builds one. Methods open the connection on demand. The DataSet fills
 * and the server-time read close it again, and fill exceptions reach the caller after cleanup,
 * while AsString and ToModify leave the connection open. LoadConnectionString joins the
 * Strings.OleDb text, the fragment from the virtual StrOleConnection, the server, the database and
 * the user with spaces; Access changes only that fragment.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;

namespace Draberix.Database.Connection
{
    [Serializable]
    public class OleDb : Base
    {
        public OleDb(string aDatabase, string aServerName)
            : base(aDatabase, aServerName)
        {
        }

        public OleDb(IDbConnection aConn)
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

        override public DateTime DateTimeServer()
        {
			// Asks RDB$DATABASE for TIMESTAMP; a null Conn, no row or any error returns the local
			// DateTime.Now, and the connection is closed after the read attempt.
			LastSql = "SELECT TIMESTAMP FROM RDB$DATABASE";
			string strSql = "SELECT TIMESTAMP FROM RDB$DATABASE";
			DateTime dDateResult = DateTime.Now;

			if (Conn != null)
			{
				OpenDatabase();
				OleDbCommand cmd = new OleDbCommand(strSql, (OleDbConnection)Conn);
				OleDbDataReader reader = null;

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
        /// Empty here; subclasses such as Access override it to put their own text into the
        /// connection string.
        /// </summary>
        protected virtual string StrOleConnection()
        {
            return ""; 
        }

        /// <summary>
        /// The format has five placeholders, so e.g. fragment F, server S, database D and user U
        /// give the Strings.OleDb text followed by " F S D U".
        /// </summary>
        override public string LoadConnectionString()
        {
            string strServer = this.ServerName;
            string strDatabase = this.Database;
            string strUser = this.User;
            string strPasswd = "";

            return string.Format("{0} {1} {2} {3} {4}", Strings.OleDb, this.StrOleConnection(), strServer, strDatabase, strUser, strPasswd);
        }

        /// <summary>
        /// Returns whether the connection is open after the attempt; a failed open shows its
        /// message in a message box and gives false, and a null Conn gives false.
        /// </summary>
        override public bool OpenDatabase()
        {
            bool bResult = false;

            if (this.Conn != null)
            {
                if (((OleDbConnection)this.Conn).State != ConnectionState.Open)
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
                return this.Conn.State == ConnectionState.Open;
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
        /// Errors are not caught here: a failed command or read throws to the caller. Returns the
        /// first column of the first row, or "" when there are no rows, and it neither records
        /// LastSql nor closes the connection.
        /// </summary>
        override public string AsString(string sql)
        {
            string strStrTmp;
            this.OpenDatabase();
            OleDbCommand oCmd = new OleDbCommand(sql, (OleDbConnection)Conn);
            OleDbDataReader oRead = oCmd.ExecuteReader();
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

        override public DataSet AsDataset(string sql)
        {
            int iResult;
            DataSet oData;
            OleDbDataAdapter oAdapt;

            // A null sql throws on Length; an empty one returns null without opening the
            // connection.
            if (sql.Length > 0)
            {
                OpenDatabase();
                oAdapt = new OleDbDataAdapter(sql, (OleDbConnection)Conn);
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
            OleDbDataAdapter oAdapt;

            if (sql.Length > 0)
            {
                OpenDatabase();
                oAdapt = new OleDbDataAdapter(sql, (OleDbConnection)Conn);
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
        /// Same system-table query as Interbase and Odbc. When no table comes back or anything
        /// throws, it returns a one-element array holding "", so an empty list still has Length 1.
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
                    // Reads the column aliased TABLES in the query.
                    string[] aTables = new string[oDS.Tables[0].Rows.Count - 1 + 1];
                    for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                    {
                        aTables[i] = Draberix.Class.ConvertValue.ToString("TABLES", i, oDS);
                    }

                    return aTables;
                }
                else
                {
                    string[] aTables = { "" };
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
        /// Records the SQL, opens the connection and leaves it open. An execution error goes to
        /// DataBaseLog.Add, which either logs it, so the method returns false, or rethrows it when
        /// ShowErros is true.
        /// </summary>
        override public bool ToModify(string sql)
        {
            bool aResult;
            OleDbCommand oCmd = null;

            LastSql = sql;
            this.OpenDatabase();
            aResult = false;

            try
            {
                oCmd = new OleDbCommand(sql, (OleDbConnection)this.Conn);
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
        /// Joins with ||, e.g. ("D","T") gives "(D||T)".
        /// </summary>
        override public string getDateTimeConcatenado(string campoDate, string campoTime)
        {
            return "(" + campoDate + "||" + campoTime + ")";
        }

        /// <summary>
        /// Appends " ROWS n" to the end of the text, e.g. 3 gives "... ROWS 3".
        /// </summary>
        override public string getSqlLimitandoRegistros(string sqlSelect, int quantidadeLinhas)
        {
            sqlSelect = sqlSelect + " ROWS " + quantidadeLinhas.ToString();
            return sqlSelect;
        }

        /// <summary>
        /// Returns EXTRACT expressions for day, month and year in that order, padded with spaces on
        /// both sides.
        /// </summary>
        override public string[] getSqlExtracaoDiaMesAno(string data)
        {
            string[] retorna = new string[3];
            retorna[0] = " EXTRACT (DAY FROM " + data + ") ";
            retorna[1] = " EXTRACT (MONTH FROM " + data + ") ";
            retorna[2] = " EXTRACT (YEAR FROM " + data + ") ";

            return retorna;
        }

        /// <summary>
        /// Each part can come from a different date expression; the order stays day, month, year.
        /// </summary>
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
