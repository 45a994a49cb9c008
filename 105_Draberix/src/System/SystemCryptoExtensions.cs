/*
 * Puts encryption helpers in the System namespace, so any file importing System can call them on
 * strings and objects without a Draberix using. Each forwards unchanged to Crypto. Text goes
 * through the chosen algorithm and comes back Base64, while objects are serialized and encrypted
 * with TripleDES into raw bytes.
 */
using Draberix.Framework.Security;
using Draberix.Framework.Security.Cryptography;

namespace System
{
    /// <summary>
    /// System Crypto Extensions method
    /// </summary>
    public static class SystemCryptoExtensions
    {
        /// <summary>
        /// Encrypt value
        /// </summary>
        /// <param name="plainText">string value to be encrypted</param>
        /// <param name="key">key for encryption</param>
        /// <param name="provider">CryptoServiceAlgorithm provider</param>
        /// <returns>encrypted string</returns>
        public static string Encrypt(this string plainText, string key, CryptoServiceAlgorithm provider)
        {
            // The provider picks the cipher, and the same value must be passed to Decrypt to read
            // the result back.
            return Crypto.Encrypt(plainText, key, provider);
        }

        /// <summary>
        /// Decrypt value
        /// </summary>
        /// <param name="cryptoText">string value to be decrypted</param>
        /// <param name="key">key for decryption</param>
        /// <param name="provider">CryptoServiceAlgorithm value</param>
        /// <returns>decrypted string</returns>
        public static string Decrypt(this string cryptoText, string key, CryptoServiceAlgorithm provider)
        {
            // Expects Base64 from Encrypt, and an empty string yields an empty string.
            return Crypto.Decrypt(cryptoText, key, provider);
        }

        /// <summary>
        /// Encrypt obect
        /// </summary>
        /// <param name="originalObject">the original object will be encrypted</param>
        /// <param name="key">the encryption key</param>
        /// <returns>array of byte value of encrypted object</returns>
        public static byte[] EncryptObject(this object originalObject, string key)
        {
            // Returns raw bytes, not Base64, and only DecryptObject with the same key reads them.
            return Crypto.EncryptObject(originalObject, key);
        }

        /// <summary>
        /// Decrypt object
        /// </summary>
        /// <param name="cryptoObject">the array of byte crypto object</param>
        /// <param name="key">the key for decryption</param>
        /// <returns>the decrypted object</returns>
        public static object DecryptObject(this byte[] cryptoObject, string key)
        {
            // The result is typed as object, so callers cast it to the type that was encrypted.
            return Crypto.DecryptObject(cryptoObject, key);
        }
    }
}
