/*
 * Adapts the Base database contract to MySQL. A connection string built from the server, database,
 * user and a password from getPwdDb feeds one MySqlConnection held in Conn. Every statement method
 * records its SQL in LastSql, calls OpenDatabase, runs the command and writes failures to
 * DataBaseLog instead of throwing. Results come back either as a DataSet from the private
 * AsDataset overload, which closes the connection afterwards, or as the first column of the first
 * row from AsString, which reports trouble through ErrorInSql. The other members build
 * MySQL-specific SQL fragments, and GetNextIdFromTable combines the LIMIT helper, AsString and
 * ErrorInSql.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using Draberix.Class;
using Draberix.Params;
using Draberix.Log_Events;

namespace Draberix.Database.Connection
{
    /// <summary>
    /// Conn is only created when CanConnect returns true, so an instance built from names may hold
    /// a null Conn. OpenDatabase, CloseDatabase and DateTimeServer test for that null and take
    /// their fallback paths.
    /// </summary>
    public class Mysql : Base
    {
        /// <summary>
        /// Database login name, used as argument {2} of the connection template; it starts as
        /// SYSDBA and the constructor may replace it.
        /// </summary>
        private string user = "SYSDBA";

        public Mysql(string aDatabase, string aServerName, string oUser) :
            base(aDatabase, aServerName) {
            this.Database = aDatabase;
            ServerName = ServerName;
            // Only an empty string selects SYSDBA. A null oUser is stored as null, and
            // string.Format then turns it into an empty user name in the connection string.
            user = oUser == "" ? "SYSDBA" : oUser;

            // When CanConnect is false, Conn is left unset and no connection string is built.
            if (CanConnect()) {
                this.Conn = new MySqlConnection(this.LoadConnectionString());
            }
        }

        /// <summary>
        /// Wraps a connection the caller already created. The user field keeps its SYSDBA default
        /// here.
        /// </summary>
        public Mysql(IDbConnection aConn) : base(aConn) { }

        /// <summary>
        /// Fills the Strings.MySql template by position: {0} host, {1} database, {2} user and {3}
        /// the password returned by getPwdDb.
        /// </summary>
        public override string LoadConnectionString() {
            string host = ServerName;
            string banco = this.Database;
            string password = getPwdDb();
            string userDb = this.user;
            return string.Format(Strings.MySql, host, banco, userDb, password);
        }

        /// <summary>
        /// Runs a non-query statement and reports success as a bool. Errors are logged, not thrown.
        /// A null or empty sql returns false without touching the connection, and the connection is
        /// left open after the statement.
        /// </summary>
        public override bool ToModify(string sql) {
            if (!string.IsNullOrEmpty(sql)) {
                LastSql = sql;
                // The result of OpenDatabase is not checked. If the open failed, ExecuteNonQuery
                // throws on the closed connection and the catch below logs it and returns false.
                OpenDatabase();

                bool result = false;
                MySqlCommand cmd = null;
                using (cmd) {
                    try {
                        cmd = new MySqlCommand(sql, (MySqlConnection)this.Conn);
                        cmd.ExecuteNonQuery();
                        result = true;
                    } catch (Exception ex) {
                        // Each log entry holds the driver message, the SQL text and the local
                        // timestamp, and ends with three newlines.
                        string msg = "Erro executando uma modificação no banco." +
                            "\nMensagem Original: " + ex.Message +
                            "\nSQL: " + sql +
                            "\nData e Hora: " + DateTime.Now.ToString() +
                            "\n\n\n";
                        DataBaseLog.Add(msg);
                        result = false;
                    }
                }
                return result;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Opens Conn when it is not already open and reports whether it ends up open. A null Conn
        /// or a failing Open gives false rather than an exception.
        /// </summary>
        public override bool OpenDatabase() {
            if (Conn != null) {
                if (!(((MySqlConnection)Conn).State == ConnectionState.Open)) {
                    try {
                        Conn.Open();
                    } catch {
                        return false;
                    }
                }

                return Conn.State == ConnectionState.Open; // Verifica novamente
            } else
                return false;
        }

        /// <summary>
        /// Closes Conn only when it is open, so a repeated call, a closed Conn or a null Conn does
        /// nothing.
        /// </summary>
        public override void CloseDatabase() {
            if (Conn != null) {
                if (Conn.State == ConnectionState.Open) {
                    Conn.Close();
                }
            }
        }

        /// <summary>
        /// The public overloads all delegate to the private AsDataset. A missing table name is
        /// passed as an empty string, and a missing row count as -1, which adds no LIMIT.
        /// </summary>
        public override DataSet AsDataset(string sql) {
            return this.AsDataset(sql, "");
        }

        public override DataSet AsDataset(string sql, int rows) {
            return this.AsDataset(sql, "", rows);
        }

        public override DataSet AsDataset(string sql, string table) {
            return this.AsDataset(sql, table, -1);
        }

        /// <summary>
        /// Core query path. It clears ErrorInSql, opens the connection, optionally limits the rows,
        /// fills a new DataSet and closes the connection. A failed fill sets ErrorInSql and is
        /// logged, but the DataSet is still returned and may hold no tables. A null or empty sql
        /// returns null.
        /// </summary>
        private DataSet AsDataset(string sql, string table, int rows) {
            this.ErrorInSql = false;
            if (!string.IsNullOrEmpty(sql)) {
                // LastSql records the statement before any LIMIT is appended, while the error log
                // records the limited form.
                LastSql = sql;
                OpenDatabase();

                // Only positive counts add a limit. For example, rows = 10 turns SELECT * FROM t
                // into SELECT * FROM t LIMIT 10, while 0 and -1 leave the SQL unchanged.
                if (rows > 0) {
                    sql = getSqlLimitandoRegistros(sql, rows);
                }

                MySqlDataAdapter da = new MySqlDataAdapter(sql, (MySqlConnection)Conn);
                DataSet ds = new DataSet();
                using (da) {
                    try {
                        // With a table name, callers read the result as ds.Tables[table];
                        // otherwise the adapter uses its default table name, Table.
                        if (!string.IsNullOrEmpty(table)) {
                            da.Fill(ds, table);
                        } else {
                            da.Fill(ds);
                        }
                    } catch (Exception ex) {
                        this.ErrorInSql = true;
                        string msg = "Erro executando uma consulta de SQL." +
                            "\nMensagem Original: " + ex.Message +
                            "\nSQL: " + sql +
                            "\nData e Hora: " + DateTime.Now.ToString() +
                            "\n\n\n";
                        DataBaseLog.Add(msg);
                    }
                    // Runs after a caught fill failure too, so each call leaves the connection
                    // closed.
                    CloseDatabase();
                }
                return ds;

            } else {
                return null;
            }
        }

        /// <summary>
        /// Returns the first column of the first row as text. No rows, a read failure, or a null or
        /// empty sql give an empty string. ErrorInSql is cleared on entry and set by the outer
        /// catch, and the connection stays open afterwards.
        /// </summary>
        public override string AsString(string sql) {
            this.ErrorInSql = false;
            if (!string.IsNullOrEmpty(sql)) {
                LastSql = sql;
                OpenDatabase();

                MySqlCommand cmd = new MySqlCommand(sql, (MySqlConnection)this.Conn);
                MySqlDataReader dr = null;
                string ret = "";
                try {
                    try {
                        try {
                            // When ExecuteReader fails, the failure is logged here and dr stays
                            // null. The HasRows access below then throws, and the outer catch sets
                            // ErrorInSql to true.
                            dr = cmd.ExecuteReader();
                        } catch (Exception ex) {
                            string msg = "Erro executando uma consulta de SQL." +
                                "\nMensagem Original: " + ex.Message +
                                "\nSQL: " + sql +
                                "\nData e Hora: " + DateTime.Now.ToString() +
                                "\n\n\n";
                            DataBaseLog.Add(msg);
                        }

                        if (dr.HasRows) {
                            try {
                                dr.Read();
                                // If GetString throws, the catch below turns the result into an
                                // empty string.
                                ret = dr.GetString(0);
                                if (ret == null) {
                                    this.ErrorInSql = true;
                                    ret = "";
                                }
                            } catch {
                                this.ErrorInSql = false;
                                ret = "";
                            }
                        } else {
                            ret = "";
                        }
                    } catch {
                        this.ErrorInSql = true;
                        ret = "";
                    }
                } finally {
                    // Releases the command on every path. The reader is null-checked because
                    // ExecuteReader may not have produced one.
                    cmd.Dispose();
                    if (dr != null) {
                        dr.Close();
                    }
                }
                return ret;
            } else {
                return string.Empty;
            }
        }

        /// <summary>
        /// Asks the server for its clock with SELECT NOW(). The local clock is used when Conn is
        /// null, the query throws or no row comes back. The connection is closed after any attempt
        /// on a non-null Conn.
        /// </summary>
        public override DateTime DateTimeServer() {
            LastSql = "SELECT NOW()";
            string sql = "SELECT NOW()";
            DateTime dtServer = DateTime.Now;

            if (Conn != null) {
                OpenDatabase();

                MySqlCommand cmd = new MySqlCommand(sql, (MySqlConnection)Conn);
                MySqlDataReader dr = null;
                try {
                    dr = cmd.ExecuteReader();
                    if (dr.HasRows) {
                        dr.Read();
                        dtServer = dr.GetDateTime(0);
                    } else {
                        dtServer = DateTime.Now;
                    }
                } catch {
                    dtServer = DateTime.Now;
                }
                CloseDatabase();
            } else {
                dtServer = DateTime.Now;
            }

            return dtServer;
        }

        /// <summary>
        /// Lists table names from SHOW TABLES. From each row it reads the column named TABLES_IN_
        /// followed by the database name, so a database called shop reads TABLES_IN_shop. A DataSet
        /// without tables, or any exception, yields an empty array.
        /// </summary>
        public override string[] ShowTables() {
            try {
                DataSet ds = AsDataset("SHOW TABLES");
                if (ds.Tables.Count > 0) {
                    string[] lista = new string[ds.Tables[0].Rows.Count];
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++) {
                        string column = "TABLES_IN_" + this.Database;
                        lista[i] = ConvertValue.ToString(column, i, ds);
                    }

                    return lista;
                }

                return new string[] { };
            } catch {
                return new string[] { };
            }
        }

        /// <summary>
        /// Returns the field name unchanged, with no function applied.
        /// </summary>
        public override string getDateField(string field) {
            return field;
        }

        /// <summary>
        /// Produces date text for SQL: yyyy-MM-dd for Date, yyyy-MM-dd HH:mm:ss for DateTime and
        /// HH:mm:ss for Time. Any other kind falls back to the date form.
        /// </summary>
        public override string getDateValue(enmTypeDateField dtType, DateTime dtValue) {
            switch (dtType) {
                case enmTypeDateField.Date:
                    return dtValue.ToString("yyyy-MM-dd");
                case enmTypeDateField.DateTime:
                    return dtValue.ToString("yyyy-MM-dd HH:mm:ss");
                case enmTypeDateField.Time:
                    return dtValue.ToString("HH:mm:ss");
                default:
                    return dtValue.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Builds a concat expression that casts each field to char first. For example, fields id
        /// and name with alias k give concat(cast(id as char), cast(name as char)) as k. The
        /// trailing comma and space are trimmed only when a field was added, so an empty array
        /// gives concat() as k.
        /// </summary>
        public override string getFieldJoin(string[] Fields, string AliasName) {
            string fields = "";
            for (int i = 0; i < Fields.Length; i++) {
                fields += "cast(" + Fields[i] + " as char), ";
            }

            if (fields.Length > 2) {
                fields = fields.Substring(0, fields.Length - 2);
            }

            return "concat(" + fields + ") as " + AliasName;
        }

        /// <summary>
        /// Backup and Restore both return false and do no work.
        /// </summary>
        public override bool Backup(string DirBackup) {
            return false;
        }

        public override bool Restore(string BackupFile) {
            return false;
        }

        /// <summary>
        /// Joins a date column d and a time column t with a dash, giving CONCAT(d,"-",t) padded
        /// with spaces.
        /// </summary>
        public override string getDateTimeConcatenado(string campoDate, string campoTime) {
            string sql = " CONCAT(" + campoDate + ",\"-\"," + campoTime + ") ";
            return sql;
        }

        /// <summary>
        /// Appends " LIMIT n" to the end of the statement as given. AsDataset and
        /// GetNextIdFromTable both rely on this to cap the rows.
        /// </summary>
        public override string getSqlLimitandoRegistros(string sqlSelect, int quantidadeLinhas) {
            sqlSelect += " LIMIT " + quantidadeLinhas.ToString();
            return sqlSelect;
        }

        /// <summary>
        /// Returns three EXTRACT fragments, in the order day, month, year, all taken from the same
        /// date expression.
        /// </summary>
        public override string[] getSqlExtracaoDiaMesAno(string data) {
            string[] sqlRetorno = new string[3];
            sqlRetorno[0] = " EXTRACT (DAY FROM " + data + ") ";
            sqlRetorno[1] = " EXTRACT (MONTH FROM " + data + ") ";
            sqlRetorno[2] = " EXTRACT (YEAR FROM " + data + ") ";

            return sqlRetorno;
        }

        /// <summary>
        /// Same order as the single-argument form, but each part is extracted from its own
        /// expression.
        /// </summary>
        public override string[] getSqlExtracaoDiaMesAno(string dataParaDia, string dataParaMes, string dataParaAno) {
            string[] sqlRetorno = new string[3];
            sqlRetorno[0] = " EXTRACT (DAY FROM " + dataParaDia + ") ";
            sqlRetorno[1] = " EXTRACT (MONTH FROM " + dataParaMes + ") ";
            sqlRetorno[2] = " EXTRACT (YEAR FROM " + dataParaAno + ") ";

            return sqlRetorno;
        }

        /// <summary>
        /// Returns the largest value of the column plus 1. An empty table or a non-numeric result
        /// gives 1, because the conversion failure is swallowed and id stays 0. A failed query is raised.
        /// </summary>
        public override int GetNextIdFromTable(string nomeTabela, string nomeColuna) {
            int id = 0;
            try {
                // For table t and column id the statement becomes SELECT id FROM t ORDER BY id
                // DESC LIMIT 1, so AsString reads the largest value. A top value of 41 returns 42.
                string sql = "SELECT " + nomeColuna + " FROM " + nomeTabela + " ORDER BY " + nomeColuna + " DESC";
                sql = getSqlLimitandoRegistros(sql, 1);
                id = Convert.ToInt32(AsString(sql));
            } catch {
            }

            // ErrorInSql is the flag that AsString left behind. It is checked outside the try so
            // that this exception reaches the caller instead of being swallowed.
            if (ErrorInSql) {
                throw new InvalidOperationException("Erro obtendo o próximo id da tabela " + nomeTabela + ".");
            }

            return (id + 1);
        }
    }
}
