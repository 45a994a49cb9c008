// Stands in for Akavache: BlobCache.UserAccount/LocalMachine kept as JSON in a file under LocalApplicationData\<ApplicationName>, one cache per name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using Newtonsoft.Json;

namespace Akavache
{
    public interface IBlobCache : IDisposable
    {
        IObservable<Unit> Insert(string key, byte[] data, DateTimeOffset? absoluteExpiration = null);
        IObservable<byte[]> Get(string key);
        IObservable<IEnumerable<string>> GetAllKeys();
        IObservable<Unit> Invalidate(string key);
        IObservable<Unit> InvalidateAll();
        IObservable<Unit> Flush();
    }

    public static class BlobCache
    {
        private static readonly Dictionary<string, FileBlobCache> _caches = new Dictionary<string, FileBlobCache>();

        /// <summary>Names the folder of the caches; each name keeps its own caches, so setting a name again changes nothing.</summary>
        public static string ApplicationName { get; set; } = "Akavache";

        public static IBlobCache UserAccount => Cache("userAccount");

        public static IBlobCache LocalMachine => Cache("localMachine");

        public static void EnsureInitialized()
        {
        }

        private static IBlobCache Cache(string name)
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ApplicationName, "BlobCache");
            var path = Path.Combine(folder, name + ".json");
            lock (_caches)
            {
                if (!_caches.TryGetValue(path, out var cache))
                {
                    Directory.CreateDirectory(folder);
                    _caches[path] = cache = new FileBlobCache(path);
                }
                return cache;
            }
        }
    }

    /// <summary>
    /// Key/value store kept in one JSON file (and the inserted types beside it). Each call reads the file afresh
    /// under a lock across threads and processes and writes it back whole when it changes, as the other process
    /// using the cache (the till and pdv.arq, each with the user's cache) may have changed it since.
    /// </summary>
    public class FileBlobCache : IBlobCache
    {
        private readonly object _gate = new object();
        private readonly string _path;

        public FileBlobCache(string path)
        {
            _path = path;
        }

        internal void SetType(string key, string typeName)
        {
            Use((data, types) => types[key] = typeName, true);
        }

        internal IEnumerable<string> KeysOfType(string typeName)
        {
            return Use((data, types) => types.Where(n => n.Value == typeName && data.ContainsKey(n.Key)).Select(n => n.Key).ToList(), false);
        }

        public IObservable<Unit> Insert(string key, byte[] data, DateTimeOffset? absoluteExpiration = null)
        {
            Use((all, types) => all[key] = data, true);
            return Observable.Return(Unit.Default);
        }

        public IObservable<byte[]> Get(string key)
        {
            var value = Use((data, types) => data.TryGetValue(key, out var found) ? found : null, false);
            return value != null
                ? Observable.Return(value)
                : Observable.Throw<byte[]>(new KeyNotFoundException("The given key '" + key + "' was not present in the cache."));
        }

        public IObservable<IEnumerable<string>> GetAllKeys()
        {
            return Observable.Return(Use((data, types) => data.Keys.ToList().AsEnumerable(), false));
        }

        public IObservable<Unit> Invalidate(string key)
        {
            Use((data, types) => data.Remove(key) | types.Remove(key), true);
            return Observable.Return(Unit.Default);
        }

        public IObservable<Unit> InvalidateAll()
        {
            Use((data, types) => { data.Clear(); types.Clear(); return true; }, true);
            return Observable.Return(Unit.Default);
        }

        public IObservable<Unit> Flush()
        {
            return Observable.Return(Unit.Default);
        }

        public void Dispose()
        {
        }

        private T Use<T>(Func<Dictionary<string, byte[]>, Dictionary<string, string>, T> action, bool save)
        {
            lock (_gate)
            using (Lock())
            {
                var data = Read<Dictionary<string, byte[]>>(_path);
                var types = Read<Dictionary<string, string>>(_path + ".types");
                var result = action(data, types);
                if (save)
                {
                    Write(_path, data);
                    Write(_path + ".types", types);
                }
                return result;
            }
        }

        /// <summary>
        /// The lock file beside the cache, locked for the whole read-modify-write, so another process using
        /// the cache waits for it (a region lock: Mono keeps FileShare.None to one process).
        /// </summary>
        private FileStream Lock()
        {
            var stream = new FileStream(_path + ".lock", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            while (true)
            {
                try { stream.Lock(0, 1); return stream; }
                catch (IOException) { Thread.Sleep(10); }
            }
        }

        private static T Read<T>(string path) where T : new()
        {
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) ?? new T() : new T();
        }

        /// <summary>Written beside and moved in place, so a reader never sees a file half written.</summary>
        private static void Write(string path, object value)
        {
            var temp = path + "." + Guid.NewGuid().ToString("N");
            File.WriteAllText(temp, JsonConvert.SerializeObject(value));
            if (File.Exists(path)) File.Replace(temp, path, null);
            else File.Move(temp, path);
        }
    }

    /// <summary>Typed objects over IBlobCache, stored as JSON; GetAllObjects finds them by the type they were inserted with.</summary>
    public static partial class JsonSerializationMixin
    {
        public static IObservable<Unit> InsertObject<T>(this IBlobCache blobCache, string key, T value, DateTimeOffset? absoluteExpiration = null)
        {
            var data = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
            var result = blobCache.Insert(key, data, absoluteExpiration);
            (blobCache as FileBlobCache)?.SetType(key, typeof(T).FullName);
            return result;
        }

        public static IObservable<T> GetObject<T>(this IBlobCache blobCache, string key)
        {
            return blobCache.Get(key).Select(data => JsonConvert.DeserializeObject<T>(System.Text.Encoding.UTF8.GetString(data)));
        }

        public static IObservable<IEnumerable<T>> GetAllObjects<T>(this IBlobCache blobCache)
        {
            var keys = (blobCache as FileBlobCache)?.KeysOfType(typeof(T).FullName) ?? Enumerable.Empty<string>();
            return Observable.Return(keys.Select(k => blobCache.GetObject<T>(k).Wait()).ToList().AsEnumerable());
        }

        public static IObservable<Unit> InvalidateObject<T>(this IBlobCache blobCache, string key)
        {
            return blobCache.Invalidate(key);
        }
    }
}
