namespace DRABERIX.NFe40.Classes
{
    /// <summary>
    /// Holds a single duplicate, since ralmefen_dup is one struct and not a list.
    /// </summary>
    public struct ralmefenDadosCobranca
    {
        public int cobr_Id;
        public int infNFe_Id;

        public ralmefenDadosFatura ralmefen_fat;
        public ralmefenDadosDuplicatas ralmefen_dup;
    }
}
