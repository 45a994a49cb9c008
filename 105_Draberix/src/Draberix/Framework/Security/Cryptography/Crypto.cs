/*
 * Implements symmetric text and object encryption on top of the .NET SymmetricAlgorithm classes.
 * Encrypt and Decrypt build the cipher through GetSymmetricAlgorithm and turn key text into key
 * bytes through GetSymmetricKey. They take a fixed per-algorithm IV from GetSymmetricIV and run
 * CBC through a CryptoStream, with UTF-8 text on one side and Base64 on the other. The named
 * EncryptX and DecryptX methods only fix the algorithm for those two. EncryptObject and
 * DecryptObject repeat the key and IV steps for TripleDES with zero padding and binary
 * serialization. The three-argument Rijndael overloads skip derivation and use the UTF-8 bytes of
 * the key and IV strings directly.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Draberix.Framework.Security.Cryptography
{
    public static class Crypto
    {
        /// <summary>
        /// Get iv array of byte in the provider
        /// </summary>
        /// <param name="provider">the provider value</param>
        /// <returns>iv in array of byte</returns>
        private static byte[] GetSymmetricIV(CryptoServiceAlgorithm provider)
        {
            // Encrypt and Decrypt both take their IV from here, so ciphertext decrypts only while
            // this returns the same bytes for that algorithm. Changing them makes existing
            // ciphertext unreadable.
            switch (provider)
            {
                case CryptoServiceAlgorithm.Rinjdael:
                    // The Rijndael cipher here keeps its default 128-bit block, so its IV must be
                    // 16 bytes. An IV of any other length is rejected when it is assigned to the
                    // cipher.
                    return new byte[] { 0x0F, 0x6F, 0x13, 0x2E, 0x35, 0xC2, 0xCD, 0xF9, 0x05, 0x46, 0x9C, 0xEA, 0xA8, 0x4B, 0x73, 0xCC };

                // RC2, DES and TripleDES all use 8-byte blocks and share this 8-byte IV.
                default:
                    return new byte[] { 0x0F, 0x6F, 0x13, 0x2E, 0x35, 0xC2, 0xCD, 0xF9 };
            }
        }

        /// <summary>
        /// Get hashed password
        /// </summary>
        /// <param name="key">the password text need to be hashed</param>
        /// <param name="provider">the type of provider</param>
        /// <returns>hashed password in array of byte</returns>
        private static byte[] GetSymmetricKey(string key, CryptoServiceAlgorithm provider)
        {
            try
            {
                string saltValue = string.Empty;
                // This instance is built only to read the algorithm's legal key sizes. It never
                // receives the key; the caller builds its own instance.
                SymmetricAlgorithm symmetricAlgorithm = GetSymmetricAlgorithm(provider);

                //// LegalKeySizes func:
                //// Gets the key sizes, in bits, that are supported by the symmetric encryption algorithm.
                //// return an array of type System.Security.Cryptography.KeySizes containing information about the allowed key sizes for this algorithm.
                if (symmetricAlgorithm.LegalKeySizes.Length > 0)
                {
                    //// Key size is in bits. Password is converted to bytes, 
                    //// need to convert bytes to bits by mutiplying by 8.
                    int keySize = key.Length * 8;

                    //// Min and max valid key sizes for the algorithm.
                    int minSize = symmetricAlgorithm.LegalKeySizes[0].MinSize;
                    int maxSize = symmetricAlgorithm.LegalKeySizes[0].MaxSize;

                    //// Size between two valid key sizes:
                    //// System.Security.Cryptography.SymmetricAlgorithm.LegalKeySizes[].
                    int skipSize = symmetricAlgorithm.LegalKeySizes[0].SkipSize;

                    // Only the first KeySizes range is consulted. Example: a 40-character key is
                    // 320 bits, so with a 256-bit maximum it is cut to its first 32 characters.
                    // Keys between the minimum and maximum pass through unchanged.
                    if (keySize > maxSize)
                    {
                        //// If key size is greater than maximum supported 
                        //// then just cut and return hashed key sizes.
                        key = key.Substring(0, maxSize / 8);
                    }
                    else if (keySize < minSize)
                    {
                        //// If key size is smaller than minimum supported then pad out with stars or filler.
                        int validSize = (keySize <= minSize) ? minSize : (keySize - (keySize % skipSize) + skipSize);

                        // Example: a 6-character key is 48 bits. With a 128-bit minimum, validSize
                        // comes out as 128, so the key is padded with '*' to 16 characters.
                        if (keySize < validSize)
                        {
                            key = key.PadRight(validSize / 8, '*');
                        }
                    }
                }

                // PasswordDeriveBytes turns the adjusted key text into key bytes
                // deterministically, so the same key string always yields the same key bytes.
                PasswordDeriveBytes hashPassword = new PasswordDeriveBytes(key, Encoding.ASCII.GetBytes(saltValue));

                // One byte is requested per key character, so a 16-character key gives 16 bytes, a
                // 128-bit key. That length must be one the algorithm accepts, or assigning Key in
                // the caller throws.
                return hashPassword.GetBytes(key.Length);
            }
            catch
            {
                // Rethrowing with a bare throw keeps the original exception and its stack trace
                // for the caller.
                throw;
            }
        }

        /// <summary>
        /// Get the object to use for cryptography service based on input
        /// </summary>
        /// <param name="provider">CryptoServiceAlgorithm value</param>
        /// <returns>SymmetricAlgorithm value</returns>
        public static SymmetricAlgorithm GetSymmetricAlgorithm(CryptoServiceAlgorithm provider)
        {
            // Stays null for any value outside the four members, and callers then throw
            // NullReferenceException on their first member access.
            SymmetricAlgorithm symmetricAlgorithm = null;
            switch (provider)
            {
                case CryptoServiceAlgorithm.Rinjdael:
                    // Each call returns a new instance that the caller configures with Mode, Key
                    // and IV.
                    symmetricAlgorithm = new RijndaelManaged();
                    break;
                case CryptoServiceAlgorithm.RC2:
                    symmetricAlgorithm = new RC2CryptoServiceProvider();
                    break;
                case CryptoServiceAlgorithm.DES:
                    symmetricAlgorithm = new DESCryptoServiceProvider();
                    break;
                case CryptoServiceAlgorithm.TripleDES:
                    symmetricAlgorithm = new TripleDESCryptoServiceProvider();
                    break;
            }

            return symmetricAlgorithm;
        }

        /// <summary>
        /// Encrypt plain text into crypto text
        /// </summary>
        /// <param name="plainText">string content to be encrypted</param>
        /// <param name="key">string key for changes plain-text into cypher text</param>
        /// <param name="provider">CryptoServiceAlgorithm provider type</param>
        /// <returns>crypto tex / cyper text tha nhas been encrypted</returns>
        public static string Encrypt(string plainText, string key, CryptoServiceAlgorithm provider)
        {
            try
            {
                SymmetricAlgorithm symmetricAlgorithm = GetSymmetricAlgorithm(provider);
                // CBC chains each block to the one before it, starting from the IV, so decryption
                // needs the same IV as encryption.
                symmetricAlgorithm.Mode = CipherMode.CBC; // use CBC to encrypt default
                // Text is encoded as UTF-8, which is also what Decrypt's StreamReader reads by
                // default, so the round trip returns the same string. A null plainText throws
                // here.
                byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
                byte[] keyBytes = GetSymmetricKey(key, provider);
                symmetricAlgorithm.Key = keyBytes;
                symmetricAlgorithm.IV = GetSymmetricIV(provider);

                // Key and IV are assigned before this call so the transform uses them rather than
                // randomly generated values.
                ICryptoTransform encryptor = symmetricAlgorithm.CreateEncryptor();
                MemoryStream memoryStream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                // FlushFinalBlock pads and writes the last block; without it the buffer would lack
                // that block and could not be decrypted. With the default PKCS7 padding, 5 bytes
                // under DES become 8, and 16 bytes under Rijndael become 32 because a full padding
                // block is added.
                cryptoStream.FlushFinalBlock();
                byte[] cypherTextBytes = memoryStream.ToArray();

                // Base64 lets the binary result travel as a string: 8 cipher bytes become 12
                // characters, and 32 bytes become 44.
                return Convert.ToBase64String(cypherTextBytes, 0, cypherTextBytes.GetLength(0));
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Decrypt crypto text into plain text
        /// </summary>
        /// <param name="cryptoText">string content to be decrypted</param>
        /// <param name="key">key for evalating plain-text and cypher text</param>
        /// <param name="provider">CryptoServiceAlgorithm provider type</param>
        /// <returns>cypher text and plain text after decrypted</returns>
        public static string Decrypt(string cryptoText, string key, CryptoServiceAlgorithm provider)
        {
            try
            {
                SymmetricAlgorithm symmetricAlgorithm = GetSymmetricAlgorithm(provider);
                symmetricAlgorithm.Mode = CipherMode.CBC; // use CBC to decrypt default
                // Invalid Base64 throws FormatException here, before any key work.
                byte[] cypherTextBytes = Convert.FromBase64String(cryptoText);

                // An empty cryptoText decodes to zero bytes and returns an empty string without
                // building a key. Encrypt("") still yields a full padding block, which takes the
                // normal path below.
                if (cypherTextBytes.Length > 0)
                {
                    // Same derivation and IV as Encrypt, so the same key text and algorithm
                    // reproduce the encryption key.
                    byte[] keyBytes = GetSymmetricKey(key, provider);
                    symmetricAlgorithm.Key = keyBytes;
                    symmetricAlgorithm.IV = GetSymmetricIV(provider);


                    ICryptoTransform decryptor = symmetricAlgorithm.CreateDecryptor();
                    MemoryStream memoryStream = new MemoryStream(cypherTextBytes, 0, cypherTextBytes.Length);
                    // In read mode, bytes are decrypted as the reader pulls them. Padding is
                    // checked and removed at the end of the stream, where a key or algorithm that
                    // does not match can raise a CryptographicException.
                    CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);


                    StreamReader streamReader = new StreamReader(cryptoStream);
                    // StreamReader decodes the plaintext bytes as UTF-8 by default, mirroring the
                    // encoding used by Encrypt.
                    return streamReader.ReadToEnd();
                }

                return "";
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Encrypt Object
        /// </summary>
        /// <param name="originalObject">the object wil be encrypted</param>
        /// <param name="key">string key for changes plain-text into cypher text</param>
        /// <returns>array of byte</returns>
        public static byte[] EncryptObject(object originalObject, string key)
        {
            Byte[] buffer = new Byte[0];
            using (MemoryStream memoryStream = new MemoryStream())
            {
                //// Object creation.
                SymmetricAlgorithm triples = new TripleDESCryptoServiceProvider();
                CryptoServiceAlgorithm provider = CryptoServiceAlgorithm.TripleDES;
                // Zero padding fills the last 8-byte block with zero bytes instead of PKCS7
                // padding. DecryptObject sets the same mode, so on decryption no padding is
                // checked or removed.
                triples.Padding = PaddingMode.Zeros;

                //// Default setup.
                triples.Mode = CipherMode.CBC;
                // Key and IV come from the same helpers as the TripleDES text path, so one key
                // string serves both. The padding differs, though, so output here cannot be read
                // by DecryptTripleDES, nor the reverse.
                triples.Key = GetSymmetricKey(key, provider);
                triples.IV = GetSymmetricIV(provider);

                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, triples.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    //// Encrypt and serialize.
                    BinaryFormatter bf = new BinaryFormatter();
                    // The object graph is serialized straight into the encrypting stream. A type
                    // that is not serializable makes Serialize throw SerializationException.
                    bf.Serialize(cryptoStream, originalObject);

                    //// Flush the rest, close the stream.
                    cryptoStream.Close();
                    // Closing the CryptoStream first writes the final padded block into
                    // memoryStream. MemoryStream.ToArray still works after the stream is closed,
                    // which the read below depends on.
                    memoryStream.Close();
                }

                buffer = memoryStream.ToArray();
            }

            return buffer;
        }

        /// <summary>
        /// Decrypt object
        /// </summary>
        /// <param name="cryptoObject">array of byte to be decrypted</param>
        /// <param name="key">key string to decrypt the array of byte</param>
        /// <returns>the input array of byte was decrypted</returns>
        public static Object DecryptObject(Byte[] cryptoObject, string key)
        {
            Object cryptoResult = null;
            // A null cryptoObject throws at cryptoObject.Length before any decryption.
            using (MemoryStream memoryStream = new MemoryStream(cryptoObject, 0, cryptoObject.Length))
            {
                memoryStream.Seek(0, SeekOrigin.Begin);

                //// Object creation.
                SymmetricAlgorithm triples = new TripleDESCryptoServiceProvider();
                CryptoServiceAlgorithm provider = CryptoServiceAlgorithm.TripleDES;
                // Must match EncryptObject. With PKCS7 here, the decryptor would try to strip
                // padding that was never written.
                triples.Padding = PaddingMode.Zeros;
                triples.Mode = CipherMode.CBC;
                triples.Key = GetSymmetricKey(key, provider);
                triples.IV = GetSymmetricIV(provider);
                ICryptoTransform transformSymm = triples.CreateDecryptor();

                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transformSymm, CryptoStreamMode.Read))
                {
                    //// Decrypt and deserialize.
                    BinaryFormatter bf = new BinaryFormatter();
                    // Deserialize stops where the serialized graph ends, so the zero fill in the
                    // last block is left unread. Callers cast the returned object to its original
                    // type.
                    cryptoResult = bf.Deserialize(cryptoStream);

                    //// Close the cryptostream and memory stream.
                    cryptoStream.Close();
                    memoryStream.Close();
                }
            }

            return cryptoResult;
        }

        /// <summary>
        /// Encrypt with rinjdael
        /// </summary>
        /// <param name="plainText">the text content wiil be encrypted by rinjdael</param>
        /// <param name="key">the password text used to encrypt the plainText</param>
        /// <returns>rinjdael encrypted text</returns>
        public static string EncryptRinjdael(string plainText, string key)
        {
            // Rijndael path: the key text is fitted to Rijndael's legal sizes, derived into key
            // bytes and paired with the 16-byte IV.
            return Encrypt(plainText, key, CryptoServiceAlgorithm.Rinjdael);
        }

        /// <summary>
        /// Decrypt with rinjdael
        /// </summary>
        /// <param name="cryptoText">the string content text wiil be decrypted by Rinjdael</param>
        /// <param name="key">the password text used to decrypt the cryptoText</param>
        /// <returns>decrypted text</returns>
        public static string DecryptRinjdael(string cryptoText, string key)
        {
            // Reverses only the two-argument EncryptRinjdael. Output of the three-argument
            // overload needs the DecryptRinjdael that also takes an IV.
            return Decrypt(cryptoText, key, CryptoServiceAlgorithm.Rinjdael);
        }

        /// <summary>
        /// Encrypt input text using Rinjdael object
        /// </summary>
        /// <param name="text">input text/ plain text</param>
        /// <param name="secretKey">secret key text</param>
        /// <param name="iv">iv text</param>
        /// <returns>the encrypted text</returns>
        public static string EncryptRinjdael(this string text, string secretKey, string iv)
        {
            // Key and IV are the raw UTF-8 bytes of the given strings, with no length adjustment
            // or derivation. The key must encode to 16, 24 or 32 bytes and the IV to exactly 16,
            // or the assignments below throw. Example: a 16-character ASCII key gives a 128-bit
            // key.
            Byte[] secretBuffer = System.Text.Encoding.UTF8.GetBytes(secretKey);
            Byte[] ivBuffer = System.Text.Encoding.UTF8.GetBytes(iv);

            Byte[] buffer;
            // Declared as a string extension, so text.EncryptRinjdael(key, iv) binds here, while
            // the two-argument call binds to the derived-key version.
            using (var rijndael = new RijndaelManaged())
            {
                rijndael.Mode = CipherMode.CBC;
                // PKCS7 is set explicitly, and the matching decrypt sets the same mode to strip
                // it.
                rijndael.Padding = PaddingMode.PKCS7;
                rijndael.FeedbackSize = 128;
                rijndael.Key = secretBuffer;
                rijndael.IV = ivBuffer;
                // Passing Key and IV explicitly builds the transform from exactly these bytes.
                ICryptoTransform encryptor = rijndael.CreateEncryptor(rijndael.Key, rijndael.IV);

                using (var memoryStream = new MemoryStream())
                {
                    using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        // StreamWriter encodes the text as UTF-8. Disposing it closes the
                        // CryptoStream, which writes the final padded block.
                        using (var streamWriter = new StreamWriter(cryptoStream))
                        {
                            streamWriter.Write(text);
                        }
                    }

                    // ToArray runs on a memory stream that the disposed CryptoStream has already
                    // closed, which MemoryStream allows.
                    buffer = memoryStream.ToArray();
                }
            }

            return System.Convert.ToBase64String(buffer);
        }

        /// <summary>
        /// Decrypt the encrypted text using Rinjdael object
        /// </summary>
        /// <param name="encryptedValue">encrypted input value</param>
        /// <param name="secretKey">secret key</param>
        /// <param name="iv">iv</param>
        /// <returns>text result after being decrypted</returns>
        public static string DecryptRinjdael(this string encryptedValue, string secretKey, string iv)
        {
            // Needs the same key and IV strings that were given to the three-argument
            // EncryptRinjdael, and the same UTF-8 length rules apply.
            Byte[] secretBuffer = System.Text.Encoding.UTF8.GetBytes(secretKey);
            Byte[] ivBuffer = System.Text.Encoding.UTF8.GetBytes(iv);

            // Invalid Base64 throws FormatException before the cipher is built.
            Byte[] encryptedBuffer = System.Convert.FromBase64String(encryptedValue);

            string result;
            using (var rijndael = new RijndaelManaged())
            {
                rijndael.Mode = CipherMode.CBC;
                rijndael.Padding = PaddingMode.PKCS7;
                rijndael.FeedbackSize = 128;
                rijndael.Key = secretBuffer;
                rijndael.IV = ivBuffer;
                ICryptoTransform decryptor = rijndael.CreateDecryptor(rijndael.Key, rijndael.IV);

                using (var memoryStream = new MemoryStream(encryptedBuffer))
                {
                    using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                    {
                        using (var streamReader = new StreamReader(cryptoStream))
                        {
                            // ReadToEnd decrypts, removes the PKCS7 padding and decodes UTF-8. The
                            // usings then dispose the reader, crypto stream and memory stream in
                            // reverse order.
                            result = streamReader.ReadToEnd();
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Encrypt with RC2
        /// </summary>
        /// <param name="plainText">the text content wiil be encrypted by RC2</param>
        /// <param name="key">the password text used to encrypt the plainText</param>
        /// <returns>RC2 encrypted text</returns>
        public static string EncryptRC2(string plainText, string key)
        {
            // RC2 shares the 8-byte IV with DES and TripleDES; only the cipher and its key sizes
            // differ.
            return Encrypt(plainText, key, CryptoServiceAlgorithm.RC2);
        }

        /// <summary>
        /// Decrypt with RC2
        /// </summary>
        /// <param name="cryptoText">the string content text wiil be decrypted by RC2</param>
        /// <param name="key">the password text used to decrypt the cryptoText</param>
        /// <returns>decrypted text</returns>
        public static string DecryptRC2(string cryptoText, string key)
        {
            // Needs the key text used by EncryptRC2, since the key bytes are derived again from it
            // on each call.
            return Decrypt(cryptoText, key, CryptoServiceAlgorithm.RC2);
        }

        /// <summary>
        /// Encrypt with DES
        /// </summary>
        /// <param name="plainText">the text content wiil be encrypted by DES</param>
        /// <param name="key">the password text used to encrypt the plainText</param>
        /// <returns>DES encrypted text</returns>
        public static string EncryptDES(string plainText, string key)
        {
            // DES accepts a single key size, so the key text is cut or padded to that length
            // before derivation.
            return Encrypt(plainText, key, CryptoServiceAlgorithm.DES);
        }

        /// <summary>
        /// Decrypt with DES
        /// </summary>
        /// <param name="cryptoText">the string content text wiil be decrypted by DES</param>
        /// <param name="key">the password text used to decrypt the cryptoText</param>
        /// <returns>decrypted text</returns>
        public static string DecryptDES(string cryptoText, string key)
        {
            // Decrypts only what EncryptDES produced with the same key text.
            return Decrypt(cryptoText, key, CryptoServiceAlgorithm.DES);
        }

        /// <summary>
        /// Decrypt with TripleDES
        /// </summary>
        /// <param name="cryptoText">the string content text wiil be decrypted by TripleDES</param>
        /// <param name="key">the password text used to decrypt the cryptoText</param>
        /// <returns>decrypted text</returns>
        public static string DecryptTripleDES(string cryptoText, string key)
        {
            // Expects PKCS7 padding, so bytes from EncryptObject cannot be read here.
            return Decrypt(cryptoText, key, CryptoServiceAlgorithm.TripleDES);
        }

        /// <summary>
        /// Encrypt with TripleDES
        /// </summary>
        /// <param name="plainText">the text content wiil be encrypted by TripleDES</param>
        /// <param name="key">the password text used to encrypt the plainText</param>
        /// <returns>TripleDES encrypted text</returns>
        public static string EncryptTripleDES(string plainText, string key)
        {
            // The key text is fitted to the TripleDES key-size range before derivation, as for the
            // other algorithms.
            return Encrypt(plainText, key, CryptoServiceAlgorithm.TripleDES);
        }
    }
}
