namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// Customer group for a sale. Unlike DestCancelamento, it also carries a name.
    /// </summary>
    public class Destinatario
    {
        /// <summary>
        /// CNPJ
        /// </summary>
        public string CNPJ;
        /// <summary>
        /// CPF
        /// </summary>
        public string CPF;
        /// <summary>
        /// Razão Social
        /// </summary>
        public string xNome;
    }
}
