/*
 * Turns a piece of text into printer markup by wrapping it in a size tag and, for bold, a b tag.
 * The text is inserted as it stands, so any tag-like characters in it pass through unchanged.
 * Style and size are read when FormataTexto runs.
 */
using MELRANIA.Enumerados;

namespace MELRANIA
{
    public class TextoDual
    {
        public string Texto { get; set; }
        public EstiloFonteTextoDual EstiloFonte { get; set; }
        public TamanhoTextoDual Tamanho { get; set; }

        /// <summary>
        /// Size decides the inner tag (Condensado gives c, Normal gives n, every other size gives
        /// e), and Negrito adds b around it; for example, Normal size, Normal style and "Ola" give
        /// "&lt;n&gt;Ola&lt;/n&gt;".
        /// </summary>
        public string FormataTexto()
        {
            string textoFormatado;
            if (this.Tamanho.Equals(TamanhoTextoDual.Condensado))
            {
                switch (this.EstiloFonte)
                {
                    case EstiloFonteTextoDual.Normal:
                        textoFormatado = "<c>" + this.Texto + "</c>";
                        break;
                    case EstiloFonteTextoDual.Negrito:
                        textoFormatado = "<b><c>" + this.Texto + "</b></c>";
                        break;
                    // Styles other than Normal and Negrito produce an empty string, not the bare
                    // text.
                    default:
                        textoFormatado = "";
                        break;
                }
            }
            else if (this.Tamanho.Equals(TamanhoTextoDual.Normal))
            {
                switch (this.EstiloFonte)
                {
                    case EstiloFonteTextoDual.Normal:
                        textoFormatado = "<n>" + this.Texto + "</n>";
                        break;
                    case EstiloFonteTextoDual.Negrito:
                        textoFormatado = "<b>" + this.Texto + "</b>";
                        break;
                    default:
                        textoFormatado = "";
                        break;
                }
            }
            else
            {
                switch (this.EstiloFonte)
                {
                    case EstiloFonteTextoDual.Normal:
                        textoFormatado = "<e>" + this.Texto + "</e>";
                        break;
                    case EstiloFonteTextoDual.Negrito:
                        textoFormatado = "<b><e>" + this.Texto + "</e></b>";
                        break;
                    default:
                        textoFormatado = "";
                        break;
                }
            }
            return textoFormatado;
        }
    }
}
