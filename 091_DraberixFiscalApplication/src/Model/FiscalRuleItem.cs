/*
 * Per-item tax rule referenced by FiscalSaleItem.FiscalRule, with CfopCode, Cst codes and Icms,
 * Pis and Cofins rates. Rates are nullable doubles, so a missing rate differs from 0.
 * IcmsDeterminationMethodCode and IcmsExemptionReasonCode are non-nullable and default to 0.
 */
namespace Draberix.Fiscal.Application.Model
{
    public class FiscalRuleItem
    {
        public string CfopCode { get; set; }


        public double? CofinsAliquot { get; set; }


        public string CstIcmsCode { get; set; }


        public string CstCofinsCode { get; set; }


        public string CstPisCode { get; set; }


        public double? IcmsAliquot { get; set; }
              

        public string FiscalScenarioCstOriginCode { get; set; }


        public double? PisAliquot { get; set; }

        public double? IcmsReduction { get; set; }
        public double IcmsDeterminationMethodCode { get; set; }

        public double? IcmsFcp { get; set; }
        public int IcmsExemptionReasonCode { get; set; }

        public double? IcmsExemptionPercentage { get; set; }
    }
}
