/*
 * Holds the list of DadosFormaPagamento, left null here, plus vlrTroco as a string and two integer
 * keys.
 */
using System.Collections.Generic;

namespace DRABERIX.NFe40.Classes.Estrutura
{
    public class DadosPagamento
    {
        public List<DadosFormaPagamento> dadosFormaPagamento;
        public string vlrTroco;
        public int fPgtoId;
        public int infNFeId;
    }
}
