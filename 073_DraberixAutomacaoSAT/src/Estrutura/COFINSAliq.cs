/*
 * Rate-based COFINS group; every value, amounts included, is carried as a string.
 */
namespace Draberix.Automacao.SAT.Estrutura
{
    public class COFINSAliq
    {
        public string CST;
        public string vBC;
        public string pCOFINS;
        public string vCOFINS; // optional
    }
}
