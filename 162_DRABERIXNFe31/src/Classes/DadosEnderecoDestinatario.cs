/*
 * Recipient address fields, all strings including codigoPais, plus indIEDest as an
 * IndicadorIEDestinatario enum and destId. In DadosEnderecoEmitente, by contrast, the country code
 * is an int.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosEnderecoDestinatario
    {
        public string logradouro;
        public string numero;
        public string complemento;
        public string bairro;
        public string codigoMunicipio;
        public string municipio;
        public string uf;
        public string cep;
        public string codigoPais;
        public string pais;
        public string fone;
        public IndicadorIEDestinatario indIEDest;
        public int destId;
    }
}
