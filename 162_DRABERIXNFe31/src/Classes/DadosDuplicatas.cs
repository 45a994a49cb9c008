/*
 * One duplicata entry: its number, due date and amount as strings, plus cobrId.
 */
namespace DRABERIX.NFe31.Classes
{
    public class DadosDuplicatas
    {
        public string numDuplicatas;
        public string dtVencimento;
        public string vlrDuplicata;
        public int cobrId;
    }
}
