using System;
using System.Linq;
using System.Text;

namespace Draberix.OrderCheck.Core.Helper
{
    public interface IUtility
    {
        string EncodeText(string text);
        string DecodeText(string encodedText);
    }

    /// <summary>
    /// Encodes a value for storing outside the program (the installer's company id) and back:
    /// the UTF-8 bytes as hexadecimal digits. DecodeText reads only what EncodeText wrote.
    /// </summary>
    public class Utility : IUtility
    {
        public string EncodeText(string text)
        {
            return string.Concat(Encoding.UTF8.GetBytes(text).Select(b => b.ToString("x2")));
        }

        public string DecodeText(string encodedText)
        {
            var bytes = Enumerable.Range(0, encodedText.Length / 2).Select(i => Convert.ToByte(encodedText.Substring(i * 2, 2), 16)).ToArray();
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
