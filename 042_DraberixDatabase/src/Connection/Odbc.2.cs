/*
 * Adapts the Base database contract to an ODBC data source through one OdbcConnection held in
 * Conn. Conn is built from the Strings.Odbc template, filled with the database and server names.
 * Statement and query methods follow one pattern: record LastSql, call OpenDatabase, run the
 * command and log failures to DataBaseLog rather than throw. AsDataset returns a DataSet and
 * closes the connection, AsString returns the first column of the first row and reports trouble
 * through ErrorInSql, and DateTimeServer falls back to the local clock. The remaining helpers emit
 * date text and a field join for this driver.
 */
using System;
using System.Data;
using Draberix.Class;
using Draberix.Params;
using Draberix.LogEvents;
using System.Data.Odbc;

namespace Draberix.Database.Connection
{
    /// <summary>
    /// A subclass can change the connection template by overriding StrOdbcConnection, which
    /// LoadConnectionString reads each time it runs.
    /// </summary>
    [Serializable()]
    public class Odbc : Base
    {
        /// <summary>
        /// Conn is built only when CanConnect returns true. Otherwise it stays unset, and the
        /// methods that check for null fall back to false, an empty array or the local clock.
        /// </summary>
        public Odbc(string aDatabase, string aServerName) :
            base(aDatabase, aServerName)
        {
            this.Database = aDatabase;
            ServerName = ServerName;
            if (CanConnect())
            {
                this.Conn = new OdbcConnection(this.LoadConnectionString());
            }
        }

        public Odbc(IDbConnection aConn) : base(aConn) { }

        /// <summary>
        /// Virtual hook that supplies the format string; every other member keeps its behaviour
        /// when a subclass overrides it.
        /// </summary>
        protected virtual string StrOdbcConnection()
        {
            return Strings.Odbc;
        }

        /// <summary>
        /// Formats the template with the database as {0} and the server as {1}. No user or password
        /// is passed in.
        /// </summary>
        public override string LoadConnectionString()
        {
            string banco = this.Database;
            string host = ServerName;

            return String.Format(StrOdbcConnection(), banco, host);
        }

