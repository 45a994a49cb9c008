/*
 * Provides shared database plumbing. Subclasses supply dbConnection and dbCommand, and the
 * protected methods run SQL text through that single command object. The query and non-query
 * helpers open the connection (closing it first), set CommandText, execute, and close it again.
 * ExecuteReader is the exception: it leaves the connection state to the caller. The lastSql fields
 * record the text of the latest attempted, succeeded and failed command, and the Try variants turn
 * any exception into an empty list or zero.
 */
using Draberix.Framework.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Threading;
using Draberix.Framework.IO.Properties;
using Draberix.Framework.IO;

namespace Draberix.Framework.Data
{
    [Serializable]
    public abstract class BaseConnection : IDisposable
    {
        /// <summary>
        /// Supplied by the subclass; every method except GetListData uses it without a null check.
        /// </summary>
        protected DbConnection dbConnection;
        protected DbCommand dbCommand;
        /// <summary>
        /// Holds the reader from the latest GetListData call; Dispose disposes it only when it has
        /// been set.
        /// </summary>
        protected DbDataReader dataReader;

        /// <summary>
        /// Set only after a command runs without throwing; lastSqlExecuted is set before the
        /// attempt and lastSqlError on failure, so after a failure those two hold the same text.
        /// </summary>
        protected string lastSqlSucceded;
        protected string lastSqlExecuted;
        protected string lastSqlError;

        protected bool canExecWindowsFormEvents;
        protected int commandTimeout;
        protected IOSetting _ioSettings;

        public BaseConnection() 
        {
            this.commandTimeout = 60; //set default 60seconds command timeout
        }

        protected void InitIOSettings()
        {
            _ioSettings = new IOSetting();
            Globals.Settings.CopyInstance(_ioSettings);           
        }

        /// <summary>
        /// Requires dbConnection and dbCommand to be set; the reader is optional because it exists
        /// only after a query.
        /// </summary>
        public void Dispose()
        {
            dbConnection.Close();
            dbConnection.Dispose();

            dbCommand.Dispose();
            if (dataReader != null)
                dataReader.Dispose();
        }

        /// <summary>
        /// Returns an empty list without touching the database when no connection is assigned. The
        /// list is built from the reader before the finally block closes the connection, and any
        /// exception propagates after that close.
        /// </summary>
        protected List<T> GetListData<T>(string query) where T : class, new()
        {
            if (this.dbConnection != null)
            {
                this.dataReader = null;

                try
                {
                    this.Open();
                    this.dbCommand.CommandText = query;
                    this.dataReader = this.dbCommand.ExecuteReader();
                    return ConvertType.ToList<T>(this.dataReader);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    this.Close();
                }
            }

            return new List<T>();
        }

        /// <summary>
        /// Any exception from GetListData yields an empty list, so callers cannot tell a failed
        /// query from one that returned no rows.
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
        /// Runs Open on a background thread and polls the shared flag every 400 ms, giving up once
        /// more than 4 s have passed. Example: if Open succeeds after 1 s, the check near 1.2 s
        /// sees true; if Open hangs, the check near 4.4 s breaks the loop and returns false. The
        /// thread is not joined, so Open may still finish after this returns.
        /// </summary>
        protected bool IsConnected()
        {
            bool connected = false;
            try
            {
                DateTime start = DateTime.Now;
                Thread checkerThread = new Thread(() =>
                {
                    try
                    {
                        Open();
                    }
                    catch { }
                    // Evaluated even when Open threw, so the flag reflects the real connection
                    // state.
                    connected = dbConnection.State == ConnectionState.Open;
                });
                checkerThread.Start();
                while (!connected)
                {
                    if ((DateTime.Now.Subtract(start).TotalSeconds) > 4)
                        break;

                    Thread.Sleep(400);
                }
            }
            catch
            {
                return connected;
            }
            return connected;
        }

        protected void Open()
        {
            // Closing first lets Open be called on an already open connection; DbConnection allows
            // Close on a closed connection.
            dbConnection.Close();
            dbConnection.Open();
        }

        protected void Close()
        {
            dbConnection.Close();
        }

        protected int ExecuteNonQuery(string cmdText)
        {

            int result = 0;
            this.lastSqlExecuted = cmdText;
            // Open runs outside the try, so a connection failure neither records lastSqlError nor
            // reaches the finally close.
            Open();
            try
            {
                this.dbCommand.CommandText = cmdText;
                // Allows two attempts. The first failure is swallowed and the command retried; on
                // the second failure i is 0, and the exception goes to the outer catch, which
                // records lastSqlError.
                int i = 2;
                while (i > 0)
                {
                    try
                    {
                        i--;
                        result = this.dbCommand.ExecuteNonQuery();
                        break;
                    }
                    catch (Exception e)
                    {
                        if (i == 0)
                            throw e;
                    }
                }
                this.lastSqlSucceded = cmdText;
            }
            catch (Exception e)
            {
                this.lastSqlError = cmdText;
                throw e;
            }
            finally
            {
                this.Close();
            }

            return result;
        }

        /// <summary>
        /// Returns 0 on any failure, the same value as a command that affected no rows.
        /// </summary>
        protected int TryExecuteNonQuery(string cmdText)
        {
            try
            {
                return this.ExecuteNonQuery(cmdText);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Unlike ExecuteNonQuery, this neither opens nor closes the connection, so the caller must
        /// open it first and close it after reading the returned reader.
        /// </summary>
        protected DbDataReader ExecuteReader(string cmdText)
        {

            DbDataReader reader = null;
            this.lastSqlExecuted = cmdText;
            try
            {
                this.dbCommand.CommandText = cmdText;
                reader = this.dbCommand.ExecuteReader();
                this.lastSqlSucceded = cmdText;
            }
            catch (Exception e)
            {
                this.lastSqlError = cmdText;
                throw e;
            }
            finally
            {
            }

            return reader;
        }
    }
}
