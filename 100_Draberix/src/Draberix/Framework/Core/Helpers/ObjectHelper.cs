/*
 * Object utilities: BinaryFormatter round trips to bytes, reflection-based property copying, and
 * null-tolerant type and string comparisons.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Core.Helpers
{
    [DraberixTestClass]
    public class ObjectHelper
    {
        [DraberixTestMethod]
        public static byte[] ToBytes(object value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // Serialize throws SerializationException when the object graph holds a type not
                // marked serializable.
                new BinaryFormatter().Serialize(stream, value);
                return stream.ToArray();
            }
        }

        [DraberixTestMethod]
        public static object ToObject(byte[] value)
        {
            using (MemoryStream stream = new MemoryStream(value))
            {
                // Bytes from ToBytes come back as a new object graph that the caller must cast.
                return new BinaryFormatter().Deserialize(stream);
            }
        }

        [DraberixTestMethod]
        public static bool IsNull(object self)
        {
            return self == null;
        }

        /// <summary>
        /// Copies every readable public property of from into the writable property of the same
        /// name and type on target.
        /// </summary>
        [DraberixTestMethod]
        public static void CopyInstance(object from, object target)
        {
            // Properties come from the runtime type of from; a null from or target throws
            // NullReferenceException.
            foreach (PropertyInfo source in from.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                PropertyInfo dest = target.GetType().GetProperty(source.Name, BindingFlags.Public | BindingFlags.Instance);
                // Indexers are skipped, and the destination type only needs to accept the source
                // type, so a string property can fill an object property but not the reverse.
                if (dest != null && dest.CanWrite && source.CanRead && source.GetIndexParameters().Length == 0 &&
                    dest.PropertyType.IsAssignableFrom(source.PropertyType))
                    dest.SetValue(target, source.GetValue(from, null), null);
            }
        }

        [DraberixTestMethod]
        public static Type GetDeclaredType(object obj)
        {
            return obj == null ? null : obj.GetType();
        }

        [DraberixTestMethod]
        public static bool OrdinalEquals(object self, object stringToCompare)
        {
            // Both sides become strings first, so null equals the empty string and 5 equals "5";
            // case counts.
            return string.Equals(Convert.ToString(self) ?? string.Empty, Convert.ToString(stringToCompare) ?? string.Empty, StringComparison.Ordinal);
        }
    }
}
