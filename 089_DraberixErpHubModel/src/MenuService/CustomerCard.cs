/*
 * Holds one customer card: its ids and an optional order check number.
 */
using System;

namespace Draberix.Erp.Hub.Model.MenuService
{
    public class CustomerCard
    {
        public Guid Id { get; set; }
        public string CardId { get; set; }
        public int? OrderCheckNumber { get; set; }
    }
}
