/*
 * ICMS group with the origin as an int, and CST and rate as strings.
 */
namespace Draberix.Automacao.SAT.Estrutura
{
    public class ICMS00
    {
        public int Orig;
        public string CST;
        public string pICMS;
    }
}
