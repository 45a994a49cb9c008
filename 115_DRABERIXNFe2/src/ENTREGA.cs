using System;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Delivery address of the invoice.
    /// </summary>
    [Serializable]
    public class ENTREGA
    {
        public int IDNOTA { get; set; }
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string ENDERECO { get; set; }
        public string NUMEND { get; set; }
        public string COMPLEMENTO { get; set; }
        public string BAIRRO { get; set; }
        public string MUNICIPIO { get; set; }
        public int IDMUNICIPIO { get; set; }
        public string UF { get; set; }
    }
}
