/*
 * A described payment amount with its change, listed by FiscalSale and FiscalFileReturn.
 */
namespace Draberix.Fiscal.Application.Model
{
    public class FiscalPayments
    {
        public string Description { get; set; }
        public decimal Value { get; set; }
        public decimal ChangeValue { get; set; }
    }
}
