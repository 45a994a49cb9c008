/*
 * Checks the image helper used for printing by decoding its BMP output with ZXing: an EAN-13 from
 * 12 digits, a QR code holding a long URL, and a QR request the helper refuses.
 */
using System;
using System.Drawing;
using System.IO;
using Draberix.Framework.Windows.Enumerates;
using Xunit;
using ZXing;

namespace Enterprise.Tests.Framework
{
    public class BarcodeImageTests
    {
        private static string Decode(string file)
        {
            using (Bitmap bmp = new Bitmap(file))
            {
                // TryHarder makes the reader search the image more thoroughly; the result comes
                // back as format:text, or null when nothing decodes.
                Result result = new BarcodeReader { Options = { TryHarder = true } }.Decode(bmp);
                return result == null ? null : result.BarcodeFormat + ":" + result.Text;
            }
        }

        /// <summary>
        /// The printers' path: the helper writes an EAN-13 and a QR code as BMP files, which a
        /// barcode reader reads back.
        /// </summary>
        [Fact]
        public void WritesReadableEan13AndQrCode()
        {
            string dir = Path.Combine(Path.GetTempPath(), "draberix_img_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            Draberix.Framework.Windows.Helpers.Image helper = new Draberix.Framework.Windows.Helpers.Image();

            Assert.True(helper.GenerateCodeBarBmpDirectory("789100031550", true, 2, CodeBarFormat.EAN13, dir, "ean"));
            // The helper adds the check digit: for 789100031550 the odd-position digits sum to 22
            // and the even ones to 17 × 3 = 51, total 73, so the check digit is 7.
            Assert.Equal("EAN_13:7891000315507", Decode(dir + "ean.bmp"));

            string url = "https://www.fazenda.sp.gov.br/nfce/qrcode?p=35200000000000000000650010000000011000000010|2|1|1|ABC";
            Assert.True(helper.GenerateQrCodeBmpDirectory(url, 4, 0, dir, "qr"));
            Assert.Equal("QR_CODE:" + url, Decode(dir + "qr.bmp"));

            Assert.False(helper.GenerateQrCodeBmpDirectory(url, 10, 0, dir, "qr2"));
        }
    }
}
