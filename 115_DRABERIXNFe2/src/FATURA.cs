using System;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// The invoice's bill (fatura).
    /// </summary>
    [Serializable]
    public class FATURA
    {
        public int IDNOTA { get; set; }
        public string NRFATURA { get; set; }
        public decimal VLRORIGINAL { get; set; }
        public decimal VLRDESCONTO { get; set; }
        public decimal VLRLIQUIDO { get; set; }
    }
}
