/*
 * An order item that can nest SubItems of its own type, carry printers, combo and composition
 * markers, and point to an owning product.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class OrderCenterItemModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string ProductBarcode { get; set; }

        public string Observations { get; set; }

        public double Quantity { get; set; }

        public double SellValue { get; set; }

        public double AdditionValue { get; set; }

        public double DiscountValue { get; set; }

        public double SubItemsValue { get; set; }

        /// <summary>
        /// The value fields are stored, not computed here from quantity, sell, addition, discount
        /// or sub-item values, so whoever fills them decides the totals.
        /// </summary>
        public double TotalValue { get; set; }


        /// <summary>
        /// Each sub-item can have its own SubItems, so code walking the list must recurse or
        /// flatten it.
        /// </summary>
        public IEnumerable<OrderCenterItemModel> SubItems { get; set; }

        public IEnumerable<ProductPrinter> Printers { get; set; }

        public int? ComboId { get; set; }

        public string ComboName { get; set; }
        public bool IsCombo { get; set; }
        public bool IsComposition { get; set; }

        public Guid? OwnerProductId { get; set; }

        public double GrossValue { get; set; }

        public bool IsSplitOnSale { get; set; }
    }
}
