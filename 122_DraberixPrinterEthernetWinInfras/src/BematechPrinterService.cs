/*
 * Turns lines of text into printer command strings and delivers them to a Bematech printer, either
 * over a TCP socket or through the Windows print spooler, as the configuration's Type selects on
 * each call. Callers build a list of strings with FormatPrint and the centering, barcode, cutter
 * and drawer helpers, then send it with SendPrintString, or send raw bytes with
 * SendPrintByteArray. On the socket path OpenConnection must succeed before any send, and
 * CloseConnection ends the connection. On the driver path SendBytesToPrinter opens and closes a
 * spooler job on every send. The socket and the configuration are instance state shared by all of
 * these calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Draberix.Printer.Application.Enums;
using Draberix.Printer.Application.Models;
using Draberix.Printer.Core.Helpers;
using Draberix.Printer.EthernetWin.Application.Contracts;
using Draberix.Printer.EthernetWin.Application.Enums;
using Draberix.Printer.EthernetWin.Application.Services;

namespace Draberix.Printer.EthernetWin.Infrastructure.Bematech
{
    public class BematechPrinterService : IEthernetWinPrinterService
    {
        /// <summary>
        /// Socket used for printing; a failed open or a close replaces it with a fresh one, so later
        /// opens on this instance can connect again.
        /// </summary>
        private System.Net.Sockets.Socket _socket = new System.Net.Sockets.Socket(
            System.Net.Sockets.SocketType.Stream,
            System.Net.Sockets.ProtocolType.IP);

        /// <summary>
        /// Starts with the constructor defaults, so Type keeps its enum default until a caller
        /// assigns a value.
        /// </summary>
        private BematechPrinterConfiguration _configuration = new BematechPrinterConfiguration();

        public EthernetWinPrinterManufacturer Manufacturer =>
            EthernetWinPrinterManufacturer.Bematech;

        public IEthernetWinPrinterConfiguration PrinterConfiguration
        {
            get => _configuration;
            // Only a BematechPrinterConfiguration is stored; the as cast turns any other
            // implementation into null.
            set => _configuration = value as BematechPrinterConfiguration;
        }

        #region FORMAT THERMIC PRINTER STRING
        /// <summary>
        /// Generate String bold
        /// </summary>
        /// <param name="text"></param>
        public string FormatFontBold(string text)
        {
            // Each format method begins with this same sequence (27, 97, 0), which differs from
            // InitiatesCentering only in its last value. Each one also normalizes accented
            // characters in the text.
            var formatedString = "";
            formatedString += Convert.ToChar(27) + Convert.ToChar(97).ToString() + Convert.ToChar(0).ToString();
            formatedString += Convert.ToChar(27) + Convert.ToChar(33).ToString() + Convert.ToChar(8).ToString();
            formatedString += text.NormalizeAccentedChars();
            // The command placed before the text is repeated after it with 0 in place of 8, so the
            // text sits between an opening and a closing command.
            formatedString += Convert.ToChar(27) + Convert.ToChar(33).ToString() + Convert.ToChar(0).ToString();

            return formatedString;
        }

        public string FormatFontCondensed(string text)
        {
            var formatedString = "";
            formatedString += Convert.ToChar(27) + Convert.ToChar(97).ToString() + Convert.ToChar(0).ToString();
            formatedString += Convert.ToChar(27) + Convert.ToChar(77).ToString() + Convert.ToChar(1).ToString();
            formatedString += text.NormalizeAccentedChars();
            // The command placed before the text is repeated after it with 0 in place of 1.
            formatedString += Convert.ToChar(27) + Convert.ToChar(77).ToString() + Convert.ToChar(0).ToString();

            return formatedString;
        }

        /// <summary>
        /// Generate String Bold && Condensed
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string FormatFontCondensedBold(string text)
        {
            var formatedString = "";
            formatedString += Convert.ToChar(27) + Convert.ToChar(97).ToString() + Convert.ToChar(0).ToString();
            formatedString += Convert.ToChar(27) + Convert.ToChar(33).ToString() + Convert.ToChar(8).ToString();
            formatedString += Convert.ToChar(27) + Convert.ToChar(77).ToString() + Convert.ToChar(1).ToString();
            formatedString += text.NormalizeAccentedChars();
            // Both commands opened before the text are repeated after it with 0 as their last
            // value.
            formatedString += Convert.ToChar(27) + Convert.ToChar(33).ToString() + Convert.ToChar(0).ToString();
            formatedString += Convert.ToChar(27) + Convert.ToChar(77).ToString() + Convert.ToChar(0).ToString();

            return formatedString;
        }

        /// <summary>
        /// Generate default string
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string FormatFontDefault(string text)
        {
            var formatedString = "";
            formatedString += Convert.ToChar(27) + Convert.ToChar(97).ToString() + Convert.ToChar(0).ToString();
            // Unlike the other format methods, nothing follows the text, so no closing command is
            // added.
            formatedString += text.NormalizeAccentedChars();

            return formatedString;
        }

        /// <summary>
        /// Generate String Expanded
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string FormatFontExpanded(string text)
        {
            var formatedString = "";
            formatedString += Convert.ToChar(27) + Convert.ToChar(97).ToString() + Convert.ToChar(0).ToString();
            formatedString += Convert.ToChar(27) + Convert.ToChar(33).ToString() + Convert.ToChar(16).ToString();
            formatedString += text.NormalizeAccentedChars();
            formatedString += Convert.ToChar(27) + Convert.ToChar(33).ToString() + Convert.ToChar(0).ToString();

            return formatedString;
        }

        /// <summary>
        /// Generate printer friendly string
        /// </summary>
        /// <param name="formatedTextList"></param>
        /// <param name="textList"></param>
        /// <param name="expanded"></param>
        /// <param name="bold"></param>
        /// <param name="condensed"></param>
        public virtual void FormatPrint(ref string formatedTextList, List<string> textList, bool expanded, bool bold = false, bool condensed = false)
        {
            // Appends to formatedTextList rather than replacing it, so the caller must pass it
            // empty or holding text meant to come first. Each line gets its newline before
            // formatting, so the closing commands come after the newline.
            foreach (var text in textList)
            {
                var tempText = text + "\n";

                // A line containing "senha: " (case-sensitive) is expanded even when condensed is
                // also set. For example, with expanded and condensed both true, "senha: 12" is
                // expanded while "total" is condensed. The bold flag is ignored for expanded
                // lines.
                if (text.Contains("senha: ") && expanded)
                {
                    tempText = this.FormatFontExpanded(tempText);
                }
                else if (condensed)
                {
                    tempText = bold ? this.FormatFontCondensedBold(tempText) : this.FormatFontCondensed(tempText);
                }
                else if (expanded)
                {
                    tempText = this.FormatFontExpanded(tempText);
                }
                else
                {
                    tempText = bold ? this.FormatFontBold(tempText) : this.FormatFontDefault(tempText);
                }

                formatedTextList = formatedTextList + tempText;
            }
        }
        #endregion

        #region SOCKET CONNECTION

        public bool OpenConnection(string host, string port)
        {
            // WindowDriver returns true without contacting anything, since the spooler connection
            // is made on each send. Any Type other than Socket or WindowDriver gives false.
            switch (this._configuration.Type)
            {
                case PrinterType.Socket:
                    int printerPort;

                    try
                    {
                        // A port string that is not a number throws here and lands in the catch,
                        // so the method reports false instead of throwing.
                        printerPort = Convert.ToInt32(port);

                        // SendTimeout is in milliseconds and applies to later Send calls, not to
                        // Connect.
                        this._socket.SendTimeout = 3000;
                        this._socket.Connect(host, printerPort);

                        return true;
                    }
                    catch
                    {
                        this._socket.Close();
                        this._socket = CreateSocket();
                        return false;
                    }
                case PrinterType.WindowDriver:
                    return true;
            }

            return false;
        }

        public void CloseConnection()
        {
            switch (this._configuration.Type)
            {
                case PrinterType.Socket:
                    // Shutting down both directions before Close lets pending data go out and lets
                    // the peer see the end of the connection.
                    this._socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                    // A fresh socket replaces the closed one so the next open can connect.
                    this._socket.Close();
                    this._socket = CreateSocket();
                    break;
                case PrinterType.WindowDriver:
                    break;
            }
        }
        /// <summary>
        /// Builds the same kind of socket as the field initializer; it is used whenever the socket
        /// is replaced.
        /// </summary>
        private static System.Net.Sockets.Socket CreateSocket()
        {
            return new System.Net.Sockets.Socket(
                System.Net.Sockets.SocketType.Stream,
                System.Net.Sockets.ProtocolType.IP);
        }
        #endregion


        #region EXTRA OPERATIONS

        /// <summary>
        /// Generate barcode 128
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public string GenerateBarcode128(string code)
        {
            // Begins with the command CloseCentering returns, then the one InitiatesCentering
            // returns, before the barcode setup commands.
            var ascii = Convert.ToChar(27) + Convert.ToChar(64).ToString();
            ascii += Convert.ToChar(27) + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();
            ascii += Convert.ToChar(29) + "f" + Convert.ToChar(0);
            ascii += Convert.ToChar(29) + "w" + Convert.ToChar(1);
            ascii += Convert.ToChar(29) + "h" + Convert.ToChar(50);
            // The length character counts the code plus the two values 123 and 66 sent ahead of
            // it, so a five-character code gives a length of 7.
            ascii += Convert.ToChar(29) + "k" + Convert.ToChar(73) + Convert.ToChar(code.Length + 2) + Convert.ToChar(123) + Convert.ToChar(66) + code;

            return ascii;
        }

        public byte[] GenerateQrcodeAscii(string data)
        {
            // The size counts the data plus the three bytes 0x31, 0x50, 0x30 that follow the size
            // field. For example, 300 characters give 303, which is sent low byte first as 47,
            // then 1.
            var dataSize = data.Length + 3;

            var print = new List<byte>();
            print.AddRange(new byte[] { 0x1d, 0x28, 0x6b, 0x04, 0x00, 0x31, 0x41, 0x32, 0x00 });

            print.AddRange(new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x43 }); // Set module size
            print.Add(0x04);

            print.Add(0x1d);
            print.Add(0x28);
            print.Add(0x6b);

            print.Add((byte)(dataSize % 0x100));
            print.Add((byte)(dataSize / 0x100));

            print.Add(0x31);
            print.Add(0x50);
            print.Add(0x30); //QR data storage

            // Data is encoded as ASCII, so any character outside that range becomes a '?' byte.
            print.AddRange(System.Text.Encoding.ASCII.GetBytes(data));

            // Print QR
            print.AddRange(new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x51, 0x30 });

            return print.ToArray();
        }

        public string CloseCentering()
        {
            // Returns the same two-character command that opens GenerateBarcode128.
            return Convert.ToChar(27) + Convert.ToChar(64).ToString();
        }

        public void Guilhotine(int lines, ref List<string> textList)
        {
            // The loop runs lines + 1 times because it uses <=, so lines = 1 adds two newlines
            // before the final command.
            for (var i = 0; i <= lines; i++)
            {
                textList.Add("\n");
            }

            textList.Add(String.Concat(Convert.ToChar(27), Convert.ToChar(105)));
        }

        public virtual bool SendPrintByteArray(byte[] textByteArray)
        {
            // The socket path needs a connection opened by OpenConnection. The driver path copies
            // the bytes into unmanaged memory for SendBytesToPrinter and frees that memory once
            // the call returns.
            switch (this._configuration.Type)
            {
                case PrinterType.Socket:
                    this._socket.Send(textByteArray);
                    return true;
                case PrinterType.WindowDriver:
                    var bytesPointer = Marshal.AllocHGlobal(textByteArray.Length);
                    Marshal.Copy(textByteArray, 0, bytesPointer, textByteArray.Length);

                    var bytesLength = textByteArray.Length;

                    var responseSend = SendBytesToPrinter(bytesPointer, bytesLength);
                    Marshal.FreeHGlobal(bytesPointer);

                    return responseSend;
            }

            return false;
        }

        public virtual bool SendPrintString(List<string> textList)
        {
            // The socket path sends UTF-8 bytes, while the driver path converts the text to the
            // system ANSI code page. Non-ASCII text can therefore reach the printer as different
            // bytes on each path.
            switch (_configuration.Type)
            {
                case PrinterType.Socket:
                    var bytesToSendSocket = new List<byte>();

                    foreach (var text in textList)
                    {
                        bytesToSendSocket.AddRange(System.Text.Encoding.UTF8.GetBytes(text));
                    }

                    _socket.Send(bytesToSendSocket.ToArray());

                    return true;
                case PrinterType.WindowDriver:
                    var textToSendWindow = "";

                    foreach (var itemText in textList)
                    {
                        textToSendWindow += itemText;
                    }

                    // The count passed on is the string's character count, taken before the ANSI
                    // conversion.
                    var bytesLengthWindow = textToSendWindow.Length;
                    var bytesPointerWindow = Marshal.StringToCoTaskMemAnsi(textToSendWindow);
                    var responseWindowSend = SendBytesToPrinter(bytesPointerWindow, bytesLengthWindow);

                    Marshal.FreeCoTaskMem(bytesPointerWindow);

                    return responseWindowSend;
            }

            return false;
        }

        /// <summary>
        /// Send print to windows printer driver
        /// </summary>
        /// <param name="pBytes"></param>
        /// <param name="dwCount"></param>
        /// <returns></returns>
        public bool SendBytesToPrinter(IntPtr pBytes, int dwCount)
        {
            var hPrinter = new IntPtr(0);
            // RAW tells the spooler to pass the bytes to the printer unchanged; the document name
            // only labels the job.
            var winDocInfo = new WinDocInfo { pDocName = "Dual DRABERIX", pDataType = "RAW" };

            var success = false;

            try
            {
                // Each End or Close call runs only when its matching Open or Start succeeded.
                // Success comes only from WritePrinter, so a failure at any earlier step returns
                // false. A null WindowsPrinterName throws at Normalize and is caught below.
                if (WinDriveService.OpenPrinter(this._configuration.WindowsPrinterName.Normalize(), out hPrinter, IntPtr.Zero))
                {
                    if (WinDriveService.StartDocPrinter(hPrinter, 1, winDocInfo))
                    {
                        if (WinDriveService.StartPagePrinter(hPrinter))
                        {
                            success = WinDriveService.WritePrinter(hPrinter, pBytes, dwCount, out _);
                            WinDriveService.EndPagePrinter(hPrinter);
                        }

                        WinDriveService.EndDocPrinter(hPrinter);
                    }

                    WinDriveService.ClosePrinter(hPrinter);
                }
            }
            catch
            {
                // Any exception closes the handle and returns the result recorded so far, which is
                // false unless WritePrinter had already succeeded.
                WinDriveService.ClosePrinter(hPrinter);

                return success;
            }

            return success;
        }

        public string InitiatesCentering()
        {
            // This is the same command that opens each format method, but with 1 as its last
            // value.
            return Convert.ToChar(27) + Convert.ToChar(97).ToString() + Convert.ToChar(1).ToString();
        }

        /// <summary>
        /// Generate open drawer command
        /// </summary>
        /// <param name="stringList"></param>
        public void OpenDrawer(ref List<string> stringList)
        {
            // Adds the drawer command to the list, so it is sent with the rest of the job.
            stringList.Add(Convert.ToChar(16).ToString() + Convert.ToChar(20) + "\x01\x00\x04");
        }

        /// <summary>
        /// Open drawer
        /// </summary>
        public void OpenDrawer()
        {
            // Sends the same drawer command at once through SendPrintByteArray, so on the socket
            // path a connection must already be open.
            var drawerOpenBytes = Convert.ToChar(16).ToString() + Convert.ToChar(20) + "\x01\x00\x04";
            this.SendPrintByteArray(Encoding.UTF8.GetBytes(drawerOpenBytes));
        }

        #endregion
    }
}
