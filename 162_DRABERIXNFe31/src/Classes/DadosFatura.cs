/*
 * The invoice number and the original, discount and net amounts as strings, plus cobrId.
 */
namespace DRABERIX.NFe31.Classes
{
    public class DadosFatura
    {
        public string numFatura;
        public string vlrOgirinal;
        public string vlrDesconto;
        public string vlrLiquido;
        public int cobrId;
    }
}
