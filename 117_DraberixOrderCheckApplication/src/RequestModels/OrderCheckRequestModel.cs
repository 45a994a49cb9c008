/*
 * Wraps an order check with the context of a change request: creator, printer, origin, company and
 * point-of-sale data, new items, and flags for item transfer, POS origin, closing by name, ticket
 * gate and EasyChopp, plus a package type.
 */
using System.Collections.Generic;
using Draberix.OrderCheck.Application.Enums;
using Draberix.OrderCheck.Application.Model;

namespace Draberix.OrderCheck.Application.RequestModels
{
    public class OrderCheckRequestModel
    {
        public string CreatedBy { get; set; }
        public OrderCheckModel OrderCheck { get; set; }
        public PrinterModel Printer { get; set; }
        public string OringinName { get; set; }
        public string TradingName { get; set; }
        public string CompanyDocument { get; set; }
        public string PosCode { get; set; }
        public bool? IsEasyChoppTransaction { get; set; }
        /// <summary>
        /// Held apart from OrderCheck and null unless assigned.
        /// </summary>
        public IEnumerable<OrderCheckItemModel> NewItems { get; set; }
        public bool IsItemsTransfer { get; set; }
        public bool IsPosRequest { get; set; }
        public string CustomerName { get; set; }
        public bool IsClosedByName { get; set; }
        public bool UseTicketGate { get; set; }
        public bool IsPosPaidEasyChoppEnabled { get; set; }
        /// <summary>
        /// An enum, so it takes the zero value of PackageTypes when never set.
        /// </summary>
        public PackageTypes PackageType { get; set; }


    }
}
