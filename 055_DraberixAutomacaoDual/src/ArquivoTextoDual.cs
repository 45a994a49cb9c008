using System;
using Draberix.Automacao.Dual.Enumerados;

namespace Draberix.Automacao.Dual
{
    /// <summary>
    /// Classe encarregada do controle de arquivos de texto a ser impresso na impressora.
    /// </summary>
    public class ArquivoTextoDual
    {
        /// <summary>
        /// Caminho completo do arquivo de texto a ser impresso. Podem ser usados arquivos de textos em formato ASCII, UTF8 e UTF16 Big ou Little Endian.
        /// Ex.: Escreva o caminho completo do arquivo: C:\draberix\arquivo_gerado.txt
        /// </summary>
        public String CaminhoCompleto { get; set; }

        /// <summary>
        /// Indica o estilo da fonte do texto a ser impresso.
        /// </summary>
        public EstiloFonteTextoDual EstiloFonteGeral
        {
            // Not set by any constructor, so it starts at the enum's zero value until assigned.
            get; set;
        }

        /// <summary>
        /// Indica o tamanho da fonte do texto a ser impresso.
        /// </summary>
        public TamanhoTextoDual TamanhoFonteGeral
        {
            // The value selects which of the three tag families FormataTexto uses.
            get; set;
        }

        /// <summary>
        /// Formata o texto passado pelo usuário.
        /// Estilo normal da fonte será representado pela tag &lt;n&gt; que fica antes e depois do texto.
        /// Estilo negrito será representado pela tag &lt;b&gt; que fica antes e depois do texto.
        /// Fonte condensada será representa pela tag &lt;c&gt; que fica antes e depois do texto.
        /// Fonte expandida será representa pela tag &lt;e&gt; que fica antes e depois do texto.
        /// </summary>
        /// <returns>Texto de acordo com o estilo.</returns>
        public String FormataTexto()
        {
            // Condensado and Normal are tested by name, and any other TamanhoFonteGeral value,
            // including an undefined cast, falls to the expanded branch.
            if (this.TamanhoFonteGeral.Equals(TamanhoTextoDual.Condensado))
            {
                switch (this.EstiloFonteGeral)
                {
                    case EstiloFonteTextoDual.Normal:
                        // The tags wrap the path string itself, not the file's contents. For
                        // example, Normal style at Condensado size on C:\a.txt gives
                        // "<c>C:\a.txt</c>".
                        return "<c>" + this.CaminhoCompleto + "</c>";
                    case EstiloFonteTextoDual.Negrito:
                        return "<b><c>" + this.CaminhoCompleto + "</b></c>";
                    default:
                        // Any EstiloFonteGeral other than Normal or Negrito returns an empty
                        // string, so the path is dropped rather than sent without tags.
                        return "";
                }
            }
            else if (this.TamanhoFonteGeral.Equals(TamanhoTextoDual.Normal))
            {
                switch (this.EstiloFonteGeral)
                {
                    case EstiloFonteTextoDual.Normal:
                        return "<n>" + this.CaminhoCompleto + "</n>";
                    case EstiloFonteTextoDual.Negrito:
                        return "<b>" + this.CaminhoCompleto + "</b>";
                    default:
                        return "";
                }
            }
            else
            {
                switch (this.EstiloFonteGeral)
                {
                    case EstiloFonteTextoDual.Normal:
                        return "<e>" + this.CaminhoCompleto + "</e>";
                    case EstiloFonteTextoDual.Negrito:
                        return "<b> <e>" + this.CaminhoCompleto + "</e> </b>";
                    default:
                        return "";
                }
            }
        }
    }
}
