/*
 * Carries one product's fiscal rule as plain data: Cfop and Cst codes plus the Icms, substitution
 * Icms, Pis, Cofins and Ipi rates, reductions and method codes. Numeric entries are nullable so an
 * absent value stays distinguishable from 0, and codes are held as text. Nothing here checks that
 * a code and its rate fit together.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ProductFiscalRuleModel
    {
        public Nullable<Guid> Id { get; set; }
        public string FiscalScenarioCstOriginCode { get; set; }
        public string CfopCode { get; set; }
        public string CstIcmsCode { get; set; }
        public string CstIcmsTaxTypeName { get; set; }
        public Nullable<double> IcmsAliquot { get; set; }
        public Nullable<double> IcmsReduction { get; set; }
        public Nullable<int> IcmsDeterminationMethodCode { get; set; }
        public Nullable<double> IcmsFcp { get; set; }
        public Nullable<int> IcmsExemptionReasonCode { get; set; }
        public Nullable<double> IcmsExemptionPercentage { get; set; }
        /// <summary>
        /// The substitution values mirror the plain Icms group above but are separate fields, so
        /// both sets can be filled for one rule.
        /// </summary>
        public Nullable<double> SubstitutionIcmsAliquot { get; set; }
        public Nullable<double> SubstitutionIcmsReduction { get; set; }
        public Nullable<double> SubstitutionIcmsMargin { get; set; }
        public Nullable<int> SubstitutionIcmsDeterminationMethodCode { get; set; }
        public Nullable<double> SubstitutionIcmsFcp { get; set; }

        public string CstPisCode { get; set; }
        public string PisOperationNatureCode { get; set; }
        public Nullable<double> PisAliquot { get; set; }

        public string CstCofinsCode { get; set; }
        public string CofinsOperationNatureCode { get; set; }
        public Nullable<double> CofinsAliquot { get; set; }

        public string CstIpiCode { get; set; }
        public Nullable<double> IpiAliquot { get; set; }
    }
}
