// Stands in for Akavache: BlobCache.UserAccount/LocalMachine kept as JSON in a file under LocalApplicationData\<ApplicationName>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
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
        private static string _applicationName = "Akavache";
        private static IBlobCache _userAccount;
        private static IBlobCache _localMachine;

        public static string ApplicationName
        {
            get => _applicationName;
            set { _applicationName = value; _userAccount = null; _localMachine = null; }
        }

        public static IBlobCache UserAccount => _userAccount ?? (_userAccount = new FileBlobCache("userAccount"));

        public static IBlobCache LocalMachine => _localMachine ?? (_localMachine = new FileBlobCache("localMachine"));

        public static void EnsureInitialized()
        {
        }
    }

    /// <summary>Key/value store kept whole in one JSON file, written at each change.</summary>
    public class FileBlobCache : IBlobCache
    {
        private readonly object _gate = new object();
        private readonly string _path;
        private readonly Dictionary<string, byte[]> _data;
        private readonly Dictionary<string, string> _types;

        public FileBlobCache(string name)
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), BlobCache.ApplicationName, "BlobCache");
            Directory.CreateDirectory(folder);
            _path = Path.Combine(folder, name + ".json");
            _data = File.Exists(_path)
                ? JsonConvert.DeserializeObject<Dictionary<string, byte[]>>(File.ReadAllText(_path)) ?? new Dictionary<string, byte[]>()
                : new Dictionary<string, byte[]>();
            _types = File.Exists(_path + ".types")
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_path + ".types")) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
        }

        internal void SetType(string key, string typeName)
        {
            lock (_gate) { _types[key] = typeName; Save(); }
        }

        internal IEnumerable<string> KeysOfType(string typeName)
        {
            lock (_gate) { return _types.Where(n => n.Value == typeName && _data.ContainsKey(n.Key)).Select(n => n.Key).ToList(); }
        }

        public IObservable<Unit> Insert(string key, byte[] data, DateTimeOffset? absoluteExpiration = null)
        {
            lock (_gate) { _data[key] = data; Save(); }
            return Observable.Return(Unit.Default);
        }

        public IObservable<byte[]> Get(string key)
        {
            lock (_gate)
            {
                return _data.TryGetValue(key, out var value)
                    ? Observable.Return(value)
                    : Observable.Throw<byte[]>(new KeyNotFoundException("The given key '" + key + "' was not present in the cache."));
            }
        }

        public IObservable<IEnumerable<string>> GetAllKeys()
        {
            lock (_gate) { return Observable.Return(_data.Keys.ToList().AsEnumerable()); }
        }

        public IObservable<Unit> Invalidate(string key)
        {
            lock (_gate) { _data.Remove(key); _types.Remove(key); Save(); }
            return Observable.Return(Unit.Default);
        }

        public IObservable<Unit> InvalidateAll()
        {
            lock (_gate) { _data.Clear(); _types.Clear(); Save(); }
            return Observable.Return(Unit.Default);
        }

        public IObservable<Unit> Flush()
        {
            lock (_gate) { Save(); }
            return Observable.Return(Unit.Default);
        }

        public void Dispose()
        {
        }

        private void Save()
        {
            File.WriteAllText(_path, JsonConvert.SerializeObject(_data));
            File.WriteAllText(_path + ".types", JsonConvert.SerializeObject(_types));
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
