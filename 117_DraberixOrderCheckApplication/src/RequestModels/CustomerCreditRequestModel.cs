/*
 * Carries a success flag and an error message.
 */
namespace Draberix.OrderCheck.Application.RequestModels
{
    public class CustomerCreditRequestModel
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
    }
}
