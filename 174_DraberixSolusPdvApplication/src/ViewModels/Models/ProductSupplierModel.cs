/*
 * Links a product record to a supplier id and that supplier's code.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ProductSupplierModel
    {
        public Guid Id { get; set; }
        public Guid SupplierId { get; set; }
        public string Code { get; set; }
    }
}
