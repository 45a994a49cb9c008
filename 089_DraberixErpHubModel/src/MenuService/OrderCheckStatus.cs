/*
 * Carries a summary of one order check: company, table, code, status, blocked flag, head count and
 * observation, without its items.
 */
namespace Draberix.Erp.Hub.Model.MenuService
{
    public class OrderCheckStatus
    {
        public int CompanyId { get; set; }
        public int TableNumber { get; set; }
        public int OrderCheckCode { get; set; }
        public OrderCheckStatusType Status { get; set; }
        public bool IsBlocked { get; set; }
        public int HeadCount { get; set; }
        public string Observation { get; set; }
    }
}
