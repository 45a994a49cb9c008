/*
 * Adds string extension methods that forward to Hash for each supported digest, with the text
 * encoded as UTF-8 before hashing. MD5 comes back as 32 uppercase hex characters, while the SHA
 * variants come back Base64-encoded, so results of different algorithms differ in both length and
 * alphabet.
 */
using Draberix.Framework.Security.Hashing;

namespace Draberix.Framework.Security
{
    /// <summary>
    /// Hash Extensions
    /// </summary>
    public static class HashExtensions
    {
        /// <summary>
        /// Change input string into hash string in MD5
        /// </summary>
        /// <param name="value">string need to be encrypted</param>
        /// <returns>hash string in MD5 value</returns>
        public static string ToHashMD5(this string value)
        {
            // A null value throws from the UTF-8 encoding step inside Hash.
            return Hash.ToHashMD5(value);
        }

        /// <summary>
        /// Change input string into SHA1 hash string
        /// </summary>
        /// <param name="value">string need to be encrypted</param>
        /// <returns>hash string in SHA1 value</returns>
        public static string ToHashSHA1(this string value)
        {
            // SHA-1's 20-byte digest gives 28 Base64 characters.
            return Hash.ToHashSHA1(value);
        }

        /// <summary>
        /// Change input string into SHA256 hash string
        /// </summary>
        /// <param name="value">string need to be encrypted</param>
        /// <returns>hash string in SHA265 value</returns>
        public static string ToHashSHA256(this string value)
        {
            // A 32-byte digest gives 44 Base64 characters.
            return Hash.ToHashSHA256(value);
        }

        /// <summary>
        /// Change input string into SHA384 hash string
        /// </summary>
        /// <param name="value">string need to be encrypted</param>
        /// <returns>hash string in SHA384 value</returns>
        public static string ToHashSHA384(this string value)
        {
            // A 48-byte digest gives 64 Base64 characters.
            return Hash.ToHashSHA384(value);
        }

        /// <summary>
        /// Change input string into SHA512 hash string
        /// </summary>
        /// <param name="value">string need to be encrypted</param>
        /// <returns>hash string in SHA512 value</returns>
        public static string ToHashSHA512(this string value)
        {
            // A 64-byte digest gives 88 Base64 characters.
            return Hash.ToHashSHA512(value);
        }
    }
}
