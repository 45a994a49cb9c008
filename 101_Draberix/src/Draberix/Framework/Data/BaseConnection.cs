/*
 * Abstract base that runs SQL through a shared connection and command, which its subclasses must
 * assign, and records the text of the last SQL that ran, succeeded and failed. Each query or
 * non-query reopens the connection, tries the command up to twice and closes the connection in a
 * finally block. ExecuteReader is the exception: it neither opens nor closes the connection. Each
 * Try variant turns a failure into an empty result. NewIDFromControlTable hands out table IDs
 * through the SYS_TABLE_CONTROL table, using its own parameterized commands built on the same
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

using Draberix.Framework.Core;
using Draberix.Framework.IO;

namespace Draberix.Framework.Data
{
    [Serializable]
    public abstract class BaseConnection : IDisposable
    {
        #region Attributes
        /// <summary>
        /// Every method uses this without a null check except GetListData. IsConnected sets it to
        /// null after three failed opens, and GetListData then returns an empty list.
        /// </summary>
        protected DbConnection dbConnection;
        /// <summary>
        /// Shared by GetListData, ExecuteNonQuery and ExecuteReader, and each of them overwrites
        /// its CommandText.
        /// </summary>
        protected DbCommand dbCommand;
        protected DbDataReader dataReader;
        protected string lastSqlSucceded;
        protected string lastSqlExecuted;
        /// <summary>
        /// Holds the failing SQL text, except after a NewIDFromControlTable failure, which stores
        /// "SYS_TABLE_CONTROL " followed by the table name.
        /// </summary>
        protected string lastSqlError;
        protected Boolean canExecWindowsFormEvents; 
        protected Int32 commandTimeout;
        protected Draberix.Framework.IO.Properties.IOSetting _ioSettings;
        #endregion

        #region Properties
        #endregion

        #region Constructores
        public BaseConnection()
        {
            this.commandTimeout = 30;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Replaces _ioSettings with a new IOSetting instance that is passed to
        /// Globals.Settings.CopyInstance.
        /// </summary>
        protected void InitIOSettings()
        {
            this._ioSettings = new Draberix.Framework.IO.Properties.IOSetting();
            Draberix.Framework.IO.Globals.Settings.CopyInstance(this._ioSettings);
        }

        /// <summary>
        /// Closes and disposes the connection, then disposes the command. The reader is the only
        /// field checked for null.
        /// </summary>
        public void Dispose()
        {
            this.dbConnection.Close();
            this.dbConnection.Dispose(); 
            this.dbCommand.Dispose();
            if (this.dataReader != null)
                this.dataReader.Dispose(); 
        }

        /// <summary>
        /// Sets the shared command's timeout to 300 seconds instead of reading commandTimeout. The
        /// reader is converted by ConvertType.ToList before the finally block closes the
        /// connection.
        /// </summary>
        protected List<T> GetListData<T>(string query) where T : class, new()
        {
            if (this.dbConnection != null)
            {
                this.dataReader = null;
                this.dbCommand.CommandTimeout = 300;

                try
                {
                    Open();
                    this.dbCommand.CommandText = query;

                    // Two attempts: a first failure leaves 1 and loops again, and a second failure
                    // leaves 0 and rethrows to the caller.
                    var intentos = 2;
                    while (intentos > 0)
                    {
                        try
                        {
                            intentos--;
                            this.dataReader = this.dbCommand.ExecuteReader();
                            break;
                        }
                        catch
                        {
                            if (intentos == 0)
                                throw;
                        }
                    } //while:::fin
                    return ConvertType.ToList<T>(this.dataReader);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    Close();
                }
            }
            else
                return new List<T>();
        }

        
        /// <summary>
        /// Any exception, including a failed open, yields an empty list, so a failure looks the
        /// same as no rows.
        /// </summary>
        protected IList<T> TryGetIListData<T>(string query) where T : class, new()
        {
            IList<T> result = new List<T>();
            try
            {
                return this.GetListData<T>(query);
            }
            catch
            {
                return result;
            }
        }

        /// <summary>
        /// Tries up to three opens, sleeping 3 seconds after each one that does not leave the state
        /// Open. After the third such try it nulls dbConnection and returns false. An exception
        /// thrown by Open returns false at once, without a retry.
        /// </summary>
        protected bool IsConnected()
        {
            Boolean isConnected = false;
            try
            {
                var intentos = 0;
                while (!isConnected)
                {
                    if (intentos >= 3)
                    {
                        this.dbConnection = null;
                        break;
                    }
                    Open();
                    isConnected = this.dbConnection.State == System.Data.ConnectionState.Open;

                    if (!isConnected)
                    {
                        intentos++;
                        System.Threading.Thread.Sleep(3000);  //esperar 3 seg para reintentar la conexion
                    }
                }
            }
            catch
            {
                return false;
            }
            return isConnected;
        }

        /// <summary>
        /// Closing first means an already open connection is reopened rather than making Open
        /// throw.
        /// </summary>
        protected void Open()
        {
            this.dbConnection.Close();
            this.dbConnection.Open();
        }

        protected void Close()
        {
            this.dbConnection.Close();
        }

        /// <summary>
        /// Open is called outside the try block, so a failed open neither sets lastSqlError nor
        /// reaches the Close in finally. A command failure is retried once, and then lastSqlError
        /// is set and the exception is rethrown.
        /// </summary>
        protected Int32 ExecuteNonQuery(String cmdText)
        {
            Int32 result = 0;
            this.lastSqlExecuted = cmdText;

            Open();
            try
            {
                var intentos = 2;
                while (intentos > 0)
                {
                    try
                    {
                        intentos--;
                        this.dbCommand.CommandText = cmdText;
                        result = this.dbCommand.ExecuteNonQuery();
                        break;
                    }
                    catch (Exception ex)
                    {                       
                        if (intentos == 0)
                            throw ex;
                    }
                } //while:::fin

                this.lastSqlSucceded = cmdText;
            }
            catch (Exception ex)
            {                
                this.lastSqlError = cmdText; 
                throw ex;
            }
            finally
            {
                Close();
            }
            return result;
        }

        /// <summary>
        /// Returns 0 on failure, which looks the same as a statement that affected no rows.
        /// </summary>
        protected Int32 TryExecuteNonQuery(String cmdText)
        {
            try
            {
                return ExecuteNonQuery(cmdText);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Makes a single attempt and does not open the connection, so the caller must open it
        /// first and close it after reading. The returned reader is not stored in dataReader.
        /// </summary>
        protected DbDataReader ExecuteReader(String cmdText)
        {
            DbDataReader reader = null;
            this.lastSqlExecuted = cmdText;

            try
            {
                this.dbCommand.CommandText = cmdText;
                reader = this.dbCommand.ExecuteReader();
                this.lastSqlSucceded = cmdText;
            }
            catch (Exception ex)
            {
                this.lastSqlError = cmdText;
                throw ex;
            }
            finally
            {                
            }
            return reader;
        }
        #endregion
    
        /// <summary>
        /// Next ID for a table from SYS_TABLE_CONTROL, the same rule SqlServerBaseConnection.NewID
        /// runs in T-SQL: the stored CURRENT_ID is compared with MAX(column) of the table, a newer
        /// value is written back, and a table without a control row gets MAX + 1 (or 1) inserted.
        /// paramPrefix is the provider's parameter marker: "@p", ":p" or "?".
        /// </summary>
        protected int NewIDFromControlTable(string table, string column, string paramPrefix)
        {
            // Opens and closes the connection only if it was closed on entry, so a caller's open
            // connection stays open.
            bool wasOpen = this.dbConnection.State == ConnectionState.Open;
            if (!wasOpen) this.dbConnection.Open();
            try
            {
                // If the table has no control row, the scalar comes back empty and
                // ToInt64OrDefault turns it into 0, which leads to the insert branch.
                long maxId = ConvertType.ToInt64OrDefault(ControlTableCommand("SELECT CURRENT_ID FROM SYS_TABLE_CONTROL WHERE TABLE_NAME = {0}", paramPrefix, table).ExecuteScalar(), 0);
                // The table and column names are joined into the SQL text, while only the values
                // go in as parameters.
                long maxTableId = ConvertType.ToInt64OrDefault(ControlTableCommand("SELECT MAX(" + column + ") FROM " + table, paramPrefix).ExecuteScalar(), 0);
                long newId;
                if (maxId > 0)
                {
                    // With CURRENT_ID 10 and MAX 7, newId is 10 and nothing is written. With
                    // CURRENT_ID 10 and MAX 12, newId is 13 and the UPDATE stores 13. With both at
                    // 10, newId is 11 and it is stored.
                    newId = maxId > maxTableId ? maxId : maxTableId + 1;
                    if (newId > maxId)
                        ControlTableCommand("UPDATE SYS_TABLE_CONTROL SET CURRENT_ID = {0} WHERE TABLE_NAME = {1}", paramPrefix, newId, table).ExecuteNonQuery();
                }
                else
                {
                    // With no control row and MAX 5, the row is inserted with 6. With an empty
                    // table it is inserted with 1.
                    newId = maxTableId > 0 ? maxTableId + 1 : 1;
                    ControlTableCommand("INSERT INTO SYS_TABLE_CONTROL(TABLE_NAME, CURRENT_ID) VALUES({0}, {1})", paramPrefix, table, newId).ExecuteNonQuery();
                }
                return (int)newId;
            }
            catch (Exception)
            {
                this.lastSqlError = "SYS_TABLE_CONTROL " + table;
                throw;
            }
            finally
            {
                if (!wasOpen) this.dbConnection.Close();
            }
        }

        /// <summary>
        /// Builds a new command on dbConnection, separate from dbCommand, with one parameter per
        /// value. With ":p", the UPDATE becomes "SET CURRENT_ID = :p0 WHERE TABLE_NAME = :p1" and
        /// the parameters are named p0 and p1. With "?", every marker is "?", so the values bind by
        /// position.
        /// </summary>
        private DbCommand ControlTableCommand(string sql, string paramPrefix, params object[] values)
        {
            DbCommand cmd = this.dbConnection.CreateCommand();
            string[] markers = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter p = cmd.CreateParameter();
                p.ParameterName = (paramPrefix == "@p" ? "@p" : "p") + i;
                p.Value = values[i];
                cmd.Parameters.Add(p);
                markers[i] = paramPrefix == "?" ? "?" : paramPrefix + i;
            }
            cmd.CommandText = string.Format(sql, markers);
            // Records the SQL with its markers, not the parameter values.
            this.lastSqlExecuted = cmd.CommandText;
            return cmd;
        }
}
}
