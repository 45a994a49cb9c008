using System;
using Draberix.Automacao.Dual.Enumerados;

namespace Draberix.Automacao.Dual
{
    /// <summary>
    /// Classe encarregada do controle de textos a ser impresso na impressora.
    /// </summary>
    public class TextoDual
    {
        /// <summary>
        /// Texto a ser impresso.
        /// </summary>
        public String Texto
        {
            // Concatenation treats null as empty, so a null Texto still yields the surrounding
            // tags, for example "<n></n>".
            get; set;
        }


        /// <summary>
        /// Indica o estilo da fonte do texto a ser impresso.
        /// </summary>
        public EstiloFonteTextoDual EstiloFonte
        {
            get; set;
        }

        /// <summary>
        /// Indica o tamanho da fonte do texto a ser impresso.
        /// </summary>
        public TamanhoTextoDual Tamanho
        {
            // The value picks the tag family: Condensado uses <c>, Normal uses <n>, and any other
            // value uses <e>.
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
            // Only Condensado and Normal are matched by name, and every other Tamanho value,
            // including an undefined cast, takes the expanded branch.
            if (this.Tamanho.Equals(TamanhoTextoDual.Condensado))
            {
                switch (this.EstiloFonte)
                {
                    case EstiloFonteTextoDual.Normal:
                        return "<c>" + this.Texto + "</c>";
                    case EstiloFonteTextoDual.Negrito:
                        return "<b><c>" + this.Texto + "</b></c>";
                    default:
                        // A style other than Normal or Negrito returns an empty string, so the
                        // text is dropped instead of printed without tags.
                        return "";
                }
            }
            else if (this.Tamanho.Equals(TamanhoTextoDual.Normal))
            {
                switch (this.EstiloFonte)
                {
                    case EstiloFonteTextoDual.Normal:
                        return "<n>" + this.Texto + "</n>";
                    case EstiloFonteTextoDual.Negrito:
                        // Negrito at Normal size uses only <b>, with no <n>. For example, "Total"
                        // becomes "<b>Total</b>".
                        return "<b>" + this.Texto + "</b>";
                    default:
                        return "";
                }
            }
            else
            {
                switch (this.EstiloFonte)
                {
                    case EstiloFonteTextoDual.Normal:
                        return "<e>" + this.Texto + "</e>";
                    case EstiloFonteTextoDual.Negrito:
                        // Bold expanded nests <e> inside <b>. For example, "Total" becomes
                        // "<b><e>Total</e></b>".
                        return "<b><e>" + this.Texto + "</e></b>";
                    default:
                        return "";
                }
            }
        }
    }
}
