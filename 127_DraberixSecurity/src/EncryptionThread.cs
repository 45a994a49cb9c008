/*
 * Encrypts a UTF-32 string with RSA-OAEP and reports the Base64 result through two delegates. When
 * a form with a created handle is given, the delegates run on the UI thread. The packed object
 * array is the only input, so its order must match exactly.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Draberix.Security
{
  /// <summary>
  /// Encrypts the text handed by Rsa.Crypto on a worker thread and hands the result back through its delegates.
  /// </summary>
  public class EncryptionThread
  {
    public void Encrypt(object parameters)
    {
      // Expected order: form, finished delegate, update delegate, text, key size, key XML. A
      // shorter array or a wrong type throws IndexOutOfRangeException or InvalidCastException on
      // this worker thread.
      object[] args = (object[])parameters;
      Form frm = (Form)args[0];
      Rsa.FinishedProcessDelegate finished = (Rsa.FinishedProcessDelegate)args[1];
      Rsa.UpdateTextDelegate updateText = (Rsa.UpdateTextDelegate)args[2];
      string text = (string)args[3];
      int bitStrength = (int)args[4];
      string keyXml = (string)args[5];

      string result;
      using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(bitStrength))
      {
        rsa.FromXmlString(keyXml);
        // OAEP with SHA-1 caps the plaintext at key bytes minus 42. For a 1024-bit key that is 128
        // - 42 = 86 bytes, only 21 UTF-32 characters, and longer text throws
        // CryptographicException.
        result = Convert.ToBase64String(rsa.Encrypt(Encoding.UTF32.GetBytes(text), true));
      }

      if (frm != null && frm.IsHandleCreated)
      {
        // Invoke blocks until the UI thread has run each delegate, so updateText always completes
        // before finished.
        frm.Invoke(updateText, result);
        frm.Invoke(finished);
      }
      else
      {
        // Without a usable form, both delegates run on this worker thread, in the same order.
        updateText(result);
        finished();
      }
    }
  }
}
