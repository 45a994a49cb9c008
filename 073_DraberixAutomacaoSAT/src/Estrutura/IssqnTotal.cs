/*
 * ISSQN totals as decimals, repeating the PIS and COFINS figures that IcmsTotal also holds.
 */
namespace Draberix.Automacao.SAT.Estrutura
{
    public class IssqnTotal
    {
        public int idTotal;
        public decimal vBC;
        public decimal vISS;
        public decimal vPIS;
        public decimal vCOFINS;
        public decimal vPISST;
        public decimal vCOFINSST;
    }
}
