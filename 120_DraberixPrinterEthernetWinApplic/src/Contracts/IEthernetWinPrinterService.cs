/*
 * Declares the printer operations that the application service forwards to. They cover opening and
 * closing a host/port connection, sending text lines or raw bytes, and building formatted text,
 * centering markers, barcodes and QR data. Most formatters return a string. Guilhotine,
 * FormatPrint and OpenDrawer(ref) instead write into the caller's variables through ref.
 */
using System.Collections.Generic;

namespace Draberix.Printer.EthernetWin.Application.Contracts
{
    public interface IEthernetWinPrinterService
    {
        IEthernetWinPrinterConfiguration PrinterConfiguration { get; set; }
        bool OpenConnection(string host, string port);
        void CloseConnection();
        bool SendPrintString(List<string> textList);
        bool SendPrintByteArray(byte[] textByteArray);
        /// <summary>
        /// Returns bytes, unlike GenerateBarcode128, which returns a string.
        /// </summary>
        byte[] GenerateQrcodeAscii(string data);
        string GenerateBarcode128(string code);
        void Guilhotine(int lines, ref List<string> textList);
        string InitiatesCentering();
        string CloseCentering();
        string FormatFontBold(string text);
        string FormatFontCondensedBold(string text);
        string FormatFontCondensed(string text);
        string FormatFontExpanded(string text);
        string FormatFontDefault(string text);
        /// <summary>
        /// The result goes into formatedtextList by ref instead of a return value. bold and
        /// condensed default to false.
        /// </summary>
        void FormatPrint(ref string formatedtextList, List<string> textList, bool expanded, bool bold = false, bool condensed = false);
        void OpenDrawer(ref List<string> stringList);
        void OpenDrawer();
    }
}
