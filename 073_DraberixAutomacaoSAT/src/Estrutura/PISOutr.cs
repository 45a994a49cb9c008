using Draberix.Framework.Core;

namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// Carries both percentage and per-quantity fields, as COFINSOutr does.
    /// </summary>
    public class PISOutr
    {
        //"49"= Outras Operações de Saída | 70= Operação de Aquisição sem Direito a Crédito | 99= Outras Operações
        public string CST; 
        public string vBC;
        public string pPIS;
        public string qBCProd;
        public string vAliqProd;        
    }
}
