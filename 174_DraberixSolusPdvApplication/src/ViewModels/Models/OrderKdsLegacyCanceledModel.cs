/*
 * Lists the canceled legacy kitchen-display items under one title and emission date. Each item is
 * identified by its order-check item id and its last change time.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class OrderKdsLegacyCanceledModel
    {
        public List<OrderKdsLegacyCanceledItemModel> Items { get; set; }
        public DateTime EmissionDate { get; set; }
        public string Title { get; set; }
    }

    public class OrderKdsLegacyCanceledItemModel
    {
        public Guid OrderCheckItemId { get; set; }
        public DateTime LastModifiedOn { get; set; }
    }
}
