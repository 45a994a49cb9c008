/*
 * Database access contract covering SQL queries, an execute call that takes a data object,
 * explicit open/close and transaction calls, and a connection test.
 */
using System.Collections.Generic;

namespace Draberix.Kds.Application.Services
{
    public interface IDataRepositoryService
    {
        IEnumerable<T> Query<T>(string sql);
        T QueryFirst<T>(string sql);
        T QueryFirstOrDefault<T>(string sql);
        void BeginTransaction();
        void Commit();
        void Rollback();
        void Open();
        void Close();
        int Execute(string sql, object data);
        bool TestServerConnection();
    }
}
