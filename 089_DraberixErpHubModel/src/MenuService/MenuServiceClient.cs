/*
 * Holds a connection id, a company id and an optional BindedPosId for one client.
 */
using System;

namespace Draberix.Erp.Hub.Model.MenuService
{
    public class MenuServiceClient
    {
        public string ConnectionId { get; set; }
        public int CompanyId { get; set; }
        public Guid? BindedPosId { get; set; }
    }
}
