/*
 * Builds printer control strings and byte sequences, and sends text or bytes over a Bluetooth
 * RFCOMM socket to the bonded device that matches a fixed hardware address. The Format methods
 * wrap normalized text in control sequences that start with char 27. FormatPrint picks one of them
 * for each line and appends the result to a string the caller owns, and Guilhotine appends
 * trailing newlines and two control strings to a list. Print, PrintQrCode and PrintBarcode send a
 * string as UTF-8, while SendPrintByteArray writes raw bytes, and each of them opens, writes and
 * closes its own connection. The class has no fields, so calls share no state and only need the
 * output built before it is sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.Bluetooth;
using Android.Content;
using Android.Graphics.Drawables;
using Java.Util;
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using Draberix.Printer.Core.Helpers;

namespace Draberix.Printer.NanoSunmi.Infrastructure
{
    public class SunmiInternalPrinterDevice : IPrinterDevice
    {

        public void DoSomething(string msg, Drawable.ICallback callback)
        {

        }

        public SunmiInternalPrinterDevice(Context context)
        {
        }
        public async void SearchDevice()
        {
        }
        /// <summary>
        /// Looks up the bonded device by its fixed address, opens an RFCOMM socket to it, connects,
        /// writes the UTF-8 bytes of text and closes the socket.
        /// </summary>
        public Task<bool> Print(string text, string deviceName)
        {
            using (var adapter = BluetoothAdapter.DefaultAdapter)
            {
                var devicesName = adapter?.BondedDevices?.Select(i => i.Name).ToList();
            }

            using (var adapter = BluetoothAdapter.DefaultAdapter)
            {
                // Takes the first bonded device whose address matches; if the adapter or its
                // bonded set is null, the null-conditional chain yields null instead of throwing.
                var btShareDevice = adapter?.BondedDevices?.Where(bd => bd?.Address == "00:11:22:33:44:55").FirstOrDefault();
                try
                {
                    // The using block disposes the socket even when Connect or Write throws, so a
                    // failed attempt does not leave the connection object behind.
                    using (var socket = btShareDevice?.CreateRfcommSocketToServiceRecord(UUID.FromString("00001101-0000-1000-8000-00805f9b34fb")))
                    {
                        socket?.Connect();
                        byte[] dataToSend = Encoding.UTF8.GetBytes(text);
                        socket?.OutputStream?.Write(dataToSend, 0, dataToSend.Length);
                        socket?.Close();
                        // The task is already completed when it is returned; connecting and
                        // writing run synchronously on the caller's thread before this line is
                        // reached.
                        return Task.FromResult(true);
                    }
                }
                catch
                { return Task.FromResult(false); }
            }
        }

        /// <summary>
        /// Follows the same path as Print and adds no QR commands of its own, so any control
        /// sequence must already be inside text before it is encoded as UTF-8.
        /// </summary>
        public Task<bool> PrintQrCode(string text, string deviceName)
        {
            using (var adapter = BluetoothAdapter.DefaultAdapter)
            {
                var btShareDevice = adapter?.BondedDevices?.Where(bd => bd?.Address == "00:11:22:33:44:55").FirstOrDefault();
                try
                {
                    using (var socket = btShareDevice?.CreateRfcommSocketToServiceRecord(UUID.FromString("00001101-0000-1000-8000-00805F9B34FB")))
                    {
                        socket?.Connect();
                        byte[] dataToSend = Encoding.UTF8.GetBytes(text);
                        socket?.OutputStream?.Write(dataToSend, 0, dataToSend.Length);
                        socket?.Close();
                        return Task.FromResult(true);
                    }
                }
                catch (Exception)
                { return Task.FromResult(false); }
            }

        }

        /// <summary>
        /// Same connect, write and close path as Print; text is sent unchanged apart from UTF-8
        /// encoding, so output from GenerateBarcode128 can be passed in directly.
        /// </summary>
        public Task<bool> PrintBarcode(string text, string deviceName)
        {
            using (var adapter = BluetoothAdapter.DefaultAdapter)
            {
                var btShareDevice = adapter?.BondedDevices?.Where(bd => bd?.Address == "00:11:22:33:44:55").FirstOrDefault();
                try
                {
                    using (var socket = btShareDevice?.CreateRfcommSocketToServiceRecord(UUID.FromString("00001101-0000-1000-8000-00805F9B34FB")))
                    {
                        socket?.Connect();
                        byte[] dataToSend = Encoding.UTF8.GetBytes(text);
                        socket?.OutputStream?.Write(dataToSend, 0, dataToSend.Length);
                        socket?.Close();
                        return Task.FromResult(true);
                    }
                }
                catch (Exception)
                { return Task.FromResult(false); }
            }
        }

        /// <summary>
        /// Writes the bytes exactly as given, with no encoding step, which fits the byte array
        /// returned by GenerateQrcodeAscii. The completed Task&lt;bool&gt; is returned as a plain
        /// Task, so callers only see the flag if they cast.
        /// </summary>
        public Task SendPrintByteArray(byte[] textByteArray, string deviceName)
        {
            using (var adapter = BluetoothAdapter.DefaultAdapter)
            {
                var btShareDevice = adapter?.BondedDevices?.Where(bd => bd?.Address == "00:11:22:33:44:55").FirstOrDefault();
                try
                {
                    using (var socket = btShareDevice?.CreateRfcommSocketToServiceRecord(UUID.FromString("00001101-0000-1000-8000-00805F9B34FB")))
                    {
                        socket?.Connect();
                        socket?.OutputStream?.Write(textByteArray, 0, textByteArray.Length);
                        socket?.Close();
                        return Task.FromResult(true);
                    }
                }
                catch (Exception)
                { return Task.FromResult(false); }
            }
        }
        /// <summary>
        /// Builds prefix, on pair, normalized text, then an off pair that repeats the on pair's
        /// first two chars with 0 in place of 8.
        /// </summary>
        public virtual string FormatFontBold(string text)
        {
            string formattedString = "";

            // Every Format method starts with this same three-char prefix: 27, 97, 0.
            formattedString += Convert.ToChar((char)27);
            formattedString += Convert.ToChar((char)97);
            formattedString += Convert.ToChar((char)0);

            formattedString += Convert.ToChar((char)27);
            formattedString += Convert.ToChar((char)33);
            formattedString += Convert.ToChar((char)8);
            formattedString += StringHelper.NormalizeAccentedChars(text);

            formattedString += Convert.ToChar((char)27);
            formattedString += Convert.ToChar((char)33);
            formattedString += Convert.ToChar((char)0);

            return formattedString;
        }

        /// <summary>
        /// Same layout as FormatFontBold, but the on pair is 27, 77, 1 and the closing pair is 27,
        /// 77, 0.
        /// </summary>
        public virtual string FormatFontCondensed(string text)
        {
            string formattedString = "";

            formattedString += Convert.ToChar((char)27);
            formattedString += Convert.ToChar((char)97);
            formattedString += Convert.ToChar((char)0);

            formattedString += Convert.ToChar((char)27);
            formattedString += Convert.ToChar((char)77);
            formattedString += Convert.ToChar((char)1);

            formattedString += StringHelper.NormalizeAccentedChars(text);

            formattedString += Convert.ToChar((char)27);
            formattedString += Convert.ToChar((char)77);
            formattedString += Convert.ToChar((char)0);

            return formattedString;
        }

        /// <summary>
        /// Combines both on pairs and both closing pairs, so the text sits inside 27, 33, 8 and 27,
        /// 77, 1 and is followed by both resets.
        /// </summary>
        public virtual string FormatFontCondensedBold(string text)
        {
            string formattedString = "";

            formattedString += Convert.ToChar((char)27);
            formattedString += Convert.ToChar((char)97);
            formattedString += Convert.ToChar((char)0);

            formattedString += Convert.ToChar((char)27);
            formattedString += Convert.ToChar((char)33);
            formattedString += Convert.ToChar((char)8);

            formattedString += Convert.ToChar((char)27);
            formattedString += Convert.ToChar((char)77);
            formattedString += Convert.ToChar((char)1);

            formattedString += StringHelper.NormalizeAccentedChars(text);

            formattedString += Convert.ToChar((char)27);
            formattedString += Convert.ToChar((char)33);
            formattedString += Convert.ToChar((char)0);

            formattedString += Convert.ToChar((char)27);
            formattedString += Convert.ToChar((char)77);
            formattedString += Convert.ToChar((char)0);

            return formattedString;
        }

        /// <summary>
        /// Emits only the shared prefix and the normalized text; nothing is switched on, so nothing
        /// is reset afterwards.
        /// </summary>
        public virtual string FormatFontDefault(string text)
        {
            string formattedString = "";

            formattedString += Convert.ToChar((char)27);
            formattedString += Convert.ToChar((char)97);
            formattedString += Convert.ToChar((char)0);

            formattedString += StringHelper.NormalizeAccentedChars(text);

            return formattedString;
        }

        /// <summary>
        /// Same layout as FormatFontBold, with 32 as the third char of the on pair.
        /// </summary>
        public virtual string FormatFontExpanded(string text)
        {
            string formattedString = "";

            formattedString += Convert.ToChar((char)27);
            formattedString += Convert.ToChar((char)97);
            formattedString += Convert.ToChar((char)0);

            formattedString += Convert.ToChar((char)27);
            formattedString += Convert.ToChar((char)33);
            formattedString += Convert.ToChar((char)32);
            formattedString += StringHelper.NormalizeAccentedChars(text);

            formattedString += Convert.ToChar((char)27);
            formattedString += Convert.ToChar((char)33);
            formattedString += Convert.ToChar((char)0);

            return formattedString;
        }

        /// <summary>
        /// Formats each entry of textList as its own line and appends it to formattedTextList in
        /// list order; an empty list leaves the string unchanged.
        /// </summary>
        public virtual void FormatPrint(ref string formattedTextList, List<string> textList, bool expanded, bool bold = false, bool condensed = false)
        {
            foreach (var text in textList)
            {
                // The newline is added before formatting, so it falls inside the on and off
                // sequences of the chosen Format method.
                var auxText = text + "\n";

                // The check runs on the original text and is case-sensitive. Only when expanded is
                // true and the marker is present does the expanded branch run, and that branch
                // ignores bold and condensed. With expanded true, a line without the marker still
                // goes through the condensed and bold choice below.
                if (text.Contains("senha: ") && expanded)
                {
                    auxText = FormatFontExpanded(auxText);
                }
                else
                {
                    if (condensed)
                    {
                        if (bold)
                            auxText = FormatFontCondensedBold(auxText);
                        else
                            auxText = FormatFontCondensed(auxText);
                    }
                    else
                    {
                        if (bold)
                            auxText = FormatFontBold(auxText);
                        else
                            auxText = FormatFontDefault(auxText);
                    }
                }

                // Appends to the caller's string through ref, so whatever formattedTextList
                // already held stays in front.
                formattedTextList += auxText;
            }
        }

        /// <summary>
        /// Starts with 27 and '@', then three pairs that start with 29 ('f', 'w', 'h'), followed by
        /// the barcode data block.
        /// </summary>
        public virtual string GenerateBarcode128(string code)
        {
            string barcode = Convert.ToChar((char)27) + "@";
            barcode += Convert.ToChar((char)29) + "f" + Convert.ToChar((char)0);
            barcode += Convert.ToChar((char)29) + "w" + Convert.ToChar((char)1);
            barcode += Convert.ToChar((char)29) + "h" + Convert.ToChar((char)50);
            // The count char is code.Length + 2 because it also covers the two chars 123 and 66
            // that come before code; for "12345" it is char 7.
            barcode += Convert.ToChar((char)29) + "k" + Convert.ToChar((char)73) + Convert.ToChar((char)(code.Length + 2)) + Convert.ToChar((char)123) + Convert.ToChar((char)66) + code;
            return barcode;
        }
        /// <summary>
        /// Builds four blocks, each starting with 0x1D, 0x28, 0x6B and a two-byte length; the data
        /// goes in the fourth block.
        /// </summary>
        public byte[] GenerateQrcodeAscii(string data)
        {
            // The length covers the data plus the three fixed bytes 49, 80, 48 that follow the
            // length field; "ABC" gives 6.
            int len = (data.Length) + 3;
            List<byte> buffer = new List<byte>();
            buffer.AddRange(new byte[] { 0x1D, 0x28, 0x6B, 4, 0, 49, 65, 50, 0 }); 
            buffer.AddRange(new byte[] { 0x1D, 0x28, 0x6B, 3, 0, 49, 67 });
            buffer.Add(4); 
            buffer.AddRange(new byte[] { 0x1D, 0x28, 0x6B, 3, 0, 49, 69, 49 });
            buffer.Add(0x1D);
            buffer.Add(0x28);
            buffer.Add(0x6B);
            // Splits len into a low byte and then a high byte; len 303 gives 47 and 1, len 6 gives
            // 6 and 0.
            buffer.Add((byte)(len % 256));
            buffer.Add((byte)(len / 256));
            buffer.Add(49);
            buffer.Add(80);
            buffer.Add(48);
            // ASCII encoding turns non-ASCII chars into '?', so for these inputs the byte count
            // still equals data.Length and matches len.
            buffer.AddRange(Encoding.ASCII.GetBytes(data));
            buffer.AddRange(new byte[] { 0x1D, 0x28, 0x6B, 3, 0, 49, 81, 48 });
            return buffer.ToArray();
        }
        /// <summary>
        /// Returns the same three chars as the Format methods' prefix, except that the last char is
        /// 1 instead of 0, so any Format method called later emits the 0 form again.
        /// </summary>
        public string InitiatesCentering()
        {
            return Convert.ToChar((char)27) + "" + Convert.ToChar((char)97) + "" + Convert.ToChar((char)1) + "";
        }

        /// <summary>
        /// Appends lines + 1 newline entries, then two control strings, to the caller's list; the
        /// list is passed by ref but only added to.
        /// </summary>
        public void Guilhotine(int lines, ref List<string> textList)
        {
            // The bound is inclusive, so lines = 3 adds four newlines and lines = 0 still adds
            // one.
            for (int i = 0; i <= lines; i++)
            {
                textList.Add("\n");
            }

            // The two four-char strings differ only in their third char, 66 here and 65 next, and
            // each goes into the list as its own entry after the newlines.
            textList.Add(Convert.ToChar((char)29) + "" + Convert.ToChar((char)86) + "" + Convert.ToChar((char)66) + "" + Convert.ToChar((char)0) + "");

            textList.Add(Convert.ToChar((char)29) + "" + Convert.ToChar((char)86) + "" + Convert.ToChar((char)65) + "" + Convert.ToChar((char)0) + "");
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
