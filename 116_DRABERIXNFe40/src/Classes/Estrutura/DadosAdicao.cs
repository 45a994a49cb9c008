/*
 * Plain record of public fields with no behaviour; the monetary value vlrDescontoItemDI is kept as
 * a string, not a number.
 */
namespace DRABERIX.NFe40.Classes.Estrutura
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
