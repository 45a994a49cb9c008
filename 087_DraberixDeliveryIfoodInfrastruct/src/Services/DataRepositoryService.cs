/*
 * Dapper-based SQL access over two connections built from one connection string: reads use the
 * first, and writes and transactions use the second. For a transaction, call Open,
 * BeginTransaction, Execute, then Commit or Rollback, and finally Close. Queries need no Open,
 * because Dapper opens a closed connection for the call and closes it afterwards, so reads never
 * join the write transaction.
 */
using Draberix.Delivery.Ifood.Application.Services;
using Dapper;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace Draberix.Delivery.Ifood.Infrastructure.Services
{
    public class DataRepositoryService : IDataRepositoryService
    {
        private readonly SqlConnection _queryConn;
        private readonly SqlConnection _persistConn;
        private readonly IInfrastructureConfiguration _configuration;
        private IDbTransaction _transaction;
        private readonly SqlConnectionStringBuilder _connBuilder;
        public DataRepositoryService(IInfrastructureConfiguration configuration)
        {
            _configuration = configuration;
            _queryConn = new SqlConnection(configuration.Data.DefaultConnectionString);
            _persistConn = new SqlConnection(configuration.Data.DefaultConnectionString);
            _connBuilder = new SqlConnectionStringBuilder(configuration.Data.DefaultConnectionString);
        }

        /// <summary>
        /// This fails unless Open was called first. It replaces any earlier transaction in the
        /// field that Execute checks.
        /// </summary>
        public void BeginTransaction()
        {
            _transaction = _persistConn.BeginTransaction();
        }

        public void Commit()
        {
            _transaction.Commit();
        }

        /// <summary>
        /// Any exception is swallowed, including the one thrown when no transaction was begun. This
        /// lets Rollback run in cleanup paths.
        /// </summary>
        public void Rollback()
        {
            try
            {
                _transaction.Rollback();
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Closing a SqlConnection rolls back any transaction still pending on it, and close errors
        /// are ignored here.
        /// </summary>
        public void Close()
        {
            try
            {
                _persistConn.Close();
            }
            catch
            {
                // ignored
            }
        }

        public int Execute(string sql, object data = null)
        {
            // After BeginTransaction, commands are enlisted in that transaction while it is still
            // active; once it is committed or rolled back its connection is cleared and commands run without it.
            if (_transaction != null && _transaction.Connection != null)
            {
                return _persistConn.Execute(sql, data, _transaction);
            }
            else
            {
                return _persistConn.Execute(sql, data);
            }
        }

        /// <summary>
        /// A separate connection is used, so the check leaves the repository's own connections as
        /// they were. It throws if the server can't be reached.
        /// </summary>
        public void TestServerConnection()
        {
            var server = new SqlConnection(_configuration.Data.DefaultConnectionString);
            server.Open();
            server.Close();
        }

        public void Open()
        {
            _persistConn.Open();
        }

        /// <summary>
        /// Dapper buffers rows by default, so the full result is read before the connection closes
        /// again.
        /// </summary>
        public IEnumerable<T> Query<T>(string sql)
        {
            return _queryConn.Query<T>(sql);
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
