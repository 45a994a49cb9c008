namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// CNPJ and CPF are separate fields, so the caller fills whichever matches the customer's
    /// document type.
    /// </summary>
    public class DestCancelamento
    {
        /// <summary>
        /// CPF ou CNPJ
        /// </summary>
        public string CNPJ;
        /// <summary>
        /// CPF ou CNPJ
        /// </summary>
        public string CPF;
    }
}
