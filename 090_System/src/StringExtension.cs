/*
 * Extends strings with RSA encryption under a named key container, MD5 hashing, conversions to
 * numbers, dates and booleans, quoting, list joining, accent stripping and a repeated-character
 * test. Encrypt emits hyphen-separated hex bytes and Decrypt parses exactly that form, so
 * decryption needs the same container name and the key pair it holds. Most conversions map empty
 * text to null before calling Convert, which returns the type's zero value for null; the OrDefault
 * variants use TryParse, so bad text also gives zero or DateTime.MinValue.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace System
{
    public static class StringExtension
    {
        public static string Encrypt(this string stringToEncrypt, string key)
        {
            if (string.IsNullOrEmpty(stringToEncrypt))
            {
                throw new ArgumentException("An empty string value cannot be encrypted.");
            }

            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("Cannot encrypt using an empty key. Please supply an encryption key.");
            }

            // The container name selects, or on first use creates, a key pair held by the Windows
            // crypto service provider, and PersistKeyInCsp keeps it there so Decrypt with the same
            // name opens the same pair.
            CspParameters cspp = new CspParameters();
            cspp.KeyContainerName = key;

            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(cspp);
            rsa.PersistKeyInCsp = true;
            // The true argument selects OAEP padding, which caps the input at the key size minus
            // padding overhead; longer UTF-8 text throws a CryptographicException.
            byte[] bytes = rsa.Encrypt(System.Text.Encoding.UTF8.GetBytes(stringToEncrypt), true);
            // BitConverter writes upper-case hex pairs joined by hyphens, e.g. bytes 1 and 171
            // become 01-AB.
            return BitConverter.ToString(bytes);
        }

        public static string Decrypt(this string stringToDecrypt, string key)
        {
            string result = null;

            if (string.IsNullOrEmpty(stringToDecrypt))
            {
                throw new ArgumentException("An empty string value cannot be encrypted.");
            }

            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("Cannot decrypt using an empty key. Please supply a decryption key.");
            }

            try
            {
                CspParameters cspp = new CspParameters();
                cspp.KeyContainerName = key;

                RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(cspp);
                rsa.PersistKeyInCsp = true;

                string[] decryptArray = stringToDecrypt.Split(new string[] { "-" },
                                                              StringSplitOptions.None);
                // Each hyphen-separated part is read as one hex byte, so 01-AB gives bytes 1 and
                // 171; an empty or non-hex part, or a value above FF, throws.
                byte[] bytes = Array.ConvertAll<string, byte>(decryptArray, s => Convert.ToByte(
                    byte.Parse(s, System.Globalization.NumberStyles.HexNumber)));

                // The padding flag must match Encrypt's; a different key or altered bytes make
                // this call throw a CryptographicException.
                byte[] decryptedBytes = rsa.Decrypt(bytes, true);
                result = System.Text.Encoding.UTF8.GetString(decryptedBytes);
            }
            finally
            {
                // no need for further processing.
            }

            return result;
        }

        public static string ToMD5(this string element)
        {
            StringBuilder sb = new StringBuilder();

            try
            {
                System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
                // Bytes come from Encoding.Default, as in the char overload, so non-ASCII text can
                // hash differently across platforms; a null string throws.
                byte[] result = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(element));

                for (int i = 0; i < result.Length; i++)
                {
                    sb.Append(result[i].ToString("x2"));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return sb.ToString();
        }

        public static decimal ToDecimal(this string element)
        {
            // Empty text becomes null because Convert.ToDecimal throws a FormatException on an
            // empty string but returns 0 for null; the other To methods repeat this.
            if (string.IsNullOrEmpty(element))
            {
                element = null;
            }
            return Convert.ToDecimal(element);
        }

        public static decimal ToDecimal(this string element, int decimalUnits)
        {
            if (string.IsNullOrEmpty(element))
            {
                element = null;
            }
            decimal dec = Convert.ToDecimal(element);
            // This binds to DecimalExtension's ToString(decimal, int), since decimal has no
            // instance ToString taking an int.
            string value = dec.ToString(decimalUnits);
            // Parsing the formatted text back rounds the value, e.g. 1234.5678 with 2 places
            // becomes 1,234.57 and then 1234.57 under a culture with comma groups and a dot
            // decimal point.
            dec = ToDecimal(value);
            return dec;
        }

        public static decimal ToDecimalOrDefault(this string element)
        {
            if (string.IsNullOrEmpty(element))
            {
                element = null;
            }
            decimal returnVal = decimal.Zero;
            // TryParse leaves zero on failure, so null, empty or bad text all give 0.
            decimal.TryParse(element, out returnVal);
            return returnVal;
        }

        /// <summary>
        /// Reads a digit string as carrying implied decimals: unless it already holds a comma, a
        /// comma goes before the last two digits, or the last three or four when decimalUnits is 3
        /// or 4.
        /// </summary>
        public static decimal ToDecimalOrDefault(this string element, int decimalUnits)
        {
            if (string.IsNullOrEmpty(element))
            {
                element = "0";
            }

            element = element.Trim();

            decimal returnVal = decimal.Zero;
            // Text of two characters or fewer, or not longer than decimalUnits, is parsed
            // unchanged; e.g. 12345 with 2 becomes 123,45, which is 123.45 under a culture whose
            // decimal separator is a comma.
            if ((element.IndexOf(',') < 0) && (element.Length > 2) && element.Length > decimalUnits)
            {
                var pos = element.Length - 2;

                switch (decimalUnits)
                {
                    case 4:
                        pos = element.Length - decimalUnits;
                        break;
                    case 3:
                        pos = element.Length - decimalUnits;
                        break;
                }
                element = element.Insert(pos, ",");
            }
            decimal.TryParse(element, out returnVal);
            return returnVal;
        }

        public static int ToInt32(this string element)
        {
            if (string.IsNullOrEmpty(element))
            {
                element = null;
            }
            return Convert.ToInt32(element);
        }

        public static int ToInt32OrDefault(this string element)
        {
            if (string.IsNullOrEmpty(element))
            {
                element = null;
            }
            int returnVal = 0;
            // Failed or overflowing text, such as 3.5 or 99999999999, returns 0.
            int.TryParse(element, out returnVal);
            return returnVal;
        }

        public static DateTime ToDateTime(this string element)
        {
            if (string.IsNullOrEmpty(element))
            {
                element = null;
            }
            return Convert.ToDateTime(element);
        }

        public static DateTime ToDateTimeOrDefault(this string element)
        {
            if (string.IsNullOrEmpty(element))
            {
                element = null;
            }
            DateTime returnVal = DateTime.MinValue;
            // TryParse sets DateTime.MinValue on failure, so bad or empty text returns that value.
            DateTime.TryParse(element, out returnVal);
            return returnVal;
        }

        public static double ToDouble(this string element)
        {
            if (string.IsNullOrEmpty(element))
            {
                element = null;
            }
            return Convert.ToDouble(element);
        }

        public static bool ToBoolean(this string element)
        {
            if (string.IsNullOrEmpty(element))
            {
                element = null;
            }
            // Convert.ToBoolean accepts only True or False, ignoring case and surrounding white
            // space; empty text gives false.
            return Convert.ToBoolean(element);
        }

        public static byte ToByte(this string element)
        {
            if (string.IsNullOrEmpty(element))
            {
                element = null;
            }
            // Text outside 0 to 255 throws an OverflowException.
            return Convert.ToByte(element);
        }

        public static short ToInt16(this string element)
        {
            if (string.IsNullOrEmpty(element))
            {
                element = null;
            }
            return Convert.ToInt16(element);
        }

        public static long ToInt64(this string element)
        {
            if (string.IsNullOrEmpty(element))
            {
                element = null;
            }
            return Convert.ToInt64(element);
        }

        public static float ToSingle(this string element)
        {
            if (string.IsNullOrEmpty(element))
            {
                element = null;
            }
            return Convert.ToSingle(element);
        }

        public static ushort ToUInt16(this string element)
        {
            if (string.IsNullOrEmpty(element))
            {
                element = null;
            }
            return Convert.ToUInt16(element);
        }

        public static string AsDoubleQuoted(this string element)
        {
            // Null becomes empty, so null yields just a pair of quote characters.
            if (element is null)
            {
                element = string.Empty;
            }
            return "\"" + element + "\"";
        }

        public static string AsQuoted(this string element)
        {
            if (element is null)
            {
                element = string.Empty;
            }
            return "'" + element + "'";
        }

        public static string Join(this List<string> element, string separator)
        {
            return string.Join(separator, element.ToArray());
        }

        public static string Join(this List<string> element)
        {
            // The default separator is a bare comma, e.g. a and b join to a,b.
            return element.Join(",");
        }

        public static string GetValueOrDefault(this string element)
        {
            return element == null ? string.Empty : element;
        }

        /// <summary>
        /// Replaces each listed accented vowel and cedilla with its plain letter in the same case,
        /// e.g. Ação becomes Acao; letters not in the table, such as ñ, pass through.
        /// </summary>
        public static string RemoveSpecialChars(this string element)
        {
            string str = element;
            Dictionary<char, char[]> dic = new Dictionary<char, char[]>();
            dic.Add('a', new char[] { 'à', 'á', 'ä', 'â', 'ã' });
            dic.Add('A', new char[] { 'À', 'Á', 'Ä', 'Â', 'Ã' });

            dic.Add('c', new char[] { 'ç' });
            dic.Add('C', new char[] { 'Ç' });

            dic.Add('e', new char[] { 'è', 'é', 'ë', 'ê' });
            dic.Add('E', new char[] { 'È', 'É', 'Ë', 'Ê' });

            dic.Add('i', new char[] { 'ì', 'í', 'ï', 'î' });
            dic.Add('I', new char[] { 'Ì', 'Í', 'Ï', 'Î' });

            dic.Add('o', new char[] { 'ò', 'ó', 'ö', 'ô', 'õ' });
            dic.Add('O', new char[] { 'Ò', 'Ó', 'Ö', 'Ô', 'Õ' });

            dic.Add('u', new char[] { 'ù', 'ú', 'ü', 'û' });
            dic.Add('U', new char[] { 'Ù', 'Ú', 'Ü', 'Û' });

            foreach (char chave in dic.Keys)
            {
                foreach (char c in dic[chave])
                {
                    str = str.Replace(c, chave);
                }
            }

            return str;
        }

        /// <summary>
        /// True only when every character equals the first, e.g. aaa is true, aab false, a single
        /// character true, and null or empty false.
        /// </summary>
        public static bool IsEveryWordEqual(this string element)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(element))
            {
                if (element.Length > 0)
                {
                    char firtChar = element[0];

                    // The first character repeated to the full length equals the input only if no
                    // other character appears.
                    string validator = new String(firtChar, element.Length);

                    return element.Equals(validator);
                }
            }

            return result;
        }
    }
}
