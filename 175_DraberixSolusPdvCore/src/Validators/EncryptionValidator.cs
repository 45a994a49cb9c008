/*
 * Holds password and string-protection helpers. An operator password is stored as a lowercase
 * HMAC-SHA256 hex digest that is gzip-compressed and Base64-encoded. ValidatePasswordOperator
 * decompresses the stored value and compares it with a fresh hash of the typed password. Compress
 * returns raw bytes, but Decompress expects Base64 text, so Compress output must be Base64-encoded
 * before it can be passed back. EncryptString and DecryptString use Rijndael in CBC mode with
 * PKCS7 padding under the class key, and they normalize the vector argument in the same way.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public class EncryptionValidator : IEncryptionValidator
    {
        /// <summary>
        /// Serves as the HMAC key and as the cipher key. Its UTF-8 form must be 16, 24 or 32 bytes
        /// long for Rijndael to accept it.
        /// </summary>
        private const string SecretKey = "REPLACE_ME_16CHR";

        public byte[] Compress(string hash)
        {
            using (var ms = new MemoryStream())
            {
                var bytes = Encoding.UTF8.GetBytes(hash);

                // leaveOpen keeps ms usable after zip is disposed. Disposing zip writes the gzip
                // footer, so ToArray must run after this block.
                using (var zip = new GZipStream(ms, CompressionMode.Compress, true))
                {
                    zip.Write(bytes, 0, bytes.Length);
                }
                return ms.ToArray();
            }
        }

        public string GenerateHash(string value)
        {
            var hmacSha256 = new HMACSHA256(Encoding.ASCII.GetBytes(SecretKey));
            var bytes = Encoding.ASCII.GetBytes(value);

            // Each byte becomes two hex digits, giving 64 lowercase characters. ASCII encoding
            // turns every non-ASCII character of the value into '?' before hashing.
            return hmacSha256.ComputeHash(bytes).Aggregate(string.Empty, (current, t) => current + t.ToString("X2")).ToLower();
        }

        public bool ValidatePasswordOperator(string passwordTyped, string passwordOperator)
        {
            // Throws FormatException if the stored value is not valid Base64; nothing here catches
            // it.
            var hashOperator = Decompress(passwordOperator); // Descompacta o Password do Operador
            var hashPasswordTyped = GenerateHash(passwordTyped); // Gera Hash do Password digitado pelo Operador
            var checkCredentials = hashPasswordTyped == hashOperator; // Verifica a autenticacao
            return checkCredentials;
        }
        
        public string Decompress(string hash)
        {
            using (var zip = new GZipStream(new MemoryStream(Convert.FromBase64String(hash)), CompressionMode.Decompress))
            {
                var bytes = new byte[4096];

                using (var ms = new MemoryStream())
                {
                    int i;
                    do
                    {
                        // Reads in 4096-byte chunks until Read returns 0, which marks the end of
                        // the decompressed data.
                        i = zip.Read(bytes, 0, 4096);
                        if (i > 0)
                        {
                            ms.Write(bytes, 0, i);
                        }

                    } while (i > 0);

                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            }
        }

        public string DecryptString(string encryptedValue, string vector = null)
        {
            if (string.IsNullOrEmpty(encryptedValue))
            {
                return "";
            }

            // An empty vector falls back to the key. A shorter one is padded with '0', so "abc"
            // becomes "abc" followed by thirteen zeros, and a longer one is cut to 16 characters.
            if (string.IsNullOrEmpty(vector))
            {
                vector = SecretKey;
            }
            while (vector.Length < 16)
            {
                vector += "0";
            }
            if (vector.Length > 16)
            {
                vector = vector.Substring(0, 16);
            }

            var keyArray = Encoding.UTF8.GetBytes(SecretKey);
            // A vector with non-ASCII characters encodes to more than 16 bytes and is rejected
            // when it is assigned as the IV.
            var vectorArray = Encoding.UTF8.GetBytes(vector);
            var cipherText = Convert.FromBase64String(encryptedValue);

            var content = string.Empty;

            using (var cipher = new RijndaelManaged())
            {
                cipher.Mode = CipherMode.CBC;
                cipher.Padding = PaddingMode.PKCS7;
                // FeedbackSize affects only feedback modes, so it has no effect in CBC.
                cipher.FeedbackSize = 128;

                cipher.Key = keyArray;
                cipher.IV = vectorArray;

                var transformer = cipher.CreateDecryptor(cipher.Key, cipher.IV);

                using (var ms = new MemoryStream(cipherText))
                using (var cs = new CryptoStream(ms, transformer, CryptoStreamMode.Read))
                using (var sr = new StreamReader(cs))
                {
                    // Reading to the end removes the PKCS7 padding. A mismatched key or IV usually
                    // fails here with CryptographicException.
                    content = sr.ReadToEnd();
                }
            }
            return content;
        }

        /// <summary>
        /// Here encryptedValue holds the plain text. An empty input returns "", which DecryptString
        /// also returns for "", so the pair round-trips.
        /// </summary>
        public string EncryptString(string encryptedValue, string vector = "")
        {
            if (string.IsNullOrEmpty(encryptedValue))
            {
                return "";
            }

            // Matches DecryptString's normalization, so the same vector argument yields the same
            // IV on both sides. The "" default and DecryptString's null default both fall back to
            // the key.
            if (string.IsNullOrEmpty(vector))
            {
                vector = SecretKey;
            }
            while (vector.Length < 16)
            {
                vector += "0";
            }

            if (vector.Length > 16)
            {
                vector = vector.Substring(0, 16);
            }

            var keyArray = Encoding.UTF8.GetBytes(SecretKey);
            var vectorArray = Encoding.UTF8.GetBytes(vector);
            var toEncryptArray = Encoding.UTF8.GetBytes(encryptedValue);

            var encriptedValue = string.Empty;

            using (var cipher = new RijndaelManaged())
            {
                cipher.Mode = CipherMode.CBC;
                cipher.Padding = PaddingMode.PKCS7;
                cipher.FeedbackSize = 128;

                cipher.Key = keyArray;
                cipher.IV = vectorArray;

                var transform = cipher.CreateEncryptor(cipher.Key, cipher.IV);

                var ms = new MemoryStream();
                var cs = new CryptoStream(ms, transform, CryptoStreamMode.Write);

                cs.Write(toEncryptArray, 0, toEncryptArray.Length);
                // Writes the final padded block. It must run before ToArray, or the last block is
                // missing.
                cs.FlushFinalBlock();

                var ret = ms.ToArray();

                ms.Close();
                cs.Close();

                encriptedValue = Convert.ToBase64String(ret);
            }
            return encriptedValue;
        }
    }
}
