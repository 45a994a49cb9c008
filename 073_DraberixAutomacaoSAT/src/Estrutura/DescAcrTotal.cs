/*
 * Discount and surcharge amounts on the document subtotal, both kept as strings.
 */
namespace Draberix.Automacao.SAT.Estrutura
{
    public class DescAcrTotal
    {
        public string vDescSubtot;
        public string vAcresSubtot;
    }
}
