/*
 * Recipient data of a nota: identity through cnpj, cpf or idEstrangeiro, registrations, email and
 * a nested DadosEnderecoDestinatario that stays null until assigned. Here indIEDest is a plain
 * int, while the address class types its own as IndicadorIEDestinatario.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosDestinatarioNota
    {
        public int destId;
        //C02 ([C02a] OU [C02 ou C02a])
        public string cnpj;
        public string cpf;
        //C02a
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
