/*
 * Builds printer command sequences as strings or byte arrays and sends them either over a TCP
 * socket or through the Windows spooler, chosen by the configuration's Type. The formatting and
 * barcode methods only produce output for the caller to pass to SendPrintString or
 * SendPrintByteArray, while Guilhotine(int) and OpenDrawer() send at once. For the network type
 * OpenConnection must succeed before any send, and CloseConnection ends the connection. For the
 * Windows type each send opens and closes the named printer by itself, so open and close only
 * return.
 */
using Draberix.Printer.Application.Enums;
using Draberix.Printer.Application.Models;
using Draberix.Printer.Core.Helpers;
using Draberix.Printer.EthernetWin.Application.Contracts;
using Draberix.Printer.EthernetWin.Application.Services;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;

namespace Draberix.Printer.EthernetWin.Infrastructure.Default
{
    public  class DefaultPrinterService : IEthernetWinPrinterService
    {
        /// <summary>
        /// One socket at a time; after a failed open or a close it is closed and replaced with a new
        /// one.
        /// </summary>
        Socket _socket = new Socket(SocketType.Stream, ProtocolType.IP);
        /// <summary>
        /// The one configuration every method reads; its Type decides which branch each switch
        /// takes.
        /// </summary>
        private DefaultPrinterConfiguration _configuration = new DefaultPrinterConfiguration();

        /// <summary>
        /// The setter keeps only DefaultPrinterConfiguration instances; any other implementation
        /// leaves the field null, and the next switch on Type then fails.
        /// </summary>
        public IEthernetWinPrinterConfiguration PrinterConfiguration
        {
            get => _configuration;
            set => _configuration = value as DefaultPrinterConfiguration;
        }

        /// <summary>
        /// This is the same three-character sequence the FormatFont methods put first;
        /// InitiatesCentering differs only in its last character, 1 instead of 0.
        /// </summary>
        public string CloseCentering() 
        {
            string result = Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(0).ToString();
            return result;
        }

        /// <summary>
        /// Call on the network type only after OpenConnection succeeded. Any other type has no
        /// connection state to release and falls through.
        /// </summary>
        public virtual void CloseConnection()
        {
            switch (_configuration.Type)
            {
                case PrinterType.ETHERNETNETWORK:
                    // Shutdown before Close so pending output is flushed; a new socket replaces
                    // the closed one so the next open can connect again.
                    _socket.Shutdown(SocketShutdown.Both);
                    _socket.Close();
                    _socket = new Socket(SocketType.Stream, ProtocolType.IP);
                    return;
                case PrinterType.ETHERNETWINDOWS:
                    return;
            }
        }

        /// <summary>
        /// Encloses the text between the command with argument 8 and the same command with argument
        /// 0, so the setting covers only this text. FormatFontExpanded uses the same command with
        /// argument 16.
        /// </summary>
        public virtual string FormatFontBold(string text)
        {
            string result = "";
            result += Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(0).ToString();
            result += Convert.ToChar(27).ToString() + Convert.ToChar(33).ToString() + Convert.ToChar(0b00001000).ToString();
            result += StringHelper.NormalizeAccentedChars(text);
            result += Convert.ToChar(27).ToString() + Convert.ToChar(33).ToString() + Convert.ToChar(0).ToString();
            return result;
        }

        /// <summary>
        /// Same pattern with a different command, argument 1 before the text and 0 after.
        /// </summary>
        public virtual string FormatFontCondensed(string text)
        {
            string result = "";
            result += Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(0).ToString();
            result += Convert.ToChar(27).ToString() + Convert.ToChar(77).ToString() + Convert.ToChar(1).ToString();
            result += StringHelper.NormalizeAccentedChars(text);
            result += Convert.ToChar(27).ToString() + Convert.ToChar(77).ToString() + Convert.ToChar(0).ToString();
            return result;
        }

