/*
 * ICMS total figures held as decimals, unlike the string-typed item groups; idTotal is a plain int
 * alongside them.
 */
namespace Draberix.Automacao.SAT.Estrutura
{
    public class IcmsTotal
    {
        public int idTotal;
        public decimal vICMS;
        public decimal vProd;
        public decimal vDesc;
        public decimal vPIS;
        public decimal vCOFINS;
        public decimal vPISST;
        public decimal vCOFINSST;
        public decimal vOutro;
        public decimal vCFe;
    }
}
