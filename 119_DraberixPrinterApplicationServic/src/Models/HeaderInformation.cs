/*
 * Groups the shop header, the operator footer and the dates that head a printed slip. HeaderModel
 * and FooterModel are also used directly by the cashier-closing request, so both kinds of report
 * share the same header and footer shape.
 */
using System;

namespace Draberix.Printer.Application.Models
{
    public class HeaderInformation
    {
        public HeaderModel Header { get; set; }
        public FooterModel Footer { get; set; }
        public DateTime EmissionDate { get; set; }
        public DateTime MovementDate { get; set; }
        public DateTime CashierOpeningDateTime { get; set; }
        /// <summary>
        /// Plain text printed as received; nothing here validates its format.
        /// </summary>
        public string SatDeviceSerialNumber { get; set; }
    }

    public class HeaderModel
    {
        public string TradingName { get; set; }
        public string Cnpj { get; set; }
        public string StateRegistration { get; set; }
        /// <summary>
        /// Address lines arrive as one preformatted string rather than separate street fields.
        /// </summary>
        public string Addresses { get; set; }
        public string Neighborhood { get; set; }
        public string CityName { get; set; }
        public string ZipCode { get; set; }
    }

    public class FooterModel
    {
        public string OperatorLogin { get; set; }
        public string OperatorName { get; set; }
        public string PosCode { get; set; }
        public string PosVersion { get; set; }
    }
}
