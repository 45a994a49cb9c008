/*
 * Holds one company address as plain strings, with display names and codes for city, state and
 * country kept side by side; it has no behavior, so nothing checks that a name and its code agree.
 */
using System;

namespace Draberix.OrderCheck.Application.Model
{
    public class CompanyAddressesModel
    {
        /// <summary>
        /// Nullable, so an address built without an identifier keeps Id as null rather than
        /// Guid.Empty.
        /// </summary>
        public Guid? Id { get; set; }
        public string AddressTypeName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressNumber { get; set; }
        public string Neighborhood { get; set; }
        public string CityName { get; set; }
        public string StateAcronym { get; set; }
        public string StateName { get; set; }
        public string CountryAcronym { get; set; }
        public string CountryName { get; set; }
        public string ZipCode { get; set; }
        public string CountryCode { get; set; }
        public string CityCode { get; set; }
        public string StateCode { get; set; }
    }
}
