/*
 * Computes digests of strings: the input is encoded as UTF-8, hashed, and the digest returned as
 * text. The general ToHash takes any HashAlgorithm and returns Base64, and the SHA wrappers pass
 * it a new managed instance. ToHashMD5 formats its digest as uppercase hex instead, and the enum
 * overload dispatches to these methods by value.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Draberix.Framework.Security.Hashing
{
    public static class Hash
    {
        /// <summary>
        /// Change input string into hash string
        /// </summary>
        /// <param name="input">string need to be encrypted</param>
        /// <param name="hashAlgorithm">Values to encrypted input</param>
        /// <returns>hash string</returns>
        public static string ToHash(string input, HashAlgorithm hashAlgorithm)
        {
            try
            {
                // Encoding.UTF8.GetBytes throws ArgumentNullException for null input, and the
                // catch below rethrows it unchanged.
                byte[] bHash = hashAlgorithm.ComputeHash(Encoding.UTF8.GetBytes(input));

                // Base64 uses four characters per three bytes, rounded up, so a 32-byte SHA-256
                // digest becomes 44 characters ending in one '='.
                return Convert.ToBase64String(bHash, 0, bHash.Length);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Change input string into hash string in MD5
        /// </summary>
        /// <param name="input">string need to be encrypted</param>
        /// <returns>hash string in MD5 value</returns>
        public static string ToHashMD5(string input)
        {
            try
            {   
                // MD5 output here is hex, unlike the Base64 from ToHash. So ToHash(input,
                // HashServiceAlgorithm.MD5) and ToHash(input, MD5.Create()) give different strings
                // for the same digest.
                MD5 md5Hash = MD5.Create();

                byte[] bytes = Encoding.UTF8.GetBytes(input);
                byte[] data = md5Hash.ComputeHash(bytes);

                StringBuilder stringBuilder = new StringBuilder();
                for (int index = 0; index < data.Length; index++)
                {
                    // Each byte becomes two digits with any leading zero kept, so 0x0A gives "0A"
                    // and 16 bytes always yield 32 characters.
                    stringBuilder.Append(data[index].ToString("X2")); //// X2 for uppercase hex
                }

                return stringBuilder.ToString();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Change input string into SHA1 hash string
        /// </summary>
        /// <param name="input">string need to be encrypted</param>
        /// <returns>hash string in SHA1 value</returns>
        public static string ToHashSHA1(string input)
        {
            // A new hash object is created per call, so no hashing state is shared between calls.
            return ToHash(input, new SHA1Managed()); ////SHA-1 (Secure Hash Algorithm 1), for 160-bit hash value
        }

        /// <summary>
        /// Change input string into SHA256 hash string
        /// </summary>
        /// <param name="input">string need to be encrypted</param>
        /// <returns>hash string in SHA265 value</returns>
        public static string ToHashSHA256(string input)
        {
            return ToHash(input, new SHA256Managed()); ////SHA-2 (Secure Hash Algorithm 2), for 256-bit hash value
        }

        /// <summary>
        /// Change input string into SHA384 hash string
        /// </summary>
        /// <param name="input">string need to be encrypted</param>
        /// <returns>hash string in SHA384 value</returns>
        public static string ToHashSHA384(string input)
        {
            return ToHash(input, new SHA384Managed()); ////SHA-2 (Secure Hash Algorithm 2), for 384-bit hash value
        }

        /// <summary>
        /// Change input string into SHA512 hash string
        /// </summary>
        /// <param name="input">string need to be encrypted</param>
        /// <returns>hash string in SHA512 value</returns>
        public static string ToHashSHA512(string input)
        {
            return ToHash(input, new SHA512Managed()); ////SHA-2 (Secure Hash Algorithm 2), for 512-bit hash value
        }

        /// <summary>
        /// Change input string into hash string of the given provider
        /// </summary>
        /// <param name="input">string need to be encrypted</param>
        /// <param name="provider">types of the provider</param>
        /// <returns>hash string</returns>
        public static string ToHash(string input, HashServiceAlgorithm provider)
        {
            // Values outside the five members match no case and return the empty string.
            string result = string.Empty;

            switch (provider)
            {
                case HashServiceAlgorithm.MD5:
                    result = ToHashMD5(input);
                    break;
                case HashServiceAlgorithm.SHA1:
                    result = ToHashSHA1(input);
                    break;
                case HashServiceAlgorithm.SHA256:
                    result = ToHashSHA256(input); 
                    break;
                case HashServiceAlgorithm.SHA384:
                    result = ToHashSHA384(input);
                    break;
                case HashServiceAlgorithm.SHA512:
                    result = ToHashSHA512(input);
                    break;
            }

            return result;
        }
    }
}
