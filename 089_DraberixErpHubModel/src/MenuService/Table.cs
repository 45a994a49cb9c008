/*
 * Holds a table's company, number, order check code, group flag and seller login, plus a list of
 * ServiceCharge entries, each a value with two calculated values.
 */
using System.Collections.Generic;

namespace Draberix.Erp.Hub.Model.MenuService
{
    public class Table
    {
        public int CompanyId { get; set; }
        public int TableNumber { get; set; }
        public int OrderCheckCode { get; set; }
        public bool IsGroupCheck { get; set; }
        public string SellerLogin { get; set; }
        public List<ServiceCharge> ServiceCharges { get; set; }
    }

    public class ServiceCharge
    {
        public double Value { get; set; }
        public double CalculatedValue { get; set; }
        public double CalculatedTotalValue { get; set; }
    }
}
