/*
 * One sale line with quantity, unit and total values, codes and its FiscalRule, all amounts as
 * doubles. DiscountAdditionSplit receives a list of these by ref, together with the sale-level
 * discount and addition. DiscountItemValue is a separate field beside DiscountValue.
 */
namespace Draberix.Fiscal.Application.Model
{
    public class FiscalSaleItem
    {
        public string Name { get; set; }

        public string ProductBarCode { get; set; }

        public double Quantity { get; set; }

        public double SellValue { get; set; }

        public double TotalValue { get; set; }

        public bool IsCancelled { get; set; }
        public string ProductUnitAcronym { get; set; }
        public string CestCode { get; set; }
        public string NcmCode { get; set; }

        public FiscalRuleItem FiscalRule { get; set; }

        public string Gtin { get; set; }

        public double AdditionValue { get; set; }

        public double DiscountValue { get; set; }
        public double DiscountItemValue { get; set; }
    }
}
