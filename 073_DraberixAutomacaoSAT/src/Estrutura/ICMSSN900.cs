/*
 * Like ICMSSN102, with a pICMS rate added to the origin and CSOSN.
 */
namespace Draberix.Automacao.SAT.Estrutura
{
    public class ICMSSN900
    {
        public int Orig;
        public string CSOSN; //900= Outras operações
        public string pICMS;
    }
}