        /// <summary>
        /// Runs a non-query statement. It returns true on success, and false when sql is null or
        /// empty or when execution failed and was logged. The connection is left open afterwards.
        /// </summary>
        public override bool ToModify(string sql)
        {            
            if (!string.IsNullOrEmpty(sql))
            {
                LastSql = sql;
                // The OpenDatabase result is not checked. If opening failed, ExecuteNonQuery
                // throws and the catch below logs the failure.
                this.OpenDatabase();

                bool result = false;
                OdbcCommand cmd = null;
                using (cmd)
                {
                    try
                    {
                        cmd = new OdbcCommand(sql, (OdbcConnection)this.Conn);
                        cmd.ExecuteNonQuery();
                        result = true;
                    }
                    catch (Exception ex)
                    {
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
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Opens Conn when it is not already open and returns whether it is open afterwards. A null
        /// Conn or a failed Open returns false without throwing.
        /// </summary>
        public override bool OpenDatabase()
        {
            if (this.Conn != null)
            {
                if (((OdbcConnection)this.Conn).State != ConnectionState.Open)
                {
                    try
                    {
                        this.Conn.Open();
                    }
                    catch
                    {
                        return false;
                    }
                }

                return Conn.State == ConnectionState.Open; // Verifica novamente
            }
            else
                return false;
        }

        /// <summary>
        /// Closes Conn only when it is open, so calling it on a closed or null connection does
        /// nothing.
        /// </summary>
        public override void CloseDatabase()
        {
            if (this.Conn != null)
            {
                if (Conn.State == ConnectionState.Open)
                {
                    Conn.Close();
                }
            }
        }

        /// <summary>
        /// The public overloads funnel into the private AsDataset. An absent table name becomes an
        /// empty string and an absent row count becomes -1.
        /// </summary>
        public override DataSet AsDataset(string sql)
        {            
            return this.AsDataset(sql, "");
        }
        public override DataSet AsDataset(string sql, int rows)
        {
            return this.AsDataset(sql, "", rows);
        }
        public override DataSet AsDataset(string sql, string table)
        {
            return this.AsDataset(sql, table, -1);
        }

        /// <summary>
        /// Clears ErrorInSql, opens the connection, fills a new DataSet and closes the connection
        /// again. A failed fill sets ErrorInSql and is logged, and the possibly empty DataSet is
        /// still returned. A null or empty sql returns null.
        /// </summary>
        private DataSet AsDataset(string sql, string table, int rows)
        {
            this.ErrorInSql = false;
            if (!string.IsNullOrEmpty(sql))
            {
                LastSql = sql;
                this.OpenDatabase();

                OdbcDataAdapter da = new OdbcDataAdapter(sql, (OdbcConnection)this.Conn);
                DataSet ds = new DataSet();
                using (da)
                {
                    try
                    {
                        // With a table name the result is found at ds.Tables[table]; without one
                        // the adapter names it Table.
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
                        this.ErrorInSql = true;
                        string msg = "Erro executando uma consulta de SQL." +
                            "\nMensagem Original: " + ex.Message +
                            "\nSQL: " + sql +
                            "\nData e Hora: " + DateTime.Now.ToString() +
                            "\n\n\n";
                        DataBaseLog.Add(msg);
                    }
                    // Reached after a caught fill failure too, so the connection is closed either
                    // way.
                    this.CloseDatabase();
                }
                return ds;

            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the first column of the first row as a string. No rows, a read failure, or a null
        /// or empty sql give an empty string. ErrorInSql is cleared on entry and set by the outer
        /// catch, and the connection stays open afterwards.
        /// </summary>
        public override string AsString(string sql)
        {
            this.ErrorInSql = false;
            if (!string.IsNullOrEmpty(sql))
            {
                LastSql = sql;
                this.OpenDatabase();

                OdbcCommand cmd = new OdbcCommand(sql, (OdbcConnection)this.Conn);
                OdbcDataReader dr = null;
                string ret = "";
                try
                {
                    try
                    {
                        try
                        {
                            // A failed ExecuteReader is logged here and dr stays null. The HasRows
                            // check below then throws into the outer catch, which sets ErrorInSql
                            // to true.
                            dr = cmd.ExecuteReader();
                        }
                        catch (Exception ex)
                        {
                            string msg = "Erro executando uma consulta de SQL." +
                                "\nMensagem Original: " + ex.Message +
                                "\nSQL: " + sql +
                                "\nData e Hora: " + DateTime.Now.ToString() +
                                "\n\n\n";
                            DataBaseLog.Add(msg);
                        }

                        if (dr.HasRows)
                        {
                            try
                            {
                                dr.Read();
                                // If GetString throws, the catch below returns an empty string.
                                ret = dr.GetString(0);
                                if (ret == null)
                                {
                                    this.ErrorInSql = true;
                                    ret = "";
                                }
                            }
                            catch
                            {
                                this.ErrorInSql = false;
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
                        this.ErrorInSql = true;
                        ret = "";
                    }
                }
                finally
                {
                    // Releases the command on every path, and the reader as well when one was
                    // created.
                    cmd.Dispose();
                    if (dr != null)
                    {
                        dr.Close();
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
        /// Runs SELECT NOW and reads the first column as a DateTime. A null Conn, a failed query or
        /// no rows give the local time instead. When Conn exists, the connection is closed
        /// afterwards.
        /// </summary>
        public override DateTime DateTimeServer()
        {
            LastSql = "SELECT NOW";
            string sql = "SELECT NOW";
            DateTime dtServer = DateTime.Now;

            if (Conn != null)
            {
                OpenDatabase();

                OdbcCommand cmd = new OdbcCommand(sql, (OdbcConnection)Conn);
                OdbcDataReader dr = null;
                try
                {
                    dr = cmd.ExecuteReader();
                    if (dr.HasRows)
                    {
                        dr.Read();
                        dtServer = dr.GetDateTime(0);
                    }
                    else
                    {
                        dtServer = DateTime.Now;
                    }
                }
                catch
                {
                    dtServer = DateTime.Now;
                }
                CloseDatabase();
            }
            else
            {
                dtServer = DateTime.Now;
            }

            return dtServer;
        }

        /// <summary>
        /// Opens Conn if needed and returns an empty array in both branches. Unlike OpenDatabase,
        /// this Open is not wrapped in a try, so a failure throws to the caller.
        /// </summary>
        public override string[] ShowTables()
        {
            if (Conn != null)
            {
                if (Conn.State != ConnectionState.Open) { Conn.Open(); }

                return new string[] {};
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
        /// Despite its name, enmDataHora holds only the time format. DateTime joins the two formats
        /// into yyyy-MM-dd HH:mm:ss, and unknown kinds use the date form.
        /// </summary>
        public override string getDateValue(enmTypeDateField dtType, DateTime dtValue)
        {
            string enmData = "yyyy-MM-dd";
            string enmDataHora = "HH:mm:ss";
            switch (dtType)
            {
                case enmTypeDateField.Date:
                    return dtValue.ToString(enmData);
                case enmTypeDateField.DateTime:
                    return dtValue.ToString(enmData + " " + enmDataHora);
                case enmTypeDateField.Time:
                    return dtValue.ToString(enmDataHora);
                default:
                    return dtValue.ToString(enmData);
            }
        }

        /// <summary>
        /// Joins fields with the || operator. For example, a and b with alias k give (a||b) as k.
        /// The trailing || is cut only when a field was added, so an empty array gives () as k.
        /// </summary>
        public override string getFieldJoin(string[] Fields, string AliasName)
        {
            string fields = "";
            for (int i = 0; i < Fields.Length; i++)
            {
                fields += Fields[i] + "||";
            }

            if (fields.Length >= 2)
            {
                fields = fields.Substring(0, fields.Length - 2);
            }

            return "(" + fields + ") as " + AliasName;
        }

        /// <summary>
        /// Backup and Restore both return false and do no work.
        /// </summary>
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
    }
}
