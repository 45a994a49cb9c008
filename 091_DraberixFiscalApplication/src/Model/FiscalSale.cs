/*
 * Sale passed to CompleteSale: company, consumer, item and payment lists, and sale-level totals;
 * both lists stay null until assigned.
 */
using System.Collections.Generic;

namespace Draberix.Fiscal.Application.Model
{
    public class FiscalSale
    {
        public FiscalCompany Company { get; set; }
        public FiscalConsumer Consumer { get; set; }
        public List<FiscalSaleItem> SaleItems { get; set; }
        public List<FiscalPayments> Payments { get; set; }
        public FiscalTotal FiscalTotal { get; set; }
    }
}
