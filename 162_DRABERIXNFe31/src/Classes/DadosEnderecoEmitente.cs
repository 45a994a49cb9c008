/*
 * Issuer address fields as strings, except codPais and emitId, which are ints, so a country code
 * cannot keep leading zeros here.
 */
namespace DRABERIX.NFe31.Classes
{
    public class DadosEnderecoEmitente
    {
        public string logradouro;
        public string numero;
        public string complemento;
        public string bairro;
        public string codMunicipio;
        public string municipio;
        public string uf;
        public string cep;
        public int codPais;
        public string pais;
        public string fone;
        public int emitId;
    }
}
