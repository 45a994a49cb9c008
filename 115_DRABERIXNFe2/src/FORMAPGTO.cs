using System;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// One payment method of the invoice.
    /// </summary>
    [Serializable]
    public class FORMAPGTO
    {
        public int IDNOTA { get; set; }
        public int IDFORMAPGTO { get; set; }
        public string CODFORMAPGTO { get; set; }
        public decimal VLRFORMAPGTO { get; set; }
        public string CNPJCREDENCIADORA { get; set; }
        public string CODBANDEIRA { get; set; }
        public string NUMEROAUTORIZACAO { get; set; }
    }
}
