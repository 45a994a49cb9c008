/*
 * Holds a titled, keyed message listing canceled items, each given by OrderCheckItemId with its
 * last modification time.
 */
using Draberix.OrderCheck.Application.Enums;
using System;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.Model
{
    /// <summary>
    /// Implements IDomain and exposes a string Key, like the other IDomain models shown.
    /// </summary>
    public class OrderKdsLegacyCanceledModel : IDomain
    {
        public string Title { get; set; }
        public List<OrderKdsLegacyCanceledItemModel> Items { get; set; }
        public DateTime EmissionDate { get; set; }
        public string Key { get; set; }
    }

    public class OrderKdsLegacyCanceledItemModel
    {
        public Guid OrderCheckItemId { get; set; }
        public DateTime LastModifiedOn { get; set; }
    }
}
