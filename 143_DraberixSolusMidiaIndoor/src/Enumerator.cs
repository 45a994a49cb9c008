/*
 * Declares the enums that classify media, price-grid rows, zones and alignment, plus an interface
 * exposing one method to close a full-screen grid control.
 */
namespace Draberix.Solus.MidiaIndoor
{
    enum VerticalAlign { Top, Center, Bottom }

    public enum MidiaType { Video, Imagem }

    public enum TabelaPrecoGridItemType { Cabecalho, ProdutoComum, ProdutoEmPromocao }

    /// <summary>Zone number of a grid's media and news (cod_zona).</summary>
    public enum Zona { Zona1 = 1, Zona2 = 2, Zona3 = 3, Zona4 = 4 }

    /// <summary>
    /// Uses the same numbers 1 to 4 as Zona, so casting between the two enums keeps the zone
    /// number.
    /// </summary>
    public enum eZona { Um = 1, Dois = 2, Tres = 3, Quatro = 4 }

    public enum TipoMidia
    {
        Noticia,
        VideoImagem
    }

    public interface IfrmGrade
    {
        void CloseUcFullScreenGrade();
    }
}
