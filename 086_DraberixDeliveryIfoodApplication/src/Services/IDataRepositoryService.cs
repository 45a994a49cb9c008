/*
 * Raw SQL access contract: typed queries, Execute with an optional data object returning an int,
 * plus explicit open, close and connection test.
 */
using System.Collections.Generic;

namespace Draberix.Delivery.Ifood.Application.Services
{
    public interface IDataRepositoryService
    {
        IEnumerable<T> Query<T>(string sql);
        T QueryFirst<T>(string sql);
        T QueryFirstOrDefault<T>(string sql);
        void Open();
        void Close();
        int Execute(string sql, object data = null);
        void TestServerConnection();
    }
}
