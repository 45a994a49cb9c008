/*
 * Cancellation payload: identification, and a recipient that has both CNPJ and CPF fields.
 */
namespace Draberix.Automacao.SAT.Estrutura
{
    public class InformacoesCancelamento
    {
        public IdeCancelamento ide;
        public DestCancelamento dest;
    }
}
