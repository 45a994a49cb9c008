/*
 * One payment of an order. IsOnlinePayment is nullable, so an omitted value stays null rather than
 * false.
 */
namespace Draberix.Delivery.Ifood.API.Request
{
    public class DeliveryOrderPaymentRequest
    {
        public double Value { get; set; }
        public string Name { get; set; }
        public double TotalPaid { get; set; }
        public bool? IsOnlinePayment { get; set; }
    }
}
