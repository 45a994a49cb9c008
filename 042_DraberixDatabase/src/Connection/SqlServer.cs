/*
 * Implements the SQL Server flavour of the connection base. It builds a connection string from
 * server, database, user and the shared password, opens the SqlConnection on demand, and runs
 * statements, queries and single-value reads against it, writing failures to DataBaseLog. Query
 * methods open the connection themselves through OpenDatabase; AsDataset and DateTimeServer close
 * it afterwards, while ToModify and AsString leave it open. The remaining overrides only produce
 * SQL text in SQL Server syntax (TOP limits, DAY/MONTH/YEAR, casts, date literals) for callers to
 * splice into their own statements. Each statement overwrites LastSql, and AsDataset and AsString
 * reset ErrorInSql, so both describe only the latest call.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Globalization;
using Draberix.Database;
using Draberix.Class;

namespace Draberix.Database.Connection
{
    /// <summary>
    /// Built in one of two ways: from connection parameters, where the SqlConnection is created
    /// here, or around an IDbConnection that is already set up and handed to the base class.
    /// </summary>
    [Serializable]
    public class SqlServer : Base
    {
        /// <summary>
        /// Construtor que recebe um Database, ServerName, User, Senha.
        /// </summary>
        /// <param name="aDatabase"></param>
        /// <param name="aServerName"></param>
        /// <param name="aUser"></param>
        /// <param name="oPwd"></param>
        public SqlServer(string aDatabase, string aServerName, string aUser, string oPwd)
            : base(aDatabase, aServerName, aUser)
        {
            // The base constructor receives the same values; they are assigned again here before
            // LoadConnectionString reads them.
            Database = aDatabase;
            ServerName = aServerName;
           User = aUser;


            // setPwdDb is also called on the type itself (Base.setPwdDb) in DatabaseConnection, so
            // the password is class-level state shared by every connection object. An empty or
            // null password leaves the previously stored one in place.
            if (!string.IsNullOrEmpty(oPwd)) setPwdDb(oPwd);

            // When CanConnect returns false, Conn stays null; OpenDatabase then returns false and
            // DatabaseConnection reports Disconnected.
            if (CanConnect())
                Conn = new SqlConnection(LoadConnectionString());
        }

        /// <summary>
        /// Construtor que recebe uma conection ativa para o banco em questão
        /// </summary>
        /// <param name="aConn"></param>
        public SqlServer(IDbConnection aConn)
            : base(aConn)
        {
        }

        /// <summary>
        /// Gera o Connection String para SQL Server
        /// Para (W) na frente do Servername, será assumido Windows NT,
        /// caso contrário a autenticação do SQL nativo
        /// </summary>
        /// <returns></returns>
        public override string LoadConnectionString()
        {
            // Example: ServerName "(w)SRV1" matches because the test runs on the uppercased text.
            // Its first three characters are cut to give "SRV1", and the Windows template takes
            // only server and database, so user and password are not used.
            string Ds = ServerName;
            string I = Database;
            string Pwd = getPwdDb();
            string U = User;
            string Sql = string.Empty;
            // SQL Server Windows, (W) na frente do Servername
            if (Ds.ToUpper().StartsWith("(W)"))
            {
                Ds = Ds.Remove(0, 3);
                Sql = Strings.SqlServerWindows;
                return string.Format(Sql, Ds, I);
            }
            else
            {
                // Native SQL authentication: the template's slots are user, password, server and
                // database, in that order.
                Sql = Strings.SqlServer;
                return string.Format(Sql, U, Pwd, Ds, I);
            }
        }

        /// <summary>
        /// Runs a non-query with a 600-second command timeout and returns true when it completes. A
        /// null or empty statement returns false without touching the connection. A failure is
        /// logged and returns false; when DataBaseLog.ShowErros is on, the exception thrown by
        /// DataBaseLog.Add leaves this method instead.
        /// </summary>
        public override bool ToModify(string sql)
        {
            if (!string.IsNullOrEmpty(sql))
            {
                LastSql = sql;
                // The result of OpenDatabase is not checked. If opening failed, ExecuteNonQuery
                // throws and the catch below handles it like any other execution error.
                OpenDatabase();
                bool T = false;
                using (SqlCommand Q = new SqlCommand(sql, (SqlConnection)Conn))
                {
                    try
                    {
                        Q.CommandTimeout = 600;
                        Q.ExecuteNonQuery();
                        T = true;
                    }
                    catch (Exception erro)
                    {


                        var msg = "Erro executando uma modificação no banco." +
                                    "\nMensagem Original: " + erro.Message +
                                    "\nSQL: " + sql +
                                    "\nData e Hora: " + DateTime.Now.ToString() + "\n\n\n";
                        DataBaseLog.Add(msg);
                        T = false;
                    }
                }

                return T;
            }
            else return false;
        }

        /// <summary>
        /// Returns true only when the connection ends up open. A null Conn or a failing Open
        /// returns false instead of throwing. The cast requires Conn to be a SqlConnection.
        /// </summary>
        public override bool OpenDatabase()
        {
            if (Conn != null)
            {
                if (((SqlConnection)Conn).State != ConnectionState.Open)
                {
                    try
                    {
                        Conn.Open();
                    }
                    catch
                    {
                        return false;
                    }
                }

                return (Conn.State == ConnectionState.Open);
            }
            else return false;

        }

        /// <summary>
        /// Does nothing when Conn is null or not open, so it can follow a failed open.
        /// </summary>
        public override void CloseDatabase()
        {
            if (Conn != null)
            {
                if (Conn.State == ConnectionState.Open) Conn.Close();
            }
        }

        /// <summary>
        /// The public overloads funnel into the private one. An empty table name means Fill uses
        /// its default table naming, and rows of -1 means no limit, because only a positive count
        /// adds TOP.
        /// </summary>
        public override DataSet AsDataset(string sql)
        {
            return AsDataset(sql, "");
        }
        public override DataSet AsDataset(string sql, int rows)
        {
            return AsDataset(sql, "", rows);
        }
        public override DataSet AsDataset(string sql, string table)
        {
            return AsDataset(sql, table, -1);
        }

        /// <summary>
        /// Uppercases the whole statement, string literals included, then adds TOP n when rows is
        /// positive. For example, "select a from t" with 5 runs as "SELECT TOP 5  A FROM T". When
        /// Fill fails, the error is logged, ErrorInSql is set, and the DataSet is still returned,
        /// possibly without tables. A null or empty sql returns null.
        /// </summary>
        private DataSet AsDataset(string sql, string table, int rows)
        {
            ErrorInSql = false;
            if (!string.IsNullOrEmpty(sql))
            {
                sql = sql.ToUpper();
                LastSql = sql;
                OpenDatabase();
                if (rows > 0)
                    sql = getSqlLimitandoRegistros(sql, rows);

                SqlDataAdapter Da = new SqlDataAdapter(sql, (SqlConnection)Conn);
                DataSet Set = new DataSet();
                try
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(table))
                            Da.Fill(Set, table);
                        else
                            Da.Fill(Set);
                    }
                    catch (Exception erro)
                    {
                        // With DataBaseLog.ShowErros on, Add throws from here. The outer block has
                        // only a finally, so the exception leaves the method after the adapter is
                        // disposed, and CloseDatabase is skipped.
                        ErrorInSql = true;
                        var msg = "Erro executando uma consulta de SQL." +
                                    "\nMensagem Original: " + erro.Message +
                                    "\nSQL: " + sql +
                                    "\nData e Hora: " + DateTime.Now.ToString() + "\n\n\n";
                        DataBaseLog.Add(msg);
                    }
                    // Closes the connection even if it was already open before this call.
                    CloseDatabase();
                }
                finally
                {
                    Da.Dispose();
                }
                return Set;
            }
            else
                return null;

        }


        /// <summary>
        /// Returns the first column of the first row as text. No rows, a null or empty sql, or a
        /// failure all give an empty string, and the connection is left open. A failing
        /// ExecuteReader is logged and leaves R null, so R.HasRows throws and the outer catch sets
        /// ErrorInSql. That outer catch also absorbs the exception DataBaseLog.Add throws when
        /// ShowErros is on.
        /// </summary>
        public override string AsString(string sql)
        {
            ErrorInSql = false;
            if (!string.IsNullOrEmpty(sql))
            {
                LastSql = sql;
                OpenDatabase();
                SqlCommand Q = new SqlCommand(sql, (SqlConnection)Conn);
                Q.CommandTimeout = 600; // 10 Minutos de timeout no Sql
                SqlDataReader R = null;
                string C = "";
                try
                {
                    try
                    {
                        R = Q.ExecuteReader();
                    }
                    catch (Exception erro)
                    {
                        var msg = "Erro executando uma consulta de SQL." +
                                    "\nMensagem Original: " + erro.Message +
                                    "\nSQL: " + sql +
                                    "\nData e Hora: " + DateTime.Now.ToString() + "\n\n\n";
                        DataBaseLog.Add(msg);
                    }
                    if (R.HasRows)
                    {
                        try
                        {
                            R.Read();
                            C = Convert.ToString(R.GetValue(0)); //indo para o primeiro campo
                            if (C == null)
                            {
                                ErrorInSql = true;
                                C = "";
                            }
                        }
                        catch
                        {
                            // A failure while reading the first value gives an empty string, with
                            // ErrorInSql left false.
                            ErrorInSql = false;
                            C = "";
                        }
                    }
                    else
                    {
                        C = "";
                    }
                }
                catch
                {
                    ErrorInSql = true;
                    C = "";
                }
                finally
                {
                    Q.Dispose();
                    if (R != null) R.Close();
                }
                return C;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Asks the server for GETDATE(). A null Conn, no rows, or any exception falls back to the
        /// local DateTime.Now, so the caller cannot tell which clock produced the value.
        /// </summary>
        public override DateTime DateTimeServer()
        {
            string sql = "SELECT GETDATE() AS DATA";
            LastSql = sql;
            DateTime dt = DateTime.Now;
            if (Conn != null)
            {

                OpenDatabase();

                SqlCommand cmd = new SqlCommand(sql, (SqlConnection)Conn);
                SqlDataReader dr = null;

                try
                {
                    dr = cmd.ExecuteReader();
                    if (dr.HasRows)
                    {
                        dr.Read();
                        dt = dr.GetDateTime(0);
                    }
                    else
                        dt = DateTime.Now;
                }
                catch
                {
                    dt = DateTime.Now;
                }


                CloseDatabase();
            }
            else
                dt = DateTime.Now;
            return dt;
        }

        /// <summary>
        /// Lists the tables in SQL Server's sys.tables sorted by name, one string per row. An empty
        /// array comes back when the query yields no table or anything throws, including
        /// DataBaseLog.Add with ShowErros on.
        /// </summary>
        public override string[] ShowTables()
        {
            try
            {
                DataSet dS = AsDataset(" SELECT NAME FROM SYS.TABLES  ORDER BY NAME");

                if (dS.Tables.Count > 0)
                {
                    string[] Tabelas = new string[dS.Tables[0].Rows.Count];

                    for (int I = 0; I < dS.Tables[0].Rows.Count; I++)
                    {
                        Tabelas[I] = ConvertValue.ToString("NAME", I, dS);
                    }
                    return Tabelas;

                }
                else return new string[0];
            }
            catch
            {
                return new string[0];
            }
        }
        /// <summary>
        /// Retorna um campo correspondente a data
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public override string getDateField(string field)
        {
            // SQL Server needs no wrapping around a date column, so the expression is returned as
            // given.
            return field;
        }

        /// <summary>
        /// Retorna um valor correspondente a data
        /// </summary>
        /// <param name="dtType"></param>
        /// <param name="dtValue"></param>
        /// <returns></returns>
        public override string getDateValue(enmTypeDateField dtType, DateTime dtValue)
        {
            // Unseparated year-first text with no quotes; the caller adds them. The server reads it
            // the same way under any language or DATEFORMAT. An unknown dtType falls back to date only.
            string formatDate = "yyyyMMdd";
            // Time uses the 24-hour HH:mm:ss form. DateTime joins the eight date digits and the
            // time with one space, so a value at 14:07:09 ends in " 14:07:09".
            string formatTime = "HH:mm:ss";

            switch (dtType)
            {
                case enmTypeDateField.Date:
                    return dtValue.ToString(formatDate, CultureInfo.InvariantCulture);

                case enmTypeDateField.DateTime:
                    return dtValue.ToString(formatDate + " " + formatTime, CultureInfo.InvariantCulture);

                case enmTypeDateField.Time:
                    return dtValue.ToString(formatTime, CultureInfo.InvariantCulture);

                default:
                    return dtValue.ToString(formatDate, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Example: Fields {"A","B"} with alias K builds " cast(A as varchar(400)) + cast(B as
        /// varchar(400)) +". The trailing "+" is cut, giving "( cast(A as varchar(400)) + cast(B as
        /// varchar(400)) ) as K". An empty array yields "() as K".
        /// </summary>
        public override string getFieldJoin(string[] Fields, string AliasName)
        {
            string strCampos = "";
            for (int i = 0; i < Fields.Length; i++)
                strCampos += " cast(" + Fields[i] + " as varchar(400)) +";

            if (!(strCampos.Length < 1))
                strCampos = strCampos.Substring(0, strCampos.Length - 1);

            return "(" + strCampos + ") as " + AliasName;
        }

        public override string getDateTimeConcatenado(string campoDate, string campoTime)
        {
            string campoResult;
            // Adding two DATETIME values on SQL Server sums them from its base day. A time cast to
            // DATETIME lands on that base day, so the result keeps the date of campoDate and adds
            // the time of day of campoTime.
            campoResult = "(CAST(" + campoDate + " as DATETIME) + CAST(" + campoTime + " as DATETIME))";
            return campoResult;
        }



        /// <summary>
        /// Inserts " TOP n " right after the first "SELECT" found, in any case, or after the
        /// DISTINCT that directly follows it. "SELECT A FROM T"
        /// with 5 becomes "SELECT TOP 5  A FROM T". Text without SELECT is returned unchanged.
        /// </summary>
        public override string getSqlLimitandoRegistros(string sqlSelect, int quantidadeLinhas)
        {
            try
            {
                string sql_ = sqlSelect;
                int pPrimeiroSelect = sql_.ToUpper().IndexOf("SELECT");
                if (pPrimeiroSelect >= 0)
                {
                    string strSelect = " TOP " + quantidadeLinhas.ToString() + " ";
                    int pInsercao = pPrimeiroSelect + 6;
                    string resto = sql_.Substring(pInsercao).TrimStart();
                    // DISTINCT is used only when it is a whole word. Example: "SELECT DISTINCT A
                    // FROM T" with 5 finds DISTINCT at 7, inserts at 15, and gives "SELECT
                    // DISTINCT TOP 5  A FROM T". The character checks at index 8 keep words like
                    // DISTINCTROW or DISTINCT_ID from being taken as the keyword.
                    if (resto.ToUpper().StartsWith("DISTINCT") && resto.Length > 8 && !char.IsLetterOrDigit(resto[8]) && resto[8] != '_')
                        pInsercao = sql_.ToUpper().IndexOf("DISTINCT", pInsercao) + 8;
                    sql_ = sql_.Insert(pInsercao, strSelect);
                }
                return sql_;
            }
            catch
            {
                // Any exception, such as a null input, returns the text unchanged.
                return sqlSelect;
            }
        }

        /// <summary>
        /// Builds the day, month and year expressions in that order, each padded with spaces. The
        /// second overload takes a separate source expression for each part.
        /// </summary>
        public override string[] getSqlExtracaoDiaMesAno(string data)
        {
            string[] campos = new string[3];
            campos[0] = " DAY(" + data + ") ";
            campos[1] = " MONTH(" + data + ") ";
            campos[2] = " YEAR(" + data + ") ";
            return campos;
        }
        public override string[] getSqlExtracaoDiaMesAno(string dataParaDia, string dataParaMes, string dataParaAno)
        {
            string[] campos = new string[3];
            campos[0] = " DAY(" + dataParaDia + ") ";
            campos[1] = " MONTH(" + dataParaMes + ") ";
            campos[2] = " YEAR(" + dataParaAno + ") ";
            return campos;
        }

        public override bool Backup(string DirBackup)
        {
            //não existe metodo de backup para a conexao sql server
            return false;
        }

        public override bool Restore(string BackupFile)
        {
            //não existe metodo de restore para a conexao sql server
            return false;
        }

        /// <summary>
        /// Takes the largest value of the column through a TOP 1 query ordered descending, and
        /// returns it plus one. Example: a maximum of 41 arrives as "41" and gives 42. An empty
        /// table makes AsString return "", Convert.ToInt32 throws, the catch keeps 0, and the
        /// result is 1.
        /// </summary>
        public override int GetNextIdFromTable(string nomeTabela, string nomeColuna)
        {
            int nextId = 0;
            try
            {
                string sql = "SELECT " + nomeColuna + " FROM " + nomeTabela +
                    " ORDER BY " + nomeColuna + " DESC";
                sql = getSqlLimitandoRegistros(sql, 1);
                nextId = Convert.ToInt32(AsString(sql));
            }
            catch
            {

            }
            // ErrorInSql comes from the AsString call above. When it is set, the method throws
            // instead of returning an id.
            if (ErrorInSql)
            {
                throw new InvalidOperationException("Erro obtendo o próximo id da tabela " + nomeTabela + ".");
            }
            return nextId + 1;
        }
    }
}
