/*
 * Holds totals, Iss, Pis and Cofins amounts, discount and increase figures, payments and two text
 * fields for a fiscal file. All amounts are decimal, unlike the double values on FiscalSaleItem,
 * so copying between them needs an explicit conversion. Payments is not initialised and stays null
 * until assigned.
 */
using System.Collections.Generic;

namespace Draberix.Fiscal.Application.Model
{
    public class FiscalFileReturn
    {
        public decimal IssCofinsValue { get; set; }
        public decimal IssPisValue { get; set; }
        public decimal IssCbValue { get; set; }
        public decimal IssValue { get; set; }
        public decimal CofinsStValue { get; set; }
        public decimal PisStValue { get; set; }
        public string AdditionalInformation { get; set; }
        public string FiscoInformation { get; set; }
        public List<FiscalPayments> Payments { get; set; }
        public decimal CfeTotal { get; set; }
        public decimal ItemsTotalValue { get; set; }
        public decimal IncreasedAverage { get; set; }
        public decimal IncreasedValue { get; set; }
        public decimal AverageDiscount { get; set; }
        public decimal DiscountValue { get; set; }
        public decimal IssStPisValue { get; set; }
        public decimal IssStCofinsValue { get; set; }
    }
}
