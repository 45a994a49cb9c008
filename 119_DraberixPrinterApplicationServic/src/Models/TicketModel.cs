/*
 * A ticket is only a list of item lines, each with a name, a quantity and a unit sell value. No
 * total is stored, so any total has to be computed from the lines.
 */
using System.Collections.Generic;

namespace Draberix.Printer.Application.Models
{
    public class TicketModel
    {
        public List<TicketModelItem> Items { get; set; }
    }

    public class TicketModelItem
    {
        public string ItemName { get; set; }
        public double ItemQuantity { get; set; }
        public double SellValue { get; set; }
    }
}
