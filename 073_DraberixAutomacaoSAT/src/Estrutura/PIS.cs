/*
 * PIS group with one field per variant, laid out like COFINS; the rate variant's type is PisAliq.
 */
namespace Draberix.Automacao.SAT.Estrutura
{
    public class PIS
    {
        public PisAliq PISAliq;    
        public PISQtde PISQtde;   
        public PISNT PISNT;    
        public PISSN PISSN;    
        public PISOutr PISOutr;
    }
}
