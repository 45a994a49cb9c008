/*
 * Request to set a card's credit for a company, with each field marked Required for data
 * annotation validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Draberix.OrderCheck.Application.RequestModels
{
    public class PosChangeCustomerCreditRequest
    {
        [Required]
        public int CompanyId { get; set; }
        [Required]
        public string CardId { get; set; }
        /// <summary>
        /// Credit arrives as a string; Required rejects null and, by default, empty or whitespace
        /// text.
        /// </summary>
        [Required]
        public string Credit { get; set; }
    }
}
