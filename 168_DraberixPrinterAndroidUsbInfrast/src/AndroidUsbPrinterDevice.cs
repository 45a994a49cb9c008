/*
 * Builds printer command strings and byte arrays for text styles, CODE128 barcodes and QR codes,
 * and sends raw bytes to a USB printer through an Android USB connection. The formatting methods
 * each return a string that starts with an escape sequence (char 27), followed by text passed
 * through StringHelper.NormalizeAccentedChars. FormatPrint chooses one of these per line and
 * appends the result to a caller-owned string. Print(byte[]) uses the connection and endpoint
 * given to the constructor, so those must be set before it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.Content;
using Android.Hardware.Usb;
using Draberix.Printer.Application.Services;
using Draberix.Printer.Application.Models;
using Draberix.Printer.Core.Helpers;
using Android.Graphics;

namespace Draberix.Printer.AndroidUsb.Infrastructure
{
    public class AndroidUsbPrinterDevice : IPrinterDevice
    {
        /// <summary>
        /// Held as public fields and read by Print(byte[]); the null-conditional calls there let it
        /// run without throwing when the connection is null.
        /// </summary>
        public UsbDeviceConnection UsbDeviceConnection;
        public UsbEndpoint UsbEndpoint;
        public Context Context;
        public AndroidUsbPrinterDevice(UsbDeviceConnection connection, UsbEndpoint usbEndpoint, Context context)
        {
            UsbDeviceConnection = connection;
            UsbEndpoint = usbEndpoint;
            Context = context;
        }
        /// <summary>
        /// Writes the same leading sequence as every formatter, then a 27,33,8 command before the
        /// text and 27,33,0 after it, so the change applies only to this text.
        /// </summary>
        public string FormatFontBold(string text)
        {
            var FormattedTextString = "";

            FormattedTextString += Convert.ToChar(27).ToString() + Convert.ToChar(97) + Convert.ToChar(0);

            FormattedTextString += Convert.ToChar(27).ToString() + Convert.ToChar(33) + Convert.ToChar(8);

            FormattedTextString += StringHelper.NormalizeAccentedChars(text);

            FormattedTextString += Convert.ToChar(27).ToString() + Convert.ToChar(33) + Convert.ToChar(0);

            return FormattedTextString;
        }
        /// <summary>
        /// Follows the pattern of FormatFontBold, with the 27,77 command set to 1 before the text
        /// and back to 0 after it.
        /// </summary>
        public virtual string FormatFontCondensed(string text)
        {
            var FormattedTextString = "";

            FormattedTextString += Convert.ToChar(27).ToString() + Convert.ToChar(97) + Convert.ToChar(0);

            FormattedTextString += Convert.ToChar(27).ToString() + Convert.ToChar(77) + Convert.ToChar(1);

            FormattedTextString += StringHelper.NormalizeAccentedChars(text);

            FormattedTextString += Convert.ToChar(27).ToString() + Convert.ToChar(77) + Convert.ToChar(0);

            return FormattedTextString;
        }
        /// <summary>
        /// Turns on both the 27,33 and the 27,77 settings before the text and sets each back to 0
        /// after it, so the next string starts from zero values for both.
        /// </summary>
        public virtual string FormatFontCondensedBold(string text)
        {
            var FormattedTextString = "";

            FormattedTextString += Convert.ToChar(27).ToString() + Convert.ToChar(97) + Convert.ToChar(0);

            FormattedTextString += Convert.ToChar(27).ToString() + Convert.ToChar(33) + Convert.ToChar(8);

            FormattedTextString += Convert.ToChar(27).ToString() + Convert.ToChar(77) + Convert.ToChar(1);

            FormattedTextString += StringHelper.NormalizeAccentedChars(text);

            FormattedTextString += Convert.ToChar(27).ToString() + Convert.ToChar(33) + Convert.ToChar(0);

            FormattedTextString += Convert.ToChar(27).ToString() + Convert.ToChar(77) + Convert.ToChar(0);

            return FormattedTextString;
        }
        /// <summary>
        /// Unlike the other formatters, it sends no command after the text, so any setting left on
        /// by an earlier string stays in effect.
        /// </summary>
        public virtual string FormatFontDefault(string text)
        {
            var FormattedTextString = "";

            FormattedTextString += Convert.ToChar(27).ToString() + Convert.ToChar(97) + Convert.ToChar(0);

            FormattedTextString += StringHelper.NormalizeAccentedChars(text);

            return FormattedTextString;
        }

        public virtual string FormatFontExpanded(string text)
        {
            var FormattedTextString = "";

            FormattedTextString += Convert.ToChar(27).ToString() + Convert.ToChar(97) + Convert.ToChar(0);

            FormattedTextString += Convert.ToChar(27).ToString() + Convert.ToChar(33) + Convert.ToChar(16);
            FormattedTextString += StringHelper.NormalizeAccentedChars(text);
            FormattedTextString += Convert.ToChar(27).ToString() + Convert.ToChar(33) + Convert.ToChar(0);

            return FormattedTextString;
        }

        /// <summary>
        /// Each entry gets a trailing newline before formatting, and the result is appended to
        /// formattedtextList, so existing content is kept and an empty list leaves it unchanged. A
        /// line containing "senha: " is expanded when expanded is true, even if condensed is also
        /// set. Otherwise condensed wins over expanded, and bold is applied only on the condensed
        /// or default paths. Example: expanded=true, condensed=true gives condensed output for
        /// "total" but expanded output for "senha: 12".
        /// </summary>
        public virtual void FormatPrint(ref string formattedtextList, List<string> textList, bool expanded, bool bold = false, bool condensed = false)
        {
            foreach (var text in textList)
            {
                var textPrint = text + "\n";
                if (text.Contains("senha: ") && expanded)
                    textPrint = FormatFontExpanded(textPrint);
                else if (condensed)
                    textPrint = bold ? FormatFontCondensedBold(textPrint) : FormatFontCondensed(textPrint);
                else if (expanded)
                    textPrint = FormatFontExpanded(textPrint);
                else
                    textPrint = bold ? FormatFontBold(textPrint) : FormatFontDefault(textPrint);
                formattedtextList = formattedtextList + textPrint;
            }
        }

        /// <summary>
        /// Builds the whole barcode job as one string, starting with a 27,64 command and then
        /// setting layout before the data.
        /// </summary>
        public string GenerateBarcode128(string code)
        {
            //Iniciar impressora
            var codeFormated = Convert.ToChar(27) + System.Convert.ToChar(64).ToString();

            //Centralizar Barra
            codeFormated += Convert.ToChar(27).ToString() + Convert.ToChar(97) + Convert.ToChar(1);

            //Altura do código de barras
            codeFormated += Convert.ToChar(29).ToString() + Convert.ToChar(104) + Convert.ToChar(50);

            //Largura
            codeFormated += Convert.ToChar(29).ToString() + Convert.ToChar(119) + Convert.ToChar(2);

            //Posição dos caracteres HRI -> None
            codeFormated += Convert.ToChar(29).ToString() + Convert.ToChar(72) + Convert.ToChar(0);

            //Fonte dos caracteres HRI
            codeFormated += Convert.ToChar(29).ToString() + Convert.ToChar(102) + Convert.ToChar(50);

            // Imprime código de barra 128
            codeFormated += Convert.ToChar(29).ToString() + Convert.ToChar(107) + Convert.ToChar(73) + Convert.ToChar(code.Length + 2) + Convert.ToChar(123) + Convert.ToChar(66) + code;
            return codeFormated;
        }

        /// <summary>
        /// Returns four command groups in order: 0x41 with 0x32, the 0x43 group with 0x04, the data
        /// store group, and a final 0x51 group. The byte array must be sent as a whole for the data
        /// to be both stored and printed.
        /// </summary>
        public byte[] GenerateQrcodeAscii(string data)
        {

            // The stored length covers the three bytes 0x31, 0x50, 0x30 plus the data. It is split
            // low byte first: for example, 300 chars gives 303, so pL = 47 and pH = 1.
            var store_len = data.Length + 3;
            var store_pL = store_len % 256;
            var store_pH = store_len / 256;

            var newData = new List<byte>();
            newData.AddRange(new byte[] {0x1d,0x28,0x6b,0x04, 0x00, 0x31, 0x41, 0x32, 0x00});

            //tamanho
            newData.AddRange(new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x43 });
            newData.Add(0x04);

            newData.Add(0x1d);
            newData.Add(0x28);
            newData.Add(0x6b);
            newData.Add(((byte)(store_pL)));
            newData.Add(((byte)(store_pH)));
            newData.Add(0x31);
            newData.Add(0x50);
            newData.Add(0x30);

            // Encoding.ASCII writes one byte per char and replaces non-ASCII chars with '?', which
            // keeps the byte count equal to data.Length as used in store_len.
            newData.AddRange(Encoding.ASCII.GetBytes(data));
            // print
            newData.AddRange(new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x51, 0x30 });

            return newData.ToArray();
        }

        #region "Guillotine"

        public void Guilhotine(int lines, ref List<string> textList)
        {
        }

        #endregion

        public string InitiatesCentering()
        {
            return Convert.ToChar(27).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(1);
        }

        #region "Public Functions"

        /// <summary>
        /// Sends a seven-byte header by control transfer (request 0x20) once, before any bulk
        /// attempt, and ignores its result.
        /// </summary>
        public Task<bool> Print(byte[] text)
        {
            byte[] header = { 0x00, 0x4B, 0x00, 0x00, 0x00, 0x00, 0x08 };
            UsbDeviceConnection?.ControlTransfer(UsbAddressing.Out, 0x20, 0, 0, header, 0x07, 0);
            var count = 0;
            // The bulk transfer is tried up to five times, when it throws or returns a negative
            // value. The result is false if every attempt fails.
            do
            {
                try
                {
                    // Each attempt sends the whole array with a 500 ms timeout; any non-negative
                    // byte count counts as success.
                    var sent = UsbDeviceConnection?.BulkTransfer(UsbEndpoint, text, text.Length, 500);
                    if (!(sent < 0))
                        return Task.FromResult(true);
                }
                catch (Exception)
                {
                }

                count++;
            } while (5 > count);
            return Task.FromResult(false);
        }
        /// <summary>
        /// Returns a completed task with true and uses neither argument; PrintBarcode, PrintQrCode
        /// and SendPrintByteArray below do the same.
        /// </summary>
        public Task<bool> Print(string text, string deviceName)
        {
            return Task.FromResult(true);
        }
        public Task<bool> Print(ObjectPrinter text)
        {
            return Task.FromResult(true);
        }
        public Task<bool> PrintBarcode(string text, string deviceName)
        {
            return Task.FromResult(true);
        }
        public Task<bool> PrintQrCode(string text, string deviceName)
        {
            return Task.FromResult(true);
        }
        public Task SendPrintByteArray(byte[] textByteArray, string deviceName)
        {
            return Task.FromResult(true);
        }

        #endregion
    }
}
