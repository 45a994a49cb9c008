/*
 * Totals, taxes and payments read from a returned CF-e. Every amount is a decimal and every field
 * is settable. The class only holds values and neither computes nor checks them.
 */
using System.Collections.Generic;

namespace Draberix.Fiscal.Sat.Application.Model
{
    /// <summary>
    /// Totals, taxes and payments read back from a returned CF-e.
    /// </summary>
    public class SatFileReturnCFe
    {
        public decimal ItemsTotalValue { get; set; }
        public decimal IcmValue { get; set; }
        public decimal DiscountValue { get; set; }
        public decimal AverageDiscount { get; set; }
        public decimal IncreasedValue { get; set; }
        public decimal IncreasedAverage { get; set; }
        public decimal CfeTotal { get; set; }
        public decimal PisStValue { get; set; }
        public decimal PisValue { get; set; }
        public decimal CofinsStValue { get; set; }
        public decimal CofinsValue { get; set; }
        public string DigestValue { get; set; }
        public decimal IssCbValue { get; set; }
        /// <summary>
        /// Payments is null until it is set, because nothing here creates the list.
        /// </summary>
        public List<SatPaymentReturn> Payments { get; set; }
        public string FiscoInformation { get; set; }
    }
}
