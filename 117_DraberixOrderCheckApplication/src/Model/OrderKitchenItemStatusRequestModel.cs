/*
 * Carries a status change for one kitchen item: its Id, a KitchenOrderStatus and a cancellation
 * flag, all non-nullable.
 */
using Draberix.OrderCheck.Application.Enums;
using System;

namespace Draberix.OrderCheck.Application.Model
{
    public class OrderKitchenItemStatusRequestModel
    {
        public Guid Id { get; set; }
        public bool IsCanceled { get; set; }
        public KitchenOrderStatus KitchenStatus { get; set; }
    }
}
