using Draberix.Automacao.Dual.Enumerados;
using System;

namespace Draberix.Automacao.Dual
{
    /// <summary>
    /// Classe encarregada do controle dos códigosQR a ser impresso na impressora.
    /// </summary>
    public class QRCodeDual
    {
        /// <summary>
        /// Texto referente ao código QR a ser impresso
        /// </summary>
        public String Texto
        {
            get; set;
        }

        /// <summary>
        /// Indica tamanho do QrCode a ser impresso
        /// </summary>
        public QRCodeTamanhoTextoDual Tamanho
        {
            get; set;
        }

        /// <summary>
        /// Método que formata o texto a ser impresso como QrCode de acordo com o tamanho escolhido pelo usuário.
        /// </summary>
        /// <returns> Texto devidamente formatado.</returns>
        public String FormataQRCode()
        {
            string modulo;
            // Pequeno maps to module width 3, Medio to 4, and every other value to 6.
            if (Tamanho.Equals(QRCodeTamanhoTextoDual.Pequeno)) {
                modulo = "3";
            } else if (Tamanho.Equals(QRCodeTamanhoTextoDual.Medio)) {
                modulo = "4";
            } else {
                modulo = "6";
            }

            // The correction level is always H. For example, Medio with "ABC" gives
            // "<ce><qrcode>ABC<correcao>H</correcao><lmodulo>4</lmodulo></qrcode></ce>". A null
            // Texto leaves nothing inside the tags.
            string resultado = "<ce><qrcode>" + Texto + "<correcao>H</correcao><lmodulo>" + modulo + "</lmodulo></qrcode></ce>";

            return resultado;
        }
    }
}
