/*
 * Holds one ordered line and its kitchen routing; SendSaleOrder can change the monitor and shorten
 * the observation.
 */
using System;

namespace Draberix.Kds.Application.Model
{
    public class SaleOrderItem
    {
        public int Id { get; set; }
        /// <summary>
        /// Sent as a starting code and replaced by the least-loaded running monitor that
        /// GetRunningMonitors returns for it.
        /// </summary>
        public int MonitorCode { get; set; }
        public string BarCode { get; set; }
        public string Description { get; set; }
        public decimal Quantity { get; set; }
        public string UnityAcronym { get; set; }
        public SaleOrderItemStatus Status { get; set; }
        /// <summary>
        /// Cut to 400 characters before saving.
        /// </summary>
        public string Observation { get; set; }     
        public int SectorCode { get; set; }
        public Guid OrderCheckItemId { get; set; }
    }
}

namespace Draberix.Kds.Application
{
    /// <summary>
    /// Open or closed state of an order item.
    /// </summary>
    public enum SaleOrderItemStatus
    {
        Open = 0,
        Closed = 1
    }
}
