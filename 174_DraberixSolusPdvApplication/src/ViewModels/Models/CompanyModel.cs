/*
 * Holds company data in two shapes. CompanyModel carries full details, main address,
 * parameterization and order-center configuration, while CompanyModelView repeats only the
 * identifying and status fields for lighter use.
 */
using CompanyAddressesModel = Draberix.OrderCheck.Application.Model.CompanyAddressesModel;
using System;
using Newtonsoft.Json;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class CompanyModel
    {
        /// <summary>
        /// With Newtonsoft's Required.Always, deserialization throws if Id is missing or null, even
        /// though the type is a nullable Guid; CompanyModelView.Id follows the same rule.
        /// </summary>
        [JsonProperty(Required = Required.Always)]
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
        /// This type resolves through the alias at the top of the file, so it comes from the
        /// OrderCheck model namespace rather than this one.
        /// </summary>
        public CompanyAddressesModel MainAddress { get; set; }
        public string TaxRegimeName { get; set; }
        public string CompanyLogoUrl { get; set; }
        public string SignAc { get; set; }
        public Guid? DefaultPriceTableId { get; set; }
        public ParameterizationModel Parameterization { get; set; }
        public PosCompanyOrderCenterConfig OrderCenterConfig { get; set; }
    }

    public class CompanyModelView
    {
        [JsonProperty(Required = Required.Always)]
        public Guid? Id { get; set; }
        public int? SimplifiedId { get; set; }
        public string Name { get; set; }
        public string TradingName { get; set; }
        public bool? IsPhysicalPerson { get; set; }
        public string DocumentNumber { get; set; }
        public bool? IsActive { get; set; }
    }
}
