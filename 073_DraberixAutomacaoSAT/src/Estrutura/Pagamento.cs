/*
 * Payment group holding a list of MP entries; the list is null until assigned.
 */
using System.Collections.Generic;

namespace Draberix.Automacao.SAT.Estrutura
{
    public class Pagamento
    {
        public List<MP> MeiosPagamento;
    }
}
