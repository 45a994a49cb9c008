/*
 * Builds the tagged QR code markup for one text.
 */
using MELRANIA.Enumerados;

namespace MELRANIA
{
    public class QRCodeDual
    {
        public string Texto { get; set; }
        public QRCodeTamanhoTextoDual Tamanho { get; set; }

        /// <summary>
        /// Maps Tamanho to a module size (Pequeno 3, Medio 4, anything else 6) and always asks for
        /// correction level H; for example, Medio with Texto "ABC" gives
        /// "&lt;ce&gt;&lt;qrcode&gt;ABC&lt;correcao&gt;H&lt;/correcao&gt;&lt;lmodulo&gt;4&lt;/lmodulo&gt;&lt;/qrcode&gt;&lt;/ce&gt;".
        /// </summary>
        public string FormataQRCode()
        {
            string tamanho;
            if (this.Tamanho.Equals(QRCodeTamanhoTextoDual.Pequeno))
            {
                tamanho = "3";
            }
            else if (this.Tamanho.Equals(QRCodeTamanhoTextoDual.Medio))
            {
                tamanho = "4";
            }
            else
            {
                tamanho = "6";
            }
            return "<ce><qrcode>" + this.Texto + "<correcao>H</correcao><lmodulo>" + tamanho + "</lmodulo></qrcode></ce>";
        }
    }
}
