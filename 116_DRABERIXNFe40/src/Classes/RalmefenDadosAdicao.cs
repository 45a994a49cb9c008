/*
 * Value type holding one addition's numbers, foreign maker code, discount text and numDrawback,
 * linked by DI_Id.
 */
namespace DRABERIX.NFe40.Classes
{
    public struct ralmefenDadosAdicao
    {
        public int NumeroAdicao;
        public int NumeroSequencialAdicao;
        public string CodFabricanteEstrangeiro;
        public string ValorDescontoItemDI;
        public string numDrawback;
        public int DI_Id;
    }
}
