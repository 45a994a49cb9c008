/*
 * Builds control sequences for a Daruma printer and delivers them through the Windows print
 * spooler. The formatting, barcode, centering, Guilhotine and OpenDrawer helpers either return
 * strings or bytes or append them to a caller's list. SendPrintString or SendPrintByteArray then
 * delivers that output, while the parameterless Guilhotine and OpenDrawer send right away. Both
 * send methods branch on the shared configuration's Type. Windows output goes through
 * SendBytesToPrinter to the queue named by WindowsPrinterName, and Ethernet returns true without
 * transmitting anything.
 */
using Draberix.Printer.Application.Enums;
using Draberix.Printer.Application.Models;
using Draberix.Printer.Core.Helpers;
using Draberix.Printer.EthernetWin.Application.Contracts;
using Draberix.Printer.EthernetWin.Application.Services;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Draberix.Printer.EthernetWin.Infrastructure.EscDaruma
{
    public class EscDarumaPrinterService : IEthernetWinPrinterService
    {
        private EscDarumaPrinterConfiguration _configuration = new EscDarumaPrinterConfiguration();

        public IEthernetWinPrinterConfiguration PrinterConfiguration 
        { 
            get => _configuration; 
            // The "as" cast means a configuration of any other type leaves the field null, so the
            // next Type read would throw.
            set => _configuration = value as EscDarumaPrinterConfiguration; 
        }

#pragma warning disable CA1416
        /// <summary>
        /// Neither branch does anything, so calling this has no effect for either printer type.
        /// </summary>
        public virtual void CloseConnection()
        {
            switch (_configuration.Type)
            {
                case PrinterType.Ethernet:
                    break;
                case PrinterType.Windows:
                    break;
            }
        }
#pragma warning restore CA1416

        public virtual string FormatFontBold(string text)
        {
            string formattedString = "";
            formattedString += Convert.ToChar(27).ToString() + Convert.ToChar(69).ToString(); //Start Bold
            formattedString += StringHelper.NormalizeAccentedChars(text);
            formattedString += Convert.ToChar(27).ToString() + Convert.ToChar(70).ToString(); //End Bold

            return formattedString;
        }

        public virtual string FormatFontCondensed(string text)
        {
            // The closing sequence ends with the same character that FormatFontDefault uses as its
            // prefix.
            string formattedString = Convert.ToChar(27).ToString() + Convert.ToChar(15).ToString();//Start
            formattedString += StringHelper.NormalizeAccentedChars(text);
            formattedString += Convert.ToChar(27).ToString() + Convert.ToChar(18).ToString() + Convert.ToChar(20).ToString(); //End

            return formattedString;
        }

        public virtual string FormatFontCondensedBold(string text)
        {
            // The bold start comes before the condensed start, and the bold end comes before the
            // condensed end.
            string formattedString = Convert.ToChar(27).ToString() + Convert.ToChar(69).ToString(); //Start Bold
            formattedString += Convert.ToChar(27).ToString() + Convert.ToChar(15).ToString(); //Start
            formattedString += StringHelper.NormalizeAccentedChars(text);
            formattedString += Convert.ToChar(27).ToString() + Convert.ToChar(70).ToString(); //End Bold
            formattedString += Convert.ToChar(27).ToString() + Convert.ToChar(18).ToString() + Convert.ToChar(20).ToString(); //End

            return formattedString;
        }


        public virtual string FormatFontDefault(string text)
        {
            string formattedString = Convert.ToChar(20).ToString();
            formattedString += StringHelper.NormalizeAccentedChars(text);

            return formattedString;
        }

        public virtual string FormatFontExpanded(string text)
        {
            string formattedString = Convert.ToChar(27).ToString() + Convert.ToChar(119).ToString() + Convert.ToChar(1).ToString(); //Start
            
            formattedString += StringHelper.NormalizeAccentedChars(text);

            formattedString += Convert.ToChar(27).ToString() + Convert.ToChar(119).ToString() + Convert.ToChar(0).ToString(); //End

            return formattedString;
        }

        /// <summary>
        /// Each row gets "\n" appended before it is wrapped, so every closing sequence follows the
        /// line break. The results are appended to formattedTextList. A row containing "senha: " is
        /// expanded whenever expanded is true, even if condensed is set. For other rows, condensed
        /// takes priority over expanded, and bold is ignored for expanded rows.
        /// </summary>
        public virtual void FormatPrint(ref string formattedTextList, List<string> textList, bool expanded, bool bold = false, bool condensed = false)
        {
            foreach (var row in textList)
            {
                string formattedString = row + "\n";

                if (row.Contains("senha: ") && expanded == true)
                {
                    formattedString = FormatFontExpanded(formattedString);
                }
                else if (condensed)
                {
                    formattedString = bold ? FormatFontCondensedBold(formattedString) : FormatFontCondensed(formattedString);
                }
                else if (expanded == true)
                {
                    formattedString = FormatFontExpanded(formattedString);
                }
                else
                {
                    formattedString = bold ? FormatFontBold(formattedString) : FormatFontDefault(formattedString);
                }

                formattedTextList += formattedString;
            }
        }

        public virtual string GenerateBarcode128(string code)
        {
            // The output starts with the same three characters that InitiatesCentering returns,
            // and the code is framed by a character 0 on each side.
            string barcodeGenerated = Convert.ToChar(27).ToString() + Convert.ToChar(106).ToString() + Convert.ToChar(1).ToString();
            barcodeGenerated += Convert.ToChar(27).ToString() + Convert.ToChar(98).ToString() + Convert.ToChar(6).ToString();
            barcodeGenerated += Convert.ToChar(2).ToString() + Convert.ToChar(50).ToString();
            barcodeGenerated += Convert.ToChar(0).ToString() + code + Convert.ToChar(0).ToString();

            return barcodeGenerated;
        }

        public byte[] GenerateQrcodeAscii(string data)
        {
            // The length counts the string's characters plus 3, so "ABC" gives 6.
            int dataSize = data.Length + 3;
            List<byte> bytes = new List<byte>();
            bytes.AddRange(new byte[] { 0x1b, 0x6a, 0x31 });
            bytes.AddRange(new byte[] { 0x1b, 0x81 });
            // Low and high length bytes use base 256, so 300 splits into 44 and 1.
            bytes.Add((byte)(dataSize % 256));
            bytes.Add((byte)(dataSize / 256));
            bytes.Add(3);
            bytes.AddRange(new byte[] { 0x4D });
            // Unlike the text formatters, this passes data through unchanged, without accent
            // normalization, and returns the bytes without sending them.
            bytes.AddRange(Encoding.UTF8.GetBytes(data));
            return bytes.ToArray();
        }

        public void Guilhotine(int lines)
        {
            string coreText = "";

            // Because the loop runs while i <= lines, it emits lines + 1 newlines before the final
            // sequence: lines = 1 gives two.
            for (int i = 0; i <= lines; i++)
            {
                coreText += "\n";
            }

            coreText += Convert.ToChar(27).ToString() + Convert.ToChar(109).ToString();

            // This sends immediately, whereas the overload below only appends to a list for a
            // later SendPrintString.
            SendPrintByteArray(Encoding.UTF8.GetBytes(coreText));
        }

        /// <summary>
        /// This appends lines + 1 separate "\n" entries followed by the same closing sequence the
        /// sending overload uses.
        /// </summary>
        public void Guilhotine(int lines, ref List<string> textList)
        {
            for (int i = 0; i <= lines; i++)
            {
                textList.Add("\n");
            }

            textList.Add(Convert.ToChar(27).ToString() + Convert.ToChar(109).ToString());
        }

        public string InitiatesCentering()
        {
            return Convert.ToChar(27).ToString() + Convert.ToChar(106).ToString() + Convert.ToChar(1).ToString();
        }

        public string CloseCentering()
        {
            return Convert.ToChar(27).ToString() + Convert.ToChar(106).ToString() + Convert.ToChar(0).ToString();
        }

#pragma warning disable CA1416
        public virtual bool SendPrintByteArray(byte[] textByteArray)
        {
            switch (_configuration.Type)
            {
                case PrinterType.Ethernet:
                    // Ethernet reports success without transmitting any data.
                    return true;

                case PrinterType.Windows:
                    // The bytes are copied into unmanaged memory for the spooler call and freed
                    // afterwards. Any Type other than Ethernet or Windows falls through to return
                    // false.
                    IntPtr ptrUnmanagedBytes = Marshal.AllocHGlobal(textByteArray.Length);
                    Marshal.Copy(textByteArray, 0, ptrUnmanagedBytes, textByteArray.Length);
                    int nLength = textByteArray.Length;
                    bool successByteArray = SendBytesToPrinter(ptrUnmanagedBytes, nLength);
                    Marshal.FreeHGlobal(ptrUnmanagedBytes);
                    return successByteArray;
            }
            return false;
        }
#pragma warning restore CA1416

#pragma warning disable CA1416
        public virtual bool SendPrintString(List<string> textList)
        {
            switch (_configuration.Type)
            {
                case PrinterType.Ethernet:
                    return true;

                case PrinterType.Windows:
                    string textString = "";

                    foreach (var text in textList)
                    {
                        // The entries are joined in list order with no separator, so each entry
                        // must carry its own line breaks.
                        textString += text;
                    }

                    int dwCountString = textString.Length;
                    // The string is converted to the ANSI code page, and the count passed on is
                    // the managed string's character count.
                    IntPtr ptrUnmanagedString = Marshal.StringToCoTaskMemAnsi(textString);
                    bool successString = SendBytesToPrinter(ptrUnmanagedString, dwCountString);
                    Marshal.FreeCoTaskMem(ptrUnmanagedString);
                    return successString;
            }

            return false;
        }
#pragma warning restore CA1416

        /// <summary>
        /// Open, StartDoc, StartPage, Write, EndPage, EndDoc and Close are nested, so each end call
        /// runs only if its matching start succeeded. The result reflects only WritePrinter and is
        /// false if any earlier step fails.
        /// </summary>
        public bool SendBytesToPrinter(IntPtr pBytes, int dwCount)
        {
            IntPtr hPrinter = new IntPtr(0);
            WinDocInfo di = new WinDocInfo();
            bool success = false;

            di.pDocName = "Dual DRABERIX";
            // The "RAW" data type hands the bytes to the printer without driver rendering, so the
            // embedded control characters reach the device as-is.
            di.pDataType = "RAW";

            try
            {
                if (WinDriveService.OpenPrinter(_configuration.WindowsPrinterName.Normalize(), out hPrinter, IntPtr.Zero) == true)
                {
                    // The value 1 is the document-info level that goes with WinDocInfo.
                    if (WinDriveService.StartDocPrinter(hPrinter, 1, di) == true)
                    {
                        if (WinDriveService.StartPagePrinter(hPrinter))
                        {
                            int dwWritten;
                            success = WinDriveService.WritePrinter(hPrinter, pBytes, dwCount, out dwWritten);
                            WinDriveService.EndPagePrinter(hPrinter);
                        }
                        WinDriveService.EndDocPrinter(hPrinter);
                    }
                    WinDriveService.ClosePrinter(hPrinter);
                }
            }
            catch 
            {
                // On an exception the handle is closed and whatever success value has been reached
                // so far is returned.
                WinDriveService.ClosePrinter(hPrinter);
                return success;
            }

            return success;
        }


#pragma warning disable CA1416

        /// <summary>
        /// No connection is opened here: host and port are unused, Windows returns true, and
        /// Ethernet and any other type return false.
        /// </summary>
        public bool OpenConnection(string host, string port)
        {
            switch (_configuration.Type)
            {
                case PrinterType.Ethernet:
                    return false;

                case PrinterType.Windows:
                    return true;
            }
            return false;
        }
#pragma warning restore CA1416

        /// <summary>
        /// This adds the drawer sequence to the list for a later SendPrintString, whereas the
        /// overload below sends it at once as UTF-8 bytes.
        /// </summary>
        public void OpenDrawer(ref List<string> stringList)
        {
            stringList.Add(Convert.ToChar(27).ToString() + Convert.ToChar(112).ToString());
        }

        public void OpenDrawer()
        {
            string coreText = Convert.ToChar(27).ToString() + Convert.ToChar(112).ToString();
            SendPrintByteArray(Encoding.UTF8.GetBytes(coreText));
        }

    }
}
