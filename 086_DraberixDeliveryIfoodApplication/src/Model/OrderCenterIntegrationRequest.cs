/*
 * Names an order by Guid, with its integration flag and an accompanying message.
 */
using System;

namespace Draberix.Delivery.Ifood.Application.Model
{
    public class OrderCenterIntegrationRequest
    {
        public Guid Id { get; set; }
        public bool IsIntegrated { get; set; }
        public string Message { get; set; }
    }
}
