/*
 * Cancellation document root; its field reuses the infCFe name but holds cancellation data.
 */
namespace Draberix.Automacao.SAT.Estrutura
{
    public class Cancelamento
    {
        public InformacoesCancelamento infCFe;
    }
}
