/*
 * Describes an order transaction tied to a card and an order check, with its items and timestamps,
 * and inherits the success flag and error message from ReturnRequestModel.
 */
using System;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.RequestModels
{
    public class OrderTransactionRequestModel : ReturnRequestModel
    {
        public Guid Id { get; set; }
        public int CompanyId { get; set; }
        public string CardId { get; set; }
        public int OrderCheckCode { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime LastModifiedOn { get; set; }
        public string IntegrationId { get; set; }
        public IEnumerable<OrderItemTransactionRequestModel> Items { get; set; }
    }
}
