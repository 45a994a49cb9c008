namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// Holds both the percentage fields (vBC, pCOFINS) and the per-quantity fields (qBCProd,
    /// vAliqProd).
    /// </summary>
    public class COFINSOutr
    {
        public string CST;   //  49= Outras Operações de Saída | 70= Operação de Aquisição sem Direito a Crédito | 99= Outras Operações
        public string vBC;
        public string pCOFINS;
        public string qBCProd;
        public string vAliqProd;
    }
}
