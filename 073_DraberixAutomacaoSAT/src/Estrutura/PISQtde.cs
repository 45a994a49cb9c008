/*
 * Quantity-based PIS group: CST, quantity base and per-unit rate, all strings.
 */
namespace Draberix.Automacao.SAT.Estrutura
{
    public class PISQtde
    {
        public string CST;
        public string qBCProd;
        public string vAliqProd;
    }
}
