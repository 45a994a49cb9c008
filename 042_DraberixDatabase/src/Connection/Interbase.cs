/*
 * Runs queries, modifications, server-time reads and backups through the FirebirdSql client, and
 * opens the shared connection on demand before each command. Queries go through one private
 * AsDataset overload that upper-cases the SQL, may append a ROWS limit, fills a DataSet and then
 * closes the connection; AsString and ToModify leave the connection open. Errors go to
 * DataBaseLog.Add, and failed queries also set ErrorInSql, which GetNextIdFromTable checks after
 * it reads the top value through AsString. Backup and Restore start an external gbak process with
 * the shared password from Base.
 */
using System;
using FirebirdSql.Data.FirebirdClient;
using System.Data;
using System.Diagnostics;
using System.IO;

namespace Draberix.Database.Connection
{
	[Serializable]
    public class Interbase : Base
	{
		/// <summary>
		/// The connection object exists only when CanConnect sees both a server name and a
		/// database; otherwise Conn stays null and every OpenDatabase call returns false.
		/// </summary>
		public Interbase(string aDatabase, string aServerName) : base(aDatabase, aServerName)
		{
				Database = aDatabase;
				ServerName = ServerName;
                if (this.CanConnect())
                {
                    Conn = new FbConnection(LoadConnectionString());
                }
		}

		public Interbase(IDbConnection aConn) : base(aConn)
		{
		}

		/// <summary>
		/// Fills Strings.Interbase with user SYSDBA as {0}, the shared password as {1}, the
		/// database path as {2} and the server name as {3}.
		/// </summary>
		override public string LoadConnectionString()
		{
			string strServer = ServerName;
			string strPath = Database;
            string strPwd = base.getPwdDb();
			return string.Format(Strings.Interbase, "SYSDBA", strPwd, strPath, strServer);
		}

