/*
 * Gathers a fiscal outcome: a numeric Code, Message and ErrorMessage, a Completed flag, and the
 * related coupon, NfceReturn, receipt number and sale.
 */
using Draberix.Fiscal.Application.Model;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class FiscalResult
    {
        public int Code { get; set; }
        public string Message { get; set; }
        public FiscalCoupon Coupon { get; set; }
        public FiscalNfceReturn NfceReturn { get; set; }
        public string ErrorMessage { get; set; }
        public bool Completed { get; set; }
        public int NfceReceiptNumber { get; set; }
        public FiscalSale Sale { get; set; }
    }
}
