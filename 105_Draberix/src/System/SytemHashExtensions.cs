/*
 * Exposes Hash's two ToHash overloads as string extensions in the System namespace. Passing a
 * HashAlgorithm instance always yields Base64, even for MD5, whereas HashServiceAlgorithm.MD5
 * yields uppercase hex.
 */
using Draberix.Framework.Security;
using Draberix.Framework.Security.Hashing;
using System.Security.Cryptography;

namespace System
{
    /// <summary>
    /// Hash Extensions
    /// </summary>
    public static class SytemHashExtensions
    {
        /// <summary>
        /// Change input string value into hash based on the HashAlgorithm value
        /// </summary>
        /// <param name="input">string value to be hashed</param>
        /// <param name="hashAlgorithm">the hash algorithm to use</param>
        /// <returns>hash string result</returns>
        public static string ToHash(this string input, HashAlgorithm hashAlgorithm)
        {
            // The caller keeps hashAlgorithm and may reuse it for further inputs.
            return Hash.ToHash(input, hashAlgorithm);
        }

        /// <summary>
        /// Hash value
        /// </summary>
        /// <param name="input">string value to be hashed</param>
        /// <param name="provider">hash provider type</param>
        /// <returns>hash string</returns>
        public static string ToHash(this string input, HashServiceAlgorithm provider)
        {
            // Provider values outside the enum's members return an empty string.
            return Hash.ToHash(input, provider);
        }
    }
}
