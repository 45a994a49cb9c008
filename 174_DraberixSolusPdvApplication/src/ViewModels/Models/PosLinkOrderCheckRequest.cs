/*
 * Asks to link a card id to an order-check code within one company.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class PosLinkOrderCheckRequest
    {
        public int CompanyId { get; set; }
        public string CardId { get; set; }
        public int OrderCheckCode { get; set; }
    }
}
