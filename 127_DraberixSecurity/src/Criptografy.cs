/*
 * Converts strings either to a one-way SHA-1 digest written as decimal byte values, or through a
 * reversible per-character shift with a matching decoder. Both directions read a static key that
 * is set to 2 whenever it is zero, so they agree unless the key changes in between.
 */
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Draberix.Security
{
  public static class Criptografy
  {

    public static string Crypto(string aPwd)
    {
      UnicodeEncoding encoding = new UnicodeEncoding();
      byte[] hashBytes = encoding.GetBytes(aPwd);
      SHA1Managed sha1 = new SHA1Managed();
      byte[] hashResult = sha1.ComputeHash(hashBytes);
      StringBuilder sb = new StringBuilder();
      foreach (byte b in hashResult)
      {
        // Bytes are written in decimal without padding or separators, so the 20-byte digest gives
        // between 20 and 60 digits.
        sb.Append(b.ToString());
      }
      return sb.ToString();
    }

    public class CriptoDecripto
    {
      public static int CriptoKey { get; set; }

      public CriptoDecripto()
      {
        CriptoKey = 0;
      }

      public static void InicializeKey()
      {
        if (CriptoKey == 0) CriptoKey = 2;
      }

      public static string Crypto(string Value)
      {
        string ValueEncrypt = "";

        InicializeKey();

        for (int I = 0; I < Value.Length; I++)
        {
          int X = Value[I];
          X = X + 32;

          if (X > 255) X = X - (256 - 32);

          char cator;
          // With key 2, 'A' (65) becomes 97, and at an even index adding 2 gives 'c' (99).
          // Descrypto undoes each step in reverse order.
          if (I % 2 == 0) cator = (char)(X + CriptoKey);
          else cator = (char)(X - CriptoKey);

          ValueEncrypt = ValueEncrypt + cator;
        }

        return ValueEncrypt;
      }

      public static string Descrypto(string Value)
      {
        string ValueDecrypt = "";

        InicializeKey();

        for (int I = 0; I < Value.Length; I++)
        {
          int X = Value[I];

          if (I % 2 == 0) X = X - CriptoKey;
          else X = X + CriptoKey;

          X = X - 32;

          if (X < 32) X = X + (256 - 32);

          char cator = (char)X;

          ValueDecrypt = ValueDecrypt + cator;
        }

        return ValueDecrypt;
      }
    }
  }
}
