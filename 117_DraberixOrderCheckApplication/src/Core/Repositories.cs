using System.Collections.Generic;
using System.Linq;

namespace Draberix.OrderCheck.Core.Infrastructure
{
    /// <summary>Reads the documents of one type kept in the local store.</summary>
    public interface IQueryRepository<T>
    {
        IQueryable<T> Queryable();
        T GetOne(string key);
        IEnumerable<string> GetAllKeys();
    }

    /// <summary>Writes the documents of one type to the local store under the key the caller gives.</summary>
    public interface IPersistRepository<T>
    {
        void Save(T document, string key);
        void Delete(string key);
    }
}
