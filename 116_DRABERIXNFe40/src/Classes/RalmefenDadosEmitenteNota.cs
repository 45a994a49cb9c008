/*
 * Issuer of one infNFe record, with its registrations, names, CNAE, tax regime and nested address.
 */
namespace DRABERIX.NFe40.Classes
{
    public struct ralmefenDadosEmitenteNota
    {
        public int emit_Id;
        public string CNPJ;
        public string CPF;
        public string RazaoSocial;
        public string NomeFantasia;
        public string InscricaoEstadual;
        public string IEDoSubstitutoTributario;
        public string InscricaoMunicipal;
        public string CNAEFiscal;
        /// <summary>
        /// Left unset, RegimeTributario is 0, which no EnmRegimeTributario member uses; the members
        /// run from 1 to 3.
        /// </summary>
        public EnmRegimeTributario RegimeTributario;
        public int infNFe_Id;

        public ralmefenDadosEnderecoEmitente ralmefen_enderemit;
    }
}
