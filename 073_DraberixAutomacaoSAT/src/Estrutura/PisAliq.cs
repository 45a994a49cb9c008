namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// Rate-based PIS. CST, vBC and pPIS are strings, so the decimal format is set by whoever fills
    /// them.
    /// </summary>
    public class PisAliq
    {
        /// <summary>
        /// Código de Situação Tributária do PIS. 
        /// 01=Operação Tributável - Base de Cálculo = Valor da Operação Alíquota Normal (Cumulativo/Não Cumulativo)
        /// </summary>
        public string CST;
        /// <summary>
        /// Grupo de tributação do PIS,"Valor da Base de Cálculo do PIS. Campo filho do PISAliq do grupo de detalhamento do ITEM"
        /// </summary>
        public string vBC;
        /// <summary>
        /// Alíquota do PIS. Campo filho do PISAliq do grupo de detalhamento do ITEM
        /// </summary>
        public string pPIS;
    }
}
