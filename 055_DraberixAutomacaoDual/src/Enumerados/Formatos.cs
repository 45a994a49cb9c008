/*
 * Enums that choose text, barcode and QR code formatting for the non-fiscal printer contracts.
 * Apart from the aliases, every member takes its implicit value from its position, starting at 0.
 */
namespace Draberix.Automacao.Dual.Enumerados
{
    // Nomes de mesmo sentido (EAN13/Ean13, Pequena/Pequeno...) têm o mesmo valor.
    public enum TipoCodigoBarraDual
    {
        /// <summary>
        /// Positional values run from CODE128 = 0 to CODABARRA = 11, with EAN13 at 4. Inserting a
        /// name here renumbers every later code; the aliases follow because they refer to members
        /// by name.
        /// </summary>
        CODE128, CODE128B, CODE39, CODE93, EAN13, EAN8, ITF, ITFC36, UPCA, UPCE, PDF417, CODABARRA,
        Code128 = CODE128, Código128 = CODE128, Code39 = CODE39, Code93 = CODE93, Ean13 = EAN13, Ean8 = EAN8, UPC_A = UPCA, UPC_E = UPCE
    }

    public enum EstiloFonteTextoDual
    {
        Normal, Negrito, Reduzido
    }

    public enum TamanhoTextoDual
    {
        Normal, Condensado, EstendidoVertical,
        TamanhoM = Normal, Medio = Normal, FontePadrao = Normal,
        TamanhoP = Condensado, Pequeno = Condensado, Pequena = Condensado
    }

    public enum CodigoBarraAlturaTextoDual
    {
        /// <summary>
        /// Normal is 3 here, not 0 as it is in TamanhoTextoDual.
        /// </summary>
        Pequena, Media, Grande, Normal,
        Pequeno = Pequena, Medio = Media, TextoNormal = Normal
    }

    public enum CodigoBarraLarguraTextoDual
    {
        Pequena, Media, Grande, Normal,
        Pequeno = Pequena, Medio = Media
    }

    public enum CodigoBarraPosicaoTextoDual
    {
        Horizontal, AbaixoCodigo, SemTexto,
        Sem = SemTexto
    }

    public enum QRCodeTamanhoTextoDual
    {
        Pequeno, Medio, Grande, Normal,
        P = Pequeno, p0 = Pequeno, M = Medio, G = Grande
    }

    public enum TipoDocDual
    {
        Texto, QRCode, CodigoBarra,
        QR_Code = QRCode
    }
}
