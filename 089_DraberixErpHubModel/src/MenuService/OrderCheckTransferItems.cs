/*
 * Names a source and a destination order check code within one company, a seller code and the
 * Guids of the items to move between the checks.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Erp.Hub.Model.MenuService
{
    public class OrderCheckTransferItems
    {
        public int CompanyId { get; set; }
        public int OrderCheckSourceCode { get; set; }
        public int OrderCheckDestinationCode { get; set; }
        public Guid SellerCode { get; set; }
        public IEnumerable<Guid> TransferItemIds { get; set; }
    }
}
