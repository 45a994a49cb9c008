using Draberix.Fiscal.Sat.Application.Enums;

namespace Draberix.Fiscal.Sat.Application.Model
{
    /// <summary>
    /// What the device link needs for every call: activation code, AC signature, register number,
    /// rounding indicator and decimal places.
    /// </summary>
    public class SatConfiguration
    {
        public string ActivationCode { get; set; }
        public string CommercialApplicationSignature { get; set; }
        public string PdvNumber { get; set; }
        public SatRoundingRule RoundingIndicator { get; set; }
        public int DecimalPlaceNumber { get; set; }

        /// <summary>
        /// Copies every value of this configuration into target.
        /// </summary>
        public void CopyInstance(SatConfiguration target)
        {
            target.ActivationCode = ActivationCode;
            target.CommercialApplicationSignature = CommercialApplicationSignature;
            target.PdvNumber = PdvNumber;
            target.RoundingIndicator = RoundingIndicator;
            target.DecimalPlaceNumber = DecimalPlaceNumber;
        }
    }
}
