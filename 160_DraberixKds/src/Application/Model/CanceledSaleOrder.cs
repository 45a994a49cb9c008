/*
 * Carries the canceled items that SendCanceledItem forwards to CancelSaleOrder.
 */
using System.Collections.Generic;

namespace Draberix.Kds.Application.Model
{
    public class CanceledSaleOrder
    {
        public List<CanceledSaleOrderItem> Items { get; set; }
    }
}
