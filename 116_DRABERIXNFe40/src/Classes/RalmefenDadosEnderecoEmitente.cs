/*
 * Issuer address linked by emit_Id; unlike the recipient address, CodigoPais is an int here, so
 * leading zeros are not kept.
 */
namespace DRABERIX.NFe40.Classes
{
    public struct ralmefenDadosEnderecoEmitente
    {
        public string Logradouro;
        public string Numero;
        public string Complemento;
        public string Bairro;
        public string CodigoMunicipio;
        public string Municipio;
        public string UF;
        public string CEP;
        public int CodigoPais;
        public string Pais;
        public string Fone;
        public int emit_Id;
    }
}
