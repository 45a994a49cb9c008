/*
 * Pairs an OrderId with kitchen items to add and an IDomain Key; Items starts null.
 */
using System;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.Model
{
    public class OrderKitchenAddItemsRequestModel : IDomain
    {
        public Guid OrderId { get; set; }
        public IEnumerable<OrderKitchenItemModel> Items { get; set; }
        public string Key { get; set; }
    }
}
