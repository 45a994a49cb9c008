/*
 * ICMS group carrying the origin as an int and the CSOSN code as a string.
 */
namespace Draberix.Automacao.SAT.Estrutura
{
    public class ICMSSN102
    {
        public int Orig;
        public string CSOSN;
    }
}
