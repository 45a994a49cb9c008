/*
 * Holds one order-center notice for a company: its message text, a quantity and a flag that marks
 * it as critical.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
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
