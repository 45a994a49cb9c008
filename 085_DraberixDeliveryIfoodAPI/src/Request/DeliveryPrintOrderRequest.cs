/*
 * Print requests carry the full DeliveryOrderRequest payload and add nothing.
 */
namespace Draberix.Delivery.Ifood.API.Request
{
    public class DeliveryPrintOrderRequest: DeliveryOrderRequest
    {
    }
}
