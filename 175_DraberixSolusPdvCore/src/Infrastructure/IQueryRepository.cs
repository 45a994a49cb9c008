/*
 * Read side of storage keyed by strings: a LINQ-queryable source, a single lookup by key, and an
 * enumeration of all keys.
 */
using System.Linq;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Core.Infrastructure
{
    public interface IQueryRepository<T>
    {
        IQueryable<T> Queryable();
        T GetOne(string key);
        IEnumerable<string> GetAllKeys();
    }
}
