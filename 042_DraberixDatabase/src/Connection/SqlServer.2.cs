/*
 * Runs queries and modifications against SQL Server through System.Data.SqlClient, and the string
 * constructors build the connection once both server and database are set. The connection string
 * uses integrated security when no user is given and the Strings.SqlServer template otherwise,
 * with the password shared through Base. Queries go through a private AsDataset overload and
 * through AsString, which clear and set ErrorInSql and report errors to DataBaseLog;
 * GetNextIdFromTable depends on that flag. A failed open sets Conn to null, so later calls find no
 * connection until one is assigned again.
 */
using System;
using System.Text;
using System.Data;
using Draberix.Class;
using System.Data.SqlClient;

namespace Draberix.Database.Connection
{
[Serializable]
	public class SqlServer : Base
	{
		public SqlServer(string aDatabase, string aServerName)
			: base(aDatabase, aServerName)
        {
                Database = aDatabase;
                ServerName = aServerName;
                if (this.CanConnect())
                {
                    Conn = new SqlConnection(LoadConnectionString());
                }
        }

		/// <summary>
		/// The user is kept in Base; the password used is the shared one set through Base.setPwdDb
		/// and read in LoadConnectionString.
		/// </summary>
		public SqlServer(string aDatabase, string aServerName, string strUser, string strPwd)
			: base(aDatabase, aServerName, strUser)
		{
			Database = aDatabase;
			ServerName = aServerName;
			if (this.CanConnect())
			{
				Conn = new SqlConnection(LoadConnectionString());
			}
		}

		public SqlServer(IDbConnection aConn)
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
			LastSql = "SELECT CURRENT_TIMESTAMP";
			string strSql = "SELECT CURRENT_TIMESTAMP";
			DateTime dDateResult = DateTime.Now;

