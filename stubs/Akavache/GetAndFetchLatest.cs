// Stands in for Akavache's GetAndFetchLatest: the cached object first (when there is one), then the
// fetched one, which is stored under the same key. The stand-in keeps no insertion times, so an
// entry counts as old and the fetch predicate decides.
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Akavache
{
    public static partial class JsonSerializationMixin
    {
        public static IObservable<T> GetAndFetchLatest<T>(this IBlobCache blobCache, string key, Func<Task<T>> fetchFunc, Func<DateTimeOffset, bool> fetchPredicate = null, DateTimeOffset? absoluteExpiration = null, bool shouldInvalidateOnError = false, Func<T, bool> cacheValidationPredicate = null)
        {
            var cached = blobCache.GetObject<T>(key).Catch(Observable.Empty<T>());
            var fetched = Observable.Defer(() => fetchPredicate == null || fetchPredicate(DateTimeOffset.MinValue) ? Observable.FromAsync(fetchFunc) : Observable.Empty<T>())
                .SelectMany(value => cacheValidationPredicate == null || cacheValidationPredicate(value)
                    ? blobCache.InsertObject(key, value, absoluteExpiration).Select(_ => value)
                    : Observable.Return(value));
            return cached.Concat(fetched).Replay().RefCount();
        }
    }
}
