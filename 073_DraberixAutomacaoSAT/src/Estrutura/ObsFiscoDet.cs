namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// A name and text pair for a tax authority note attached to one product.
    /// </summary>
    public class ObsFiscoDet
    {
        /// <summary>
        /// Identificação do campo.
        /// </summary>
        public string xCampoDet;
        /// <summary>
        /// Conteúdo do campo
        /// </summary>
        public string xTextoDet;
    }
}
