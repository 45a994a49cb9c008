/*
 * Payment code and amount as strings, an optional DadosCartoes, and two int ids.
 */
namespace DRABERIX.NFe31.Classes
{
    public class DadosFormaPagamento
    {
        public string fPgto;
        public string vlrPgto;
        public DadosCartoes dadosCartoes;
        public int fPgtoId;
        public int infNFeId;
    }
}
