/*
 * Recipient of one infNFe record, with its ids, registrations, email and a nested address struct
 * copied along with it; indIEDest here is a plain int.
 */
namespace DRABERIX.NFe40.Classes
{
    public struct ralmefenDadosDestinatarioNota
    {
        public int dest_Id;
        public string CNPJ;
        public string CPF;
        public string IdEstrangeiro;
        public string RazaoSocial;
        public int indIEDest;
        public string InscricaoEstadual;
        public string InscricaoSUFRAMA;

        public int infNFe_Id;

        public string IM;
        public string Email;
        public ralmefenDadosEnderecoDestinatario ralmefen_enderdest;
    }
}
