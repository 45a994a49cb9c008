using System;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Common data of an event (cancellation, correction letter) sent for an invoice.
    /// </summary>
    [Serializable]
    public class EVENTO
    {
        public System.DateTime DHREGEVENTO { get; set; }
        public int NRNOTA { get; set; }
        public string PROTOCOLO { get; set; }
        public int SERIE { get; set; }
        public int ORGAO { get; set; }
        public System.DateTime DHEVENTO { get; set; }
        public int TPEVENTO { get; set; }
        public string DESCEVENTO { get; set; }
        public int NSEQEVENTO { get; set; }
        public string VEREVENTO { get; set; }
        public string STATUS { get; set; }
    }
}
