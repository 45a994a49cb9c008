/*
 * Amounts such as vlrOgirinal and vlrLiquido are stored as strings, keyed by cobrId.
 */
namespace DRABERIX.NFe40.Classes.Estrutura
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
