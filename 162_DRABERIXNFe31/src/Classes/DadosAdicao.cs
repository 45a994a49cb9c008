/*
 * Public fields for one adição: ints for numAdicao, numSequencialAdicao, id and diId, and strings
 * for the other values.
 */
namespace DRABERIX.NFe31.Classes
{
    public class DadosAdicao
    {
        public int numAdicao;
        public int numSequencialAdicao;
        public string codFabricanteEstrangeiro;
        public string vlrDescontoItemDI;
        public string numDrawback;
        public int id;
        public int diId;
    }
}