		/// <summary>
		/// Null or empty SQL returns false without opening anything. An execution error goes to
		/// DataBaseLog.Add, which either logs it, so the method returns false, or rethrows it as a
		/// new Exception when ShowErros is true.
		/// </summary>
		override public bool ToModify(string sql)
		{
			if (!string.IsNullOrEmpty(sql))
			{

    			LastSql = sql;
                // The result is not checked; if the open failed, ExecuteNonQuery throws and the
                // catch below reports it.
                this.OpenDatabase();
				bool aResult = false;

				FbCommand oCmd = null;
				try
				{
					oCmd = new FbCommand(sql, (FbConnection)Conn);
					oCmd.ExecuteNonQuery();
					aResult = true;
				}
				catch (Exception e)
				{
					string strError = "Erro executando uma modificação no banco.\n"
						+ "Mensagem Original: " + e.Message + "\n"
						+ "SQL: " + sql + "\n"
						+ "Data e Hora: " + DateTime.Now.ToString() + "\n"
						+ "\n"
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
			else
				return false;
		}

		/// <summary>
		/// True when the connection was already open or opens now; a failed open stores its message
		/// in LastError, and a null Conn gives false.
		/// </summary>
		override public bool OpenDatabase()
		{
			if (Conn != null)
			{
				if (((FbConnection)Conn).State != ConnectionState.Open)
				{
					try
					{
						Conn.Open();
					}
					catch (Exception e)
					{
						LastError = e.Message;
						return false;
					}
				}
				return Conn.State == ConnectionState.Open;
			}
			return false;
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
		/// Returns null for null or empty SQL. Otherwise it returns a DataSet, which is empty after
		/// a failed fill and then has ErrorInSql set, unless DataBaseLog.Add rethrows. A rows value
		/// of 0 or less means no limit.
		/// </summary>
		private DataSet AsDataset(string sql, string table, int rows)
		{
			ErrorInSql = false;

			if (!string.IsNullOrEmpty(sql))
			{
				// The whole statement is upper-cased, quoted literals included, and LastSql stores
				// that form.
				sql = sql.ToUpper();
				LastSql = sql;

				OpenDatabase();
				
				#region limitar as linhas retornadas da consulta
				if (rows > 0)
				{
					// The limit is appended after LastSql is set, so LastSql lacks the clause;
					// e.g. "select a from t" with 5 runs as "SELECT A FROM T ROWS 5".
					sql = getSqlLimitandoRegistros(sql, rows);
				}
				#endregion

				using (FbDataAdapter adp = new FbDataAdapter(sql, (FbConnection)Conn))
				{
					DataSet dSet = new DataSet();

					try
					{
						if (!string.IsNullOrEmpty(table))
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
							+ "\n"
							+ "\n";

						DataBaseLog.Add(strError);
					}

					CloseDatabase();

					return dSet;
				}
			}

			return null;
		}


		/// <summary>
		/// Returns the first column of the first row as text, or an empty string for empty SQL, no
		/// rows or a read error; the connection is left open.
		/// </summary>
		override public string AsString(string sql)
		{
			ErrorInSql = false;

			if (!string.IsNullOrEmpty(sql))
			{
				LastSql = sql;

				OpenDatabase();
				FbCommand cmd = new FbCommand(sql, (FbConnection)Conn);
				FbDataReader reader = null;
				string strResult = "";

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
						+ "\n"
						+ "\n";

					DataBaseLog.Add(strError);
				}

				// When ExecuteReader failed, reader is still null, so reading HasRows throws into
				// the outer catch, and that is the path that sets ErrorInSql.
				try
				{
					if (reader.HasRows)
					{
						try
						{
							reader.Read();
							strResult = reader.GetString(0);
							if (strResult == null)
							{
								ErrorInSql = true;
								strResult = "";
							}
						}
						catch
						{
							ErrorInSql = false;
							strResult = "";
						}


					}
					else
					{
						strResult = "";
					}
				}
				catch
				{
					ErrorInSql = true;
					strResult = "";
				}
				finally
				{
					cmd.Dispose();
					if(reader != null) reader.Close();
				}

				return strResult;
			}

			return string.Empty;
		}

		/// <summary>
		/// Adds CURRENT_DATE and CURRENT_TIME on the server to form a timestamp; a null Conn, an
		/// empty result or any error returns the local DateTime.Now instead.
		/// </summary>
		override public DateTime DateTimeServer()
		{
			LastSql = "SELECT CURRENT_DATE + CURRENT_TIME FROM RDB$DATABASE";
			string strSql = "SELECT CURRENT_DATE + CURRENT_TIME FROM RDB$DATABASE";
			DateTime dDateResult = DateTime.Now;

			if (Conn != null)
			{
				OpenDatabase();
				FbCommand cmd = new FbCommand(strSql, (FbConnection)Conn);
				FbDataReader reader = null;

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
		/// Lists relation names that have RDB$SYSTEM_FLAG = 0 and no RDB$VIEW_CONTEXT, sorted by
		/// name, and reads them from the column aliased TABLES. A failed fill leaves no tables and
		/// an exception is caught, so both cases end in an empty array.
		/// </summary>
		override public string[] ShowTables()
		{
			try
			{
				DataSet res = AsDataset(" SELECT DISTINCT RDB$RELATION_NAME TABLES FROM RDB$RELATION_FIELDS WHERE RDB$SYSTEM_FLAG = 0 AND RDB$VIEW_CONTEXT IS NULL ORDER BY RDB$RELATION_NAME");

				if (res.Tables.Count != 0)
				{
					string[] values = new string[res.Tables[0].Rows.Count];
					for (int i = 0; i < res.Tables[0].Rows.Count; i++)
					{
						values[i] = Draberix.Class.ConvertValue.ToString("TABLES", i, res);

					}
					return values;
				}
				return new string[0];
			}
			catch
			{
				return new string[0];
			}
		}

		override public string getDateField(string field)
		{
			return field;
		}

		/// <summary>
		/// Puts the month before the day, e.g. the 15th of month 3 starts with "03/15/". The / in
		/// the pattern is the current culture's date separator, and unknown types fall back to the
		/// Date pattern.
		/// </summary>
		override public string getDateValue(enmTypeDateField dtType, DateTime dtValue)
		{
			switch (dtType)
			{
				case enmTypeDateField.Date:
                    return dtValue.ToString("MM/dd/yyyy");
				case enmTypeDateField.DateTime:
                    return dtValue.ToString("MM/dd/yyyy HH:mm:ss");
				case enmTypeDateField.Time:
					return dtValue.ToString("HH:mm:ss");
				default:
                    return dtValue.ToString("MM/dd/yyyy");
			}
		}

		/// <summary>
		/// Joins with ||, e.g. {"A","B"} with alias X gives "(A||B) as X"; cutting the last two
		/// characters removes the trailing ||.
		/// </summary>
		override public string getFieldJoin(string[] Fields, string AliasName)
		{
			string strConcat = "";
			for (int i = 0; i < Fields.Length; i++)
			{
				strConcat += Fields[i] + "||";
			}
			if (strConcat.Length >= 2)
			{
				strConcat = strConcat.Substring(0, strConcat.Length - 2);
			}
			return "(" + strConcat + ") as " + AliasName;
		}

		override public string getDateTimeConcatenado(string campoDate, string campoTime)
		{
			return "(" + campoDate + "+" + campoTime + ")";
		}

		/// <summary>
		/// Appends " ROWS n" to the end of the text, e.g. 1 gives "... ROWS 1".
		/// </summary>
		override public string getSqlLimitandoRegistros(string sqlSelect, int quantidadeLinhas)
		{
			sqlSelect = sqlSelect + " ROWS " + quantidadeLinhas.ToString();
			return sqlSelect;
		}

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

		/// <summary>
		/// Runs gbak only from this fixed install path and returns false when it is missing. The
		/// file is named by timestamp, for example 240315_140501.gbk. true means gbak exited with
		/// code 0.
		/// </summary>
		override public bool Backup(string DirBackup)
		{
			string strPathGBak = "C:\\Program Files\\Borland\\InterBase\\bin\\gbak.exe";

			if (File.Exists(strPathGBak) && File.Exists(strPathGBak))
			{
				// Adds a trailing backslash so the timestamped file lands inside the folder; an
				// empty folder leaves a bare file name, which resolves against the working
				// directory.
				if (DirBackup.Length > 0)
				{
					if (DirBackup[DirBackup.Length - 1] != '\\')
					{
						DirBackup = DirBackup + "\\";
					}
				}

				string strPathSalvar = DirBackup + DateTime.Now.ToString("yyMMdd_HHmmss") + ".gbk";

				// The database and target paths are quoted so each stays one argument even when it
				// contains spaces, and WaitForExit blocks the caller until gbak ends.
				Process p = Process.Start(strPathGBak, "-b -g   -user SYSDBA -password " + base.getPwdDb() + " \"" + Database + "\" \"" + strPathSalvar + "\"");
				p.WaitForExit();

				return p.ExitCode == 0;
			}
			return false;
		}

		/// <summary>
		/// Returns true once gbak exits with code 0.
		/// </summary>
		override public bool Restore(string BackupFile)
		{
			string strPathGBak = "C:\\Program Files\\Borland\\InterBase\\bin\\gbak.exe";

			if (File.Exists(strPathGBak) && File.Exists(strPathGBak))
			{
				Process p = Process.Start(strPathGBak, "-c -user SYSDBA -password " + base.getPwdDb() + "  \"" + BackupFile + "\" \"" + Database + "\"");
				p.WaitForExit();

				return p.ExitCode == 0;
			}
			return false;

		}

		/// <summary>
		/// Reads the top value of nomeColuna in descending order through AsString and adds one,
		/// e.g. highest 41 gives 42. An empty table returns "", Convert.ToInt32 throws, the catch
		/// leaves 0, and the result is 1.
		/// </summary>
		override public int GetNextIdFromTable(string nomeTabela, string nomeColuna)
		{
			int retorno = 0;
			try
			{
				string sqlGetMaiorValor = "SELECT " + nomeColuna + " FROM " + nomeTabela + " ORDER BY " + nomeColuna + " DESC";
				sqlGetMaiorValor = this.getSqlLimitandoRegistros(sqlGetMaiorValor, 1);
				string returnMaiorValor = this.AsString(sqlGetMaiorValor);


				retorno = System.Convert.ToInt32(returnMaiorValor);
			}
			catch
			{
			}
			// ErrorInSql comes from AsString, so only a failed query raises here; a non-numeric
			// value falls through and gives 1.
			if (ErrorInSql)
			{
				throw new InvalidOperationException("Erro obtendo o próximo id da tabela " + nomeTabela + ".");
			}
			return retorno + 1;
		}
	}
}
