/*
 * Hashes one character with MD5 and returns the 16-byte digest as 32 lowercase hexadecimal
 * characters.
 */
using System.Text;

namespace System
{
    public static class CharExtension
    {
        public static string ToMD5(this char element)
        {
            char[] stringToEncrypt = new char[] { element };

            StringBuilder sb = new StringBuilder();

            try
            {
                System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
                // Encoding.Default supplies the bytes, so a character outside ASCII can hash
                // differently where the default encoding differs.
                byte[] result = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(stringToEncrypt));

                for (int i = 0; i < result.Length; i++)
                {
                    // The x2 format writes each byte as two lowercase hex digits, e.g. byte 10
                    // becomes 0a.
                    sb.Append(result[i].ToString("x2"));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return sb.ToString();
        }
    }
}
