/*
 * Wraps an ADO.NET connection behind one abstract API that runs SQL, fetches scalars and datasets,
 * reads the server clock, lists tables and builds dialect-specific SQL fragments, with OLE DB,
 * Access and InterBase/Firebird implementations. Derived constructors that receive a database and
 * server name build the connection string through LoadConnectionString and create the provider
 * connection only when CanConnect passes. Query methods open the connection on demand, record the
 * statement in LastSql, set ErrorInSql on failure and write failures to DataBaseLog. The database
 * password lives in one static field shared by every instance, so setPwdDb must run before
 * connections are constructed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OleDb;
using FirebirdSql.Data;
using System.IO;
using System.Diagnostics;
using Draberix.Class;
using Draberix.Serialization;
using Draberix.Log_Events;

namespace Draberix.Database.Connection
{
    #region BASE CONECCTION
    /// <summary>
    /// Holds the connection, its naming data and the last-statement and error state that each
    /// provider subclass reads and updates while it runs SQL.
    /// </summary>
    [Serializable]
    abstract public class Base
    {
        #region VARIABLES LOCAL PRIVATE

        private string FServerName = "";
        private string FUser = "";
        private string FDatabase = "";
        private string FLastSql = "";
        private string FLastError = "";
        /// <summary>
        /// Static, so one value is shared by every connection object of every subclass; it is read
        /// by getPwdDb whenever a connection string or backup command is built.
        /// </summary>
        private static string FPwdDb = "";
        /// <summary>
        /// Cleared at the start of AsString and AsDataset and set when they fail, so callers such
        /// as GetNextIdFromTable check it right after a query.
        /// </summary>
        private bool FErrorInSql = false;
        /// <summary>
        /// Stays null when no connection was passed in and CanConnect failed in a derived
        /// constructor; OpenDatabase then returns false.
        /// </summary>
        private IDbConnection Fconn;

        protected LogEvents Log = new LogEvents();


        /// <summary>
        /// Only stores the names; the provider connection itself is created in the derived
        /// constructors after this runs.
        /// </summary>
        protected Base(string aDatabase, string aServerName)
        {
            FDatabase = aDatabase;
            FServerName = aServerName;
        }

        protected Base(string aDatabase, string aServerName, string aUser)
        {
            FDatabase = aDatabase;
            FServerName = aServerName;
            FUser = aUser;
        }

        /// <summary>
        /// Wraps a connection built elsewhere; ServerName and Database stay empty, so CanConnect is
        /// false for instances made this way.
        /// </summary>
        protected Base(IDbConnection aConn)
        {
            Fconn = aConn;
        }

        #endregion

        protected Base(string strConnect)
        {
        }

        #region PROPERTIES

        public string ServerName
        {
            get { return FServerName; }
            set { FServerName = value; }
        }

        public string User
        {
            get { return FUser; }
            set { FUser = value; }
        }

        public string Database
        {
            get { return FDatabase; }
            set { FDatabase = value; }
        }

        public IDbConnection Conn
        {
            get { return Fconn; }
            set { Fconn = value; }
        }

        public string LastSql
        {
            get { return FLastSql; }
            set { FLastSql = value; }
        }

        public string LastError
        {
            get { return FLastError; }
            set { FLastError = value; }
        }

        /// <summary>
        /// Reads straight from the connection, so it throws NullReferenceException when no
        /// connection was created or assigned.
        /// </summary>
        public ConnectionState State
        {
            get { return Fconn.State; }
        }

        public bool ErrorInSql
        {
            get { return FErrorInSql; }
            set { FErrorInSql = value; }
        }

        #endregion

        /// <summary>
        /// Both values must be non-empty; derived constructors skip creating a connection when
        /// either is null or "".
        /// </summary>
        protected bool CanConnect()
        {
            return (!string.IsNullOrEmpty(FServerName) &&
                    !string.IsNullOrEmpty(FDatabase));
        }

        /// <summary>
        /// Falls back to a built-in default whenever the static password is null or empty, so a
        /// connection string can always be formatted.
        /// </summary>
        protected string getPwdDb()
        {
            if (FPwdDb != null && FPwdDb != "")
            {
                return FPwdDb;
            }
            else
            {
                return "changeme";
            }
        }

        /// <summary>
        /// Connection strings are formatted in the constructors, so a password set afterwards does
        /// not reach connections already built, though Backup and Restore read it at call time.
        /// </summary>
        public static void setPwdDb(string aPwd)
        {
            FPwdDb = aPwd;
        }

        #region METHODS ABSTRACTS

        public abstract bool Backup(string DirBackup);
        public abstract bool Restore(string BackupFile);
        public abstract string AsString(string sql);
        public abstract string[] ShowTables();
        public abstract bool OpenDatabase();
        public abstract void CloseDatabase();
        public abstract string LoadConnectionString();
        public abstract DataSet AsDataset(string sql);
        public abstract DataSet AsDataset(string sql, int rows);
        public abstract DataSet AsDataset(string sql, string table);
        public abstract DateTime DateTimeServer();
        public abstract bool ToModify(string sql);
        public abstract string getDateField(string field);
        public abstract string getDateValue(enmTypeDateField dtType, DateTime dtValue);
        public abstract string getFieldJoin(string[] Fields, string AliasName);
        public abstract string getDateTimeConcatenado(string campoDate, string campoTime);
        /// <summary>
        /// Implementations return the select text with a row limit applied; GetNextIdFromTable
        /// relies on this to fetch a single row.
        /// </summary>
        public abstract string getSqlLimitandoRegistros(string sqlSelect, int quantidadeLinhas);
        public abstract string[] getSqlExtracaoDiaMesAno(string data);
        public abstract string[] getSqlExtracaoDiaMesAno(string dataParaDia, string dataParaMes, string dataParaAno);

        /// <summary>
        /// Implementations return the id to use for the next inserted row in the given table and
        /// column.
        /// </summary>
        public abstract int GetNextIdFromTable(string nomeTabela, string nomeColuna);
        #endregion
    }
    #endregion

    #region POSTGRES CONECCTION
    /// <summary>
    /// OLE DB provider; the connection string template comes from StrOleConnection, so subclasses
    /// change only that template and inherit all query logic.
    /// </summary>
    [Serializable]
    public class OleDb : Base
    {
        #region METODOS CONSTRUTORES

        public OleDb(string aDatabase, string aServerName) :
            base(aDatabase, aServerName)
        {
            Database = aDatabase;
            // The database name is already stored by the base constructor before this body runs,
            // so CanConnect sees both names.
            ServerName = ServerName;
            if (CanConnect())
            {
                // The connection is created closed; it is opened lazily by OpenDatabase on first
                // use.
                Conn = new OleDbConnection(LoadConnectionString());
            }
        }

        public OleDb(IDbConnection aConn) :
            base(aConn)
        {
        }

        #endregion

        /// <summary>
        /// Template hook with the database name as placeholder {0}; Access overrides it and
        /// LoadConnectionString formats whichever template is returned.
        /// </summary>
        protected virtual string StrOleConnection()
        {
            return Strings.OleDb;
        }

        public override string LoadConnectionString()
        {
            return string.Format(StrOleConnection(), Database);
        }

        /// <summary>
        /// Runs a non-query statement and reports success as true; an empty or null statement
        /// returns false without touching the connection.
        /// </summary>
        public override bool ToModify(string sql)
        {
            if (!string.IsNullOrEmpty(sql))
            {
                LastSql = sql;

                // The open result is not checked; if the connection cannot open, ExecuteNonQuery
                // throws and the catch logs the message and returns false. The connection is left
                // open afterwards.
                OpenDatabase();

                bool Ret = false;
                OleDbCommand cmd = null;

                try
                {
                    cmd = new OleDbCommand(sql, (OleDbConnection)Conn);
                    cmd.ExecuteNonQuery();
                    Ret = true;
                }
                catch (Exception ex)
                {
                    string mensagem = "Erro executando uma modificação no banco." + "\n" +
                        "Mensagem Original: " + ex.Message + "\n" +
                        "SQL: " + sql + "\n" +
                        "Data e Hora: " + DateTime.Now.ToString() + "\n\n\n";

                    DataBaseLog.Add(mensagem);

                    Ret = false;
                }
                finally
                {
                    cmd.Dispose();
                }

                return Ret;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Opens only when not already open and returns whether the connection ends up open; an
        /// open failure is swallowed and reported as false without setting LastError.
        /// </summary>
        public override bool OpenDatabase()
        {
            if (Conn != null)
            {
                if (((OleDbConnection)Conn).State != ConnectionState.Open)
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
                return Conn.State == ConnectionState.Open;
            }
            else
                return false;
        }

        /// <summary>
        /// Closing is skipped for a null or not-open connection, so it can be called repeatedly.
        /// </summary>
        public override void CloseDatabase()
        {
            if (Conn != null && Conn.State == ConnectionState.Open)
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Each public overload funnels into the private four-argument method with defaults: an
        /// empty table name and a row value of -1.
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
        /// Fills a new DataSet, naming the result table when a name is given; on a fill error the
        /// dataset is still returned, with no tables, and ErrorInSql is set. A null or empty
        /// statement returns null instead.
        /// </summary>
        private DataSet AsDataset(string sql, string table, int rows)
        {
            ErrorInSql = false;

            if (!string.IsNullOrEmpty(sql))
            {
                LastSql = sql;

                OpenDatabase();

                OleDbDataAdapter da = new OleDbDataAdapter(sql, (OleDbConnection)Conn);
                DataSet ds = new DataSet();

                try
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(table))
                        {
                            da.Fill(ds, table);
                        }
                        else
                        {
                            da.Fill(ds);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorInSql = true;

                        string mensagem = "Erro executando uma consulta de SQL." + "\n" +
                            "Mensagem Original: " + ex.Message + "\n" +
                            "SQL: " + sql + "\n" +
                            "Data e Hora: " + DateTime.Now.ToString() + "\n\n\n";

                        DataBaseLog.Add(mensagem);
                    }

                    // The connection is closed after every fill, unlike ToModify and AsString,
                    // which leave it open.
                    CloseDatabase();
                }
                finally
                {
                    da.Dispose();
                }

                return ds;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the first column of the first row as text, or "" when there are no rows or
        /// anything fails; a null or empty statement returns string.Empty.
        /// </summary>
        public override string AsString(string sql)
        {
            ErrorInSql = false;

            if (!string.IsNullOrEmpty(sql))
            {
                LastSql = sql;

                OpenDatabase();

                OleDbCommand cmd = new OleDbCommand(sql, (OleDbConnection)Conn);

                OleDbDataReader lista = null;

                string ret = "";

                try
                {
                    try
                    {
                        // If ExecuteReader throws, the error is logged and lista stays null; the
                        // HasRows access below then throws and the outer catch sets ErrorInSql and
                        // returns "".
                        lista = cmd.ExecuteReader();
                    }
                    catch (Exception ex)
                    {
                        string mensagem = "Erro executando uma consulta de SQL." + "\n" +
                        "Mensagem Original: " + ex.Message + "\n" +
                        "SQL: " + sql + "\n" +
                        "Data e Hora: " + DateTime.Now.ToString() + "\n\n\n";

                        DataBaseLog.Add(mensagem);
                    }

                    if (lista.HasRows)
                    {
                        try
                        {
                            lista.Read();
                            // A database null comes back as DBNull, whose ToString yields "", so
                            // such a value is returned as an empty string.
                            ret = lista.GetValue(0).ToString();
                            if (ret == null)
                            {
                                ErrorInSql = true;
                                ret = "";
                            }
                        }
                        catch
                        {
                            ErrorInSql = false;
                            ret = "";
                        }
                    }
                    else
                    {
                        ret = "";
                    }
                }
                catch
                {
                    ErrorInSql = true;
                    ret = "";
                }
                finally
                {
                    // The reader is closed here, but the connection stays open after this method
                    // returns.
                    cmd.Dispose();

                    if (lista != null)
                    {
                        lista.Close();
                    }
                }

                return ret;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Queries the server for its current time; whenever the connection is null, the reader has
        /// no rows or any step throws, the local clock of this machine is returned instead.
        /// </summary>
        public override DateTime DateTimeServer()
        {
            LastSql = "SELECT NOW";
            String qryDateTime = "SELECT NOW";
            DateTime ret = DateTime.Now;

            if (Conn != null)
            {
                OpenDatabase();

                OleDbCommand cmd = new OleDbCommand(qryDateTime, (OleDbConnection)Conn);

                OleDbDataReader lista = null;

                try
                {
                    try
                    {
                        lista = cmd.ExecuteReader();

                        if (lista.HasRows)
                        {
                            lista.Read();

                            ret = lista.GetDateTime(0);
                        }
                        else
                        {
                            ret = DateTime.Now;
                        }
                    }
                    catch
                    {
                        ret = DateTime.Now;
                    }
                }
                catch
                {
                    ret = DateTime.Now;
                }

                // Reached on both success and failure paths whenever a connection exists, so the
                // connection is always closed afterwards.
                CloseDatabase();
            }
            else
            {
                ret = DateTime.Now;
            }

            return ret;
        }

        /// <summary>
        /// Opens the connection if needed, without a try block, so an open failure propagates to
        /// the caller; the connection is left open afterwards.
        /// </summary>
        public override string[] ShowTables()
        {
            if (Conn != null)
            {
                if (Conn.State != ConnectionState.Open)
                {
                    Conn.Open();
                }

                // The restriction array follows the OLE DB tables schema order of catalog, schema,
                // table name and table type; only the type is fixed, to "TABLE", which leaves out
                // views and system tables.
                DataTable dt = ((OleDbConnection)Conn).GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new Object[] { null, null, null, "TABLE" });

                List<string> ListaTemp = new List<string>();

                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    // Column index 2 of the OLE DB tables schema row is TABLE_NAME.
                    ListaTemp.Add(dt.Rows[i].ItemArray[2].ToString());
                }

                return ListaTemp.ToArray();

            }
            else
            {
                return new string[] { };
            }
        }

        public override string getDateField(string field)
        {
            return field;
        }

        /// <summary>
        /// Formats a date as year-month-day with hyphens and 24-hour time, for example 09:05:00 for
        /// five past nine in the morning.
        /// </summary>
        public override string getDateValue(enmTypeDateField dtType, DateTime dtValue)
        {
            switch (dtType)
            {
                case enmTypeDateField.Date: return dtValue.ToString("yyyy-MM-dd");
                case enmTypeDateField.DateTime: return dtValue.ToString("yyyy-MM-dd HH:mm:ss");
                case enmTypeDateField.Time: return dtValue.ToString("HH:mm:ss");
            }

            // Reached for any enum value not listed above, which falls back to the date-only
            // format.
            return dtValue.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Joins fields with the + operator: Fields {"A","B"} with alias X builds " A + B +", drops
        /// the last character and returns "( A + B ) as X". An empty array yields "() as X".
        /// </summary>
        public override string getFieldJoin(string[] Fields, string AliasName)
        {
            String fld = "";

            for (int i = 0; i < Fields.Length; i++)
            {
                fld = fld + " " + Fields[i] + " +";
            }

            if (fld.Length >= 1)
            {
                fld = fld.Substring(0, fld.Length - 1);
            }
            return "(" + fld + ") as " + AliasName;
        }

        public override bool Backup(string DirBackup)
        {
            return false;
        }

        public override bool Restore(string BackupFile)
        {
            return false;
        }

        public override string getDateTimeConcatenado(string campoDate, string campoTime)
        {
            return "Não implementada";
        }

        public override string getSqlLimitandoRegistros(string sqlSelect, int quantidadeLinhas)
        {
            throw new NotImplementedException();
        }

        public override string[] getSqlExtracaoDiaMesAno(string data)
        {
            throw new NotImplementedException();
        }

        public override string[] getSqlExtracaoDiaMesAno(string dataParaDia, string dataParaMes, string dataParaAno)
        {
            throw new NotImplementedException();
        }

        public override int GetNextIdFromTable(string nomeTabela, string nomeColuna)
        {
            throw new NotImplementedException();
        }
    }
    #endregion

    #region ACCESS CONECCTION
    /// <summary>
    /// Same behaviour as OleDb; only the connection string template differs.
    /// </summary>
    [Serializable]
    public class Access : OleDb
    {
        #region METODOS CONSTRUTORES

        public Access(string aDatabase, string aServerName) :
            base(aDatabase, aServerName)
        {
        }

        public Access(IDbConnection aConn) :
            base(aConn)
        {
        }

        #endregion

        protected override string StrOleConnection()
        {
            return Strings.Access;
        }
    }
    #endregion

    #region INTERBASE CONECCTION
    /// <summary>
    /// Firebird/InterBase provider; connections use the fixed user name SYSDBA and the shared
    /// static password, and row limiting uses the ROWS clause.
    /// </summary>
    [Serializable]
    public class Interbase : Base
    {
        #region METODOS CONSTRUTORES

        public Interbase(string aDatabase, string aServerName) :
            base(aDatabase, aServerName)
        {
            Database = aDatabase;
            ServerName = ServerName;
            if (CanConnect())
            {
                Conn = new FirebirdSql.Data.FirebirdClient.FbConnection(LoadConnectionString());
            }
        }

        public Interbase(IDbConnection aConn) :
            base(aConn)
        {
        }

        #endregion

        /// <summary>
        /// Placeholder order in the template is {0} user, {1} password, {2} database, {3} server.
        /// </summary>
        public override string LoadConnectionString()
        {
            return string.Format(Strings.Interbase,
                                "SYSDBA",
                                getPwdDb(),
                                Database,
                                ServerName);
        }

        public override bool ToModify(string sql)
        {
            if (!string.IsNullOrEmpty(sql))
            {
                LastSql = sql;

                OpenDatabase();

                bool Ret = false;
                FirebirdSql.Data.FirebirdClient.FbCommand cmd = null;

                try
                {
                    cmd = new FirebirdSql.Data.FirebirdClient.FbCommand(sql, (FirebirdSql.Data.FirebirdClient.FbConnection)Conn);

                    cmd.ExecuteNonQuery();

                    Ret = true;
                }
                catch (Exception ex)
                {
                    string mensagem = "Erro executando uma modificação no banco." + "\n" +
                        "Mensagem Original: " + ex.Message + "\n" +
                        "SQL: " + sql + "\n" +
                        "Data e Hora: " + DateTime.Now.ToString() + "\n\n\n";

                    DataBaseLog.Add(mensagem);

                    Ret = false;
                }
                finally
                {
                    cmd.Dispose();
                }

                return Ret;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same flow as the OLE DB version, except that an open failure stores the exception
        /// message in LastError before returning false.
        /// </summary>
        public override bool OpenDatabase()
        {
            if (Conn != null)
            {
                if (((FirebirdSql.Data.FirebirdClient.FbConnection)Conn).State != ConnectionState.Open)
                {
                    try
                    {
                        Conn.Open();
                    }
                    catch (Exception ex)
                    {
                        LastError = ex.Message;
                        return false;
                    }
                }
                return Conn.State == ConnectionState.Open;
            }
            else
                return false;
        }

        public override void CloseDatabase()
        {
            if (Conn != null && Conn.State == ConnectionState.Open)
            {
                Conn.Close();
            }
        }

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

        private DataSet AsDataset(string sql, string table, int rows)
        {
            ErrorInSql = false;

            if (!string.IsNullOrEmpty(sql))
            {
                // The whole statement, including any quoted literal values, is upper-cased before
                // it is logged and run.
                sql = sql.ToUpper();
                LastSql = sql;

                OpenDatabase();

                // The -1 passed by the table overload, or any value of zero or less, means no
                // limit; LastSql keeps the statement without the ROWS suffix.
                if (rows > 0)
                {
                    sql = getSqlLimitandoRegistros(sql, rows);
                }

                FirebirdSql.Data.FirebirdClient.FbDataAdapter da = new FirebirdSql.Data.FirebirdClient.FbDataAdapter(sql, (FirebirdSql.Data.FirebirdClient.FbConnection)Conn);
                DataSet ds = new DataSet();

                try
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(table))
                        {
                            da.Fill(ds, table);
                        }
                        else
                        {
                            da.Fill(ds);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorInSql = true;

                        string mensagem = "Erro executando uma consulta de SQL." + "\n" +
                            "Mensagem Original: " + ex.Message + "\n" +
                            "SQL: " + sql + "\n" +
                            "Data e Hora: " + DateTime.Now.ToString() + "\n\n\n";

                        DataBaseLog.Add(mensagem);
                    }

                    // Closed after every fill, whether or not the fill threw.
                    CloseDatabase();
                }
                finally
                {
                    da.Dispose();
                }

                return ds;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the first column of the first row as text, or "" when there are no rows or
        /// reading fails; a failed ExecuteReader leaves lista null and the outer catch sets
        /// ErrorInSql.
        /// </summary>
        public override string AsString(string sql)
        {
            ErrorInSql = false;
            if (!string.IsNullOrEmpty(sql))
            {
                LastSql = sql;

                OpenDatabase();

                FirebirdSql.Data.FirebirdClient.FbCommand cmd = new FirebirdSql.Data.FirebirdClient.FbCommand(sql, (FirebirdSql.Data.FirebirdClient.FbConnection)Conn);

                FirebirdSql.Data.FirebirdClient.FbDataReader lista = null;

                string ret = "";

                try
                {
                    try
                    {
                        lista = cmd.ExecuteReader();
                    }
                    catch (Exception ex)
                    {
                        string mensagem = "Erro executando uma consulta de SQL." + "\n" +
                        "Mensagem Original: " + ex.Message + "\n" +
                        "SQL: " + sql + "\n" +
                        "Data e Hora: " + DateTime.Now.ToString() + "\n\n\n";

                        DataBaseLog.Add(mensagem);
                    }

                    if (lista.HasRows)
                    {
                        try
                        {
                            lista.Read();
                            // GetString reads the value as text; if it throws, the inner catch
                            // returns "".
                            ret = lista.GetString(0);
                            if (ret == null)
                            {
                                ErrorInSql = true;
                                ret = "";
                            }
                        }
                        catch
                        {
                            ErrorInSql = false;
                            ret = "";
                        }
                    }
                    else
                    {
                        ret = "";
                    }
                }
                catch
                {
                    ErrorInSql = true;
                    ret = "";
                }
                finally
                {
                    cmd.Dispose();

                    if (lista != null)
                    {
                        lista.Close();
                    }
                }

                return ret;
            }
            else
            {
                return string.Empty;
            }
        }

        public override DateTime DateTimeServer()
        {
            // CURRENT_DATE plus CURRENT_TIME yields a timestamp, read from the single-row system
            // table RDB$DATABASE.
            LastSql = "SELECT CURRENT_DATE + CURRENT_TIME FROM RDB$DATABASE";
            String qryDateTime = "SELECT CURRENT_DATE + CURRENT_TIME FROM RDB$DATABASE";
            DateTime ret = DateTime.Now;

            if (Conn != null)
            {
                OpenDatabase();

                FirebirdSql.Data.FirebirdClient.FbCommand cmd = new FirebirdSql.Data.FirebirdClient.FbCommand(qryDateTime, (FirebirdSql.Data.FirebirdClient.FbConnection)Conn);

                FirebirdSql.Data.FirebirdClient.FbDataReader lista = null;

                try
                {
                    try
                    {
                        lista = cmd.ExecuteReader();

                        if (lista.HasRows)
                        {
                            lista.Read();

                            ret = lista.GetDateTime(0);
                        }
                        else
                        {
                            ret = DateTime.Now;
                        }
                    }
                    catch
                    {
                        ret = DateTime.Now;
                    }
                }
                catch
                {
                    ret = DateTime.Now;
                }

                CloseDatabase();
            }
            else
            {
                ret = DateTime.Now;
            }

            return ret;
        }

        /// <summary>
        /// Lists user tables from the system catalog. Any failure, including a dataset without
        /// tables, returns an empty array rather than throwing.
        /// </summary>
        public override string[] ShowTables()
        {
            try
            {
                // RDB$SYSTEM_FLAG = 0 keeps user relations, and a null RDB$VIEW_CONTEXT keeps
                // fields of tables rather than views; DISTINCT collapses the one-row-per-field
                // result to one row per table.
                DataSet ds = AsDataset(" SELECT DISTINCT RDB$RELATION_NAME TABLES FROM RDB$RELATION_FIELDS WHERE RDB$SYSTEM_FLAG = 0 AND RDB$VIEW_CONTEXT IS NULL ORDER BY RDB$RELATION_NAME");

                if (ds.Tables.Count > 0)
                {
                    string[] Ret = new string[ds.Tables[0].Rows.Count];
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // Reads the column aliased TABLES from row i of the first result table.
                        Ret[i] = ConvertValue.ToString("TABLES", i, ds);
                    }

                    return Ret;
                }
                else
                {
                    return new string[] { };
                }
            }
            catch
            {
                return new string[] { };
            }



        }

        public override string getDateField(string field)
        {
            return field;
        }

        public override string getDateValue(enmTypeDateField dtType, DateTime dtValue)
        {
            switch (dtType)
            {
                // In .NET format strings "/" and ":" are replaced by the current culture's date
                // and time separators, so the exact text depends on the culture the program runs
                // under.
                case enmTypeDateField.Date: return dtValue.ToString("MM/dd/yyyy");
                case enmTypeDateField.DateTime: return dtValue.ToString("MM/dd/yyyy HH:mm:ss");
                case enmTypeDateField.Time: return dtValue.ToString("HH:mm:ss");
            }

            return dtValue.ToString("MM/dd/yyyy");
        }

        /// <summary>
        /// Joins fields with the || concatenation operator: {"A","B"} with alias X builds "A||B||",
        /// drops the last two characters and returns "(A||B) as X". An empty array yields "() as
        /// X".
        /// </summary>
        public override string getFieldJoin(string[] Fields, string AliasName)
        {
            String fld = "";

            for (int i = 0; i < Fields.Length; i++)
            {
                fld = fld + Fields[i] + "||";
            }

            if (fld.Length >= 2)
            {
                fld = fld.Substring(0, fld.Length - 2);
            }
            return "(" + fld + ") as " + AliasName;
        }

        public override string getDateTimeConcatenado(string campoDate, string campoTime)
        {
            // Adding a TIME value to a DATE value yields a timestamp, so this returns a timestamp
            // expression built from the two columns.
            return "(" + campoDate + "+" + campoTime + ")";
        }

        /// <summary>
        /// Appends the limit to the end, so the statement must not already end in a clause that
        /// cannot precede ROWS; for example "SELECT ID FROM T ORDER BY ID DESC" with 1 becomes
        /// "SELECT ID FROM T ORDER BY ID DESC ROWS 1".
        /// </summary>
        public override string getSqlLimitandoRegistros(string sqlSelect, int quantidadeLinhas)
        {
            return sqlSelect += " ROWS " + quantidadeLinhas.ToString();
        }

        /// <summary>
        /// Index 0 holds the day, 1 the month and 2 the year expression, each padded with spaces so
        /// it can be concatenated directly into SQL.
        /// </summary>
        public override string[] getSqlExtracaoDiaMesAno(string data)
        {
            string[] retorno = new string[3];

            retorno[0] = " EXTRACT (DAY FROM " + data + ") ";
            retorno[1] = " EXTRACT (MONTH FROM " + data + ") ";
            retorno[2] = " EXTRACT (YEAR FROM " + data + ") ";

            return retorno;
        }

        /// <summary>
        /// Same layout as the single-argument form, but each part is extracted from its own date
        /// expression.
        /// </summary>
        public override string[] getSqlExtracaoDiaMesAno(string dataParaDia, string dataParaMes, string dataParaAno)
        {
            string[] retorno = new string[3];

            retorno[0] = " EXTRACT (DAY FROM " + dataParaDia + ") ";
            retorno[1] = " EXTRACT (MONTH FROM " + dataParaMes + ") ";
            retorno[2] = " EXTRACT (YEAR FROM " + dataParaAno + ") ";

            return retorno;
        }

        /// <summary>
        /// Runs the gbak tool as SYSDBA with the shared password to back up this database into a
        /// new file; returns false when the tool executable is not found.
        /// </summary>
        public override bool Backup(string DirBackup)
        {
            string Dir = @"C:\Program Files\Borland\InterBase\bin\gbak.exe";

            if (File.Exists(Dir) && File.Exists(Dir))
            {
                // Adds a trailing backslash so the file name is appended inside the folder; an
                // empty folder is left as is, placing the file in the process working directory.
                if (DirBackup.Length != 0 && DirBackup[DirBackup.Length - 1] != '\\')
                {
                    DirBackup += "\\";
                }

                // The name is a stamp of two-digit year, month and day, an underscore, then hour,
                // minute and second, with a .gbk extension, so backups taken in different seconds
                // get different names.
                String NameDirBack = DirBackup + DateTime.Now.ToString("yyMMdd_HHmmss") + ".gbk";
                // The -b switch selects backup mode; the database path and target file are quoted
                // so paths with spaces stay single arguments.
                Process p = Process.Start(Dir, @"-b -g   -user SYSDBA -password " + getPwdDb() + @" """ + this.Database + @""" """ + NameDirBack + @"""");
                // This blocks the caller until gbak exits. The return value then reflects gbak's
                // exit code.
                p.WaitForExit();

                return p.ExitCode == 0;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Runs gbak with -c, which creates a database from the backup file at this instance's
        /// Database path; returns false when the tool executable is not found.
        /// </summary>
        public override bool Restore(string BackupFile)
        {
            string Dir = @"C:\Program Files\Borland\InterBase\bin\gbak.exe";

            if (File.Exists(Dir) && File.Exists(Dir))
            {
                Process p = Process.Start(Dir, @"-c -user SYSDBA -password " + getPwdDb() + @"  """ + BackupFile + @""" """ + this.Database + @"""");
                // This blocks the caller until gbak exits. The return value then reflects gbak's
                // exit code.
                p.WaitForExit();

                return p.ExitCode == 0;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the current largest value of the column and returns it plus one; for example, with
        /// ids 3, 7 and 41 the query returns "41" and the method returns 42.
        /// </summary>
        public override int GetNextIdFromTable(string nomeTabela, string nomeColuna)
        {
            int nextId = 0;

            try
            {
                // Sorting descending and limiting to one row through getSqlLimitandoRegistros
                // returns only the largest value.
                string sql =
                "SELECT " + nomeColuna +
                " FROM " + nomeTabela +
                " ORDER BY " + nomeColuna + " DESC";
                sql = this.getSqlLimitandoRegistros(sql, 1);

                // On an empty table AsString returns "", and Convert.ToInt32("") throws. The catch
                // then leaves nextId at 0, so the first id is 1. A failed query is raised below.
                nextId = Convert.ToInt32(this.AsString(sql));
            }
            catch
            {
                /* Segue o baile */
            }

            // AsString resets ErrorInSql at its start, so this flag reflects only the query above;
            // a conversion failure alone does not set it.
            if (ErrorInSql)
            {
                throw new InvalidOperationException("Erro obtendo o próximo id da tabela " + nomeTabela + ".");
            }

            return nextId + 1;
        }
    }
    #endregion
}