        /// <summary>
        /// Opens both the bold and the condensed commands before the text and closes both after it.
        /// </summary>
        public virtual string FormatFontCondensedBold(string text)
        {
            string result = "";
            result += Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(0).ToString();
            result += Convert.ToChar(27).ToString() + Convert.ToChar(33).ToString() + Convert.ToChar(0b00001000).ToString();
            result += Convert.ToChar(27).ToString() + Convert.ToChar(77).ToString() + Convert.ToChar(1).ToString();
            result += StringHelper.NormalizeAccentedChars(text);
            result += Convert.ToChar(27).ToString() + Convert.ToChar(33).ToString() + Convert.ToChar(0).ToString();
            result += Convert.ToChar(27).ToString() + Convert.ToChar(77).ToString() + Convert.ToChar(0).ToString();
            return result;
        }

        /// <summary>
        /// Unlike the other FormatFont methods it adds no closing sequence, only the leading
        /// sequence and the normalized text.
        /// </summary>
        public virtual string FormatFontDefault(string text)
        {
            string result = "";
            result += Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(0).ToString();
            result += StringHelper.NormalizeAccentedChars(text);
            return result;
        }

        public virtual string FormatFontExpanded(string text)
        {
            string result = "";
            result += Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(0).ToString();
            result += Convert.ToChar(27).ToString() + Convert.ToChar(33).ToString() + Convert.ToChar(0b00010000).ToString();
            result += StringHelper.NormalizeAccentedChars(text);
            result += Convert.ToChar(27).ToString() + Convert.ToChar(33).ToString() + Convert.ToChar(0).ToString();
            return result;
        }

        /// <summary>
        /// Appends every entry to the caller's string, each with its own leading and closing
        /// sequences. Bold is honoured only in the condensed and plain branches, and expanded
        /// output ignores it.
        /// </summary>
        public virtual void FormatPrint(ref string formattedTextList, List<string> textList, bool expanded, bool bold = false, bool condensed = false)
        {
            foreach (string textValue in textList)
            {
                // The newline is added before formatting, so it falls inside the styled span.
                var text = textValue + "\n";
                // This test only changes the result when both condensed and expanded are true.
                // Then a line such as "senha: 12" prints expanded while every other line prints
                // condensed. If only expanded is true, every line is expanded anyway.
                if (textValue.Contains("senha: ") && expanded)
                {
                    text = FormatFontExpanded(text);
                }
                else if(condensed)
                {
                    var isBold = bold;
                    if (isBold)
                        text = FormatFontCondensedBold(text);
                    else
                        text = FormatFontCondensed(text);
                }
                else if (expanded)
                {
                    text = FormatFontExpanded(text);
                }
                else
                {
                    if (bold)
                        text = FormatFontBold(text);
                    else
                        text = FormatFontDefault(text);
                }
                formattedTextList += text;
            }
        }

        /// <summary>
        /// Returns a string for the caller to send. The length character counts the code plus the
        /// two characters 123 and 66 placed before it, so "ABC123" gives 8.
        /// </summary>
        public virtual string GenerateBarcode128(string code)
        {
            string result = Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString();
            result += Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();
            result += Convert.ToChar(29).ToString() + "f" + Convert.ToChar(0).ToString();
            result += Convert.ToChar(29).ToString() + "w" + Convert.ToChar(1).ToString();
            result += Convert.ToChar(29).ToString() + "h" + Convert.ToChar(50).ToString();
            result += Convert.ToChar(29).ToString() + "k" + Convert.ToChar(73).ToString() + Convert.ToChar(code.Length + 2).ToString() + Convert.ToChar(123).ToString() + Convert.ToChar(66).ToString() + code;
            return result;
        }

