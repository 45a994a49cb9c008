/*
 * Holds a connection id, the company ids it covers, an optional BindedPosId and a company-service
 * flag.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Erp.Hub.Model.OrderCenter
{
    public class OrderCenterClient
    {
        public string ConnectionId { get; set; }
        public IEnumerable<int> CompanyIds { get; set; }
        public Guid? BindedPosId { get; set; }
        public bool IsCompanyService { get; set; }
    }
}
