/*
 * Pairs a success flag with a sequence of order items, which stays null until assigned.
 */
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels
{
    public class OrderCheckItemsResultModel 
    {
        public bool ResultOk { get; set; }
        public IEnumerable<OrderCheckItemModel> OrderItems { get; set; }
    }
}
