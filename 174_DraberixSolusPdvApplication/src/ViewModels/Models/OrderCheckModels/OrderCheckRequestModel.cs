/*
 * Carries an order check together with the items to add, printer and origin details, and flags for
 * printing, item transfer, POS origin and ticket gate use, as plain properties with no logic.
 */
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels
{
    public class OrderCheckRequestModel
    {
        public string CreatedBy { get; set; }

        public OrderCheckModel OrderCheck { get; set; }

        public PrinterModel Printer { get; set; }

        public string OringinName { get; set; }

        public string TradingName { get; set; }

        public string PosCode { get; set; }

        public bool? IsEasyChoppTransaction { get; set; }

        public bool PrintOut { get; set; }

        /// <summary>
        /// Unlike the list properties elsewhere, NewItems accepts any sequence and may be null.
        /// </summary>
        public IEnumerable<OrderCheckItemModel> NewItems { get; set; }

        public bool IsItemsTransfer { get; set; }

        public bool IsPosRequest { get; set; }

        public bool UseTicketGate { get; set; }

        public bool IsPosPaidEasyChoppEnabled { get; set; }
    }
}
