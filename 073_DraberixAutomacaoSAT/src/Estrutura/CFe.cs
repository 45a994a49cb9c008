/*
 * Root of a sale document; its one field, infCFe, stays null until assigned.
 */
namespace Draberix.Automacao.SAT.Estrutura
{
    public class CFe
    {
        public InformacoesCFe infCFe;

        public CFe()
        {
        }
    }
}
