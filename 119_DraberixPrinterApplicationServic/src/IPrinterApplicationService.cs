/*
 * Declares two printer contracts. IPrinterApplicationService works over a connection that is
 * opened with a host and port and closed afterwards, and it sends string lists or raw byte arrays
 * synchronously. IPrinterDevice instead offers asynchronous Print overloads that return a bool and
 * can take an optional device name. Both contracts share the string-returning font and centering
 * helpers and the methods that take a list by ref.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.Printer.Application.Services
{
    public interface IPrinterApplicationService
    {
        bool OpenConnection(string host, string port);
        void CloseConnection();
        void SendPrintString(List<string> textList);
        void SendPrintByteArray(byte[] textByteArray);
        /// <summary>
        /// The QR output is a byte array, which matches SendPrintByteArray, while the barcode is a
        /// string that fits into the List&lt;string&gt; given to SendPrintString.
        /// </summary>
        byte[] GenerateQrCodeAscii(string data);
        string GenerateBarcode128(string code);
        /// <summary>
        /// The caller's list is passed by ref, so an implementation may change or replace it.
        /// </summary>
        void Guilhotine(int lines, ref List<string> textList);
        string InitiatesCentering();
        string CloseCentering();
        string FormatFontBold(string text);
        string FormatFontCondensedBold(string text);
        string FormatFontCondensed(string text);
        string FormatFontExpanded(string text);
        string FormatFontDefault(string text);
        /// <summary>
        /// Writes the formatted result into formattedTextList by reference; expanded, bold and
        /// condensed default to false.
        /// </summary>
        void FormatPrint(ref string formattedTextList, List<string> textList, bool expanded = false, bool bold = false, bool condensed = false);
        void OpenDrawer(ref List<string> stringList);
        void OpenDrawer();
    }

    public interface IPrinterDevice
    {
        Task<bool> Print(string text, string deviceName = null);
        Task<bool> Print(byte[] data);
        Task<bool> Print(Models.ObjectPrinter text);
        void Guilhotine(int lines, ref List<string> textList);
        Task SendPrintByteArray(byte[] textByteArray, string deviceName = null);
        Task<bool> PrintQrCode(string text, string deviceName);
        Task<bool> PrintBarcode(string text, string deviceName);
        byte[] GenerateQrcodeAscii(string data);
        string GenerateBarcode128(string code);
        string InitiatesCentering();
        string FormatFontBold(string text);
        string FormatFontCondensedBold(string text);
        string FormatFontCondensed(string text);
        string FormatFontExpanded(string text);
        string FormatFontDefault(string text);
        void FormatPrint(ref string formatedtextList, List<string> textList, bool expanded = false, bool bold = false, bool condensed = false);
    }
}
