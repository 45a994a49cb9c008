namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// Same fields as Ide, but its CNPJ summary describes the taxpayer database rather than the
    /// developer. Keep the two classes distinct.
    /// </summary>
    public class IdeCancelamento
    {
        /// <summary>
        /// CNPJ da base de dados do contribuinte
        /// </summary>
        public string CNPJ;
        /// <summary>
        /// Assinatura digital da aplicação comercial do contribuinte
        /// </summary>
        public string signAC;
        /// <summary>
        /// Número de caixa (número seqüêncial atribuído pelo aplicativo comercial ao PDV para a geração do 
        /// arquivo DIGIFISCO), para identificar cada emissão de CF-e-SAT gerado quando esta informação for 
        /// cadastrada na impressora pelo aplicativo comercial.
        /// </summary>
        public string numeroCaixa;
    }
}
