/*
 * Describes one component of a composed product: the member product, its quantity and its total
 * cost, each nullable.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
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
