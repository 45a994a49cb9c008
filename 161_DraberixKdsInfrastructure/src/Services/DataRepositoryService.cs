/*
 * Wraps SQL Server access through Dapper, using two connections built from the same connection
 * string. Reads go through one of them and never join a transaction. Writes are expected to run in
 * the order Open, BeginTransaction, Execute, then Commit or Rollback, then Close.
 */
namespace Draberix.Kds.Infrastructure.Services
{
    using Dapper;
    using Draberix.Kds.Application.Services;
    using Draberix.Kds.Infrastructure.Contracts;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Threading.Tasks;

    public class DataRepositoryService : IDataRepositoryService
    {
        /// <summary>
        /// Read-only connection, left closed so that Dapper opens and closes it around each query.
        /// </summary>
        private SqlConnection _queryConn;
        /// <summary>
        /// Write connection, opened and closed explicitly by callers around a transaction.
        /// </summary>
        private SqlConnection _persistConn;
        private IInfrastructureConfiguration _configuration;
        private IDbTransaction _transaction;
        /// <summary>
        /// Parsed only so that ConnectTimeout can bound the connection test.
        /// </summary>
        private SqlConnectionStringBuilder _connBuilder;

        public DataRepositoryService(IInfrastructureConfiguration configuration)
        {
            _configuration = configuration;
            _queryConn = new SqlConnection(configuration.ConnectionString);
            _persistConn = new SqlConnection(configuration.ConnectionString);
            _connBuilder = new SqlConnectionStringBuilder(configuration.ConnectionString);
        }

        public void BeginTransaction()
        {
            // Needs Open to have been called first, since a closed connection cannot begin a
            // transaction.
            _transaction = _persistConn.BeginTransaction();
        }

        public void Commit()
        {
            _transaction.Commit();
        }

        public void Rollback()
        {
            _transaction.Rollback();
        }

        public void Close()
        {
            _persistConn.Close();
        }

        public int Execute(string sql, object data)
        {
            // Once a transaction exists, every write is enlisted in it so that Commit or Rollback
            // covers all of them.
            if(_transaction != null)
                return _persistConn.Execute(sql, data, _transaction);
            return _persistConn.Execute(sql, data);
        }

        public bool TestServerConnection()
        {
            bool res = false;

            // Opens a fresh connection on a worker task and waits up to ConnectTimeout seconds. If
            // the wait runs out, it throws. If the task finishes but the open failed, the
            // exception is swallowed and the method returns false.
            if (!Task.Run(() =>
            {
                try
                {
                    var con = (IDbConnection)new SqlConnection(_configuration.ConnectionString);
                    con.Open();
                    con.Close();
                    res = true;
                }
                catch
                { }
            }).Wait(TimeSpan.FromSeconds(_connBuilder.ConnectTimeout)))
                throw new Exception("Database connection Timed out");

            return res;
        }

        public void Open()
        {
            _persistConn.Open();
        }

        public IEnumerable<T> Query<T>(string sql)
        {
            // Buffered, so all rows are read before the method returns and the connection is free
            // again.
            return _queryConn.Query<T>(sql, buffered: true);
        }

        public T QueryFirst<T>(string sql)
        {
            return _queryConn.QueryFirst<T>(sql);
        }

        public T QueryFirstOrDefault<T>(string sql)
        {
            return _queryConn.QueryFirstOrDefault<T>(sql);
        }
    }
}
