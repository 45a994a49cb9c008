/*
 * Exposes the four text ciphers as string extension methods, each passing its text and key
 * unchanged to the matching static method in Crypto. Crypto picks the algorithm, derives key bytes
 * from the key text and supplies the IV. Encrypt methods return Base64 text, and each Decrypt
 * method reverses only the Encrypt method of the same algorithm under the same key. A two-argument
 * call such as text.EncryptRinjdael(key) binds to the derived-key methods here. Adding a third IV
 * argument binds instead to the raw-key overloads declared as extensions in Crypto, and their
 * outputs are not interchangeable.
 */
using Draberix.Framework.Security.Cryptography;

namespace Draberix.Framework.Security
{
    /// <summary>
    /// The cryptography extended method
    /// </summary>
    public static class CryptoExtensions
    {
        /// <summary>
        /// Encrypt with rinjdael
        /// </summary>
        /// <param name="plainText">the text content wiil be encrypted by rinjdael</param>
        /// <param name="key">the password text used to encrypt the plainText</param>
        /// <returns>rinjdael encrypted text</returns>
        public static string EncryptRinjdael(this string plainText, string key)
        {
            // The result is Base64, so it can be stored as an ordinary string and later passed
            // back to DecryptRinjdael with the same key.
            return Crypto.EncryptRinjdael(plainText, key);
        }

        /// <summary>
        /// Decrypt with rinjdael
        /// </summary>
        /// <param name="cryptoText">the string content text wiil be decrypted by Rinjdael</param>
        /// <param name="key">the password text used to decrypt the cryptoText</param>
        /// <returns>decrypted text</returns>
        public static string DecryptRinjdael(this string cryptoText, string key)
        {
            // Invalid Base64 throws inside Crypto.Decrypt, and an empty string comes back as an
            // empty string without the cipher being run.
            return Crypto.DecryptRinjdael(cryptoText, key);
        }

        /// <summary>
        /// Encrypt with RC2
        /// </summary>
        /// <param name="plainText">the text content wiil be encrypted by RC2</param>
        /// <param name="key">the password text used to encrypt the plainText</param>
        /// <returns>RC2 encrypted text</returns>
        public static string EncryptRC2(this string plainText, string key)
        {
            // RC2 works on 8-byte blocks, so the output is a whole number of 8-byte blocks before
            // Base64 encoding.
            return Crypto.EncryptRC2(plainText, key);
        }

        /// <summary>
        /// Decrypt with RC2
        /// </summary>
        /// <param name="cryptoText">the string content text wiil be decrypted by RC2</param>
        /// <param name="key">the password text used to decrypt the cryptoText</param>
        /// <returns>decrypted text</returns>
        public static string DecryptRC2(this string cryptoText, string key)
        {
            // Key text is cut or padded the same way on both sides, so an equal key string
            // reproduces equal key bytes.
            return Crypto.DecryptRC2(cryptoText, key);
        }

        /// <summary>
        /// Encrypt with DES
        /// </summary>
        /// <param name="plainText">the text content wiil be encrypted by DES</param>
        /// <param name="key">the password text used to encrypt the plainText</param>
        /// <returns>DES encrypted text</returns>
        public static string EncryptDES(this string plainText, string key)
        {
            // Example: 5 bytes of UTF-8 text become one 8-byte DES block, which is 12 Base64
            // characters.
            return Crypto.EncryptDES(plainText, key);
        }

        /// <summary>
        /// Decrypt with DES
        /// </summary>
        /// <param name="cryptoText">the string content text wiil be decrypted by DES</param>
        /// <param name="key">the password text used to decrypt the cryptoText</param>
        /// <returns>decrypted text</returns>
        public static string DecryptDES(this string cryptoText, string key)
        {
            // The decrypted bytes are read back as UTF-8, matching the encoding used when
            // encrypting.
            return Crypto.DecryptDES(cryptoText, key);
        }

        /// <summary>
        /// Decrypt with TripleDES
        /// </summary>
        /// <param name="cryptoText">the string content text wiil be decrypted by TripleDES</param>
        /// <param name="key">the password text used to decrypt the cryptoText</param>
        /// <returns>decrypted text</returns>
        public static string DecryptTripleDES(this string cryptoText, string key)
        {
            // Only output of EncryptTripleDES decrypts here. Bytes from EncryptObject share the
            // key and IV but use zero padding and hold serialized data.
            return Crypto.DecryptTripleDES(cryptoText, key);
        }

        /// <summary>
        /// Encrypt with TripleDES
        /// </summary>
        /// <param name="plainText">the text content wiil be encrypted by TripleDES</param>
        /// <param name="key">the password text used to encrypt the plainText</param>
        /// <returns>TripleDES encrypted text</returns>
        public static string EncryptTripleDES(this string plainText, string key)
        {
            // Key text is fitted to the TripleDES key-size range before key bytes are derived, as
            // for the other algorithms.
            return Crypto.EncryptTripleDES(plainText, key);
        }
    }
}
