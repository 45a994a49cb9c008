/*
 * Carries what the SAT returned for a sale or a cancellation. The CF-e data is kept both as the
 * raw file text and as parsed totals in FileReturn. Values are only stored here, never checked.
 */
namespace Draberix.Fiscal.Sat.Application.Model
{
    /// <summary>
    /// What the SAT handed back for a sale or a cancellation.
    /// </summary>
    public class SatCoupons
    {
        public string ReturnedFile { get; set; }
        public string EmissionDate { get; set; }
        public string QueryKey { get; set; }
        public decimal CfeTotalValue { get; set; }
        public string ConsumerCpfCnpj { get; set; }
        public string QrCodeSignature { get; set; }
        public string CfeNumber { get; set; }
        public SatFileReturnCFe FileReturn { get; set; }
        public decimal IcmValue { get; set; }
        public decimal PisValue { get; set; }
        public decimal CofinsValue { get; set; }
        public string DigestValue { get; set; }
        public int SessionNumber { get; set; }
        /// <summary>
        /// The Cancelled fields hold the digest and session number of the cancelled sale, beside
        /// those of the current call.
        /// </summary>
        public string CancelledDigestValue { get; set; }
        public int CancelledSessionNumber { get; set; }
    }
}
