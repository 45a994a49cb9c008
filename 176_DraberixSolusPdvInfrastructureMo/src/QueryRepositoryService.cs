/*
 * Reads objects of type T from Akavache's per-user cache, blocking on each asynchronous call to
 * return synchronous results.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Akavache;
using Draberix.Solus.Pdv.Core.Infrastructure;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
	public class QueryRepositoryService<T> : IQueryRepository<T>
    {
        public IQueryable<T> Queryable()
        {
       // All stored T objects load into memory first, so queries then run in memory.
       return            BlobCache.UserAccount.GetAllObjects<T>().GetAwaiter().GetResult().AsQueryable();
        }

        public T GetOne(string key)
        {
            return BlobCache.UserAccount.GetObject<T>(key).GetAwaiter().GetResult();
        }

        public IEnumerable<string> GetAllKeys()
        {
            // Keys are not filtered by type T.
            return BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync().GetAwaiter().GetResult();
        }
    }
}
