using System;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Issuer of the invoice.
    /// </summary>
    [Serializable]
    public class EMITENTE
    {
        public int IDNOTA { get; set; }
        public string RAZAOSOCIAL { get; set; }
        public string FANTASIA { get; set; }
        public string IE { get; set; }
        public string IM { get; set; }
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string ENDERECO { get; set; }
        public string NUMEND { get; set; }
        public string COMPLEMENTO { get; set; }
        public string BAIRRO { get; set; }
        public string MUNICIPIO { get; set; }
        public int IDMUNICIPIO { get; set; }
        public string UF { get; set; }
        public string TELEFONE { get; set; }
        public string FAX { get; set; }
        public string CEP { get; set; }
    }
}
