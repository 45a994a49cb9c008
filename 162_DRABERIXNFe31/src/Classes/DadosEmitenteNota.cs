/*
 * Issuer data: identifiers and registrations as strings, and the tax regime as the
 * RegimeTributario enum from the NFe40 enumerations. The address is a nested DadosEnderecoEmitente
 * that stays null until assigned.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosEmitenteNota
    {
        public int emitId;
        public string cnpj;
        public string cpf;
        public string razaoSocial;
        public string nomeFantasia;
        public string ie;
        public string ieSubstitutoTributario;
        public string im;
        public string cnaeFiscal;
        public RegimeTributario regimeTributario;

        public int infNFeId;
        public DadosEnderecoEmitente enderEmit;
    }
}
