/*
 * Carries one notification message for a company, with an id, a quantity and a critical flag.
 */
using System;

namespace Draberix.Erp.Hub.Model.OrderCenter
{
    public class OrderCenterNotification
    {
        public Guid Id { get; set; }
        public int CompanyId { get; set; }
        public string Message { get; set; }
        public int Quantity { get; set; }
        public bool IsCritical { get; set; }
    }
}
