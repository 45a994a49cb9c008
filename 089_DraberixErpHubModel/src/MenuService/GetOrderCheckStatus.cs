/*
 * Carries a company id and an order check code as a pair.
 */
namespace Draberix.Erp.Hub.Model.MenuService
{
    public class GetOrderCheckStatus
    {
        public int CompanyId { get; set; }
        public int OrderCheckCode { get; set; }
    }
}
