/*
 * Identifies one canceled item by its order-check item id and its last modification time.
 */
using System;

namespace Draberix.Kds.Application.Model
{
    public class CanceledSaleOrderItem
    {
        public Guid OrderCheckItemId { get; set; }
        public DateTime LastModifiedOn { get; set; }
    }
}
