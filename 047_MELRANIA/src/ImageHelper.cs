using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Spire.Barcode;
using MessagingToolkit.QRCode.Codec;
using System.IO;
using MELRANIA.Enumerados;

namespace MELRANIA
{
    /// <summary>
    /// Renders QR codes and barcodes to images, resizes image files and reduces images to one-bit
    /// monochrome for thermal printing.
    /// </summary>
    public class ImageHelper
    {
        /// <summary>
        /// Gera um bitmap qrcode com a cor de fundo, cor do pixels, texto, tamanho, correcao de erro e modo de encode
        /// </summary>
        /// <param name="backgroundColor">Cor de fundo (ex.: Color.White)</param>
        /// <param name="foregroundColor">Cor dos px (ex.: Color.Black)</param>
        /// <param name="text">Texto para geracao</param>
        /// <param name="tamanho">Tamanho da matriz de pixel QRCode</param>
        /// <param name="nivelCorrecao">Nivel de correcao de erro do QRCode</param>
        /// <param name="encodeMode">Modo de encode (ex.: ENCODE_MODE.BYTE)</param>
        /// <returns></returns>
        public Image GenerateQrCodeBmp(Color backgroundColor, Color foregroundColor, string text, int tamanho,
            QRCodeEncoder.ERROR_CORRECTION nivelCorrecao, QRCodeEncoder.ENCODE_MODE encodeMode)
        {
            QRCodeEncoder qrCodeEncoder = new QRCodeEncoder();
            qrCodeEncoder.QRCodeBackgroundColor = backgroundColor;
            qrCodeEncoder.QRCodeForegroundColor = foregroundColor;
            // UTF-8 makes accented characters in the text survive byte-mode encoding.
            qrCodeEncoder.CharacterSet = "UTF-8";
            qrCodeEncoder.QRCodeEncodeMode = encodeMode;
            // The scale is the pixel size of each module, so 3 gives 3x3 pixels per QR module.
            qrCodeEncoder.QRCodeScale = tamanho;
            // Version 0 lets the encoder pick the smallest symbol version that fits the text and
            // correction level.
            qrCodeEncoder.QRCodeVersion = 0;
            qrCodeEncoder.QRCodeErrorCorrect = nivelCorrecao;
            Image image = qrCodeEncoder.Encode(text);
            return image;
        }

