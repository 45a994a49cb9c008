/*
 * Recipient address, all text, linked by dest_Id.
 */
namespace DRABERIX.NFe40.Classes
{
    public struct ralmefenDadosEnderecoDestinatario
    {
        public string Logradouro;
        public string Numero;
        public string Complemento;
        public string Bairro;
        public string CodigoMunicipio;
        public string Municipio;
        public string UF;
        public string CEP;
        public string CodigoPais;
        public string Pais;
        public string Fone;
        /// <summary>
        /// Defaults to 0, which no EnmIndicadorIEDestinatario member uses; the valid values are 1,
        /// 2 and 9.
        /// </summary>
        public EnmIndicadorIEDestinatario indIEDest;

        public int dest_Id;
    }
}
