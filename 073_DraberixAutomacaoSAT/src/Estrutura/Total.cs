/*
 * Document totals: a subtotal discount and surcharge group, and vCFeLei12741 as a string.
 */
namespace Draberix.Automacao.SAT.Estrutura
{
    public class Total
    {
        public DescAcrTotal DescAcrEntr;
        public string vCFeLei12741;
    }
}