        /// <summary>
        /// Gera arquivo bmp qrcode
        /// </summary>
        /// <param name="text">Texto para QRCode</param>
        /// <param name="height">Tamanho da matriz de pixel</param>
        /// <param name="nivelCorrecao">Nivel de correcao de erro do QRCode</param>
        /// <param name="directory">Diretorio do arquivo</param>
        /// <param name="nameFile">Nome do arquivo sem extensao e sem diretorio</param>
        /// <returns></returns>
        public bool GenerateQrCodeBmpDirectory(string text, int height, int nivelCorrecao, string directory, string nameFile)
        {
            // Returns false both for rejected input and for any exception. The caller cannot tell
            // which.
            bool flag = false;
            try
            {
                if (!text.IsNullOrEmpty())
                {
                    // Only scales 1 to 9 are accepted. Anything else returns false without
                    // creating a file.
                    if(height >= 1 && height < 10)
                    {
                        if (Directory.Exists(directory))
                        {
                            if (nameFile.IsNotNullOrEmpty())
                            {
                                // The int is cast straight to the encoder's enum, so its numeric
                                // value must match one of that enum's members.
                                Image image = GenerateQrCodeBmp(Color.White, Color.Black, text, height, (QRCodeEncoder.ERROR_CORRECTION)nivelCorrecao, QRCodeEncoder.ENCODE_MODE.BYTE);

                                // The directory is concatenated without a separator, so it must
                                // already end with one. For example "C:\\tmp\\" plus "qr" gives
                                // "C:\\tmp\\qr.bmp".
                                image.Save(directory + nameFile + ".bmp", ImageFormat.Bmp);
                                flag = true;
                            }
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return flag;
        }

        /// <summary>
        /// Gera bitmap code bar
        /// </summary>
        /// <param name="text">Texto que compose o código barra</param>
        /// <param name="showText">Mostra o texto abaixo do código barra</param>
        /// <param name="height">Tamanho de altura do código barra</param>
        /// <param name="codeBarFormat">Tipo de código de barras</param>
        /// <returns></returns>
        public Bitmap GenerateCodeBarBmp(string text, bool showText, int height, CodeBarFormat codeBarFormat)
        {
            // Returns null for empty or null text. Callers must check the result.
            if (text.IsNotNullOrEmpty())
            {
                BarcodeSettings barcodeSettings = new BarcodeSettings();
                barcodeSettings.Data = text;
                barcodeSettings.HasBorder = false;
                // Height 3 gives 60, height 2 gives 45, and any other value gives 30. This is why
                // the file method limits height to 1 to 3.
                if (height == 3)
                {
                    barcodeSettings.BarHeight = 60;
                }
                else if(height == 2)
                {
                    barcodeSettings.BarHeight = 45;
                }
                else
                {
                    barcodeSettings.BarHeight = 30;
                }
                barcodeSettings.ShowText = showText;
                barcodeSettings.TextAlignment = StringAlignment.Center;
                barcodeSettings.ShowTopText = false;
                barcodeSettings.ShowTextOnBottom = showText;
                // For an enum value not listed here, the type stays at the library default.
                switch (codeBarFormat)
                {
                    case CodeBarFormat.CODE128:
                        {
                            barcodeSettings.Type = BarCodeType.Code128;
                            break;
                        }
                    case CodeBarFormat.CODE39:
                        {
                            barcodeSettings.Type = BarCodeType.Code39;
                            break;
                        }
                    case CodeBarFormat.CODE93:
                        {
                            barcodeSettings.Type = BarCodeType.Code93;
                            break;
                        }
                    case CodeBarFormat.EAN13:
                        {
                            barcodeSettings.Type = BarCodeType.EAN13;
                            break;
                        }
                    case CodeBarFormat.EAN8:
                        {
                            barcodeSettings.Type = BarCodeType.EAN8;
                            break;
                        }
                    case CodeBarFormat.CODBAR:
                        {
                            barcodeSettings.Type = BarCodeType.Codabar;
                            break;
                        }
                    case CodeBarFormat.EAN14:
                        {
                            barcodeSettings.Type = BarCodeType.EAN14;
                            break;
                        }
                    case CodeBarFormat.INTERLEAVED25:
                        {
                            barcodeSettings.Type = BarCodeType.Interleaved25;
                            break;
                        }
                }
                barcodeSettings.Unit = GraphicsUnit.Millimeter;
                // X is the narrow bar width in the unit set above, so 0.8 mm.
                barcodeSettings.X = 0.8f;
                BarCodeGenerator barCodeGenerator = new BarCodeGenerator(barcodeSettings);
                // Cria a imagem retonada do barCodeGenerator
                Image image = barCodeGenerator.GenerateImage();
                int widthRetangulo = image.Width;
                int heightRetangulo = image.Height;
                // Drops the top 40 pixels of the generated image. If the image is 40 pixels tall
                // or less, the rectangle height is zero or negative and the Clone call throws.
                Rectangle cloneRect = new Rectangle(0, 40, widthRetangulo, heightRetangulo - 40);
                Bitmap bmpImage = new Bitmap(image);
                Bitmap cloneBitmap = bmpImage.Clone(cloneRect, image.PixelFormat);
                return cloneBitmap;
            }
            return null;
        }

        /// <summary>
        /// Gera arquivo bmp do código de barras
        /// </summary>
        /// <param name="text">Texto para o código de barras</param>
        /// <param name="showText">Exibe o texto abaixo do código barra</param>
        /// <param name="height">Tamanho da altura do código de barras</param>
        /// <param name="codeBarFormat">Formato do código de barra</param>
        /// <param name="directory">Diretório do arquivo</param>
        /// <param name="nameFile">Nome do arquivo</param>
        /// <returns></returns>
        public bool GenerateCodeBarBmpDirectory(string text, bool showText, int height, CodeBarFormat codeBarFormat, string directory, string nameFile)
        {
            bool flag = false;
            try
            {
                if (!text.IsNullOrEmpty())
                {
                    // Only heights 1 to 3 are accepted, matching the BarHeight mapping in
                    // GenerateCodeBarBmp.
                    if(height > 0 && height < 4)
                    {
                        if (Directory.Exists(directory))
                        {
                            if (nameFile.IsNotNullOrEmpty())
                            {
                                Bitmap image = GenerateCodeBarBmp(text, showText, height, codeBarFormat);

                                // If the generator returned null this line throws, and the catch
                                // turns that into false. Same separator rule as the QR file: the
                                // directory must end with one.
                                image.Save(directory + nameFile + ".bmp", ImageFormat.Bmp);
                                flag = true;
                            }
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return flag;
        }

        /// <summary>
        /// Redimensiona a imagem para a largura e altura informadas
        /// </summary>
        /// <param name="file">Arquivo que será manipulado para redimensionar</param>
        /// <param name="width">Lartura em pixel</param>
        /// <param name="height">Altura em pixel</param>
        /// <param name="monochrome">Converte a imagem para monocromatica</param>
        /// <returns></returns>
        //adjusts the size of an image.
        public Bitmap ResizeImage(string file, int width, int height, bool monochrome = false)
        {
            // Image.FromFile keeps the source file locked while the image lives, so this image is
            // disposed once it has been drawn.
            Image imageFile = (Bitmap)Image.FromFile(file, true);
            // Stretches the image to exactly width by height, so the aspect ratio is not
            // preserved.
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.DrawImage(imageFile, 0, 0, bitmap.Width, bitmap.Height);
            }
            imageFile.Dispose();
            //transforma em 1 bit - preto e branco
            if(monochrome)
            {
                bitmap = ConvertTo1Bit(bitmap);
            }
            return bitmap;
        }

        /// <summary>
        /// Transforma colorido(1 byte) para monocromatico(1 bit)
        /// </summary>
        /// <param name="input">Bitmap de entrada</param>
        /// <returns></returns>
        public Bitmap ConvertTo1Bit(Bitmap input)
        {
            // Bit masks for the eight pixels in each byte of a 1bpp row, leftmost pixel in the
            // most significant bit.
            byte[] masks = { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };
            Bitmap dest = new Bitmap(input.Width, input.Height, PixelFormat.Format1bppIndexed);
            // Holds the error-adjusted value of each pixel. It must be fully filled before
            // dithering because errors are pushed forward into later rows.
            sbyte[,] diff = new sbyte[input.Width, input.Height];
            // Locking as 24bpp makes GDI+ convert any source format, so each pixel is three bytes
            // in B, G, R order. That is why index x*3+2 is red.
            BitmapData bmd = input.LockBits(new Rectangle(0, 0, input.Width, input.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            try
            {
                IntPtr pixel = bmd.Scan0;
                byte[] line = new byte[bmd.Stride];
                for (int y = 0; y < bmd.Height; y++, pixel += bmd.Stride)
                {
                    Marshal.Copy(pixel, line, 0, line.Length);
                    for (int x = 0; x < input.Width; x++)
                        diff[x, y] = (sbyte)(64 * (GetGreyLevel(line[x * 3 + 2], line[x * 3 + 1], line[x * 3]) - 0.5));
                }
            }
            finally
            {
                input.UnlockBits(bmd);
            }
            BitmapData dmd = dest.LockBits(new Rectangle(0, 0, dest.Width, dest.Height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
            try
            {
                IntPtr pixel = dmd.Scan0;
                for (int y = 0; y < dmd.Height; y++, pixel += dmd.Stride)
                {
                    // A new zeroed row is made for each line so that only set bits mark pixels.
                    // This relies on 1 being the white palette entry.
                    byte[] line = new byte[dmd.Stride];
                    for (int x = 0; x < input.Width; x++)
                    {
                        // Strictly positive values become set bits, so exactly 0 stays unset.
                        var mask = diff[x, y] > 0;
                        if (mask)
                            line[x / 8] |= masks[x % 8];
                        // The error is the distance to the chosen level, +32 or -32. For example,
                        // a value of 10 set to +32 leaves an error of -22.
                        sbyte err = (sbyte)(diff[x, y] - (mask ? 32 : -32));
                        if (x < input.Width - 1)
                            diff[x + 1, y] += (sbyte)(7 * err / 16);
                        if (y < input.Height - 1)
                        {
                            if (x > 0)
                                diff[x - 1, y + 1] += (sbyte)(3 * err / 16);
                            diff[x, y + 1] += (sbyte)(5 * err / 16);
                            if (x < input.Width - 1)
                                diff[x + 1, y + 1] += (sbyte)(err / 16);
                        }
                    }
                    // Copies the whole stride, including padding bytes, which stay zero.
                    Marshal.Copy(line, 0, pixel, dmd.Stride);
                }
            }
            finally
            {
                dest.UnlockBits(dmd);
            }
            return dest;
        }

        /// <summary>
        /// Retorna o valor do nivel cinza baseado nos valores passados
        /// </summary>
        /// <param name="r">Valor Vermelho da cor</param>
        /// <param name="g">Valor Verde da cor</param>
        /// <param name="b">Valor Azul da cor</param>
        /// <returns></returns>
        private double GetGreyLevel(byte r, byte g, byte b)
        {
            // Luma weights 0.299, 0.587 and 0.114 scaled to 0..1. For example, pure red gives
            // about 0.299.
            return (r * 0.299 + g * 0.587 + b * 0.114) / 255d;
        }
    }
}
