namespace Draberix.Fiscal.Sat.Application.Model
{
    /// <summary>
    /// Sale-level discount, increase and taxes of a SAT sale.
    /// </summary>
    public class SatTotal
    {
        public decimal DiscountValue { get; set; }
        public decimal IncreasedValue { get; set; }
        public decimal TaxValue { get; set; }
    }
}
