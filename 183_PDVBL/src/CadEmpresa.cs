/*
 * Company registration record: legal and trade names, tax and registry numbers, contact details,
 * full address, tax regime and IBPT settings.
 */
namespace PDV.BL
{


    public class CadEmpresa
    {
        public int IdEmpresa { get; set; }

        public string RazaoSocial { get; set; }

        public string Fantasia { get; set; }

        /// <summary>
        /// Numeric identifiers such as Cnpj, Cep and CodIbge are kept as strings, so leading zeros
        /// and any punctuation survive as entered.
        /// </summary>
        public string Cnpj { get; set; }

        public string IE { get; set; }

        public string IM { get; set; }

        public string NumeroContato { get; set; }

        public string EmailContato { get; set; }

        public string CodBacen { get; set; }

        public string UF { get; set; }

        public string CodIbge { get; set; }

        public string Municipio { get; set; }

        public string Cep { get; set; }

        public string Bairro { get; set; }

        public string Logradouro { get; set; }

        public string NumeroEndereco { get; set; }

        public string RegimeTributacao { get; set; }

        public int Ibpt_opcao_layout { get; set; }

        public string Ibpt_chave { get; set; }

        public string Complemento { get; set; }
    }
}
