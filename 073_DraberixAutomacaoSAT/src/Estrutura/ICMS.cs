/*
 * ICMS group with one field per variant type; fields left unset stay null.
 */
namespace Draberix.Automacao.SAT.Estrutura
{
    public class ICMS
    {
        public ICMS00 ICMS00;
        public ICMS40 ICMS40;
        public ICMSSN102 ICMSSN102; // Optional('ICMSSN102', 'ICMSSN900');
        public ICMSSN900 ICMSSN900;
    }
}
