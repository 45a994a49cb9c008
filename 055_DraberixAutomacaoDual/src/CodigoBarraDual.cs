using System;
using Draberix.Automacao.Dual.Enumerados;



namespace Draberix.Automacao.Dual
{
    /// <summary>
    /// Classe encarregada do controle dos códigos de barra a ser impresso na impressora.
    /// </summary>
    public class CodigoBarraDual
    {
        /// <summary>
        /// Código de barras a ser imprimido.
        /// </summary>
        public String Texto
        {
            // Nothing here checks the text. The per-type limits show up only as RetornoDual
            // messages, for example EAN13 with exactly 12 digits or CODE39 with up to 15
            // characters.
            get; set;
        }

        /// <summary>
        /// Tipo de código de barras a ser imprimido.
        /// </summary>
        public TipoCodigoBarraDual Tipo
        {
            // The constructor assigns nothing, so every enum property starts at its zero value and
            // Texto starts as null.
            get; set;
        }

        /// <summary>
        /// Indica onde o texto do código de barras será impresso, acima ou abaixo.
        /// </summary>
        public CodigoBarraPosicaoTextoDual Posicao
        {
            get; set;
        }

        /// <summary>
        /// Indica se o texto referente ao código de barra será impresso. Se o tipo de código de barra for "MaxiCode", o parâmetro deve ser definido como "false".
        /// </summary>
        public bool MostraTexto
        {
            // Defaults to false, and nothing in this class enforces the MaxiCode rule above.
            get; set;
        }

        /// <summary>
        /// Indica a altura do código de barras.
        /// </summary>
        public CodigoBarraAlturaTextoDual Altura
        {
            get; set;
        }

        /// <summary>
        /// Indica a largura do código de barras.
        /// </summary>
        public CodigoBarraLarguraTextoDual Largura
        {
            get; set;
        }

        /// <summary>
        /// Método Construtor para a classe CodigoBarraDual
        /// </summary>
        public CodigoBarraDual()
        {

        }
    }
}
