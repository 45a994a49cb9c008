/*
 * Plain record; dtVencimento and vlrDuplicata are strings, keyed by cobrId.
 */
namespace DRABERIX.NFe40.Classes.Estrutura
{
    public class DadosDuplicatas
    {
        public string numDuplicatas;
        public string dtVencimento;
        public string vlrDuplicata;
        public int cobrId;
    }
}