        /// <summary>
        /// Emits two fixed setup commands, the data block and a final fixed command. The block
        /// length is the data length plus 3, split into a low byte and a high byte: 300 characters
        /// give 303, so PL is 47 and PH is 1. The length is counted from data.Length, which matches
        /// the ASCII byte count because Encoding.ASCII turns each character, including any
        /// non-ASCII one (written as '?'), into one byte.
        /// </summary>
        public byte[] GenerateQrcodeAscii(string data)
        {
            var PL = (data.Length + 3) % 256;
            var PH = (data.Length + 3) / 256;
            var lista = new List<byte>();
            lista.AddRange(new byte[] { 0x1D, 0x28, 0x6B, 0x04, 0x00, 0x31, 0x41, 0x32, 0x00 });
            lista.AddRange(new byte[] { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x31, 0x43, 0x04 });
            lista.Add(0x1D);
            lista.Add(0x28);
            lista.Add(0x6B);
            lista.Add((byte)PL);
            lista.Add((byte)PH);
            lista.Add(0x31);
            lista.Add(0x50);
            lista.Add(0x30);
            lista.AddRange(Encoding.ASCII.GetBytes(data));
            lista.AddRange(new byte[] { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x31, 0x51, 0x30 });
            return lista.ToArray();
        }

        /// <summary>
        /// The loop runs lines + 1 times, so the default of 1 feeds two newlines before the cut
        /// command. All characters are below 128, so UTF-8 keeps each one a single byte. The send
        /// result is discarded.
        /// </summary>
        public void Guilhotine(int lines)
        {
            string GUILHOTINE = "";
            for (var i = 0; i <= lines; i++)
            {
                GUILHOTINE += "\n";
            }
            GUILHOTINE += Convert.ToChar(29).ToString() + Convert.ToChar(86).ToString() + Convert.ToChar(0).ToString();
            SendPrintByteArray(Encoding.UTF8.GetBytes(GUILHOTINE));
        }

        /// <summary>
        /// Adds the same feeds and cut command as separate list entries instead of sending them.
        /// </summary>
        public void Guilhotine(int lines, ref List<string> textList)
        {
            for (var i = 0; i <= lines; i++)
            {
                textList.Add("\n");
            }
            textList.Add(Convert.ToChar(29).ToString() + Convert.ToChar(86).ToString() + Convert.ToChar(0).ToString());
        }

        public string InitiatesCentering()
        {
            string result = Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();
            return result;
        }

        /// <summary>
        /// The network branch needs a socket connected by OpenConnection. The Windows branch copies
        /// the bytes to unmanaged memory for the spooler call and frees them afterwards;
        /// SendBytesToPrinter catches its own exceptions, so the free always runs. Any other Type
        /// returns false.
        /// </summary>
        public virtual bool SendPrintByteArray(byte[] textByteArray)
        {
            switch (_configuration.Type)
            {
                case PrinterType.ETHERNETNETWORK:
                    _socket.Send(textByteArray);
                    return true;
                case PrinterType.ETHERNETWINDOWS:
                    IntPtr pBytes = Marshal.AllocHGlobal(textByteArray.Length);
                    Marshal.Copy(textByteArray, 0, pBytes, textByteArray.Length);
                    Int32 dwCount = textByteArray.Length;

                    var result = SendBytesToPrinter(pBytes, dwCount);

                    Marshal.FreeHGlobal(pBytes);
                    return result;
            }
            return false;
        }

        /// <summary>
        /// The two transports encode differently. The network branch converts each entry to UTF-8
        /// and sends everything in one call. The Windows branch joins the entries, marshals them
        /// with the system ANSI code page and passes the character count as the byte count. Any
        /// other Type returns false.
        /// </summary>
        public virtual bool SendPrintString(List<string> textList)
        {
            switch (_configuration.Type)
            {
                case PrinterType.ETHERNETNETWORK:
                    var byteList = new List<byte>();
                    foreach (string text in textList)
                    {
                        byteList.AddRange(Encoding.UTF8.GetBytes(text));
                    }

                    _socket.Send(byteList.ToArray());
                    return true;
                case PrinterType.ETHERNETWINDOWS:
                    string textFormated = "";
                    foreach (string text in textList)
                    {
                        textFormated += text;

                    }

                    Int32 textSize = textFormated.Length;
                    IntPtr pBytes = Marshal.StringToCoTaskMemAnsi(textFormated);

                    var result = SendBytesToPrinter(pBytes, textSize);

                    Marshal.FreeCoTaskMem(pBytes);
                    return result;
            }
            return false;
        }

