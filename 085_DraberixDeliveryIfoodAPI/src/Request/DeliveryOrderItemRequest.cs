/*
 * One order line. TotalValue is set independently and is not computed here from Quantity times
 * SellPrice.
 */
namespace Draberix.Delivery.Ifood.API.Request
{
    public class DeliveryOrderItemRequest
    {
        public string BarCode { get; set; }
        public double Quantity { get; set; }
        public double SellPrice { get; set; }
        public double TotalValue { get; set; }
        public string Observation { get; set; }
    }
}
