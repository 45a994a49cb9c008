/*
 * Encrypts a text on a worker thread with an embedded public RSA key, then waits for the result.
 * Crypto strips a bit-strength header from the key string. It passes the form, two callbacks, the
 * text, the key size and the remaining key XML to EncryptionThread.Encrypt, then polls. The result
 * comes back through UpdateText, which stores it in ChaveSra for Crypto to return.
 */
using System;
using System.Threading;
using System.Windows.Forms;


namespace Draberix.Security
{
  public class Rsa
  {
    #region Delegates
    public delegate void UpdateBitStrengthDelegate(int bitStrength);
    public delegate void UpdateTextDelegate(string inputText);
    public delegate void FinishedProcessDelegate();
    #endregion

    /// <summary>
    /// Written by the worker's callback and read by the polling loop in Crypto.
    /// </summary>
    private string ChaveSra = "";

    #region Delegate Methods
    private void FinishedProcess()
    {
      System.Windows.Forms.Application.DoEvents();
    }
    private void UpdateText(string inputText)
    {
      this.ChaveSra = inputText;
    }

    #endregion

    public string Crypto(Form Frm, string aPwd)
    {
      // Cleared first so the polling loop cannot return a previous call's result.
      this.ChaveSra = "";
      string RSAKeyInfo =
        "<BitStrength>1024</BitStrength>"+
        "<RSAKeyValue>" +
          "<Modulus>rHF+YA7kyLxnGcE+AP1g9+NSsKZ3k/d3HNMPhOGdDwmoOrmAzigXUyeulehfc99QjkbMRmqzSdLKGRyRlUl4xAZ0fpguJRLFMab5nN+pDT73+0ldBgPG8NCvlWh0kHqNBHTiGMqlkslBZNpEef0TndVidjadvypEYv1Y+Sxu21U=</Modulus>" +
          "<Exponent>AQAB</Exponent>"+
        "</RSAKeyValue>";

      if (aPwd.Length == 0)
      {
        MessageBox.Show("ERROR: You Can Not Encrypt A NULL Value!!!");
      }
      else
      {
        FinishedProcessDelegate _FinishedProcessDelegate = new FinishedProcessDelegate(FinishedProcess);
        UpdateTextDelegate _UpdateTextDelegate = new UpdateTextDelegate(UpdateText);

        // Adding 14, the length of the closing tag, keeps the whole header element. Removing it
        // leaves only the RSAKeyValue XML, and the tag-free text converts to 1024.
        string strBitStrength = RSAKeyInfo.Substring(0, RSAKeyInfo.IndexOf("</BitStrength>") + 14);
        RSAKeyInfo = RSAKeyInfo.Replace(strBitStrength, "");

        int bitStrengthKeysize = Convert.ToInt32(strBitStrength
            .Replace("<BitStrength>", "")
            .Replace("</BitStrength>", ""));


        if (RSAKeyInfo != null)
        {
          try
          {
            //--Queue in a new thread
            object[] parameters = new object[] {
                        Frm,
                        _FinishedProcessDelegate, 
                        _UpdateTextDelegate, 
                        aPwd,
                        bitStrengthKeysize,
                        RSAKeyInfo
                    };

            EncryptionThread EncrRun = new EncryptionThread();

            Thread EncrythreadRun = new Thread(EncrRun.Encrypt);
            EncrythreadRun.IsBackground = true;
            EncrythreadRun.Start(parameters);
          }
          catch (System.Security.Cryptography.CryptographicException ex)
          {
            MessageBox.Show("ERROR: \nOne of the following has occured." +
                "\nThe cryptographic service provider cannot be acquired." +
                "\nThe length of the text being encrypted is greater than the maximum allowed length." +
                "\nThe OAEP padding is not supported on this computer." +
                "\nExact error: " + ex.Message);
          }
          catch (System.Exception ex)
          {
            MessageBox.Show("ERROR: \n" + ex.Message);
          }
        }
      }

      // Polls every 100 ms while pumping window messages. Y counts ticks once a result is present
      // and ends the wait after five of them. Otherwise the loop stops after 100 ticks, about ten
      // seconds, and returns an empty string, as it also does for empty input.
      for (int I = 0, Y = 0; I < 100 && Y < 5; I++)
      {
        if (ChaveSra != "") Y = Y + 1;
        Thread.Sleep(100);
        Application.DoEvents();
      }
      
      return ChaveSra;
    }
  }

}
