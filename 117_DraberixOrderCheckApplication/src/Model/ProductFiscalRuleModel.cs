/*
 * Holds a product's fiscal rule: origin and CFOP codes plus the ICMS, substitution ICMS, PIS,
 * COFINS and IPI settings. Situation and nature codes are strings, rates and reductions are
 * double?, and determination methods and exemption reasons are int?, so every value may be absent.
 */
using System;

namespace Draberix.OrderCheck.Application.Model
{
    public class ProductFiscalRuleModel
    {
        public Guid? Id { get; set; }
        /// <summary>
        /// The string codes keep any leading zeros, which the int? fields would drop.
        /// </summary>
        public string FiscalScenarioCstOriginCode { get; set; }
        public string CfopCode { get; set; }
        public string CstIcmsCode { get; set; }
        public string CstIcmsTaxTypeName { get; set; }
        public double? IcmsAliquot { get; set; }
        public double? IcmsReduction { get; set; }
        public int? IcmsDeterminationMethodCode { get; set; }
        public double? IcmsFcp { get; set; }
        public int? IcmsExemptionReasonCode { get; set; }
        public double? IcmsExemptionPercentage { get; set; }
        public double? SubstitutionIcmsAliquot { get; set; }
        public double? SubstitutionIcmsReduction { get; set; }
        public double? SubstitutionIcmsMargin { get; set; }
        public int? SubstitutionIcmsDeterminationMethodCode { get; set; }
        public double? SubstitutionIcmsFcp { get; set; }
        public string CstPisCode { get; set; }
        public string PisOperationNatureCode { get; set; }
        public double? PisAliquot { get; set; }
        public string CstCofinsCode { get; set; }
        public string CofinsOperationNatureCode { get; set; }
        public double? CofinsAliquot { get; set; }
        public string CstIpiCode { get; set; }
        public double? IpiAliquot { get; set; }
    }
}
