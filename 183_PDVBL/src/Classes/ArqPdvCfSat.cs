/*
 * Holds the SAT fields of a fiscal sale, referenced by ArqPdvCf.Sat, with a second set of
 * signature, key and time strings for cancellation or return.
 */
using System;

namespace PDV.BL.Classes
{
    [Serializable]
    public class ArqPdvCfSat
    {
        public string NSerieSat { get; set; }
        public int NumCFe { get; set; }
        public string AssinaturaQrCode { get; set; }
        public string ChaveAcesso { get; set; }
        public decimal VlrPisSt { get; set; }
        public decimal VlrCofinsSt { get; set; }

        //ISSQN
        public decimal VlrBcIss { get; set; }
        public decimal VlrIss { get; set; }
        public decimal VlrPisIss { get; set; }
        public decimal VlrCofinsIss { get; set; }
        public decimal VlrPisStIss { get; set; }
        public decimal VlrCofinsStIss { get; set; }

        //campos que serão preenchidos em caso de cancelamento ou devolução.
        public string AssinaturaQrCodeCanc { get; set; }
        public string ChaveAcessoCanc { get; set; }
        /// <summary>
        /// A string, unlike the DateTime used in ArqPdvCfNFCe, so its format is whatever the writer
        /// uses.
        /// </summary>
        public string DataHoraCanc { get; set; }
    }
}
