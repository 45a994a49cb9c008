namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// Delivery address group. All six fields belong to one group, so fill them together or leave
    /// the whole Entrega null on InformacoesCFe. UF holds the state abbreviation.
    /// </summary>
    public class Entrega
    {
        /// <summary>
        /// Logradouro do endereço do local de entrega. Campo filho do grupo de local de entrega.
        /// </summary>
        public string xLgr;
        /// <summary>
        /// Número do endereço do local de entrega. Campo filho do grupo de local de entrega.
        /// </summary>
        public string nro;
        /// <summary>
        /// Complemento do endereço do local de entrega. Campo filho do grupo de local de entrega.
        /// </summary>
        public string xCpl;
        /// <summary>
        /// Bairro do endereço do local de entrega. Campo filho do grupo de local de entrega.
        /// </summary>
        public string xBairro;
        /// <summary>
        /// Município do endereço do local de entrega. Campo filho do grupo de local de entrega.
        /// </summary>
        public string xMun;
        /// <summary>
        /// Sigla da Unidade da Federação do local de entrega. Campo filho do grupo de local de entrega.
        /// </summary>
        public string UF;
    }
}
