/*
 * Pairs a company id and a card id with a credit amount sent as text, each marked [Required].
 */
using System.ComponentModel.DataAnnotations;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels
{
    public class PosChangeCustomerCreditRequest
    {
        [Required]
        public int CompanyId { get; set; }
        [Required]
        public string CardId { get; set; }
        [Required]
        public string Credit { get; set; }
    }
}
