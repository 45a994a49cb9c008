/*
 * Identifies an order by its IFoodCode alone, without the rest of the order.
 */
namespace Draberix.Delivery.Ifood.API.Request
{
    public class PrintDeliveryOrderRequest
    {
        public string IFoodCode { get; set; }
    }
}
