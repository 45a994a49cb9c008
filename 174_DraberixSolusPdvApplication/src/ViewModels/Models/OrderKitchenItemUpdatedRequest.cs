/*
 * Groups the item status changes for one order id under a single update time.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class OrderKitchenItemUpdatedRequest
    {
        public Guid OrderId { get; set; }
        public List<OrderKitchenItemStatusRequest> Items { get; set; }
        public DateTime UpdatedDateTime { get; set; }
    }
}
