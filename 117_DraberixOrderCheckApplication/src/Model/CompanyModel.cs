/*
 * Describes a company as a mutable data holder that nests its main address and its
 * parameterization settings. The scalar flags and identifiers are nullable, so an unset value
 * stays null instead of false or zero.
 */
using System;

namespace Draberix.OrderCheck.Application.Model
{
    public class CompanyModel
    {
        public Guid? Id { get; set; }
        public int? SimplifiedId { get; set; }
        public string Name { get; set; }
        public string TradingName { get; set; }
        public bool? IsPhysicalPerson { get; set; }
        public string DocumentNumber { get; set; }
        public bool? IsActive { get; set; }
        public string StateRegistration { get; set; }
        public string MunicipalRegistration { get; set; }
        /// <summary>
        /// Null until assigned, so callers reading address fields must check it first.
        /// </summary>
        public CompanyAddressesModel MainAddress { get; set; }
        public string TaxRegimeName { get; set; }
        public string CompanyLogoUrl { get; set; }
        public string SignAc { get; set; }
        public Guid? DefaultPriceTableId { get; set; }
        public ParameterizationModel Parameterization { get; set; }

    }
}
