/*
 * Bundles an order check with what is needed to list or print it: linked order check codes, a
 * printer, company and seller details, service charges, and print, ticket gate and EasyChopp
 * flags.
 */
using Draberix.OrderCheck.Application.Model;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.RequestModels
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
        /// Nullable, so an unset value stays distinct from an explicit false.
        /// </summary>
        public bool? IsEasyChoppTransaction { get; set; }
        public bool? IsPosPaidEasyChoppEnabled { get; set; }
    }
}
