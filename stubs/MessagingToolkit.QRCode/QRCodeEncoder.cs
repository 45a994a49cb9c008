// Stand-in for MessagingToolkit.QRCode.Codec.QRCodeEncoder (not served). Encode hands the work on
// to QRCoder: same text, error-correction level, module scale and colours.
using System;
using System.Drawing;
using QRCoder;

namespace MessagingToolkit.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ERROR_CORRECTION { L, M, Q, H }

        /// <summary>
        /// QRCoder chooses the segment mode from the text itself; the mode is kept for callers.
        /// </summary>
        public enum ENCODE_MODE { ALPHA_NUMERIC, NUMERIC, BYTE }

        public QRCodeEncoder()
        {
            QRCodeBackgroundColor = Color.White;
            QRCodeForegroundColor = Color.Black;
            QRCodeEncodeMode = ENCODE_MODE.BYTE;
            QRCodeErrorCorrect = ERROR_CORRECTION.M;
            QRCodeScale = 4;
            CharacterSet = "UTF-8";
        }

        public Color QRCodeBackgroundColor { get; set; }
        public Color QRCodeForegroundColor { get; set; }
        public string CharacterSet { get; set; }
        public ENCODE_MODE QRCodeEncodeMode { get; set; }
        public int QRCodeScale { get; set; }

        /// <summary>
        /// 0 lets the encoder pick the smallest version that holds the text.
        /// </summary>
        public int QRCodeVersion { get; set; }
        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; }

        public Bitmap Encode(string content)
        {
            QRCodeGenerator.ECCLevel level = (QRCodeGenerator.ECCLevel)Enum.Parse(typeof(QRCodeGenerator.ECCLevel), QRCodeErrorCorrect.ToString());
            bool utf8 = string.Equals(CharacterSet, "UTF-8", StringComparison.OrdinalIgnoreCase);
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, level, utf8, false, QRCodeGenerator.EciMode.Default, QRCodeVersion > 0 ? QRCodeVersion : -1))
            using (QRCoder.QRCode code = new QRCoder.QRCode(data))
            {
                return code.GetGraphic(QRCodeScale, QRCodeForegroundColor, QRCodeBackgroundColor, true);
            }
        }
    }
}
