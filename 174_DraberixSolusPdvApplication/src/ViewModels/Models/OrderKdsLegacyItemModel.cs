/*
 * Holds one line for a legacy kitchen display; every value-type field is nullable, so readers must
 * handle null.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class OrderKdsLegacyItemModel
    {
        public int? MonitorCode { get; set; }
        public string BarCode { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Quantity is a decimal here but a double in OrderKitchenItemRequest, so moving a value
        /// between the two needs an explicit conversion.
        /// </summary>
        public decimal? Quantity { get; set; }
        public string UnityAcronym { get; set; }
        public string Observation { get; set; }
        public Guid? OrderCheckItemId { get; set; }
    }
}
