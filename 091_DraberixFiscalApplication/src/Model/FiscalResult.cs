/*
 * Result of CompleteSale or CancelSale: a code, messages and a Completed flag, with Coupon,
 * NfceReturn and Sale each possibly null.
 */
namespace Draberix.Fiscal.Application.Model
{
    public class FiscalResult
    {
        public int Code { get; set; }
        
        public string Message { get; set; }

        public FiscalCoupon Coupon { get; set; }

        public FiscalNfceReturn NfceReturn { get; set; }

        public string ErrorMessage { get; set; }

        public bool Completed { get; set; }

        public FiscalSale Sale { get; set; }
    }
}
