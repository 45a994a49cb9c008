/*
 * Drives a Gertec terminal's built-in printer through the GEDI library for the application's
 * printer interface. The constructor starts GEDI and fetches its instance on a background task.
 * The text, barcode and QR code methods await that task, then poll the instance's PRNTR up to five
 * times. On the first non-null printer they run Init, a draw call, a blank-line feed and Output,
 * in that order. The last printer read is kept in a field that all three methods share. The
 * remaining interface members return null or true, or do nothing, without touching the printer.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Hardware.Usb;
using Android.Graphics;
using BR.Com.Gertec.Gedi;
using BR.Com.Gertec.Gedi.Enums;
using BR.Com.Gertec.Gedi.Interfaces;
using BR.Com.Gertec.Gedi.Structs;
using Draberix.Printer.Application.Enums;
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;

namespace Draberix.Printer.NanoGertec.Infrastructure
{
    public class GertecInternalPrinterDevice : IPrinterDevice
    {
        /// <summary>
        /// Set only by the constructor's background task, and null until that task finishes.
        /// </summary>
        private IGEDI _igedi;
        /// <summary>
        /// Holds the printer read on the latest pass of whichever print method ran last. Each loop
        /// tests it to decide whether to try again.
        /// </summary>
        private IPRNTR _printer;
        private readonly Task _initTask;

        public GertecInternalPrinterDevice(UsbDeviceConnection connection,
            UsbEndpoint usbEndpoint, Context context)
        {
            GEDI.Init(context);
            // GEDI.GetInstance runs on a background task, so _igedi stays null until it completes;
            // print calls await that task before they read _igedi.PRNTR.
            _initTask = Task.Factory.StartNew(() => { _igedi = GEDI.GetInstance(context); });
        }

        public async Task<bool> Print(ObjectPrinter text)
        {
            // PRNTR is read again on each pass, so a printer that becomes available is picked up
            // by a later pass.
            await _initTask;

            // Counts polling passes so the loop stops after five even if no printer appears.
            int cont = 0;

            do
            {
                _printer = _igedi.PRNTR;
                if (_printer != null)
                {
                    // Text is drawn at size 18. Only a Center position centers it; any other
                    // position aligns it left.
                    var config = new GEDI_PRNTR_st_StringConfig(new Paint())
                    {
                        Paint =
                        {
                            TextSize = 18,
                            TextAlign = text.Position == PositionPrinterText.Center
                                ? Paint.Align.Center
                                : Paint.Align.Left
                        }
                    };

                    config.Paint.SetTypeface(Typeface.Default);
                    config.LineSpace = 2;

                    // All three print methods keep the same order: Init, then draw, then blank
                    // lines, then Output.
                    _printer.Init();
                    _printer.DrawStringExt(config, text.Text);
                    _printer.DrawBlankLine(1);
                    _printer.Output();
                }

                // With no printer, the passes run back to back with no wait between them. For
                // example, if PRNTR is null twice and then present, printing happens on the third
                // pass and the loop ends with cont at 3.
                cont++;
            } while (_printer == null && cont < 5);

            // Returns true even when all five passes found no printer, unlike the barcode and QR
            // code methods.
            return await Task.FromResult(true);
        }

        public async Task<bool> PrintBarcode(string text, string deviceName)
        {
            int cont = 0;

            await _initTask;

            do
            {
                _printer = _igedi.PRNTR;
                if (_printer != null)
                {
                    // Draws a Code128 barcode 50 high and 40 wide, followed by two blank lines.
                    var config = new GEDI_PRNTR_st_BarCodeConfig
                    {
                        BarCodeType = GEDI_PRNTR_e_BarCodeType.Code128,
                        Height = 50,
                        Width = 40
                    };

                    _printer.Init();
                    _printer.DrawBarCode(config, text);
                    _printer.DrawBlankLine(2);
                    _printer.Output();
                }

                cont++;
            } while (_printer == null && cont < 5);

            // True only if a printer was found on some pass and the barcode was sent to it.
            return await Task.FromResult(_printer != null);
        }

        public async Task<bool> PrintQrCode(string text, string deviceName)
        {
            int cont = 0;

            await _initTask;

            do
            {
                _printer = _igedi.PRNTR;
                if (_printer != null)
                {
                    // Draws a QR code at 300 by 300, followed by one blank line.
                    var config = new GEDI_PRNTR_st_BarCodeConfig
                    {
                        BarCodeType = GEDI_PRNTR_e_BarCodeType.QrCode,
                        Height = 300,
                        Width = 300
                    };

                    _printer.Init();
                    _printer.DrawBarCode(config, text);
                    _printer.DrawBlankLine(1);
                    _printer.Output();
                }

                cont++;
            } while (_printer == null && cont < 5);

            return await Task.FromResult(_printer != null);
        }

        /// <summary>
        /// Reports success without sending anything to the printer; the lines count is never read.
        /// </summary>
        public bool PrintCut(int lines)
        {
            return true;
        }

        /// <summary>
        /// Each font formatting method returns null rather than the text it was given.
        /// </summary>
        public string FormatFontBold(string text)
        {
            return null;
        }

        public string FormatFontCondensed(string text)
        {
            return null;
        }

        public string FormatFontCondensedBold(string text)
        {
            return null;
        }

        public string FormatFontDefault(string text)
        {
            return null;
        }

        public string FormatFontExpanded(string text)
        {
            return null;
        }

        public void FormatPrint(ref string formatedtextList, List<string> textList, bool expanded, bool bold = false, bool condensed = false)
        {
        }

        public string GenerateBarcode128(string code)
        {
            return null;
        }

        public byte[] GenerateQrcodeAscii(string data)
        {
            return null;
        }

        public void Guilhotine(int lines, ref List<string> textList)
        {
        }

        public string InitiatesCentering()
        {
            return null;
        }

        /// <summary>
        /// This overload, the byte array overload and SendPrintByteArray complete at once with
        /// true, without reading their data.
        /// </summary>
        public Task<bool> Print(string text, string deviceName)
        {
            return Task.FromResult(true);
        }

        public Task<bool> Print(byte[] data)
        {
            return Task.FromResult(true);
        }

        public Task SendPrintByteArray(byte[] textByteArray, string deviceName)
        {
            return Task.FromResult(true);
        }
    }
}
