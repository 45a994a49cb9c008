/*
 * Describes one payment on an order-center order. Value, total paid, change and gross value are
 * separate doubles, and nothing here derives one from another.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class OrderCenterPaymentModel
    {
        public double Value { get; set; }
        public string Name { get; set; }
        public double TotalPaid { get; set; }
        public string Code { get; set; }
        public double ChangeValue { get; set; }
        public string Collector { get; set; }
        public string Issuer { get; set; }
        public bool IsPrepaid { get; set; }
        public double GrossValue { get; set; }
    }
}
