/*
 * Request to read a card's credit for a company; Required makes validation reject a null, empty or
 * whitespace CardId.
 */
using System.ComponentModel.DataAnnotations;

namespace Draberix.OrderCheck.Application.RequestModels
{
    public class PosGetCustomerCreditRequest
    {
        [Required]
        public int CompanyId { get; set; }
        [Required]
        public string CardId { get; set; }
    }
}
