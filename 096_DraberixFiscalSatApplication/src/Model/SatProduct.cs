/*
 * One line of a SAT sale, with its description, classification codes, quantity, values and ICMS,
 * PIS, COFINS and ISSQN data. Amounts and percentages are decimals. Codes such as CFOP, NCM, CEST
 * and the CST codes are strings, so any leading zeros are kept. Nothing here computes or validates
 * a total; the values travel as given.
 */
using Draberix.Fiscal.Sat.Application.Enums;

namespace Draberix.Fiscal.Sat.Application.Model
{
    /// <summary>
    /// One item of a SAT sale with its tax codes and values.
    /// </summary>
    public class SatProduct
    {
        public string AdditionalInformation { get; set; }
        public string BarCode { get; set; }
        public string Gtin { get; set; }
        public string Description { get; set; }
        public string Unity { get; set; }
        public string Cfop { get; set; }
        public string NcmCode { get; set; }
        public string CestCode { get; set; }
        public decimal Quantity { get; set; }
        public decimal UnitaryValue { get; set; }
        /// <summary>
        /// Rounding rule for the item, typed as SatRoundingRule rather than as a raw code.
        /// </summary>
        public SatRoundingRule RoundingIndicator { get; set; }
        public decimal DiscountValue { get; set; }
        public decimal IncreasedValue { get; set; }
        public decimal TaxesValue { get; set; }
        public string IcmsCstCode { get; set; }
        public string IcmsCsosnCode { get; set; }
        public string IcmsOriginCode { get; set; }
        public decimal IcmsAliquotPercentual { get; set; }
        public string PisCstCode { get; set; }
        public decimal PisBaseValue { get; set; }
        public decimal PisAliquotPercentual { get; set; }
        public decimal PisAliquotValue { get; set; }
        public string CofinsCstCode { get; set; }
        public decimal CofinsBaseValue { get; set; }
        public decimal CofinsAliquotPercentual { get; set; }
        public decimal CofinsAliquotValue { get; set; }
        /// <summary>
        /// These two integers default to 0 when never set.
        /// </summary>
        public int IssqnNatureOperation { get; set; }
        public int FiscalIncentiveIndicator { get; set; }
        public decimal IssqnAliquotValue { get; set; }
        public decimal IssqnBaseDeductionValue { get; set; }
    }
}
