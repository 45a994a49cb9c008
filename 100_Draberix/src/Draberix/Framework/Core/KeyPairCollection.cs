/*
 * Keeps key/value pairs in an ordered list, so every lookup by key is a linear scan. Add accepts
 * duplicate keys; a key lookup then returns the first match, or null when no key matches. Contains
 * and Remove compare pair instances by reference, because KeyPair does not override Equals.
 */
namespace Draberix.Framework.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class KeyPairCollection<T, V> : ICollection<KeyPair<T, V>>
    {
        private List<KeyPair<T, V>> source = null;

        /// <summary>
        /// The setter ignores the indexer's key. It finds the pair by value.Key and copies only
        /// value.Value onto the stored pair.
        /// </summary>
        public KeyPair<T, V> this[T key]
        {
            get
            {
                return GetKeyPair(key);
            }
            set
            {
                SetKeyPair(value);
            }
        }

        /// <summary>
        /// When T is int, a call like c[5] binds to this position indexer, because C# prefers the
        /// overload whose parameter is not a type parameter. Like the key indexer, the setter
        /// ignores its argument and matches by value.Key.
        /// </summary>
        public KeyPair<T, V> this[int index]
        {
            get
            {
                return GetKeyPair(index);
            }
            set
            {
                SetKeyPair(value);
            }
        }

        public KeyPair<T, V> GetKeyPair(T key)
        {
            return source.FirstOrDefault(p => p.Key.Equals(key));
        }

        public KeyPair<T, V> GetKeyPair(int index)
        {
            return source[index];
        }

        public void SetKeyPair(KeyPair<T, V> value)
        {
            var key = GetKeyPair(value.Key);
            key.Value = value.Value;
        }

        public KeyPairCollection()
        {
            this.source = new List<KeyPair<T,V>>();
        }

        public void Add(KeyPair<T, V> item)
        {
            this.source.Add(item);
        }

        public void Clear()
        {
            this.source.Clear();
        }

        public bool Contains(KeyPair<T, V> item)
        {
            return this.source.Contains(item);
        }

        public void CopyTo(KeyPair<T, V>[] array, int arrayIndex)
        {
            this.source.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return this.source.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(KeyPair<T, V> item)
        {
            return this.source.Remove(item);
        }

        public IEnumerator<KeyPair<T, V>> GetEnumerator()
        {
            return this.source.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.source.GetEnumerator();
        }
    }
}
