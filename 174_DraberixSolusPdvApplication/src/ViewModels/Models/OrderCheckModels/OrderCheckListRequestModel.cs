/*
 * Bundles one order check with its linked check codes, printer, company and seller identity,
 * service charges and several flags into a single object; it holds no logic.
 */
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels
{
    public class OrderCheckListRequestModel
    {
        public OrderCheckModel OrderCheck { get; set; }

        public List<int> OrderChecksCodeLinked { get; set; }

        public PrinterModel Printer { get; set; }

        public string TradingName { get; set; }

        public string CompanyDocument { get; set; }

        public string PosCode { get; set; }

        public string SellerLogin { get; set; }

        public string SellerName { get; set; }

        public List<ServiceChargeModel> ServiceCharges { get; set; }

        public bool PrintOut { get; set; }

        public bool UseTicketGate { get; set; }

        /// <summary>
        /// The only nullable flag here, so it can be left unset, unlike the other bools, which
        /// default to false.
        /// </summary>
        public bool? IsEasyChoppTransaction { get; set; }

        public bool IsPosPaidEasyChoppEnabled { get; set; }

    }
}
