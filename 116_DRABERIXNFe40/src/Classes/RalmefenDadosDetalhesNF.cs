/*
 * One invoice within a send batch, with its notes text and nested infNfe data.
 */
namespace DRABERIX.NFe40.Classes
{
    public struct ralmefenDadosDetalhesNF
    {
        public int NFe_Id;
        public int enviNFe_Id;
        public string obsNota;
        public ralmefenDadosInformacoesNFe ralmefen_infNfe;

    }
}
