/*
 * Describes one member of a product composition; every field, including Quantity and TotalCost, is
 * nullable, so missing data stays null.
 */
using System;

namespace Draberix.OrderCheck.Application.Model
{
    public class ProductCompositionMemberModel
    {
        public Guid? Id { get; set; }
        public Guid? ProductId { get; set; }
        public string ProductName { get; set; }
        public double? Quantity { get; set; }
        public double? TotalCost { get; set; }
    }
}
