/*
 * Records an item's move between two order checks: source and destination codes, time, seller and
 * a discount value.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels
{
    public class OrderCheckItemTransfer
    {
        public int OrderCheckSourceCode { get; set; }
        public int OrderCheckDestinationCode { get; set; }
        public DateTime TransferTime { get; set; }
        public Guid SellerCode { get; set; }
        public double DiscountValue { get; set; }
    }
}
