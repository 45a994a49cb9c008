/*
 * Groups item status changes for the order given by OrderId, with one UpdatedDateTime for the
 * batch and a Key.
 */
using System;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.Model
{
    public class OrderKitchenUpdateItemsRequestModel : IDomain
    {
        public Guid OrderId { get; set; }
        public List<OrderKitchenItemStatusRequestModel> Items { get; set; }
        public DateTime UpdatedDateTime { get; set; }
        public string Key { get; set; }
    }
}
