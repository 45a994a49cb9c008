/*
 * One payment of a delivery order, listed in DeliveryOrderPayments. IsOnlinePayment is nullable,
 * so null stays distinct from false.
 */
namespace Draberix.Delivery.Ifood.Application.Model
{
    public class DeliveryOrderPayment
    {
        public int Id { get; set; }
        public decimal Value { get; set; }
        public int CodForma { get; set; }
        public int CreditCardBrandCode { get; set; }
        public string Name { get; set; }
        public decimal TotalPaid { get; set; }
        public bool? IsOnlinePayment { get; set; }
    }
}
