/*
 * Pairs an order check code with a total value and inherits the success flag and error message.
 */
namespace Draberix.OrderCheck.Application.RequestModels
{
    public class CustomerBalanceRequestModel : ReturnRequestModel
    {
        public int OrderCheckCode { get; set; }
        public double TotalValue { get; set; }
    }
}
