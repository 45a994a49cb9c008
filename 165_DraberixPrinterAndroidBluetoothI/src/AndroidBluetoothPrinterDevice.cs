/*
 * Sends text and raw bytes to a paired Android Bluetooth printer, and builds the control-code
 * strings and byte arrays that go into those sends. Print and SendPrintByteArray each look up a
 * bonded device by name, open an RFCOMM socket, write once and close, then report the outcome
 * through an already completed Task. The FormatFont methods wrap one line in control codes, and
 * FormatPrint picks one of them for each line and joins the results. Guilhotine,
 * GenerateBarcode128, InitiatesCentering and GenerateQrcodeAscii produce further sequences. The
 * class has no fields, so its methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Bluetooth;
using Android.Content;
using Java.Util;
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using Draberix.Printer.Core.Helpers;
using Android.Graphics.Drawables;
using System.Threading.Tasks;

namespace Draberix.Printer.AndroidBluetooth.Infrastructure
{
    public class AndroidBluetoothPrinterDevice: IPrinterDevice
    {
        public void DoSomething(string msg, Drawable.ICallback callback)
        {
        }

        public AndroidBluetoothPrinterDevice(Context context)
        {
        }

        public async void SearchDevice()
        {
        }

        
        /// <summary>
        /// Print Method
        /// </summary>
        /// <param name="text"></param>
        /// <param name="deviceName"></param>
        /// <returns></returns>
        public Task<bool> Print(string text, string deviceName)
        {
            // The default adapter is disposed when Print returns. If the device has no adapter,
            // the null-conditional leaves device null and Print returns false.
            using var _bluetoothAdapter = Android.Bluetooth.BluetoothAdapter.DefaultAdapter;
            // Only bonded devices are searched, and names compare case-insensitively, so
            // "Printer01" matches a paired "PRINTER01"; the first match wins. deviceName must be
            // non-null, because this lookup runs outside the try block.
            var device = _bluetoothAdapter?.BondedDevices.Where(bd => bd?.Name?.ToLower().Equals(deviceName.ToLower()) ?? false).FirstOrDefault();

            if (device == null)
                return Task.FromResult(false);

            // try to connect and write the print text
            try
            {
                
                // The socket targets a fixed service UUID and is disposed at the end of the block,
                // even though it is also closed explicitly below.
                using var socket = device.CreateRfcommSocketToServiceRecord(UUID.FromString("00001101-0000-1000-8000-00805f9b34fb"));
                if (socket != null)
                {
                    // Connect blocks until the link is up or fails, and a failure here or in the
                    // write is caught below and becomes false. All of this runs before the Task is
                    // created, so the caller's thread carries the whole connection.
                    socket.Connect();
                    // UTF-8 writes characters up to 0x7F as one byte and higher ones as two or
                    // more, so control codes built as chars reach the printer unchanged only while
                    // they stay below 0x80.
                    var sendText = Encoding.UTF8.GetBytes(text);
                    socket.OutputStream?.Write(sendText, 0, sendText.Length);
                    socket.Close();

                    return Task.FromResult(true);
                }
            }
            catch 
            {
                return Task.FromResult(false);
            }

            return Task.FromResult(false);
        }

        public Task<bool> PrintQrCode(string text, string deviceName)
        {
            // No QR-specific encoding is applied; the text goes out exactly as Print sends it.
            return Print(text, deviceName);
            
        }

        public Task<bool> PrintBarcode(string text, string deviceName)
        {
            // Same as PrintQrCode: the text is passed to Print unchanged.
            return Print(text, deviceName);

        }

        /// <summary>
        /// SendPrintByteArray Method
        /// </summary>
        /// <param name="textByteArray"></param>
        /// <param name="deviceName"></param>
        /// <returns></returns>
        public Task SendPrintByteArray(byte[] textByteArray, string deviceName)
        {
            using var _bluetoothAdapter = Android.Bluetooth.BluetoothAdapter.DefaultAdapter;
            var device = _bluetoothAdapter?.BondedDevices.Where(bd => bd?.Name?.ToLower().Equals(deviceName.ToLower()) ?? false).FirstOrDefault();
    
            // The method is declared as Task, but every return is a Task<bool>, so the outcome is
            // still carried in the result.
            if(device == null)
                return Task.FromResult(false);

            // try to connect and write the print text
            try
            {
                // These are the same connection steps as Print, but the bytes are written as given
                // with no text encoding, so output from GenerateQrcodeAscii can go straight
                // through.
                using var socket = device?.CreateRfcommSocketToServiceRecord(UUID.FromString("00001101-0000-1000-8000-00805F9B34FB"));
                if (socket != null)
                {
                    socket?.Connect();
                    socket.OutputStream?.Write(textByteArray, 0, textByteArray.Length);
                    socket.Close();
                    return Task.FromResult(true);
                }
            }
            catch
            {
                return Task.FromResult(false);
            }

            return Task.FromResult(false);
        }

        public virtual string FormatFontBold(string text)
        {
            var formattedTextFinal = "";
            // Every format method starts with the 0x1B 0x61 command that InitiatesCentering sends
            // with argument 1, here with 0.
            formattedTextFinal += Convert.ToChar(Convert.ToChar(0x1B)).ToString() + Convert.ToChar(0x61) + Convert.ToChar(0x00);
            // 0x1B 0x21 0x08 is set before the text and 0x1B 0x21 0x00 is written after it, so the
            // setting ends with this line instead of carrying into the next one.
            formattedTextFinal += Convert.ToChar(Convert.ToChar(0x1B)).ToString() + Convert.ToChar(0x21) + Convert.ToChar(0x08);
            formattedTextFinal += StringHelper.NormalizeAccentedChars(text);
            formattedTextFinal += Convert.ToChar(Convert.ToChar(0x1B)).ToString() + Convert.ToChar(0x21) + Convert.ToChar(0x00);

            return formattedTextFinal;
        }

        public virtual string FormatFontCondensed(string text)
        {
            var formattedTextFinal = "";

            formattedTextFinal += Convert.ToChar(Convert.ToChar(0x1B)).ToString() + Convert.ToChar(0x61) + Convert.ToChar(0x00);
            // Condensed uses the separate 0x1B 0x4D command, switched on with 1 before the text
            // and off with 0 after it.
            formattedTextFinal += Convert.ToChar(Convert.ToChar(0x1B)).ToString() + Convert.ToChar(0x4d) + Convert.ToChar(0x01);
            formattedTextFinal += StringHelper.NormalizeAccentedChars(text);
            formattedTextFinal += Convert.ToChar(Convert.ToChar(0x1B)).ToString() + Convert.ToChar(0x4d) + Convert.ToChar(0x00);

            return formattedTextFinal;
        }

        public virtual string FormatFontCondensedBold(string text)
        {
            var formattedTextFinal = "";

            formattedTextFinal += Convert.ToChar(Convert.ToChar(0x1B)).ToString() + Convert.ToChar(0x61) + Convert.ToChar(0x00);
            formattedTextFinal += Convert.ToChar(Convert.ToChar(0x1B)).ToString() + Convert.ToChar(0x21) + Convert.ToChar(0x08);
            formattedTextFinal += Convert.ToChar(Convert.ToChar(0x1B)).ToString() + Convert.ToChar(0x4d) + Convert.ToChar(0x01);
            formattedTextFinal += StringHelper.NormalizeAccentedChars(text);
            // Both settings opened above are reset after the text, bold first and then condensed.
            formattedTextFinal += Convert.ToChar(Convert.ToChar(0x1B)).ToString() + Convert.ToChar(0x21) + Convert.ToChar(0x00);
            formattedTextFinal += Convert.ToChar(Convert.ToChar(0x1B)).ToString() + Convert.ToChar(0x4d) + Convert.ToChar(0x00);

            return formattedTextFinal;
        }

        public virtual string FormatFontDefault(string text)
        {
            var formattedTextFinal = "";

            formattedTextFinal += Convert.ToChar(Convert.ToChar(0x1B)).ToString() + Convert.ToChar(0x61) + Convert.ToChar(0x00);
            // No trailer follows, because default formatting opens no setting that needs
            // resetting.
            formattedTextFinal += StringHelper.NormalizeAccentedChars(text);

            return formattedTextFinal;
        }

        public virtual string FormatFontExpanded(string text)
        {
            var formattedTextFinal = "";

            formattedTextFinal += Convert.ToChar(Convert.ToChar(0x1B)).ToString() + Convert.ToChar(0x61) + Convert.ToChar(0x00);
            formattedTextFinal += Convert.ToChar(Convert.ToChar(0x1B)).ToString() + Convert.ToChar(0x21) + Convert.ToChar(0x20); //Expanded Font
            formattedTextFinal += StringHelper.NormalizeAccentedChars(text);
            // This is the same 0x1B 0x21 0x00 reset trailer that FormatFontBold uses.
            formattedTextFinal += Convert.ToChar(Convert.ToChar(0x1B)).ToString() + Convert.ToChar(0x21) + Convert.ToChar(0x00);
            
            return formattedTextFinal;
        }

        public virtual void FormatPrint(ref string formattedTextList, List<string> textList, bool expanded, bool bold = false, bool condensed = false)
        {
            foreach (var text in textList)
            {
                // The newline is added before formatting, so it sits inside the control codes and
                // the reset trailer comes after the line break.
                var textFormatted = text + "\n";
                // Expanded applies only when expanded is true and the line contains "senha: "
                // (case-sensitive). Any other line falls through to the condensed or bold
                // branches; for example, "senha: 42" with expanded=false and condensed=true prints
                // condensed.
                if ((text.Contains("senha: ")) & expanded)
                {
                    textFormatted = FormatFontExpanded(textFormatted);
                }
                else if (condensed)
                {
                    textFormatted = bold ? FormatFontCondensedBold(textFormatted) : FormatFontCondensed(textFormatted);
                }
                else
                {
                    textFormatted = bold ? FormatFontBold(textFormatted) : FormatFontDefault(textFormatted);
                }

                // Results are appended to whatever formattedTextList already held, so the caller's
                // prefix is kept and repeated calls accumulate.
                formattedTextList = formattedTextList + textFormatted;
            }
        }

        public virtual string GenerateBarcode128(string code)
        {
            // The sequence starts with 0x1B '@', followed by the header settings that come before
            // the barcode data.
            string ticket = Convert.ToChar(0x1B) + "@";
            ticket += Convert.ToChar(0x1B) + "a" + Convert.ToChar(1);
            ticket += Convert.ToChar(0x1D) + "f" + Convert.ToChar(0x0);
            ticket += Convert.ToChar(0x1D) + "w" + Convert.ToChar(1);
            ticket += Convert.ToChar(0x1D) + "h" + Convert.ToChar(50);
            // The count byte is code.Length + 2, which covers the two prefix bytes 0x7B 0x42 sent
            // before code; for "12345" it is 7.
            ticket += Convert.ToChar(0x1D) + "k" + Convert.ToChar(73) + Convert.ToChar(code.Length + 2) + Convert.ToChar(0x7B) + Convert.ToChar(0x42) + code;

            return ticket;
        }

        public byte[] GenerateQrcodeAscii(string data)
        {

            // The three extra bytes are 0x31 0x50 0x30, written just before the data. ASCII
            // encoding yields one byte per char, so data.Length equals the number of data bytes.
            int length = data.Length + 3;

            List<byte> array = new();

            // Header comando da impressora.
            array.AddRange(new byte[] { 0x1D, 0x28, 0x6B, 0x04, 0x00, 0x31, 0x41, 0x32, 0x00 });
            array.AddRange(new byte[] { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x31, 0x43, 0x04 });
            array.AddRange(new byte[] { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x31, 0x45, 0x31 });

            // 1ª QRCODE
            array.Add(29);
            array.Add(40);
            array.Add(107);

            // The length is written low byte first, then high byte; for 300 characters, 303 splits
            // into 47 and 1.
            array.Add((byte)(length % 256));
            array.Add((byte)(length / 256));

            array.Add(0x31);
            array.Add(0x50);
            array.Add(0x30);

            array.AddRange(Encoding.ASCII.GetBytes(data));

            // A fixed trailer closes the sequence after the data.
            array.AddRange(new byte[] { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x31, 0x51, 0x30 });

            return array.ToArray();
        }

        public string InitiatesCentering()
        {
            return Convert.ToChar(Convert.ToChar(0x1B)).ToString() + Convert.ToChar(0x61) + Convert.ToChar(0x1);
        }

        public void Guilhotine(int lines, ref List<string> textList)
        {
            // The loop bound is inclusive, so lines = 3 adds four newlines before the cut
            // commands.
            for (var i = 0; i <= lines; i++)
            {
                textList.Add("\n");
            }
            // Two cut commands follow as separate list entries, each ending with a zero argument.
            textList.Add(Convert.ToChar(Convert.ToChar(0x1D)) + "V" + Convert.ToChar(0x42) + Convert.ToChar(0x00));
            textList.Add(Convert.ToChar(Convert.ToChar(0x1D)) + "V" + Convert.ToChar(0x41) + Convert.ToChar(0x00));
        }

        public Task<bool> Print(byte[] data)
        {
            return Task.FromResult(true);
        }

        public Task<bool> Print(ObjectPrinter text)
        {
            return Task.FromResult(true);
        }
    }
}
