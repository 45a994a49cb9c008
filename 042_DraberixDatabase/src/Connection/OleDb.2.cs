/*
 * Adapts the Base database contract to OLE DB through one OleDbConnection held in Conn, built by
 * formatting the Strings.OleDb template with the database name only. Each statement or query
 * records LastSql, calls OpenDatabase, runs through an OleDbCommand or OleDbDataAdapter, and logs
 * failures to DataBaseLog instead of throwing. AsDataset closes the connection afterwards, while
 * ToModify and AsString leave it open. Query errors are reported through ErrorInSql. ShowTables
 * reads table names from the provider's schema rows, and the helpers emit date text and a field
 * join built with +.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

using Draberix.Class;
using Draberix.Params;
using Draberix.LogEvents;

namespace Draberix.Database.Connection
{
    /// <summary>
    /// A subclass can swap the connection template by overriding StrOleConnection, which
    /// LoadConnectionString reads.
    /// </summary>
    [Serializable()]
    public class OleDb : Base
    {
        /// <summary>
        /// Conn is created only when CanConnect returns true. The server name plays no part in this
        /// connection string.
        /// </summary>
        public OleDb(string aDatabase, string aServerName) :
            base(aDatabase, aServerName)
        {
            this.Database = aDatabase;
            ServerName = ServerName;
            if (CanConnect())
            {
                this.Conn = new OleDbConnection(this.LoadConnectionString());
            }
        }

        public OleDb(IDbConnection aConn) : base(aConn) { }

        protected virtual string StrOleConnection()
        {
            return Strings.OleDb;
        }

        /// <summary>
        /// Only the database name fills the template, as {0}.
        /// </summary>
        public override string LoadConnectionString()
        {
            string banco = this.Database;

            return String.Format(StrOleConnection(), banco);
        }

        /// <summary>
        /// Executes a non-query statement. True means it ran; false means sql was null or empty, or
        /// execution failed and was logged.
        /// </summary>
        public override bool ToModify(string sql)
        {
            if (!string.IsNullOrEmpty(sql))
            {
                LastSql = sql;
                // The OpenDatabase result is ignored. A connection that did not open makes
                // ExecuteNonQuery throw, and the catch below handles it.
                this.OpenDatabase();

                bool result = false;
                OleDbCommand cmd = null;
                using (cmd)
                {
                    try
                    {
                        cmd = new OleDbCommand(sql, (OleDbConnection)this.Conn);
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
        /// Returns whether Conn is open after trying to open it. A null Conn or a failed Open gives
        /// false, never an exception.
        /// </summary>
        public override bool OpenDatabase()
        {
            if (this.Conn != null)
            {
                if (((OleDbConnection)this.Conn).State != ConnectionState.Open)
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
        /// Closes only an open connection; a null or already closed Conn is left alone.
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
        /// The overloads delegate to the private AsDataset, passing an empty table name and -1 rows
        /// when those are not given.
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
        /// Fills a fresh DataSet from sql and then closes the connection. On failure, ErrorInSql
        /// becomes true, the error is logged and the DataSet is returned anyway. A null or empty
        /// sql returns null.
        /// </summary>
        private DataSet AsDataset(string sql, string table, int rows)
        {
            this.ErrorInSql = false;
            if (!string.IsNullOrEmpty(sql))
            {
                LastSql = sql;
                this.OpenDatabase();

                OleDbDataAdapter da = new OleDbDataAdapter(sql, (OleDbConnection)this.Conn);
                DataSet ds = new DataSet();
                using (da)
                {
                    try
                    {
                        // A non-empty table name sets the name of the filled table; otherwise the
                        // adapter's default name, Table, is used.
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
                    // Closes the connection after success and after a caught failure alike.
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
        /// Returns the first column of the first row as text. No rows, a read error, or a null or
        /// empty sql give an empty string. ErrorInSql is cleared first and set by the outer catch.
        /// </summary>
        public override string AsString(string sql)
        {
            this.ErrorInSql = false;
            if (!string.IsNullOrEmpty(sql))
            {
                LastSql = sql;
                this.OpenDatabase();

                OleDbCommand cmd = new OleDbCommand(sql, (OleDbConnection)this.Conn);
                OleDbDataReader dr = null;
                string ret = "";
                try
                {
                    try
                    {
                        try
                        {
                            // A failed ExecuteReader is logged and leaves dr null. The HasRows
                            // access below then throws into the outer catch, which marks
                            // ErrorInSql.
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
                                // GetValue(0).ToString() converts any column type to text, so a
                                // numeric result such as 41 comes back as "41". A database NULL
                                // comes back as DBNull's empty string.
                                ret = dr.GetValue(0).ToString();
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
                    // The command is released on every path, and the reader only when
                    // ExecuteReader produced one.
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
        /// Asks the provider for NOW and reads it as a DateTime. The local clock is used when Conn
        /// is null, the query throws or no row is returned. The connection is closed after the
        /// attempt.
        /// </summary>
        public override DateTime DateTimeServer()
        {
            LastSql = "SELECT NOW";
            string sql = "SELECT NOW";
            DateTime dtServer = DateTime.Now;

            if (Conn != null)
            {
                OpenDatabase();

                OleDbCommand cmd = new OleDbCommand(sql, (OleDbConnection)Conn);
                OleDbDataReader dr = null;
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
        /// Lists table names from the OLE DB schema instead of running a query. Open happens
        /// outside any try, so a failure throws to the caller, and the connection is left open
        /// afterwards. A null Conn yields an empty array.
        /// </summary>
        public override string[] ShowTables()
        {
            if (Conn != null)
            {
                if (Conn.State != ConnectionState.Open) { Conn.Open(); }

                OleDbConnection conn = (OleDbConnection)Conn;
                // The restriction array leaves catalog, schema and table name open (null) and asks
                // only for rows whose type is TABLE.
                DataTable sourceTable = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                List<string> lista = new List<string>();
                for (int n = 0; n <= sourceTable.Rows.Count - 1; n++)
                {
                    // In the Tables schema rowset, column index 2 is TABLE_NAME, which follows
                    // TABLE_CATALOG and TABLE_SCHEMA.
                    lista.Add(sourceTable.Rows[n].ItemArray[2].ToString());
                }
                return lista.ToArray();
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
        /// Formats dates as yyyy-MM-dd, date-times as yyyy-MM-dd HH:mm:ss and times as HH:mm:ss;
        /// other kinds get the date form.
        /// </summary>
        public override string getDateValue(enmTypeDateField dtType, DateTime dtValue)
        {
            switch (dtType)
            {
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
        /// Joins fields with +. For example, a and b with alias k build " a + b +". The last
        /// character is cut to give " a + b ", and the result is ( a + b ) as k. With no fields the
        /// string stays empty and the result is () as k.
        /// </summary>
        public override string getFieldJoin(string[] Fields, string AliasName)
        {
            string fields = "";
            for (int i = 0; i < Fields.Length; i++)
            {
                fields += " " + Fields[i] + " +";
            }

            if (fields.Length >= 1)
            {
                fields = fields.Substring(0, fields.Length - 1);
            }

            return "(" + fields + ") as " + AliasName;
        }

        /// <summary>
        /// Backup and Restore both report false and do no work.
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
