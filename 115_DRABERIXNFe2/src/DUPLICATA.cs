using System;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// One instalment of the invoice's bill.
    /// </summary>
    [Serializable]
    public class DUPLICATA
    {
        public int IDDUPLICATA { get; set; }
        public int IDNOTA { get; set; }
        public string NRDUPLICATA { get; set; }
        public System.DateTime DTVENCIMENTO { get; set; }
        public decimal VLRDUPLICATA { get; set; }
    }
}
