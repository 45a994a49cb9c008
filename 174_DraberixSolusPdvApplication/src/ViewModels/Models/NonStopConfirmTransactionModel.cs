/*
 * Holds a single transactionID string, whose property name starts lower case.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class NonStopConfirmTransactionModel
    {
        public string transactionID { get; set; }
    }
}
