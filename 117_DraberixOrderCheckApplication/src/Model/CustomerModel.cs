/*
 * Describes a customer whose credit is kept as text, plus the cards linked to the customer.
 */
using System;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.Model
{
    public class CustomerModel
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public string Document { get; set; }
        public string Credit { get; set; }
        public IEnumerable<CustomerCard> Cards { get; set; }

        /// <summary>
        /// Ties a card identifier to a company and, optionally, an order check number and the time
        /// it was added.
        /// </summary>
        public class CustomerCard
        {
            public Guid? Id { get; set; }
            public int? CompanyId { get; set; }
            public string CardId { get; set; }
            public int? OrderCheckNumber { get; set; }
            public DateTime? AddedOn { get; set; }
        }
    }
}
