/*
 * Company data carried on a FiscalSale and passed directly to CancelSale on IFiscalBaseService and
 * IFiscalService. FiscalCompany holds both a single Address string and a structured
 * FiscalCompanyAddress. Because both are plain properties, nothing here keeps them in step, so
 * callers must fill whichever one the consumer reads.
 */
namespace Draberix.Fiscal.Application.Model
{
    public class FiscalCompany
    {
        public string Cnpj { get; set; }
        public string Address { get; set; }
        public string Name { get; set; }
        public string TradingName { get; set; }
        public string StateRegistration { get; set; }
        public string MunicipalRegistration { get; set; }
        public string TaxRegimeName { get; set; }
        public FiscalCompanyAddress CompanyAddress { get; set; }
    }

    public class FiscalCompanyAddress
    {
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string Neighborhood { get; set; }
        public string CityName { get; set; }
        public string StateCode { get; set; }

        public string StateName { get; set; }
        public string CountryName { get; set; }
        public string ZipCode { get; set; }
        public bool IsMain { get; set; }
        public string StateAcronym { get; set; }

        public string CityCode { get; set; }
        public string CountryCode { get; set; }
        /// <summary>
        /// A plain int, so an unset number reads as 0 and a non-numeric house number cannot be
        /// stored.
        /// </summary>
        public int AddressNumber { get; set; }
    }
}
