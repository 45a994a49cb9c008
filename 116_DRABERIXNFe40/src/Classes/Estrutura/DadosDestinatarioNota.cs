/*
 * Plain record with destId and infNfeId keys, text identifiers, an integer indIEDest and a nested
 * DadosEnderecoDestinatario that stays null until assigned.
 */
namespace DRABERIX.NFe40.Classes.Estrutura
{
    public class DadosDestinatarioNota
    {
        public int destId;
        public string cnpj;
        public string cpf;
        public string idEstrangeiro;
        public string razaoSocial;
        public int indIEDest;
        public string ie;
        public string inscricaoSUFRAMA;
        public int infNfeId;
        public string im;
        public string email;
        public DadosEnderecoDestinatario enderDest;
    }
}
