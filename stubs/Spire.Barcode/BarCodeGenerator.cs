// Stand-in for Spire.Barcode (BarcodeSettings, BarCodeGenerator, BarCodeType; commercial, not
// served). The bars come from ZXing.Net's encoders; this class draws them at the settings' size:
// a blank top-text band, BarHeight of bars with X as the narrow bar width, and the data below.
using System;
using System.Drawing;
using ZXing;
using ZXing.Common;

namespace Spire.Barcode
{
    /// <summary>
    /// Only these linear types exist here, whereas Spire.Barcode's BarCodeType also lists
    /// two-dimensional symbologies such as QRCode; GenerateImage reads just one row of modules, so
    /// only one-dimensional codes can be drawn.
    /// </summary>
    public enum BarCodeType { Codabar, Code39, Code93, Code128, EAN8, EAN13, EAN14, Interleaved25 }

    public class BarcodeSettings
    {
        public BarcodeSettings()
        {
            Type = BarCodeType.Code128;
            BarHeight = 15;
            X = 1;
            Unit = GraphicsUnit.Millimeter;
            ShowText = true;
            ShowTextOnBottom = true;
            TextAlignment = StringAlignment.Center;
            HasBorder = true;
        }

        public string Data { get; set; }
        public BarCodeType Type { get; set; }
        public bool HasBorder { get; set; }
        public float BarHeight { get; set; }
        public bool ShowText { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public bool ShowTopText { get; set; }
        public bool ShowTextOnBottom { get; set; }
        public GraphicsUnit Unit { get; set; }

        /// <summary>
        /// Width of the narrowest bar, in Unit.
        /// </summary>
        public float X { get; set; }
    }

    public class BarCodeGenerator
    {
        private const float Dpi = 96f;
        private const int TopTextHeight = 40;
        private readonly BarcodeSettings settings;

        public BarCodeGenerator(BarcodeSettings settings)
        {
            this.settings = settings;
        }

        public Image GenerateImage()
        {
            BarcodeFormat format;
            switch (settings.Type)
            {
                case BarCodeType.Codabar: format = BarcodeFormat.CODABAR; break;
                case BarCodeType.Code39: format = BarcodeFormat.CODE_39; break;
                case BarCodeType.Code93: format = BarcodeFormat.CODE_93; break;
                case BarCodeType.EAN8: format = BarcodeFormat.EAN_8; break;
                case BarCodeType.EAN13: format = BarcodeFormat.EAN_13; break;
                case BarCodeType.EAN14:
                case BarCodeType.Interleaved25: format = BarcodeFormat.ITF; break;
                default: format = BarcodeFormat.CODE_128; break;
            }

            BitMatrix bars = new MultiFormatWriter().encode(settings.Data, format, 0, 1);
            int module = Math.Max(1, (int)Math.Round(ToPixels(settings.X)));
            int barHeight = Math.Max(1, (int)Math.Round(ToPixels(settings.BarHeight)));
            bool bottomText = settings.ShowText && settings.ShowTextOnBottom;

            using (Font font = new Font(FontFamily.GenericSansSerif, 10f))
            {
                int textHeight = bottomText ? font.Height + 4 : 0;
                int border = settings.HasBorder ? 1 : 0;
                Bitmap bmp = new Bitmap(bars.Width * module + 2 * border, TopTextHeight + barHeight + textHeight + 2 * border);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    for (int x = 0; x < bars.Width; x++)
                        if (bars[x, 0])
                            g.FillRectangle(Brushes.Black, border + x * module, border + TopTextHeight, module, barHeight);
                    if (bottomText)
                    {
                        StringFormat layout = new StringFormat { Alignment = settings.TextAlignment };
                        g.DrawString(settings.Data, font, Brushes.Black,
                            new RectangleF(border, border + TopTextHeight + barHeight + 2, bars.Width * module, textHeight), layout);
                    }
                    if (settings.HasBorder)
                        g.DrawRectangle(Pens.Black, 0, 0, bmp.Width - 1, bmp.Height - 1);
                }
                return bmp;
            }
        }

        private float ToPixels(float value)
        {
            switch (settings.Unit)
            {
                case GraphicsUnit.Millimeter: return value * Dpi / 25.4f;
                case GraphicsUnit.Inch: return value * Dpi;
                case GraphicsUnit.Point: return value * Dpi / 72f;
                default: return value;
            }
        }
    }
}
