/*
 * Defines the operations a non-fiscal printer driver offers. Most report through a RetornoDual,
 * while MontaCodigoBarras128, MontaQrCodeBit and FormataTexto hand their content back directly.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Automacao.Dual
{
    /// <summary>
    /// Contrato das impressoras não fiscais (Dual), implementado pelos drivers sobre a base DUAL.
    /// </summary>
    public interface IDUAL
    {
        Structs.ICFGDUAL Configuracao { get; set; }

        RetornoDual AbreComunicacao(String porta, int velocidade);
        RetornoDual RetornaStatus(int codStatus);
        RetornoDual ImprimeTexto(TextoDual texto);
        RetornoDual ImprimeTexto(List<TextoDual> texto);
        RetornoDual ImprimeCodigoBarras(CodigoBarraDual codigo);
        RetornoDual ImprimeQrCode(QRCodeDual qrCode);
        RetornoDual ImprimeBit(byte[] texto);
        /// <summary>
        /// The formatted code comes back through codigoFormatado, and the RetornoDual carries only
        /// the outcome, so check it before using the string.
        /// </summary>
        RetornoDual MontaCodigoBarras(CodigoBarraDual codigo, ref string codigoFormatado);
        String MontaCodigoBarras128(string code);
        RetornoDual MontaQrCode(QRCodeDual qrCode, ref string qrCodeFormatado);
        byte[] MontaQrCodeBit(QRCodeDual qrCode);
        string FormataTexto(List<TextoDual> textoList);
        RetornoDual AcionaGaveta();
        RetornoDual AcionaGuilhotina();
        RetornoDual SinalSonoro();
    }
}
