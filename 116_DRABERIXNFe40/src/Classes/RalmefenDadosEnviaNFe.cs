namespace DRABERIX.NFe40.Classes
{
    /// <summary>
    /// Batch wrapper holding a single invoice, since ralmefen_NFe is one struct.
    /// </summary>
    public struct ralmefenDadosEnviaNFe
    {
        public int enviNFe_Id;
        public string versao;
        public int idLote;

        public ralmefenDadosDetalhesNF ralmefen_NFe;
    }
}
