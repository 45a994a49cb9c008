/*
 * COFINS substitution group with both rate and quantity fields, and no CST.
 */
namespace Draberix.Automacao.SAT.Estrutura
{
    public class COFINSST
    {
        public string vBC;
        public string pCOFINS;
        public string qBCProd;
        public string vAliqProd;
    }
}