        /// <summary>
        /// Each End or Close call runs only when its matching Open or Start succeeded, and the
        /// result is WritePrinter's result alone. The RAW data type makes the spooler pass the
        /// bytes to the printer unchanged.
        /// </summary>
        public bool SendBytesToPrinter(IntPtr pBytes, Int32 dwCount)
        {
            IntPtr hPrinter = new IntPtr(0);
            WinDocInfo di = new WinDocInfo
            {
                pDocName = "Dual DRABERIX",
                pDataType = "RAW"
            };
            bool bSuccess = false;

            try
            {
                if (WinDriveService.OpenPrinter(this._configuration.WindowsPrinterName.Normalize(), out hPrinter, IntPtr.Zero))
                {
                    if (WinDriveService.StartDocPrinter(hPrinter, 1, di))
                    {
                        if (WinDriveService.StartPagePrinter(hPrinter))
                        {
                            int dwWritten;
                            bSuccess = WinDriveService.WritePrinter(hPrinter, pBytes, dwCount, out dwWritten);
                            WinDriveService.EndPagePrinter(hPrinter);
                        }

                        WinDriveService.EndDocPrinter(hPrinter);
                    }

                    WinDriveService.ClosePrinter(hPrinter);
                }
            }
            catch
            {
                // Any exception, including a null WindowsPrinterName reaching Normalize, ends
                // here. The handle is closed and bSuccess is returned as set so far.
                WinDriveService.ClosePrinter(hPrinter);
                return bSuccess;
            }

            return bSuccess;
        }

        /// <summary>
        /// Uses the host and port arguments, not the configuration's Host and Port. The Windows
        /// type returns true without contacting the printer, and any other type returns false.
        /// </summary>
        public bool OpenConnection(string host, string port)
        {
            switch (_configuration.Type)
            {
                case PrinterType.ETHERNETNETWORK:
                    try
                    {
                        // A non-numeric or out-of-range port throws here and is handled by the
                        // catch below, which returns false.
                        var portNumber = Convert.ToInt32(port);
                        // The 3000 ms timeout applies to later Send calls on this socket, not to
                        // Connect.
                        _socket.SendTimeout = 3000;
                        _socket.Connect(host, portNumber);
                        return true;
                    }
                    catch
                    {
                        _socket.Close();
                        _socket = new Socket(SocketType.Stream, ProtocolType.IP);
                        return false;
                    }
                case PrinterType.ETHERNETWINDOWS:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Appends one entry that issues the same command twice, with second argument 0 and then 1.
        /// </summary>
        public void OpenDrawer(ref List<string> stringList)
        {
            stringList.Add(Convert.ToChar(27).ToString() + Convert.ToChar(112).ToString() + Convert.ToChar(0).ToString() + Convert.ToChar(0x3C).ToString() + Convert.ToChar(0x78).ToString() + Convert.ToChar(27).ToString() + Convert.ToChar(112).ToString() + Convert.ToChar(1).ToString() + Convert.ToChar(0x3C).ToString() + Convert.ToChar(0x78).ToString());
        }

        /// <summary>
        /// Sends the same sequence at once instead of queuing it; the send result is discarded.
        /// </summary>
        public void OpenDrawer()
        {
            var OPENDRAWER = Convert.ToChar(27).ToString() + Convert.ToChar(112).ToString() + Convert.ToChar(0).ToString() + Convert.ToChar(0x3C).ToString() + Convert.ToChar(0x78).ToString() + Convert.ToChar(27).ToString() + Convert.ToChar(112).ToString() + Convert.ToChar(1).ToString() + Convert.ToChar(0x3C).ToString() + Convert.ToChar(0x78).ToString();
            SendPrintByteArray(Encoding.UTF8.GetBytes(OPENDRAWER));
        }
    }
}
