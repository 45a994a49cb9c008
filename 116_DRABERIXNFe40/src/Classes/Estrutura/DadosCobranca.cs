/*
 * Groups one DadosFatura and a list of DadosDuplicatas under cobrId; the list is not created here
 * and starts null.
 */
using System.Collections.Generic;

namespace DRABERIX.NFe40.Classes.Estrutura
{
    public class DadosCobranca
    {
        public int cobrId;
        public int infNfeId;
        public DadosFatura fatura;
        public List<DadosDuplicatas> duplicatas;
    }
}