			if (Conn != null)
			{
				OpenDatabase();
				SqlCommand cmd = new SqlCommand(strSql, (SqlConnection)Conn);
				SqlDataReader reader = null;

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

        override public string LoadConnectionString()
        {
            // {0} in both formats carries ServerName, then ";Data Source=", then the value from
            // Utilitario.getLocalServer, e.g. S and L give "S;Data Source=L".
            string strServer = ServerName + ";Data Source=" + Draberix.Util.Utilitario.getLocalServer();
            string strDatabase = this.Database;
			string strUser = this.User;
            

			string strPwd = this.getPwdDb();

			// Without a user, a fixed integrated-security string is used; otherwise
			// Strings.SqlServer gets the user as {0}, the password as {1}, the database as {2} and
			// the server text as {3}.
			if (string.IsNullOrEmpty(strUser))
			{
				return String.Format("Server={0};Database={1};Integrated Security=True", strServer, strDatabase);

			}
			else
			{
            return string.Format(Strings.SqlServer, strUser, strPwd, strDatabase, strServer);
            }
        }

        /// <summary>
        /// Returns false when the connection is neither open nor could be opened. Command errors
        /// are not caught and reach the caller.
        /// </summary>
        override public bool ToModify(string sql)
        {
			// OpenDatabase returns false for a connection that was already open, so the second
			// test lets that case continue; only a null or still-closed connection stops here.
			if (!this.OpenDatabase() && (Conn == null || Conn.State != ConnectionState.Open))
			{
				return false;
			}

			// Empty SQL returns false, possibly after the connection was just opened.
			if (!string.IsNullOrEmpty(sql))
            {
				bool aResult = false;
				LastSql = sql;

				SqlCommand oCmd = new SqlCommand(sql, (SqlConnection)Conn);
                oCmd.ExecuteNonQuery();
                aResult = true;

                oCmd.Dispose();

                return aResult;
            }

            return false;
        }

        /// <summary>
        /// Returns true only when this call opened the connection; an already-open or null
        /// connection returns false. A failed open is written to Log and sets Conn to null, so
        /// every later call returns false until Conn is assigned again.
        /// </summary>
        override public bool OpenDatabase()
        {
            bool aResult;
            string strErro;

            aResult = false;

            if (Conn != null)
            {
                if (((SqlConnection)Conn).State != ConnectionState.Open)
                {

                    try
                    {
                        Conn.Open();
                        aResult = true;
                    }
                    catch (Exception e)
                    {
                        strErro = "Ocorreu um erro ao se conectar: " + e.Message;
						
						Log.Save(strErro);
                        aResult = false;
                        Conn = null;
                    }
                }
            }

            return aResult;
        }

        override public void CloseDatabase()
        {
            if (Conn != null)
            {
                if (Conn.State == ConnectionState.Open)
                {
                    Conn.Close();
                }
            }
        }

        override public DataSet AsDataset(string sql)
        {
			return AsDataset(sql, "");
        }

        override public DataSet AsDataset(string sql, int rows)
        {
            return AsDataset(sql, "", rows);
        }

        override public DataSet AsDataset(string sql, string table)
        {
            return AsDataset(sql, table, -1);
        }

        /// <summary>
        /// A rows value of 0 or less means no limit. Unlike Interbase, this overload does not close
        /// the connection after the fill. Returns null for empty SQL; otherwise it returns a
        /// DataSet, which is empty after a failed fill and then has ErrorInSql set, unless
        /// DataBaseLog.Add rethrows.
        /// </summary>
        private DataSet AsDataset(string sql, string table, int rows)
        {
			ErrorInSql = false;

			if (!string.IsNullOrEmpty(sql))
			{
				sql = sql.ToUpper();
				LastSql = sql;

				OpenDatabase();

				#region limitar as linhas retornadas da consulta
				if (rows > 0)
				{
					// Runs after upper-casing, so the SELECT search in getSqlLimitandoRegistros
					// also finds a lower-case select, e.g. "select a from t" with 3 becomes
					// "SELECT TOP 3 A FROM T".
					sql = getSqlLimitandoRegistros(sql, rows);
				}
				#endregion

				using (SqlDataAdapter adp = new SqlDataAdapter(sql, (SqlConnection)Conn))
				{
					DataSet dSet = new DataSet();
					try
					{
						if (!String.IsNullOrEmpty(table))
						{
							adp.Fill(dSet, table);
						}
						else
						{
							adp.Fill(dSet);
						}
					}
					catch (Exception e)
					{
						ErrorInSql = true;

						string strError = "Erro executando uma consulta de SQL.\n"
							+ "Mensagem Original: " + e.Message + "\n"
							+ "SQL: " + sql + "\n"
							+ "Data e Hora: " + DateTime.Now.ToString() + "\n"
							+ "\n";

						DataBaseLog.Add(strError);
					}

					return dSet;
				}
			}

			return null;
        }

        /// <summary>
        /// Returns the first column of the first row as text, or "" for empty SQL, no rows or an
        /// error, and leaves the connection open.
        /// </summary>
        override public string AsString(string sql)
        {
			ErrorInSql = false;

			if (!string.IsNullOrEmpty(sql))
			{
				LastSql = sql;
				OpenDatabase();

				SqlCommand cmd = new SqlCommand(sql, (SqlConnection)Conn);

                string strValue = "";
                SqlDataReader reader = null;
				try
				{
					reader = cmd.ExecuteReader();
				}
				catch (Exception e)
				{
					string strError = "Erro executando uma consulta de SQL.\n"
						+ "Mensagem Original: " + e.Message + "\n"
						+ "SQL: " + sql + "\n"
						+ "Data e Hora: " + DateTime.Now.ToString() + "\n"
						+ "\n";

					DataBaseLog.Add(strError);
				}

                // When ExecuteReader failed, reader is still null, so reading HasRows throws into
                // the outer catch, which is where ErrorInSql is set.
                try
                {
                    if (reader.HasRows)
                    {
                        try
                        {
                            reader.Read();
                            // GetValue plus Convert.ToString turns any column type into text, with
                            // numbers and dates in the current culture, and turns a database NULL
                            // into "".
                            strValue = Convert.ToString(reader.GetValue(0));
                            if (strValue == null)
                            {
                                ErrorInSql = true;
                            }
                        }
                        catch
                        {
                            ErrorInSql = false;
                            strValue = "";
                        }

                    }
                    else
                    {
                        strValue = "";
                    }
                }
                catch
                {
                    ErrorInSql = true;
                    strValue = "";
                }
                finally
                {
                    cmd.Dispose();
                    if (reader != null) reader.Close();
                }

                return strValue;
            }

            return string.Empty;
        }

        override public string[] ShowTables()
        {
            return new string[0];
        }

        /// <summary>
        /// Builds yyyymmdd from style 112, a space, and hh:mi:ss from the first eight characters of
        /// style 114. This is the same layout getDateValue produces for DateTime values, so the two
        /// can be compared as text.
        /// </summary>
        override public string getDateField(string field)
        {
            return "CONVERT(VARCHAR(10), " + field + ", 112)  + ' ' + CONVERT(VARCHAR(8), " + field + ", 114)";
        }

        /// <summary>
        /// Uses the invariant culture, so separators never change; e.g. 14:05:01 on any day gives
        /// its eight date digits, a space and 14:05:01. Time produces the same pattern as DateTime.
        /// </summary>
        override public string getDateValue(enmTypeDateField dtType, DateTime dtValue)
        {
            switch (dtType)
            {
                case enmTypeDateField.Date:
                    return dtValue.ToString("yyyyMMdd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                case enmTypeDateField.DateTime:
                    return dtValue.ToString("yyyyMMdd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                case enmTypeDateField.Time:
                    return dtValue.ToString("yyyyMMdd " + "HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                default:
                    return dtValue.ToString("yyyyMMdd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            }
        }

        /// <summary>
        /// Joins with +, e.g. {"A","B"} with alias X gives "(A + B) as X"; cutting the last three
        /// characters removes the trailing " + ".
        /// </summary>
        override public string getFieldJoin(string[] Fields, string AliasName)
        {
            string strConcat = "";
            for (int i = 0; i < Fields.Length; i++)
            {
                strConcat += Fields[i] + " + ";
            }
            if (strConcat.Length >= 3)
            {
                strConcat = strConcat.Substring(0, strConcat.Length - 3);
            }
            return "(" + strConcat + ") as " + AliasName;
        }

        /// <summary>
        /// Casts the date part to DATE and the time part to TIME, then both to DATETIME, and adds
        /// them so the time of day lands on that date.
        /// </summary>
        override public string getDateTimeConcatenado(string campoDate, string campoTime)
        {
            return "(CAST(CAST(" + campoDate + " AS DATE) AS DATETIME) + CAST(CAST(" + campoTime + " AS TIME) AS DATETIME))";
        }

        override public string getSqlLimitandoRegistros(string sqlSelect, int quantidadeLinhas)
        {
            // Inserts TOP n after the first SELECT, so "SELECT A FROM T" with 5 gives "SELECT TOP
            // 5 A FROM T". The match is case-sensitive, and when no SELECT is found, IndexOf
            // returns -1 and the text is inserted at index 5. A DISTINCT right after SELECT stays
            // before TOP.
            int pos = sqlSelect.IndexOf("SELECT") + 6;
            // A DISTINCT right after SELECT moves the insert point past it, e.g. "SELECT DISTINCT
            // A FROM T" with 2 gives "SELECT DISTINCT TOP 2 A FROM T".
            if (sqlSelect.Substring(pos).TrimStart().StartsWith("DISTINCT "))
                pos = sqlSelect.IndexOf("DISTINCT", pos) + 8;
            sqlSelect = sqlSelect.Insert(pos, " TOP " + quantidadeLinhas.ToString());
            return sqlSelect;
        }

        /// <summary>
        /// Returns DATEPART expressions for day, month and year in that order, padded with spaces.
        /// </summary>
        override public string[] getSqlExtracaoDiaMesAno(string data)
        {
            string[] retorna = new string[3];
            retorna[0] = " DATEPART(day, " + data + ") ";
            retorna[1] = " DATEPART(month, " + data + ") ";
            retorna[2] = " DATEPART(year, " + data + ") ";

            return retorna;
        }

        override public string[] getSqlExtracaoDiaMesAno(string dataParaDia, string dataParaMes, string dataParaAno)
        {
            string[] retorna = new string[3];
            retorna[0] = " DATEPART(day, " + dataParaDia + ") ";
            retorna[1] = " DATEPART(month, " + dataParaMes + ") ";
            retorna[2] = " DATEPART(year, " + dataParaAno + ") ";

            return retorna;
        }

        /// <summary>
        /// Asks for the top value with TOP (1) directly and adds one, e.g. highest 41 gives 42. No
        /// rows or a NULL give "", which fails to convert and leaves 1. A failed query sets
        /// ErrorInSql, which raises InvalidOperationException.
        /// </summary>
        override public int GetNextIdFromTable(string nomeTabela, string nomeColuna)
        {
            string returnMaiorValor = this.AsString("SELECT TOP (1) " + nomeColuna + " FROM " + nomeTabela + " ORDER BY " + nomeColuna + " DESC");
            int retorno = 0;
            try
            {
                retorno = (Convert.ToInt32(returnMaiorValor));
            }
            catch
            {
            }
            if (ErrorInSql)
            {
                throw new InvalidOperationException("Erro obtendo o próximo id da tabela " + nomeTabela + ".");
            }
            return retorno + 1;
        }
    }
}
