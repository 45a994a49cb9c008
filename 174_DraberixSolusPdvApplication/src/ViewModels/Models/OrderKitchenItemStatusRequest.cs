/*
 * Reports one kitchen item's new status and cancel flag, keyed by the item id.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class OrderKitchenItemStatusRequest
    {
        public Guid Id { get; set; }
        public bool IsCanceled { get; set; }
        public KitchenOrderStatus KitchenStatus { get; set; }
    }
}
