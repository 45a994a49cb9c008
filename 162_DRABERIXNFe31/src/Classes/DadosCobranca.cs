/*
 * Groups one DadosFatura with a list of DadosDuplicatas under cobrId; the list stays null until it
 * is assigned.
 */
using System.Collections.Generic;

namespace DRABERIX.NFe31.Classes
{
    public class DadosCobranca
    {
        public int cobrId;
        public int infNfeId;
        public DadosFatura fatura;

        public List<DadosDuplicatas> duplicatas;
    }
}
