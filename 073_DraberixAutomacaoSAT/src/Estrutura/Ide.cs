namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// Sale identification. The CNPJ here is the software developer's, not the issuer's, which
    /// lives in Emitente. signAC is paired with this CNPJ.
    /// </summary>
    public class Ide
    {
        /// <summary>
        /// CNPJ do desenvolvedor da aplicação comercial, informado para cada modelo de equipamento SAT
        /// </summary>
        public string CNPJ;
        /// <summary>
        /// Assinatura digital da aplicação comercial do contribuinte desenvolvedor da aplicação comercial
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
