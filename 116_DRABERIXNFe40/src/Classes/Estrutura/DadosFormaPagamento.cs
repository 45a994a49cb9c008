/*
 * Plain record; vlrPgto is a string, and the nested dadosCartoes stays null unless one is
 * assigned.
 */
namespace DRABERIX.NFe40.Classes.Estrutura
{
    public class DadosFormaPagamento
    {
        public int infNFeId; // NFC-e 3.10 relation to infNFe
        public string fPgto;
        public string vlrPgto;
        public string descPgto;
        public DadosCartoes dadosCartoes;
        public int fPgtoId;
        public int detPagId;
    }
}
