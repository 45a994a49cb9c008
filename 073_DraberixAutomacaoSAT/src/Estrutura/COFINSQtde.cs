/*
 * Quantity-based COFINS group: CST plus quantity base and per-unit rate, all strings.
 */
namespace Draberix.Automacao.SAT.Estrutura
{
    public class COFINSQtde
    {
        public string CST;
        public string qBCProd;
        public string vAliqProd;
    }
}
