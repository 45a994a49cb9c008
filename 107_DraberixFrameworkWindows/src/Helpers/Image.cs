/*
 * Produces images for the application. QR codes come from QRCodeEncoder and barcodes from Spire's
 * BarCodeGenerator, and either can be saved as a BMP file in a directory. It can also stretch an
 * image file to a given size and optionally reduce it to 1-bit colour. The generators return null
 * on any exception. The Directory variants check their arguments and return false for bad input or
 * any exception, including a null image from the generator. ResizeImage hands its result to
 * ConvertTo1Bit when monochrome is requested, and ConvertTo1Bit uses GetGreyLevel for each pixel.
 */
namespace Draberix.Framework.Windows.Helpers
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.IO;
    using Draberix.Framework.Core;
    using MessagingToolkit.QRCode.Codec;
    using Draberix.Framework.Windows.Enumerates;
    using System.Runtime.InteropServices;
    using System.Windows.Interop;
    using Spire.Barcode;

    public class Image
    {
        /// <summary>
        /// Text is encoded as UTF-8, tamanho becomes the module scale, and nivelCorrecao becomes
        /// the error-correction level. Any exception yields null, so callers must check the result.
        /// </summary>
        public System.Drawing.Image GenerateQrCodeBmp(Color backgroundColor, Color foregroundColor, 
                                                        String text, int tamanho,
                                                        QRCodeEncoder.ERROR_CORRECTION nivelCorrecao,
                                                        QRCodeEncoder.ENCODE_MODE encodeMode)
        {
            try
            {                
                    var qrCodeEncoder = new QRCodeEncoder();
                    qrCodeEncoder.QRCodeBackgroundColor = backgroundColor;
                    qrCodeEncoder.QRCodeForegroundColor = foregroundColor;
                    qrCodeEncoder.CharacterSet = "UTF-8";
                    qrCodeEncoder.QRCodeEncodeMode = encodeMode;
                    qrCodeEncoder.QRCodeScale = tamanho;
                    qrCodeEncoder.QRCodeVersion = 0;
                    qrCodeEncoder.QRCodeErrorCorrect = nivelCorrecao;

                    return qrCodeEncoder.Encode(text);
                
            }
            catch (Exception exc)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns false without saving unless text is non-empty, height is between 1 and 9, the
        /// directory exists and nameFile is non-empty. nivelCorrecao is cast to the encoder's enum
        /// by number. The path is plain concatenation, so directory needs a trailing separator:
        /// "C:\out\" with "qr" gives "C:\out\qr.bmp", but "C:\out" gives "C:\outqr.bmp".
        /// </summary>
        public Boolean GenerateQrCodeBmpDirectory(String text,
                                                     Int32 height, 
                                                     Int32 nivelCorrecao, 
                                                     String directory,
                                                     String nameFile)
        {
            Boolean result = false;

            try
            {

                if (!text.IsNullOrEmpty())
                {
                    if (height >= 1 && height < 10)
                    {
                        if (Directory.Exists(directory))
                        {

                            if (nameFile.IsNotNullOrEmpty())
                            {
                                System.Drawing.Image image = GenerateQrCodeBmp(Color.White, Color.Black,
                                                                                text, height, 
                                                                                (QRCodeEncoder.ERROR_CORRECTION)nivelCorrecao,
                                                                                QRCodeEncoder.ENCODE_MODE.BYTE);
                                
                                image.Save(directory + nameFile + ".bmp", ImageFormat.Bmp);

                                result = true;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// Height 3 maps to bar height 60, 2 to 45, and anything else to 30. A CodeBarFormat not
        /// listed in the switch leaves the type at the library's default. Empty text returns null.
        /// The generated image has its top 40 pixel rows cropped off.
        /// </summary>
        public Bitmap GenerateCodeBarBmp(String text, 
                                           Boolean showText,
                                           int height,
                                           CodeBarFormat codeBarFormat)
        {
            try
            {
                if (text.IsNotNullOrEmpty())
                {
                    BarcodeSettings settings = new BarcodeSettings();
                    settings.Data = text;

                    settings.HasBorder = false;

                    if (height == 3)
                        settings.BarHeight = 60;
                    else if (height == 2)
                        settings.BarHeight = 45;
                    else
                        settings.BarHeight = 30;
                    
                    settings.ShowText = showText;
                    settings.TextAlignment = StringAlignment.Center;
                    settings.ShowTopText = false;
                    settings.ShowTextOnBottom = showText;

                    switch (codeBarFormat)
                    {
                        case CodeBarFormat.CODE128:
                            settings.Type = BarCodeType.Code128;
                            break;
                        case CodeBarFormat.CODE39:
                            settings.Type = BarCodeType.Code39;
                            break;
                        case CodeBarFormat.CODE93:
                            settings.Type = BarCodeType.Code93;
                            break;
                        case CodeBarFormat.EAN13:
                            settings.Type = BarCodeType.EAN13;
                            break;
                        case CodeBarFormat.EAN8:
                            settings.Type = BarCodeType.EAN8;
                            break;
                        case CodeBarFormat.CODBAR:
                            settings.Type = BarCodeType.Codabar;
                            break;
                        case CodeBarFormat.EAN14:
                            settings.Type = BarCodeType.EAN14;
                            break;
                        case CodeBarFormat.INTERLEAVED25:
                            settings.Type = BarCodeType.Interleaved25;
                            break;
                    }

                    settings.Unit = GraphicsUnit.Millimeter;
                    settings.X = 0.8f;

                    BarCodeGenerator generator = new BarCodeGenerator(settings);

                    System.Drawing.Image img = generator.GenerateImage();

                    int width = img.Width;
                    int resizeHeigth = img.Height;

                    // Crops the top 40 rows: a 300 by 200 image becomes 300 by 160. An image 40
                    // rows tall or less makes Clone throw, and the catch returns null.
                    Rectangle clone = new Rectangle(0, 40, width, resizeHeigth - 40);
                    Bitmap bmp = new Bitmap(img);
                    Bitmap cloned = bmp.Clone(clone, img.PixelFormat);

                    return cloned;
                }

                return null;

            }
            catch (Exception exc)
            {
                return null;
            }

        }

        /// <summary>
        /// Accepts height only from 1 to 3, the three values that GenerateCodeBarBmp maps to
        /// distinct bar heights. The other checks and the path concatenation work as in
        /// GenerateQrCodeBmpDirectory.
        /// </summary>
        public Boolean GenerateCodeBarBmpDirectory(String text,
                                                    Boolean showText,
                                                    Int32 height,
                                                    CodeBarFormat codeBarFormat,
                                                    String directory,
                                                    String nameFile)
        {
            Boolean result = false;

            try
            {

                if (!text.IsNullOrEmpty())
                {
                    if (height > 0 && height < 4)
                    {
                        if (Directory.Exists(directory))
                        {

                            if (nameFile.IsNotNullOrEmpty())
                            {
                                Bitmap image = GenerateCodeBarBmp(text, showText, height, codeBarFormat);

                                image.Save(directory + nameFile + ".bmp", ImageFormat.Bmp);

                                result = true;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                return false;
            }

            return result;
        }


        /// <summary>
        /// Stretches the whole source image to exactly width by height, with no regard for aspect
        /// ratio, using high-quality bicubic drawing. The source is disposed right after drawing,
        /// which releases the file that FromFile holds open. With monochrome set, the result is the
        /// 1-bit bitmap from ConvertTo1Bit.
        /// </summary>
        public Bitmap ResizeImage(string file, int width, int height, bool monochrome = false)
        {
            var img = System.Drawing.Image.FromFile(file, true);

            var bmp = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bmp))
            {
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.DrawImage(img, 0, 0, bmp.Width, bmp.Height);
            }
            img.Dispose();

            if (monochrome)
            {
                bmp = ConvertTo1Bit(bmp);
            }

            return bmp;
        }


        /// <summary>
        /// Floyd–Steinberg dithering. Each grey level between 0 and 1 becomes a signed value from
        /// -32 to 32. A positive value sets the pixel's bit, and the leftover error is spread 7/16
        /// to the right, 3/16 down-left, 5/16 down and 1/16 down-right. For example, grey 0.75
        /// gives 16, so the bit is set and the error is 16 - 32 = -16, which adds -7, -3, -5 and -1
        /// to those neighbours.
        /// </summary>
        public Bitmap ConvertTo1Bit(Bitmap input)
        {
            var masks = new[] { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };

            var output = new Bitmap(input.Width, input.Height, PixelFormat.Format1bppIndexed);
            var data = new sbyte[input.Width, input.Height];
            // Locking as 24bpp RGB gives three bytes per pixel in blue, green, red order, which is
            // why red is read at x*3+2 and blue at x*3.
            var inputData = input.LockBits(new Rectangle(0, 0, input.Width, input.Height), ImageLockMode.ReadOnly,
                                           PixelFormat.Format24bppRgb);

            try
            {
                var scanLine = inputData.Scan0;
                var line = new byte[inputData.Stride];
                for (var y = 0; y < inputData.Height; y++, scanLine += inputData.Stride)
                {
                    Marshal.Copy(scanLine, line, 0, line.Length);
                    for (var x = 0; x < input.Width; x++)
                    {
                        // 64 * (grey - 0.5) centres the level on zero: black 0.0 gives -32, white
                        // 1.0 gives 32.
                        data[x, y] = (sbyte)(64 * (GetGreyLevel(line[x * 3 + 2], line[x * 3 + 1], line[x * 3]) - 0.5));
                    }
                }
            }
            finally
            {
                input.UnlockBits(inputData);
            }

            var outputData = output.LockBits(new Rectangle(0, 0, output.Width, output.Height), ImageLockMode.WriteOnly,
                                             PixelFormat.Format1bppIndexed);
            try
            {
                var scanLine = outputData.Scan0;
                for (var y = 0; y < outputData.Height; y++, scanLine += outputData.Stride)
                {
                    // A fresh zeroed row is used for each line, and set bits are ORed in with the
                    // most significant bit first: x = 10 falls in byte 1 with mask 0x20.
                    var line = new byte[outputData.Stride];
                    for (var x = 0; x < input.Width; x++)
                    {
                        var newPixel = data[x, y] > 0;
                        if (newPixel) line[x / 8] |= (byte)masks[x % 8];
                        var error = (sbyte)(data[x, y] - (newPixel ? 32 : -32));
                        if (x < input.Width - 1) data[x + 1, y] += (sbyte)(7 * error / 16);
                        if (y < input.Height - 1)
                        {
                            if (x > 0) data[x - 1, y + 1] += (sbyte)(3 * error / 16);
                            data[x, y + 1] += (sbyte)(5 * error / 16);
                            if (x < input.Width - 1) data[x + 1, y + 1] += (sbyte)(error / 16);
                        }
                    }
                    Marshal.Copy(line, 0, scanLine, outputData.Stride);
                }
            }
            finally
            {
                output.UnlockBits(outputData);
            }
            return output;
        }

        /// <summary>
        /// Weights red, green and blue by 0.299, 0.587 and 0.114, then divides by 255 to give a
        /// value from 0 to 1; for example, 255, 255, 255 gives 1.0.
        /// </summary>
        private double GetGreyLevel(byte r, byte g, byte b)
        {
            return (r * 0.299 + g * 0.587 + b * 0.114) / 255;
        }
    
    }
}
