// Stands in for Akavache's GetAndFetchLatest: the cached copy first (when there is one), then the fetched value, which is stored.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Akavache
{
    public static partial class JsonSerializationMixin
    {
        public static IObservable<T> GetAndFetchLatest<T>(this IBlobCache blobCache, string key, Func<Task<T>> fetchFunc,
            Func<DateTimeOffset, bool> fetchPredicate = null, DateTimeOffset? absoluteExpiration = null)
        {
            return Observable.Create<T>(async observer =>
            {
                var keys = await blobCache.GetAllKeys().FirstOrDefaultAsync();
                var cached = keys != null && keys.Contains(key);
                if (cached)
                    observer.OnNext(await blobCache.GetObject<T>(key).FirstOrDefaultAsync());

                if (!cached || fetchPredicate == null || fetchPredicate(DateTimeOffset.MinValue))
                {
                    try
                    {
                        var value = await fetchFunc();
                        await blobCache.InsertObject(key, value, absoluteExpiration).FirstOrDefaultAsync();
                        observer.OnNext(value);
                    }
                    catch (Exception ex)
                    {
                        observer.OnError(ex);
                        return;
                    }
                }
                observer.OnCompleted();
            });
        }
    }
}
