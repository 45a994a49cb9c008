/*
 * Wraps a file path in markup tags chosen by font size and style, and returns the result as one
 * tagged string. The path is inserted as it stands, and nothing here checks that the file exists.
 * Both settings are read when FormataTexto runs, so they must be set before it is called.
 */
using MELRANIA.Enumerados;
namespace MELRANIA
{
    public class ArquivoTextoDual
    {
        /// <summary>
        /// Diretorio completo e caminho do arquivo de texto
        /// </summary>
        public string CaminhoCompleto { get; set; }
        public EstiloFonteTextoDual EstiloFonteGeral { get; set; }
        public TamanhoTextoDual TamanhoFonteGeral { get; set; }

        /// <summary>
        /// Picks the size tag first (Condensado gives c, Normal gives n, any other size gives e),
        /// then adds a b tag for Negrito; for example, Normal size with Negrito style and path
        /// "a.txt" returns "&lt;b&gt;a.txt&lt;/b&gt;".
        /// </summary>
        public string FormataTexto()
        {
            string textoFormatado;
            if (this.TamanhoFonteGeral.Equals(TamanhoTextoDual.Condensado))
            {
                switch (this.EstiloFonteGeral)
                {
                    case EstiloFonteTextoDual.Normal:
                        textoFormatado = "<c>" + this.CaminhoCompleto + "</c>";
                        break;
                    case EstiloFonteTextoDual.Negrito:
                        textoFormatado = "<b><c>" + this.CaminhoCompleto + "</b></c>";
                        break;
                    // Any style other than Normal or Negrito yields an empty string rather than
                    // untagged text.
                    default:
                        textoFormatado = "";
                        break;
                }
            }
            else if (this.TamanhoFonteGeral.Equals(TamanhoTextoDual.Normal))
            {
                switch (this.EstiloFonteGeral)
                {
                    case EstiloFonteTextoDual.Normal:
                        textoFormatado = "<n>" + this.CaminhoCompleto + "</n>";
                        break;
                    case EstiloFonteTextoDual.Negrito:
                        textoFormatado = "<b>" + this.CaminhoCompleto + "</b>";
                        break;
                    default:
                        textoFormatado = "";
                        break;
                }
            }
            else
            {
                // Every size not matched by the two branches above lands here and gets the e tag.
                switch (this.EstiloFonteGeral)
                {
                    case EstiloFonteTextoDual.Normal:
                        textoFormatado = "<e>" + this.CaminhoCompleto + "</e>";
                        break;
                    case EstiloFonteTextoDual.Negrito:
                        textoFormatado = "<b> <e>" + this.CaminhoCompleto + "</e> </b>";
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
