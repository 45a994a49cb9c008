/*
 * Holds an order header and its items; SendSaleOrder rewrites several of these fields before
 * saving.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Kds.Application.Model
{
    public class SaleOrder
    {        
        public int Id { get; set; }        
        public List<SaleOrderItem> Items { get; set; }
        public string Title { get; set; }
        public string Observation { get; set; }
        public string OriginDescription { get; set; }
        /// <summary>
        /// SendSaleOrder always overwrites this with the date it derives from the server clock and
        /// the closing hour.
        /// </summary>
        public DateTime MovementDate { get; set; }
        public DateTime InsertDateTime { get; set; }
        public string SalesmanDescription { get; set; }
        public int ChairCode { get; set; }
        /// <summary>
        /// When true, the order is saved with SaveSaleOrderByItem; otherwise it is saved with
        /// SaveSaleOrder.
        /// </summary>
        public bool IsIndividualPrinting { get; set; }
        public DateTime LastModifiedOn { get; set; }
        public string Password { get; set; }
    }
}
