/*
 * Holds one item line sent to the kitchen, with its product, quantity, timestamps, kitchen status
 * and optional combo grouping.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class OrderKitchenItemRequest
    {
        public Guid Id { get; set; }
        public Guid ProductId { get; set; }
        public string Name { get; set; }
        public string Barcode { get; set; }
        public double Quantity { get; set; }
        public string Observation { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public DateTime UpdatedDateTime { get; set; }
        public KitchenOrderStatus KitchenStatus { get; set; }
        public int MonitorCode { get; set; }
        public bool IsCanceled { get; set; }
        /// <summary>
        /// A null ComboId marks an item outside a combo; ComboQuantity is not nullable and stays 0
        /// in that case unless it is set.
        /// </summary>
        public int? ComboId { get; set; }
        public string ComboName { get; set; }
        public double ComboQuantity { get; set; }
        public string ComboObservation { get; set; }
    }
}
