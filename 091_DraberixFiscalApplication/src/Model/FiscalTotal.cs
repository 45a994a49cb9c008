/*
 * Sale-level discount and addition held in FiscalSale.FiscalTotal.
 */
namespace Draberix.Fiscal.Application.Model
{
    public class FiscalTotal
    {
        public double DiscountValue { get; set; }

        public double AdditionValue { get; set; }
    }
}
