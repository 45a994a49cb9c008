/*
 * Plain data sent to the printer service to print a cashier-closing report. A request holds the
 * header and footer, the movement, emission and opening dates, printing switches and printer
 * settings. It also holds two CashierClosure blocks of identical shape, each with payment lines,
 * totals and sold items. No value is computed here; every figure arrives as the sender filled it.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Printer.Application.Models
{
    public class CashierClosureRequestModel
    {
        public HeaderModel Header { get; set; }
        public FooterModel Footer { get; set; }
        public DateTime MovementDate { get; set; }
        public DateTime EmissionDate { get; set; }
        public DateTime CashierOpeningDateTime { get; set; }
        public CashierClosure CashierClosure { get; set; }
        /// <summary>
        /// Reuses the CashierClosure type for the customer-credit figures, so this block carries
        /// exactly the same fields as the main one.
        /// </summary>
        public CashierClosure CashierClosureCustomerCredit { get; set; }
        public bool IsPosDetailedClosing { get; set; }
        public bool PrintPosItemsSummary { get; set; }
        public PrinterParameters PrinterConfiguration { get; set; }
    }

    public class CashierClosure
    {
        public List<PaymentForm> Payments { get; set; }
        public double OpeningCashValue { get; set; }
        public double SupplierValue { get; set; }
        public double WithdrawalValue { get; set; }
        public double TotalReportedValue { get; set; }
        public double TotalValueSalesCanceled { get; set; }
        public int TotalSalesCanceled { get; set; }
        public int TotalSales { get; set; }
        public double TotalValueDrawer { get; set; }
        public double TotalDiscountValue { get; set; }
        /// <summary>
        /// Carried as given; nothing here derives it from HeadCount and the totals.
        /// </summary>
        public double AverageTicketPerHead { get; set; }
        public int HeadCount { get; set; }
        public bool PrintAverageTicketValues { get; set; }
        public double SubTotalValue { get; set; }
        public double TotalGrossValue { get; set; }
        public double TotalServiceChargeValue { get; set; }
        public double TotalTipToWaiterValue { get; set; }
        public double TotalSalesValue { get; set; }
        /// <summary>
        /// Null unless the sender fills it; no collection in these models is initialized by
        /// default.
        /// </summary>
        public List<Item> Items { get; set; }
    }

    public class Item
    {
        public string Description { get; set; }
        public bool IsCombo { get; set; }
        public double Quantity { get; set; }
        public double SellValue { get; set; }
        public double TotalValue { get; set; }
        public string RootMarketingClassificationName { get; set; }
    }
}
