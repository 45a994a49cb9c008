/*
 * Reads T objects and keys from Akavache's per-user cache, blocking on each observable to return
 * results synchronously.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Akavache;
using Draberix.OrderCheck.Core.Infrastructure;

namespace Draberix.OrderCheck.Infrastructure.Services
{
    public class QueryRepositoryService<T> : IQueryRepository<T>
    {
        public T GetOne(string key)
        {
            var cache = BlobCache.UserAccount;
            // Blocks until the observable completes, yielding its last value.
            var one = cache.GetObject<T>(key).GetAwaiter().GetResult();
            return one;
        }

        public IEnumerable<string> GetAllKeys()
        {
            var cache = BlobCache.UserAccount;
            // Takes the first emitted key list, or null if none arrives.
            var keys = cache.GetAllKeys().FirstOrDefaultAsync().GetAwaiter().GetResult();
            return keys;
        }

        IQueryable<T> IQueryRepository<T>.Queryable()
        {
            var cache = BlobCache.UserAccount;
            var datas = cache.GetAllObjects<T>().GetAwaiter().GetResult();
            // Queries run in memory over the loaded objects.
            return datas.AsQueryable();
        }
    }
}
