/*
 * Describes one item on a kitchen order: product identity and name, quantity, observation,
 * timestamps, kitchen status, monitor code, target printer, cancellation flag and optional combo
 * data. Unlike the legacy item model, Quantity is a double and MonitorCode is non-nullable, so it
 * reads 0 when unset.
 */
using Draberix.OrderCheck.Application.Enums;
using System;

namespace Draberix.OrderCheck.Application.Model
{
    public class OrderKitchenItemModel
    {
        public Guid Id { get; set; }
        public Guid KitchenReferenceId { get; set; }
        public Guid ProductId { get; set; }
        public string Name { get; set; }
        public string Barcode { get; set; }
        public double Quantity { get; set; }
        public string Observation { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public DateTime UpdatedDateTime { get; set; }
        public KitchenOrderStatus KitchenStatus { get; set; }
        public int MonitorCode { get; set; }
        /// <summary>
        /// A PrinterModel reference that stays null unless assigned.
        /// </summary>
        public PrinterModel Printer { get; set; }
        public bool IsCanceled { get; set; }
        public int? ComboId { get; set; }
        public string ComboName { get; set; }
        public double ComboQuantity { get; set; }
    }
}
