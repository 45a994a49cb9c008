/*
 * Base result shape with a success flag and an error message, inherited by
 * CustomerBalanceRequestModel and OrderTransactionRequestModel.
 */
namespace Draberix.OrderCheck.Application.RequestModels
{
    public class ReturnRequestModel
    {
        public bool Sucess { get; set; }
        public string ErrorMessage { get; set; }
    }
}
