/*
 * Holds one company's registration, address, certificate, mail and billing settings as plain
 * properties, with a nested enum for the environment. It has no behaviour beyond the constructor's
 * defaults.
 */
namespace DRABERIX.NFe2
{
    public class CDEMPRESAS
    {
        /// <summary>
        /// Most strings start empty rather than null. TELEFONE, FAX, SENHA_CERTIFICADO and
        /// MUNICIPIO are not set here and start as null, so code that reads them must allow for
        /// null.
        /// </summary>
        public CDEMPRESAS()
        {
            RAZAOSOCIAL = "";
            FANTASIA = "";
            IE = "";
            IM = "";
            CNPJ = "";
            SENHA = "";
            DBNAME = "";
            ENDERECO = "";            
            COMPLEMENTO = "";
            BAIRRO = "";
            CEP = "";
            AUTENTICACAO = "";
            CAMINHO_CERTIFICADO = "";
            SMTP_CLIENT = "";
            SMTP_USER = "";
            SMTP_PASSWD = "";
            SMTP_PORT = 0;
            SMTP_AUTHENTICATION = false;
            SMTP_ENABLE_SSL = false;
            // The regime defaults to SIMPLES_NACIONAL until something else is assigned.
            REGIME_TRIBUTACAO = EnmRegimeTributario.SIMPLES_NACIONAL;
            VLR_MENSALIDADE = 0;
            VLRUN_NOTA_EXCEDENTE = 0;
            QTDE_NOTAS_MENSALIDADE = 0;
        }

        public int IDEMPRESA { get; set; }
        public string RAZAOSOCIAL { get; set; }
        public string FANTASIA { get; set; }
        public string TELEFONE { get; set; }
        public string FAX { get; set; }
        public string IE { get; set; }
        public string IM { get; set; }
        public string CNPJ { get; set; }
        public string SENHA { get; set; }
        public string DBNAME { get; set; }
        public string ENDERECO { get; set; }
        public int NRCASA { get; set; }
        public string COMPLEMENTO { get; set; }
        public string BAIRRO { get; set; }
        public string CEP { get; set; }
        public string AUTENTICACAO { get; set; }
        public string CAMINHO_CERTIFICADO { get; set; }
        public string SENHA_CERTIFICADO { get; set; }
        public int IDMUNICIPIO { get; set; }
        public string MUNICIPIO { get; set; }
        public bool INATIVO { get; set; }
        /// <summary>
        /// The constructor does not set AMBIENTE, so it starts as Homologacao, the enum's zero
        /// value.
        /// </summary>
        public TipoAmbiente AMBIENTE { get; set; }

        
        public string SMTP_CLIENT { get; set; }
        public string SMTP_USER { get; set; }
        public string SMTP_PASSWD { get; set; }
        public int SMTP_PORT { get; set; }
        public bool SMTP_AUTHENTICATION { get; set; }
        public bool SMTP_ENABLE_SSL { get; set; }

        public EnmRegimeTributario REGIME_TRIBUTACAO { get; set; }

        public decimal VLR_MENSALIDADE { get; set; }
        public int QTDE_NOTAS_MENSALIDADE { get; set; }
        public decimal VLRUN_NOTA_EXCEDENTE { get; set; }

        /// <summary>
        /// The values are fixed explicitly at 0 and 1, so casts to and from stored integers still
        /// hold if the members are reordered.
        /// </summary>
        public enum TipoAmbiente
        {
            Homologacao = 0,
            Producao = 1
        }
    }        
}
